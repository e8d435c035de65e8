using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The jobs of the start path, run as the player runs them (its scene table and frames, in-process)
// against the server stand-in on a free loopback port.
[Collection("RallatorContext")]
public class StartPathTests : IDisposable
{
	static readonly GameServer server = new GameServer(), second = new GameServer();
	static readonly string assets = Assets();
	readonly StringWriter log = new StringWriter();

	static string Assets()
	{
		var dir = Directory.CreateTempSubdirectory("rallator").FullName;
		File.WriteAllText(Path.Combine(dir, "second.txt"), "user erin erin123 Erin 1000 2 -\n");
		server.Start(0);
		second.Start(0, Path.Combine(dir, "second.txt"));
		File.WriteAllText(Path.Combine(dir, "server_list.txt"), $"127.0.0.1 {server.Port} 1 One\n127.0.0.1 {second.Port} 2 Two\n");
		return dir;
	}

	public StartPathTests()
	{
		Console.SetError(TextWriter.Synchronized(log));
		Player.Setup(Directory.CreateTempSubdirectory("rallator").FullName, assets);
		ServerManager.GetInstance().mConfigLoaded = false;
		ServerManager.GetInstance().ChangeServer(null);
		Player.Start();
	}

	public void Dispose()
	{
		RallatorContext.GetInstance().session.DisconnectSocket();
		UnityHost.Reset();
	}

	static string Scene => Application.loadedLevelName;

	static void Until(Func<bool> done)
	{
		var end = DateTime.Now.AddSeconds(15);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out in " + Scene);
			Player.Frame();
			Thread.Sleep(10);
		}
	}

	static void Do(params string[] commands)
	{
		foreach (var c in commands)
		{
			Player.Exec(c, TextWriter.Null, out _);
			Player.Frame();
		}
	}

	static string Text(string path) => Player.Find(path)?.GetComponent<UILabel>().text;

	static bool Shown(string text) => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text == text);

	static void Login(string user, string password)
	{
		Until(() => Scene == "SceneLogin" && Text("goLabelVersion") == "Phiên bản 1.4.3");
		Do("input TextFieldUsername " + user, "input TextFieldPassword " + password, "call LoginScene.ButtonLoginClick");
	}

	[Fact]
	public void StartFillsSplashAndOpensLogin()
	{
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
		Player.Start();
		Until(() => Scene == "SceneLogin" && Player.Find("TextFieldUsername")?.GetComponent<UIInput>().value == "alice");
	}

	[Fact]
	public void LoginRefusalsStayOnLogin()
	{
		Login("", "");
		Until(() => Shown("Hãy nhập tên tài khoản và mật khẩu"));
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
		Assert.Contains("loginFacebook", log.ToString());
		Assert.Equal("SceneLogin", Scene);
	}

	[Fact]
	public void ChosenServerIsUsedOnNextConnect()
	{
		Login("", "");
		Do("call LoginScene.SHowPanelServerSelection", "click \"CellSelection(Clone)#2\"");
		RallatorContext.GetInstance().session.DisconnectSocket();
		Until(() => RallatorContext.GetInstance().IsSocketConnected());
		Login("erin", "erin123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Erin");
	}

	[Fact]
	public void LobbyGameOpensTablesThatJoin()
	{
		Login("carol", "carol123");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Carol");
		Do("call GamesScene.ButtonTLMNClick");
		Until(() => Scene == "SceneTables" && Text("goTable6/LabelMoney") == "50K");
		Assert.Equal("tienlenmn", RallatorContext.GetInstance().mInfo.currentGameCode);
		Assert.Equal("TLMN", Text("Label Game"));
		Do("call TablesScene.ButtonTable5Click");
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
		Assert.Contains("sendSms(sms:8085&body=MK bob)", log.ToString());
	}
}
