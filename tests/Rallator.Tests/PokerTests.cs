using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The best five of a poker hand's cards (render ids rank * 4 + suit, A..K, ♠♣♥♦).
[Collection("RallatorContext")]
public class PokerDataTests
{
	static int C(string c) => "A23456789TJQK".IndexOf(c[0]) * 4 + "schd".IndexOf(c[1]);

	static void Best(string expected, string cards) =>
		Assert.Equal(expected.Split(' ').Select(C).OrderBy(c => c), PokerData.findMaxType(cards.Split(' ').Select(C).ToList()).OrderBy(c => c));

	[Fact]
	public void BestFiveOfSevenAcrossHoleAndCommonCards()
	{
		Best("As 2c 3d 4h 5s", "As 2c 3d 4h 5s Kc Kd");
		Best("2d 3h 4s 5c 6c", "As 6c 2d 3h 4s 5c Kd");
		Best("Ah Kd Qc Js Th", "Ah Kd 2c Qc Js Th 2d");
		Best("2h 9h Jh 4h Kh", "2h 9h Jh 4h Kh Ts Qd");
		Best("Ks Kd 5c 5h Ac", "Ks 2d Kd 5c 5h 3s Ac");
		Best("9h 9s 9d 7s 7c", "7s 7c 7d 9h 9s 9d 2c");
	}
}

// The poker table: alice in the player, bob on a wire connection at her table.
[Collection("RallatorContext")]
public class PokerTableTests : IDisposable
{
	GameServerStandIn.GameServer server;
	Wire bob;

	public void Dispose()
	{
		bob?.Dispose();
		End();
		server.Stop();
	}

	static string Koin(string avatar) => Text(avatar + "/PanelMain/BgrName/Label Koin");
	static string Name(string avatar) => Text(avatar + "/PanelMain/BgrName/Label Name");
	static List<int> Cards => Player.Find("PanelDeck").GetComponentsInChildren<CardScript>().Select(c => c.cardId).ToList();
	static string Pots => string.Join(" ", Player.Find("PanelDeck").GetComponentsInChildren<PotBlind>().Select(p => p.goLabelKoin.GetComponent<UILabel>().text));

	void BobSits(int seat)
	{
		bob.Send(500, Wire.Ints(10000, seat, 1));
		bob.Next<GambPlayer>(500, g => g.username == "bob");
	}

