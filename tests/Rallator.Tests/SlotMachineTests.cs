using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The jobs of the slot machine of SceneSlotMachine (GameSlotMachine, rooms slotmachine1-3), run as
// the player runs them against a server stand-in on its own strips.
[Collection("RallatorContext")]
public class SlotMachineTests : IDisposable
{
	GameServer server;

	public void Dispose()
	{
		Screen.End();
		server?.Stop();
	}

	// The user at room 1 (blind 1.000) of a server on strips without scatters, bonus or jackpot
	// symbols, then the given data lines.
	void Room1(string user, params string[] lines)
	{
		server = Own(Enumerable.Range(1, 5).Select(r => $"strip slotmachine {r} 1 2 3 4 5 6 7").Concat(lines).ToArray());
		Begin(server, server); // either server choice (the list's first or second) is this one
		Lobby(user, user + "123");
		Do("call GamesScene.ButtonSlotMachineClick");
		Fast(LobbyTiles);
		Do("call SlotRoom.RoomClick");
		Fast(() => Scene == "SceneSlotMachine" && Player.Find("Reel5/BgrSlot/PanelClip/SymbolSpin(Clone)") != null);
	}

	// The slot lobby with its room tiles set up.
	static bool LobbyTiles() => Scene == "SceneSlotRoom" && UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<SlotRoom>()).Any(r => r.gamecode == "slotmachine1");

	// Strips of the same symbol on the given reels.
	static string[] Strips(string symbol, params int[] reels) => reels.Select(r => $"strip slotmachine {r} {symbol} {symbol} {symbol} {symbol} {symbol}").ToArray();

	// Frames of 0.05 s of game time, as fast as they run, until done() holds; fails after the given seconds.
	internal static void Fast(Func<bool> done, double seconds = 20)
	{
		var end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out in " + Scene);
			Player.Frame(0.05f);
			Thread.Sleep(2);
		}
	}

	// Frames for the given seconds of game time.
	internal static void Frames(double seconds)
	{
		for (int i = 0; i < seconds / 0.05; i++) Player.Frame(0.05f);
	}

	static GameSlotMachine Game => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<GameSlotMachine>()).First();

	// Spins and waits until the reels of the spin numbered n have stopped and its result is shown.
	static void Spin(int n)
	{
		Do("call GameSlotMachine.PullHandle");
		Fast(() => Text("goLabelSession") == "#" + n && Game.lstGoSlot.All(r => !r.GetComponent<SlotSymbolScript>().IsSpinning()));
		Frames(1.2);
	}

	// The symbol card of a reel on row 0 (top), 1 or 2.
	static GameObject Card(int reel, int row) => Player.Find("Reel" + reel).GetComponentsInChildren<SymbolSpinScript>()
		.Single(c => Math.Abs(c.transform.localPosition.y - 156 * (1 - row)) < 1).gameObject;

	// Whether a card (or every card of a reel) shows the won-line effect.
	static bool Lit(GameObject go) => go.GetComponentsInChildren<Transform>().Any(t => t.name == "SymbolWin(Clone)");

	[Fact]
	public void RoomOpensMachineWithBlindLinesBalanceAndPool()
	{
		Room1("alice");
		Assert.Equal("1.000", Text("goBlind"));
		Assert.Equal("20.000", Text("goBtnSumBlind/Label"));
		Assert.Equal("500.000", Text("goLblMiniBalance"));
		Assert.Equal("1.000.000", Text("goJackpot/Label"));
	}

	[Fact]
	public void LinePanelSetsLinesAndTotalAndTooLittleMoneyIsRefused()
	{
		Room1("carol");
		Do("call GameSlotMachine.PullHandle");
		Fast(() => Shown("Bạn không đủ tiền để quay!"));
		Do("call GameSlotMachine.ButtonLineClick", "call PanelSelectLine.SellectLineLe");
		Assert.Equal("10.000", Text("goBtnSumBlind/Label"));
		Assert.Equal("line_1_a", Player.Find("ButtonLine(Clone)#1").GetComponent<UISprite>().spriteName);
		Assert.Equal("line_2_i", Player.Find("ButtonLine(Clone)#2").GetComponent<UISprite>().spriteName);
		Do("call PanelSelectLine.SellectLineChan");
		Assert.Equal("line_1_i", Player.Find("ButtonLine(Clone)#1").GetComponent<UISprite>().spriteName);
		Do("call PanelSelectLine.SellectAllLine");
		Assert.Equal("20.000", Text("goBtnSumBlind/Label"));
		Do("call PanelSelectLine.UnSelectAllLine");
		Assert.Equal("0", Text("goBtnSumBlind/Label"));
		Do("call ButtonLineScript.LineClick");
		Assert.Equal("1.000", Text("goBtnSumBlind/Label"));
		Spin(1);
	}

	[Fact]
	public void LineDemoShowsTheLineForAMomentButNotDuringAResult()
	{
		Room1("alice");
		Do("call BtnLineDemo.ClickMe");
		Assert.True(Player.Find("PanelLineResult/Box/Line1").activeSelf);
		Fast(() => Player.Find("PanelLineResult") == null, 3);
		Do("call GameSlotMachine.PullHandle");
		Fast(() => Text("goLabelSession") == "#1");
		Do("call BtnLineDemo.ClickMe");
		Assert.Null(Player.Find("PanelLineResult"));
	}

	[Fact]
	public void SpinStopsReelsOnTheStripAndLightsTheWonLine()
	{
		// Reels 1-3 show 7 on every row; reel 4 and 5 none: every line pays blind × X3 = 2.000.
		Room1("alice", Strips("7", 1, 2, 3).Concat(new[] { "strip slotmachine 4 1 1 1 1 1", "strip slotmachine 5 0 1 2 3 4 5 6 8 9" }).ToArray());
		Do("call GameSlotMachine.ButtonLineClick", "call PanelSelectLine.UnSelectAllLine");
		Player.Find("ButtonLine(Clone)#4").GetComponent<ButtonLineScript>().LineClick(); // line 4: rows 2, 1, 0, 1, 2
		Spin(1);
		Assert.Equal("2.000", Text("goLblChipWon"));
		Assert.Equal("501.000", Text("goLblMenuBalance"));
		Assert.Equal("+2.000", Text("PanelLineResult/Box/Line4/LabelMoney"));
		Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(row => Lit(Card(1, row))));
		Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(row => Lit(Card(2, row))));
		Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(row => Lit(Card(3, row))));
		Assert.False(Lit(Player.Find("Reel4")));
		// Reel 5 stops with the server's stop on the middle row, its neighbours above and below.
		var strip = new long[] { 0, 1, 2, 3, 4, 5, 6, 8, 9 };
		int stop = ((int[])typeof(GameSlotMachine).GetField("mLstCardIdResult", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game))[4];
		for (int row = 0; row < 3; row++)
			Assert.Equal(strip[(stop - 1 + row + 9) % 9], Card(5, row).GetComponent<SymbolSpinScript>().mSymbolId);
	}

	[Fact]
	public void AutoPlaySpinsTheChosenCountAndClickingAgainStops()
	{
		Room1("alice");
		Do("call GameSlotMachine.AutoPlayClick", "call PanelQuickPlay.SetAutoPlay 3");
		Assert.Equal("3", Text("goAutoPlay"));
		Fast(() => Text("goLabelSession") == "#3");
		Frames(4);
		Assert.Equal("#3", Text("goLabelSession"));
		Assert.Null(Player.Find("goAutoPlay"));
		Do("call GameSlotMachine.AutoPlayClick", "call PanelQuickPlay.SetAutoPlay 5");
		Fast(() => Text("goLabelSession") == "#4");
		Do("call GameSlotMachine.AutoPlayClick");
		Frames(4);
		Assert.Equal("#4", Text("goLabelSession"));
	}

	[Fact]
	public void FreeSpinsCostNothingKeepTheirLinesAndAreKeptOnReentry()
	{
		// Three scatters on every spin: one free turn each (pay 8: X3 = 1).
		Room1("alice", Strips("8", 1, 2, 3).Append("pay slotmachine 8 0 0 1 1 1").ToArray());
		Spin(1);
		Assert.Equal("Bạn đã giành được 1 lượt quay miễn phí. Hệ thống sẽ tự động quay trong:", Text("goLabelContent"));
		Do("call PanelSlotMachineFreeSpin.ButotnSpinNow");
		Spin(2);
		Assert.Equal("480.000", Text("goLblMiniBalance"));
		Assert.Equal("1", Text("goLblFreeTurn"));
		Do("call GameSlotMachine.ButtonLineClick", "call PanelSelectLine.SellectLineLe");
		Fast(() => Shown("Đang trong lượt quay miễn phí, không được thay đổi line"));
		Do("call ButtonLineScript.LineClick");
		Assert.Equal("20.000", Text("goBtnSumBlind/Label"));
		Do("call GameSlotMachine.ButtonCloseClick");
		Fast(LobbyTiles);
		Do("call SlotRoom.RoomClick");
		Fast(() => Scene == "SceneSlotMachine" && Text("goLblFreeTurn") == "1");
		Assert.True(Player.Find("goFreeTurn") != null);
	}

	[Fact]
	public void BonusOpensTheMiniGameWhosePicksWaitForTheStage()
	{
		Room1("alice", Strips("9", 1, 2, 3));
		Spin(1);
		Do("call PanelSlotMachineBonus.ButtonOkClick", "call MiniSlotScene.OptionSelect 4");
		Assert.Equal("20.000", Text("goLabelBlind"));
		Frames(2.6);
		Assert.NotEqual("2", Text("goLabelTurn"));
		Do("call MiniSlotScene.OptionSelect 4");
		Fast(() => Text("goLabelTurn") == "2");
		// A gift (x2 the bonus rate) or a bomb, which ends the game with its message.
		Fast(() => Text("goLevel1/Label")?.StartsWith("x") == true || Shown("Bạn giành được 0 trong lượt chơi Minigame . Tài khoản hiện tại bạn là 480.000"));
	}

	[Fact]
	public void JackpotShowsThePoolThenPlayGoesOn()
	{
		Room1("alice", Strips("0", 1, 2, 3, 4, 5));
		Spin(1);
		Assert.Equal("1.000.200", Text("PanelSlotMachineJackpot(Clone)/Box/LabelMoney"));
		Assert.Equal("1.000.000", Text("goJackpot/Label"));
		Assert.Equal("1.480.200", Text("goLblMenuBalance"));
		Do("call PanelSlotMachineJackpot.ClosePopup");
		Spin(2);
		Assert.Equal("2.460.400", Text("goLblMenuBalance"));
	}

	[Fact]
	public void RulerShowsThePayTableAndCloseGoesBackToTheSlotLobby()
	{
		Room1("alice");
		Do("call GameSlotMachine.ButtonRulerClick");
		Assert.Equal("NỔ HŨ", Text("goBox10/Symbol0/Label5X"));
		Assert.Equal("x500", Text("goBox10/Symbol1/Label5X"));
		Assert.Equal("x5 Mini Game", Text("goBox10/Symbol9/Label5X"));
		Assert.Equal("x20 Quay Free", Text("goBox10/Symbol8/Label5X"));
		Do("call GameSlotMachine.ButtonCloseClick");
		Fast(() => Scene == "SceneSlotRoom");
	}

	// The mini game's stages as the server reports the picks: a gift that reaches the next stage
	// opens its level, a bomb ends the game with what it won.
	[Fact]
	public void MiniGameAdvancesStagesOnGiftsAndEndsOnABomb()
	{
		Room1("alice", Strips("9", 1, 2, 3));
		Spin(1);
		Do("call PanelSlotMachineBonus.ButtonOkClick");
		var mini = Player.Find("PanelSlotMiniGame").GetComponent<MiniSlotScene>();
		void Pick(params long[] v) { var c = new CommonVectorValue(); c.lstIntValue.AddRange(v); mini.OnDispatch(new KEvent(v.Length == 4 ? 10015 : 10016, c)); }
		Pick(4, 3, 3, 1);
		Fast(() => Text("goLevel1/Label") == "x6");
		Assert.Equal("Ai2", Player.Find("goLevel2").GetComponent<UISprite>().spriteName);
		Assert.Equal("120.000", Text("goLabelWinMoney"));
		Pick(2, 0, 3, 1);
		Pick(3, 60000, 540000, 1, 0, 2, 3, 1, 1, 1, 1, 1);
		Fast(() => Shown("Bạn giành được 60.000 trong lượt chơi Minigame . Tài khoản hiện tại bạn là 540.000"));
		Fast(() => Player.Find("PanelSlotMiniGame") == null);
	}
}
