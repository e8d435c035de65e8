// Stand-in for the game server: the Mau Binh table. Each player is dealt 13 cards (54) and sends
// them back arranged, chi 1 and chi 2 of five cards, chi 3 of three (98: flag 1 done, 0 arranging
// again). When all are done the hands are compared at once (95): a special hand takes 3 blinds
// from each other player; else each chi is compared pair by pair, the loser paying a blind.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class MaubinhGame : TableGame
		{
			// Kinds, numbered as the client's MaubinhChiChecker; a chi's kinds grow in strength with their number.
			const int MauThau = 1, Doi = 2, Thu = 3, SamCo = 4, Sanh = 5, Thung = 6, CuLu = 7, TuQuy = 8, ThungPhaSanh = 9,
				LucPheBon = 16, BaThung = 17, BaSanh = 18, SanhRong = 19, BinhLung = 21, SapBaChi = 22, AnSap = 23;

			// The cards of each player in the hand, chi 1 first, as last sent; who is done arranging.
			readonly Dictionary<Session, List<int>> hands = new Dictionary<Session, List<int>>();
			readonly HashSet<Session> done = new HashSet<Session>();

			public override void Start()
			{
				var deck = Shuffled();
				hands.Clear();
				done.Clear();
				for (int i = 0; i < Table.Players.Count; i++)
				{
					var p = Table.Players[i];
					hands[p] = deck.GetRange(13 * i, 13);
					p.Send(54, Ints(hands[p].Select(c => (long)c).ToArray()));
				}
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				if (service != 98) return false;
				var v = Read<CommonVectorValue>(body).lstIntValue;
				var cards = v.Skip(1).Select(c => (int)c).ToList();
				if (!Playing || !hands.TryGetValue(s, out var hand)) Error(s, "Bạn không tham gia ván chơi");
				else if (v.Count != 14 || (v[0] != 0 && v[0] != 1) || !cards.OrderBy(c => c).SequenceEqual(hand.OrderBy(c => c))) Error(s, "Bài không hợp lệ");
				else
				{
					hands[s] = cards;
					if (v[0] == 1) done.Add(s);
					else done.Remove(s);
					var r = Ints(v[0]);
					r.lstStringValue.Add(s.User.Username);
					Server.ToTable(Table, 98, r);
					if (done.Count == hands.Count) Compare();
				}
				return true;
			}

			// A leaver's hand is out of the game; the hand ends when one player is left, or is
			// compared when the rest are done.
			public override bool Leaving(Session s)
			{
				if (!hands.Remove(s)) return false;
				done.Remove(s);
				if (hands.Count > 1 && done.Count < hands.Count) return false;
				Compare(s);
				return true;
			}

			// A player who logs in again keeps the seat and the cards (the client's resume path).
			public override bool Rejoin(Session old, Session s)
			{
				if (!hands.Remove(old, out var hand)) return false;
				TakeSeat(old, s);
				hands[s] = hand;
				if (done.Remove(old)) done.Add(s);
				var r = JoinResponse(Table, s);
				r.lstPlayer[0].bacayLstShowCard.AddRange(hand);
				s.Send(51, r);
				return true;
			}

			public override void Describe(Session p, GambPlayer g)
			{
				g.isPlaying = hands.ContainsKey(p) ? 1 : 0;
				g.isUpBo = hands.ContainsKey(p) && !done.Contains(p) ? 1 : 0;
			}

			// The results to the table, the leaver left out: the special hands (97) or the three
			// chis (99), then the balances (95).
			void Compare(Session leaver = null)
			{
				var players = hands.Keys.ToList();
				var money = players.ToDictionary(p => p, p => 0L);
				var points = players.ToDictionary(p => p, p => 0);
				var list = new ListAction();
				long blind = Table.Blind;
				var special = players.ToDictionary(p => p, p => Special(hands[p]));
				if (players.Count > 1 && special.Values.Any(k => k > 0))
					foreach (var p in players.Where(p => special[p] > 0))
					{
						var a = Ints(hands[p].Select(c => (long)c).ToArray());
						a.lstStringValue.AddRange(new[] { p.User.Username, special[p].ToString() });
						list.aAction.Add(Act(97, a));
						foreach (var o in players.Where(o => o != p))
						{
							money[p] += 3 * blind;
							money[o] -= 3 * blind;
						}
					}
				else if (players.Count > 1)
				{
					var lung = players.ToDictionary(p => p, p => Cmp(Chi(hands[p], 0), Chi(hands[p], 1)) < 0 || Cmp(Chi(hands[p], 1), Chi(hands[p], 2)) < 0);
					// Chis each player won against each other player.
					var won = new Dictionary<(Session, Session), int>();
					for (int c = 0; c < 3; c++)
					{
						var a = new CommonVectorValue();
						foreach (var p in players) a.lstIntValue.AddRange(Chi(hands[p], c).Select(x => (long)x));
						foreach (var p in players)
						{
							int wins = 0;
							long diff = 0;
							foreach (var o in players.Where(o => o != p))
							{
								int r = lung[p] != lung[o] ? (lung[p] ? -1 : 1) : lung[p] ? 0 : Cmp(Chi(hands[p], c), Chi(hands[o], c));
								if (r > 0)
								{
									wins++;
									won[(p, o)] = won.GetValueOrDefault((p, o)) + 1;
								}
								diff += r > 0 ? blind : r < 0 ? -blind : 0;
							}
							money[p] += diff;
							a.lstStringValue.AddRange(new[] { p.User.Username, (lung[p] ? BinhLung : Key(Chi(hands[p], c)).kind).ToString(), wins.ToString(), diff.ToString() });
						}
						list.aAction.Add(Act(99, a));
					}
					// Winning all three chis against each other player takes the whole table; losing
					// all three to one is sập ba chi.
					foreach (var p in players)
						points[p] = players.All(o => o == p || won.GetValueOrDefault((p, o)) == 3) ? AnSap
							: players.Any(o => won.GetValueOrDefault((o, p)) == 3) ? SapBaChi : 0;
				}
				var result = new GambResultResponse();
				foreach (var p in players)
				{
					p.User.Balance += money[p];
					result.lstResult.Add(new GambPlayerResult { username = p.User.Username, balance = p.User.Balance, money = money[p], point = points[p] });
				}
				list.aAction.Add(Act(95, result));
				Server.ToTable(Table, 95, list, leaver);
				hands.Clear();
				done.Clear();
				Playing = false;
			}

			static Action Act(int service, object msg)
			{
				var ms = new MemoryStream();
				Serializer.NonGeneric.Serialize(ms, msg);
				return new Action { service = service, data = ms.ToArray() };
			}

			// Chi 1 is the first five cards, chi 2 the next five, chi 3 the last three.
			static List<int> Chi(List<int> hand, int chi) => chi < 2 ? hand.GetRange(chi * 5, 5) : hand.GetRange(10, 3);

			// Ranks with the ace high (2 .. K are 1 .. 12, A 13) or low (A .. K are 0 .. 12).
			static int High(int card) => card / 4 == 0 ? 13 : card / 4;
			static bool Run(List<int> ranks) => ranks.Distinct().Count() == ranks.Count && ranks.Max() - ranks.Min() == ranks.Count - 1;
			static bool Straight(List<int> cards) => Run(cards.Select(High).ToList()) || Run(cards.Select(c => c / 4).ToList());

			// A chi's kind, then its ranks for a tie: the most held rank first, then the higher (A
			// high, but low in A-2-3-4-5).
			static (int kind, List<int> ranks) Key(List<int> cards)
			{
				var groups = cards.GroupBy(High).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
				var ranks = groups.Select(g => g.Key).ToList();
				bool five = cards.Count == 5, flush = five && cards.All(c => c % 4 == cards[0] % 4), straight = five && Straight(cards);
				if (straight && !Run(cards.Select(High).ToList())) ranks = cards.Select(c => c / 4).OrderByDescending(r => r).ToList();
				int most = groups[0].Count(), pairs = groups.Count(g => g.Count() == 2);
				int kind = straight && flush ? ThungPhaSanh : most == 4 ? TuQuy : most == 3 && pairs == 1 ? CuLu : flush ? Thung : straight ? Sanh
					: most == 3 ? SamCo : pairs == 2 ? Thu : pairs == 1 ? Doi : MauThau;
				return (kind, ranks);
			}

			static int Cmp(List<int> a, List<int> b)
			{
				var (ka, kb) = (Key(a), Key(b));
				if (ka.kind != kb.kind) return ka.kind.CompareTo(kb.kind);
				for (int i = 0; i < ka.ranks.Count && i < kb.ranks.Count; i++)
					if (ka.ranks[i] != kb.ranks[i]) return ka.ranks[i].CompareTo(kb.ranks[i]);
				return 0;
			}

			// A hand that wins without a compare: 13 ranks (sảnh rồng), 6 pairs (lục phế bôn), three
			// flushes or three straights as arranged.
			static int Special(List<int> hand)
			{
				var chis = Enumerable.Range(0, 3).Select(c => Chi(hand, c)).ToList();
				if (hand.Select(c => c / 4).Distinct().Count() == 13) return SanhRong;
				if (hand.GroupBy(c => c / 4).Sum(g => g.Count() / 2) == 6) return LucPheBon;
				if (chis.All(c => c.All(x => x % 4 == c[0] % 4))) return BaThung;
				if (chis.All(Straight)) return BaSanh;
				return 0;
			}
		}
	}
}
