using System;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;
using static SlotMachineTests;

// The jobs of the candy slot machine (SlotMachineCandy) and of the slot lobby's tickets, leagues
// and rankings, run as the player runs them against a server stand-in on its own data.
[Collection("RallatorContext")]
public class SlotCandyTests : IDisposable
{
	/// <summary>
	/// Set by Login; it stays null if a test fails before Login, which is why Dispose uses ?. on
	/// it.
	/// </summary>
	GameServer server;

	public void Dispose()
	{
		// End goes first: it resets the scenes, waits out their connection checks and closes the
		// socket while this test's server is still running.
		Screen.End();
		server?.Stop();
	}

	// A server whose machines' strips have no scatters, wilds or bonus symbols, then the given lines;
	// the user logged in on it.
	void Login(string user, params string[] lines)
	{
		// Builds ten lines, one for each of the two machines and reels 1-5, such as "strip
		// slotmachinepuzzle 3 1 2 3 4 5 6 7". The caller's lines come after these, so Strips("7",
		// 1, 2, 3) adds three more reel lines for reels 1-3.
		server = Own(new[] { "slotmachine", "slotmachinepuzzle" }.SelectMany(m => Enumerable.Range(1, 5).Select(r => $"strip {m} {r} 1 2 3 4 5 6 7")).Concat(lines).ToArray());
		// Both entries of the server list point at this one server, so either choice connects
		// here.
		Begin(server, server);
		Lobby(user, user + "123");
	}

	void Candy(string user, params string[] lines)
	{
		Login(user, lines);
		Fast(() => !string.IsNullOrEmpty(Text("goLabelName"))); // the lobby has started (it clears the game code)
		Do("call GamesScene.ButtonSlotMachieneCandyClick");
		// Reel 5's top sprite is named "it…" only once the symbols have been laid out; ?. and ==
		// true make the check false, not an exception, while the object is still missing.
		Fast(() => Scene == "SceneSlotMachineCandyCrush" && Player.Find("Reel5/Row0")?.GetComponent<UISprite>().spriteName.StartsWith("it") == true);
	}

	/// <summary>
	/// For example, Strips("7", 1, 2) gives "strip slotmachinepuzzle 1 7 7 7 7 7" and the same line
	/// for reel 2.
	/// </summary>
	static string[] Strips(string symbol, params int[] reels) => reels.Select(r => $"strip slotmachinepuzzle {r} {symbol} {symbol} {symbol} {symbol} {symbol}").ToArray();

	// Spins and waits for the result of the spin numbered n (its one round).
	static void Spin(int n)
	{
		Do("call SlotMachineCandy.PullHandle");
		// The session label shows "#n" once the result of spin n has arrived.
		Fast(() => Text("goLabelSession") == "#" + n);
		// About 72 frames of 0.05 s (3.6 / 0.05), which lets the reels stop and the result be
		// shown before the test asserts.
		Frames(3.6);
	}

	/// <summary>
	/// A Focus child under a reel cell marks that cell as part of a won line; Find returns null
	/// when the cell has no such child.
	/// </summary>
	static bool Marked(int reel, int row) => Player.Find($"Reel{reel}/Row{row}/Focus") != null;

