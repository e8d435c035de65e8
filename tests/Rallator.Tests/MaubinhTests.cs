using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using ProtoBuf;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Mau Binh table's jobs, the player in-process as alice and bob on a wire connection, and the
// rules they rest on: the chi checker, the own hand's swap and lock, the server's refusals.
[Collection("RallatorContext")]
public class MaubinhTests : IDisposable
{
	GameServer server;
	/// <summary>
	/// bob's connection to this test's server, created only after the server exists.
	/// </summary>
	Wire bob;

	/// <summary>
	/// Releases in order: bob's wire, then the player's screen, then the server. The null checks
	/// let tests that never set a field dispose cleanly.
	/// </summary>
	public void Dispose()
	{
		bob?.Dispose();
		Screen.End();
		server?.Stop();
	}

	// "AS KD" as card ids (rank * 4 + suit, ranks A 2 .. K, suits s c h d).
	static List<int> Cards(string s) => s.Split(' ').Select(c => "A23456789TJQK".IndexOf(c[0]) * 4 + "SCHD".IndexOf(c[1])).ToList();

	/// <summary>
	/// Turns a card id back into its sprite name with rank id / 4 and suit id % 4. For example, id
	/// 51 gives rank index 12 'k' and suit 3 'd', so "card_k_d"; Cards("KD") gives 12 * 4 + 3 = 51
	/// the other way.
	/// </summary>
	static string Face(long id) => "card_" + "a23456789tjqk"[(int)id / 4] + "_" + "schd"[(int)id % 4];

	/// <summary>
	/// Returns null while the object is missing, so Play and Until conditions can compare against
	/// it before it appears.
	/// </summary>
	static string Sprite(string path) => Player.Find(path)?.GetComponent<UISprite>().spriteName;

	/// <summary>
	/// The own hand's card ids in its current order; null when PanelCard6h does not exist, which
	/// callers handle with Hand()?.Count.
	/// </summary>
	static List<int> Hand() => Player.Find("PanelCard6h")?.GetComponent<CardMaubinh6h>().GetListCardIdBinh();

	/// <summary>
	/// True when any sprite under PanelEffect carries the name; used to see which kind a compare
	/// shows.
	/// </summary>
	static bool Effect(string sprite) => Player.Find("PanelEffect").GetComponentsInChildren<UISprite>().Any(s => s.spriteName == sprite);

	/// <summary>
	/// Decodes an action's payload bytes with protobuf-net, to read the records bob receives inside
	/// a ListAction.
	/// </summary>
	static T Data<T>(rallator.proto.Action a) => Serializer.Deserialize<T>(new MemoryStream(a.data));

	// Frames of a quarter second of game time (the table's waits) until done() holds.
	static void Play(Func<bool> done)
	{
		// Each round advances 0.25 s of game time and sleeps 10 ms of real time so network replies
		// can arrive. The assert stops it after 1000 frames, which is 250 s of game time.
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < 1000, "timed out in " + Scene);
			Player.Frame(0.25f);
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Every action button lives under GameBottomMenu/PanelGameAction; the GroupN part picks the
	/// set of buttons shown at that moment.
	/// </summary>
	static void Click(string button) => Do("click \"GameBottomMenu/PanelGameAction/" + button + "\"");

	static bool Shows(string button) => Player.Find("GameBottomMenu/PanelGameAction/" + button) != null;

	/// <summary>
	/// Waits for reply 68 before returning, so callers can rely on bob being at the table.
	/// </summary>
	void JoinBob()
	{
		bob.Send(351, new CommonString { value = "bing" });
		bob.Next<CommonInt>(68);
	}

	// A server stand-in on its own data lines, bob connected to it, the player started on it.
	void Start(params string[] lines)
	{
		server = Own(lines);
		bob = new Wire(server.Port, "bob", "bob123");
		// The list has one server: the first (a test before may have chosen another).
		ServerManager.GetInstance().choosenServer = 0;
		Begin(server);
	}

