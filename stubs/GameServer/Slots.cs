// Stand-in for the game server: the services of the slot machines and the slot lobby (tickets, leagues, rankings).
// Machines: "slotmachine" (the rooms slotmachine1-3, GameSlotMachine) and "slotmachinepuzzle" (the
// candy machine, SlotMachineCandy). Their strips, pay tables, pools, tickets and leagues are data
// lines (serverdata.txt); the stops are drawn at random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		const string Candy = "slotmachinepuzzle";
		const int RankPage = 5;
		static readonly string[] Rooms = { "slotmachine1", "slotmachine2", "slotmachine3" };

		// The pay lines as the client draws them (SlotMachineCandy.mLineDirect): the row (0 top) on reels 1 to 5.
		static readonly int[,] PayLines = {
			{1, 1, 1, 1, 1}, {2, 2, 2, 2, 2}, {0, 0, 0, 0, 0}, {2, 1, 0, 1, 2},
			{0, 1, 2, 1, 0}, {1, 2, 2, 2, 1}, {1, 0, 0, 0, 1}, {2, 2, 1, 0, 0},
			{0, 0, 1, 2, 2}, {1, 2, 1, 0, 1}, {1, 0, 1, 2, 1}, {2, 1, 1, 1, 2},
			{0, 1, 1, 1, 0}, {2, 1, 2, 1, 2}, {0, 1, 0, 1, 0}, {1, 1, 2, 1, 1},
			{1, 1, 0, 1, 1}, {2, 2, 0, 2, 2}, {0, 0, 2, 0, 0}, {2, 0, 0, 0, 2}
		};

		// A player's turns on a machine: free turns with the blind and lines they spin on and their
		// winnings so far; ticket turns (candy) with their blind.
		class SlotTurns { public int Free, Tickets; public long Blind, TicketBlind, Won; public List<int> Lines = new List<int>(); }
		// A bonus game in play: its stage (0-3), the stage's nine values (0 a bomb), the gifts' sum, the spin's total bet and rate.
		class MiniGame { public int Stage; public long[] Board; public long Total, SumBlind, Rate; }
		// A spin, kept for the rankings.
		class SlotSpin { public long Time, Blind, Lines, LinesWon, Money; public bool Jackpot; public Account User; public string Code; }
		// What the reels show and pay: stops, won lines (line, money, symbol, count), the pool won.
		class Outcome { public List<long> Stops = new List<long>(), Lines = new List<long>(); public long Win, Pool; public int Scatters, Bonus; }

		readonly Dictionary<(int, string), SlotTurns> slotTurns = new Dictionary<(int, string), SlotTurns>();
		readonly Dictionary<int, MiniGame> miniGames = new Dictionary<int, MiniGame>();
		readonly Dictionary<string, long> pools = new Dictionary<string, long>();
		readonly List<SlotSpin> slotSpins = new List<SlotSpin>();
		readonly HashSet<(int, string)> spentTickets = new HashSet<(int, string)>();
		// (player, league id) -> points (the player's winnings there since joining); a key is a join.
		readonly Dictionary<(int, string), long> leaguePoints = new Dictionary<(int, string), long>();
		readonly long slotsStart = Now;
		int spinNo;

		static string Machine(string code) => code == Candy ? Candy : "slotmachine";

		// True when the service is one of these and has been answered.
		bool SlotService(Session s, int service, byte[] body)
		{
			if (!new[] { 10010, 10011, 10014, 10029, 10015, 10024, 10017, 10018, 10019, 10021, 3600, 3610, 20008, 3563, 10022, 10023 }.Contains(service)) return false;
			if (s.User == null) Error(s, "Bạn chưa đăng nhập");
			else if (service == 3600) Events(s);
			else if (service == 20008) RoomsConfig(s);
			else if (service == 10019) ListLeagues(s);
			else
			{
				var v = Read<CommonVectorValue>(body);
				switch (service)
				{
					case 10010: case 10011: SlotConfig(s, service); break;
					case 10014: Spin(s, v.lstIntValue); break;
					case 10029: CandySpin(s); break;
					case 10015: MiniPick(s, (int)v.lstIntValue[0]); break;
					case 10024: UseTicket(s, v.lstIntValue[0]); break;
					case 10017: break; // the league the spins count for: those of the machine that the player has joined
					case 10018: JoinLeague(s, v.lstIntValue); break;
					case 10021: LeagueInfo(s, v.lstIntValue[0]); break;
					case 3610: Tickets(s, v.lstStringValue.FirstOrDefault() ?? ""); break;
					default: Ranking(s, service, Math.Max(0, (int)v.lstIntValue[0]), v.lstStringValue.FirstOrDefault()); break;
				}
			}
			return true;
		}

		// 354 with a slot code: the player alone at a new table of it (no ten-blind check), then the
		// pools and the join reply with the free turns left there (speedType), their blind
		// (chickenKoin) and lines (turn).
		bool SlotJoin(Session s, string code)
		{
			if (!code.StartsWith("slotmachine") || !games.ContainsKey(code)) return false;
			var t = NewTable(code, Blinds(code)[0], 1, "", false);
			Sit(s, t, false);
			var turns = Turns(s, code);
			var r = JoinResponse(t);
			r.speedType = turns.Free;
			r.chickenKoin = turns.Free > 0 ? turns.Blind : 0;
			r.turn = turns.Free > 0 ? string.Join(",", turns.Lines) : "";
			SendPools(s);
			s.Send(51, r);
			return true;
		}

		SlotTurns Turns(Session s, string code)
		{
			if (!slotTurns.TryGetValue((s.User.Id, code), out var t)) slotTurns[(s.User.Id, code)] = t = new SlotTurns();
			return t;
		}

		// A machine's reels: per reel the last strip line of it.
		List<long>[] Strips(string machine)
		{
			var r = new List<long>[5];
			foreach (var f in Data("strip").Where(f => f[0] == machine)) r[int.Parse(f[1]) - 1] = f.Skip(2).Select(long.Parse).ToList();
			return r;
		}

		// A symbol's X1..X5 (the last pay line of it; none pays nothing).
		long[] Pay(string machine, int symbol) =>
			Data("pay").LastOrDefault(f => f[0] == machine && f[1] == symbol.ToString())?.Skip(2).Select(long.Parse).ToArray() ?? new long[5];

		long Pool(string code)
		{
			if (!pools.TryGetValue(code, out var p)) pools[code] = p = PoolBase(code);
			return p;
		}

		long PoolBase(string code) => Data("pool").Where(f => f[0] == code).Select(f => long.Parse(f[1])).LastOrDefault();

		// The pools of the pool lines (3561: the codes, their pools, then the milliseconds left to bet
		// on Tai Xiu while a round takes bets), to one player or to all.
		void SendPools(Session to)
		{
			var r = new CommonVectorValue();
			foreach (var code in Data("pool").Select(f => f[0]).Distinct())
			{
				r.lstStringValue.Add(code);
				r.lstIntValue.Add(Pool(code));
			}
			if (taixiu.Betting) r.lstIntValue.Add(MsLeft(taixiu));
			foreach (var s in to != null ? new[] { to } : sessions.Where(x => x.User != null).ToArray()) s.Send(3561, r);
		}

		// Takes a paid spin's stake, 1% of it to the pool; refuses too little money.
		bool Stake(Session s, string code, long stake)
		{
			if (s.User.Balance < stake)
			{
				Error(s, "Bạn không đủ tiền để quay!");
				return false;
			}
			s.User.Balance -= stake;
			pools[code] = Pool(code) + stake / 100;
			return true;
		}

		// Random stops; reel t shows strip[stop + first + row] on rows 0-2. On each line n >= 3 of the
		// same symbol from reel 1 pay blind × Xn × mult; five 0s win the pool (once). Scatters and
		// bonus symbols pay no line: they count the reels that show them.
		Outcome Play(string code, long blind, IEnumerable<int> lines, int first, long mult, int scatter, int bonus)
		{
			string machine = Machine(code);
			var o = new Outcome();
			var rows = Strips(machine).Select(strip =>
			{
				int stop = rnd.Next(strip.Count);
				o.Stops.Add(stop);
				return Enumerable.Range(0, 3).Select(r => strip[((stop + first + r) % strip.Count + strip.Count) % strip.Count]).ToArray();
			}).ToArray();
			foreach (int line in lines)
			{
				var sym = Enumerable.Range(0, 5).Select(t => rows[t][PayLines[line, t]]).ToArray();
				int n = 1;
				while (n < 5 && sym[n] == sym[0]) n++;
				if (n < 3 || sym[0] == scatter || sym[0] == bonus) continue;
				long money = blind * Pay(machine, (int)sym[0])[n - 1] * mult;
				if (n == 5 && sym[0] == 0 && o.Pool == 0) money = o.Pool = Pool(code);
				if (money <= 0) continue;
				o.Lines.AddRange(new[] { line, money, sym[0], n });
				o.Win += money;
			}
			o.Scatters = rows.Count(r => r.Contains(scatter));
			o.Bonus = rows.Count(r => r.Contains(bonus));
			return o;
		}

		// Pays a spin: the win, the pool won (3560 first), the records, the league points; after the
		// last free turn their total (10025, a moment after the spin's reply); the pools to all.
		void Settle(Session s, string code, long blind, int lines, Outcome o, bool free, SlotTurns turns)
		{
			s.User.Balance += o.Win;
			if (o.Pool > 0)
			{
				pools[code] = PoolBase(code);
				var award = Ints(o.Pool, 0, s.User.Balance);
				award.lstStringValue.Add(code);
				s.Send(3560, award);
			}
			slotSpins.Add(new SlotSpin { Time = Now, Blind = blind, Lines = lines, LinesWon = o.Lines.Count / 4, Money = o.Win, Jackpot = o.Pool > 0, User = s.User, Code = code });
			foreach (var f in Data("league").Where(f => f[1] == code && leaguePoints.ContainsKey((s.User.Id, f[0])))) leaguePoints[(s.User.Id, f[0])] += o.Win;
			if (free)
			{
				turns.Won += o.Win;
				if (turns.Free == 0)
				{
					long total = turns.Won;
					turns.Won = 0;
					Later(0.5, () => s.Send(10025, Ints(total)));
				}
			}
			SendPools(null);
		}

		// 10010 / 10011: the machine's pay table, strips (each ended by -1) and the rest (leagues, ticket, ...).
		void SlotConfig(Session s, int service)
		{
			string code = s.Table?.GameCode ?? (service == 10011 ? Candy : Rooms[0]), machine = Machine(code);
			var pay = new CommonVectorValue();
			for (int symbol = 0; symbol < (service == 10011 ? 9 : 8); symbol++) pay.lstIntValue.AddRange(Pay(machine, symbol));
			var strips = new CommonVectorValue();
			foreach (var strip in Strips(machine)) strips.lstIntValue.AddRange(strip.Append(-1));
			var rest = Ints(Leagues(code).Count(f => End(f) > Now && !leaguePoints.ContainsKey((s.User.Id, f[0]))));
			if (service == 10011)
			{
				var candy = Data("candy").Last().Select(long.Parse).ToArray();
				rest.lstIntValue.AddRange(new[] { 0L, 0, candy[0] });
				rest.lstIntValue.AddRange(Pay(machine, 8));
				rest.lstIntValue.AddRange(candy.Skip(1));
			}
			else
			{
				rest.lstIntValue.AddRange(Pay(machine, 8));
				rest.lstIntValue.AddRange(Pay(machine, 9));
			}
			rest.lstIntValue.Add(OwnTickets(s).Where(f => f[2] == code && f[5] == "0").Select(f => long.Parse(f[1])).FirstOrDefault());
			var r = new ListAction();
			foreach (var part in new[] { pay, strips, rest })
			{
				var ms = new MemoryStream();
				Serializer.Serialize(ms, part);
				r.aAction.Add(new rallator.proto.Action { service = service, data = ms.ToArray() });
			}
			s.Send(service, r);
		}

		// 10014 [blind, lines...]: a spin of the rooms' machine at the table's blind on the lines sent,
		// or a free turn at its own blind and lines.
		void Spin(Session s, List<long> req)
		{
			var t = s.Table;
			if (t == null || !Rooms.Contains(t.GameCode))
			{
				Error(s, "Bạn chưa vào máy quay");
				return;
			}
			var turns = Turns(s, t.GameCode);
			bool free = turns.Free > 0;
			long blind = free ? turns.Blind : t.Blind;
			var lines = free ? turns.Lines : req.Skip(1).Select(l => (int)l).Where(l => l >= 0 && l < 20).Distinct().ToList();
			if (free) turns.Free--;
			else if (!Stake(s, t.GameCode, blind * lines.Count)) return;
			var o = Play(t.GameCode, blind, lines, -1, 1, 8, 9);
			long freeWon = o.Scatters >= 3 ? Pay("slotmachine", 8)[o.Scatters - 1] : 0;
			long rate = o.Bonus >= 3 ? Pay("slotmachine", 9)[o.Bonus - 1] : 0;
			if (freeWon > 0 && !free)
			{
				turns.Blind = blind;
				turns.Lines = lines;
			}
			turns.Free += (int)freeWon;
			Settle(s, t.GameCode, blind, lines.Count, o, free, turns);
			if (rate > 0) miniGames[s.User.Id] = new MiniGame { Board = Board(0), SumBlind = blind * lines.Count, Rate = rate };
			var r = Ints(++spinNo, blind);
			r.lstIntValue.AddRange(o.Stops);
			r.lstIntValue.AddRange(new[] { o.Win, s.User.Balance, turns.Free, freeWon, rate });
			r.lstIntValue.AddRange(o.Lines);
			s.Send(10014, r);
		}

		// 10029 [blind]: a candy spin on all 20 lines at the table's blind, a free turn (wins × x) or a ticket turn.
		void CandySpin(Session s)
		{
			var t = s.Table;
			if (t == null || t.GameCode != Candy)
			{
				Error(s, "Bạn chưa vào máy quay");
				return;
			}
			var turns = Turns(s, Candy);
			bool free = turns.Free > 0, ticket = !free && turns.Tickets > 0;
			long blind = free ? turns.Blind : ticket ? turns.TicketBlind : t.Blind;
			if (free) turns.Free--;
			else if (ticket) turns.Tickets--;
			else if (!Stake(s, Candy, blind * 20)) return;
			var o = Play(Candy, blind, Enumerable.Range(0, 20), 0, free ? long.Parse(Data("candy").Last()[0]) : 1, 8, -1);
			long freeWon = o.Scatters >= 3 ? Pay(Candy, 8)[o.Scatters - 1] : 0;
			if (freeWon > 0 && !free)
			{
				turns.Blind = blind;
				turns.Lines = Enumerable.Range(0, 20).ToList();
			}
			turns.Free += (int)freeWon;
			Settle(s, Candy, blind, 20, o, free, turns);
			var summary = Ints(++spinNo, blind);
			summary.lstIntValue.AddRange(o.Stops);
			summary.lstIntValue.AddRange(new[] { o.Win, s.User.Balance, turns.Free, turns.Tickets });
			var round = Ints(o.Scatters, freeWon, o.Win);
			round.lstIntValue.AddRange(o.Lines);
			s.Send(10029, new LstCommonVectorValue { lstCommonVector = { summary, round } });
		}

		// A stage's nine values: stage + 1 bombs (0), the rest gifts of the minigame line's values.
		long[] Board(int stage)
		{
			var gifts = Data("minigame").Last().Select(long.Parse).ToArray();
			var board = Enumerable.Range(0, 9).Select(i => gifts[rnd.Next(gifts.Length)]).ToArray();
			foreach (int at in Enumerable.Range(0, 9).OrderBy(i => rnd.Next()).Take(stage + 1)) board[at] = 0;
			return board;
		}

		// 10015 [option]: [option, value, total, stage (+1 on a gift)]; a bomb or the fourth gift ends
		// the game: 10016 [total, won = total bet × total × rate, balance, the nine values].
		void MiniPick(Session s, int option)
		{
			if (!miniGames.TryGetValue(s.User.Id, out var g) || option < 0 || option > 8)
			{
				Error(s, "Không có lượt chơi Minigame");
				return;
			}
			long value = g.Board[option];
			if (value > 0)
			{
				g.Total += value;
				g.Stage++;
			}
			s.Send(10015, Ints(option, value, g.Total, g.Stage));
			if (value > 0 && g.Stage < 4)
			{
				g.Board = Board(g.Stage);
				return;
			}
			long won = g.SumBlind * g.Total * g.Rate;
			s.User.Balance += won;
			miniGames.Remove(s.User.Id);
			var end = Ints(g.Total, won, s.User.Balance);
			end.lstIntValue.AddRange(g.Board);
			s.Send(10016, end);
		}

		// The player's tickets not spent: [user, id, code, blind, turns, type, title|content].
		IEnumerable<string[]> OwnTickets(Session s) =>
			Data("ticket").Where(f => f[0].Equals(s.User.Username, StringComparison.OrdinalIgnoreCase) && !spentTickets.Contains((s.User.Id, f[1])));

		// 3610 [code]: the player's tickets of the code (a prefix: "slotmachine" is every machine's).
		void Tickets(Session s, string code)
		{
			var r = new CommonVectorValue();
			foreach (var f in OwnTickets(s).Where(f => f[2].StartsWith(code)))
			{
				r.lstIntValue.AddRange(new[] { long.Parse(f[1]), long.Parse(f[3]), long.Parse(f[4]), long.Parse(f[5]) });
				var text = string.Join(" ", f.Skip(6)).Split('|');
				r.lstStringValue.AddRange(new[] { f[2], text[0], text.ElementAtOrDefault(1) ?? "" });
			}
			s.Send(3610, r);
		}

		// 10024 [ticket]: a spin ticket of this machine turns into its turns: [turns, blind].
		void UseTicket(Session s, long id)
		{
			var f = OwnTickets(s).FirstOrDefault(x => x[1] == id.ToString() && x[2] == s.Table?.GameCode && x[5] == "0");
			if (f == null)
			{
				Error(s, "Vé không hợp lệ");
				return;
			}
			spentTickets.Add((s.User.Id, f[1]));
			var turns = Turns(s, f[2]);
			int n = int.Parse(f[4]);
			long blind = long.Parse(f[3]);
			if (f[2] == Candy)
			{
				turns.Tickets += n;
				turns.TicketBlind = blind;
			}
			else
			{
				turns.Free += n;
				turns.Blind = blind;
				turns.Lines = Enumerable.Range(0, 20).ToList();
			}
			s.Send(10024, Ints(f[2] == Candy ? turns.Tickets : turns.Free, blind));
		}

		// 20008: per room (blind, 0, the player's tickets of it), then all the player's tickets.
		void RoomsConfig(Session s)
		{
			var r = new CommonVectorValue();
			foreach (var code in Rooms) r.lstIntValue.AddRange(new[] { Blinds(code)[0], 0, OwnTickets(s).Count(f => f[2] == code) });
			r.lstIntValue.Add(OwnTickets(s).Count());
			s.Send(20008, r);
		}

		// League lines: [id, code, fee, vip, max players, minutes left, percent, awards a,b,.., image, title...].
		IEnumerable<string[]> Leagues(string code) => Data("league").Where(f => f[1].StartsWith(code));
		long End(string[] league) => slotsStart + long.Parse(league[5]) * 60000;
		List<(int user, long points)> Ranks(string league) =>
			leaguePoints.Where(p => p.Key.Item2 == league).Select(p => (p.Key.Item1, p.Value)).OrderByDescending(p => p.Value).ToList();

		// 3600: the leagues as the lobby's events: [type, id, end, percent][code, image, web].
		void Events(Session s)
		{
			var r = new CommonVectorValue();
			foreach (var f in Leagues(""))
			{
				r.lstIntValue.AddRange(new[] { 1, long.Parse(f[0]), End(f), long.Parse(f[6]) });
				r.lstStringValue.AddRange(new[] { f[1], f[8], "" });
			}
			s.Send(3600, r);
		}

		// 10019: the leagues of the player's machine (all in the lobby): [leagues not joined, (id, fee,
		// vip, max, players, end, percent, joined, rank)...][title, image, code...].
		void ListLeagues(Session s)
		{
			var leagues = Leagues(s.Table?.GameCode ?? "").ToList();
			var r = Ints(leagues.Count(f => End(f) > Now && !leaguePoints.ContainsKey((s.User.Id, f[0]))));
			foreach (var f in leagues)
			{
				var ranks = Ranks(f[0]);
				int rank = ranks.FindIndex(p => p.user == s.User.Id) + 1;
				r.lstIntValue.AddRange(new[] { long.Parse(f[0]), long.Parse(f[2]), long.Parse(f[3]), long.Parse(f[4]), ranks.Count, End(f), long.Parse(f[6]), rank > 0 ? 1 : 0, rank });
				r.lstStringValue.AddRange(new[] { string.Join(" ", f.Skip(9)), f[8], f[1] });
			}
			s.Send(10019, r);
		}

		// 10021 [id]: [id, fee, vip, max, players, end, percent, awards..., -1, points of the top
		// players...][title, image, (screen name, avatar) per player].
		void LeagueInfo(Session s, long id)
		{
			var f = Data("league").FirstOrDefault(x => x[0] == id.ToString());
			if (f == null)
			{
				Error(s, "Giải đấu không tồn tại");
				return;
			}
			var ranks = Ranks(f[0]);
			var r = Ints(id, long.Parse(f[2]), long.Parse(f[3]), long.Parse(f[4]), ranks.Count, End(f), long.Parse(f[6]));
			r.lstIntValue.AddRange(f[7].Split(',').Select(long.Parse));
			r.lstIntValue.Add(-1);
			r.lstStringValue.AddRange(new[] { string.Join(" ", f.Skip(9)), f[8] });
			foreach (var (user, points) in ranks)
			{
				r.lstIntValue.Add(points);
				r.lstStringValue.AddRange(new[] { accounts.Values.First(a => a.Id == user).ScreenName, "" });
			}
			s.Send(10021, r);
		}

		// 10018 [id] / [id, ticket]: a first join takes the league's fee, or spends the league ticket given
		// (id -1: the league of the ticket's machine); a player already in the league pays nothing more.
		void JoinLeague(Session s, List<long> v)
		{
			var ticket = v.Count > 1 ? OwnTickets(s).FirstOrDefault(x => x[1] == v[1].ToString() && x[5] == "1") : null;
			var f = Data("league").FirstOrDefault(x => x[0] == v[0].ToString() || v[0] == -1 && x[1] == ticket?[2]);
			if (f == null) Error(s, "Giải đấu không tồn tại");
			else if (End(f) <= Now) Error(s, "Giải đấu đã kết thúc!");
			else if (leaguePoints.ContainsKey((s.User.Id, f[0]))) return;
			else if (ticket == null && s.User.Balance < long.Parse(f[2])) Error(s, "Bạn không đủ tiền để tham gia giải đấu");
			else
			{
				if (ticket != null) spentTickets.Add((s.User.Id, ticket[1]));
				else s.User.Balance -= long.Parse(f[2]);
				leaguePoints[(s.User.Id, f[0])] = 0;
			}
		}

		// 3563 [page][code] jackpots of the code, 10022 [page] own spins, 10023 [page] big wins (at
		// least 200 blinds): [page, more pages, rows...], in PanelVinhdanh's layouts, newest first.
		void Ranking(Session s, int service, int page, string code)
		{
			var rows = Enumerable.Reverse(slotSpins).Where(x => service == 3563 ? x.Jackpot && x.Code == code : service == 10022 ? x.User == s.User : x.Money >= 200 * x.Blind).ToList();
			var r = Ints(page, rows.Count > (page + 1) * RankPage ? 1 : 0);
			foreach (var x in rows.Skip(page * RankPage).Take(RankPage))
			{
				if (service == 3563) r.lstIntValue.AddRange(new[] { x.Blind, x.Money, x.Time });
				else if (service == 10022) r.lstIntValue.AddRange(new[] { x.Time, x.Blind, x.Lines, x.LinesWon, x.Money >= 200 * x.Blind ? 1 : 0, x.Money });
				else r.lstIntValue.AddRange(new[] { x.Time, x.Blind, x.Lines, x.LinesWon, x.Money });
				if (service != 10022) r.lstStringValue.AddRange(new[] { x.User.Username, x.User.ScreenName, x.Code });
			}
			s.Send(service, r);
		}
	}
}
