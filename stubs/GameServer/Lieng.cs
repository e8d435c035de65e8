// Stand-in for the game server: the Lieng table. Three cards each and a stake of the blind; from
// the host, each player on turn calls or raises (76) or folds (78). When one player is left, or
// the turn is back at the last raiser, the best hand takes the pot (split on a tie).
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class LiengGame : TableGame
		{
			// Seats in turn order.
			static readonly int[] Order = { 0, 9, 6, 3 };
			// The players of the hand in turn order (folded and gone ones stay), their cards and stakes.
			readonly List<Session> hand = new List<Session>();
			readonly HashSet<Session> folded = new HashSet<Session>();
			readonly Dictionary<Session, List<int>> cards = new Dictionary<Session, List<int>>();
			readonly Dictionary<Session, long> stake = new Dictionary<Session, long>();
			long minimum;
			// The turn back at this player ends the betting: the last raiser, at first the host.
			Session anchor;

			// The raise cap in blinds (data line "lieng <cap>"), which the client reads from speedType.
			public override void Describe(JoinTableResponse r) => r.speedType = Server.Data("lieng").Select(f => int.Parse(f[0])).LastOrDefault();

			public override void Describe(Session p, GambPlayer g)
			{
				g.isPlaying = hand.Contains(p) ? 1 : 0;
				g.blind = stake.TryGetValue(p, out long k) ? k : 0;
			}

			public override void Start()
			{
				hand.Clear();
				folded.Clear();
				hand.AddRange(Table.Players.OrderBy(p => Array.IndexOf(Order, p.Seat)));
				var deck = Shuffled();
				minimum = 0;
				anchor = Table.Host;
				Turn = anchor.User.Username;
				foreach (var p in hand)
				{
					cards[p] = deck.GetRange(3 * hand.IndexOf(p), 3);
					stake[p] = Table.Blind;
					var r = Ints(Table.Blind, Value(cards[p]));
					r.lstIntValue.AddRange(cards[p].Select(c => (long)c));
					r.lstStringValue.Add(Turn);
					p.Send(54, r);
				}
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				if (service != 76 && service != 78) return false;
				long koin = service == 76 ? Read<CommonInt>(body).value : 0;
				if (!Playing || s.User.Username != Turn) Error(s, "Chưa đến lượt của bạn");
				else if (service == 76 && koin < minimum) Error(s, "Mức tố không hợp lệ");
				else if (service == 76 && stake[s] + koin > s.User.Balance) Error(s, "Bạn không đủ tiền để đặt cược");
				else if (service == 78)
				{
					bool over = Fold(s);
					var r = Strs(s.User.Username, over ? "" : Turn);
					r.lstIntValue.Add(minimum);
					Server.ToTable(Table, 78, r);
					if (over) End();
				}
				else
				{
					if (koin > minimum) anchor = s;
					minimum = koin;
					stake[s] += koin;
					var next = After(s);
					Turn = next == anchor ? "" : next.User.Username;
					var r = Strs(s.User.Username, Turn);
					r.lstIntValue.AddRange(new[] { minimum, koin });
					Server.ToTable(Table, 76, r);
					if (Turn == "") End();
				}
				return true;
			}

			// Leaving mid-hand is a fold; the leaver is not told the result.
			public override bool Leaving(Session s)
			{
				if (!Playing || !hand.Contains(s) || folded.Contains(s) || !Fold(s)) return false;
				End(s);
				return true;
			}

			// The player folds; true when that ends the betting. The turn moves on from a player on
			// turn, and the anchor from a folding anchor.
			bool Fold(Session s)
			{
				bool onTurn = s.User.Username == Turn, wasAnchor = s == anchor;
				folded.Add(s);
				var next = After(s);
				if (wasAnchor) anchor = next;
				if (onTurn) Turn = next.User.Username;
				return hand.Count(p => !folded.Contains(p)) < 2 || onTurn && !wasAnchor && next == anchor;
			}

			// The next player after s still in the hand.
			Session After(Session s)
			{
				int i = hand.IndexOf(s);
				return Enumerable.Range(1, hand.Count).Select(k => hand[(i + k) % hand.Count]).First(p => !folded.Contains(p));
			}

			// The result to the table: the highest hand left takes the pot, split on a tie.
			void End(Session except = null)
			{
				var live = hand.Where(p => !folded.Contains(p)).ToList();
				int best = live.Max(p => Value(cards[p]));
				var winners = live.Where(p => Value(cards[p]) == best).ToList();
				long pot = stake.Values.Sum();
				var r = new GambResultResponse();
				foreach (var p in hand)
				{
					long net = (winners.Contains(p) ? pot / winners.Count : 0) - stake[p];
					p.User.Balance += net;
					var pr = new GambPlayerResult { username = p.User.Username, point = folded.Contains(p) ? -1 : Value(cards[p]), money = net, balance = p.User.Balance };
					pr.lstCardId.AddRange(cards[p]);
					r.lstResult.Add(pr);
				}
				Playing = false;
				Turn = "";
				hand.Clear();
				stake.Clear();
				Server.ToTable(Table, 62, r, except);
			}

			// A hand's value as the client titles it: 3000 three of a rank, 2000 three running ranks,
			// 1000 three of J/Q/K, else the points (A = 1 .. 9, tens and faces 0) mod 10. Rank = id / 4, ace 0.
			static int Value(List<int> c)
			{
				var r = c.Select(id => id / 4).OrderBy(x => x).ToList();
				if (r[0] == r[2]) return 3000;
				if (r[1] == r[0] + 1 && r[2] == r[1] + 1) return 2000;
				if (r[0] >= 10) return 1000;
				return r.Sum(x => x < 9 ? x + 1 : 0) % 10;
			}
		}
	}
}