	/// <summary>
	/// Like Screen.Shown but it matches a prefix, for messages that end in a number; labels with
	/// null text do not match.
	/// </summary>
	static bool ShownStart(string text) => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text?.StartsWith(text) == true);

	[Fact]
	public void SlotLobbyShowsRoomsWithTicketsLeaguesAndPools()
	{
		Login("bob");
		Do("call GamesScene.ButtonSlotMachineClick");
		// Both labels must be filled before the test reads the others, because the rooms and their
		// notifications are set up over several frames.
		Fast(() => Text("SlotMachine2/Label") == "MỨC: 5.000" && Text("SlotMachine1/goLeague/Notify/Label") == "1");
		Assert.Equal("MỨC: 1.000", Text("SlotMachine1/Label"));
		Assert.Equal("1", Text("SlotMachine1/goTicket/Notify/Label"));
		// Room 2 has no ticket, so its ticket badge is absent.
		Assert.Null(Player.Find("SlotMachine2/goTicket"));
		Assert.Equal("3", Text("goTicketNotify/Label"));
		Assert.Equal("200.000", Text("goLabelBlance"));
		// Only the leading digits of room 2's pool are checked.
		Fast(() => Text("SlotMachine2/goHu/Label Money")?.StartsWith("5.000.0") == true);
	}

	[Fact]
	public void CandySpinStopsOnTheStripsAndMarksTheRowsOfTheWonLines()
	{
		// Reels 1-3 show 7 on every row, reels 4 and 5 none: each of the 20 lines pays blind × X3 = 2.000.
		Candy("alice", Strips("7", 1, 2, 3).Concat(new[] { "strip slotmachinepuzzle 4 1 1 1 1 1", "strip slotmachinepuzzle 5 1 2 3 4 5 6" }).ToArray());
		Spin(1);
		// Twenty won lines of 2.000 each give 40.000.
		Assert.Equal("40.000", Text("goLblChipWon"));
		// 500.000 − 20 lines × 1.000 stake + 40.000 won = 520.000.
		Assert.Equal("520.000", Text("goLblMenuBalance"));
		// Every line crosses reels 1-3, and all three reels show 7 on every row, so each of their
		// rows is marked.
		Assert.True(new[] { 1, 2, 3 }.All(reel => Marked(reel, 0) && Marked(reel, 1) && Marked(reel, 2)));
		Assert.False(Marked(4, 0) || Marked(4, 1) || Marked(4, 2) || Marked(5, 0));
		// Reel 5 stops on the server's stop and the two after it.
		int stop = ((int[])typeof(GameSlotMachine).GetField("mLstCardIdResult", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<SlotMachineCandy>()).First()))[4];
		// Here the server's stop is the top row. With reel 5's strip 1 2 3 4 5 6 and stop 4, the
		// rows show it5, it6 and it1.
		for (int row = 0; row < 3; row++) Assert.Equal("it" + (1 + (stop + row) % 6), Player.Find($"Reel5/Row{row}").GetComponent<UISprite>().spriteName);
		// A result with line 4 ({2, 1, 0, 1, 2}) won by three marks its rows on reels 1-3 only.
		var summary = new CommonVectorValue();
		// The first value, 9, is the session number that the label later shows as "#9".
		summary.lstIntValue.AddRange(new long[] { 9, 1000, 0, 0, 0, 0, 0, 2000, 522000, 0, 0 });
		var round = new CommonVectorValue();
		round.lstIntValue.AddRange(new long[] { 0, 0, 2000, 3, 2000, 7, 3 });
		// The event is queued straight into the current scene, so no server takes part; the scene
		// handles it in a later frame, which is why Fast waits for "#9".
		RallatorContext.GetInstance().mCurrentScence.QueueKEvent(new KEvent(10029, new LstCommonVectorValue { lstCommonVector = { summary, round } }));
		Fast(() => Text("goLabelSession") == "#9");
		Frames(2);
		Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 3 }.Select(reel => Enumerable.Range(0, 3).Single(row => Marked(reel, row))));
		Assert.False(Marked(4, 1) || Marked(5, 2));
		Assert.Equal("+2.000", Text("PanelLineCandyResult/Box/Line4/LabelMoney"));
	}

	[Fact]
	public void CandyRulerLineDemoAndMultiplierWhileTooLittleMoneyIsRefused()
	{
		Candy("carol");
		Do("call SlotMachineCandy.ButtonRulerClick");
		Assert.Equal("x500", Text("goBoxRuler/Symbol1/Label5X"));
		Assert.Equal("x20 Quay Free", Text("goBoxRuler/Symbol8/Label5X"));
		// The scatter row lists its multipliers with a trailing space.
		Assert.Equal("x2 x4 x6 x10 ", Text("goBoxScatterX/Symbol8/LabelXXXX"));
		Do("call BtnLineDemo.ClickMe");
		Assert.True(Player.Find("PanelLineCandyResult/Box/Line1").activeSelf);
		// The demo panel goes away on its own within 3 s.
		Fast(() => Player.Find("PanelLineCandyResult") == null, 3);
		// Multipliers past the last highlight the last one (x5).
		Do("call SlotMachineCandy.SetCurrentX 7");
		Assert.NotNull(Player.Find("GroupX/X5/Focus"));
		Assert.Null(Player.Find("GroupX/X1/Focus"));
		Assert.Equal("x5", Text("GroupX/X5/Label"));
		Do("call SlotMachineCandy.PullHandle");
		// carol's balance cannot cover the stake, so the spin is refused.
		Fast(() => Shown("Bạn không đủ tiền để quay!"));
	}

	[Fact]
	public void CandyAutoPlaySpinsTheChosenCount()
	{
		Candy("alice");
		Do("call SlotMachineCandy.AutoPlayClick", "call PanelQuickPlay.SetAutoPlay 3");
		// The auto-play label shows the chosen count, 3.
		Assert.Equal("3", Text("goAutoPlay"));
		Fast(() => Text("goLabelSession") == "#3");
		// Six more seconds with no fourth session show that auto-play stopped after three spins
		// and removed its label.
		Frames(6);
		Assert.Equal("#3", Text("goLabelSession"));
		Assert.Null(Player.Find("goAutoPlay"));
	}

	[Fact]
	public void CandyFreeSpinsCountDownAndPlayWithTheMultipliersWithoutStake()
	{
		// Three scatters on every spin: one free turn each (X3 = 1).
		Candy("alice", Strips("8", 1, 2, 3).Append("pay slotmachinepuzzle 8 0 0 1 1 1").ToArray());
		Spin(1);
		Assert.Equal("Bạn đã giành được 1 lượt quay miễn phí. Hệ thống sẽ tự động quay trong:", Text("goLabelContent"));
		// The countdown reaches 1 before the free spin starts on its own.
		Fast(() => Text("goLabelTime") == "1");
		// Spin 2 starts without any click.
		Fast(() => Text("goLabelSession") == "#2");
		// During free spins the multiplier buttons show the same values as the ruler's scatter row
		// (x2 x4 x6 x10).
		Assert.Equal(new[] { "x2", "x4", "x6", "x10" }, new[] { "X1", "X2", "X3", "X5" }.Select(x => Text("GroupX/" + x + "/LabelX")));
		Do("call SlotMachineCandy.AutoPlayClick");
		// Auto-play opens no quick-play panel during free spins.
		Assert.Null(Player.Find("PanelQuickCandyPlay(Clone)"));
		Frames(3.6);
		// 500.000 − 20.000 for the one paid spin = 480.000; the free spin cost nothing.
		Assert.Equal("480.000", Text("goLblMenuBalance"));
	}

	[Fact]
	public void CandyJackpotShowsThePoolThenPlayGoesOn()
	{
		Candy("alice", Strips("0", 1, 2, 3, 4, 5));
		Spin(1);
		Fast(() => Player.Find("PanelSlotMachineCandyJackpot(Clone)") != null);
		// The jackpot popup shows the pool won.
		Assert.Equal("2.000.200", Text("PanelSlotMachineCandyJackpot(Clone)/Box/LabelMoney"));
		Do("call PanelSlotMachineJackpot.ClosePopup");
		Spin(2);
		// 500.000 + 2 × (2.000.200 − 20.000) = 4.460.400, which is two spins that each won the
		// pool shown.
		Assert.Equal("4.460.400", Text("goLblMenuBalance"));
	}

	[Fact]
	public void TicketListedInTheLobbyGivesFreeTurnsOnItsMachineThenTheirTotal()
	{
		Login("bob");
		Do("call GamesScene.ButtonSlotMachineClick");
		Fast(() => Scene == "SceneSlotRoom");
		Do("call SlotRoomSene.ButtonTicketClick");
		Fast(() => Player.Find("CellTicket(Clone)#3") != null);
		// The cells are numbered in list order. The third is a league ticket; the second is used
		// below.
		Assert.Equal(new[] { "Vé quay Candy", "Vé quay Slot", "Vé giải đấu Candy" }, new[] { 1, 2, 3 }.Select(i => Text($"CellTicket(Clone)#{i}/goLabelName")));
		Assert.Equal("Giải đấu", Text("CellTicket(Clone)#3/goLabelType"));
		Assert.Equal("3", Text("CellTicket(Clone)#2/goLabelTurn"));
		// The second cell's own component is called, so that this ticket is the one used.
		Player.Find("CellTicket(Clone)#2").GetComponent<CellTicket>().BtnJoinClick();
		Fast(() => Scene == "SceneSlotMachine" && Text("PanelAskTicket(Clone)/goLabel") == "Bạn có muốn sử dụng vé quay không?");
		Do("call PanelAskTicket.BtnOkClick");
		// Using the ticket grants three free turns.
		Fast(() => Shown("Bạn đã sử dụng vé thành công.") && Text("goLblFreeTurn") == "3");
		Do("call PanelSlotMachineFreeSpin.ButotnSpinNow");
		// Three sessions: one for each free turn.
		Fast(() => Text("goLabelSession") == "#3");
		Until(() => ShownStart("Bạn đã dành được "));
		// The free-turn badge is gone once the turns are used up.
		Assert.Null(Player.Find("goFreeTurn"));
	}

	[Fact]
	public void LeaguesJoinWithATicketRefuseTheEndedOneAndOpenTheirRoomFromTheLobby()
	{
		// Besides the data's candy league (1) and room 1 league (2): an ended candy league and one of room 2.
		Candy("alice", "league 6 slotmachinepuzzle 5000 0 50 0 100 1000 y.png Giải Cũ", "league 7 slotmachine2 5000 0 50 60 10 1000 z.png Giải Slot");
		Do("call SlotMachineCandy.ButtonLeagueClick");
		Fast(() => Player.Find("CellLeague(Clone)#2") != null);
		// The candy machine lists only the candy leagues (1 and 6), not league 7 of room 2.
		Assert.Null(Player.Find("CellLeague(Clone)#3"));
		Assert.Equal("Giải đấu Candy", Text("CellLeague(Clone)#1/goLabelName"));
		Assert.Equal("Tham gia", Text("CellLeague(Clone)#1/goLabelJoin"));
		Assert.Equal("1", Text("PanelListLeague/goNotify/Label"));
		Do("call CellLeague.BtnInfoClick");
		Fast(() => Text("PanelSlotLeagueInfo/goTitle") == "Giải đấu Candy");
		Assert.Equal("500.000", Text("PanelSlotLeagueInfo/goScrollGift/CellRank(Clone)/goLabelMoney"));
		// The second cell is the ended league 6, so joining it is refused.
		Player.Find("CellLeague(Clone)#2").GetComponent<CellLeague>().BtnActionClick();
		Fast(() => Shown("Giải đấu đã kết thúc!"));
		Do("call CellLeague.BtnActionClick", "call PanelAskTicket.BtnOkClick");
		Fast(() => Player.Find("PanelListLeague") == null);
		Do("call SlotMachineCandy.ButtonLeagueClick");
		// After the join, the first cell's label switches from "Tham gia" to "Chơi tiếp".
		Fast(() => Text("CellLeague(Clone)#1/goLabelJoin") == "Chơi tiếp");
		Assert.Equal("1", Text("CellLeague(Clone)#1/goLabelRank"));
		// From the slot lobby the join opens the league's room.
		Do("call SlotMachineCandy.ButtonCloseClick");
		Fast(() => Scene == "SceneGames");
		Do("call GamesScene.ButtonSlotMachineClick");
		Fast(() => Scene == "SceneSlotRoom");
		Do("call SlotRoomSene.ButtonLeagueClick");
		// The slot lobby lists all four leagues, across machines.
		Fast(() => Player.Find("CellLeague(Clone)#4") != null);
		// The fourth cell's join leads to room slotmachine2 and sets the event id to league 7.
		Player.Find("CellLeague(Clone)#4").GetComponent<CellLeague>().BtnActionClick();
		Fast(() => Scene == "SceneSlotMachine" && RallatorContext.GetInstance().mInfo.currentGameCode == "slotmachine2");
		Assert.Equal(7L, StaticData.slotEventId);
	}

	// No line pays: reel 1 shows only 1s, reel 2 only 2s.
	static readonly string[] NoWin = Strips("1", 1).Concat(Strips("2", 2)).ToArray();

	[Fact]
	public void LeagueFeeIsTakenOnTheFirstJoinOnly()
	{
		Candy("alice", NoWin);
		Do("call SlotMachineCandy.ButtonLeagueClick");
		Fast(() => Player.Find("CellLeague(Clone)") != null);
		// The first join is confirmed, and then the list is opened again to see the changed label.
		Do("call CellLeague.BtnActionClick", "call PanelAskTicket.BtnOkClick", "call SlotMachineCandy.ButtonLeagueClick");
		Fast(() => Text("CellLeague(Clone)#1/goLabelJoin") == "Chơi tiếp");
		Do("call CellLeague.BtnActionClick");
		Spin(1);
		// 500.000 − 20.000 stake = 480.000, so the other 10.000 was taken once; the second join,
		// through "Chơi tiếp", took nothing more.
		Assert.Equal("470.000", Text("goLblMenuBalance"));
	}

	[Fact]
	public void LeagueTicketFromTheTicketListJoinsTheLeagueOfItsMachineWithoutTheFee()
	{
		Login("bob", NoWin);
		Do("call GamesScene.ButtonSlotMachineClick");
		Fast(() => Scene == "SceneSlotRoom");
		Do("call SlotRoomSene.ButtonTicketClick");
		Fast(() => Player.Find("CellTicket(Clone)#3") != null);
		Player.Find("CellTicket(Clone)#3").GetComponent<CellTicket>().BtnJoinClick();
		Fast(() => Scene == "SceneSlotMachineCandyCrush" && Text("PanelAskTicket(Clone)/goLabel") == "Bạn có muốn dùng vé để tham gia giải đấu không?");
		Do("call PanelAskTicket.BtnOkClick", "call SlotMachineCandy.ButtonLeagueClick");
		Fast(() => Text("CellLeague(Clone)#1/goLabelJoin") == "Chơi tiếp");
		Spin(1);
		// bob starts with 200.000; 200.000 − 20.000 stake = 180.000, so the league ticket took no
		// fee.
		Assert.Equal("180.000", Text("goLblMenuBalance"));
	}

	[Fact]
	public void RankingsListTheSpinsAndCloseGoesBackToTheGames()
	{
		Candy("alice");
		Spin(1);
		Do("call SlotMachineCandy.ButtonRankClick");
		Fast(() => Text("PanelVinhdanh/goJackpotPage") == "1");
		// A single page of jackpot records has no "next" button.
		Assert.Null(Player.Find("PanelVinhdanh/goJackpotNext"));
		Do("call PanelVinhdanh.ButtonPersonalClick");
		// The personal record of spin 1 shows its 20 lines and its 1.000 blind.
		Fast(() => Text("CellPersonal(Clone)/goLabelLine") == "20");
		Assert.Equal("1.000", Text("CellPersonal(Clone)/goLabelBlind"));
		Do("call SlotMachineCandy.ButtonCloseClick");
		Fast(() => Scene == "SceneGames");
	}
}
