using System;
using System.Linq;
using GameServerStandIn;
using rallator.proto;
using UnityEngine;
using Xunit;
using static Screen;

// The jobs of the lobby panels (my info, inbox, top up, gift code, cash out, transfer, help,
// reconnect, update), each on a server stand-in of its own, as their balances and inboxes change.
[Collection("RallatorContext")]
public class LobbyPanelTests : IDisposable
{
	/// <summary>
	/// Ends the screen session after each test, so the next test starts again from Begin.
	/// </summary>
	public void Dispose() => Screen.End();

	/// <summary>
	/// Wraps Screen.Log as a string, so the assertions can call Contains on it directly.
	/// </summary>
	static string Log => Screen.Log.ToString();

	/// <summary>
	/// Counts matching labels across every root instead of testing for presence, because an earlier
	/// copy of the same refusal text can still be on screen; PanelsRefuseIncompleteInput waits for
	/// 1 and then 2.
	/// </summary>
	static int Count(string text) => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Count(l => l.text == text);

	// Logs in (no name: quick, as the device) and waits for the lobby's more config (20006), which hides the ticket badge.
	static void Enter(string user = "", string password = "")
	{
		Login(user, password);
		if (user == "") Do("call LoginScene.ButtonLoginQuickClick");
		// Waiting for the badge to disappear, and not only for the scene, means the config has
		// been handled before the test takes its first step.
		Until(() => Scene == "SceneGames" && Player.Find("goTicketNotify") == null);
	}

	[Fact]
	public void MyInfoShowsAccountWithRank()
	{
		Begin(Own());
		Enter("alice", "alice123");
		Do("call GamesScene.ButtonInfoClick");
		// The rank is awaited first; the other labels are then read once.
		Until(() => Text("PanelMyInfo/goRank") == "Xếp hạng 2");
		Assert.Equal("Alice", Text("PanelMyInfo/goScreenName"));
		Assert.Equal("Id: 1", Text("PanelMyInfo/goId"));
		Assert.Equal("500.000", Text("PanelMyInfo/goBalance"));
		Assert.Equal("Số điện thoại: 0912345678", Text("PanelMyInfo/goLabelPhone"));
		Do("call PanelMyInfoScript.ChangeAvatar");
		Assert.Contains("uploadAvatar(alice)", Log);
	}

	[Fact]
	public void QuickLoginChoosesGenderThenAsksPhone()
	{
		Begin(Own());
		Enter();
		Until(() => Player.Find("PanelGender") != null);
		Do("call PanelSelectGender.ButtonMaleClick", "call PanelSelectGender.ButtonUpdateClick");
		Until(() => Shown("Cập nhật thông tin thành công!"));
		Assert.Equal("ava_boy", Player.Find("goDefaultAvatar").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Player.Find("PanelUpdatePhone(Clone)"));
		// Dropping the socket and restarting the player acts as a fresh launch, and the second
		// quick login must find the same device account; a gender of 1 shows that the male choice
		// was kept.
		RallatorContext.GetInstance().session.DisconnectSocket();
		Player.Start();
		Enter();
		Assert.Equal(1, RallatorContext.GetInstance().mInfo.gender);
	}

	[Fact]
	public void PhoneIsActivatedByTheDevice()
	{
		Begin(Own());
		Enter("carol", "carol123");
		Until(() => Player.Find("PanelUpdatePhone(Clone)") != null);
		Do("call PanelUpdatePhone.ButtonUpdatePhoneClick");
		// The phone update only hands off to the device's phone login, which is seen in the log;
		// activation then goes out as an SMS and is completed by the device reply passed to
		// AndroidLoggedByPhone.
		Assert.Contains("loginByPhone(hi)", Log);
		Do("call GamesScene.ButtonInfoClick", "call PanelMyInfoScript.ButtonActiveClick");
		Assert.Contains("sendSms(sms:8085&body=DK carol)", Log);
		// The argument is the reply as a status, a separator and a phone number;
		// ServerRefusesShortBalanceBadPhoneAndUsedCode sends a number without the leading zero and
		// gets a refusal.
		Do("call GamesScene.AndroidLoggedByPhone 1@@@0912000111");
		Until(() => Shown("Bạn đã kích hoạt thành công số điện thoại. Số điện thoại của bạn là: 0912000111"));
		Until(() => Player.Find("PanelMyInfo") == null);
		Do("call GamesScene.ButtonInfoClick");
		Until(() => Text("PanelMyInfo/goLabelPhone") == "Số điện thoại: 0912000111");
	}

