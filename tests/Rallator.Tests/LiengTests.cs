using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using Xunit;
using static Screen;

// The Lieng table's jobs, run as the player runs them: one player in the player, the others on
// wire connections, each test on a server stand-in of its own (hands move balances).
[Collection("RallatorContext")]
public class LiengTests : IDisposable
{
	const string Action = "GameBottomMenu/PanelGameAction/";
	readonly GameServer own = Own();
	readonly List<Wire> wires = new List<Wire>();

	public void Dispose()
	{
		Screen.End();
		foreach (var w in wires) w.Dispose();
		own.Stop();
	}

	// A player on a connection of its own, seated at a table of the game code and blind.
	internal static Wire Seat(GameServer server, string user, string code, long blind)
	{
		var w = new Wire(server.Port, user, user + "123");
		var join = Wire.Ints(blind, blind);
		join.lstStringValue.Add(code);
		w.Send(351, join);
		w.Next<CommonInt>(68);
		return w;
	}

	Wire Sit(string user)
	{
		wires.Add(Seat(own, user, "lieng", 100));
		return wires.Last();
	}

	// The player logs in and takes the first table of Lieng.
	void Join(string user)
	{
		Begin(own);
		Lobby(user, user + "123");
		Until(() => Text("goLabelName") == char.ToUpper(user[0]) + user.Substring(1));
		Do("call GamesScene.ButtonLiengClick");
		Until(() => Scene == "SceneTables" && Text("goTable5/LabelMoney") == "10K");
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "Liêng/ Cược:100");
	}

	// The player (alice, the host) starts a hand with bob ready.
	Wire Deal()
	{
		Join("alice");
		return Start();
	}

	Wire Start()
	{
		var bob = Sit("bob");
		bob.Send(53, null);
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Sẵn sàng");
		Do($"click \"{Action}Group0/Bắt đầu\"");
		Until(() => Player.Find(Action + "Group5/Theo") != null);
		return bob;
	}

	// alice (the host, on the wire) starts a hand with the player ready and calls: the player is on turn.
	Wire Called(string user)
	{
		var alice = Sit("alice");
		Join(user);
		Do($"click \"{Action}Group2/Sẵn sàng\"");
		alice.Next<CommonVectorValue>(53);
		alice.Send(54, null);
		alice.Next<CommonVectorValue>(54);
		alice.Send(76, new CommonInt { value = 0 });
		Until(() => Player.Find(Action + "Group5/Theo") != null);
		return alice;
	}

	static int[] Cards(string panel) => Player.Find(panel).GetComponentsInChildren<CardScript>().Select(c => c.cardId).ToArray();

	static string Pop(string prefab) => Text($"PanelEffect/{prefab}(Clone)/goText");

	[Fact]
	public void JoinSeatsTheNewcomerAtSixWithReady()
	{
		Sit("alice");
		Join("bob");
		Assert.Equal("SceneGame4", Scene);
		Assert.Equal("Bob", Text("Avatar6h/BgrName/Label Name"));
		Assert.Equal("Alice", Text("Avatar9h/BgrName/Label Name"));
		Assert.NotNull(Player.Find("Avatar9h/SpriteHost"));
		Assert.NotNull(Player.Find(Action + "Group2/Sẵn sàng"));
	}

	// The host's start deals: own cards turn up with their title, the other seat's stay down.
	[Fact]
	public void StartDealsOwnCardsUpAndTheOthersDown()
	{
		Join("alice");
		Assert.NotNull(Player.Find(Action + "Group0/Action5"));
		var bob = Start();
		Assert.Equal("alice", bob.Next<CommonVectorValue>(54).lstStringValue[0]);
		Until(() => Cards("PanelCard6h").Length == 3 && Cards("PanelCard6h").All(c => c >= 0));
		Until(() => Pop("PopChat6H") != null);
		Assert.Matches("^(Sáp|Liêng|Ảnh|\\d điểm)$", Pop("PopChat6H"));
		Assert.Equal(new[] { -1, -1, -1 }, Cards("PanelDeck"));
		Assert.Equal(new[] { "100", "100" }, Player.Find("PanelDeck").GetComponentsInChildren<PotBlind>().Select(p => p.goLabelKoin.GetComponent<UILabel>().text));
		Assert.NotNull(Player.Find(Action + "Group5/Tố"));
		Assert.NotNull(Player.Find(Action + "Group5/Úp bỏ"));
	}

	// Tố opens at 1.000 on a minimum of 0, up to the minimum and blind × cap; a call shows
	// "Theo", a raise "Tố n" and grows the pot; a fold ends a hand of two.
	[Fact]
	public void BetsShowCallRaiseAndFold()
	{
		var bob = Deal();
		Do($"click \"{Action}Group5/Tố\"");
		Until(() => Player.Find("PanelSetBlind(Clone)") != null);
		Assert.Equal("1.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("input PanelSetBlind(Clone)/goSlider 1");
		Assert.Equal("2.000", Text("PanelSetBlind(Clone)/goLabelKoin"));
		Do("call PanelKoinSlider.ButtonCancelClick", $"click \"{Action}Group5/Theo\"");
		Assert.Equal(new long[] { 0, 0 }, bob.Next<CommonVectorValue>(76).lstIntValue);
		Until(() => Pop("PopChat6H") == "Theo ");
		bob.Send(76, new CommonInt { value = 2000 });
		Until(() => Pop("PopChat3H") == "Tố 2000");
		Assert.Equal("2.100", Text("PanelDeck/PotBlind(Clone)/goLabelKoin"));
		Do($"click \"{Action}Group5/Úp bỏ\"");
		Until(() => Pop("PopChat6H") == "Úp bỏ");
		Assert.Equal(100, bob.Next<GambResultResponse>(62).lstResult.Single(r => r.username == "bob").money);
	}

	// Everyone called: the hands turn up, balances follow the result, and a non-host is ready
	// for the next hand again.
	[Fact]
	public void EndShowsHandsThenBobIsReadyAgain()
	{
		var alice = Called("bob");
		Do($"click \"{Action}Group5/Theo\"");
		var bob = alice.Next<GambResultResponse>(62).lstResult.Single(r => r.username == "bob");
		Until(() => Cards("PanelDeck").Length == 3 && Cards("PanelDeck").All(c => c >= 0));
		Until(() => Text("GameTopMenu/Menu/BoxMenu/ButtonBalance/Label") == RallatorUtil.FormatCurrency(bob.balance));
		Assert.Equal(RallatorUtil.FormatCurrency(bob.balance), Text("Avatar6h/BgrName/Label Koin"));
		Assert.Equal(200000 + bob.money, bob.balance);
		Until(() => Player.Find(Action + "Group1/Bỏ sẵn sàng") != null);
		Assert.Equal(1, alice.Next<CommonVectorValue>(53, r => r.lstStringValue[0] == "bob").lstIntValue[0]);
	}

	// carol (2.000) has 100 in: a raise of 2.000 would take her past the balance.
	[Fact]
	public void RaiseOverTheBalanceIsRefused()
	{
		var alice = Called("carol");
		Do($"click \"{Action}Group5/Tố\"");
		Until(() => Player.Find("PanelSetBlind(Clone)") != null);
		Do("input PanelSetBlind(Clone)/goSlider 1", "call PanelKoinSlider.ButtonOkClick");
		Until(() => Shown("Bạn không đủ tiền để đặt cược"));
		Assert.DoesNotContain(alice.All<CommonVectorValue>(76), r => r.lstStringValue[0] == "carol");
	}

	[Fact]
	public void HostSetsTheBlindAndKicks()
	{
		Join("alice");
		var bob = Sit("bob");
		Until(() => Text("Avatar3h/BgrName/Label Name") == "Bob");
		Do($"click \"{Action}Group0/Action5\"", "call PanelHostMenu.ButtonSetBlindClick", "input PanelSetBlind(Clone)/goSlider 0.2", "call PanelKoinSlider.ButtonOkClick");
		Assert.Equal(500, bob.Next<CommonVectorValue>(70).lstIntValue[0]);
		Until(() => Shown("Bàn thay đổi mức cược mới: 500"));
		Assert.Equal("Liêng/ Cược:500", Text("LabelTableInfo"));
		Do($"click \"{Action}Group0/Action5\"", "call PanelHostMenu.ButtonKickClick", "click \"CellSelection(Clone)\"");
		var kick = bob.Next<CommonVectorValue>(52);
		Assert.Equal(new[] { "bob", "alice", "" }, kick.lstStringValue);
		Assert.Equal(1, kick.lstIntValue[0]);
		Until(() => Shown("Bob đã bị kick"));
		Assert.Null(Player.Find("Avatar3h"));
	}

	// Mid-hand the back button only asks; between hands it leaves, and bob becomes host.
	[Fact]
	public void LeaveAsksMidHandAndEmptiesTheSeatAfter()
	{
		var bob = Deal();
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Player.Find("PanelConfirmBox(Clone)") != null);
		Do("call ConfirmBoxScript.ButtonNoClick", $"click \"{Action}Group5/Theo\"");
		bob.Next<CommonVectorValue>(76);
		bob.Send(78, null);
		bob.Next<GambResultResponse>(62);
		Assert.Empty(bob.All<CommonVectorValue>(52));
		Until(() => Pop("PopChat3H") == "Úp bỏ" && Player.Find("Avatar3h/goTime") == null);
		Do("call GameScriptFactory.ButtonBackClick");
		Until(() => Scene == "SceneTables");
		Assert.Equal(new[] { "alice", "bob", "" }, bob.Next<CommonVectorValue>(52).lstStringValue);
	}

	// Each value's title through one result: the fold (-1) leaves the seat's title as it was.
	[Fact]
	public void ResultTitlesEachHandValue()
	{
		Join("alice");
		foreach (var user in new[] { "bob", "carol", "dave" }) Sit(user);
		Until(() => Text("Avatar9h/BgrName/Label Name") == "Dave");
		var result = new GambResultResponse();
		foreach (var (user, point) in new[] { ("alice", 3000), ("bob", 2000), ("carol", 1000), ("dave", 7), ("dave", -1) })
			result.lstResult.Add(new GambPlayerResult { username = user, point = point });
		Player.Find("UI Root").GetComponent<GameLieng>().OnDispatch(new KEvent(PMConst.GameResult, result));
		Until(() => Text("Avatar9h/BgrName/Label Name") == "7 điểm");
		Assert.Equal(new[] { "Sáp", "Liêng", "Ảnh", "7 điểm" }, new[] { "6h", "3h", "12h", "9h" }.Select(a => Text($"Avatar{a}/BgrName/Label Name")));
		Assert.Equal("7 điểm", Pop("PopChat9H"));
	}
}
