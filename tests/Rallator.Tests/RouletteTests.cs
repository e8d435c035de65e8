using System;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Roulette table's jobs, run as the player runs them: alice on a wire connection takes the first
// seat (server seat 0) of a table, then bob in the player joins it (seat 1, so his client seats turn:
// alice sits at Avatar4). Each test has a server of its own with its round times; a seed line makes
// the first number drawn the one the test picks.
[Collection("RallatorContext")]
public class RouletteTests : IDisposable
{
	const string Action = "GameBottomMenu/PanelGameAction/Group0/";
	GameServer own;
	Wire alice;

	public void Dispose()
	{
		Screen.End();
		alice?.Dispose();
		own.Stop();
	}

	// Data line "roulette <first> <bet> <play>", the first number drawn given.
	void Join(string times, int number, System.Action before = null)
	{
		own = Own("roulette " + times, "seed " + Enumerable.Range(0, 1000).First(n => new System.Random(n).Next(13) == number));
		Begin(own);
		Lobby("bob", "bob123");
		Until(() => Text("goLabelName") == "Bob");
		Do("call GamesScene.GameRouletteClick");
		Until(() => Scene == "SceneTables" && Text("goTable3/LabelMoney") == "10K");
		alice = LiengTests.Seat(own, "alice", "roulette", 1000);
		before?.Invoke();
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "Min/Max: 1.000/1M");
	}

	static RouletteScene Table => Player.Find("UI Root").GetComponent<RouletteScene>();

	static KoinFly[] Chips => Player.Find("gameplay").GetComponentsInChildren<KoinFly>();

	static Vector3 To(KoinFly chip) => chip.GetComponent<TweenPosition>().to;

	// Bob's avatar, alice's and the host stand apart, so a chip's way tells where it goes.
	static void Place()
	{
		Player.Find("Avatar0").transform.localPosition = new Vector3(0, -300, 0);
		Player.Find("Avatar4").transform.localPosition = new Vector3(-500, 0, 0);
		Player.Find("goHost").transform.localPosition = new Vector3(0, 300, 0);
	}

	static Vector3 Seat(KoinFly chip) => Player.Find(chip.mFromPlayerIndex == 1 ? "Avatar0" : "Avatar4").transform.localPosition;

	static string Gate(int gate, string label) => Text($"goGrpBet/Gate{gate}/{label}");

	// A round was played before bob came: the join shows both players, the table's stakes, the five
	// chips of the blind, the last numbers with their even/odd counts and the jackpot's rules.
	[Fact]
	public void JoinShowsPlayersChipsAndLastNumbers()
	{
		Join("0 1 30", 7, () => alice.Next<GambResultResponse>(62));
		Assert.Equal("SceneGameRoulette", Scene);
		Assert.Equal("Bob", Text("Avatar0/BgrName/Label Name"));
		Assert.Equal("200.000", Text("Avatar0/BgrName/Label Koin"));
		Assert.Equal("Alice", Text("Avatar4/BgrName/Label Name"));
		Assert.Equal("500.000", Text("Avatar4/BgrName/Label Koin"));
		Assert.Equal(new[] { "1.000", "5.000", "10.000", "50.000", "100.000" }, Enumerable.Range(1, 5).Select(i => Text($"GameBottomMenu/Footer/BtnX{i}/goLabelBet")));
		Until(() => Text("mBoxHistory/roulette_his(Clone)/Label") == "7");
		Assert.Equal("his_red", Player.Find("mBoxHistory/roulette_his(Clone)/Color").GetComponent<UISprite>().spriteName);
		Assert.Equal("0", Text("lblCoundChan"));
		Assert.Equal("1", Text("lblCountLe"));
		Until(() => Text("goJackpot/LabelRuler") == "Thể lệ nổ hũ Roulette");
	}

	// Bets open: the chosen chip's stake flies to the gate, the totals, the own stake and the balances
	// follow, for the other's stake too. A cancel takes the stakes back, each chip to its owner's seat;
	// a second cancel within 5 s only says to wait.
	[Fact]
	public void BetShowsStakesAndCancelWaitsFiveSeconds()
	{
		Join("2 8 30", 1);
		Place();
		Until(() => Table.mOnBet);
		Assert.Equal("Đặt cược", Text("goTime/Label"));
		Assert.NotNull(Player.Find(Action + "Đặt lại"));
		Assert.NotNull(Player.Find(Action + "Đặt gấp đôi"));
		alice.Send(202, Wire.Ints(16, 5000, 0));
		Until(() => Gate(16, "LabelTotal") == "5.000");
		Do("click GameBottomMenu/Footer/BtnX3", "call RouletteScene.Bet 16");
		Assert.Equal(new long[] { 1, 16, 10000, 0, 15000, 190000 }, alice.Next<CommonVectorValue>(202, r => r.lstIntValue[0] == 1).lstIntValue);
		Until(() => Gate(16, "LabelTotal") == "15.000");
		Assert.Equal("10.000", Gate(16, "LabelMe"));
		Assert.Equal("190.000", Text("Avatar0/BgrName/Label Koin"));
		Assert.Equal("495.000", Text("Avatar4/BgrName/Label Koin"));
		Assert.Equal(new[] { "chip_x2", "chip_x3" }, Chips.Select(c => c.GetComponent<UISprite>().spriteName).OrderBy(s => s));
		Assert.All(Chips, c => Assert.Equal(16, c.mXocdia));
		Do($"click \"{Action}Hủy cược\"");
		Until(() => Gate(16, "LabelMe") == "");
		Assert.Equal("5.000", Gate(16, "LabelTotal"));
		Assert.Equal(2, Chips.Length);
		Assert.All(Chips, c => Assert.Equal(Seat(c), To(c)));
		Until(() => Text("Avatar0/BgrName/Label Koin") == "200.000");
		Do($"click \"{Action}Hủy cược\"");
		Until(() => Shown("Bạn phải đợi 5s để thực hiện tiếp thao tác này"));
		Do("call RouletteScene.Bet 16");
		alice.Next<CommonVectorValue>(202, r => r.lstIntValue[0] == 1);
		Assert.Single(alice.All<CommonVectorValue>(199));
	}

	// The wheel stops on 4: each winning gate returns the stake × 12/n of its n numbers (4-9 ×2,
	// the column 1,4,7,10 ×3, even ×2); the winning chips, with as many from the host, go to their
	// owners, the others to the host; balances and the win follow.
	[Fact]
	public void SpinPaysTheWinningGates()
	{
		Join("2 3 30", 4);
		Place();
		Until(() => Table.mOnBet);
		alice.Send(202, Wire.Ints(16, 5000, 0));
		Do("call RouletteScene.Bet 14", "call RouletteScene.Bet 20", "call RouletteScene.Bet 0", "call RouletteScene.Bet 17");
		var result = alice.Next<GambResultResponse>(62);
		Assert.All(result.lstResult, r => Assert.Equal(4, r.point));
		Assert.Equal(new[] { 1000L, 5000 }, result.lstResult.OrderBy(r => r.username == "alice").Select(r => r.money));
		Assert.Equal(new[] { 201000L, 505000 }, result.lstResult.OrderBy(r => r.username == "alice").Select(r => r.balance));
		Until(() => !Table.mOnBet);
		for (int i = 0; i < 80 && Gate(14, "LabelTotal") != ""; i++) Player.Frame(0.25f);
		var chips = Chips;
		Assert.Equal(new[] { 0, 14, 14, 16, 16, 17, 20, 20 }, chips.Select(c => c.mXocdia).OrderBy(g => g));
		Assert.All(chips, c => Assert.Equal(c.mXocdia == 0 || c.mXocdia == 17 ? Player.Find("goHost").transform.localPosition : Seat(c), To(c)));
		Assert.Equal("4", Text("mBoxHistory/roulette_his(Clone)/Label"));
		for (int i = 0; i < 4; i++) Player.Frame(0.25f);
		Assert.Equal("201.000", Text("Avatar0/BgrName/Label Koin"));
		Assert.Equal("505.000", Text("Avatar4/BgrName/Label Koin"));
		Assert.NotNull(Player.Find("LabelKoinYellow2(Clone)"));
	}

	// The own rounds: the number, the net (9: 4-9 ×2 and the column 3,6,9,12 ×3 win, black loses)
	// and the stakes by gate name.
	[Fact]
	public void HistoryListsMyRoundsByGateName()
	{
		Join("2 2 30", 9);
		Until(() => Table.mOnBet);
		Do("call RouletteScene.Bet 14", "call RouletteScene.Bet 19", "click GameBottomMenu/Footer/BtnX2", "call RouletteScene.Bet 22");
		alice.Next<GambResultResponse>(62);
		Do("call RouletteScene.RequestMyHistoryClick");
		Until(() => Text("PanelGameHistory/goSroll/CellGameHistory(Clone)/LabelIndex") == "1");
		Assert.Equal("4-9 : 1.000; Đen : 1.000; 3,6,9,12 : 5.000; ", Text("CellGameHistory(Clone)/LabelBet"));
		Assert.Equal("9", Text("CellGameHistory(Clone)/LabelResult"));
		Assert.Equal("10.000", Text("CellGameHistory(Clone)/LabelReceive"));
	}
}
