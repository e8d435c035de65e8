using System;
using UnityEngine;
using Xunit;
using static Screen;

// The jobs of the start path, run as the player runs them (its scene table and frames, in-process)
// against the server stand-in on a free loopback port.
[Collection("RallatorContext")]
public class StartPathTests : IDisposable
{
	public StartPathTests() => Screen.Begin();

	public void Dispose() => Screen.End();

	[Fact]
	public void StartFillsSplashAndOpensLogin()
	{
		// One frame is enough to fill the splash labels, before the login scene loads.
		Player.Frame();
		Assert.Equal("Phiên bản 1.4.3", Text("AnchorTopLeft/LabelVersion"));
		Assert.Equal("", Text("AnchorTopLeft/LabelPhones"));
		Until(() => Scene == "SceneLogin");
		Assert.Equal("MK", RallatorContext.GetInstance().mSyntaxRecoverPwd.serviceCode);
	}

	[Fact]
	public void LoginOpensLobbyAndIsRemembered()
	{
		Login("alice", "alice123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Alice");
		Assert.Equal("500.000", Text("goLabelBlance"));
		RallatorContext.GetInstance().session.DisconnectSocket();
		// After the socket is dropped, the player restarts on the same prefs, so the remembered
		// user name fills the field.
		Player.Start();
		Until(() => Scene == "SceneLogin" && Player.Find("TextFieldUsername")?.GetComponent<UIInput>().value == "alice");
	}

	[Fact]
	public void LoginRefusalsStayOnLogin()
	{
		Login("", "");
		Until(() => Shown("Hãy nhập tên tài khoản và mật khẩu"));
		// An empty login is refused before anything is saved, so the stored user name stays empty.
		Assert.Equal("", CommonPreference.GetInstance().GetUsername());
		Login("alice", "wrong");
		Until(() => Shown("Sai mật khẩu"));
		Login("nobody", "x1");
		Until(() => Shown("Tài khoản không tồn tại"));
		Assert.Equal("SceneLogin", Scene);
	}

	[Fact]
	public void QuickLoginOpensLobbyAsDevice()
	{
		Login("", "");
		Do("call LoginScene.ButtonLoginQuickClick");
		Until(() => Scene == "SceneGames");
		Assert.StartsWith("guest", RallatorContext.GetInstance().mInfo.username);
	}

	[Fact]
	public void FacebookLoginIsNotSignedIn()
	{
		Login("", "");
		Do("call LoginScene.ButtonLoginFacebookClick");
		Player.Frame();
		Assert.Contains("loginFacebook", Screen.Log.ToString());
		Assert.Equal("SceneLogin", Scene);
	}

	[Fact]
	public void ChosenServerIsUsedOnNextConnect()
	{
		Login("", "");
		// The second list entry is the Second server. Dropping the socket makes the next connect
		// use it.
		Do("call LoginScene.SHowPanelServerSelection", "click \"CellSelection(Clone)#2\"");
		RallatorContext.GetInstance().session.DisconnectSocket();
		Until(() => RallatorContext.GetInstance().IsSocketConnected());
		// erin exists only in Second's data (second.txt), so this login succeeds only on the
		// chosen server.
		Login("erin", "erin123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Erin");
	}

	[Fact]
	public void LobbyGameOpensTablesThatJoin()
	{
		Login("carol", "carol123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Carol");
		Do("call GamesScene.ButtonTLMNClick");
		// The test waits until table 6's money label is filled, because the tables appear over
		// several frames.
		Until(() => Scene == "SceneTables" && Text("goTable6/LabelMoney") == "50K");
		Assert.Equal("tienlenmn", RallatorContext.GetInstance().mInfo.currentGameCode);
		Assert.Equal("TLMN", Text("Label Game"));
		Do("call TablesScene.ButtonTable5Click");
		// carol cannot afford table 5, so the not-enough-money panel opens instead.
		Until(() => Player.Find("PanelNotEnoughMoney") != null);
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Scene == "SceneGame4");
	}

	[Fact]
	public void SettingsAreSavedAndLogoutReturnsToLogin()
	{
		Login("bob", "bob123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Bob");
		Do("call GamesScene.ShowSetting", "call PanelSetting.CheckSound");
		// CheckSound toggles sound from its default, on, to off, and the change is saved in the
		// prefs.
		Assert.False(CommonPreference.GetInstance().GetSoundSetting());
		Do("call PanelSetting.BtnLogoutClick");
		Until(() => Scene == "SceneLogin");
	}

	[Fact]
	public void RecoverPasswordSendsSmsFromInitConfig()
	{
		Login("", "");
		Do("call LoginScene.ButtonRecoverClick", "call PanelRecoverPwd.ButtonGoToClick");
		Until(() => Shown("Hãy nhập tên đăng nhập"));
		Do("input PanelRecoverPwd/Box/TextUsername bob", "call PanelRecoverPwd.ButtonGoToClick");
		// The SMS text is built from the init config's recovery syntax, "MK" plus the user name,
		// and captured in Screen.Log.
		Assert.Contains("sendSms(sms:8085&body=MK bob)", Screen.Log.ToString());
	}
}
