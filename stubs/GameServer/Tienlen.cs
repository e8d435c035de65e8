// Stand-in for the game server: the Tien Len and Sam table. It deals, relays each play and pass,
// moves the turn and ends a hand when a player is out of cards; it does not judge whether a play
// beats the table. Card ids are the server's: 3♠ = 0, 3♣, 3♦, 3♥ = 3, ... 2♥ = 51 (rank = id / 4).
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class TienlenGame : TableGame
		{
			const int Two = 12;
			bool Sam => Table.GameCode == "sam";
			// The players of the running hand in turn order (seats 0, 9, 6, 3), and their cards.
			List<Session> order = new List<Session>();
			readonly Dictionary<Session, List<int>> hands = new Dictionary<Session, List<int>>();
			// The play to beat and who made it; who passed since (out until the table clears).
			List<int> onTable = new List<int>();
			Session last;
			readonly HashSet<Session> passed = new HashSet<Session>();
			// Sam: who has answered the declaration, and the declarer.
			readonly HashSet<Session> answered = new HashSet<Session>();
			Session declarer;
			// Players who left the running hand: they lose it.
			readonly List<Account> leavers = new List<Account>();

			public override void Start()
			{
				var deck = Shuffled();
				int n = Sam ? 10 : 13;
				order = Table.Players.OrderBy(p => Seats(4).ToList().IndexOf(p.Seat)).ToList();
				hands.Clear();
				for (int i = 0; i < order.Count; i++) hands[order[i]] = deck.Skip(i * n).Take(n).OrderBy(c => c).ToList();
				onTable = new List<int>();
				last = declarer = null;
				passed.Clear();
				answered.Clear();
				leavers.Clear();
				// The lowest card leads; in Sam only once everyone has answered the declaration.
				string leader = order.OrderBy(p => hands[p][0]).First().User.Username;
				Turn = Sam ? "" : leader;
				foreach (var p in order)
				{
					var deal = Ints(hands[p].Select(c => (long)c).ToArray());
					deal.lstStringValue.Add(leader);
					p.Send(54, deal);
				}
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				switch (service)
				{
					case 57: Drop(s, Read<CommonVectorValue>(body).lstIntValue.Select(c => (int)c).ToList()); return true;
					case 72: Skip(s); return true;
					case 85: Answer(s, Read<CommonInt>(body).value); return true;
				}
				return false;
			}

			void Drop(Session s, List<int> cards)
			{
				if (!Playing || s.User.Username != Turn) { Error(s, "Chưa đến lượt của bạn"); return; }
				var hand = hands[s];
				if (cards.Count == 0 || cards.Distinct().Count() != cards.Count || cards.Any(c => !hand.Contains(c))) { Error(s, "Bạn không có những quân bài này"); return; }
				hand.RemoveAll(cards.Contains);
				// A bomb on 2s: the one who played them pays the blind.
				int special = onTable.Count > 0 && onTable.Count <= 2 && onTable.All(c => c / 4 == Two) ? Chop(cards, onTable.Count) : 0;
				var loser = last;
				onTable = cards;
				last = s;
				var next = hand.Count == 0 ? null : Next(s) ?? s;
				Turn = next?.User.Username ?? "";
				var r = Ints(cards.Select(c => (long)c).ToArray());
				r.lstStringValue.AddRange(new[] { s.User.Username, Turn, "", special.ToString(), hand.Count.ToString() });
				if (special != 0)
				{
					Pay(loser.User, s.User, Table.Blind);
					r.lstStringValue.AddRange(new[] { Table.Blind.ToString(), s.User.Balance.ToString(), loser.User.Username, loser.User.Balance.ToString(), Table.Blind.ToString() });
				}
				Server.ToTable(Table, 57, r);
				if (hand.Count == 0) End(s);
				else if (declarer != null && s != declarer) End(s);
			}

			// The chop code of the drop event: 1 three consecutive pairs, 2 four of a kind, 3 four
			// consecutive pairs; in Sam only four of a kind chops, and a single 2.
			int Chop(List<int> cards, int twos)
			{
				var ranks = cards.Select(c => c / 4).OrderBy(r => r).ToList();
				if (ranks.Count == 4 && ranks.Distinct().Count() == 1) return Sam && twos > 1 ? 0 : 2;
				if (Sam) return 0;
				bool pairs = ranks.Count % 2 == 0 && ranks[^1] != Two && Enumerable.Range(0, ranks.Count).All(i => ranks[i] == ranks[0] + i / 2);
				if (pairs && ranks.Count == 6 && twos == 1) return 1;
				if (pairs && ranks.Count == 8) return 3;
				return 0;
			}

			void Skip(Session s)
			{
				if (!Playing || s.User.Username != Turn) { Error(s, "Chưa đến lượt của bạn"); return; }
				if (onTable.Count == 0) { Error(s, "Bạn đang đi đầu, không thể bỏ lượt"); return; }
				passed.Add(s);
				var next = Next(s);
				bool roundOver = next == null || next == last;
				if (roundOver) Clear();
				Turn = (roundOver ? last : next).User.Username;
				var r = Strs(s.User.Username, Turn);
				r.lstIntValue.Add(roundOver ? 1 : 0);
				Server.ToTable(Table, 72, r);
			}

			// Sam: 2 declares, 1 refuses; once all have answered, the declarer (else the lowest card) leads.
			void Answer(Session s, long value)
			{
				if (!Playing || !Sam || !hands.ContainsKey(s) || answered.Contains(s) || Turn != "") { Error(s, "Không thể báo sâm lúc này"); return; }
				answered.Add(s);
				if (value == 2 && declarer == null) declarer = s;
				if (answered.Count == order.Count) Turn = (declarer ?? order.OrderBy(p => hands[p][0]).First()).User.Username;
				var r = Strs(s.User.Username, Turn);
				r.lstIntValue.Add(value);
				Server.ToTable(Table, 85, r);
			}

			// The next player of the hand after s who has not passed, or null.
			Session Next(Session s)
			{
				int i = order.IndexOf(s);
				return Enumerable.Range(1, order.Count - 1).Select(k => order[(i + k) % order.Count]).FirstOrDefault(p => !passed.Contains(p));
			}

			void Clear()
			{
				onTable = new List<int>();
				passed.Clear();
			}

			static void Pay(Account from, Account to, long koin)
			{
				from.Balance -= koin;
				to.Balance += koin;
			}

			// The hand is over: each loser (and each leaver) pays the winner the blind; a Sam declarer
			// who was beaten pays each other player instead.
			void End(Session winner, Session gone = null)
			{
				long blind = Table.Blind;
				var money = order.ToDictionary(p => p, _ => 0L);
				if (declarer != null && declarer != winner)
					foreach (var p in order.Where(p => p != declarer)) { Pay(declarer.User, p.User, blind); money[p] += blind; money[declarer] -= blind; }
				else
					foreach (var p in order.Where(p => p != winner)) { Pay(p.User, winner.User, blind); money[p] -= blind; money[winner] += blind; }
				foreach (var a in leavers) { Pay(a, winner.User, blind); money[winner] += blind; }
				var r = new GambResultResponse();
				foreach (var p in order)
				{
					var g = new GambPlayerResult { username = p.User.Username, balance = p.User.Balance, money = money[p], position = p == winner ? 1 : 2 };
					if (p == declarer) g.position = declarer == winner ? 4 : 5;
					g.lstCardId.AddRange(hands[p]);
					r.lstResult.Add(g);
				}
				Playing = false;
				Turn = "";
				Server.ToTable(Table, 62, r, gone);
			}

			// A leaver loses the running hand; true when the table clears (the hand ended, or the
			// play to beat was the leaver's).
			public override bool Leaving(Session s)
			{
				if (!Playing || !hands.ContainsKey(s)) return false;
				var next = Next(s);
				order.Remove(s);
				hands.Remove(s);
				leavers.Add(s.User);
				answered.Remove(s);
				if (declarer == s) declarer = null;
				if (order.Count < 2)
				{
					End(order[0], s);
					return true;
				}
				bool roundOver = last == s || next == last && Turn == s.User.Username;
				if (roundOver) Clear();
				if (Turn == s.User.Username) Turn = (next ?? order[0]).User.Username;
				else if (Turn == "" && answered.Count == order.Count) Turn = (declarer ?? order.OrderBy(p => hands[p][0]).First()).User.Username;
				return roundOver;
			}

			// A player of the running hand, for a newcomer's join reply.
			public override void Describe(Session p, GambPlayer g)
			{
				if (!Playing || !hands.ContainsKey(p)) return;
				g.isPlaying = 1;
				g.tlNumCardLeft = hands[p].Count;
			}
		}
	}
}
