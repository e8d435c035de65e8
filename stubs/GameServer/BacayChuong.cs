// Stand-in for the game server: the Ba Cay Chuong table. The host is the banker; the rounds are
// the server's: a few seconds after a sit or a result the non-bankers stake (70) and offer each
// other side bets (86, 89); when the stake time is up or all have staked, three cards each, shown
// one or more at a time (200); when the flip time is up or all are shown, each non-banker's points
// are set against the banker's, and each side bet's two against each other.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class BacayChuongGame : TableGame
		{
			class SideBet
			{
				public Session From, To;
				public long Money;
				public bool Confirmed;
			}

			// The round's phase as the join reply names it: 1 staking, 0 flipping, -1 none.
			int phase = -1;
			DateTime phaseEnd;
			// Counts the timed steps, so a step overtaken by another does nothing.
			int step;
			Session banker;
			readonly List<Session> round = new List<Session>();
			// The round's accounts: a leaver's connection drops its account, the round still settles it.
			readonly Dictionary<Session, Account> account = new Dictionary<Session, Account>();
			readonly Dictionary<Session, long> stake = new Dictionary<Session, long>();
			readonly HashSet<Session> staked = new HashSet<Session>();
			readonly Dictionary<Session, List<int>> cards = new Dictionary<Session, List<int>>();
			readonly Dictionary<Session, List<int>> shown = new Dictionary<Session, List<int>>();
			readonly List<SideBet> sides = new List<SideBet>();

			// Data line "bacaychuong <seconds before a round> <stake seconds> <flip seconds> <highest stake in blinds>".
			int[] Times => Server.Data("bacaychuong").Select(f => f.Select(int.Parse).ToArray()).Last();

			// The players of the round still at the table.
			IEnumerable<Session> Seated => round.Where(p => p.Table == Table);

			// The stakes run from the blind to the highest; speedType packs the phase's seconds left, the
			// stake time and the flip time.
			public override void Describe(JoinTableResponse r)
			{
				int left = phase == -1 ? 0 : Math.Max(0, (int)Math.Ceiling((phaseEnd - DateTime.Now).TotalSeconds));
				r.maxTo = Table.Blind * Times[3];
				r.olpTotalQuestion = phase;
				r.speedType = left * 10000 + Times[1] * 100 + Times[2];
			}

			public override void Describe(Session p, GambPlayer g)
			{
				g.isPlaying = round.Contains(p) ? 1 : 0;
				g.blind = stake.TryGetValue(p, out long k) ? k : Table.Blind;
				if (shown.TryGetValue(p, out var l)) g.bacayLstShowCard.AddRange(l);
			}

			public override void Joined(Session s)
			{
				base.Joined(s);
				if (phase == -1) After(Times[0], Stake);
			}

			// The leaver and the banker by seats; a leaving banker's place goes to the next seated.
			public override CommonVectorValue LeaveReply(Session leaver, bool kicked, bool roundOver)
			{
				var r = base.LeaveReply(leaver, kicked, roundOver);
				r.lstIntValue.Clear();
				r.lstIntValue.AddRange(new long[] { 0, leaver.Seat, Table.Host.Seat });
				return r;
			}

			// Runs the step after the seconds unless another step was set since.
			void After(int seconds, System.Action next)
			{
				int at = ++step;
				phaseEnd = DateTime.Now.AddSeconds(seconds);
				Server.Later(seconds, () => { if (at == step) next(); });
			}

			// The non-bankers stake the blind to begin with.
			void Stake()
			{
				if (Table.Players.Count < 2) return;
				phase = 1;
				Playing = true;
				banker = Table.Host;
				round.Clear();
				round.AddRange(Table.Players);
				account.Clear();
				foreach (var p in round) account[p] = p.User;
				stake.Clear();
				staked.Clear();
				cards.Clear();
				shown.Clear();
				sides.Clear();
				var r = new CommonVectorValue();
				foreach (var p in round.Where(p => p != banker))
				{
					stake[p] = Table.Blind;
					r.lstIntValue.AddRange(new long[] { p.Seat, Table.Blind });
				}
				Server.ToTable(Table, 88, r);
				After(Times[1], Deal);
			}

			void Deal()
			{
				phase = 0;
				sides.RemoveAll(b => !b.Confirmed);
				var deck = Shuffled();
				foreach (var p in round)
				{
					cards[p] = deck.GetRange(3 * round.IndexOf(p), 3);
					shown[p] = new List<int>();
				}
				foreach (var p in Seated) p.Send(54, Ints(cards[p].Select(c => (long)c).ToArray()));
				After(Times[2], Result);
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				switch (service)
				{
					case 70: // the player's stake
						long money = Read<CommonInt>(body).value;
						if (phase != 1 || s == banker || !round.Contains(s)) Error(s, "Chưa đến lúc đặt cược");
						else if (money < Table.Blind || money > Table.Blind * Times[3]) Error(s, "Mức cược không hợp lệ");
						else
						{
							stake[s] = money;
							staked.Add(s);
							Server.ToTable(Table, 70, Ints(s.Seat, money));
							if (Seated.All(p => p == banker || staked.Contains(p))) Deal();
						}
						return true;
					case 86: // a side bet offered to the player at the seat
						var v = Read<CommonVectorValue>(body).lstIntValue;
						var other = Seated.FirstOrDefault(p => p.Seat == v[0]);
						if (phase != 1 || !round.Contains(s) || s == banker || other == null || other == banker || other == s) Error(s, "Không thể cược biên với người chơi này");
						else
						{
							sides.RemoveAll(b => b.From == s && b.To == other);
							sides.Add(new SideBet { From = s, To = other, Money = v[1] });
							other.Send(86, Ints(s.Seat, v[1]));
						}
						return true;
					case 89: // the side bet offered by the player at the seat taken
						long seat = Read<CommonVectorValue>(body).lstIntValue[0];
						var bet = sides.FirstOrDefault(b => b.To == s && b.From.Seat == seat && !b.Confirmed);
						if (phase != 1 || bet == null) Error(s, "Lời mời cược biên không còn");
						else
						{
							bet.Confirmed = true;
							s.Send(89, Ints(bet.From.Seat, bet.Money));
							bet.From.Send(89, Ints(s.Seat, bet.Money));
						}
						return true;
					case 200: // cards shown
						if (phase != 0 || !round.Contains(s)) Error(s, "Chưa đến lúc lật bài");
						else
						{
							var ids = Read<CommonVectorValue>(body).lstIntValue.Select(c => (int)c).Distinct().Where(cards[s].Contains).ToList();
							shown[s].AddRange(ids.Except(shown[s]).ToList());
							var r = Strs(s.User.Username);
							r.lstIntValue.AddRange(ids.Select(c => (long)c));
							Server.ToTable(Table, 200, r);
							if (Seated.All(p => shown[p].Count == 3)) Result();
						}
						return true;
				}
				return false;
			}

			// Each non-banker above the banker wins its stake from the banker, below loses it; a side
			// bet likewise between its two. The next round comes a few seconds later.
			void Result()
			{
				var net = round.ToDictionary(p => p, p => 0L);
				foreach (var p in round.Where(p => p != banker))
					Settle(p, banker, stake[p], net);
				foreach (var b in sides)
					Settle(b.From, b.To, b.Money, net);
				var r = new GambResultResponse();
				foreach (var p in round)
				{
					account[p].Balance += net[p];
					if (p.Table != Table) continue;
					var pr = new GambPlayerResult { username = p.User.Username, point = Point(cards[p]), money = net[p], balance = p.User.Balance };
					pr.lstCardId.AddRange(cards[p]);
					r.lstResult.Add(pr);
				}
				phase = -1;
				Playing = false;
				round.Clear();
				stake.Clear();
				shown.Clear();
				Server.ToTable(Table, 62, r);
				After(Times[0], Stake);
			}

			void Settle(Session a, Session b, long money, Dictionary<Session, long> net)
			{
				long won = Math.Sign(Point(cards[a]) - Point(cards[b])) * money;
				net[a] += won;
				net[b] -= won;
			}

			// Points: A = 1 .. 9, tens and faces 0, summed mod 10; rank = id / 4, ace 0.
			static int Point(List<int> c) => c.Sum(id => id / 4 < 9 ? id / 4 + 1 : 0) % 10;
		}
	}
}
