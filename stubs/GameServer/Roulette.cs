// Stand-in for the game server: the Roulette table. While the table has players the server runs its
// rounds: bets open (201); when the bet time is up a number 0-12 comes out and the stakes are settled
// (62: point the number, money the net, balance); after the play time bets open again. A stake leaves
// the balance when placed (202); while bets are open a player may take all back (199), repeat the
// last round's (198) or double the current ones (197). A winning gate of n numbers returns the stake
// × 12/n. A leaver's stakes are lost. The Xoc dia table (Xocdia.cs) plays the same rounds.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// The players' past rounds (211), by game code and account.
		readonly Dictionary<(string, Account), List<long>> betRows = new Dictionary<(string, Account), List<long>>();

		class RouletteGame : TableGame
		{
			static readonly int[] Red = { 1, 3, 5, 7, 9, 12 };
			// This round's stakes by gate, the gates' totals, the last round's stakes, the results drawn.
			protected readonly Dictionary<Session, long[]> bets = new Dictionary<Session, long[]>();
			protected long[] totals;
			readonly Dictionary<Account, long[]> last = new Dictionary<Account, long[]>();
			readonly List<long> drawn = new List<long>();
			// The players of the round.
			readonly List<Session> round = new List<Session>();
			protected bool betting;
			protected int number;
			bool running;

			protected virtual int Gates => 23;

			// Data line "<game code> <seconds before the first round> <bet seconds> <play seconds> ...".
			protected int[] Times => Server.Data(Table.GameCode).Select(f => f.Select(int.Parse).ToArray()).Last();

			public override void Describe(JoinTableResponse r) => r.speedType = Times[2] * 10000 + Times[1] * 100;

			public override void Describe(Session p, GambPlayer g) => g.isPlaying = Playing && round.Contains(p) ? 1 : 0;

			public override void Joined(Session s)
			{
				base.Joined(s);
				if (running) return;
				running = true;
				Server.Later(Times[0], Open);
			}

			// The leaver and the leaving seat; the tables have no leader.
			public override CommonVectorValue LeaveReply(Session leaver, bool kicked, bool roundOver)
			{
				var r = base.LeaveReply(leaver, kicked, roundOver);
				r.lstIntValue.Clear();
				r.lstIntValue.AddRange(new long[] { kicked ? 1 : 0, leaver.Seat, 0 });
				return r;
			}

			public override bool Leaving(Session s)
			{
				if (bets.Remove(s, out var b)) Keep(s.User, Row(-1, -b.Sum(), 1, b));
				return false;
			}

			void Open()
			{
				running = Table.Players.Count > 0;
				if (!running) return;
				number++;
				Playing = betting = true;
				bets.Clear();
				totals = new long[Gates];
				round.Clear();
				round.AddRange(Table.Players);
				Begin();
				Server.ToTable(Table, 201, new CommonVectorValue());
				Server.Later(Times[1], Close);
			}

			// A round begins; the bets close.
			protected virtual void Begin() { }

			protected virtual void Close()
			{
				betting = false;
				Result();
			}

			protected virtual int Draw() => Server.deal.Next(13);

			// What a stake on the gate returns.
			protected virtual long Pays(int gate, int point, long stake)
			{
				var n = gate <= 12 ? new[] { gate } : Enumerable.Range(1, 12).Where(x => gate switch
				{
					13 => x <= 6, 14 => x >= 4 && x <= 9, 15 => x >= 7, 16 => x % 2 == 0, 17 => x % 2 == 1,
					18 => Red.Contains(x), 19 => !Red.Contains(x), _ => (x - 1) % 3 == gate - 20,
				}).ToArray();
				return n.Contains(point) ? stake * 12 / n.Length : 0;
			}

			// A row of the player's history: round, number, net, left, time, the stakes.
			protected virtual long[] Row(int point, long net, int left, long[] b) =>
				new long[] { number, point, net, left, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }.Concat(b).ToArray();

			protected void Keep(Account a, long[] row)
			{
				if (!Server.betRows.TryGetValue((Table.GameCode, a), out var rows)) Server.betRows[(Table.GameCode, a)] = rows = new List<long>();
				rows.AddRange(row);
			}

			// Each stake is settled; the bank pays the nets (the house's, or a host's: Settled).
			protected void Result()
			{
				int point = Draw();
				drawn.Add(point);
				last.Clear();
				var net = new Dictionary<Session, long>();
				foreach (var (p, b) in bets)
				{
					long back = Enumerable.Range(0, Gates).Sum(g => Pays(g, point, b[g]));
					p.User.Balance += back;
					net[p] = back - b.Sum();
					last[p.User] = b;
					Keep(p.User, Row(point, net[p], 0, b));
				}
				Settled(point, net);
				var r = new GambResultResponse();
				foreach (var p in Table.Players)
					r.lstResult.Add(new GambPlayerResult { username = p.User.Username, point = point, money = net.GetValueOrDefault(p), balance = p.User.Balance });
				Playing = false;
				Server.ToTable(Table, 62, r);
				Server.Later(Times[2], Open);
			}

			protected virtual void Settled(int point, Dictionary<Session, long> net) { }

			// Why the player may not stake now, or null.
			protected virtual string Refusal(Session s) => null;

			bool May(Session s, long cost)
			{
				string why = !betting ? "Chưa đến lúc đặt cược" : Refusal(s) ?? (cost > s.User.Balance ? "Bạn không đủ tiền để đặt cược" : null);
				if (why != null) Error(s, why);
				return why == null;
			}

			protected void Stake(Session s, int gate, long amount)
			{
				if (!bets.TryGetValue(s, out var b)) bets[s] = b = new long[Gates];
				b[gate] += amount;
				totals[gate] += amount;
				s.User.Balance -= amount;
			}

			// The player's stakes and the totals by gate, then the balance.
			CommonVectorValue Pairs(Session s)
			{
				var r = Ints(s.Seat);
				var b = bets.GetValueOrDefault(s) ?? new long[Gates];
				for (int g = 0; g < Gates; g++) r.lstIntValue.AddRange(new[] { b[g], totals[g] });
				r.lstIntValue.Add(s.User.Balance);
				return r;
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				switch (service)
				{
					case 3611: // the chips' tickets: none
						var chips = Read<CommonVectorValue>(body);
						var t = Strs(chips.lstStringValue[0]);
						foreach (long chip in chips.lstIntValue) t.lstIntValue.AddRange(new[] { chip, 0L });
						s.Send(3611, t);
						return true;
					case 64002: // the jackpot's rules
						s.Send(64002, Strs(string.Join(" ", Server.Data("rouletteruler").Last())));
						return true;
					case 209: // the last results
						var h = Ints(0, 0);
						h.lstIntValue.AddRange(drawn);
						s.Send(209, h);
						return true;
					case 211: // the player's rounds
						var rows = new CommonVectorValue();
						rows.lstIntValue.AddRange(Server.betRows.GetValueOrDefault((Table.GameCode, s.User)) ?? new List<long>());
						s.Send(211, rows);
						return true;
					case 202: // a stake: gate, amount, ticket
						var v = Read<CommonVectorValue>(body).lstIntValue;
						int gate = (int)v[0];
						if (gate < 0 || gate >= Gates || v[1] <= 0) Error(s, "Cửa cược không hợp lệ");
						else if (May(s, v[1]))
						{
							Stake(s, gate, v[1]);
							Server.ToTable(Table, 202, Ints(s.Seat, gate, v[1], v[2], totals[gate], s.User.Balance));
						}
						return true;
					case 199: // all the player's stakes back
						if (May(s, 0))
						{
							if (bets.Remove(s, out var b))
								for (int g = 0; g < Gates; g++)
								{
									totals[g] -= b[g];
									s.User.Balance += b[g];
								}
							var r = Ints(s.Seat);
							r.lstIntValue.AddRange(totals);
							r.lstIntValue.Add(s.User.Balance);
							Server.ToTable(Table, 199, r);
						}
						return true;
					case 198: // the last round's stakes again
					case 197: // the current stakes doubled
						var again = (service == 198 ? last.GetValueOrDefault(s.User) : bets.GetValueOrDefault(s)?.ToArray()) ?? new long[Gates];
						if (May(s, again.Sum()))
						{
							for (int g = 0; g < Gates; g++)
								if (again[g] > 0) Stake(s, g, again[g]);
							Server.ToTable(Table, service, Pairs(s));
						}
						return true;
				}
				return false;
			}
		}
	}
}
