using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The Xoc dia table: its rules, the server's rounds played by wire connections, and the player's
// job with dave (a wire) holding the bank. Each test has a server of its own with its round times
// ("xocdia <first> <bet> <play> <call>") and a seed that makes the tosses the test picks.
[Collection("RallatorContext")]
public class XocdiaTests : IDisposable
{
	GameServer own;
	readonly List<Wire> wires = new List<Wire>();

	public void Dispose()
	{
		if (Scene != "") Screen.End();
		foreach (var w in wires) w.Dispose();
		own?.Stop();
	}

	// The seed whose tosses (four coins each) give these codes in turn.
	static int Seed(params int[] codes) => Enumerable.Range(0, 100000).First(n =>
	{
		var r = new System.Random(n);
		return codes.All(c => Enumerable.Range(0, 4).Count(_ => r.Next(2) == 1) == c);
	});

	void Serve(string times, params int[] codes) => own = Own("xocdia " + times, "seed " + Seed(codes));

	Wire Sit(string user)
	{
		wires.Add(LiengTests.Seat(own, user, "xocdia", 1000));
		return wires.Last();
	}

	static void Stake(Wire w, int door, long amount) => w.Send(202, Wire.Ints(door, amount, 0));

	static GambPlayerResult Result(Wire w, string user) => w.Next<GambResultResponse>(62).lstResult.Single(r => r.username == user);

	// A door wins on the codes its coins make: Chẵn on 0/2/4, Lẻ on 1/3, four white on 4, four red
	// on 0, three white on 3, one white on 1.
	[Fact]
	public void DoorsWinOnTheirCodes()
	{
		var table = new GameObject("UI Root").AddComponent<GameXocdia>();
		int[][] wins = { new[] { 0, 2, 4 }, new[] { 1, 3 }, new[] { 4 }, new[] { 0 }, new[] { 3 }, new[] { 1 } };
		for (int door = 0; door < 6; door++)
			for (int code = 0; code < 5; code++)
				Assert.Equal(wins[door].Contains(code), table.CheckGateWin(code, door));
		UnityHost.Reset();
	}

	// The bowl and a history cell show as many white coins as the code counts.
	[Fact]
	public void BowlAndHistoryShowTheWhiteCoins()
	{
		var bowl = new GameObject("goXocdia").AddComponent<XocdiaVIew>();
		var cell = new GameObject("xocdia_his").AddComponent<XocxocHisItem>();
		for (int code = 0; code < 5; code++)
		{
			bowl.ShowChanle(code);
			cell.ShowChanle(code);
			Assert.Equal(code, new[] { bowl.chanle_1, bowl.chanle_2, bowl.chanle_3, bowl.chanle_4 }.Count(c => c.GetComponent<UISprite>().spriteName == "xd_white"));
			Assert.Equal(code, Enumerable.Range(1, 4).Count(i => cell.transform.Find("xd_" + i).GetComponent<UISprite>().spriteName == "ConViTrang"));
		}
		UnityHost.Reset();
	}

	// The house's round: three white (code 3) pays Lẻ ×2 and three white one red ×4, the other doors
	// lose; a stake over the balance is refused.
	[Fact]
	public void HouseRoundPaysByTheDoorsWays()
	{
		Serve("0 1 30 1", 3);
		var alice = Sit("alice");
		var bob = Sit("bob");
		alice.Next<CommonVectorValue>(201);
		for (int door = 0; door < 6; door++) Stake(alice, door, 1000 * (door + 1));
		Stake(bob, 0, 200001);
		Assert.Equal("Bạn không đủ tiền để đặt cược", bob.Next<CommonString>(64000).value);
		Assert.Equal(2000 * 2 + 5000 * 4 - 21000, Result(alice, "alice").money);
	}

	// Dave holds the bank (alice has too little for it): he stakes nothing; chasing Chẵn gives its
	// stakes back; no call is Cân cửa; a sold door's unbought rest is told; the nets are his.
	[Fact]
	public void PlayerHostChasesCallsAndSells()
	{
		Serve("1 2 1 1", 1, 2, 2);
		var dave = Sit("dave");
		var alice = Sit("alice");
		alice.Send(208, null);
		Assert.Equal("Bạn cần ít nhất 1000000 để làm cái", alice.Next<CommonString>(64000).value);
		dave.Send(208, null);
		var host = alice.Next<CommonVectorValue>(208);
		Assert.Equal(new long[] { 0 }, host.lstIntValue);
		Assert.Equal(new[] { "dave" }, host.lstStringValue);

		dave.Next<CommonVectorValue>(201);
		Stake(dave, 0, 1000);
		Assert.Equal("Nhà cái không được đặt cược", dave.Next<CommonString>(64000).value);
		Stake(alice, 0, 3000);
		Stake(alice, 1, 1000);
		Assert.Equal(new long[] { 3000, 1000 }, dave.Next<CommonVectorValue>(205).lstIntValue);
		dave.Send(206, new CommonInt { value = 2 });
		Assert.Equal(new long[] { 2 }, alice.Next<CommonVectorValue>(206).lstIntValue);
		Assert.Equal(1000, Result(alice, "alice").money);
		Assert.Equal(-1000, Result(dave, "dave").money);

		dave.Next<CommonVectorValue>(201);
		Stake(alice, 0, 2000);
		dave.Next<CommonVectorValue>(205);
		Assert.Equal(-2000, Result(dave, "dave").money);

		dave.Next<CommonVectorValue>(201);
		Stake(alice, 0, 2000);
		dave.Next<CommonVectorValue>(205);
		dave.Send(203, null);
		Assert.Equal(new long[] { 0, 2000 }, alice.Next<CommonVectorValue>(203).lstIntValue);
		Assert.Equal(new long[] { 2000 }, alice.Next<CommonVectorValue>(207).lstIntValue);
		var last = Result(dave, "dave");
		Assert.Equal((-2000L, 4995000L), (last.money, last.balance));

		dave.Send(211, null);
		var rows = dave.Next<CommonVectorValue>(211).lstIntValue;
		Assert.Equal(new long[] { 1, 1, 2, -1000, 1, 0 }, rows.Take(6));
		Assert.Equal(new long[] { 2, 2, 1, -2000, 1, 0 }, rows.Skip(13).Take(6));
		Assert.Equal(new long[] { 3, 2, 5, -2000, 1, 0 }, rows.Skip(26).Take(6));
	}