	// bob joins a new poker table (blind 100) and sits if a seat is given; alice opens it from the lobby.
	void Open(int bobSeat = -1, string seed = "seed 1")
	{
		Begin(server = Own("nexthand 600", seed));
		bob = new Wire(server.Port, "bob", "bob123");
		bob.Send(351, new CommonString { value = "poker" });
		bob.Next<CommonInt>(68);
		if (bobSeat >= 0) BobSits(bobSeat);
		Lobby("alice", "alice123");
		Until(() => Text("goLabelName") == "Alice");
		Do("call GamesScene.ButtonGameClick PanelAllGame/ScrollGames/ButtonPoker");
		Until(() => Scene == "SceneTables" && !string.IsNullOrEmpty(Text("goTable1/LabelMoney")));
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Shown("Hãy chọn vị trí để ngồi xuống bàn chơi."));
	}

	// alice sits at seat 0 with the least buy-in, then bob at seat 1: alice deals, bob posts the
	// small blind, alice the big one; bob acts first.
	void Deal(string seed = "seed 1")
	{
		Open(-1, seed);
		Do("click Avatar_0/PanelSit", "call PanelBuyIn.ButtonOkClick");
		Until(() => Koin("Avatar_0") == "2.000");
		BobSits(1);
		bob.Next<CommonVectorValue>(511, m => m.lstIntValue[0] == 1);
		Until(() => Cards.Count == 4 && Player.Find("PanelGameAction/Group1") != null);
	}

	static string Sprite(string button) => Player.Find("PanelGameAction/Group1/" + button).GetComponent<UISprite>().spriteName;

	[Fact]
	public void LobbyButtonOpensNineSeatsAndABuyInSitsDown()
	{
		Open(3);
		Assert.Equal("Bàn:Bàn 1 \n Cược: 100/200", Text("LabelTableInfo"));
		Assert.Equal(8, Enumerable.Range(0, 9).Count(i => Player.Find("Avatar_" + i + "/PanelSit") != null));
		Assert.Equal("Bob", Name("Avatar_3"));
		// A watcher's slots run one past the seats: bob's seat 3 stands at slot 4.
		Assert.Equal(new Vector3(-200, 260, 0), Player.Find("Avatar_3").GetComponent<TweenPosition>().to);
		Assert.Null(Player.Find("goBtnStandUp"));

		// alice sits: her seat turns to the bottom, her stack shows (less her big blind), and she can stand up.
		Do("click Avatar_0/PanelSit", "call PanelBuyIn.ButtonOkClick");
		Until(() => Koin("Avatar_0") == "1.800" && Player.Find("Avatar_1/PanelSit") == null);
		Assert.Equal(new Vector3(0, -210, 0), Player.Find("Avatar_0").GetComponent<TweenPosition>().to);
		Assert.NotNull(Player.Find("goBtnStandUp"));

		// Standing up gives the seat back: her own is offered again.
		Do("call GameScriptFactory.ButtonStandUpClick");
		Until(() => Player.Find("Avatar_0/PanelSit") != null && Player.Find("goBtnStandUp") == null);
		Assert.Equal("alice", bob.Next<CommonVectorValue>(501).lstStringValue[0]);
	}

	[Fact]
	public void DealPostsBlindsAndShowsOwnCardsThenAFoldEndsIt()
	{
		Deal();
		Assert.Equal("200 100", Pots);
		Assert.Equal(new[] { true, true, false, false }, Cards.Select(c => c >= 0));
		Assert.True(Player.Find("Avatar_1/goTime").activeSelf);
		Assert.Equal("9.900", Koin("Avatar_1"));

		// bob calls; alice folds: bob takes the blinds at once, no showdown.
		bob.Send(507, null);
		Until(() => Player.Find("PanelGameAction/Group0/Theo") != null);
		Do("click \"PanelGameAction/Group0/Úp bỏ\"");
		var end = bob.Next<ListSmallPotProto>(513);
		Assert.Equal((400L, 1), (end.aPots.Single().winnerMoney, end.aPots.Single().aWinnerPosition.Single()));
		Assert.Empty(end.aShowDown);
		Until(() => Name("Avatar_0") == "Úp bài" && Koin("Avatar_1") == "10.200" && Koin("Avatar_0") == "1.800");
	}

	[Fact]
	public void RaiseTakesTwoClicksTogglesClearEachOtherAndShortRaiseGoesAllIn()
	{
		Deal();
		bob.Send(507, null);
		// One Tố opens the panel at the least raise and sends nothing; the second sends it.
		Until(() => Player.Find("PanelGameAction/Group0/Tố") != null);
		Do("click PanelGameAction/Group0/Tố");
		Assert.Equal("200", Text("PanelRaise(Clone)/goLabelKoin"));
		Assert.Empty(bob.All<CommonVectorValue>(508));
		Do("click PanelGameAction/Group0/Tố");
		Assert.Equal(new long[] { 0, 1600, 600, 200 }, bob.Next<CommonVectorValue>(508).lstIntValue);
		bob.Send(507, null);
		Until(() => Cards.Count == 7 && Player.Find("PanelGameAction/Group1") != null);

		// On bob's turn the pre-select toggles clear each other; call-any then calls bob's bet.
		Do("click PanelGameAction/Group1/Action4");
		Assert.Equal("btn_checked", Sprite("Action4"));
		Do("click \"PanelGameAction/Group1/Theo mọi cược\"");
		Assert.Equal(("btn_uncheck", "btn_checked"), (Sprite("Action4"), Sprite("Theo mọi cược")));
		bob.Send(508, Wire.Ints(400));
		Until(() => Cards.Count == 8);
		Assert.Equal(new long[] { 0, 1200, 1600, 400 }, bob.Next<CommonVectorValue>(507, m => m.lstIntValue[0] == 0).lstIntValue);

		// bob bets more than alice has: Tố puts her all in at once; the river comes, then the showdown.
		bob.Send(508, Wire.Ints(5000));
		Until(() => Player.Find("PanelGameAction/Group0/Tố") != null);
		Do("click PanelGameAction/Group0/Tố");
		Assert.Null(Player.Find("PanelRaise(Clone)"));
		Assert.Equal(new long[] { 0, 0, 7800, 1200 }, bob.Next<CommonVectorValue>(508, m => m.lstIntValue[0] == 0 && m.lstIntValue[1] == 0).lstIntValue);
		// Seed 1: bob's pair of sixes takes both pots; alice, out of chips, buys in again.
		Assert.Equal(2, bob.Next<ListSmallPotProto>(513).aPots.Count);
		Until(() => Cards.Count == 9 && Shown("Alice tự động mua vào 2000 Za") && Koin("Avatar_0") == "2.000");
	}

	[Fact]
	public void ShowdownNamesHandsAndPaysThePot()
	{
		// Seed 13: alice 5♥ 6♣, bob 5♣ 3♣; the board 2♠ 4♥ 7♥ 8♠ 4♦: her straight beats his pair of fours,
		// which, below jacks, is not named: his check stays shown.
		Deal("seed 13");
		bob.Send(507, null);
		for (int street = 0; street < 4; street++)
		{
			Until(() => Player.Find("PanelGameAction/Group0/Theo") != null);
			Do("click PanelGameAction/Group0/Theo");
			if (street < 3)
			{
				bob.Next<CommonVectorValue>(511, m => m.lstIntValue[0] == 1 && m.lstIntValue[1] == 0);
				bob.Send(506, null);
			}
		}
		var end = bob.Next<ListSmallPotProto>(513);
		Until(() => Shown("Ván bài sẽ bắt đầu trong giây lát."));
		Assert.DoesNotContain(-1, Cards);
		Assert.Equal(("Sảnh", "Bỏ tố"), (Name("Avatar_0"), Name("Avatar_1")));
		Assert.Equal((400L, 0), (end.aPots.Single().winnerMoney, end.aPots.Single().aWinnerPosition.Single()));
		Assert.Equal(("2.200", "9.800"), (Koin("Avatar_0"), Koin("Avatar_1")));
		Until(() => Player.Find("PanelDeck/XiToPot(Clone)") == null);
	}
}
