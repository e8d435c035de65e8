// Stand-in for the game server: the Xoc dia table, the Roulette table's rounds (Roulette.cs) on six
// doors: 0 Chẵn, 1 Lẻ, 2 four white, 3 four red, 4 three white one red, 5 one white three red. Four
// coins are tossed: the code is the count of white ones. A door returns the stake × 16/ways (its
// ways of the 16 tosses). The bank is the house's, or a player's who
// took it between rounds (208, a balance of 1000 blinds) until giving it up (210) or leaving: that
// host stakes nothing and pays the nets. When the bets close the host calls (205, 206: 1 Cân cửa,
// 2 Đuổi chẵn, 3 Đuổi lẻ; a chased door's stakes go back) or sells the lighter door's gap (203) to
// the others (204) within the call time; no call is Cân cửa, an unsold rest is told (207).
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class XocdiaGame : RouletteGame
		{
			static readonly int[] Ways = { 8, 8, 1, 1, 4, 4 };
			// The table's host and the round's (null: the house), its account, its call (4/5 sold Chẵn/Lẻ).
			Session host, banker;
			Account bank;
			int call, step;
			bool calling;
			// The door on sale (-1 none) and what is left of it.
			int sold;
			long rest;

			protected override int Gates => 6;

			// The host's seat, -1 for the house; data line "xocdia ... <the host's call seconds>".
			public override void Describe(JoinTableResponse r)
			{
				base.Describe(r);
				r.olpCurrentQuestionNumber = host?.Seat ?? -1;
			}

			protected override int Draw() => Enumerable.Range(0, 4).Count(_ => Server.deal.Next(2) == 1);

			static bool Wins(int code, int door) => door switch { 0 => code % 2 == 0, 1 => code % 2 == 1, 2 => code == 4, 3 => code == 0, 4 => code == 3, _ => code == 1 };

			protected override long Pays(int door, int code, long stake) => door < 2 && call == door + 2 ? stake : Wins(code, door) ? stake * 16 / Ways[door] : 0;

			// Round, code, call, net, 0 (a stakes row), left, time, the stakes.
			protected override long[] Row(int point, long net, int left, long[] b) => Row(point, net, 0, left, b);

			long[] Row(int point, long net, int hostRow, int left, long[] b) =>
				new long[] { number, point, call, net, hostRow, left, System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }.Concat(b).ToArray();

			protected override void Begin()
			{
				banker = host;
				bank = host?.User;
				call = 0;
				sold = -1;
				rest = 0;
			}

			protected override string Refusal(Session s) => s == banker ? "Nhà cái không được đặt cược" : null;

			protected override void Close()
			{
				betting = false;
				if (banker?.Table != Table)
				{
					Result();
					return;
				}
				calling = true;
				int at = ++step;
				Server.ToTable(Table, 205, Ints(totals[0], totals[1]));
				Server.Later(Times[3], () =>
				{
					if (at != step || !calling) return;
					if (rest > 0) Server.ToTable(Table, 207, Ints(rest));
					if (call == 0) call = 1;
					Called();
				});
			}

			void Called()
			{
				calling = false;
				step++;
				Result();
			}

			// The host pays the nets.
			protected override void Settled(int point, Dictionary<Session, long> net)
			{
				if (bank == null) return;
				long paid = -net.Values.Sum();
				bank.Balance += paid;
				net[banker] = paid;
				Keep(bank, Row(point, paid, 1, 0, new long[Gates]));
			}

			public override bool Leaving(Session s)
			{
				if (s == host) Unhost(s);
				return base.Leaving(s);
			}

			void Unhost(Session except = null)
			{
				Server.ToTable(Table, 210, Ints(host.Seat), except);
				host = null;
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				bool calls = calling && s == banker && call == 0;
				switch (service)
				{
					case 206: // the host's call
						long type = Read<CommonInt>(body).value;
						if (!calls || type < 1 || type > 3) Error(s, "Chưa đến lúc nhà cái hô");
						else
						{
							call = (int)type;
							Server.ToTable(Table, 206, Ints(type));
							Called();
						}
						return true;
					case 203: // the host sells the lighter door's gap
						if (!calls) Error(s, "Chưa đến lúc nhà cái hô");
						else
						{
							sold = totals[0] <= totals[1] ? 0 : 1;
							rest = System.Math.Abs(totals[0] - totals[1]);
							call = 4 + sold;
							Server.ToTable(Table, 203, Ints(1 - sold, rest));
							if (rest == 0) Called();
						}
						return true;
					case 204: // a buy of the door on sale: a bare long
						long money = Read<long>(body);
						if (!calling || sold < 0 || s == banker) Error(s, "Nhà cái chưa bán cửa");
						else if (money <= 0 || money > rest || money > s.User.Balance) Error(s, "Số tiền mua không hợp lệ");
						else
						{
							Stake(s, sold, money);
							rest -= money;
							Server.ToTable(Table, 204, Ints(s.Seat, sold, money, 0, totals[sold], s.User.Balance, rest));
							if (rest == 0) Called();
						}
						return true;
					case 208: // to be the host from the next round
						long need = Table.Blind * 1000;
						if (Playing) Error(s, "Chỉ được làm cái khi ván chơi kết thúc");
						else if (host != null) Error(s, "Bàn đã có nhà cái");
						else if (s.User.Balance < need) Error(s, $"Bạn cần ít nhất {need} để làm cái");
						else
						{
							host = s;
							var r = Ints(s.Seat);
							r.lstStringValue.Add(s.User.Username);
							Server.ToTable(Table, 208, r);
						}
						return true;
					case 210: // the host gives the bank up
						if (s != host) Error(s, "Bạn không phải nhà cái");
						else Unhost();
						return true;
				}
				return base.Handle(s, service, body);
			}
		}
	}
}