	static string Gate(int door, string label) => Text($"goGrpBet/Gate{door}/{label}");

	static bool Effect(string sprite) => Player.Find("PanelEffect").GetComponentsInChildren<UISprite>().Any(e => e.spriteName == sprite);

	// Bob joins dave's table (dave holds the bank, seat 0: bob's Avatar8 has the host icon). The bowl
	// shakes, bob stakes Chẵn and four red; dave sells Lẻ, bob buys it on his panel ("Mua Lẻ", the
	// whole rest), which closes. The bowl opens on four red (code 0, counted Chẵn): bob wins against
	// dave, and his history row names his doors and the result.
	[Fact]
	public void BobBuysTheSoldDoorAndWinsAgainstTheHost()
	{
		Serve("2 4 30 10", 0);
		Begin(own);
		Lobby("bob", "bob123");
		Until(() => Text("goLabelName") == "Bob");
		Do("call GamesScene.GameXocidaClick");
		Until(() => Scene == "SceneTables" && Text("goTable1/LabelMoney") == "1K - 1M");
		var dave = Sit("dave");
		dave.Send(208, null);
		dave.Next<CommonVectorValue>(208);
		Do("call TablesScene.ButtonTable1Click");
		Until(() => Text("LabelTableInfo") == "Min/Max: 1.000/1M");
		Assert.Equal("Dave", Text("Avatar8/BgrName/Label Name"));
		Assert.NotNull(Player.Find("Avatar8/SpriteHost"));
		Assert.Null(Player.Find("Avatar0/SpriteHost"));

		var table = Player.Find("UI Root").GetComponent<GameXocdia>();
		var bowl = table.goXocdia.GetComponent<XocdiaVIew>();
		Until(() => table.mOnBet);
		Assert.Equal(XocdiaVIew.STATE_SHAKE, bowl.state);
		Assert.NotNull(Player.Find("GameBottomMenu/PanelGameAction/Group0/Hủy cược"));
		Do("click GameBottomMenu/Footer/BtnX2", "call GameXocdia.Bet 0", "click GameBottomMenu/Footer/BtnX1", "call GameXocdia.Bet 3");
		Until(() => Gate(0, "LabelMe") == "5.000" && Gate(3, "LabelMe") == "1.000");
		Assert.Equal(new long[] { 5000, 0 }, dave.Next<CommonVectorValue>(205).lstIntValue);
		Until(() => Effect("xd_caiho"));
		dave.Send(203, null);
		Until(() => Text("PanelXocdiaMuaCua/goBtnBuy/Label") == "Mua Lẻ");
		Assert.Equal("5.000", Text("PanelXocdiaMuaCua/goLabelMoney"));
		Do("call PanelXocdiaMuaCua.BtnBuyClick");
		Assert.Equal(new long[] { 1, 1, 5000, 0, 5000, 189000, 0 }, dave.Next<CommonVectorValue>(204).lstIntValue);
		Until(() => Player.Find("PanelXocdiaMuaCua") == null);
		Assert.Equal("5.000", Gate(1, "LabelMe"));

		var result = dave.Next<GambResultResponse>(62);
		Assert.Equal(new[] { (0, 15000L), (0, -15000L) }, result.lstResult.OrderBy(r => r.username).Select(r => (r.point, r.money)));
		Until(() => bowl.transform.localPosition.y == 300);
		Assert.All(new[] { 1, 2, 3, 4 }, i => Assert.Equal("xd_red", Player.Find($"goXocdia/chanle_{i}").GetComponent<UISprite>().spriteName));
		Until(() => Text("lblCoundChan") == "1");
		Assert.True(Effect("xd_tutudenchan"));
		Assert.Equal("ConViDo", Player.Find("xocdia_his(Clone)/xd_4").GetComponent<UISprite>().spriteName);
		Until(() => Text("Avatar0/BgrName/Label Koin") == "215.000");
		Assert.Equal("4.985.000", Text("Avatar8/BgrName/Label Koin"));

		Do("call GameXocdia.RequestMyHistoryClick");
		Until(() => Text("CellGameHistory(Clone)/LabelIndex") == "1");
		Assert.Equal("Cửa Chẵn: 5.000; Cửa Lẻ: 5.000; Tứ tử đỏ: 1.000; ", Text("CellGameHistory(Clone)/LabelBet"));
		Assert.Equal("0 trắng - 4 đỏ", Text("CellGameHistory(Clone)/LabelResult"));
		Assert.Equal("15.000", Text("CellGameHistory(Clone)/LabelReceive"));
	}
}
