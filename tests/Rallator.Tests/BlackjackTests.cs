using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Blackjack table's jobs, run as the player runs them: bob in the player (seat and gate 0),
// alice on a wire connection (seat 1), each test on a server stand-in of its own whose seed deals
// the cards named (dealer's two, then bob's two, then the draws). A round opens 2 s after a sit.
[Collection("RallatorContext")]
public class BlackjackTests : IDisposable
{
	const string Action = "GameBottomMenu/PanelGameAction/Group1/";
	GameServer own;
	Wire alice;

	public void Dispose()
	{
		Screen.End();
		alice?.Dispose();
		own.Stop();
	}

	// Bob takes the first table of the game, then alice sits beside him.
	void Join(int seed = 1, string game = "Blackjack")
	{
		own = Own("blackjack 20 15 3 2", "seed " + seed);
		Begin(own);
		Lobby("bob", "bob123");
		Until(() => Text("goLabelName") == "Bob");
		Do($"call GamesScene.Button{game}Click");
		Until(() => Scene == "SceneTables" && Text("goTable1/LabelMoney") != null);
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "MIN/MAX: 1K/10K");
		alice = LiengTests.Seat(own, "alice", game.ToLower(), 1000);
	}

	static bool BetsOpen() => Player.Find(Action + "Cược") != null;

	// Bob stakes the chip on his gate, both are ready: the deal (10055).
	List<long> Deal()
	{
		Until(BetsOpen);
		Do("call GameBlackjack.BetGate0", $"click \"{Action}Cược\"");
		alice.Send(10052, null);
		return alice.Next<CommonVectorValue>(10055).lstIntValue;
	}

	static int[] Cards(string path) => Player.Find(path).GetComponentsInChildren<CardScript>().Select(c => c.cardId).ToArray();

	static string[] Pots() => Player.Find("goDeck").GetComponentsInChildren<PotView>().Select(p => p.goBoard.transform.Find("Label").GetComponent<UILabel>().text).ToArray();

	static string Board(int gate) => Player.Find("goDeck").GetComponentsInChildren<BoardPointView>().FirstOrDefault(b => b.mGate == gate)?.goLabelPoint.GetComponent<UILabel>().text;

	static string[] Moves() => Player.Find("GameBottomMenu/PanelGameAction/Group1").GetComponentsInChildren<ButtonBaseScript>().Select(b => b.name).ToArray();

	static string Koin(int avatar) => Text($"Avatar{avatar}/BgrName/Label Koin");

	// The players with their balances, the stake limits, the four chips of the blind; the tickets
	// of the chips (none) are read.
	[Fact]
	public void JoinShowsPlayersLimitsAndChips()
	{
		Join();
		Until(() => Text("Avatar1/BgrName/Label Name") == "Alice");
		Assert.Equal("SceneGameBlackjack", Scene);
		Assert.Equal("Bob", Text("Avatar0/BgrName/Label Name"));
		Assert.Equal("200.000", Koin(0));
		Assert.Equal("500.000", Koin(1));
		var chips = Enumerable.Range(1, 4).Select(i => Player.Find("GameBottomMenu/Footer/BtnX" + i)).ToArray();
		Assert.Equal(new[] { "1.000", "2.000", "5.000", "10.000" }, chips.Select(c => c.GetComponent<ButtonChip>().goLabelBet.GetComponent<UILabel>().text));
		Assert.All(chips, c => Assert.Contains(c.transform.Cast<Transform>(), t => t.name == "SpriteTicket" && !t.gameObject.activeSelf));
		Until(BetsOpen);
	}

	// A gate tapped before the bets open sends nothing. The chip ×2 on bob's gate and its pair,
	// alice's stake on hers: the pots and balances; over 10 blinds on a gate is refused; Huỷ takes
	// bob's stakes back.
	[Fact]
	public void BetsShowPotsAndBalances()
	{
		Join();
		Do("call GameBlackjack.BetGate0");
		Until(BetsOpen);
		Do("click GameBottomMenu/Footer/BtnX2", "call GameBlackjack.BetGate0", "call GameBlackjack.BetGate0P");
		Until(() => Pots().Length == 2 && Koin(0) == "196.000");
		Assert.Equal(new[] { "2.000", "2.000" }, Pots());
		Assert.False(Shown("Chưa đến lúc đặt cược"));
		alice.Send(10051, Wire.Ints(1, 0, 5000, 0));
		Until(() => Pots().Length == 3 && Koin(1) == "495.000");
		Do("click GameBottomMenu/Footer/BtnX4", "call GameBlackjack.BetGate0");
		Until(() => Shown("Mức cược tối đa của cửa là 10000"));
		Do($"click \"{Action}Huỷ\"");
		Until(() => Koin(0) == "200.000" && Pots().SequenceEqual(new[] { "5.000" }));
	}

	// Bob's two queens pay alice's pair stake on his gate 5:1, and show 20 with the five moves; a
	// hit draws the three: 23 is QUẮC and his turn ends.
	[Fact]
	public void TurnShowsCardsPointsAndMoves()
	{
		Join(61);
		Until(BetsOpen);
		alice.Send(10051, Wire.Ints(0, 1, 1000, 0));
		Assert.Equal(new long[] { 42, 0, 44, 46 }, Deal());
		Until(() => Pots().Contains("6.000") && Koin(1) == "505.000");
		Until(() => Board(0) == "20" && Moves().Length > 0);
		Assert.Equal(new[] { 44, 46, 42, -1 }, Cards("goDeck"));
		Assert.Equal(new[] { "Lấy Bài", "Dừng", "Bỏ Cuộc", "Gấp Đôi", "Tách Bài" }, Moves());
		Do($"click \"{Action}Lấy Bài\"");
		Until(() => Board(0) == "QUẮC");
		Assert.Equal(11, Cards("goDeck")[4]);
		Assert.Empty(Moves());
	}

	// A dealer ace: the insurance popup shows bob's cards; buying sets half his stake aside; the
	// peek turns the dealer's queen, and insurance paying 2:1 gives bob his balance back.
	[Fact]
	public void InsuranceOnDealerAce()
	{
		Join(59);
		Assert.Equal(new long[] { 2, 0, 49, 32 }, Deal());
		Until(() => Player.Find("PanelBlackjackInsurance") != null);
		Assert.Equal(new[] { 49, 32 }, Cards("PanelBlackjackInsurance/Box/Gate0"));
		Do("call PanelInsurance.ButtonBuyClick");
		Assert.Equal(new long[] { 0, 500, 198500 }, alice.Next<CommonVectorValue>(10057).lstIntValue);
		Until(() => Koin(0) == "198.500" && Pots().Contains("500"));
		Assert.Equal(new long[] { 1, 44 }, alice.Next<CommonVectorValue>(10058).lstIntValue);
		Until(() => Cards("goDeck").Contains(44));
		var bob = alice.Next<GambResultResponse>(62).lstResult.Single(r => r.username == "bob");
		Assert.Equal(new[] { 0, 0, -100, 200 }, bob.lstCardId);
		Until(() => Koin(0) == "200.000");
	}

	// Bob stands on 16; the hole shows and the dealer draws to 22; bob's stake is paid. The next
	// round offers Đặt Lại and Cược X2, which doubles the last stake.
	[Fact]
	public void DealerDrawsAndResultPays()
	{
		Join(1);
		Deal();
		Until(() => Moves().Contains("Dừng"));
		Do($"click \"{Action}Dừng\"");
		Assert.Equal(new[] { 8L, 1, 22 }, Enumerable.Range(0, 3).Select(_ => alice.Next<CommonVectorValue>(10070).lstIntValue[0]));
		var bob = alice.Next<GambResultResponse>(62).lstResult.Single(r => r.username == "bob");
		Assert.Equal(new[] { 0, 0, 100, 0 }, bob.lstCardId);
		Assert.Equal(1000, bob.money);
		Until(() => Board(999) == "QUẮC");
		Assert.Equal(new[] { 37, 21, 33, 10, 8, 1, 22 }, Cards("goDeck"));
		Until(() => Koin(0) == "201.000");
		Until(() => Moves().SequenceEqual(new[] { "Cược", "Cược X2", "Đặt Lại", "Huỷ" }) && Cards("goDeck").Length == 0);
		Do($"click \"{Action}Cược X2\"");
		Until(() => Pots().SequenceEqual(new[] { "2.000" }) && Koin(0) == "199.000");
	}

	// Bob's BlackJack (A♣ 10♣) is paid 3:2: his pot shows his stake and the win.
	[Fact]
	public void BlackJackPotShowsStakeAndWin()
	{
		Join(45);
		Deal();
		Until(() => Pots().SequenceEqual(new[] { "2.500" }));
	}

	// Spin Blackjack opens its own scene at the same table and asks for its position (10090).
	[Fact]
	public void SpinBlackjackJoinsItsTable()
	{
		Join(1, "SpinBlackjack");
		Assert.Equal("SceneGameSpinBlackjack", Scene);
		Until(() => Log.ToString().Contains("SERVICE_SPIN_GET_POSITION =0"));
		Until(() => Text("Avatar1/BgrName/Label Name") == "Alice");
		Until(BetsOpen);
	}
}