	[Fact]
	public void InboxNoticeIsReadThenDeleted()
	{
		Begin(Own());
		Enter("alice", "alice123");
		// A cash-out sent straight on the session puts a notice in the inbox without going through
		// the panels; the badge count of 1 shows that it arrived.
		RallatorContext.GetInstance().session.CardCashout("VTT", 10000, 1);
		Until(() => Text("goInboxNotify/Label") == "1");
		Do("call GamesScene.ButtonMessageClick");
		Until(() => Player.Find("CellMessage(Clone)") != null);
		Do("click \"CellMessage(Clone)\"");
		Assert.Equal("Hủy đổi thưởng", Text("PanelReadMessage(Clone)/Box/SpriteTitle/LabelTitle"));
		// Opening the message is what removes the badge.
		Until(() => Player.Find("goInboxNotify") == null);
		Do("call PanelReadMessage.ButtonDeleteMsgClick", "call PanelMessageScript.ClosePopup");
		Assert.Null(Player.Find("CellMessage(Clone)"));
		Until(() => Player.Find("PanelMessage") == null);
		Do("call GamesScene.ButtonMessageClick");
		// The player runs before the check, so that a reopened list has time to fill and the
		// deletion is seen to hold.
		Player.Run(1);
		Assert.Null(Player.Find("CellMessage(Clone)"));
	}

	[Fact]
	public void TopUpOffersChannelsAndRefusesUnpaidCard()
	{
		Begin(Own());
		Enter("alice", "alice123");
		Do("call GamesScene.ShowGameTopup");
		// The four channel toggles are numbered #1 to #4 in this order, and later steps pick a
		// channel by that index.
		Assert.Equal(new[] { "Nạp thẻ", "Tin nhắn", "IAP", "Giftcode" }, Enumerable.Range(1, 4).Select(i => Text($"goScrollActionTopup/ButtonToggle(Clone)#{i}/Label")));
		Do("click \"goScrollActionTopup/ButtonToggle(Clone)#2\"", "click \"goScrollSms/ItemCharge(Clone)\"");
		Assert.Contains("sendSms(sms:8085&body=NAP 1)", Log);
		Assert.Null(Player.Find("goScrollIap/ItemCharge(Clone)"));
		Do("click \"goScrollActionTopup/ButtonToggle(Clone)#1\"", "input InputCardCode 123456789012", "input InputCardSeries 98765", "call PanelTopUp.BtnDoChargeXuClick");
		// The refusal quotes the current balance, and the context balance stays at 500000.
		Until(() => Shown("Nạp thẻ không thành công: thẻ chưa được thanh toán\n -Số Za hiện tại:500.000"));
		Assert.Equal(500000, RallatorContext.GetInstance().mInfo.balance);
	}

	[Fact]
	public void RecoverPasswordByPhoneLogsInWithNewPassword()
	{
		Begin(Own("recoverbyphone"));
		Login("", "");
		Do("call LoginScene.ButtonRecoverClick", "input PanelRecoverPwd/Box/TextUsername bob", "call PanelRecoverPwd.ButtonGoToClick");
		Assert.Contains("loginByPhone(hi)", Log);
		Do("call LoginScene.AndroidLoggedByPhone 1@@@0912345678");
		Until(() => Shown("Số điện thoại không đúng với tài khoản"));
		Assert.Equal("SceneLogin", Scene);
		Do("call LoginScene.AndroidLoggedByPhone 1@@@0987654321");
		Until(() => Scene == "SceneGames" && Text("goLabelName") == "Bob");
		Assert.NotNull(Player.Find("PanelChangePwd"));
	}

	[Fact]
	public void GiftCodeAddsToBalance()
	{
		Begin(Own());
		Enter("alice", "alice123");
		Do("call GamesScene.ShowGameTopup", "click \"goScrollActionTopup/ButtonToggle(Clone)#4\"", "input InputGiftcode QUATANG", "call PanelTopUp.BtnUseGiftClick");
		Until(() => Shown("Bạn nhận được 10.000 Za từ mã quà tặng QUATANG. Tài khoản hiện tại của bạn là: 510.000"));
		// Both balance labels are checked: goLabelBlance is read at once, while goLabelBalance is
		// awaited.
		Assert.Equal("510.000", Text("goLabelBlance"));
		Until(() => Text("goLabelBalance") == "510.000");
	}

