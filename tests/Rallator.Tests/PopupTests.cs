using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServerStandIn;
using Xunit;
using static Screen;

// The lobby popups' jobs (top 100, home line, missions, feedback, change password), run as the player
// runs them. Jobs that change accounts run on a server stand-in of their own.
[Collection("RallatorContext")]
public class PopupTests : IDisposable
{
	GameServer own;

	public void Dispose()
	{
		Screen.End();
		own?.Stop();
	}

	void LobbyOnOwn()
	{
		Begin(own = Own());
		Lobby("alice", "alice123");
	}

	static int Count(string text) => Regex.Matches(Screen.Log.ToString(), Regex.Escape(text)).Count;

	// The reply finds the popup by its name and pairs names with balances, richest first.
	[Fact]
	public void Top100ListsRichestFirst()
	{
		LobbyOnOwn();
		Do("call GamesScene.ButtonTop100Click");
		Until(() => Text("goScrollTop/CellRank(Clone)#4/goLabelRank") != null);
		Assert.Equal(new[] { "1. Dave", "2. Alice", "3. Bob", "4. Carol" }, Enumerable.Range(1, 4).Select(i => Text($"goScrollTop/CellRank(Clone)#{i}/goLabelRank")));
		Assert.Equal("5.000.000", Text("goScrollTop/CellRank(Clone)/goLabelMoney"));
	}

	// When a line has moved across, the next one of the list is shown.
	[Fact]
	public void HomeLineTurnsToNextMessage()
	{
		Begin();
		Lobby("alice", "alice123");
		const string line = "goHomeMess/PanelClip/LabelText";
		for (int i = 0; i < 10 && Text(line) != "Chào mừng bạn đến với GAME"; i++) Player.Frame(0.5f);
		Assert.Equal("Chào mừng bạn đến với GAME", Text(line));
		for (int i = 0; i < 40 && Text(line) != "Chơi lớn trúng lớn, kết bạn thêm vui, nhận quà liền tay!"; i++) Player.Frame(0.5f);
		Assert.Equal("Chơi lớn trúng lớn, kết bạn thêm vui, nhận quà liền tay!", Text(line));
	}

	[Fact]
	public void MissionsShowTheAccountsLines()
	{
		Begin();
		Lobby("alice", "alice123");
		Do("call GamesScene.ButtonFreeKoinClick");
		Until(() => Text("PanelServerMessage(Clone)/Box/Scroll View/CellServerMessage(Clone)#2/LabelTitle") == "Chơi 5 ván Tiến Lên");
		Assert.Equal("- Thưởng 1000 \n\n- Đã hoàn thành", Text("PanelServerMessage(Clone)/Box/Scroll View Content/LabelMsgContent"));
	}

	// An empty field shows its toast and sends nothing; a filled one is sent.
	[Fact]
	public void FeedbackIsSentUnlessEmpty()
	{
		Begin();
		Lobby("alice", "alice123");
		Do("call GamesScene.ButtonEmailClick", "call PanelFeedback.ButtonSendClick");
		Until(() => Shown("Hãy nhập nội dung góp ý"));
		Do("input PanelFeedback(Clone)/Box/TextContent \"Trò chơi hay\"", "call PanelFeedback.ButtonSendClick");
		Until(() => Count("feedback from alice: Trò chơi hay") == 1);
		Assert.Equal(1, Count("feedback from alice"));
	}

	[Fact]
	public void ChangedPasswordIsTakenByNextLogin()
	{
		LobbyOnOwn();
		Do("call GamesScene.ButtonInfoClick", "call PanelMyInfoScript.ButtonChangePwdClick", "call PanelChangePwd.ButtonChangeClick");
		Until(() => Shown("Hãy nhập mật khẩu mới"));
		Do("input PanelChangePwd/Box/TextPassword alice456", "call PanelChangePwd.ButtonChangeClick");
		Until(() => Shown("Đổi mật khẩu thành công"));
		Assert.Equal(1, Count("<- 33 "));
		RallatorContext.GetInstance().session.DisconnectSocket();
		Player.Start();
		Lobby("alice", "alice456");
	}
}
