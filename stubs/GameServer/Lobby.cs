// Stand-in for the game server: the services of the lobby panels (my info, inbox, top up, cash out, transfer, top 100, password, missions, feedback).
// Data lines: payment, version, fanpage, helppage, cashissuer, cashcard, cashitem, cardrate, smsrate, giftcode (see serverdata.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ProtoBuf;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// The share of a transfer that reaches the receiver, in percent.
		const long TransferRate = 95;
		static readonly int[] lobbyServices = { 20006, 10, 30005, 12, 21, 13, 38, 3531, 3021, 3024, 3022, 3519, 3515, 3517, 332 };
		// Per account: inbox, transfer records, cash-out history, gift codes used.
		readonly Dictionary<Account, List<Message>> inbox = new Dictionary<Account, List<Message>>(), transfers = new Dictionary<Account, List<Message>>();
		readonly Dictionary<Account, List<(long type, long id, long price, DateTime time, string name)>> cashouts = new Dictionary<Account, List<(long, long, long, DateTime, string)>>();
		readonly HashSet<(Account, string)> usedCodes = new HashSet<(Account, string)>();
		int nextRecord;

		static List<T> Of<T>(Dictionary<Account, List<T>> d, Account a) => d.TryGetValue(a, out var l) ? l : d[a] = new List<T>();

		static string Money(long v) => v.ToString("N0", CultureInfo.InvariantCulture).Replace(',', '.');

		static string Date(DateTime t) => t.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);

		// The login reply's payment mask (1 SMS, 2/4/8/32/128 card issuers, 256 card tab, 512 gift code).
		int Payment => Data("payment").Select(f => int.Parse(f[0])).LastOrDefault();

		int Unread(Account a) => Of(inbox, a).Count(m => m.status != 1);

		// The login reply's versions: recommended, forced, download page.
		rallator.proto.Version AppVersion()
		{
			var v = Data("version").LastOrDefault();
			return v == null ? null : new rallator.proto.Version { versionRcmUpdate = v[0], versionForceUpdate = v[1], wap = v[2],
				msgRcmUpdate = "Đã có phiên bản " + v[0] + ", mời bạn cập nhật", msgForceUpdate = "Hãy cập nhật lên phiên bản " + v[1] + " để tiếp tục chơi" };
		}

		// Pushed after the login reply (20001): cash-out cards (each issuer at each value) and items (20007), card (20005) and SMS (20003) top-up rates.
		void MoneyConfig(Session s)
		{
			CommonVectorValue cards = new CommonVectorValue(), items = new CommonVectorValue(), card = Ints(0), sms = Ints(0);
			foreach (var f in Data("cashissuer")) cards.lstStringValue.AddRange(f.Take(2));
			foreach (var f in Data("cashcard")) cards.lstIntValue.AddRange(f.Take(2).Select(long.Parse));
			foreach (var f in Data("cashitem"))
			{
				items.lstStringValue.AddRange(new[] { string.Join(" ", f.Skip(3)), f[2] });
				items.lstIntValue.AddRange(f.Take(2).Select(long.Parse));
			}
			foreach (var f in Data("cardrate")) card.lstIntValue.AddRange(f.Take(3).Select(long.Parse));
			foreach (var f in Data("smsrate"))
			{
				sms.lstIntValue.AddRange(f.Take(3).Select(long.Parse));
				sms.lstStringValue.AddRange(f.Skip(3).Take(2));
			}
			s.Send(20001, new ListAction { aAction = { Act(20007, new LstCommonVectorValue { lstCommonVector = { cards, items } }), Act(20005, card), Act(20003, sms) } });
		}

		static rallator.proto.Action Act(int service, object msg)
		{
			var ms = new MemoryStream();
			Serializer.NonGeneric.Serialize(ms, msg);
			return new rallator.proto.Action { service = service, data = ms.ToArray() };
		}

		// The account's record; session carries its rank by balance.
		User Record(Account a) => new User { id = a.Id, username = a.Username, screenName = a.ScreenName, balance = a.Balance, gender = a.Gender, mobile = a.Mobile, level = 1, experience = "0",
			session = (1 + accounts.Values.Count(o => o.Balance > a.Balance)).ToString() };

		void SendAll(Account a, int service, object msg)
		{
			foreach (var o in sessions.Where(o => o.User == a)) o.Send(service, msg);
		}

		static ListMessageResponse Messages(List<Message> l)
		{
			var r = new ListMessageResponse { total = l.Count, page = 1, totalPage = 1 };
			r.lstMessage.AddRange(l);
			return r;
		}

		// True when the service is one of these and has been answered.
		bool LobbyService(Session s, int service, byte[] body)
		{
			if (!lobbyServices.Contains(service)) return false;
			var a = s.User;
			if (a == null)
			{
				Error(s, "Bạn chưa đăng nhập");
				return true;
			}
			switch (service)
			{
				case 20006: // GetMoreConfig: cash-out on, transfer rate, transfer on, 0, tickets 0; fan page
					var more = Ints(1, TransferRate, 1, 0, 0);
					more.lstStringValue.Add(Data("fanpage").Select(f => f[0]).LastOrDefault() ?? "");
					s.Send(20006, more);
					break;
				case 10: // RequestUserInfo (username)
					if (accounts.TryGetValue(Read<CommonString>(body).value ?? "", out var u)) s.Send(10, Record(u));
					else Error(s, "Tài khoản không tồn tại");
					break;
				case 30005: // UpdatePhone: type; a mobile number, 10 digits from 0
					var phone = Read<CommonVectorValue>(body).lstStringValue.FirstOrDefault() ?? "";
					if (phone.Length != 10 || phone[0] != '0' || !phone.All(char.IsDigit)) Error(s, "Số điện thoại không hợp lệ");
					else
					{
						a.Mobile = phone;
						var r = new CommonVectorValue();
						r.lstStringValue.Add(phone);
						s.Send(30005, r);
					}
					break;
				case 12: // RequestListMessage: the inbox
					s.Send(12, Messages(Of(inbox, a)));
					break;
				case 21: // readMessage: marked read, then the unread count
					var read = Read<CommonInt>(body).value;
					Of(inbox, a).Where(m => m.id == read).ToList().ForEach(m => m.status = 1);
					s.Send(23, Ints(Unread(a)));
					break;
				case 13: // DeleteMessage
					var gone = Read<CommonInt>(body).value;
					Of(inbox, a).RemoveAll(m => m.id == gone);
					break;
				case 38: // NapTheCao: the card can't be paid here (billing), so it is refused and the balance kept
					var refused = Ints(a.Balance);
					refused.lstStringValue.Add("Nạp thẻ không thành công: thẻ chưa được thanh toán");
					s.Send(38, refused);
					break;
				case 3531: // GetGift: a code of the data, once per account
					var code = Read<CommonString>(body).value ?? "";
					var gift = Data("giftcode").FirstOrDefault(f => f[0] == code);
					if (gift == null || !usedCodes.Add((a, code))) Error(s, "Mã quà tặng không hợp lệ hoặc đã được sử dụng");
					else
					{
						a.Balance += long.Parse(gift[1]);
						var r = Ints(a.Balance);
						r.lstStringValue.Add("Bạn nhận được " + Money(long.Parse(gift[1])) + " Za từ mã quà tặng " + code + ".");
						s.Send(3525, r);
						s.Send(25, Ints(a.Balance, 0));
					}
					break;
				case 3021: // CardCashout: issuer; value, count
					var c = Read<CommonVectorValue>(body);
					var issuer = Data("cashissuer").FirstOrDefault(f => f[0] == c.lstStringValue.FirstOrDefault());
					var price = Data("cashcard").FirstOrDefault(f => long.Parse(f[0]) == c.lstIntValue.FirstOrDefault());
					if (issuer == null || price == null) Error(s, "Thẻ không tồn tại");
					else Cashout(s, 3021, 1, "Thẻ " + issuer[1] + " " + Money(c.lstIntValue[0]), long.Parse(price[1]));
					break;
				case 3024: // ItemCashout: key
					var item = Data("cashitem").FirstOrDefault(f => long.Parse(f[0]) == Read<CommonVectorValue>(body).lstIntValue.FirstOrDefault());
					if (item == null) Error(s, "Vật phẩm không tồn tại");
					else Cashout(s, 3024, 2, string.Join(" ", item.Skip(3)), long.Parse(item[1]));
					break;
				case 3022: // CashoutHistory: ints (type, id, price, time)..., strings (name, time)...
					var h = new CommonVectorValue();
					foreach (var x in Of(cashouts, a))
					{
						h.lstIntValue.AddRange(new[] { x.type, x.id, x.price, new DateTimeOffset(x.time).ToUnixTimeMilliseconds() });
						h.lstStringValue.AddRange(new[] { x.name, Date(x.time) });
					}
					s.Send(3022, h);
					break;
				case 3519: // ListUser: the player of the id
					var id = Read<CommonString>(body).value?.Trim();
					var users = new ListUserResponse();
					users.lstUser.AddRange(accounts.Values.Where(o => o.Id.ToString() == id).Select(Record));
					s.Send(3519, users);
					break;
				case 3515: // TranferXu: amount, receiver id; reason
					var t = Read<CommonVectorValue>(body);
					var to = accounts.Values.FirstOrDefault(o => o.Id == t.lstIntValue[1]);
					if (to == null) Error(s, "Không tìm thấy người nhận");
					else if (to == a) Error(s, "Không thể chuyển Za cho chính mình");
					else if (t.lstIntValue[0] <= 0) Error(s, "Giá trị chuyển không hợp lệ");
					else if (t.lstIntValue[0] > a.Balance) Error(s, "Số dư không đủ để chuyển");
					else Transfer(s, to, t.lstIntValue[0], t.lstStringValue.FirstOrDefault() ?? "");
					break;
				case 3517: // ListTransferXu: the transfers sent and received
					s.Send(3517, Messages(Of(transfers, a)));
					break;
				case 332: // RequestHelp: the help page of the code
					s.Send(332, new CommonString { value = (Data("helppage").Select(f => f[0]).LastOrDefault() ?? "") + Read<CommonString>(body).value + ".html" });
					break;
			}
			return true;
		}

		// A cash-out takes the price; its payout can't be had here (as billing), so it is cancelled at
		// once: the price goes back and a notice (type 1) comes in the inbox.
		void Cashout(Session s, int service, long type, string name, long price)
		{
			var a = s.User;
			if (a.Balance < price)
			{
				Error(s, "Số dư không đủ để đổi thưởng");
				return;
			}
			a.Balance -= price;
			SendAll(a, 25, Ints(a.Balance));
			s.Send(service, new CommonString { value = "Bạn đã đổi " + name + " với giá " + Money(price) + " Za." });
			Of(cashouts, a).Add((type, ++nextRecord, price, DateTime.Now, name));
			a.Balance += price;
			Of(inbox, a).Add(new Message { id = ++nextRecord, title = "Hủy đổi thưởng", sender = "system@Hệ thống@1", date = Date(DateTime.Now),
				message = "Yêu cầu đổi " + name + " đã bị hủy, " + Money(price) + " Za đã được hoàn lại tài khoản của bạn." });
			SendAll(a, 25, Ints(a.Balance));
			SendAll(a, 23, Ints(Unread(a)));
		}

		// The receiver gets the amount at the transfer rate; each side keeps a record.
		void Transfer(Session s, Account to, long amount, string reason)
		{
			var a = s.User;
			long got = amount * TransferRate / 100;
			a.Balance -= amount;
			to.Balance += got;
			SendAll(a, 25, Ints(a.Balance));
			SendAll(to, 25, Ints(to.Balance));
			s.Send(64000, new CommonString { value = "Bạn đã chuyển " + Money(amount) + " Za cho " + to.ScreenName });
			string date = Date(DateTime.Now);
			Of(transfers, a).Add(new Message { id = ++nextRecord, title = "Chuyển cho " + to.ScreenName + " (ID " + to.Id + ")", message = "-" + Money(amount) + " Za: " + reason, sender = a.Username + "@" + a.ScreenName + "@0", date = date, status = 1 });
			Of(transfers, to).Add(new Message { id = ++nextRecord, title = "Nhận từ " + a.ScreenName + " (ID " + a.Id + ")", message = "+" + Money(got) + " Za: " + reason, sender = a.Username + "@" + a.ScreenName + "@0", date = date, status = 1 });
		}
	}
}
