using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The table framework's jobs: seats, chat, ready, host menu, top menu, leaving, 9 seats.
// The player runs in-process; the other players are wire connections to the same server stand-in.
[Collection("RallatorContext")]
public class TableTests : IDisposable
{
	/// <summary>
	/// A static field is created once for the class, so data such as users and open tables is
	/// shared across all tests.
	/// </summary>
	static readonly GameServer server = Own();

	public TableTests() => Begin(server);

	public void Dispose() => End();

	// The in-process player logs in and sits at the first table of the game the lobby button opens.
	static void Sit(string user, string button = "ButtonTLMNClick", string scene = "SceneGame4")
	{
		Lobby(user, user + "123");
		// The name label is filled only once the lobby has its user data; the tables button is
		// clicked after that.
		Until(() => !string.IsNullOrEmpty(Text("goLabelName")));
		Do("call GamesScene." + button);
		// Table 1 is clicked only after its money label is filled.
		Until(() => Scene == "SceneTables" && !string.IsNullOrEmpty(Text("goTable1/LabelMoney")));
		Do("call TablesScene.ButtonTable1Click");
		// PanelEffect shows that the table scene has been built.
		Until(() => Scene == scene && Player.Find("PanelEffect") != null);
	}

	// A player on the wire sits at a table of the game and blind (a new one if none is open).
	static Wire Join(string user, string code = "tienlenmn", long blind = 100) => Join(new Wire(server.Port, user, user + "123"), code, blind);

	static Wire Join(Wire w, string code, long blind)
	{
		// Two ints, both the blind, followed by the game code as a string.
		var join = Wire.Ints(blind, blind);
		join.lstStringValue.Add(code);
		w.Send(351, join);
		// Join returns only after the server's reply on 68, so the caller does not act before the
		// join is done.
		w.Next<CommonInt>(68);
		return w;
	}

	static CommonString Str(string s) => new CommonString { value = s };

	/// <summary>
	/// Returns null when the avatar is absent, because Text uses ?. on Find.
	/// </summary>
	static string Name(string avatar) => Text(avatar + "/BgrName/Label Name");

	/// <summary>
	/// The table's game script is attached to UI Root.
	/// </summary>
	static T Table<T>() where T : Component => Player.Find("UI Root").GetComponent<T>();

	/// <summary>
	/// Reads an instance field, public or not, by name.
	/// </summary>
	static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

	/// <summary>
	/// Finds only non-public instance methods.
	/// </summary>
	static void Invoke(object o, string name, params object[] args) =>
		o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

	[Fact]
	public void SeatsShowEachPlayerAndTheHost()
	{
		using var bob = Join("bob");
		Sit("alice");
		// bob joined first, so he sits at 9h and carries the host sprite; alice, the player, is
		// always drawn at 6h.
		Until(() => Name("Avatar9h") == "Bob");
		Assert.Equal("Alice", Name("Avatar6h"));
		Assert.Equal("500.000", Text("Avatar6h/BgrName/Label Koin"));
		Assert.NotNull(Player.Find("Avatar9h/SpriteHost"));
		Assert.Null(Player.Find("Avatar6h/SpriteHost"));
		Assert.Equal("Lv.1", Text("GameTopMenu/Menu/BoxMenu/Label Level"));
		Assert.Equal("500.000", Text("GameTopMenu/Menu/BoxMenu/ButtonBalance/Label"));
		using var dave = Join("dave");
		Until(() => Name("Avatar3h") == "Dave");
		// With three players the 12h seat is empty.
		Assert.Null(Player.Find("Avatar12h"));
	}