	[Fact]
	public void CashOutIsListedThenRefunded()
	{
		Begin(Own());
		Enter("alice", "alice123");
		Do("call GamesScene.ButtonExchangeClick", "click \"CellCardCashout(Clone)\"", "call ConfirmBoxScript.ButtonYesClick");
		Until(() => Shown("Bạn đã đổi Thẻ Viettel 10.000 với giá 12.000 Za."));
		Until(() => Text("goInboxNotify/Label") == "1");
		Assert.Equal("500.000", Text("goLabelBlance"));
		// The history tab is the third toggle; its cell shows the card's name and the price paid.
		Do("click \"goScrollActionCashout/ButtonToggle(Clone)#3\"");
		Until(() => Text("CellCashoutHistory(Clone)/LabelName") == "Thẻ Viettel 10.000");
		Assert.Equal("12.000", Text("CellCashoutHistory(Clone)/LabelXu"));
	}

	[Fact]
	public void TransferReachesTheOtherPlayerAtTheRate()
	{
		var server = Own();
		Begin(server);
		Enter("alice", "alice123");
		// A second account on a wire connection receives the transfer; using var disposes it when
		// the test ends.
		using var bob = new Wire(server.Port, "bob", "bob123");
		Do("call GamesScene.ShowGameTopup", "call PanelTopUp.BtnTransferClick", "input InputIdReceive 2", "call PanelTopUp.BtnDoSearchClick");
		Until(() => Text("GroupTransfer/Avatar/Label Name") == "Bob");
		Do("input GroupTransfer/InputValue 10000", "input GroupTransfer/InputDescription \"tra no\"", "call PanelTopUp.BtnDoTransferClick");
		// The sender's balance drops by the full 10.000 (500.000 to 490.000).
		Until(() => Shown("Bạn đã chuyển 10.000 Za cho Bob") && Text("goLabelBlance") == "490.000");
		// The receiver's balance, pushed on message 25, is 209500: 10000 × 0.95 = 9500 credited on
		// top of 200000.
		Assert.Equal(209500, bob.Next<CommonVectorValue>(25).lstIntValue[0]);
		Do("click \"goScrollActionTransfer/ButtonToggle(Clone)#2\"");
		Until(() => Text("CellXuReceive(Clone)/LabelContent") == "-10.000 Za: tra no");
		// Message 3517 with 0 asks for the receiver's messages; the single entry carries the
		// credited 9.500 and the description.
		bob.Send(3517, Wire.Ints(0));
		Assert.Equal("+9.500 Za: tra no", bob.Next<ListMessageResponse>(3517).lstMessage.Single().message);
	}

	[Fact]
	public void HelpFanPageAndHotline()
	{
		Begin(Own());
		Enter("alice", "alice123");
		Do("call GamesScene.ButtonHelpClick");
		Until(() => Player.Find("PanelWebview(Clone)") != null);
		// Help opens in an in-app web view, while the fan page and the hotline go to the system
		// URL opener; all three are checked only by their log lines.
		Assert.Contains("WebViewObject.LoadURL https://www.example.com/help/dieukhoan.html", Log);
		Do("call GamesScene.ButtonFbClick", "call GamesScene.ButtonPhoneClick");
		Assert.Contains("OpenURL: https://www.facebook.com/examplegamepage/", Log);
		Assert.Contains("OpenURL: tel://", Log);
	}

	[Fact]
	public void LobbyReconnectsWhenServerComesBack()
	{
		var server = Own();
		Begin(server);
		Enter("alice", "alice123");
		server.Stop();
		new GameServer().Start(server.Port);
		Until(() => Scene == "SceneLogin" && Player.Find("PanelReConnected(Clone)") != null);
		Do("call PanelReConnected.ButtonYesClick");
		Until(() => Scene == "SceneGames");
	}

