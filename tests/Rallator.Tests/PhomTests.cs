using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Phom table's jobs, alice in the player (in-process) and bob on a wire connection, each deal
// seeded (seed 14: alice hosts K♦ K♥ A♠ 5♥ K♣ 7♠ Q♥ Q♣ J♥ 8♦, bob 2♥ J♠ 4♠ 6♣ Q♠ 9♣ 8♥ 8♣ 6♥, then
// the pile 7♦ 9♦ 3♦ 8♠ 3♣ 2♦ K♠; seed 8: bob hosts 4♦ Q♥ 9♦ Q♠ 4♠ 8♥ A♣ J♦ 3♥ 9♣, the other
// 3♣ 5♠ A♦ K♣ K♦ K♥ 6♥ A♥ 5♦, then 9♥ 2♦ 7♠ 2♥ T♦ 9♠ 8♣); then the hand's rules.
[Collection("RallatorContext")]
public class PhomTests : IDisposable
{
	GameServer server;
	/// <summary>
	/// dave is set only by the mid-hand join test, which is why Dispose null-checks him.
	/// </summary>
	Wire bob, dave;

	public void Dispose()
	{
		bob?.Dispose();
		dave?.Dispose();
		// Both wires are closed and the player ended before the server stops.
		Screen.End();
		server?.Stop();
	}

	// A card by name, "Ks": rank A23456789TJQK, suit s c h d (id rank * 4 + suit).
	static int C(string name) => "A23456789TJQK".IndexOf(name[0]) * 4 + "schd".IndexOf(name[1]);
	/// <summary>
	/// Cs splits on single spaces, so names need exactly one space between them; Cs("Ks Ad") gives
	/// {48, 3} (K is rank index 12 and s suit 0; A is 0 and d is 3).
	/// </summary>
	static int[] Cs(string names) => names.Split(' ').Select(C).ToArray();

	/// <summary>
	/// Hand is looked up on every access, so it finds the panel of the current scene, for example
	/// after a relogin.
	/// </summary>
	static CardDragDropScript Hand => Player.Find("PanelCard6h").GetComponent<CardDragDropScript>();
	static bool Button(string label) => Player.Find(label) != null;

	// Sprites of the cards on the table (piles, caught cards, melds).
	static List<string> Table() => Player.Find("PanelDeck").GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToList();
	/// <summary>
	/// Sprite("Qs") gives "card_q_s" and Sprite("9c") gives "card_9_c"; Table() is compared against
	/// names in this form.
	/// </summary>
	static string Sprite(string name) => "card_" + char.ToLower(name[0]) + "_" + name[1];

	Wire Join(string user, string password)
	{
		var w = new Wire(server.Port, user, password);
		// Service 351 names the game; the CommonInt on 68 must arrive before the wire is used for
		// table messages.
		w.Send(351, new CommonString { value = "phom" });
		w.Next<CommonInt>(68);
		return w;
	}