	[Fact]
	public void ChatShowsBubblesAndLog()
	{
		Sit("alice");
		using var bob = Join("bob");
		Until(() => Name("Avatar3h") == "Bob");
		Do("call GameScriptFactory.ButtonChatClick", "input PanelChat/TextChat hi", "call PanelChat.ButtonSendClick");
		Assert.Equal("hi", Text("PanelEffect/PopChat6H(Clone)/goText"));
		// bob receives each chat on service 50, with the sender in string 0 and the text in string
		// 1.
		Assert.Equal("alice", bob.Next<CommonVectorValue>(50).lstStringValue[0]);
		// Empty text sends nothing; an emoticon replaces the own bubble.
		Until(() => Player.Find("PanelChat") == null);
		Do("call GameScriptFactory.ButtonChatClick", "call PanelChat.ButtonSendClick");
		Until(() => Player.Find("PanelChat") == null);
		Do("call GameScriptFactory.ButtonChatEmotionClick", "click em_3");
		Assert.Equal("em_3", Player.Find("PanelEffect/PopChat6H(Clone)/goEmotion").GetComponent<UISprite>().spriteName);
		Assert.Equal("em_3", bob.Next<CommonVectorValue>(50).lstStringValue[1]);
		bob.Send(50, Str("one"));
		bob.Send(50, Str("two"));
		Until(() => Text("PanelEffect/PopChat3H(Clone)/goText") == "two");
		// Only one bubble at 3h remains: "two" replaced "one".
		Assert.Single(Player.Find("PanelEffect").GetComponentsInChildren<PopChatScript>(), p => p.name == "PopChat3H(Clone)");
		Until(() => Player.Find("PanelChat") == null);
		Do("call GameScriptFactory.ButtonChatClick");
		Assert.Equal("bob:", Text("PanelChat/goScrollLogChat/CellChatLog(Clone)#3/LabelUsername"));
		Assert.Equal("two", Text("PanelChat/goScrollLogChat/CellChatLog(Clone)#3/LabelTitle"));
		// bob received exactly these four chats in order, so the empty send sent nothing.
		Assert.Equal(new[] { "hi", "em_3", "one", "two" }, bob.All<CommonVectorValue>(50).Select(m => m.lstStringValue[1]));
	}

	[Fact]
	public void ReadyShowsOnAvatarAndStartWaitsForIt()
	{
		using var alice = Join("alice");
		Sit("bob");
		Until(() => Name("Avatar9h") == "Alice");
		alice.Send(54, null);
		// alice is host, and start (54) is refused while bob is not ready.
		Assert.Equal("Còn người chơi chưa sẵn sàng", alice.Next<CommonString>(64000).value);
		Do("click \"GameBottomMenu/PanelGameAction/Group2/Sẵn sàng\"");
		// A ready player's name label shows the ready text instead of the name.
		Until(() => Name("Avatar6h") == "Sẵn sàng");
		Assert.NotNull(Player.Find("GameBottomMenu/PanelGameAction/Group1/Bỏ sẵn sàng"));
		var ready = alice.Next<CommonVectorValue>(53);
		// alice receives service 53 with bob's name and 1.
		Assert.Equal(("bob", 1L), (ready.lstStringValue[0], ready.lstIntValue[0]));
	}

