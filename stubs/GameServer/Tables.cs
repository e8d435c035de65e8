// Stand-in for the game server: the table room (chat, ready, start, blind, kick, password, seats,
// quick play) and the games played at the tables. A table's game (TableGame) answers its own
// services, and the room services it plays its own way, before the room does.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// Seconds a turn, in normal and quick play.
		const int TurnSeconds = 30, QuickTurnSeconds = 15;

		// The game played at a table of the code.
		TableGame NewGame(Table t)
		{
			TableGame g = t.GameCode switch
			{
				"tienlenmn" or "tienlenmndc" or "sam" => new TienlenGame(),
				"phom" => new PhomGame(),
				"bing" => new MaubinhGame(),
				"lieng" => new LiengGame(),
				"bacaychuong" => new BacayChuongGame(),
				"xito" => new XitoGame(),
				"poker" => new PokerGame(),
				"blackjack" or "spinblackjack" => new BlackjackGame(),
				"roulette" => new RouletteGame(),
				"xocdia" => new XocdiaGame(),
				_ => new TableGame(),
			};
			g.Server = this;
			g.Table = t;
			return g;
		}

		internal void ToTable(Table t, int service, object msg, Session except = null)
		{
			foreach (var p in t.Players.ToList())
				if (p != except) p.Send(service, msg);
		}

		static CommonVectorValue Strs(params string[] v)
		{
			var c = new CommonVectorValue();
			c.lstStringValue.AddRange(v);
			return c;
		}

		bool TableService(Session s, int service, byte[] body)
		{
			var t = s.Table;
			if (t == null || s.User == null) return false;
			if (t.Game.Handle(s, service, body)) return true;
			bool host = s == t.Host;
			switch (service)
			{
				case 50: // GameChat, to everyone at the table, the sender too
					ToTable(t, 50, Strs(s.User.Username, Read<CommonString>(body).value));
					return true;
				case 53: // ToggleReady
					if (!t.Ready.Remove(s)) t.Ready.Add(s);
					var ready = Ints(t.Ready.Contains(s) ? 1 : 0);
					ready.lstStringValue.Add(s.User.Username);
					ToTable(t, 53, ready);
					return true;
				case 54: // StartGame
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else if (t.Game.Playing) Error(s, "Ván chơi đang diễn ra");
					else if (t.Players.Count < 2) Error(s, "Cần ít nhất 2 người chơi để bắt đầu");
					else if (t.Players.Any(p => p != s && !t.Ready.Contains(p))) Error(s, "Còn người chơi chưa sẵn sàng");
					else
					{
						t.Ready.Clear();
						t.Game.Playing = true;
						t.Game.Start();
					}
					return true;
				case 60: // KickPlayer
					var kicked = t.Players.FirstOrDefault(p => p.User.Username == Read<CommonString>(body).value);
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else if (kicked == null || kicked == s) Error(s, "Không có người chơi này trong bàn");
					else Leave(kicked, true);
					return true;
				case 70: // SetBlind, between hands
					long blind = Read<CommonInt>(body).value;
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else if (t.Game.Playing) Error(s, "Không thể đổi mức cược khi đang chơi");
					else if (blind <= 0) Error(s, "Mức cược không hợp lệ");
					else
					{
						t.Blind = blind;
						ToTable(t, 70, Ints(blind));
					}
					return true;
				case 73: // SetTablePwd
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else
					{
						t.Password = Read<CommonString>(body).value ?? "";
						s.Send(73, new CommonString { value = t.Password == "" ? "Bàn đã bỏ mật khẩu" : "Bàn đã được đặt mật khẩu" });
					}
					return true;
				case 74: // SetNumPlayer, not below the players seated
					int max = (int)Read<CommonInt>(body).value;
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else if (max < t.Players.Count || max > (games.TryGetValue(t.GameCode, out var g) ? g[0] : 4)) Error(s, "Số người chơi không hợp lệ");
					else
					{
						t.MaxPlayer = max;
						s.Send(74, new CommonString { value = $"Bàn đã được đặt {max} người chơi" });
					}
					return true;
				case 91: // SetQuickPlay: mode, seconds a turn
					if (!host) Error(s, "Bạn không phải chủ bàn");
					else
					{
						t.Quick = Read<CommonInt>(body).value == 1;
						ToTable(t, 91, Ints(t.Quick ? 1 : 0, t.Quick ? QuickTurnSeconds : TurnSeconds));
					}
					return true;
			}
			return false;
		}

		// A game played at a table. The room's services (sit, leave, chat, ready, start, blind,
		// kick) call it where the game has its say.
		public class TableGame
		{
			internal GameServer Server;
			internal Table Table;
			// A hand is running.
			public bool Playing;
			// The username of the player on turn, or "".
			public string Turn = "";

			// The game's own services, and the room's that it answers its own way: true when answered.
			public virtual bool Handle(Session s, int service, byte[] body) => false;

			// The host started a hand and the room's checks passed.
			public virtual void Start() { }

			// A player sat down: the others are told, the newcomer listed first.
			public virtual void Joined(Session s) => Server.ToTable(Table, 51, JoinResponse(Table, s), s);

			// A player is leaving (or kicked); true when that ends the hand.
			public virtual bool Leaving(Session s) => false;

			// A player whose connection dropped keeps the seat while this holds; a new login of the
			// account takes it back.
			public virtual bool Keeps(Session s) => false;

			// What the rest of the table (and a kicked player) is told of a leave: the leaver, the
			// new host, the player on turn; kicked, the hand ended.
			public virtual CommonVectorValue LeaveReply(Session leaver, bool kicked, bool roundOver)
			{
				var r = Strs(leaver.User.Username, Table.Host?.User.Username ?? "", Turn);
				r.lstIntValue.AddRange(new long[] { kicked ? 1 : 0, roundOver ? 1 : 0 });
				return r;
			}

			// A player logging in again (s) while seated (old) in a running hand: true when the game
			// hands the seat over (TakeSeat) and answers the login with the table.
			public virtual bool Rejoin(Session old, Session s) => false;

			internal void TakeSeat(Session old, Session s)
			{
				Table.Players[Table.Players.IndexOf(old)] = s;
				s.Table = Table;
				s.Seat = old.Seat;
				old.Table = null;
			}

			// A player's game state in the join reply, and the table's.
			public virtual void Describe(Session p, GambPlayer g) { }
			public virtual void Describe(JoinTableResponse r) { }

			// A shuffled deck of card ids 0 .. n-1.
			protected List<int> Shuffled(int n = 52) => Enumerable.Range(0, n).OrderBy(_ => Server.deal.Next()).ToList();
		}
	}
}
