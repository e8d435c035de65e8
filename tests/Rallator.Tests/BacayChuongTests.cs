using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using Xunit;
using static Screen;

// The Ba Cay Chuong table's jobs, run as the player runs them: bob in the player, alice (the first
// seated, the banker) and the others on wire connections, each test on a server stand-in of its
// own. Its data line starts a round a second after a sit; a phase ends early when all have acted.
[Collection("RallatorContext")]
public class BacayChuongTests : IDisposable
{
	const string Action = "GameBottomMenu/PanelGameAction/";
	GameServer own;
	readonly List<Wire> wires = new List<Wire>();

	public void Dispose()
	{
		Screen.End();
		foreach (var w in wires) w.Dispose();
		own.Stop();
	}

	// The server with its round times (seconds before a round, stake, flip), highest stake 10 blinds.
	void Serve(string times = "1 30 30") => own = Own($"bacaychuong {times} 10");

	Wire Sit(string user)
	{
		wires.Add(LiengTests.Seat(own, user, "bacaychuong", 1000));
		return wires.Last();
	}

	// Bob logs in and takes the first table.
	void Join()
	{
		Begin(own);
		Lobby("bob", "bob123");
		Until(() => Text("goLabelName") == "Bob");
		Do("call GamesScene.Button3CayClick");
		Until(() => Scene == "SceneTables" && Text("goTable4/LabelMoney") == "50K");
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "Ba cây chương/ Cược: 1.000");
	}

	// Bob at alice's table stakes the lowest, the only stake; the cards are dealt. Alice's wire.
	Wire Dealt(string times = "1 30 30")
	{
		Serve(times);
		var alice = Sit("alice");
		Join();
		StakeLowest();
		Until(() => Cards("PanelCard6h").Length == 3);
		return alice;
	}

	void StakeLowest()
	{
		Until(() => Player.Find(Action + "Group1/Đặt cược") != null && Player.Find("PanelSetBlind(Clone)") == null);
		Do($"click \"{Action}Group1/Đặt cược\"", "call PanelKoinSlider.ButtonOkClick");
	}

	// The amount picker closes (it fades out first).
	static void Cancel()
	{
		Do("call PanelKoinSlider.ButtonCancelClick");
		Until(() => Player.Find("PanelSetBlind(Clone)") == null);
	}

	static int[] Cards(string panel) => Player.Find(panel).GetComponentsInChildren<CardScript>().Select(c => c.cardId).ToArray();

	static string[] Pots() => Player.Find("PanelDeck").GetComponentsInChildren<PotBlind>().Select(p => p.goLabelKoin.GetComponent<UILabel>().text).ToArray();

	static float StarX() => Player.Find("PanelDeck/Star(Clone)").transform.localPosition.x;

	static CommonVectorValue Flipped(Wire w, string user) => w.Next<CommonVectorValue>(200, r => r.lstStringValue[0] == user);

	// The star stands right of the own seat (0) and left of seat 8, where the banker sits.
	[Fact]
	public void JoinShowsTheTableWithTheStarAtTheBanker()
	{
		Serve("30 30 30");
		Sit("alice");
		Join();
		Assert.Equal("SceneGame3CayChuong", Scene);
		Assert.Equal("Bob", Text("Avatar0/BgrName/Label Name"));
		Assert.Equal("Alice", Text("Avatar8/BgrName/Label Name"));
		Until(() => StarX() == -79);
	}

	// Stakes open at the blind, up to the highest (below half the balance here); all see the stake.
	[Fact]
	public void StakeIsShownToAll()
	{
		Serve();
		Sit("alice");
		Join();
		var dave = Sit("dave");
		Until(() => Player.Find(Action + "Group1/Đặt cược") != null);
		Assert.Equal("Đặt cược", Text("PanelDeck/RoundRunTime(Clone)/Label"));
		Assert.Equal(new[] { "1.000", "1.000" }, Pots());
		Do($"click \"{Action}Group1/Đặt cược\"");
		Assert.Equal("1.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("input PanelSetBlind(Clone)/goSlider 1", "call PanelKoinSlider.ButtonOkClick");
		Assert.Equal(new long[] { 1, 10000 }, dave.Next<CommonVectorValue>(70).lstIntValue);
		Until(() => Pots()[0] == "10.000");
	}

	// A side bet goes up to the smaller of the own balance and half the other's; the other's
	// confirmation shows the amount on both; unconfirmed boxes go at the deal. The stake is capped
	// by half the balance where the highest is above it.
	[Fact]
	public void SideBetIsOfferedAndConfirmed()
	{
		own = Own("user erin erin123 Erin 30000 2 -", "bacaychuong 1 30 30 200");
		Sit("alice");
		Join();
		var dave = Sit("dave");
		var erin = Sit("erin");
		Until(() => Player.Find(Action + "Group1/Đặt cược") != null && Player.Find("BoxPrivateBet2/goButtonBet") != null);
		Do($"click \"{Action}Group1/Đặt cược\"", "input PanelSetBlind(Clone)/goSlider 1");
		Assert.Equal("100.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Cancel();
		Do("click BoxPrivateBet2/goButtonBet", "input PanelSetBlind(Clone)/goSlider 1");
		Assert.Equal("15.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Cancel();
		Do("click BoxPrivateBet1/goButtonBet");
		Assert.Equal("Cược biên", Text("PanelSetBlind(Clone)/goTitle"));
		Do("input PanelSetBlind(Clone)/goSlider 1");
		Assert.Equal("200.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("input PanelSetBlind(Clone)/goSlider 0", "call PanelKoinSlider.ButtonOkClick");
		Assert.Equal(new long[] { 1, 1000 }, dave.Next<CommonVectorValue>(86).lstIntValue);
		dave.Send(89, Wire.Ints(1));
		Assert.Equal(new long[] { 1, 1000 }, dave.Next<CommonVectorValue>(89).lstIntValue);
		Until(() => Player.Find("BoxPrivateBet1/goLabelMoney") != null && Player.Find("BoxPrivateBet1").GetComponent<BoxPrivateBet>().confirmed);
		Assert.Equal("1.000", Text("BoxPrivateBet1/goLabelMoney"));
		dave.Send(70, new CommonInt { value = 1000 });
		erin.Send(70, new CommonInt { value = 1000 });
		StakeLowest();
		Until(() => Cards("PanelCard6h").Length == 3);
		Assert.Null(Player.Find("BoxPrivateBet2"));
		Assert.NotNull(Player.Find("BoxPrivateBet1/goLabelMoney"));
	}

	// Own cards come face down with "Lật tất"; a click shows one (one id sent), "Lật tất" the
	// rest; the other's shown cards turn at its seat, each once.
	[Fact]
	public void DealtCardsAreShownOneOrAll()
	{
		var alice = Dealt();
		Assert.Equal(new[] { -1, -1, -1 }, Cards("PanelCard6h"));
		Assert.Equal(new[] { -1, -1, -1 }, Cards("PanelDeck"));
		Assert.Equal("Lật bài", Text("PanelDeck/RoundRunTime(Clone)/Label"));
		Do("click \"PanelCard6h/Card(Clone)\"");
		var one = Flipped(alice, "bob").lstIntValue;
		Assert.Single(one);
		Do($"click \"{Action}Group2/Lật tất\"");
		var rest = Flipped(alice, "bob").lstIntValue;
		Assert.Equal(2, rest.Count);
		Assert.Equal(one.Concat(rest).Select(c => (int)c), Cards("PanelCard6h"));
		var a = alice.Next<CommonVectorValue>(54).lstIntValue;
		alice.Send(200, Wire.Ints(a[0]));
		Flipped(alice, "alice");
		alice.Send(200, Wire.Ints(a[0], a[1]));
		Flipped(alice, "alice");
		Until(() => Cards("PanelDeck")[1] >= 0);
		Assert.Equal(new[] { (int)a[0], (int)a[1], -1 }, Cards("PanelDeck"));
	}

	// Flip time up with one own card shown: the result turns the other two, and the points,
	// coins and balances follow; the banker stays.
	[Fact]
	public void ResultShowsPointsAndBalances()
	{
		var alice = Dealt("1 30 3");
		Do("click \"PanelCard6h/Card(Clone)\"");
		var result = alice.Next<GambResultResponse>(62);
		var bob = result.lstResult.Single(r => r.username == "bob");
		Assert.Equal("", result.hostPlayer);
		Until(() => Cards("PanelCard6h").All(c => c >= 0));
		Assert.Equal(bob.lstCardId, Cards("PanelCard6h"));
		Assert.Equal(result.lstResult.Single(r => r.username == "alice").lstCardId, Cards("PanelDeck"));
		Until(() => Text("PanelEffect/PopChat6H(Clone)/goText") != null);
		Assert.Equal(bob.point + "  điểm", Text("PanelEffect/PopChat6H(Clone)/goText"));
		Assert.Equal(RallatorUtil.FormatCurrency(bob.balance), Text("Avatar0/BgrName/Label Koin"));
		Assert.Equal(200000 + bob.money, bob.balance);
		Assert.Equal(-79, StarX());
	}

	// Each click sends the next own card alone; with all three sent there is none left (-1).
	[Fact]
	public void CardsToFlipGoOneAtATimeThenNone()
	{
		var alice = Dealt();
		for (int i = 1; i <= 3; i++)
		{
			Do($"click \"PanelCard6h/Card(Clone)#{i}\"");
			Assert.Single(Flipped(alice, "bob").lstIntValue);
		}
		Assert.Equal(-1, Player.Find("UI Root").GetComponent<GameBacayChuong>().GetCardToFlip());
	}

	// Between rounds the banker's leave moves the star to the next seated, and the back button
	// leaves at once.
	[Fact]
	public void LeavingBetweenRoundsEmptiesTheSeat()
	{
		Serve("30 30 30");
		var alice = Sit("alice");
		Join();
		var dave = Sit("dave");
		Until(() => Text("Avatar1/BgrName/Label Name") == "Dave");
		alice.Send(52, null);
		Until(() => Player.Find("Avatar8") == null && StarX() == 79);
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Scene == "SceneTables");
		Assert.Equal(new long[] { 0, 1, 2 }, dave.Next<CommonVectorValue>(52, r => r.lstStringValue[0] == "bob").lstIntValue);
	}

	// A join mid-round only tells to wait; the join reply's speedType gives the stake and flip
	// times and what is left of the phase.
	[Fact]
	public void JoiningMidRoundOnlyWaits()
	{
		Serve("1 7 4");
		var alice = Sit("alice");
		Sit("dave");
		alice.Next<CommonVectorValue>(88);
		Join();
		Until(() => Shown("Bàn đang chơi. Bạn hãy đợi ít phút"));
		Assert.Equal(7, StaticData.chuongBetTime);
		Assert.Equal(4, StaticData.chuongFlipTime);
		Assert.InRange(StaticData.chuongRemainingTime, 1, 7);
		Assert.Null(Player.Find(Action + "Group1"));
		Assert.Null(Player.Find(Action + "Group2"));
	}
}
