// Stand-in for the game server: the services of the mini games (Tai Xiu, Bau Cua, Mini Poker, lucky wheel).
// Tai Xiu and Bau Cua run rounds on a timer from the first mini-game request on: bets while the bet
// time runs, then three random dice and a wait. Phase seconds, chips, stakes, multipliers, prizes and
// turns are data lines of serverdata.txt (taixiu, baucua, minipoker, minipokerpay, vqmm, vqmmprize).
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// A game of rounds: its round, phase and dice, the stakes of the round by account, the sessions
		// whose panel is open on it, and the past rounds' dice (digits, as 356), oldest first.
		class RoundGame
		{
			public string Kind;
			public int Round, Dice;
			public bool Betting;
			public DateTime Ends;
			public Dictionary<Account, long[]> Bets = new Dictionary<Account, long[]>();
			public readonly HashSet<Session> Viewers = new HashSet<Session>();
			public readonly List<(int round, int dice)> Results = new List<(int, int)>();
		}

		readonly RoundGame taixiu = new RoundGame { Kind = "taixiu" }, baucua = new RoundGame { Kind = "baucua" };
		// Per game and account: the net won (tops) and the history rows, newest first.
		readonly Dictionary<(string game, Account a), long> won = new Dictionary<(string, Account), long>();
		readonly Dictionary<(string game, Account a), List<(long[] ints, string[] strs)>> rows = new Dictionary<(string, Account), List<(long[], string[])>>();
		// Bau Cua stakes of each account's last round (re-bet), the lucky wheel's turns left.
		readonly Dictionary<Account, long[]> lastStakes = new Dictionary<Account, long[]>();
		readonly Dictionary<Account, long> turns = new Dictionary<Account, long>();
		bool roundsRun;
		int pokerSession;

		static readonly int[] miniServices = { 322, 321, 319, 246, 23802, 325, 3524, 23355, 23356, 23350, 23358, 23357, 23359, 4000, 4001, 4002, 3602, 3511, 3512 };

		// True when the service is one of these and has been answered.
		bool MiniGameService(Session s, int service, byte[] body)
		{
			if (!miniServices.Contains(service)) return false;
			if (!roundsRun)
			{
				roundsRun = true;
				StartRound(taixiu);
				StartRound(baucua);
			}
			switch (service)
			{
				case 322: // TaixiuJoin: the panel opens on the round's state
					taixiu.Viewers.Add(s);
					s.Send(248, TaixiuState(s.User));
					break;
				case 321: // TaixiuLeave
					taixiu.Viewers.Remove(s);
					break;
				case 319: // TaixiuHistory: (round, dice) of the last 20 rounds
					var h = new CommonVectorValue();
					foreach (var r in taixiu.Results.TakeLast(20)) h.lstIntValue.AddRange(new long[] { r.round, r.dice });
					s.Send(319, h);
					break;
				case 325: // TaixiuThongke: the dice of the last 100 rounds
					s.Send(325, Ints(taixiu.Results.TakeLast(100).Select(r => (long)r.dice).ToArray()));
					break;
				case 246: // TaixiuBet: tickets, then side (1 tai, 0 xiu), amount, money type
				{
					var v = Read<CommonVectorValue>(body).lstIntValue;
					int side = (int)v[^3];
					if (!MayBet(s, taixiu, v[^2], Line("taixiu")[2])) break;
					s.User.Balance -= v[^2];
					Stakes(taixiu, s.User, 2)[side] += v[^2];
					var r = Ints(side, 0, 0, 0, 0, 0, s.User.Balance);
					r.lstIntValue.AddRange(new long[8]);
					s.Send(246, r);
					foreach (var x in Viewers(taixiu)) x.Send(248, TaixiuState(x.User));
					break;
				}
				case 23802: // TaixiuMyHistory
					s.Send(23802, Rows("taixiu", s.User));
					break;
				case 3524: // TaixiuTop
					s.Send(3524, Top("taixiu"));
					break;
				case 23355: // BaucuasvJoin: times, round, gates, phase, ms left, balance, blind, last dice, chips, past dice newest first
				{
					baucua.Viewers.Add(s);
					var d = Line("baucua");
					var j = Ints(d[0] * 1000 + d[1], baucua.Round);
					j.lstIntValue.AddRange(Gates(s.User));
					j.lstIntValue.AddRange(new[] { baucua.Betting ? 23351 : 23352, MsLeft(baucua), s.User.Balance, d[2], baucua.Dice });
					foreach (var c in d.Skip(3)) j.lstIntValue.AddRange(new[] { c, 0 });
					j.lstIntValue.AddRange(baucua.Results.AsEnumerable().Reverse().Take(20).Select(r => (long)r.dice));
					s.Send(23355, j);
					break;
				}
				case 23356: // BaucuasvLeave
					baucua.Viewers.Remove(s);
					break;
				case 23350: // BaucuasvBet: 4 tickets, then (gate, amount) for the six gates
				{
					var v = Read<CommonVectorValue>(body).lstIntValue.Skip(4).ToList();
					var add = new long[6];
					for (int i = 0; i + 1 < v.Count; i += 2) add[v[i]] += v[i + 1];
					if (!MayBet(s, baucua, add.Sum(), Line("baucua")[2])) break;
					s.User.Balance -= add.Sum();
					var b = Stakes(baucua, s.User, 6);
					for (int i = 0; i < 6; i++) b[i] += add[i];
					var r = Ints(s.User.Balance);
					r.lstIntValue.AddRange(Gates(s.User));
					r.lstIntValue.AddRange(new long[4]);
					s.Send(23350, r);
					foreach (var x in Viewers(baucua)) if (x != s) x.Send(23354, Ints(Gates(x.User).ToArray()));
					break;
				}
				case 23358: // BaucuasvLastBet [k]: k and the stakes of the last round played
				{
					var r = Ints(Read<CommonVectorValue>(body).lstIntValue[0]);
					r.lstIntValue.AddRange(lastStakes.GetValueOrDefault(s.User) ?? new long[6]);
					s.Send(23358, r);
					break;
				}
				case 23357: // BaucuasvHistory
					s.Send(23357, Rows("baucua", s.User));
					break;
				case 23359: // BaucuasvTop
					s.Send(23359, Top("baucua"));
					break;
				case 4000: // MiniPokerJoin: balance, no event, no tickets, the three stakes
				{
					var r = Ints(s.User.Balance, 0, 0, 0, 0, 0, 0, 0);
					r.lstIntValue.AddRange(Line("minipoker"));
					s.Send(4000, r);
					break;
				}
				case 4001: // MiniPokerSpin [stake]: session, balance, no tickets, won, five cards
					PokerSpin(s, Read<CommonVectorValue>(body).lstIntValue[0]);
					break;
				case 4002: // MiniPokerHistory
					s.Send(4002, Rows("minipoker", s.User));
					break;
				case 3602: // MiniPokerTop
					s.Send(3602, Top("minipoker"));
					break;
				case 3511: // VQMMJoin: turns left, the prizes' labels
				{
					var r = Ints(Turns(s.User));
					r.lstStringValue.AddRange(Data("vqmmprize").Select(p => string.Join(" ", p.Skip(1))));
					s.Send(3511, r);
					break;
				}
				case 3512: // VQMMSpin: a random prize credited
				{
					if (Turns(s.User) <= 0)
					{
						Error(s, "Bạn đã hết lượt quay!");
						break;
					}
					var prizes = Data("vqmmprize").ToList();
					int i = rnd.Next(prizes.Count);
					s.User.Balance += long.Parse(prizes[i][0]);
					turns[s.User]--;
					var r = Ints(i, turns[s.User], s.User.Balance);
					r.lstStringValue.Add("Chúc mừng bạn quay được " + string.Join(" ", prizes[i].Skip(1)));
					s.Send(3512, r);
					break;
				}
			}
			return true;
		}

		// The last data line of the kind, as numbers (a test's own lines come after the file's).
		long[] Line(string kind) => Data(kind).Last().Select(long.Parse).ToArray();

		long Turns(Account a) => turns.TryGetValue(a, out var n) ? n : turns[a] = Line("vqmm")[0];

		static long MsLeft(RoundGame g) => Math.Max(0, (long)(g.Ends - DateTime.Now).TotalMilliseconds);

		static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		static long[] Stakes(RoundGame g, Account a, int sides) => g.Bets.TryGetValue(a, out var b) ? b : g.Bets[a] = new long[sides];

		IEnumerable<Session> Viewers(RoundGame g) => sessions.Where(x => x.User != null && g.Viewers.Contains(x)).ToList();

		// Those who see a round's result: its viewers and its bettors.
		IEnumerable<Session> Receivers(RoundGame g) => sessions.Where(x => x.User != null && (g.Viewers.Contains(x) || g.Bets.ContainsKey(x.User))).ToList();

		// Refuses a bet outside the bet time, under the least bet or above the balance.
		bool MayBet(Session s, RoundGame g, long amount, long least)
		{
			string no = !g.Betting ? "Đã hết thời gian đặt cược" : amount < least ? "Mức đặt ít nhất là " + least : amount > s.User.Balance ? "Bạn không đủ tiền để đặt cược" : null;
			if (no != null) Error(s, no);
			return no == null;
		}

		// Betting for the bet seconds, then the dice, then the wait seconds; then the next round.
		void StartRound(RoundGame g)
		{
			var t = Line(g.Kind);
			g.Round++;
			g.Betting = true;
			g.Bets = new Dictionary<Account, long[]>();
			g.Ends = DateTime.Now.AddSeconds(t[0]);
			if (g == taixiu)
			{
				foreach (var x in Viewers(g)) x.Send(320, new CommonVectorValue());
				SendPools(null);
			}
			else
				foreach (var x in Viewers(g)) x.Send(23351, Ints(t[2], g.Round));
			Later(t[0], () =>
			{
				g.Betting = false;
				g.Ends = DateTime.Now.AddSeconds(t[1]);
				var dice = new[] { rnd.Next(1, 7), rnd.Next(1, 7), rnd.Next(1, 7) };
				g.Dice = dice[0] * 100 + dice[1] * 10 + dice[2];
				g.Results.Add((g.Round, g.Dice));
				var net = new Dictionary<Account, long>();
				foreach (var (a, b) in g.Bets)
				{
					long pay = g == taixiu ? PayTaixiu(g, a, b, dice) : PayBaucua(g, a, b, dice);
					a.Balance += pay;
					net[a] = pay - b.Sum();
					won[(g.Kind, a)] = won.GetValueOrDefault((g.Kind, a)) + net[a];
				}
				foreach (var x in Receivers(g))
					x.Send(g == taixiu ? 247 : 23353, new GambPlayerResult { username = x.User.Username, point = g.Dice, money = net.GetValueOrDefault(x.User), balance = x.User.Balance });
				Later(t[1], () => StartRound(g));
			});
		}

		// A sum of 11 or more is tai; the side that wins pays 1:1.
		long PayTaixiu(RoundGame g, Account a, long[] b, int[] dice)
		{
			int win = dice.Sum() >= 11 ? 1 : 0;
			string[] names = { "Xỉu", "Tài" };
			for (int side = 0; side < 2; side++)
				if (b[side] > 0)
					Row(g.Kind, a, new[] { g.Round, g.Round, Now, Line("taixiu")[2], side == win ? b[side] : -b[side], 0, b[side], 0 },
						names[side], string.Join("-", dice) + " " + names[win], "");
			return 2 * b[win];
		}

		// Gates 0-5 are the faces 1-6: a gate's stake comes back with one more stake for each die of its face.
		long PayBaucua(RoundGame g, Account a, long[] b, int[] dice)
		{
			long pay = 0;
			for (int i = 0; i < 6; i++)
			{
				int hits = dice.Count(f => f == i + 1);
				if (hits > 0) pay += b[i] * (1 + hits);
			}
			lastStakes[a] = b;
			Row(g.Kind, a, b.Concat(new[] { g.Round, Now, g.Dice, pay - b.Sum(), 0, 0 }).ToArray());
			return pay;
		}

		// Six (total, mine) pairs, one a gate.
		IEnumerable<long> Gates(Account a) => Enumerable.Range(0, 6).SelectMany(i => new[] { baucua.Bets.Values.Sum(b => b[i]), baucua.Bets.GetValueOrDefault(a)?[i] ?? 0 });

		// Tai Xiu's state as PanelTaiXiu.SetState reads it: no event, times, round, bettors, my and total
		// stakes of each side, phase, ms left, balance, least bet, last dice, (chip, tickets) x 8.
		CommonVectorValue TaixiuState(Account a)
		{
			var d = Line("taixiu");
			var mine = taixiu.Bets.GetValueOrDefault(a) ?? new long[2];
			var bets = taixiu.Bets.Values;
			var v = Ints(0, 0, 0, 0, d[0] * 1000 + d[1], taixiu.Round, bets.Count(b => b[1] > 0), bets.Count(b => b[0] > 0),
				mine[1], bets.Sum(b => b[1]), mine[0], bets.Sum(b => b[0]), taixiu.Betting ? 320 : 247, MsLeft(taixiu), a.Balance, d[2], taixiu.Dice);
			foreach (var c in d.Skip(2)) v.lstIntValue.AddRange(new[] { c, 0 });
			return v;
		}

		// Five cards of a shuffled deck (rank * 4 + suit, ace rank 0), paid the stake times the hand's multiplier.
		void PokerSpin(Session s, long stake)
		{
			if (!Line("minipoker").Contains(stake)) Error(s, "Mức cược không hợp lệ");
			else if (stake > s.User.Balance) Error(s, "Bạn không đủ tiền để quay");
			else
			{
				var cards = Enumerable.Range(0, 52).OrderBy(_ => rnd.Next()).Take(5).Select(c => (long)c).ToArray();
				string hand = Hand(cards);
				long win = hand == null ? 0 : stake * long.Parse(Data("minipokerpay").Last(p => p[0] == hand)[1]);
				s.User.Balance += win - stake;
				won[("minipoker", s.User)] = won.GetValueOrDefault(("minipoker", s.User)) + win - stake;
				Row("minipoker", s.User, new[] { ++pokerSession, Now, stake, win - stake }.Concat(cards).ToArray());
				var r = Ints(pokerSession, s.User.Balance, 0, 0, 0, win);
				r.lstIntValue.AddRange(cards);
				s.Send(4001, r);
			}
		}

		// The paying hand of five cards, or null; a pair pays from jacks up (ranks 10-12 and the ace).
		static string Hand(long[] cards)
		{
			var ranks = cards.Select(c => c / 4).OrderBy(r => r).ToArray();
			var groups = ranks.GroupBy(r => r).OrderByDescending(g => g.Count()).ToArray();
			bool flush = cards.All(c => c % 4 == cards[0] % 4), distinct = groups.Length == 5;
			bool high = distinct && ranks[0] == 0 && ranks[1] == 9 && ranks[4] == 12, straight = high || distinct && ranks[4] - ranks[0] == 4;
			if (straight && flush) return high ? "royal" : "straightflush";
			if (flush) return "flush";
			if (straight) return "straight";
			switch (groups[0].Count())
			{
				case 4: return "four";
				case 3: return groups[1].Count() == 2 ? "fullhouse" : "three";
				case 2: return groups[1].Count() == 2 ? "twopair" : groups[0].Key == 0 || groups[0].Key >= 10 ? "pair" : null;
			}
			return null;
		}

		void Row(string game, Account a, long[] ints, params string[] strs)
		{
			if (!rows.TryGetValue((game, a), out var l)) rows[(game, a)] = l = new List<(long[], string[])>();
			l.Insert(0, (ints, strs));
		}

		// The account's last 20 rows of the game, newest first.
		CommonVectorValue Rows(string game, Account a)
		{
			var r = new CommonVectorValue();
			foreach (var (ints, strs) in rows.GetValueOrDefault((game, a))?.Take(20) ?? Enumerable.Empty<(long[], string[])>())
			{
				r.lstIntValue.AddRange(ints);
				r.lstStringValue.AddRange(strs);
			}
			return r;
		}

		// The ten biggest net winners of the game: (rank, money) and the screen names.
		CommonVectorValue Top(string game)
		{
			var r = new CommonVectorValue();
			foreach (var w in won.Where(w => w.Key.game == game && w.Value > 0).OrderByDescending(w => w.Value).Take(10))
			{
				r.lstIntValue.AddRange(new[] { (long)r.lstStringValue.Count + 1, w.Value });
				r.lstStringValue.Add(w.Key.a.ScreenName);
			}
			return r;
		}
	}
}