	[Fact]
	public void HostMenuSetsBlindAndKicks()
	{
		Sit("alice");
		// With no one else at the table, kick opens no selection panel.
		Do("click GameBottomMenu/PanelGameAction/Group0/Action7", "call PanelHostMenu.ButtonKickClick");
		Assert.Null(Player.Find("PanelSelection(Clone)"));
		using var bob = Join("bob");
		Until(() => Name("Avatar3h") == "Bob");
		Do("click GameBottomMenu/PanelGameAction/Group0/Action7", "call PanelHostMenu.ButtonSetBlindClick", "input PanelSetBlind(Clone)/goSlider 0.5");
		// The slider at 0.5 gives a blind of 1.000.
		Assert.Equal("1.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("call PanelKoinSlider.ButtonOkClick");
		Until(() => Text("LabelTableInfo") == "TLMN / Cược:1K");
		// bob receives the new blind on service 70.
		Assert.Equal(1000, bob.Next<CommonVectorValue>(70).lstIntValue[0]);
		Do("click GameBottomMenu/PanelGameAction/Group0/Action7", "call PanelHostMenu.ButtonKickClick", "click \"CellSelection(Clone)#1\"");
		var kick = bob.Next<CommonVectorValue>(52);
		// bob receives service 52 with his name and 1 when he is kicked.
		Assert.Equal(("bob", 1L), (kick.lstStringValue[0], kick.lstIntValue[0]));
		Until(() => Player.Find("Avatar3h") == null && Shown("Bob đã bị kick"));
	}

	[Fact]
	public void KickedPlayerIsBackAtTables()
	{
		using var alice = Join("alice");
		Sit("bob");
		// alice is host and sends kick (60) with bob's name.
		alice.Send(60, Str("bob"));
		Until(() => Scene == "SceneTables" && Shown("Bạn bị kick khỏi bàn"));
	}

	[Fact]
	public void TopMenuRegistersExitOpensTopupAndSlides()
	{
		Sit("alice");
		Do("call GameScriptFactory.ButtonRegExitClick");
		Until(() => Shown("Bạn đã đăng ký rời bàn khi ván chơi kết thúc!"));
		Assert.Equal("img_check", Player.Find("goSpriteTick").GetComponent<UISprite>().spriteName);
		Do("call GameScriptFactory.ButtonRegExitClick");
		Until(() => Shown("Bạn đã huỷ đăng ký rời bàn!"));
		Assert.Equal("img_uncheck", Player.Find("goSpriteTick").GetComponent<UISprite>().spriteName);
		// The second toggle cancels the registration, so isRegExit is false again.
		Assert.False(Table<GameTienlen>().isRegExit);
		Do("call GameScriptFactory.ButtonTopupClick");
		Assert.NotNull(Player.Find("PanelTopup"));
		Do("key escape");
		// After escape, the top menu slides until its arrow sprite is Menu_Up.
		Until(() => Player.Find("goBtnMenu/Sprite")?.GetComponent<UISprite>().spriteName == "Menu_Up");
		Assert.NotNull(Player.Find("goMenuBox"));
	}

	[Fact]
	public void LeavingEmptiesTheSeatAndPassesTheHost()
	{
		using var alice = Join("alice");
		Sit("bob");
		Until(() => Name("Avatar9h") == "Alice");
		// Mid-hand, leaving asks first.
		var table = Table<GameTienlen>();
		// mMePlaying on the Gamb4Scene base is set by reflection to simulate being mid-hand, which
		// makes back ask for confirmation.
		var mePlaying = typeof(Gamb4Scene).GetField("mMePlaying", BindingFlags.Instance | BindingFlags.NonPublic);
		mePlaying.SetValue(table, true);
		Do("call GameScriptFactory.ButtonBackClick");
		Assert.NotNull(Player.Find("PanelConfirmBox(Clone)"));
		Do("call ConfirmBoxScript.ButtonNoClick");
		Assert.Equal("SceneGame4", Scene);
		// alice leaves, so bob becomes host and gets the start button.
		alice.Send(52, null);
		Until(() => Player.Find("Avatar9h") == null && Shown("Bạn đã thành chủ bàn"));
		Assert.NotNull(Player.Find("GameBottomMenu/PanelGameAction/Group0/Bắt đầu"));
		// Once not playing, back leaves without asking.
		mePlaying.SetValue(table, false);
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Scene == "SceneTables");
	}

