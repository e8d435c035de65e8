/*
 * Exercises the Tien Len and Sam rules at three levels: the beat checker called directly with
 * cards written as short strings, alice's table in the player with bob driven over a raw wire
 * connection, and two wire connections alone against the game server. Every checker call reads the
 * static isSam switch, so the checker tests reset it before each test. All three classes join the
 * RallatorContext collection, which xUnit never runs side by side, so tests sharing the player and
 * servers take turns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// What beats the play on the table (render ids; the tapped card is the last argument).
[Collection("RallatorContext")]
public class TienlenCheckerTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this clears the static Sam flag that the Sam
	/// test sets, before every checker test.
	/// </summary>
	public TienlenCheckerTests() => TienlenChecker.isSam = false;

	// A card by rank then suit, "3s", "Th", "2d": render id rank * 4 + suit (A..K, ♠♣♥♦).
	static int C(string c) => "A23456789TJQK".IndexOf(c[0]) * 4 + "schd".IndexOf(c[1]);

	/// <summary>
	/// An empty table string becomes an empty list. The result keeps hand order, not checker order,
	/// so "8s 8c" reads as the hand lists it. With the encoding above, "9c" is 8 * 4 + 1 = 33 and
	/// "Kd" is 12 * 4 + 3 = 51.
	/// </summary>
	static string Beat(string hand, string table, string tap)
	{
		var r = TienlenChecker.getCardIdCanBeatListCard(hand.Split(' ').Select(C).ToList(), table == "" ? new List<int>() : table.Split(' ').Select(C).ToList(), C(tap));
		return string.Join(" ", hand.Split(' ').Where(c => r.Contains(C(c))));
	}

	[Fact]
	public void SameKindAndSizeBeatsWithHigherTop()
	{
		Assert.Equal("9c", Beat("4s 9c Kd", "9s", "9c"));
		// 9c (id 33) is below 9h (id 34), so it cannot beat it.
		Assert.Equal("", Beat("4s 9c Kd", "9h", "9c"));
		// 9h (34) beats 9d (35) although its render id is lower, so the checker's suit order is
		// not render order.
		Assert.Equal("9h", Beat("9h", "9d", "9h"));
		// A tapped card that beats nothing gives nothing, even though 9c in the same hand would
		// beat the 9♠.
		Assert.Equal("", Beat("4s 9c Kd", "9s", "4s"));
		// Of four 8s, only a pair holding the tapped 8c is picked to answer a pair.
		Assert.Equal("8s 8c", Beat("8s 8c 8d 8h", "6s 6h", "8c"));
		Assert.Equal("5d 5h", Beat("5d 5h 7c", "5s 5c", "5d"));
		// A pair does not answer a single.
		Assert.Equal("", Beat("5d 5h", "9s", "5d"));
		Assert.Equal("6s 6c 6d", Beat("6s 6c 6d 9h", "4s 4c 4d", "6s"));
		// The tapped card may sit inside the straight, and 7s is left out because the answer must
		// match the table's three cards.
		Assert.Equal("4h 5c 6d", Beat("4h 5c 6d 7s", "3s 4s 5s", "5c"));
		// A shorter straight cannot answer a longer one.
		Assert.Equal("", Beat("7s 8s 9s", "3s 4s 5s 6s", "8s"));
		Assert.Equal("6s 6c 7s 7c 8s 8c", Beat("6s 6c 7s 7c 8s 8c", "3s 3c 4s 4c 5s 5c", "7s"));
		// Kd and 2s make no pair, so nothing answers the pair of 4s.
		Assert.Equal("", Beat("Kd 2s", "4s 4c", "Kd"));
	}

	[Fact]
	public void StraightsHoldNoTwo()
	{
		// Q-K-A counts as a straight, but the 2c is never added to it.
		Assert.Equal("Qc Kc Ac", Beat("Qc Kc Ac 2c", "9s Ts Js", "Kc"));
		Assert.Equal("", Beat("Qc Kc Ac 2c", "9s Ts Js", "2c"));
		// A-2-3 is no straight either, so a tap on the 2 finds nothing.
		Assert.Equal("", Beat("Ac 2c 3c 5d", "3s 4s 5s", "2c"));
	}

	[Fact]
	public void ChopsBeatTwosAndEachOther()
	{
		const string pairs3 = "3s 3c 4s 4c 5s 5c", pairs4 = "3s 3c 4s 4c 5s 5c 6s 6c", four = "7s 7c 7h 7d";
		// Three consecutive pairs chop a single 2 but not a King, nor a pair of 2s, which takes
		// four of a kind or four pairs.
		Assert.Equal(pairs3, Beat(pairs3 + " 9d", "2s", "4s"));
		Assert.Equal("", Beat(pairs3 + " 9d", "Ks", "4s"));
		Assert.Equal("", Beat(pairs3, "2s 2c", "4s"));
		Assert.Equal(four, Beat(four + " 9d", "2s 2c", "7h"));
		Assert.Equal(pairs4, Beat(pairs4, "2s 2c", "6c"));
		// With both a three-pair run and four 7s in hand, tapping 3s picks only the run it belongs
		// to.
		Assert.Equal(pairs3, Beat(pairs3 + " " + four, "2h", "3s"));
		// Four of a kind beats three consecutive pairs, and four pairs beat four of a kind, but
		// three pairs do not.
		Assert.Equal(four, Beat(four, "3s 3c 4s 4c 5s 5c", "7s"));
		Assert.Equal(pairs4, Beat(pairs4, "Js Jc Jh Jd", "3s"));
		Assert.Equal("", Beat(pairs3, "Js Jc Jh Jd", "3s"));
	}

	[Fact]
	public void SamSuitsNeverDecideAndOnlyFourChopsATwo()
	{
		TienlenChecker.isSam = true;
		// In Sam the 9h no longer beats 9s because only rank counts, so Tc does.
		Assert.Equal("", Beat("9h Tc", "9s", "9h"));
		Assert.Equal("Tc", Beat("9h Tc", "9s", "Tc"));
		// In Sam only four of a kind chops a 2, and only a single 2.
		Assert.Equal("", Beat("3s 3c 4s 4c 5s 5c", "2s", "4s"));
		Assert.Equal("7s 7c 7h 7d", Beat("7s 7c 7h 7d", "2s", "7s"));
		Assert.Equal("", Beat("7s 7c 7h 7d", "2s 2c", "7s"));
	}

	[Fact]
	public void NothingToBeatGivesEmpty()
	{
		Assert.Equal("", Beat("4s 9c Kd", "", "9c"));
		// A tapped card that is not in the hand selects nothing.
		Assert.Equal("", Beat("4s 9c", "5s", "Kd"));
	}
}

// The Tien Len and Sam tables: alice in the player, bob on a wire connection at her table.
[Collection("RallatorContext")]
public class TienlenTableTests : IDisposable
{
	/// <summary>
	/// Set by Sit through Own and stopped in Dispose after End.
	/// </summary>
	GameServerStandIn.GameServer server;

	public void Dispose()
	{
		End();
		server.Stop();
	}

	static int Cards(string panel) => Player.Find(panel).GetComponentsInChildren<CardScript>().Length;

	/// <summary>
	/// Searches every UI root for a sprite with that name, which is how the status badges are
	/// detected.
	/// </summary>
	static bool Sprite(string name) => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<UISprite>()).Any(s => s.spriteName == name);

	static string Koin(string avatar) => Text(avatar + "/BgrName/Label Koin");

	// alice sits at table 1 of the game, alone and host.
	void Sit(string button, params string[] data)
	{
		// Own gets setup lines such as "seed 61", and the server it returns is kept for Bob and
		// Dispose.
		Begin(server = Own(data));
		Lobby("alice", "alice123");
		Until(() => Text("goLabelName") == "Alice");
		Do("call GamesScene." + button);
		Until(() => Scene == "SceneTables" && !string.IsNullOrEmpty(Text("goTable1/LabelMoney")));
		Do("call TablesScene.ButtonTable1Click");
		// Her name at Avatar6h and the start button show that she is seated and hosting.
		Until(() => Text("Avatar6h/BgrName/Label Name") == "Alice" && Player.Find("PanelGameAction/Group0/Bắt đầu") != null);
	}

	// bob joins alice's table and is ready: both see each other.
	Wire Bob(string code)
	{
		// Logs in on a new connection and joins with the game code on service 351, waiting for
		// reply 68. It then sends 53 with an empty body and waits for its reply before watching
		// alice's screen.
		var bob = new Wire(server.Port, "bob", "bob123");
		bob.Send(351, new CommonString { value = code });
		bob.Next<CommonInt>(68);
		bob.Send(53, null);
		bob.Next<CommonVectorValue>(53);
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Sẵn sàng");
		return bob;
	}

	[Fact]
	public void TienlenHandIsDealtPlayedChoppedPassedAndSettled()
	{
		// Seed 61 deals alice 4♦ 4♥ 5♦ 5♥ 6♣ 6♥ 10♣ K♦ K♥ A♠ A♦ 2♠ 2♥ and bob the lowest card, 3♦ (id 2).
		Sit("ButtonTLMNClick", "seed 61");
		// Starting alone is refused with a message. The hand starts only after bob is at the
		// table.
		Do("click \"PanelGameAction/Group0/Bắt đầu\"");
		Until(() => Shown("Cần ít nhất 2 người chơi để bắt đầu"));
		using var bob = Bob("tienlenmn");
		Do("click \"PanelGameAction/Group0/Bắt đầu\"");
		var deal = bob.Next<CommonVectorValue>(54);
		// The seed fixes bob's 13 server card ids. The first, 2, is his lowest card.
		Assert.Equal(new long[] { 2, 16, 18, 22, 23, 26, 27, 28, 35, 40, 47, 49, 50 }, deal.lstIntValue);
		Assert.Equal("bob", deal.lstStringValue[0]);
		Until(() => Cards("PanelCard6h") == 13 && Text("CardLeft3h/Label") == "13");

		// bob leads, so passing with 72 is refused. Playing id 48, which is not in his hand, is
		// refused too. Both errors arrive on service 64000.
		bob.Send(72, null);
		Assert.Equal("Bạn đang đi đầu, không thể bỏ lượt", bob.Next<CommonString>(64000).value);
		bob.Send(57, Wire.Ints(48));
		Assert.Equal("Bạn không có những quân bài này", bob.Next<CommonString>(64000).value);

		// Tapped before her turn, 2♥ is only raised; on her turn a tap on 2♠ selects what beats 3♦ with it.
		Do("click \"PanelCard6h/Card(Clone)#13\"");
		bob.Send(57, Wire.Ints(2));
		// One card on the table and alice's pass button show that her turn has come.
		Until(() => Cards("PanelDeck") == 1 && Player.Find("PanelGameAction/Group5/Bỏ lượt") != null);
		bob.Send(57, Wire.Ints(16));
		Assert.Equal("Chưa đến lượt của bạn", bob.Next<CommonString>(64000).value);
		Do("click \"PanelCard6h/Card(Clone)#12\"");
		// Exactly one card, id 4, is selected after the tap.
		Assert.Equal(new[] { 4 }, Player.Find("PanelCard6h").GetComponentsInChildren<CardScript>().Where(c => c.selected).Select(c => c.cardId));
		Do("click \"PanelGameAction/Group5/Đánh bài\"");
		// bob learns alice's play from a 57 broadcast whose first name is alice.
		Assert.Equal(new[] { "alice", "bob", "", "0", "12" }, bob.Next<CommonVectorValue>(57, m => m.lstStringValue[0] == "alice").lstStringValue);

		// Three consecutive pairs chop the 2: alice pays bob the blind.
		bob.Send(57, Wire.Ints(16, 18, 22, 23, 26, 27));
		// The filter picks bob's six-card play. Past its first three strings come the chop's
		// amounts and balances.
		Assert.Equal(new[] { "1", "6", "100", "200100", "alice", "499900", "100" }, bob.Next<CommonVectorValue>(57, m => m.lstStringValue[0] == "bob" && m.lstIntValue.Count == 6).lstStringValue.Skip(3));
		// Koin labels group thousands with dots, so 499900 reads 499.900.
		Until(() => Sprite("stt_tl_chat_3_doithong") && Koin("Avatar6h") == "499.900" && Koin("Avatar3h") == "200.100");

		Do("click \"PanelGameAction/Group5/Bỏ lượt\"");
		// The pass broadcast names alice and bob and carries the single int 1. The deck then
		// empties.
		var pass = bob.Next<CommonVectorValue>(72);
		Assert.Equal(new[] { "alice", "bob" }, pass.lstStringValue);
		Assert.Equal(new long[] { 1 }, pass.lstIntValue);
		Until(() => Cards("PanelDeck") == 0);

		// bob is out of cards: alice pays the blind; the table resets.
		bob.Send(57, Wire.Ints(28, 35, 40, 47, 49, 50));
		var result = bob.Next<GambResultResponse>(62).lstResult;
		Assert.Equal((200200L, 100L, 0), (result[1].balance, result[1].money, result[1].lstCardId.Count));
		// alice still holds 12 cards because she played one of her 13. She pays another 100, going
		// from 499900 to 499800.
		Assert.Equal((499800L, -100L, 12), (result[0].balance, result[0].money, result[0].lstCardId.Count));
		Until(() => Koin("Avatar6h") == "499.800" && Sprite("stt_no1"));
		// The start button returning and her empty hand show that the table has reset.
		Until(() => Player.Find("PanelGameAction/Group0/Bắt đầu") != null && Cards("PanelCard6h") == 0);
	}

	[Fact]
	public void SamDeclarerLeadsAndWinsWithBadge()
	{
		Sit("ButtonXamClick");
		using var bob = Bob("sam");
		Do("click \"PanelGameAction/Group0/Bắt đầu\"");
		// Sam deals ten cards and offers a declare button at the start.
		Until(() => Cards("PanelCard6h") == 10 && Player.Find("PanelGameAction/Group1000/Báo sâm") != null);
		// No card-count label is shown for bob in Sam.
		Assert.Null(Player.Find("CardLeft3h"));
		Do("click \"PanelGameAction/Group1000/Báo sâm\"", "call ConfirmBoxScript.ButtonYesClick");
		// bob receives alice's declaration on service 85 and answers 1.
		Assert.Equal(new[] { "alice", "" }, bob.Next<CommonVectorValue>(85).lstStringValue);
		bob.Send(85, new CommonInt { value = 1 });
		Until(() => Player.Find("PanelGameAction/Group6/Đánh bài") != null);
		// Tapping all ten cards and playing them at once ends the hand.
		for (int i = 1; i <= 10; i++) Do($"click \"PanelCard6h/Card(Clone)#{i}\"");
		Do("click \"PanelGameAction/Group6/Đánh bài\"");
		Assert.Equal(4, bob.Next<GambResultResponse>(62).lstResult[0].position);
		Until(() => Sprite("stt_bao_xam_thanh_cong") && Koin("Avatar6h") == "500.100");
	}
}

// The server's early ends of a hand, two wire connections at a Sam table.
[Collection("RallatorContext")]
public class TienlenServerTests
{
	[Fact]
	public void BeatenSamDeclarerAndLeaverLoseTheHand()
	{
		// Only wire connections play here, so the server is stopped in finally rather than in a
		// Dispose.
		var server = Own();
		try
		{
			using var alice = new Wire(server.Port, "alice", "alice123");
			using var bob = new Wire(server.Port, "bob", "bob123");
			alice.Send(351, new CommonString { value = "sam" });
			alice.Next<CommonInt>(68);
			bob.Send(351, new CommonString { value = "sam" });
			bob.Next<CommonInt>(68);
			// alice sees bob's 53 as a 53 whose first int is 1, then starts the hand with 54.
			void Deal()
			{
				bob.Send(53, null);
				alice.Next<CommonVectorValue>(53, m => m.lstIntValue[0] == 1);
				alice.Send(54, null);
			}

			// bob declares Sam and leads; alice's play beats him: he pays her the blind.
			Deal();
			var bobCards = bob.Next<CommonVectorValue>(54).lstIntValue;
			var aliceCards = alice.Next<CommonVectorValue>(54).lstIntValue;
			// bob sends 2 on service 85 and alice answers 1. bob's view then names alice first.
			bob.Send(85, new CommonInt { value = 2 });
			alice.Next<CommonVectorValue>(85);
			alice.Send(85, new CommonInt { value = 1 });
			Assert.Equal(new[] { "alice", "bob" }, bob.Next<CommonVectorValue>(85, m => m.lstStringValue[0] == "alice").lstStringValue);
			bob.Send(57, Wire.Ints(bobCards[0]));
			alice.Next<CommonVectorValue>(57);
			// alice answers with the tenth card of her deal, and the hand ends with bob at
			// position 5.
			alice.Send(57, Wire.Ints(aliceCards[9]));
			var result = alice.Next<GambResultResponse>(62).lstResult.ToDictionary(r => r.username);
			Assert.Equal((5L, -100L, 199900L), (result["bob"].position, result["bob"].money, result["bob"].balance));
			Assert.Equal((100L, 500100L), (result["alice"].money, result["alice"].balance));

			// A leaver loses the running hand: the other is told and wins the blind.
			Deal();
			bob.Next<CommonVectorValue>(54);
			// bob leaves with 52 while the second hand runs. alice's single result adds another
			// 100, taking her from 500100 to 500200.
			bob.Send(52, null);
			Assert.Equal("bob", alice.Next<CommonVectorValue>(52).lstStringValue[0]);
			var won = alice.Next<GambResultResponse>(62).lstResult.Single();
			Assert.Equal(("alice", 100L, 500200L), (won.username, won.money, won.balance));
		}
		finally { server.Stop(); }
	}
}
