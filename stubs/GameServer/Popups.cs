// Stand-in for the game server: the services of the lobby's popups (top 100, change password, missions, feedback).
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool PopupService(Session s, int service, byte[] body)
		{
			if (!new[] { 3601, 33, 3500, 151 }.Contains(service)) return false;
			if (s.User == null)
			{
				Error(s, "Bạn chưa đăng nhập");
				return true;
			}
			switch (service)
			{
				case 3601: // GetTop100: ints [page], strings [game code]; the richest 100 of the page, names and balances
					var top = new CommonVectorValue();
					foreach (var a in accounts.Values.OrderByDescending(a => a.Balance).Skip((int)Read<CommonVectorValue>(body).lstIntValue[0] * 100).Take(100))
					{
						top.lstStringValue.Add(a.ScreenName);
						top.lstIntValue.Add(a.Balance);
					}
					s.Send(3601, top);
					break;
				case 33: // ChangePassword: strings [new password], taken by the next login; the client reads the reply as event 136
					s.User.Password = Read<CommonVectorValue>(body).lstStringValue[0];
					s.Send(33, new CommonVectorValue());
					break;
				case 3500: // RequestMissionStatus (the client reads it as event 31): strings title, prize, state of each of the account's missions
					var missions = new CommonVectorValue();
					foreach (var m in Data("mission").Where(m => m[0] == s.User.Username))
						missions.lstStringValue.AddRange(new[] { string.Join(" ", m[3..]), "Thưởng " + m[2], m[1] == "1" ? "Đã hoàn thành" : "Chưa hoàn thành" });
					s.Send(3500, missions);
					break;
				case 151: // SendFeedback: noted
					Log($"#{s.Id} feedback from {s.User.Username}: {Read<CommonString>(body).value}");
					break;
			}
			return true;
		}
	}
}