	[Fact]
	public void NineSeatsSitChatAndLeave()
	{
		Sit("alice", "Button3CayClick", "SceneGame3CayChuong");
		using var bob = Join("bob", "bacaychuong", 1000);
		// At nine-seat tables the player's own seat is Avatar0 and bob's is Avatar1; their bubbles
		// use 6H and 9H.
		Until(() => Name("Avatar1") == "Bob");
		Assert.Equal("Alice", Name("Avatar0"));
		bob.Send(50, Str("yo"));
		Until(() => Text("PanelEffect/PopChat9H(Clone)/goText") == "yo");
		Do("call GameScriptFactory.ButtonChatClick", "input PanelChat/TextChat hi", "call PanelChat.ButtonSendClick");
		Assert.Equal("hi", Text("PanelEffect/PopChat6H(Clone)/goText"));
		bob.Send(52, null);
		Until(() => Player.Find("Avatar1") == null);
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Scene == "SceneTables");
	}

	[Fact]
	public void SeatMappingPutsOwnSeatAtSixHour()
	{
		var four = new GameObject("four").AddComponent<GameTienlen>();
		Hashtable Map4(int own)
		{
			Invoke(four, "CalculateGamePostionMapping", own);
			return (Hashtable)Field(four, "mapServerPosToClientPos");
		}
		// With own seat 0 the mapping fits (seat − own + 6) mod 12. For example, seat 9 gives (9 −
		// 0 + 6) mod 12 = 3.
		Assert.Equal(new[] { (0, 6), (9, 3), (6, 0), (3, 9) }, new[] { 0, 9, 6, 3 }.Select(s => (s, (int)Map4(0)[s])));
		// With own seat 3: seat 9 gives (9 − 3 + 6) mod 12 = 0.
		Assert.Equal(new[] { (3, 6), (0, 3), (9, 0), (6, 9) }, new[] { 3, 0, 9, 6 }.Select(s => (s, (int)Map4(3)[s])));
		// A seat that is not one of the four leaves the seats as they are.
		Assert.All(new[] { 6, 3, 0, 9 }, s => Assert.Equal(s, (int)Map4(5)[s]));
		var nine = new GameObject("nine").AddComponent<GameBacayChuong>();
		Hashtable Map9(int own)
		{
			Invoke(nine, "CalculateGamePostionMapping", own);
			return (Hashtable)Field(nine, "mapServerPosToClientPos");
		}
		// With own seat 7, seat s maps to (s + 2) % 9, so seat 7 lands at 0 (Avatar0).
		Assert.Equal(Enumerable.Range(0, 9).Select(s => (s + 2) % 9), Enumerable.Range(0, 9).Select(s => (int)Map9(7)[s]));
		// Seat 12 is outside 0-8, so the mapping stays the identity.
		Assert.All(Enumerable.Range(0, 9), s => Assert.Equal(s, (int)Map9(12)[s]));
	}

	[Fact]
	public void KickListLeavesSelfOutAndNamesByUsernameWithoutScreenName()
	{
		Sit("alice");
		var players = new ArrayList();
		foreach (var (user, screen) in new[] { ("alice", "Alice"), ("zed", ""), ("yan", "Yan") })
			players.Add(new BasePlayer(user, screen, 0, 0, 0, false, false, 0, "", 0));
		// The list holds alice (the player), zed without a screen name, and Yan.
		Invoke(Table<GameTienlen>(), "ShowKickDialog", players);
		// The dialog's cells are built during the next frame.
		Player.Frame();
		Assert.Equal("zed", Text("PanelSelection(Clone)/Box/Scroll View/CellSelection(Clone)#1/LabelTitle"));
		Assert.Equal("Yan", Text("PanelSelection(Clone)/Box/Scroll View/CellSelection(Clone)#2/LabelTitle"));
		// Only two cells exist, because the player's own entry is left out.
		Assert.Null(Player.Find("PanelSelection(Clone)/Box/Scroll View/CellSelection(Clone)#3"));
	}

	[Fact]
	public void ServerRefusesWhatOnlyTheHostOrAReadyTableMayDo()
	{
		// alice opens a new table of game code "sam" alone, so she is its host.
		using var alice = Join("alice", "sam");
		string Refusal(Wire w, int service, object msg)
		{
			w.Send(service, msg);
			return w.Next<CommonString>(64000).value;
		}
		Assert.Equal("Cần ít nhất 2 người chơi để bắt đầu", Refusal(alice, 54, null));
		using var bob = Join("bob", "sam");
		// bob is not host, so each host-only service gets the same refusal.
		foreach (var (service, msg) in new (int, object)[] { (54, null), (60, Str("alice")), (70, new CommonInt { value = 500 }), (73, Str("x")), (74, new CommonInt { value = 3 }), (91, new CommonInt { value = 1 }) })
			Assert.Equal("Bạn không phải chủ bàn", Refusal(bob, service, msg));
		Assert.Equal("Không có người chơi này trong bàn", Refusal(alice, 60, Str("alice")));
		Assert.Equal("Mức cược không hợp lệ", Refusal(alice, 70, new CommonInt { value = 0 }));
		Assert.Equal("Số người chơi không hợp lệ", Refusal(alice, 74, new CommonInt { value = 1 }));
		Assert.Equal("Còn người chơi chưa sẵn sàng", Refusal(alice, 54, null));
		// A player who leaves ready comes back not ready.
		bob.Send(53, null);
		alice.Next<CommonVectorValue>(53);
		bob.Send(52, null);
		alice.Next<CommonVectorValue>(52);
		// bob rejoins the same table and is not ready again.
		Join(bob, "sam", 100);
		Assert.Equal("Còn người chơi chưa sẵn sàng", Refusal(alice, 54, null));
		bob.Send(53, null);
		alice.Next<CommonVectorValue>(53);
		// Both players are ready, so this start begins the game, and the next two requests are
		// refused as in-play.
		alice.Send(54, null);
		Assert.Equal("Không thể đổi mức cược khi đang chơi", Refusal(alice, 70, new CommonInt { value = 500 }));
		Assert.Equal("Ván chơi đang diễn ra", Refusal(alice, 54, null));
	}
}
