using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The mini games, opened from the mini-game button, against a server stand-in of each test's own
// (short rounds).
[Collection("RallatorContext")]
public class MiniGameTests : IDisposable
{
	GameServer server;

	/// <summary>
	/// Ends the screen before stopping the server the player is connected to.
	/// </summary>
	public void Dispose()
	{
		Screen.End();
		server?.Stop();
	}

	/// <summary>
	/// Runs one more frame after the button appears so its script has run once before any click.
	/// </summary>
	void Open(string user, string password, params string[] lines)
	{
		server = Own(lines);
		Begin(server);
		Lobby(user, password);
		Until(() => Player.Find("ButtonMiniGame") != null);
		Player.Frame();
	}

	/// <summary>
	/// The account balance as the player holds it, compared against labels and expected payouts.
	/// </summary>
	static long Balance => RallatorContext.GetInstance().mInfo.balance;

	static string Sprite(string path) => Player.Find(path)?.GetComponent<UISprite>().spriteName;

	[Fact]
	public void ButtonShowsTheChoiceAndCountsTaixiuTime()
	{
		Open("alice", "alice123");
		Do("click ButtonMiniGame");
		Assert.NotNull(Player.Find("PanelSelectMiniGame/Box/ButtonTaixiu"));
		// A second click closes the choice.
		Do("click ButtonMiniGame");
		Assert.Null(Player.Find("PanelSelectMiniGame"));
		Do("click ButtonMiniGame", "call ButtonMiniGameScript.ButtonTaixiuClick");
		Assert.Null(Player.Find("PanelSelectMiniGame"));
		int first = 0;
		Until(() => Player.Find("PanelTaiXiu") != null && int.TryParse(Text("ButtonMiniGame/LabelTime"), out first));
		// The round clock counts down: its first reading falls between 38 and 40, and the next
		// reading is one less.
		Assert.InRange(first, 38, 40);
		Until(() => Text("ButtonMiniGame/LabelTime") == (first - 1).ToString());
		Do("click ButtonMiniGame");
		Assert.Null(Player.Find("PanelSelectMiniGame"));
	}

	[Fact]
	public void TaixiuBetIsPaidAtRoundEnd()
	{
		Open("alice", "alice123", "taixiu 3 6 1000 5000 10000 50000 100000 500000 1000000 10000000");
		Do("call ButtonMiniGameScript.ButtonTaixiuClick");
		Until(() => Text("GameTaiXiu/Box/LabelSession") == "#1");
		// The X10K stake exceeds the balance and is refused.
		Do("call PanelTaiXiu.ButtonBetTaiClick", "call PanelTaiXiu.ButtonX10KClick");
		Assert.True(Shown("Bạn không đủ tiền để đặt!"));
		// The two stakes add up to the 6.000 the label shows, taking the balance from 500000 to
		// 494000.
		Do("call PanelTaiXiu.ButtonX1Click", "call PanelTaiXiu.ButtonX5Click", "call PanelTaiXiu.ButtonGroupQuickAcceptClick");
		Until(() => Text("GameTaiXiu/Box/LabelMyMoneyTai") == "6.000" && Text("GameTaiXiu/Box/LabelTotalPeopleTai") == "(1)");
		Assert.Equal(494000, Balance);
		Do("call PanelTaiXiu.ButtonThongkeClick");
		Until(() => Player.Find("BoxHistory/ItemTaixiuHistory") != null);
		// Each die is the last digit of its sprite name; for example, a sprite ending in '4' gives
		// 4.
		var dice = Enumerable.Range(1, 3).Select(i => Sprite("mBoxResult/XX" + i)[^1] - '0').ToArray();
		// The side is tai from a sum of 11 up. For example, 4 + 4 + 3 = 11 wins and pays double
		// the stake: 494000 + 12000 = 506000.
		bool tai = dice.Sum() >= 11;
		Assert.Equal(tai ? 506000 : 494000, Balance);
		Assert.Equal(tai ? "DotTai" : "DotXiu", Sprite("BoxHistory/ItemTaixiuHistory"));
		Assert.Equal(tai ? "Tài 1" : "Xỉu 1", Text(tai ? "PanelTaixiuThongke/Box/LabelTai/Label" : "PanelTaixiuThongke/Box/LabelXiu/Label"));
		Do("call TaiuxiuHistoryScript.ClickMe", "call PanelTaiXiu.ButtonInfoClick", "call PanelTaiXiu.ButtonTopClick");
		// The message lists the dice from the third to the first.
		Assert.Equal($"{dice[2]} + {dice[1]} + {dice[0]} = {dice.Sum()} ({(tai ? "TÀI" : "XỈU")})", Text("TaixiuHistoryBoard/LabelMessage"));
		Until(() => Text("CellTxMyHistory(Clone)/LabelReceive") == (tai ? "6K" : "-6K") && Player.Find("PanelTaixiuTop(Clone)") != null);
		// Text returns null when the row is missing, so alice appears in the top list only if she
		// won.
		Assert.Equal(tai ? "Alice" : null, Text("CellTaixiuTop(Clone)/LabelName"));
		Do("call PanelTaiXiu.ButtonCloseClick");
		Until(() => Player.Find("PanelTaiXiu") == null);
		Do("click ButtonMiniGame");
		Assert.NotNull(Player.Find("PanelSelectMiniGame"));
	}