	[Theory]
	[InlineData("1.5.0 1.0.0", "SceneGames")]
	[InlineData("1.5.0 1.5.0", "SceneLogin")]
	public void NewerVersionOffersUpdate(string versions, string after)
	{
		// Traced cases: with 1.5.0 1.0.0, closing the prompt leads to SceneGames; with 1.5.0 1.5.0
		// the client stays on SceneLogin.
		Begin(Own("version " + versions + " https://www.example.com/download/"));
		Login("alice", "alice123");
		Until(() => Player.Find("PanelUpdate(Clone)") != null);
		Assert.Contains("1.5.0", Text("PanelUpdate(Clone)/lmessage"));
		Do("call PanelUpdate.aceptUpdate");
		Assert.Contains("OpenURL: https://www.example.com/download/", Log);
		Do("call PanelUpdate.onClose");
		Until(() => Player.Find("PanelUpdate(Clone)") == null);
		// One more frame lets any scene change that follows the close take effect before Scene is
		// read.
		Player.Frame();
		Assert.Equal(after, Scene);
	}

	[Fact]
	public void PanelsRefuseIncompleteInput()
	{
		Begin(Own());
		Enter();
		Until(() => Player.Find("PanelGender") != null);
		// The steps send incomplete forms in turn: no gender, empty card fields, an empty gift
		// code, mismatched ids, an empty description and a non-numeric value.
		Do("call PanelSelectGender.ButtonUpdateClick");
		Until(() => Shown("Chưa lựa chọn giới tính!"));
		Do("call GamesScene.ShowGameTopup", "call PanelTopUp.BtnDoChargeXuClick");
		Until(() => Count("Chưa nhập đủ giá trị!") == 1);
		Do("click \"goScrollActionTopup/ButtonToggle(Clone)#4\"", "call PanelTopUp.BtnUseGiftClick");
		Until(() => Count("Chưa nhập đủ giá trị!") == 2);
		// Ids 2 and 3 differ, so the mismatch is reported even though every field is filled.
		Do("call PanelTopUp.BtnTransferClick", "input InputIdReceive 2", "input InputReIdReceive 3", "input GroupTransfer/InputValue 100",
			"input GroupTransfer/InputDescription x", "call PanelTopUp.BtnDoTransferClick");
		Until(() => Shown("Id không đồng nhất! "));
		Do("input InputReIdReceive 2", "input GroupTransfer/InputDescription \"\"", "call PanelTopUp.BtnDoTransferClick");
		Until(() => Shown("Chưa nhập đủ thông tin để thực hiện chuyển Za!"));
		Do("input GroupTransfer/InputValue abc", "input GroupTransfer/InputDescription x", "call PanelTopUp.BtnDoTransferClick");
		Until(() => Shown("Nhập sai giá trị chuyển!"));
	}

	[Fact]
	public void ServerRefusesShortBalanceBadPhoneAndUsedCode()
	{
		Begin(Own());
		Enter("carol", "carol123");
		// This account starts with 2.000, too little for the card priced at 12.000.
		Do("call GamesScene.ButtonExchangeClick", "click \"CellCardCashout(Clone)\"", "call ConfirmBoxScript.ButtonYesClick");
		Until(() => Shown("Số dư không đủ để đổi thưởng"));
		// A transfer of 5000 exceeds the 2000 balance; the next one goes to id 3, which the
		// refusal shows is the sender's own id.
		RallatorContext.GetInstance().session.TranferXu(5000, 1, "x");
		Until(() => Shown("Số dư không đủ để chuyển"));
		RallatorContext.GetInstance().session.TranferXu(100, 3, "x");
		Until(() => Shown("Không thể chuyển Za cho chính mình"));
		Do("call GamesScene.AndroidLoggedByPhone 1@@@912000111");
		Until(() => Shown("Số điện thoại không hợp lệ"));
		Do("call PanelTopUp.BtnTopupClick", "click \"goScrollActionTopup/ButtonToggle(Clone)#4\"", "input InputGiftcode QUATANG", "call PanelTopUp.BtnUseGiftClick");
		// The gift code raises 2.000 by 10.000 to 12.000; the second use of the same code is
		// refused, and the balance stays at 12000.
		Until(() => Shown("Bạn nhận được 10.000 Za từ mã quà tặng QUATANG. Tài khoản hiện tại của bạn là: 12.000"));
		Do("call PanelTopUp.BtnUseGiftClick");
		Until(() => Shown("Mã quà tặng không hợp lệ hoặc đã được sử dụng"));
		Assert.Equal(12000, RallatorContext.GetInstance().mInfo.balance);
	}
}
