using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Xi To table: alice in the player, bob on a wire connection at her table.
[Collection("RallatorContext")]
public class XitoTableTests : IDisposable
{
	GameServerStandIn.GameServer server;
	Wire bob;

	public void Dispose()
	{
		bob?.Dispose();
		End();
		server.Stop();
	}

	static string Koin(string avatar) => Text(avatar + "/BgrName/Label Koin");
	static string Name(string avatar) => Text(avatar + "/BgrName/Label Name");
	static List<CardScript> Cards => Player.Find("PanelDeck").GetComponentsInChildren<CardScript>().ToList();
	static string HandName(IEnumerable<int> cards) => MaubinhChiChecker.getBinhName(MaubinhChiChecker.checkChi(cards.ToList()));

	// bob sits at the seat of a new Xi To table (blind 100); alice opens the table and watches.
	void Open(int bobSeat)
	{
		Begin(server = Own("nexthand 600"));
		bob = new Wire(server.Port, "bob", "bob123");
		bob.Send(351, new CommonString { value = "xito" });
		bob.Next<CommonInt>(68);
		bob.Send(500, Wire.Ints(10000, bobSeat, 1));
		bob.Next<GambPlayer>(500);
		Lobby("alice", "alice123");
		Until(() => Text("goLabelName") == "Alice");
		Do("call GamesScene.ButtonXitoClick");
		Until(() => Scene == "SceneTables" && !string.IsNullOrEmpty(Text("goTable1/LabelMoney")));
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Shown("Hãy chọn vị trí để ngồi xuống bàn chơi.") && Name("Avatar_" + bobSeat + "/PanelMain") == "Bob");
	}

	// alice sits at seat 0 with the least buy-in: a hand is dealt to both, each shows the first card.
	void Deal()
	{
		Open(2);
		Do("click Avatar_0/PanelSit", "call PanelBuyIn.ButtonOkClick");
		var bobCards = bob.Next<DealHoleCards>(504).cards;
		Until(() => Player.Find("PanelChooseCard(Clone)/card2") != null);
		Do("call PanelChooseCard.card1Click");
		bob.Send(518, new CommonInt { value = bobCards[0] });
		bob.Next<CommonVectorValue>(518);
		Until(() => Cards.Count == 4 && Text("PanelGameAction/Group0/Theo/Label") == "Bỏ tố");
	}

	[Fact]
	public void WatcherSitsWithABuyInAndStandsUp()
	{
		// A watcher's slots: bob's seat 4 turns to the bottom, seat 0 beside it; free seats offer a sit.
		Open(4);
		Assert.Empty(UnityHost.Errors);
		Assert.Equal(new Vector3(0, -210, 0), Player.Find("Avatar_4").GetComponent<TweenPosition>().to);
		Assert.Equal(new Vector3(-560, 20, 0), Player.Find("Avatar_0").GetComponent<TweenPosition>().to);
		Assert.Null(Player.Find("Avatar_4/PanelSit"));
		Player.Find("Avatar_4").GetComponent<AvatarPokerScript>().ClickSitDown();
		Do("wait 0");
		Assert.Null(Player.Find("PanelBuyIn(Clone)"));

		// Buy-in from 20 to 400 blinds; sitting down deals a hand, whose ante leaves 39.900.
		Do("click Avatar_0/PanelSit");
		Assert.Equal("2.000", Text("PanelBuyIn(Clone)/goLabelKoin"));
		Do("input PanelBuyIn(Clone)/goSlider 1");
		Assert.Equal("40.000", Text("PanelBuyIn(Clone)/goLabelKoin"));
		Do("call PanelBuyIn.ButtonOkClick");
		Assert.Equal(40000, bob.Next<GambPlayer>(500, g => g.username == "alice").pokerMoney);
		Until(() => Koin("goMyAVatar") == "39.900" && Player.Find("Avatar_0/PanelSit") == null);

		// Standing up folds the hand to bob and offers the free seats again.
		Do("call GameScriptFactory.ButtonStandUpClick");
		Assert.Equal("alice", bob.Next<CommonVectorValue>(501).lstStringValue[0]);
		Until(() => Player.Find("goMyAVatar") == null && Player.Find("Avatar_1/PanelSit") != null);
	}

	[Fact]
	public void DealtCardsAreChosenOnceAndShown()
	{
		Open(2);
		Do("click Avatar_0/PanelSit", "call PanelBuyIn.ButtonOkClick");
		Until(() => Player.Find("PanelChooseCard(Clone)/card2") != null);
		var deal = bob.Next<DealHoleCards>(504);
		Assert.Equal(new long[] { 0, 100, 1900, 2, 100, 9900, 200 }, deal.bigBlindPos);
		int card1 = Player.Find("PanelChooseCard(Clone)/card1").GetComponent<CardScript>().cardId;
		int card2 = Player.Find("PanelChooseCard(Clone)/card2").GetComponent<CardScript>().cardId;

		// The first pick is sent; a second is ignored.
		Do("call PanelChooseCard.card1Click", "call PanelChooseCard.card2Click");
		Assert.Equal("img_check", Player.Find("PanelChooseCard(Clone)/card1Check").GetComponent<UISprite>().spriteName);
		Assert.NotEqual("img_check", Player.Find("PanelChooseCard(Clone)/card2Check").GetComponent<UISprite>().spriteName);
		bob.Send(518, new CommonInt { value = deal.cards[1] });
		Assert.Equal(new long[] { deal.cards[0], 0, card1, 2, deal.cards[1] }, bob.Next<CommonVectorValue>(518).lstIntValue);

		// alice sees her hidden card marked and her shown one, bob's down and shown.
		Until(() => Player.Find("PanelChooseCard(Clone)") == null && Cards.Count == 4);
		Assert.Equal(new[] { card2, card1, -1, deal.cards[1] }, Cards.Select(c => c.cardId));
		Assert.Equal(new[] { true, false, false, false }, Cards.Select(c => c.isCatched));
	}

	[Fact]
	public void TurnsCheckRaiseCallAndFold()
	{
		Deal();
		// alice opens with a check; bob raises; alice raises back from the panel's least; bob calls: a card each.
		Do("click PanelGameAction/Group0/Theo");
		Assert.Equal(new long[] { 0 }, bob.Next<CommonVectorValue>(506).lstIntValue);
		Until(() => Name("goMyAVatar") == "Bỏ tố" && Player.Find("PanelGameAction/Group0") == null);
		bob.Next<CommonVectorValue>(511, m => m.lstIntValue[0] == 2);
		bob.Send(508, Wire.Ints(300));
		Until(() => Name("Avatar_2/PanelMain") == "Tố 300" && Text("PanelGameAction/Group0/Theo/Label") == "Theo" && Text("xitoPot/goLabel") == "500");
		Do("click PanelGameAction/Group0/Tố");
		Assert.Equal("400", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("call PanelKoinSlider.ButtonOkClick");
		Assert.Equal(new long[] { 0, 1500, 900, 400 }, bob.Next<CommonVectorValue>(508, m => m.lstIntValue[0] == 0).lstIntValue);
		bob.Send(507, null);
		Until(() => Name("Avatar_2/PanelMain") == "Theo 100");
		Until(() => Cards.Count == 6 && Text("PanelGameAction/Group0/Theo/Label") == "Bỏ tố");

		// Leaving while in the hand asks first.
		Do("call GameScriptFactory.ButtonBackClick");
		Assert.NotNull(Player.Find("PanelConfirmBox(Clone)"));
		Do("call ConfirmBoxScript.ButtonNoClick");

		// alice folds: bob wins the pot at once; now she leaves without a question.
		Do("click \"PanelGameAction/Group0/Úp bỏ\"");
		var result = bob.Next<GambResultResponse>(62).lstResult.ToDictionary(r => r.username);
		Assert.Equal((1500L, -500L), (result["alice"].balance, result["alice"].money));
		Assert.Equal((10500L, 500L), (result["bob"].balance, result["bob"].money));
		Until(() => Name("goMyAVatar") == "Úp bài" && Koin("Avatar_2/PanelMain") == "10.500" && Shown("Ván bài sẽ bắt đầu trong giây lát."));
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Scene == "SceneTables");
	}

	// A resume that lists a name no longer at the table steps over that name's block: bob's card
	// and alice's turn (a call) are read from their own places.
	[Fact]
	public void ResumeStepsOverAPlayerWhoLeft()
	{
		Deal();
		var game = Player.Find("UI Root").GetComponent<GameXito>();
		var resume = new CommonVectorValue { lstStringValue = { "zed", "bob" } };
		resume.lstIntValue.AddRange(new long[] { 20, 1, 200, 2, 100, 30, 31, 30, 1, 0, 5, 1, 0, 9, 0, 100, 1000, 1 });
		RallatorContext.GetInstance().mCurrentScence.QueueKEvent(new KEvent((int)ProtocolID.K_REQ_RELOAD_TABLE_RESPONSE, resume));
		Until(() => Text("PanelGameAction/Group0/Theo/Label") == "Theo");
		Assert.Equal(9, ((List<GameObject>)game.mDeck.htbListCard[2]).Last().GetComponent<CardScript>().cardId);
	}

	[Fact]
	public void HandIsNamedOnceFiveCardsAreKnown()
	{
		Deal();
		var game = Player.Find("UI Root").GetComponent<GameXito>();
		List<int> Hand(int seat) => ((List<GameObject>)game.mDeck.htbListCard[seat]).Select(c => c.GetComponent<CardScript>().cardId).ToList();
		// Checks all round: a card up each street; alice's own label names her five on the fifth.
		for (int street = 3; street <= 6; street++)
		{
			if (street <= 5) Assert.Null(Player.Find("xitoType"));
			Do("click PanelGameAction/Group0/Theo");
			bob.Next<CommonVectorValue>(511, m => m.lstIntValue[0] == 2);
			bob.Send(506, null);
			if (street <= 5) Until(() => Hand(2).Count == street && Text("PanelGameAction/Group0/Theo/Label") == "Bỏ tố");
		}
		string own = HandName(Hand(0));
		Assert.Equal(own, Text("xitoType/goLabel"));
		Assert.Contains(-1, Hand(2));

		// At the showdown bob's hidden card turns up, and his hand is named too.
		var result = bob.Next<GambResultResponse>(62).lstResult.ToDictionary(r => r.username);
		Until(() => Shown("Ván bài sẽ bắt đầu trong giây lát."));
		Assert.Equal(result["bob"].lstCardId.OrderBy(c => c), Hand(2).OrderBy(c => c));
		string bobs = HandName(Hand(2));
		Assert.Equal(bobs == "" ? "Bỏ tố" : bobs, Name("Avatar_2/PanelMain"));
		Assert.Equal(RallatorUtil.FormatCurrencyAndRoundUp(result["alice"].balance), Koin("goMyAVatar"));
	}
}
