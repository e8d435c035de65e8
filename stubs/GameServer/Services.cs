// Stand-in for the game server: the services it answers. For each request service id that
// K2Socket1 sends, the reply that InputHandler reads (service id and message), computed from the
// request and the in-memory state. Later jobs add their services as further cases.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ProtoBuf;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// A seat needs a balance of this many blinds.
		const int MinBlinds = 10;
		static readonly Random rnd = new Random();

		void Handle(Session s, int service, byte[] body)
		{
			if (s.User == null && new[] { 25, 41, 354, 351, 350, 51 }.Contains(service))
			{
				Error(s, "Bạn chưa đăng nhập");
				return;
			}
			switch (service)
			{
				case 150: // RequestInitConfig; a data line "recoverbyphone" leaves the recovery SMS out (the client recovers by a phone login)
					s.Send(150, new InitInfoResponse { smsRecoverPwd = Data("recoverbyphone").Any() ? null : Sms("MK"), smsDK = Sms("DK") });
					break;
				case 30006: // RecoverPwd: type; username, token (the device's verified phone): a new password where it is the account's mobile
					var rec = Read<CommonVectorValue>(body).lstStringValue;
					if (!accounts.TryGetValue(rec[0], out var owner) || owner.Mobile != rec[1]) Error(s, "Số điện thoại không đúng với tài khoản");
					else s.Send(30006, Strs(owner.Password = rnd.Next(100000, 1000000).ToString()));
					break;
				case 1: // LoginNormal (no body) gets a seed; TransmitAuth (username, encoded password, ...) answers it
					if (body.Length == 0)
					{
						s.Seed = rnd.Next(100000, 1000000);
						s.Send(1, new LoginResponse { genSeed = true, seedCode = s.Seed });
					}
					else
						Auth(s, Read<CommonVectorValue>(body).lstStringValue);
					break;
				case 357: // LoginQuick: the device's account, made on its first quick login
					LoginQuick(s, Read<CommonVectorValue>(body).lstStringValue[0]);
					break;
				case 100: // LoginByFaceBook: the token can't be checked with Facebook here
					Error(s, "Bạn chưa đăng nhập Facebook");
					break;
				case 3023: // CheckInstall: noted, nothing to answer
					Log($"#{s.Id} install of device {Read<CommonVectorValue>(body).lstStringValue[3]}");
					break;
				case 253: // pong
				case 4: // LeaveRoom: the stand-in has no rooms
					break;
				case 7: // Logout
					Logout(s);
					break;
				case 25: // UpdateBalance: balance, VIP balance
					s.Send(25, Ints(s.User.Balance, 0));
					break;
				case 41: // UpdateGender
					s.User.Gender = (int)Read<CommonVectorValue>(body).lstIntValue[0];
					s.Send(41, Ints(s.User.Gender));
					break;
				case 152: // GetLstBlind: [0] groups "min balance, max balance, blinds..., -1"; [1] VIP groups (none)
					var all = Ints(0, long.MaxValue);
					all.lstIntValue.AddRange(games.Values.SelectMany(g => g.Skip(1)).Where(b => b > 0).Distinct().OrderBy(b => b));
					all.lstIntValue.Add(-1);
					s.Send(152, new LstCommonVectorValue { lstCommonVector = { all, new CommonVectorValue() } });
					break;
				case 354: // RequestTablePartByPart; a slot code opens its machine (Slots.cs)
					var gameCode = Read<CommonVectorValue>(body).lstStringValue[0];
					if (!SlotJoin(s, gameCode)) ListTables(s, gameCode);
					break;
				case 351: // JoinRandomTable
					JoinRandom(s, body);
					break;
				case 350: // CreateGambTable: ints numPlayer, blind, quick; strings game code, password
					var c = Read<CommonVectorValue>(body);
					if (c.lstIntValue[1] <= 0) Error(s, "Mức cược không hợp lệ");
					else if (CanAfford(s, c.lstIntValue[1]))
						Sit(s, NewTable(c.lstStringValue[0], c.lstIntValue[1], (int)c.lstIntValue[0], c.lstStringValue.ElementAtOrDefault(1) ?? "", c.lstIntValue[2] == 1));
					break;
				case 51: // JoinTable: string password; ints [room id,] table id
					Join(s, Read<CommonVectorValue>(body));
					break;
				case 52: // LeaveTable: the client goes back to the tables without a reply
					Leave(s);
					break;
				default:
					// The services of the lobby panels and popups, the mini games, the slot machines and the tables.
					if (!LobbyService(s, service, body) && !PopupService(s, service, body) && !MiniGameService(s, service, body) && !SlotService(s, service, body) && !TableService(s, service, body))
						Log($"#{s.Id} service {service} has no stand-in reply yet");
					break;
			}
		}

		static T Read<T>(byte[] body) => Serializer.Deserialize<T>(new MemoryStream(body));

		static CommonVectorValue Ints(params long[] v)
		{
			var c = new CommonVectorValue();
			c.lstIntValue.AddRange(v);
			return c;
		}

		static SmsSyntax Sms(string code) => new SmsSyntax { serviceNumber = 8085, serviceCode = code };

		// Shown by the client as a toast (service 64000).
		static void Error(Session s, string msg) => s.Send(64000, new CommonString { value = msg });

		// The client's RallatorUtil.EncryptNew: the first digit of the seed turns the password, its
		// base64 and the result.
		static string Encrypt(string pwd, int seed)
		{
			int t = seed.ToString()[0] - '0';
			return Turn(Convert.ToBase64String(Encoding.UTF8.GetBytes(Turn(pwd, t))), t);
		}

		static string Turn(string s, int t)
		{
			if (s.Length == 4) return s;
			int n = s.Length - 2;
			var a = new char[n];
			for (int i = 0; i < n; i++) a[(i + t) % n] = s[i];
			return new string(a) + s.Substring(n);
		}

		void Auth(Session s, List<string> v)
		{
			if (!accounts.TryGetValue(v[0], out var a) || a.Password == null) Error(s, "Tài khoản không tồn tại");
			else if (s.Seed == 0 || Encrypt(a.Password, s.Seed) != v[1]) Error(s, "Sai mật khẩu");
			else LoggedIn(s, a);
			s.Seed = 0;
		}

		void LoginQuick(Session s, string device)
		{
			string name = "guest" + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(device))).Substring(0, 6).ToLower();
			if (!accounts.TryGetValue(name, out var a))
				Add(a = new Account { Username = name, ScreenName = "Khach_" + name.Substring(5), Balance = 50000 });
			LoggedIn(s, a);
		}

		// A seat in a running hand goes over to the new connection where the game keeps it, from a
		// connection still open (the game's Rejoin, which answers the login with the table, 51) or
		// from a dropped one (the table, 51, goes first): the client's resume path reads it.
		void LoggedIn(Session s, Account a)
		{
			Logout(s);
			s.User = a;
			foreach (var o in sessions.Where(o => o != s && o.User == a).ToList())
			{
				if (o.Table != null && o.Table.Game.Playing) o.Table.Game.Rejoin(o, s);
				Logout(o);
				o.Send(8, new CommonString { value = "Tài khoản của bạn vừa đăng nhập ở nơi khác" });
			}
			bool rejoined = s.Table != null;
			// A seat kept for the account's dropped connection is taken back: the table goes first, as on
			// a join (the login screen resumes it).
			var kept = tables.SelectMany(t => t.Players).FirstOrDefault(p => p.User == a && !sessions.Contains(p));
			if (kept != null)
			{
				kept.Table.Game.TakeSeat(kept, s);
				s.Send(51, JoinResponse(s.Table, s));
			}
			if (!rejoined) s.Send(1, new LoginResponse { user = new User { id = a.Id, username = a.Username, screenName = a.ScreenName, balance = a.Balance, gender = a.Gender, mobile = a.Mobile, level = 1, experience = "0", session = Guid.NewGuid().ToString("N") }, unreadMsg = Unread(a), payment = Payment, version = AppVersion() });
			MoneyConfig(s);
			Later(1, () => SendPools(s)); // the slot pools, once the client has taken the login (it clears them then)
		}

		void Logout(Session s)
		{
			Leave(s);
			s.User = null;
		}

		long[] Blinds(string code) => games.TryGetValue(code, out var g) ? g[1..] : new long[6];

		// The table list of the game code, then the blinds of the table screen's six tables (23900).
		void ListTables(Session s, string code)
		{
			var r = new ListGambTableResponse { balance = s.User.Balance, gameCode = code };
			foreach (var t in tables.Where(x => x.GameCode == code))
				r.lstTable.Add(new GambTable { id = t.Id, blind = t.Blind, numPlayer = t.Players.Count, maxPlayer = t.MaxPlayer, isLocked = t.Password == "" ? 0 : 1, isQuick = t.Quick ? 1 : 0 });
			s.Send(354, r);
			var blinds = Ints(0); // tickets, then the six blinds (0 = not open)
			blinds.lstIntValue.AddRange(Blinds(code));
			s.Send(23900, blinds);
		}

		// Seats the player at the fullest open table of the game code and blind range (a new one
		// if none), then names the table (68) for the client's JoinTable.
		void JoinRandom(Session s, byte[] body)
		{
			string code;
			long min = 0, max = long.MaxValue;
			if (body.Length > 0 && body[0] == 0x0A) code = Read<CommonString>(body).value; // JoinRandomTable() sends the code alone
			else
			{
				var v = Read<CommonVectorValue>(body);
				code = v.lstStringValue[0];
				min = v.lstIntValue[0];
				max = v.lstIntValue[1];
			}
			var t = tables.Where(x => x.GameCode == code && x.Blind >= min && x.Blind <= max && x.Password == "" && x.Players.Count < x.MaxPlayer)
				.OrderByDescending(x => x.Players.Count).FirstOrDefault();
			long blind = t?.Blind ?? (min > 0 ? min : Blinds(code).FirstOrDefault(b => b > 0));
			if (blind <= 0) Error(s, "Bàn chơi chưa mở");
			else if (CanAfford(s, blind))
			{
				if (t == null || s.Table != t) Sit(s, t ?? NewTable(code, blind, 0, "", false), false);
				s.Send(68, new CommonInt { value = s.Table.Id });
			}
		}

		void Join(Session s, CommonVectorValue v)
		{
			string pwd = v.lstStringValue.FirstOrDefault() ?? "";
			var t = tables.FirstOrDefault(x => x.Id == v.lstIntValue.Last());
			if (t == null) Error(s, "Bàn chơi không tồn tại");
			else if (s.Table == t) s.Send(51, JoinResponse(t));
			else if (t.Players.Count >= t.MaxPlayer) Error(s, "Bàn chơi đã đủ người");
			else if (t.Password != "" && pwd != t.Password) Error(s, pwd == "" ? "Bàn chơi có mật khẩu, hãy nhập mật khẩu" : "Sai mật khẩu bàn chơi");
			else if (CanAfford(s, t.Blind)) Sit(s, t);
		}

		// Too little money: the client's not-enough-money panel (63999, SERVICE_REQUEST_PURCHASE: type, message).
		bool CanAfford(Session s, long blind)
		{
			if (s.User.Balance >= blind * MinBlinds) return true;
			var r = Ints(1);
			r.lstStringValue.Add($"Bạn cần ít nhất {blind * MinBlinds} để vào bàn cược {blind}");
			s.Send(63999, r);
			return false;
		}

		Table NewTable(string code, long blind, int maxPlayer, string pwd, bool quick)
		{
			int seats = games.TryGetValue(code, out var g) ? (int)g[0] : 4;
			var t = new Table { Id = ++nextTable, GameCode = code, Blind = blind, Password = pwd, Quick = quick, MaxPlayer = maxPlayer > 0 ? Math.Min(maxPlayer, seats) : seats };
			t.Game = NewGame(t);
			tables.Add(t);
			return t;
		}

		// Seats of up to four players go in the turn order 0, 9, 6, 3 (clock hours); larger tables, and
		// the games of fewer seats (Blackjack's three), number them 0..n-1.
		static IEnumerable<int> Seats(int max, int seats = 4) => max <= 4 && seats >= 4 ? new[] { 0, 9, 6, 3 }.Take(max) : Enumerable.Range(0, max);

		// The others at the table are told of the newcomer (51, the newcomer listed first), as the game has it.
		void Sit(Session s, Table t, bool reply = true)
		{
			Leave(s);
			s.Seat = Seats(t.MaxPlayer, games.TryGetValue(t.GameCode, out var g) ? (int)g[0] : 4).Except(t.Players.Select(p => p.Seat)).First();
			s.Table = t;
			t.Players.Add(s);
			if (reply) s.Send(51, JoinResponse(t));
			t.Game.Joined(s);
		}

		// The rest of the table is told (52); a leaver loses a running hand, as the game has it.
		void Leave(Session s, bool kicked = false)
		{
			var t = s.Table;
			if (t == null) return;
			bool roundOver = t.Game.Leaving(s);
			t.Players.Remove(s);
			t.Ready.Remove(s);
			s.Table = null;
			if (kicked) s.Send(52, t.Game.LeaveReply(s, true, roundOver));
			if (t.Players.Count == 0) tables.Remove(t);
			else ToTable(t, 52, t.Game.LeaveReply(s, kicked, roundOver));
		}

		// turn carries the game code, as the client's resume path reads it. The given player is
		// listed first.
		static JoinTableResponse JoinResponse(Table t, Session first = null)
		{
			var r = new JoinTableResponse { blind = t.Blind, roomId = t.Id, tableName = "Bàn " + t.Id, maxTo = t.MaxPlayer, turn = t.GameCode };
			foreach (var p in t.Players.OrderBy(p => p != first))
			{
				var g = new GambPlayer { id = p.User.Id, username = p.User.Username, screenName = p.User.ScreenName, gender = p.User.Gender, seatPosition = p.Seat, balance = p.User.Balance, isHost = p == t.Host ? 1 : 0, level = 1 };
				t.Game.Describe(p, g);
				r.lstPlayer.Add(g);
			}
			t.Game.Describe(r);
			return r;
		}
	}
}