	[Fact]
	public void MiniPokerReelsStopOnTheDealtCardsAndRefuseTooBigAStake()
	{
		Open("carol", "carol123");
		Do("call ButtonMiniGameScript.ButtonMiniPokerClick");
		Until(() => Text("PanelMiniPoker/mLabelPotX1") == "100" && Player.Find("SlotBgr/PanelSlot5") != null);
		Do("call PanelMiniPokerScript.ButtonPushClick");
		// A push at pot 100 lowers the shown balance to 1.900.
		Assert.Equal("1.900", Text("goLabelBlance"));
		Until(() => Text("PanelMiniPoker/goLblSession") == "#1");
		var reels = Player.Find("PanelMiniPoker").GetComponentsInChildren<SlotScript>();
		// Checks can start only once every reel has stopped.
		Until(() => reels.All(r => !r.IsSpinning()));
		Do("call PanelMiniPokerScript.ButtonHistoryClick");
		Until(() => Player.Find("CellMiniPokerHistory(Clone)") != null);
		for (int i = 1; i <= 5; i++)
		{
			// The card at the mark on each reel is the one whose local y lies within 1 of zero,
			// and it must match the history's card for that reel.
			var atMark = Player.Find("PanelSlot" + i + "/PanelClip").GetComponentsInChildren<CardSpinScript>().Single(c => Math.Abs(c.transform.localPosition.y) < 1);
			Assert.Equal(Sprite("CellMiniPokerHistory(Clone)/BoxResult/Card" + i), atMark.GetComponent<UISprite>().spriteName);
		}
		// The label must catch up with the balance before the larger stake is tried.
		Until(() => Text("goLabelBlance") == RallatorUtil.FormatCurrency(Balance));
		Do("call PanelMiniPokerScript.X3", "call PanelMiniPokerScript.ButtonPushClick");
		Assert.True(Shown("Bạn không đủ tiền dể quay!"));
	}