	void AliceAtTable()
	{
		// Each Until gates the next step: name shown, then the tables scene with its money label,
		// then the opened table's info.
		Begin(server);
		Lobby("alice", "alice123");
		Until(() => Text("goLabelName") == "Alice");
		Do("call GamesScene.ButtonPhomClick");
		Until(() => Scene == "SceneTables" && Text("goTable6/LabelMoney") == "50K");
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "Phỏm/ Cược:100");
	}

	// alice hosts a table of the seeded server; bob sits and is ready.
	void AliceHosts(int seed)
	{
		server = Own("seed " + seed);
		// alice reaches the table first, so she hosts; bob's 53 makes his avatar show "Sẵn sàng",
		// and his own 53 echo is consumed so that later Next calls see fresh messages.
		AliceAtTable();
		bob = Join("bob", "bob123");
		bob.Send(53, null);
		bob.Next<CommonVectorValue>(53);
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Sẵn sàng");
	}

	// bob hosts a table of the seeded server and alice sits; with start, she is ready and bob deals.
	void BobHosts(int seed, bool start = true)
	{
		server = Own("seed " + seed);
		// bob joins first and hosts; with start, alice's ready click reaches bob as 53, his 54
		// starts the hand, and the non-host gets nine cards.
		bob = Join("bob", "bob123");
		AliceAtTable();
		if (!start) return;
		Do("click \"Sẵn sàng\"");
		bob.Next<CommonVectorValue>(53);
		bob.Send(54, null);
		Until(() => Hand.GetListCard().Count == 9);
	}

	void Deal()
	{
		Do("click \"Bắt đầu\"");
		Until(() => Hand.GetListCard().Count == 10);
	}

	// Raises (or lowers) the card in the own hand, as a tap on it does.
	void Tap(int cardId)
	{
		// Only active cards are counted, and the clone path numbers them from 1, hence the + 1 on
		// the index.
		var cards = Player.Find("PanelCard6h").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
		int n = cards.FindIndex(t => t.GetComponent<CardScript>().cardId == cardId) + 1;
		Do($"click \"PanelCard6h/Card(Clone)#{n}\"");
	}

	void AliceDrop(string card)
	{
		Until(() => Button("Đánh bài"));
		Tap(C(card));
		Do("click \"Đánh bài\"");
		// Waiting for bob's 57 echo naming alice keeps the next wire move from racing her drop.
		bob.Next<CommonVectorValue>(57, v => v.lstStringValue[0] == "alice");
	}

	void AliceDraw()
	{
		Until(() => Button("Bốc bài"));
		// The count is read before the click, so the wait is for exactly one new card.
		int count = Hand.GetListCard().Count;
		Do("click \"Bốc bài\"");
		Until(() => Hand.GetListCard().Count == count + 1);
	}

	static CommonVectorValue Move(Wire w, int service, string user, object msg = null)
	{
		w.Send(service, msg);
		// The filter on lstStringValue[0] skips echoes of the same service for other players'
		// moves.
		return w.Next<CommonVectorValue>(service, v => v.lstStringValue[0] == user);
	}

	static CommonVectorValue Draw(Wire w, string user) => Move(w, 55, user);

	// A wire player's turn: draw, then drop the card.
	static void Turn(Wire w, string user, string card)
	{
		Draw(w, user);
		Drop(w, user, card);
	}

	void AliceTurn(string card)
	{
		AliceDraw();
		AliceDrop(card);
	}

	static void Lay(Wire w, string user, params string[] melds)
	{
		// With no melds, an empty list is sent; PlayToLayDown uses this for bob laying nothing.
		w.Send(58, Melds(melds));
		w.Next<PhomListBo>(58, b => b.userHa == user);
	}

	static void Drop(Wire w, string user, string card) => Move(w, 57, user, new CommonInt { value = C(card) });

	static PhomListBo Melds(params string[] melds)
	{
		var r = new PhomListBo();
		// Each meld's ids are widened to long and packed by Wire.Ints, one list per meld, in the
		// given order.
		r.listPhom.AddRange(melds.Select(m => Wire.Ints(Cs(m).Select(c => (long)c).ToArray())));
		return r;
	}

	// Runs frames with the given seconds passing (timed steps).
	static void Pass(double seconds)
	{
		// The loop runs in half-second frames and rounds up: Pass(2) runs 4 frames, and Pass(1.2)
		// runs 3 (t = 0, 0.5, 1.0).
		for (double t = 0; t < seconds; t += 0.5) Player.Frame(0.5f);
	}

	[Fact]
	public void TableShowsBlindAvatarsAndReadyThenStartForNewHost()
	{
		BobHosts(14, false);
		Assert.Equal("Alice", Text("Avatar6h/BgrName/Label Name"));
		Assert.Equal("Bob", Text("Avatar9h/BgrName/Label Name"));
		Assert.True(Button("Sẵn sàng"));
		// After bob's 52, alice is told she now hosts and gets the start button, and bob's avatar
		// goes inactive.
		bob.Send(52, null);
		Until(() => Shown("Bạn đã thành chủ bàn") && Button("Bắt đầu"));
		Assert.False(Player.Find("Avatar9h")?.activeSelf ?? false);
	}

	[Fact]
	public void StartDealsTenToHostWhoDropsFirstAndNineToOthers()
	{
		AliceHosts(14);
		Deal();
		// bob's 54 carries his nine cards and names alice as the first to act.
		var start = bob.Next<CommonVectorValue>(54);
		Assert.Equal(9, start.lstIntValue.Count);
		Assert.Equal("alice", start.lstStringValue[0]);
		// Both sides are sorted because the hand's order is not part of the check.
		Assert.Equal(Cs("Kd Kh As 5h Kc 7s Qh Qc Jh 8d").OrderBy(c => c), Hand.GetListCard().OrderBy(c => c));
		Until(() => Button("Đánh bài") && Button("Xếp bài") && !Button("Ù"));
	}

	[Fact]
	public void XepBaiPutsTheFewestPointMeldsFirst()
	{
		AliceHosts(14);
		Deal();
		Until(() => Button("Xếp bài"));
		Do("click \"Xếp bài\"");
		// K♦ K♥ K♣ leave fewer points than J♥ Q♥ K♥; the rest by id.
		var hand = Hand.GetListCard();
		Assert.Equal(Cs("Kh Kd Kc").OrderBy(c => c), hand.Take(3).OrderBy(c => c));
		// The other seven must follow ascending ids: As 0, 5h 18, 7s 24, 8d 31, Jh 42, Qc 45, Qh
		// 46.
		Assert.Equal(Cs("As 5h 7s 8d Jh Qc Qh"), hand.Skip(3));
	}

	[Fact]
	public void DropNeedsOneRaisedCardGoesToPileAndNextDrawsOrTakes()
	{
		AliceHosts(14);
		Deal();
		Until(() => Button("Đánh bài"));
		// A drop click with no raised card only shows the toast; the Single check below shows that
		// no 57 was seen for it.
		Do("click \"Đánh bài\"");
		Until(() => Shown("Hãy nhấc một quân bài lên để đánh"));
		AliceDrop("As");
		Assert.Equal(new[] { (long)C("As") }, bob.All<CommonVectorValue>(57).Single().lstIntValue);
		Until(() => Table().Contains("card_a_s") && Hand.GetListCard().Count == 9);
		Turn(bob, "bob", "2h");
		// After bob's drop of 2♥, alice can either draw or take it.
		Until(() => Button("Bốc bài") && Button("Ăn quân") && Table().Contains("card_2_h"));
	}

	[Fact]
	public void DrawAddsTheNextCardOfThePile()
	{
		AliceHosts(14);
		Deal();
		AliceDrop("As");
		Turn(bob, "bob", "2h");
		AliceDraw();
		// The pile starts 7♦ 9♦; bob's Turn drew 7♦, so alice's draw gets 9♦.
		Assert.Contains(C("9d"), Hand.GetListCard());
		Until(() => Button("Đánh bài"));
	}

	[Fact]
	public void TakeMeldsTheDropMarksItAndMovesMoney()
	{
		AliceHosts(14);
		Deal();
		AliceDrop("As");
		Turn(bob, "bob", "2h");
		// 2♥ makes no meld with alice's hand, so the take is refused.
		Do("call GamePhom.CatchCard");
		Until(() => Shown("Không thể ăn quân này"));
		AliceTurn("5h");
		Turn(bob, "bob", "Qs");
		Until(() => Button("Ăn quân"));
		Do("click \"Ăn quân\"");
		var take = bob.Next<CommonVectorValue>(56);
		// bob's draw was 3♦ and his drop Q♠, which alice's Q♥ Q♣ can take; 500100 and 199900 match
		// the balances the avatars show next.
		Assert.Equal(new long[] { C("Qs"), 100, 500100, 199900, -1, 100, 0, 0 }, take.lstIntValue);
		Until(() => Hand.GetCardScript(C("Qs"))?.isCatched == true && Text("Avatar6h/BgrName/Label Koin") == "500.100");
		Assert.Equal("199.900", Text("Avatar3h/BgrName/Label Koin"));
		Assert.DoesNotContain("card_q_s", Table());
	}

	// Three drops each; alice then lays her melds, bob has none (cháy), both drop the 4th.
	void PlayToLayDown()
	{
		AliceHosts(14);
		// The pile gives bob 7♦, 3♦, 3♣ and then K♠ at the Draw below, and gives alice 9♦, 8♠ and
		// 2♦; laying three kings leaves her 7 of her 10 cards.
		Deal();
		AliceDrop("As");
		Turn(bob, "bob", "2h");
		AliceTurn("5h");
		Turn(bob, "bob", "Js");
		AliceTurn("7s");
		Turn(bob, "bob", "4s");
		AliceDraw();
		Until(() => Button("Hạ bài") && Hand.GetSelectedCard().Count == 3);
		Do("click \"Hạ bài\"");
		Until(() => Button("Đánh bài") && Table().Count(s => s.StartsWith("card_k_")) == 3);
		Assert.Equal(7, Hand.GetListCard().Count);
		AliceDrop("2d");
		Assert.Equal(1, Draw(bob, "bob").lstIntValue[1]);
		Lay(bob, "bob");
	}

	[Fact]
	public void LayDownPutsRaisedMeldsOnTableAndNoneIsChay()
	{
		PlayToLayDown();
		Until(() => Player.Find("PanelEffect").GetComponentsInChildren<UISprite>().Any(s => s.spriteName == "stt_chay"));
	}

	[Fact]
	public void EndShowsPointsRanksAndMoneyThenResets()
	{
		PlayToLayDown();
		// bob's fourth drop ends the hand; alice's 60 is Q♥ 12 + Q♣ 12 + J♥ 11 + 8♦ 8 + 9♦ 9 + 8♠
		// 8, and bob's 1000 goes with the "Cháy" label.
		Drop(bob, "bob", "6c");
		var end = bob.Next<GambResultResponse>(62).lstResult;
		Assert.Equal(new[] { "alice", "bob" }, end.Select(r => r.username));
		Assert.Equal(new[] { 60, 1000 }, end.Select(r => r.point));
		Assert.Equal(new long[] { 400, -400 }, end.Select(r => r.money));
		Assert.Equal(new long[] { 0, -1 }, end.Select(r => r.position));
		Pass(2);
		Until(() => Text("Point6H/Label") == "60 Điểm" && Text("Avatar6h/BgrName/Label Koin") == "500.400");
		Assert.Equal("Cháy", Text("Point3H/Label"));
		// After the results are shown, the table resets to an empty hand and pile with the start
		// button.
		Pass(4);
		Until(() => Button("Bắt đầu") && Hand.GetListCard().Count == 0 && Table().Count == 0);
	}

	[Fact]
	public void UEndsTheHandAtOnce()
	{
		// Seed 4505: alice 9♦ 7♦ Q♦ Q♥ 7♣ J♦ Q♣ 6♣ 5♣ 8♦, three melds.
		AliceHosts(4505);
		Deal();
		Until(() => Button("Ù"));
		Do("click \"Ù\"");
		var end = bob.Next<GambResultResponse>(62).lstResult;
		Assert.Equal(new[] { 2, 0 }, end.Select(r => r.bigWinner));
		Assert.Equal(new long[] { 500, -500 }, end.Select(r => r.money));
		Pass(2);
		Until(() => Text("Point6H/Label") == "Ù");
	}

	[Fact]
	public void SendRaisesTheCardsThatFitAndNeedsOneRaised()
	{
		// In seed 8 alice draws 9♥, 7♠, T♦ and 8♣, and bob lays 9♠ 9♣ 9♦, so after her three kings
		// 9♥ is the only card she can send.
		BobHosts(8);
		Drop(bob, "bob", "4d");
		AliceTurn("3c");
		Turn(bob, "bob", "Qh");
		AliceTurn("5s");
		Turn(bob, "bob", "4s");
		AliceTurn("Ad");
		Draw(bob, "bob");
		Lay(bob, "bob", "9s 9c 9d");
		Drop(bob, "bob", "8h");
		AliceDraw();
		Until(() => Button("Hạ bài") && Hand.GetSelectedCard().Count == 3);
		Do("click \"Hạ bài\"");
		Until(() => Button("Gửi bài") && Hand.GetSelectedCard().SequenceEqual(new[] { C("9h") }));
		// The first tap lowers the auto-raised 9♥, so the send click only shows the toast; the
		// second tap raises it again.
		Tap(C("9h"));
		Do("click \"Gửi bài\"");
		Until(() => Shown("Hãy chọn quân bài để gửi"));
		Tap(C("9h"));
		Do("click \"Gửi bài\"");
		var sent = bob.Next<PhomSendCardResponse>(61);
		Assert.Equal("bob", sent.lstSendCard.Single().toUser);
		Until(() => Button("Đánh bài") && Table().Count(s => s.StartsWith("card_9_")) == 4 && !Hand.GetListCard().Contains(C("9h")));
	}

	[Fact]
	public void HostMenuSetsBlindForAllAndKicks()
	{
		AliceHosts(14);
		Do("click Action12", "call PanelHostMenu.ButtonSetBlindClick");
		Do("input \"PanelSetBlind(Clone)/goSlider\" 0.2", "call PanelKoinSlider.ButtonOkClick");
		var blind = bob.Next<CommonVectorValue>(70).lstIntValue[0];
		Until(() => Shown("Bàn thay đổi mức cược mới : " + blind) && Text("LabelTableInfo") != "Phỏm/ Cược:100");
		Do("click Action12", "call PanelHostMenu.ButtonKickClick", "click \"CellSelection(Clone)#1\"");
		var kick = bob.Next<CommonVectorValue>(52);
		Assert.Equal(new long[] { 1, 0 }, kick.lstIntValue);
		Until(() => Shown("Bob đã bị kick") && !(Player.Find("Avatar3h")?.activeSelf ?? false));
	}

	[Fact]
	public void KickedPlayerGoesBackToTables()
	{
		BobHosts(14, false);
		bob.Send(60, new CommonString { value = "alice" });
		Until(() => Scene == "SceneTables");
	}

	[Fact]
	public void JoinMidHandShowsPilesAndMeldsAndWaits()
	{
		// dave takes alice's seat on the wire; by the time she joins, bob's drops 4♦ Q♥ 4♠, dave's
		// 3♣ 5♠ A♦ and bob's nine meld are on the table, nine sprites in all.
		server = Own("seed 8");
		bob = Join("bob", "bob123");
		dave = Join("dave", "dave123");
		dave.Send(53, null);
		bob.Next<CommonVectorValue>(53);
		bob.Send(54, null);
		bob.Next<CommonVectorValue>(54);
		Drop(bob, "bob", "4d");
		Turn(dave, "dave", "3c");
		Turn(bob, "bob", "Qh");
		Turn(dave, "dave", "5s");
		Turn(bob, "bob", "4s");
		Turn(dave, "dave", "Ad");
		Draw(bob, "bob");
		Lay(bob, "bob", "9s 9c 9d");
		AliceAtTable();
		Until(() => Shown("Bàn đang chơi. Bạn hãy đợi ít phút"));
		Until(() => Table().Count == 9);
		Assert.Equal(new[] { "4d", "Qh", "4s", "3c", "5s", "Ad", "9s", "9c", "9d" }.Select(Sprite).OrderBy(s => s), Table().OrderBy(s => s));
		Assert.Equal(-1, Player.Find("PanelGameAction").GetComponent<ActionButtonGroup>().mCurrentGroup);
	}

	[Fact]
	public void ReconnectGetsSeatAndHandBack()
	{
		AliceHosts(14);
		Deal();
		AliceDrop("As");
		Turn(bob, "bob", "2h");
		Until(() => Button("Bốc bài"));
		// Dropping the socket sends the player to login; after login she is back at the table with
		// her nine cards, still due to draw.
		RallatorContext.GetInstance().session.DisconnectSocket();
		Until(() => Scene == "SceneLogin");
		Login("alice", "alice123");
		Until(() => Scene == "SceneGame4" && Player.Find("PanelCard6h") != null && Hand.GetListCard().Count == 9);
		Assert.Equal(Cs("Kd Kh 5h Kc 7s Qh Qc Jh 8d").OrderBy(c => c), Hand.GetListCard().OrderBy(c => c));
		Until(() => Button("Bốc bài") && Table().Contains("card_a_s"));
		AliceDraw();
	}

	[Fact]
	public void SecondLoginWithTheFirstOpenGetsSeatAndHandBack()
	{
		server = Own("seed 14");
		// The first alice connection starts the hand; after the player logs in as alice, that
		// connection gets the notice on 8, and using closes it at the end of the test.
		using var elsewhere = Join("alice", "alice123");
		bob = Join("bob", "bob123");
		bob.Send(53, null);
		elsewhere.Next<CommonVectorValue>(53);
		elsewhere.Send(54, null);
		elsewhere.Next<CommonVectorValue>(54);
		Begin(server);
		Login("alice", "alice123");
		Until(() => Scene == "SceneGame4" && Player.Find("PanelCard6h") != null && Hand.GetListCard().Count == 10);
		Assert.Equal(Cs("Kd Kh As 5h Kc 7s Qh Qc Jh 8d").OrderBy(c => c), Hand.GetListCard().OrderBy(c => c));
		Assert.Equal("Tài khoản của bạn vừa đăng nhập ở nơi khác", elsewhere.Next<CommonString>(8).value);
		AliceDrop("As");
	}

	// The hand's rules, on an own hand of the given cards (the marked ones caught).
	static CardDragDropScript Cards(string names, string caught = "")
	{
		// The hand is built on a bare GameObject; SetModePhom comes before InitCard, and caught
		// cards are marked afterwards.
		var hand = new GameObject("PanelCard6h").AddComponent<CardDragDropScript>();
		hand.SetModePhom();
		hand.InitCard(Cs(names).ToList(), false);
		if (caught != "") foreach (var c in Cs(caught)) hand.SetCatchedCard(c);
		return hand;
	}

	/// <summary>
	/// Names reverses C: id / 4 gives the rank and id % 4 the suit, so 48 becomes "Ks"; cards sort
	/// within a meld, melds keep their order, and none gives "".
	/// </summary>
	static string Names(List<List<int>> melds) => string.Join(" | ", melds.Select(m => string.Join(" ", m.OrderBy(c => c).Select(c => "A23456789TJQK"[c / 4] + "" + "schd"[c % 4]))));

	[Fact]
	public void MeldsAreSetsAndSameSuitRunsWithAceLow()
	{
		Assert.Equal("As 2s 3s", Names(Cards("As 2s 3s Qs Ks").GetListPhomTotNhat()));
		// The ace is only low: Q♠ K♠ A♠ does not wrap, and 3♠ 4♥ 5♠ mixes suits.
		Assert.Equal("", Names(Cards("Qs Ks As 3s 4h 5s").GetListPhomTotNhat()));
		Assert.Equal("7s 7h 7d", Names(Cards("7s 7h 7d 8c").GetListPhomTotNhat()));
		// 5♠ 6♠ 7♠ would leave 7♥ 7♦ (14 points), 7♠ 7♥ 7♦ leaves 5♠ 6♠ (11).
		Assert.Equal("7s 7h 7d", Names(Cards("5s 6s 7s 7h 7d").GetListPhomTotNhat()));
	}

	[Fact]
	public void EachCaughtCardGoesInAMeldOfItsOwn()
	{
		Assert.Equal("5s 5c 5d | 4h 5h 6h", Names(Cards("5s 5h 5c 5d 4h 6h", "5s 5h").GetListPhomTotNhat()));
		// Both caught fives need a meld of their own; with 9♣ as the only other card, no split
		// exists, so the result is null.
		Assert.Null(Cards("5s 5h 5d 9c", "5s 5h").GetListPhomTotNhat());
	}

	[Fact]
	public void TakeOffersTwoCardsThatStrandNoCaughtCard()
	{
		// 7♠ melds the caught 5♠ (5♠ 6♠ 7♠): 7♥ 7♦ take 7♣.
		Assert.Equal(Cs("7h 7d"), Cards("5s 6s 7s 7h 7d", "5s").GetListCardCanMakePhomWithACardId(C("7c")));
		// 3♥ 4♥ take 5♥, returned highest first; 9♣ does not fit.
		Assert.Equal(Cs("4h 3h"), Cards("3h 4h 9c").GetListCardCanMakePhomWithACardId(C("5h")));
		// 8♠ would meld with 6♠ 7♠ and strand the caught 5♠, so nothing is offered.
		Assert.Null(Cards("5s 6s 7s", "5s").GetListCardCanMakePhomWithACardId(C("8s")));
		Assert.Null(Cards("3h 4c 9c").GetListCardCanMakePhomWithACardId(C("5h")));
	}

	[Fact]
	public void SuggestRaisesTheCardsThatFitTheOthersMelds()
	{
		var hand = Cards("9c 3c 2c 7c Kd Ah");
		hand.SuggestCardGui(new List<List<int>> { Cs("9s 9h 9d").ToList(), Cs("4c 5c 6c").ToList() });
		// 9♣ fits the nine set; 3♣ extends 4♣ 5♣ 6♣ low, with 2♣ below it; 7♣ extends it high; K♦
		// and A♥ stay down.
		Assert.Equal(Cs("2c 3c 7c 9c"), hand.GetSelectedCard().OrderBy(c => c));
	}
}