	// alice logs in and takes table 1 of Mau Binh (blind 100).
	static void Sit()
	{
		Lobby("alice", "alice123");
		Until(() => Text("goLabelName") == "Alice");
		Do("call GamesScene.ButtonMaubinhClick");
		// The table list must show table 1's money before its button is clicked.
		Until(() => Scene == "SceneTables" && !string.IsNullOrEmpty(Text("goTable1/LabelMoney")));
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Scene == "SceneGame4" && Text("Avatar6h/BgrName/Label Name") == "Alice");
	}

	// alice at a Mau Binh table with bob, alice sitting first (the host, bob at her 3 o'clock)
	// unless bobFirst (bob the host, at her 9 o'clock).
	void Seat(bool bobFirst = false, params string[] lines)
	{
		// Whoever joins first hosts, so the order of JoinBob and Sit decides the seats.
		Start(lines);
		if (bobFirst) JoinBob();
		Sit();
		if (!bobFirst) JoinBob();
		Until(() => Text(bobFirst ? "Avatar9h/BgrName/Label Name" : "Avatar3h/BgrName/Label Name") == "Bob");
	}

	// bob ready, alice starts: her 13 cards are laid; bob's are returned.
	List<long> Deal()
	{
		// Bob gets ready; alice sees it as his 3 o'clock label changing. This assumes bob sits at
		// 3 o'clock, which holds only when alice hosts.
		bob.Send(53, null);
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Sẵn sàng");
		Click("Group0/Bắt đầu");
		// bob's 13 cards arrive in reply 54 once alice has started the hand.
		var cards = bob.Next<CommonVectorValue>(54).lstIntValue;
		// Cards move into place over several frames, so this waits until the 13th has reached y
		// 30, where the layout ends.
		Play(() => Hand().Count == 13 && Player.Find("PanelCard6h/Card(Clone)#13").transform.localPosition.y == 30);
		return cards;
	}

	// A hand of host (a wire connection, sitting first) and bob, begun: host's cards.
	List<long> Begun(Wire host)
	{
		// The host joins before bob so that it hosts. It then sees bob's ready (53) broadcast,
		// starts with 54, and receives its own cards in the reply.
		host.Send(351, new CommonString { value = "bing" });
		host.Next<CommonInt>(68);
		JoinBob();
		bob.Send(53, null);
		host.Next<CommonVectorValue>(53);
		host.Send(54, null);
		return host.Next<CommonVectorValue>(54).lstIntValue;
	}

	/// <summary>
	/// Builds the payload for service 98: the flag first, then the cards in arranged order. For
	/// example, Done(1, [5, 9, ...]) gives lstIntValue [1, 5, 9, ...]; the tests use 1 to lock the
	/// hand and 0 to arrange it again.
	/// </summary>
	static CommonVectorValue Done(int flag, IEnumerable<long> cards)
	{
		var v = Wire.Ints(flag);
		v.lstIntValue.AddRange(cards);
		return v;
	}

	/// <summary>
	/// An ace counts both high (AS KS QS JS TS) and low (AH 2H 3H 4H 5H). A run that wraps past the
	/// king (KS AD 2C 3H 4S) is no straight, and three suited cards in sequence count only as
	/// MAU_THAU.
	/// </summary>
	[Theory]
	[InlineData("AS KS QS JS TS", MaubinhChiChecker.THUNG_PHA_SANH)]
	[InlineData("AH 2H 3H 4H 5H", MaubinhChiChecker.THUNG_PHA_SANH)]
	[InlineData("9C 9D 9H 9S 2C", MaubinhChiChecker.TU_QUY)]
	[InlineData("9C 9D 9H 2S 2C", MaubinhChiChecker.CU_LU)]
	[InlineData("2H 7H 9H JH KH", MaubinhChiChecker.THUNG)]
	[InlineData("AS KD QC JH TS", MaubinhChiChecker.SANH)]
	[InlineData("AS 2D 3C 4H 5S", MaubinhChiChecker.SANH)]
	[InlineData("KS AD 2C 3H 4S", MaubinhChiChecker.MAU_THAU)]
	[InlineData("9C 9D 9H 2S 4C", MaubinhChiChecker.SAM_CO)]
	[InlineData("9C 9D 2H 2S 4C", MaubinhChiChecker.THU)]
	[InlineData("9C 9D 2H 3S 4C", MaubinhChiChecker.DOI)]
	[InlineData("9C JD 2H 3S 4C", MaubinhChiChecker.MAU_THAU)]
	[InlineData("9C 9D 9H", MaubinhChiChecker.SAM_CO)]
	[InlineData("9C 9D 2H", MaubinhChiChecker.DOI)]
	[InlineData("AS KS QS", MaubinhChiChecker.MAU_THAU)]
	public void ChiCheckerNamesEachKind(string cards, int kind)
	{
		Assert.Equal(kind, MaubinhChiChecker.checkChi(Cards(cards)));
	}

	[Fact]
	public void EachKindHasItsSpriteAndTextInStrengthOrder()
	{
		// Kinds 1 to 23 each need their own sprite starting with "mb_" and a non-empty name, while
		// 0 and 24 fall outside and give "".
		var sprites = Enumerable.Range(1, 23).Select(MaubinhChiChecker.getBinhSpriteName).ToList();
		Assert.All(sprites, s => Assert.StartsWith("mb_", s));
		Assert.Equal(23, sprites.Distinct().Count());
		Assert.All(Enumerable.Range(1, 23), k => Assert.NotEqual("", MaubinhChiChecker.getBinhName(k)));
		Assert.Equal("Sập ba chi", MaubinhChiChecker.getBinhName(MaubinhChiChecker.SAP_BA_CHI));
		Assert.Equal("Ăn sập cả làng", MaubinhChiChecker.getBinhName(23));
		Assert.Equal("mb_lucphebon", MaubinhChiChecker.getBinhSpriteName(MaubinhChiChecker.LUC_PHE_BON));
		Assert.Equal("", MaubinhChiChecker.getBinhName(0));
		Assert.Equal("", MaubinhChiChecker.getBinhSpriteName(24));
		// Kind values are ordered so that a larger value means a stronger kind.
		Assert.True(MaubinhChiChecker.THUNG_PHA_SANH > MaubinhChiChecker.TU_QUY && MaubinhChiChecker.THUNG > MaubinhChiChecker.SANH);
	}

	[Fact]
	public void OwnHandSwapsOnlyOverACardWhileArranging()
	{
		// Builds the hand directly with ids 0 to 12, without a table or server.
		var hand = new GameObject("PanelCard6h").AddComponent<CardMaubinh6h>();
		hand.InitCard(Enumerable.Range(0, 13).ToList());
		var first = hand.transform.Cast<Transform>().First().gameObject;
		// Presses, drags by the given offset, and releases on the hand's first card.
		void Drag(float x, float y)
		{
			UICamera.Notify(first, "OnPress", true);
			UICamera.Notify(first, "OnDrag", new Vector2(x, y));
			UICamera.Notify(first, "OnPress", false);
		}
		// A 20 px drag does not reach another card, so the order stays the same in whatever mode
		// InitCard leaves.
		Drag(20, 0);
		Assert.Equal(Enumerable.Range(0, 13), hand.GetListCardIdBinh());
		hand.SetDoneMode();
		// After SetDoneMode, even a 76 px drag over the next card is refused.
		Drag(76, 0);
		Assert.Equal(Enumerable.Range(0, 13), hand.GetListCardIdBinh());
		hand.SetArrangeMode();
		Drag(76, 0);
		// In arrange mode, the same drag swaps the first two ids.
		Assert.Equal(new[] { 1, 0 }, hand.GetListCardIdBinh().Take(2));
	}

	[Fact]
	public void ServerRefusesArrangingOutsideTheHandOrWithOtherCards()
	{
		server = Own();
		bob = new Wire(server.Port, "bob", "bob123");
		// dave joins after bob, so bob hosts, and dave's ready (53) reaches bob.
		using var dave = new Wire(server.Port, "dave", "dave123");
		JoinBob();
		dave.Send(351, new CommonString { value = "bing" });
		dave.Send(53, null);
		bob.Next<CommonVectorValue>(53);
		// Arranging before any hand has begun is refused with a message on service 64000.
		bob.Send(98, Done(1, Enumerable.Range(0, 13).Select(i => (long)i)));
		Assert.Equal("Bạn không tham gia ván chơi", bob.Next<CommonString>(64000).value);
		bob.Send(54, null);
		var cards = bob.Next<CommonVectorValue>(54).lstIntValue;
		// Replaces the first dealt card with 0, or with 1 when the first card is 0, so the set no
		// longer matches the deal and is refused.
		bob.Send(98, Done(1, cards.Skip(1).Append(cards[0] == 0 ? 1 : 0)));
		Assert.Equal("Bài không hợp lệ", bob.Next<CommonString>(64000).value);
		// Twelve cards are refused the same way.
		bob.Send(98, Done(1, cards.Take(12)));
		Assert.Equal("Bài không hợp lệ", bob.Next<CommonString>(64000).value);
	}

	[Fact]
	public void LeavingMidHandEndsItForTheOneLeft()
	{
		server = Own();
		bob = new Wire(server.Port, "bob", "bob123");
		var dave = new Wire(server.Port, "dave", "dave123");
		// dave hosts, and dave's wire is disposed in the middle of the hand.
		Begun(dave);
		dave.Dispose();
		// bob gets a ListAction holding only the end action (95), with no chi compares (99).
		Assert.Equal(new[] { 95 }, bob.Next<ListAction>(95).aAction.Select(a => a.service));
		Assert.Equal("dave", bob.Next<CommonVectorValue>(52).lstStringValue[0]);
		bob.Send(54, null);
		// Left alone, bob cannot start another hand.
		Assert.Equal("Cần ít nhất 2 người chơi để bắt đầu", bob.Next<CommonString>(64000).value);
	}

	[Fact]
	public void TableShowsTitleAvatarsAndActionsOfHostAndOthers()
	{
		Seat(bobFirst: true);
		Assert.Equal("Mậu binh/ Cược:100", Text("LabelTableInfo"));
		Assert.True(Shows("Group2/Sẵn sàng"));
		// bob leaves (52), so alice becomes host: her start button appears and the 9 o'clock
		// avatar goes away.
		bob.Send(52, null);
		Until(() => Shows("Group0/Bắt đầu"));
		Assert.Null(Player.Find("Avatar9h"));
	}

	[Fact]
	public void StartDealsThirteenCardsInRowsAndRunsSixtySecondTimers()
	{
		Seat();
		var bobCards = Deal();
		// Alice's hand and bob's cards share no id.
		Assert.Empty(Hand().Intersect(bobCards.Select(c => (int)c)));
		var rows = Player.Find("PanelCard6h").transform.Cast<Transform>().Select(t => t.localPosition.y).ToList();
		// Three rows at y -170, -70 and 30 hold 5, 5 and 3 cards.
		Assert.Equal(new[] { -170f, -70f, 30f }, rows.Distinct());
		Assert.Equal(new[] { 5, 5, 3 }, rows.GroupBy(y => y).Select(g => g.Count()));
		Assert.True(Shows("Group6/Xếp xong"));
		// 160 frames are 40 s of game time, still inside the sixty-second turn, so both timers
		// must still be shown.
		for (int i = 0; i < 160; i++) Player.Frame(0.25f);
		Assert.NotNull(Player.Find("Avatar6h/goTime"));
		Assert.NotNull(Player.Find("Avatar3h/goTime"));
	}

	[Fact]
	public void DragSwapsTwoCardsAcrossRows()
	{
		Seat();
		Deal();
		var before = Hand();
		// Card object names count from 1, so #2 and #12 are Hand indexes 1 and 11.
		Do("drag PanelCard6h/Card(Clone)#2 PanelCard6h/Card(Clone)#12");
		var after = Hand();
		Assert.Equal(before[1], after[11]);
		Assert.Equal(before[11], after[1]);
		// Slot #2 now shows the card that was at index 11, so both the sprite and the list have
		// swapped.
		Assert.Equal(Face(before[11]), Sprite("PanelCard6h/Card(Clone)#2"));
		Assert.Equal(before.Where((c, i) => i != 1 && i != 11), after.Where((c, i) => i != 1 && i != 11));
	}

	[Fact]
	public void DoneLocksTheHandUntilArrangedAgainAndShowsOnAvatars()
	{
		Seat();
		var bobCards = Deal();
		// Flag 1 locks bob's hand, and alice sees "Xếp xong" on his label; flag 0 below brings
		// back his name.
		bob.Send(98, Done(1, bobCards));
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Xếp xong");
		bob.Send(98, Done(0, bobCards));
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Bob");
		var hand = Hand();
		Click("Group6/Xếp xong");
		// The predicate skips 98 messages about bob and takes the one for alice, whose first int
		// is her flag.
		Assert.Equal(1, bob.Next<CommonVectorValue>(98, m => m.lstStringValue[0] == "alice").lstIntValue[0]);
		Until(() => Shows("Group5/Xếp lại"));
		Do("drag PanelCard6h/Card(Clone)#1 PanelCard6h/Card(Clone)#6");
		// While the hand is locked, dragging leaves the hand unchanged.
		Assert.Equal(hand, Hand());
		Click("Group5/Xếp lại");
		Assert.Equal(0, bob.Next<CommonVectorValue>(98, m => m.lstStringValue[0] == "alice").lstIntValue[0]);
		Until(() => Shows("Group6/Xếp xong"));
		Do("drag PanelCard6h/Card(Clone)#1 PanelCard6h/Card(Clone)#6");
		// After arranging again, dragging #1 onto #6 swaps indexes 0 and 5.
		Assert.Equal(hand[5], Hand()[0]);
	}

	[Fact]
	public void CompareTurnsChisUpOnEverySeatWithKindsAndKoinThenResets()
	{
		Seat(false, "seed 8");
		var bobCards = Deal();
		var hand = Hand();
		Click("Group6/Xếp xong");
		bob.Send(98, Done(1, bobCards));
		var actions = bob.Next<ListAction>(95).aAction;
		// A compare brings one 99 per chi, then the 95 with the results.
		Assert.Equal(new[] { 99, 99, 99, 95 }, actions.Select(a => a.service));
		// The first card turns to its back, then to its face. Waiting for both in order keeps a
		// face shown before the compare from passing the check.
		Play(() => Sprite("PanelCard6h/Card(Clone)#1") == "card_back");
		Play(() => Sprite("PanelCard6h/Card(Clone)#1") == Face(hand[0]));
		// Chi 1 is the first five cards: the fifth shows its face while the sixth, in chi 2, is
		// still face down.
		Assert.Equal(Face(hand[4]), Sprite("PanelCard6h/Card(Clone)#5"));
		Assert.Equal("card_back", Sprite("PanelCard6h/Card(Clone)#6"));
		Assert.Equal(Face(bobCards[0]), Sprite("PanelDeck/Card(Clone)#1"));
		Assert.Equal("card_back", Sprite("PanelDeck/Card(Clone)#13"));
		// alice's chi 1 is two pairs, bob's three of a kind.
		Assert.True(Effect("mb_thu") && Effect("mb_samco"));
		Play(() => Sprite("PanelDeck/Card(Clone)#13") == Face(bobCards[12]));
		Assert.Equal(Face(hand[12]), Sprite("PanelCard6h/Card(Clone)#13"));
		// The compared cards stay tinted until the money has been settled.
		Assert.NotEqual(Color.white, Player.Find("PanelCard6h/Card(Clone)#1").GetComponent<UISprite>().color);
		// alice lost 100, the blind, and her label reaches 499.900 once it is applied.
		Assert.Equal(-100, Data<GambResultResponse>(actions[3]).lstResult.Single(r => r.username == "alice").money);
		Play(() => Text("Avatar6h/BgrName/Label Koin") == "499.900");
		Assert.Equal(Color.white, Player.Find("PanelCard6h/Card(Clone)#1").GetComponent<UISprite>().color);
		// The table then resets: the hand is emptied and the start button returns.
		Play(() => Hand().Count == 0 && Shows("Group0/Bắt đầu"));
	}

	[Fact]
	public void SpecialHandShowsItsKindAndCardsWithoutCompare()
	{
		Seat(false, "seed 89");
		var bobCards = Deal();
		Click("Group6/Xếp xong");
		bob.Send(98, Done(1, bobCards));
		// A special hand goes straight to its kind (97) and the end (95), with no chi compares.
		Assert.Equal(new[] { 97, 95 }, bob.Next<ListAction>(95).aAction.Select(a => a.service));
		// bob holds six pairs.
		Play(() => Effect("mb_lucphebon"));
		// All 13 of bob's cards are shown in deal order.
		Assert.Equal(bobCards.Select(Face), Enumerable.Range(1, 13).Select(i => Sprite("PanelDeck/Card(Clone)#" + i)));
		Assert.Equal(Face(Hand()[0]), Sprite("PanelCard6h/Card(Clone)#1"));
		// alice's label ends 300 lower than after the ordinary loss above, at 499.700.
		Play(() => Text("Avatar6h/BgrName/Label Koin") == "499.700");
	}

	[Fact]
	public void BinhLungLosesEveryChi()
	{
		Seat(false, "seed 3");
		var bobCards = Deal();
		Click("Group6/Xếp xong");
		// The lowest cards in chi 1, the highest in chi 3: a wrong order.
		bob.Send(98, Done(1, bobCards.OrderBy(c => c / 4 == 0 ? 13 : c / 4)));
		var chis = bob.Next<ListAction>(95).aAction.Take(3).Select(Data<CommonVectorValue>).ToList();
		// Past the fourth string, each of the three chi records carries the same fields: bob's
		// name, 21, 0 and -100.
		Assert.All(chis, c => Assert.Equal(new[] { "bob", "21", "0", "-100" }, c.lstStringValue.Skip(4)));
		Play(() => Effect("mb_binhlung"));
		// alice gains 300 here, ending at 500.300.
		Play(() => Text("Avatar6h/BgrName/Label Koin") == "500.300");
		Assert.True(Effect("mb_ansap") && Effect("mb_sapbachi"));
	}

	[Fact]
	public void HelpOpensTheRules()
	{
		Seat();
		Do("call GameMaubinh.ButtonHelpClick x");
		Assert.NotNull(Player.Find("PanelPopup/AnchorLeft/PanelHelpMb(Clone)"));
	}

	[Fact]
	public void HostMenuSetsTheBlindAndKicks()
	{
		Seat();
		Click("Group0/Action5");
		// Opens the blind panel and sets its slider to 1 before reading the label.
		Do("call PanelHostMenu.ButtonSetBlindClick", "input PanelSetBlind(Clone)/goSlider 1");
		string shown = Text("PanelSetBlind(Clone)/goLabelKoin");
		Do("call PanelKoinSlider.ButtonOkClick");
		// bob gets the new blind on service 70; it must exceed the old 100 and match the label,
		// formatted by FormatCurrency.
		long blind = bob.Next<CommonVectorValue>(70).lstIntValue[0];
		Assert.True(blind > 100);
		Assert.Equal(RallatorUtil.FormatCurrency(blind), shown);
		Click("Group0/Action5");
		// CellSelection #1 is bob, and he gets 52 with int 1.
		Do("call PanelHostMenu.ButtonKickClick", "click \"CellSelection(Clone)#1\"");
		Assert.Equal(1, bob.Next<CommonVectorValue>(52).lstIntValue[0]);
		Until(() => Shown("bob đã bị kick") && Player.Find("Avatar3h") == null);
	}

	[Fact]
	public void KickedPlayerGoesBackToTheTables()
	{
		Seat(bobFirst: true);
		// bob, as host, kicks alice with service 60 and her name.
		bob.Send(60, new CommonString { value = "alice" });
		Until(() => Scene == "SceneTables" && Shown("Bạn bị kick khỏi bàn"));
	}

	[Fact]
	public void JoiningMidHandShowsBacksOnPlayingSeats()
	{
		Start();
		using var dave = new Wire(server.Port, "dave", "dave123");
		// dave and bob are already mid-hand before alice sits.
		Begun(dave);
		Sit();
		Until(() => Shown("Bàn đang chơi. Bạn hãy đợi ít phút"));
		// 26 backs are 13 for each of the two playing seats. alice has no hand and neither the
		// start nor the ready group.
		Assert.Equal(26, Player.Find("PanelDeck").GetComponentsInChildren<UISprite>().Count(c => c.spriteName == "card_back"));
		Assert.Empty(Hand());
		Assert.False(Shows("Group0") || Shows("Group2"));
	}

	[Fact]
	public void LoggingInAgainMidHandGivesTheCardsBack()
	{
		Start();
		// A second connection logs in as alice, hosts the hand and locks her cards.
		using var elsewhere = new Wire(server.Port, "alice", "alice123");
		var cards = Begun(elsewhere);
		elsewhere.Send(98, Done(1, cards));
		elsewhere.Next<CommonVectorValue>(98);
		Login("alice", "alice123");
		Until(() => Scene == "SceneGame4" && Hand()?.Count == 13);
		// The player logs in again as alice and gets the same 13 cards in the same order, still
		// locked, so "Xếp lại" is shown.
		Assert.Equal(cards.Select(c => (int)c), Hand());
		Assert.True(Shows("Group5/Xếp lại"));
		// The earlier connection is told on service 8 that the account has logged in elsewhere.
		Assert.Equal("Tài khoản của bạn vừa đăng nhập ở nơi khác", elsewhere.Next<CommonString>(8).value);
		Assert.Equal(13, Player.Find("PanelDeck").GetComponentsInChildren<UISprite>().Count(c => c.spriteName == "card_back"));
	}
}