	[Fact]
	public void BaucuaStakesArePaidByTheDice()
	{
		Open("bob", "bob123", "baucua 3 7 1000 1000 5000 10000 50000");
		Do("call ButtonMiniGameScript.ButtonBaucuaClick");
		Until(() => Text("PanelBaucua/goSession") == "# 1");
		// Five X50 stakes on one face exceed the balance, so the confirm is refused.
		Do("call BaucuasvScript.X50", "call BaucuasvScript.BetHuou", "call BaucuasvScript.BetHuou", "call BaucuasvScript.BetHuou",
			"call BaucuasvScript.BetHuou", "call BaucuasvScript.BetHuou", "call BaucuasvScript.BaucuaBetConfirm");
		Until(() => Shown("Bạn không đủ tiền để đặt cược"));
		Do("call BaucuasvScript.ButtonCancelClick", "call BaucuasvScript.X1", "call BaucuasvScript.BetBau", "call BaucuasvScript.X5", "call BaucuasvScript.BetTom");
		// Unconfirmed stakes sit in the labelMyTmp labels until the confirm moves them to labelMy.
		Assert.Equal("5.000", Text("labelMyTmpTom"));
		Do("call BaucuasvScript.BaucuaBetConfirm");
		Until(() => Text("labelMyTom") == "5.000" && Text("labelMyTmpTom") == "0" && Balance == 194000);
		using (var other = new Wire(server.Port, "alice", "alice123"))
		{
			other.Send(23355, null);
			// A second player stakes 2000 on bau; the total then includes bob's 1.000, giving
			// 3.000.
			other.Send(23350, Wire.Ints(0, 0, 0, 0, 0, 0, 1, 2000, 2, 0, 3, 0, 4, 0, 5, 0));
			Until(() => Text("labelTotalBau") == "3.000" && Text("labelMyBau") == "1.000");
		}
		Until(() => Player.Find("RowlHistorySicbo(Clone)") != null);
		string[] faces = { "x_huou", "x_bau", "x_ga", "x_ca", "x_cua", "x_tom" };
		var dice = Enumerable.Range(1, 3).Select(i => Array.IndexOf(faces, Sprite("goXucxac/XX" + i))).ToArray();
		int bau = dice.Count(d => d == 1), tom = dice.Count(d => d == 5);
		// A staked face pays back stake * (1 + the number of dice showing it). For example, bau on
		// two dice returns 1000 * 3 = 3000, and a face on no die returns nothing.
		long balance = 194000 + (bau > 0 ? 1000 * (1 + bau) : 0) + (tom > 0 ? 5000 * (1 + tom) : 0);
		Assert.Equal(balance, Balance);
		Assert.Equal(RallatorUtil.FormatCurrency(balance), Text("goLabelBlance"));
		// The first history point shows the first die's face.
		Assert.Equal(new[] { "SoiCauHuou", "SoiCauBau", "SoiCauGa", "SoiCauCa", "SoiCauCua", "SoiCauTom" }[dice[0]], Sprite("RowlHistorySicbo(Clone)/Point1"));
		Do("call BaucuasvScript.ButtonReBetClick");
		// Rebet puts the last round's stakes back into the unconfirmed labels.
		Until(() => Text("labelMyTmpTom") == "5.000" && Text("labelMyTmpBau") == "1.000");
		Do("call BaucuasvScript.ButtonCancelClick", "call BaucuasvScript.ButtonMyHistoryClick");
		Assert.Equal("0", Text("labelMyTmpTom"));
		Until(() => Text("CellBaucuasvMyHistory(Clone)/BoxBet/History6/LabelBet") == "5.000");
	}

	[Fact]
	public void LuckyWheelStopsOnThePrizeWhileTurnsLast()
	{
		// The config line leaves one turn, which the label shows as 1.
		Open("dave", "dave123", "vqmm 1");
		Do("call ButtonMiniGameScript.ButtonVQMMClick");
		Until(() => Text("PanelVQMM/goLabelTurn") == "1");
		// Prize labels are read in wheel order, so a prize's index gives its segment.
		var prizes = Player.Find("PanelVQMM/goWheel").GetComponentsInChildren<UILabel>().Select(l => l.text).ToList();
		Do("call VQMMScript.StartQuay");
		const string won = "Chúc mừng bạn quay được ";
		Until(() => Text("PanelMessageBox(Clone)/Box/LabelMessage")?.StartsWith(won) == true, 20);
		string prize = Text("PanelMessageBox(Clone)/Box/LabelMessage").Substring(won.Length);
		var q = Player.Find("PanelVQMM/goWheel").transform.rotation;
		// Turns the wheel's z rotation into degrees (2 * atan2(z, w) in degrees is atan2 * 360 /
		// π), then subtracts the won segment's start. It must end within half a segment of zero;
		// for 8 prizes, a segment is 45° and the limit is 22.5°.
		double angle = (Math.Atan2(q.z, q.w) * 360 / Math.PI - prizes.IndexOf(prize) * 360.0 / prizes.Count) % 360;
		Assert.True(Math.Min(Math.Abs(angle), 360 - Math.Abs(angle)) < 180.0 / prizes.Count, "stopped at " + angle + " from " + prize);
		// A prize such as "50K" adds 50000 to the 5000000 starting balance.
		Assert.Equal(5000000 + long.Parse(prize.TrimEnd('K')) * 1000, Balance);
		Assert.Equal("0", Text("PanelVQMM/goLabelTurn"));
		Do("call VQMMScript.StartQuay");
		Assert.True(Shown("Bạn đã hết lượt quay!"));
	}