// The points of a hand and the boards that name them.
[Collection("RallatorContext")]
public class BlackjackPointTests : IDisposable
{
	public void Dispose() => UnityHost.Reset();

	// Card ids are rank·4 + suit, ace 0. An ace counts 11 where that stays within 21 (the point is
	// then negative); tens and faces count 10.
	[Fact]
	public void PointCountsAnAceBothWays()
	{
		Assert.Equal(-10, GameBlackjack.GetPoint(new List<int> { 0, 32 }));
		Assert.Equal(15, GameBlackjack.GetPoint(new List<int> { 0, 32, 16 }));
		Assert.Equal(-11, GameBlackjack.GetPoint(new List<int> { 0, 40 }));
		Assert.Equal(-2, GameBlackjack.GetPoint(new List<int> { 0, 1 }));
		Assert.Equal(20, GameBlackjack.GetPoint(new List<int> { 44, 48 }));
	}

	// A soft hand shows both totals, faces 20 and over 21 QUẮC; two cards of 21 are BlackJack,
	// but 21 after a split.
	[Fact]
	public void BoardsNameThePoints()
	{
		var game = new GameObject("Game").AddComponent<GameBlackjack>();
		game.enabled = false;
		var deck = new GameObject("Deck").AddComponent<BlackjackDeck>();
		deck.SetListener(game);
		deck.HitCard(0, 0, new List<int> { 0, 20 });
		deck.HitCard(1, 0, new List<int> { 1, 40 });
		deck.HitCard(GameBlackjack.POSITION_HOST, 0, new List<int> { 44, 48 });
		Run();
		Assert.Equal("7/17", Board(deck, 0));
		Assert.True(deck.gameObject.GetComponentsInChildren<BoardPointView>().Single(b => b.mGate == 1).transform.Find("SpriteBlackjack").gameObject.activeSelf);
		Assert.Equal("20", Board(deck, GameBlackjack.POSITION_HOST));
		deck.HitCard(GameBlackjack.POSITION_HOST, 0, new List<int> { 16 });
		deck.Split(0);
		deck.HitCard(0, 0, new List<int> { 40 });
		Run();
		Assert.Equal("QUẮC", Board(deck, GameBlackjack.POSITION_HOST));
		Assert.Equal("21", Board(deck, 0));
	}

	static void Run()
	{
		for (int i = 0; i < 6; i++) Player.Frame(0.5f);
	}

	static string Board(BlackjackDeck deck, int gate) => deck.gameObject.GetComponentsInChildren<BoardPointView>().Single(b => b.mGate == gate).goLabelPoint.GetComponent<UILabel>().text;
}
