// Stand-in for the game server: the Phom table. The players of a hand take turns in seat order
// 0, 9, 6, 3 from the host, who gets 10 cards and drops first; the others get 9. A turn: draw (55)
// or take the last drop into a meld (56, the dropper pays a blind), on the turn before the 4th
// drop lay down the melds (58) and send cards to the others' melds (61), then drop (57). After
// everyone's 4th drop the hand ends by the points left (62); Ù (63) ends it at once.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class PhomGame : TableGame
		{
			static readonly int[] SeatOrder = { 0, 9, 6, 3 };
			const int Drops = 4, Chay = 1000;

			// A player's cards in the running hand.
			class Hand
			{
				public Account User;
				public List<int> Cards = new List<int>(), Pile = new List<int>(), Caught = new List<int>();
				public List<List<int>> Melds = new List<List<int>>();
				public int Dropped;
				public bool Left;
			}

			// By username, so a player back on a new connection finds the hand.
			readonly Dictionary<string, Hand> hands = new Dictionary<string, Hand>();
			// The players of the hand in turn order.
			List<string> order = new List<string>();
			List<int> deck;
			// What the player on turn may do next: "draw" (or take), "lay", "send", "drop".
			string step = "";
			int lastDrop = -1;
			string lastDropper = "";

			Hand Of(Session s) => Playing ? hands.GetValueOrDefault(s.User.Username) : null;
			Session Player(string user) => Table.Players.FirstOrDefault(p => p.User.Username == user);

			List<int> Take(int n)
			{
				var cards = deck.Take(n).ToList();
				deck.RemoveRange(0, n);
				return cards;
			}

			string Next(string user)
			{
				int i = order.IndexOf(user);
				do i = (i + 1) % order.Count; while (hands[order[i]].Left);
				return order[i];
			}

			static CommonVectorValue Reply(IEnumerable<int> ints, params string[] strs)
			{
				var v = Ints(ints.Select(c => (long)c).ToArray());
				v.lstStringValue.AddRange(strs);
				return v;
			}

			// Three or more cards of a rank, or of a suit with ranks in a row (A low).
			static bool IsMeld(List<int> cards)
			{
				var c = cards.OrderBy(x => x).ToList();
				return c.Count >= 3 && c.Distinct().Count() == c.Count
					&& (c.All(x => x / 4 == c[0] / 4) || c.Select((x, i) => x - 4 * i).All(x => x == c[0]));
			}

			// The card joins the meld: one more of its rank, or the next of its suit at an end.
			static bool Fits(List<int> meld, int card)
			{
				int min = meld.Min(), max = meld.Max();
				return min / 4 == max / 4 ? card / 4 == min / 4 : card == min - 4 || card == max + 4;
			}

			// Melds made of the hand's own cards, each caught card in one of them, one at most in each.
			static bool OwnMelds(Hand h, List<List<int>> melds)
			{
				var cards = melds.SelectMany(m => m).ToList();
				return melds.All(IsMeld) && cards.Distinct().Count() == cards.Count && cards.All(h.Cards.Contains)
					&& h.Caught.All(cards.Contains) && melds.All(m => m.Count(h.Caught.Contains) <= 1);
			}

			static List<List<int>> Melds(PhomListBo b) => b.listPhom.Select(m => m.lstIntValue.Select(c => (int)c).ToList()).ToList();

			public override void Start()
			{
				deck = Shuffled();
				hands.Clear();
				var seated = Table.Players.OrderBy(p => Array.IndexOf(SeatOrder, p.Seat)).ToList();
				int host = seated.IndexOf(Table.Host);
				order = seated.Skip(host).Concat(seated.Take(host)).Select(p => p.User.Username).ToList();
				foreach (var p in seated)
				{
					var h = hands[p.User.Username] = new Hand { User = p.User };
					h.Cards.AddRange(Take(p == Table.Host ? 10 : 9));
					p.Send(54, Reply(h.Cards, order[0]));
				}
				Turn = order[0];
				step = "drop";
				lastDrop = -1;
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				if (!new[] { 55, 56, 57, 58, 61, 63, 222 }.Contains(service)) return false;
				var h = Of(s);
				if (service == 222)
				{
					if (h != null) Resume(s, h);
				}
				else if (h == null || h.Left) Error(s, "Bạn không tham gia ván chơi này");
				else if (s.User.Username != Turn) Error(s, "Chưa đến lượt của bạn");
				else if (service == 55) Draw(s, h);
				else if (service == 56) Catch(s, h, Read<CommonVectorValue>(body).lstIntValue.Select(c => (int)c).ToList());
				else if (service == 57) Drop(s, h, (int)Read<CommonInt>(body).value);
				else if (service == 58) Lay(s, h, Melds(Read<PhomListBo>(body)));
				else if (service == 61) Send(s, h, Read<CommonVectorValue>(body).lstIntValue.Select(c => (int)c).ToList());
				else U(s, h, Melds(Read<PhomListBo>(body)));
				return true;
			}

			// 1 when the player's next drop is the 4th: the melds are laid first.
			int LayTurn(Hand h) => h.Dropped == Drops - 1 ? 1 : 0;

			void Draw(Session s, Hand h)
			{
				if (step != "draw")
				{
					Error(s, "Bạn không thể bốc bài lúc này");
					return;
				}
				int card = Take(1)[0];
				h.Cards.Add(card);
				step = LayTurn(h) == 1 ? "lay" : "drop";
				foreach (var p in Table.Players)
					p.Send(55, Reply(new[] { p == s ? card : -1, LayTurn(h) }, s.User.Username));
			}

			void Catch(Session s, Hand h, List<int> cards)
			{
				if (step != "draw" || lastDrop < 0 || cards.Count != 2 || !cards.All(c => h.Cards.Contains(c) && !h.Caught.Contains(c))
					|| !IsMeld(cards.Append(lastDrop).ToList()))
				{
					Error(s, "Không thể ăn quân này");
					return;
				}
				var dropper = hands[lastDropper];
				int card = lastDrop, lastCatch = dropper.Dropped == Drops ? 1 : 0;
				lastDrop = -1;
				dropper.Pile.Remove(card);
				h.Cards.Add(card);
				h.Caught.Add(card);
				dropper.User.Balance -= Table.Blind;
				s.User.Balance += Table.Blind;
				step = LayTurn(h) == 1 ? "lay" : "drop";
				var r = Ints(card, Table.Blind, s.User.Balance, dropper.User.Balance, -1, Table.Blind, LayTurn(h), lastCatch);
				r.lstStringValue.Add(s.User.Username);
				Server.ToTable(Table, 56, r);
			}

			void Drop(Session s, Hand h, int card)
			{
				if (step != "drop") Error(s, "Bạn chưa thể đánh bài lúc này");
				else if (!h.Cards.Contains(card) || h.Caught.Contains(card)) Error(s, "Không thể đánh quân bài này");
				else
				{
					string user = s.User.Username;
					h.Cards.Remove(card);
					h.Pile.Add(card);
					h.Dropped++;
					lastDrop = card;
					lastDropper = user;
					bool last = order.All(u => hands[u].Left || hands[u].Dropped == Drops);
					Turn = last ? "" : Next(user);
					step = "draw";
					Server.ToTable(Table, 57, Reply(new[] { card }, user, Turn));
					if (last) End(null);
				}
			}

			void Lay(Session s, Hand h, List<List<int>> melds)
			{
				if (step != "lay") Error(s, "Bạn chưa thể hạ bài lúc này");
				else if (!OwnMelds(h, melds)) Error(s, "Phỏm không hợp lệ");
				else
				{
					h.Cards.RemoveAll(melds.SelectMany(m => m).Contains);
					h.Melds.AddRange(melds);
					string user = s.User.Username;
					bool send = h.Melds.Count > 0 && h.Cards.Any(c => order.Any(u => u != user && hands[u].Melds.Any(m => Fits(m, c))));
					step = send ? "send" : "drop";
					var r = new PhomListBo { userHa = user, turn = send ? "1" : "0" };
					r.listPhom.AddRange(melds.Select(m => Reply(m)));
					Server.ToTable(Table, 58, r);
				}
			}

			void Send(Session s, Hand h, List<int> cards)
			{
				if (step != "send")
				{
					Error(s, "Bạn chưa thể gửi bài lúc này");
					return;
				}
				// PhomDenyGui sends a lone 0: no cards.
				if (cards.Count == 1 && cards[0] == 0) cards.Clear();
				string user = s.User.Username;
				// The others' melds, copied until every card has found one.
				var melds = order.Where(u => u != user).SelectMany(u => hands[u].Melds.Select((m, i) => (u, i, m: m.ToList()))).ToList();
				var sent = new List<(string to, int card)>();
				var left = cards.ToList();
				while (left.Count > 0 && left.Distinct().Count() == left.Count && left.All(h.Cards.Contains))
				{
					var fit = left.SelectMany(c => melds.Where(m => Fits(m.m, c)).Select(m => (c, m))).FirstOrDefault();
					if (fit.m.m == null) break;
					fit.m.m.Add(fit.c);
					sent.Add((fit.m.u, fit.c));
					left.Remove(fit.c);
				}
				if (left.Count > 0)
				{
					Error(s, "Không thể gửi quân bài này");
					return;
				}
				foreach (var m in melds) hands[m.u].Melds[m.i] = m.m;
				h.Cards.RemoveAll(cards.Contains);
				step = "drop";
				var r = new PhomSendCardResponse { username = user, turn = user };
				foreach (var to in sent.GroupBy(x => x.to))
				{
					var one = new PhomSendCard { toUser = to.Key };
					one.lstCardId.AddRange(to.Select(x => x.card));
					r.lstSendCard.Add(one);
				}
				Server.ToTable(Table, 61, r);
			}

			void U(Session s, Hand h, List<List<int>> melds)
			{
				if (step != "drop" && step != "lay") Error(s, "Bạn chưa thể Ù lúc này");
				else if (!OwnMelds(h, melds) || melds.Sum(m => m.Count) < 9) Error(s, "Bài của bạn chưa Ù");
				else End(s.User.Username);
			}

			// The hand ends: the Ù player (u) first, else the fewest points left, last those who left
			// or dropped the 4th card with nothing laid (cháy); the others pay the winner 1, 2, 3
			// blinds by rank, 4 if cháy, 5 each to an Ù.
			void End(string u)
			{
				int Point(string user) => user == u ? 0 : hands[user].Left || hands[user].Melds.Count == 0 && hands[user].Dropped == Drops ? Chay : hands[user].Cards.Sum(c => c / 4 + 1);
				var ranked = order.OrderBy(user => user == u ? 0 : 1).ThenBy(Point).ToList();
				var result = new GambResultResponse();
				for (int i = ranked.Count - 1; i >= 0; i--)
				{
					var h = hands[ranked[i]];
					long money = i == 0 ? -result.lstResult.Sum(r => r.money) : -Table.Blind * (u != null ? 5 : Point(ranked[i]) == Chay ? 4 : i);
					h.User.Balance += money;
					var r = new GambPlayerResult { username = ranked[i], balance = h.User.Balance, money = money, point = Point(ranked[i]), position = -i, bigWinner = ranked[i] == u ? 2 : 0 };
					r.lstCardId.AddRange(h.Cards);
					result.lstResult.Insert(0, r);
				}
				Server.ToTable(Table, 62, result);
				Playing = false;
				Turn = step = "";
				hands.Clear();
				// Seats kept for a dropped connection are given up now.
				foreach (var p in Table.Players.Where(p => !Server.sessions.Contains(p)).ToList()) Server.Leave(p);
			}

			public override bool Leaving(Session s)
			{
				var h = Of(s);
				if (h == null || h.Left) return false;
				h.Left = true;
				if (lastDropper == s.User.Username) lastDrop = -1;
				if (order.Count(user => !hands[user].Left) >= 2 && order.Any(user => !hands[user].Left && hands[user].Dropped < Drops))
				{
					if (Turn == s.User.Username)
					{
						Turn = Next(Turn);
						step = "draw";
						lastDrop = -1;
					}
					return false;
				}
				End(null);
				return true;
			}

			// A player of the hand whose connection dropped keeps the seat.
			public override bool Keeps(Session s) => Of(s) is { Left: false };

			// A player who logs in again keeps the seat and the hand (the client's resume path).
			public override bool Rejoin(Session old, Session s)
			{
				if (!Keeps(old)) return false;
				TakeSeat(old, s);
				s.Send(51, JoinResponse(Table, s));
				return true;
			}

			// The hand as a player back at the table sees it (YOUR_CARD): the seat on turn (index of
			// the turn order), the actions open to the player (none if not on turn), -1, the hand,
			// -1, the pile, -1, the caught cards, -2, the laid melds split by -2; the last drop.
			void Resume(Session s, Hand h)
			{
				var turn = Player(Turn);
				var v = Reply(new[] { turn == null ? -1 : Array.IndexOf(SeatOrder, turn.Seat) }, lastDrop.ToString());
				if (turn == s) v.lstIntValue.Add(step switch { "draw" => 55, "drop" => 57, "lay" => 58, _ => 61 });
				v.lstIntValue.Add(-1);
				v.lstIntValue.AddRange(h.Cards.Append(-1).Concat(h.Pile).Append(-1).Concat(h.Caught).Append(-2).Select(c => (long)c));
				v.lstIntValue.AddRange(h.Melds.SelectMany((m, i) => i == 0 ? m : m.Prepend(-2)).Select(c => (long)c));
				s.Send(222, v);
			}

			// A player of the running hand is listed with the pile, the caught cards and the melds
			// (split by -1).
			public override void Describe(Session p, GambPlayer g)
			{
				var h = Of(p);
				if (h == null || h.Left) return;
				g.isPlaying = 1;
				g.phomLstPlayCard.AddRange(h.Pile);
				g.phomLstStealCard.AddRange(h.Caught);
				g.bacayLstShowCard.AddRange(h.Melds.SelectMany((m, i) => i == 0 ? m : m.Prepend(-1)));
			}
		}
	}
}