	// Hands as rank * 4 + suit, the ace rank 0.
	[Theory]
	[InlineData(new[] { 0, 36, 40, 44, 48 }, PokerHandChecker.POKER_ROYAL_FLUSH)]
	[InlineData(new[] { 32, 36, 40, 44, 48 }, PokerHandChecker.POKER_FLUSH_STRAIGHT)]
	[InlineData(new[] { 20, 21, 22, 23, 4 }, PokerHandChecker.POKER_FOUR_OF_A_KIND)]
	[InlineData(new[] { 20, 21, 22, 5, 6 }, PokerHandChecker.POKER_FULL_HOUSE)]
	[InlineData(new[] { 1, 9, 21, 33, 45 }, PokerHandChecker.POKER_FLUSH)]
	[InlineData(new[] { 1, 38, 40, 44, 48 }, PokerHandChecker.POKER_STRAIGHT)]
	[InlineData(new[] { 0, 5, 10, 15, 16 }, PokerHandChecker.POKER_STRAIGHT)]
	[InlineData(new[] { 20, 21, 22, 4, 48 }, PokerHandChecker.POKER_THREE_OF_A_KIND)]
	[InlineData(new[] { 0, 1, 48, 49, 20 }, PokerHandChecker.POKER_TWO_PAIR)]
	[InlineData(new[] { 40, 41, 4, 20, 33 }, PokerHandChecker.POKER_ONE_PAIR)]
	[InlineData(new[] { 4, 5, 20, 33, 48 }, null)]
	[InlineData(new[] { 1, 5, 22, 33, 48 }, null)]
	[InlineData(new[] { 4, 8, 12, 48, 1 }, null)]
	public void PokerHandsRank(int[] cards, string hand)
	{
		// Check returns null for no hand, which matches the null rows. Rank is id / 4, so { 0, 5,
		// 10, 15, 16 } is A 2 3 4 5, a straight, while { 4, 8, 12, 48, 1 } is 2 3 4 K A, which
		// does not wrap.
		Assert.Equal(hand, PokerHandChecker.Check(cards.ToList())?.strState);
	}

	// Three dice packed as digits: 145 sums to 10 (xiu), 146 to 11 (tai).
	[Fact]
	public void TaiStartsAtEleven()
	{
		var board = new GameObject("TaixiuHistoryBoard").AddComponent<TaixiuHistoryBoard>();
		// The three digits 1, 4, 5 are shown last first.
		board.SetContent(145);
		Assert.Equal("5 + 4 + 1 = 10 (XỈU)", Text("TaixiuHistoryBoard/LabelMessage"));
		board.SetContent(146);
		Assert.Equal("6 + 4 + 1 = 11 (TÀI)", Text("TaixiuHistoryBoard/LabelMessage"));
		var stats = new GameObject("PanelTaixiuThongke").AddComponent<PanelTaixiuThongkeScript>();
		stats.SetData(new List<long> { 145 });
		Assert.Equal(("Tài 0", "Xỉu 1"), (Text("PanelTaixiuThongke/Box/LabelTai/Label"), Text("PanelTaixiuThongke/Box/LabelXiu/Label")));
		// A round's result reaches the open statistics as the dice, once the side has been shown.
		new GameObject("PanelTaiXiu").AddComponent<PanelTaiXiu>().Dispatch(new KEvent(247, new GambPlayerResult { point = 146 }));
		Until(() => Text("PanelTaixiuThongke/Box/LabelTai/Label") == "Tài 1");
		Assert.Equal("Xỉu 1", Text("PanelTaixiuThongke/Box/LabelXiu/Label"));
	}
}
