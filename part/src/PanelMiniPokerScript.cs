/*
 * Runs a five-reel mini poker popup, handling its bets, free-spin tickets, spin results, auto-spin
 * and jackpot display. Start collects the reel panels. Dispatch routes server events to handlers
 * that unpack CommonVectorValue lists into fields. PullHandle pays with a ticket or the balance,
 * starts the reels, sends the spin request and sets onSpin. MiniPokerResult stores the cards,
 * winnings and new balance and hands each reel its card. Update waits for every reel to stop, then
 * ShowSpinResult grades the hand, shows the win, applies the stored balance, shows any jackpot
 * that arrived mid-spin and chains the next auto spin.
 */
using rallator.proto;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PanelMiniPokerScript : PopupBase
{

	/// <summary>
	/// Set by PullHandle and cleared by Update once every reel has stopped. While it is set, new
	/// spins are refused and BoomAward defers the jackpot popup.
	/// </summary>
	private bool onSpin = false;

	/// <summary>
	/// Bet-level selectors held in mCurrentDefaultKoin and chosen by X1–X3. Levels 1–3 map to
	/// bet1–bet3, ticket1–ticket3 and lstEventRate indexes 0–2.
	/// </summary>
	private const int DEFAULT_X1 = 1;
	private const int DEFAULT_X2 = 2;
	private const int DEFAULT_X3 = 3;
	private const int DEFAULT_X4 = 4;

	public GameObject goBoardResult;
	public GameObject goHu;
	public GameObject goLblSession;
	public GameObject goEvent;

	public GameObject mPotX1;
	public GameObject mPotX2;
	public GameObject mPotX3;
	public GameObject mLabelPotX1;
	public GameObject mLabelPotX2;
	public GameObject mLabelPotX3;
	public GameObject mLabelTicketX1;
	public GameObject mLabelTicketX2;
	public GameObject mLabelTicketX3;
	public GameObject mTicketX1;
	public GameObject mTicketX2;
	public GameObject mTicketX3;

	/// <summary>
	/// Game code passed to GetHuByGamecode in InitHu; X1–X3 switch it with the bet level.
	/// </summary>
	string mCurrentMiniPoker;

	/// <summary>
	/// Reel panels added by Start in order PanelSlot1..PanelSlot5, so reel i shows card i of each
	/// result.
	/// </summary>
	List<GameObject> lstGoSlot = new List<GameObject>();
	int mCurrentDefaultKoin = DEFAULT_X1;

	bool mAutoSpin = false;

	public GameObject goBtnAutoSpin;
	public GameObject goBtnAutoQuickSpin;

	/// <summary>
	/// Event multiplier for each bet level, indexed 0–2 for X1–X3, as filled by MiniGameEvent and
	/// MiniPokerJoin.
	/// </summary>
	private long[] lstEventRate = new long[3];
	/// <summary>
	/// Jackpot data kept by BoomAward when it arrives during a spin, so ShowSpinResult can show it
	/// after the reels stop; null when nothing is pending.
	/// </summary>
	private CommonVectorValue jackpot;

	private long eventStatus;

	/// <summary>
	/// Free spins left at the current level. PullHandle decrements it. It is reloaded from ticket1
	/// on join and from the level's ticket count on a level switch, while MiniPokerResult only
	/// refreshes ticket1–ticket3.
	/// </summary>
	private long mNumSpinFree = 0;
	private long mChipWon = 0;
	private int[] mLstCardIdResult = null; 
	/// <summary>
	/// Balance reported by the server, held until ShowSpinResult so the displayed balance only
	/// changes once the reels have stopped.
	/// </summary>
	private long mNewBalance = 0; 

	private long bet1 = 0;
	private long bet2 = 0;
	private long bet3 = 0;
	private long ticket1 = 0;
	private long ticket2 = 0;
	private long ticket3 = 0;

	public const long TYPE_NORMAL = 0;
	public const long TYPE_TICKET = 1;

	int STATE_NORMAL = 1;
	int STATE_AUTO = 2;
	int STATE_AUTO_QUICK = 3;

	/// <summary>
	/// Starts at 0; auto and quick auto each refuse to toggle while the other is active.
	/// </summary>
	int stateQuay = 0;

	public GameObject goHandleUp;
	public GameObject goHandleDown;


	/// <summary>
	/// Must run before any spin or result, since MachineSpin, Update and MiniPokerResult all walk
	/// lstGoSlot.
	/// </summary>
	void Start ()
	{
		mCurrentMiniPoker = "minipoker1";
		for (int i = 1; i <= 5; i++) {
			GameObject go = transform.Find ("Box/SlotBgr/PanelSlot" + i).gameObject;
			lstGoSlot.Add (go);
		}

		GameObject hu = transform.Find ("Box").gameObject;

		InitHu ();
	}

	/// <summary>
	/// Reassigns the atlas sprites each time the popup is enabled.
	/// </summary>
	void OnEnable ()
	{
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box").gameObject, "MiniPokerAtlas", "PokerBGAll");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/Handle/HandleUp").gameObject, "MiniPokerAtlas", "CanUp");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/Handle/HandleDown").gameObject, "MiniPokerAtlas", "Can_Down");

		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxFunction/BtnTop").gameObject, "TaixiuAtlas", "bt_Top");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxFunction/BtnHistory").gameObject, "TaixiuAtlas", "bt_LichSu");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxFunction/BtnHelp").gameObject, "TaixiuAtlas", "bt_HuongDan");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/ButtonClose").gameObject, "TaixiuAtlas", "bt_Close");

		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxAction/BtnAuto").gameObject, "MiniPokerAtlas", "bt_TuQuayNot");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxAction/BtnQuick").gameObject, "MiniPokerAtlas", "bt_Active");
        
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxAction/Sprite1").gameObject, "BaucuasvAtlas", "small_Shadown");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxAction/Sprite2").gameObject, "BaucuasvAtlas", "small_Shadown");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/BoxAction/Sprite3").gameObject, "BaucuasvAtlas", "small_Shadown");
	
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/Hu/HuMain/HuXu/Sprite").gameObject, "MiniPokerAtlas", "IconTien");

		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find("Box/Event").gameObject, "MiniPokerAtlas", "X5_BG");

	}

	/// <summary>
	/// Shows the jackpot widget with its amount when GetHuByGamecode finds info for
	/// mCurrentMiniPoker, and hides it otherwise.
	/// </summary>
	public void InitHu()
	{
		if(goHu == null)
		{
			return;
		}

		HuInfo hu = RallatorUtil.GetHuByGamecode(mCurrentMiniPoker);
		if(hu!= null)
		{
			goHu.SetActive(true);
			var huScript1 = goHu.GetComponent<HuScript>();
			huScript1.OpenHu();
			huScript1.SetHuXu(hu.money);

		}else
		{
			goHu.SetActive(false);
		}
	}

	/// <summary>
	/// Each level's ticket badge is shown with its count only when that count is above zero.
	/// </summary>
	void SetTicketInfo(){
		if(ticket1>0){
			mTicketX1.SetActive(true);
			mLabelTicketX1.GetComponent<UILabel>().text=ticket1+"";
		}else{
			mTicketX1.SetActive(false);
		}

		if(ticket2>0){
			mTicketX2.SetActive(true);
			mLabelTicketX2.GetComponent<UILabel>().text=ticket2+"";
		}else{
			mTicketX2.SetActive(false);
		}

		if(ticket3>0){
			mTicketX3.SetActive(true);
			mLabelTicketX3.GetComponent<UILabel>().text=ticket3+"";
		}else{
			mTicketX3.SetActive(false);
		}
	}

	void Test ()
	{
		int[] t = { 1, 2, 3, 4, 5 };

		mLstCardIdResult = t;

		if (t.Length == lstGoSlot.Count) {
			int i = 0;
			foreach (GameObject go in lstGoSlot) {
				SlotScript ss = go.GetComponent<SlotScript> ();
				ss.SetResult (t [i], i * 0.2f);
				i++;
			}
		}
	}

	/// <summary>
	/// Every handled event except EVENT_INIT_JACKPOT carries a CommonVectorValue in dataObject.
	/// EVENT_INIT_JACKPOT only refreshes the jackpot widget.
	/// </summary>
	public void Dispatch (KEvent kevent)
	{
		switch (kevent.eventId) {
		case (int)EventId.EVENT_MINIGAME_POKER_TOP:
			{
				CommonVectorValue proto = (CommonVectorValue)kevent.dataObject;
				MiniPokerTop (proto);
				break;
			}
		case (int)EventId.EVENT_MINIPOKER_HISTORY:
			{
				CommonVectorValue proto = (CommonVectorValue)kevent.dataObject;
				MiniPokerHistory (proto);
				break;
			}
		case (int)EventId.EVENT_MINIGAMEEVETN: 
			{
				CommonVectorValue proto = (CommonVectorValue)kevent.dataObject;
				MiniGameEvent (proto);
				break;
			}
		case (int)EventId.EVENT_MINIPOKER_JOIN: 
			{
				CommonVectorValue proto = (CommonVectorValue)kevent.dataObject;
				MiniPokerJoin (proto);
				break;
			}
		case (int)EventId.EVENT_MINIGAME_RESULT: 
			{
				CommonVectorValue proto = (CommonVectorValue)kevent.dataObject;
				MiniPokerResult (proto);
				break;
			}
		case ((int)EventId.EVENT_INIT_JACKPOT): 
			{
				InitHu ();
				break;
			}
		}
	}

	/// <summary>
	/// Stores proto before the onSpin check, so a jackpot that lands mid-spin is replayed by
	/// ShowSpinResult. Expected layout: lstStringValue[0] is the game code, [1] an optional player
	/// name, lstIntValue[0] the amount and [2] the new balance.
	/// </summary>
	public void BoomAward (CommonVectorValue proto)
	{
		jackpot = proto;

		Debug.Log ("BoomAward " + onSpin);
		if (onSpin) {
			return;	
		}
		GameObject rootGo = GameObject.Find ("UI Root");
		if (rootGo == null) {
			return;
		}

		// Reuses a PanelJackpot found by name, or instantiates it from Resources and names it so
		// later calls find it.
		GameObject panelJackpot = GameObject.Find ("PanelJackpot");
		if (panelJackpot == null) {
			var prefab = Resources.Load ("Popup/PanelJackpot", typeof(UnityEngine.Object)); 
			panelJackpot = NGUITools.AddChild (rootGo, (GameObject)prefab);
			panelJackpot.name = "PanelJackpot";
		}

		PanelJackpot jackpotScript = panelJackpot.GetComponent<PanelJackpot> ();
		string strGamename = "Nổ hũ " + RallatorUtil.GetShortGameTitleFromCode (proto.lstStringValue [0]);
		string strPlayername = string.Empty;
		if (proto.lstStringValue.Count > 1) {
			strPlayername = proto.lstStringValue [1];
		}
		long moneyJackpot = proto.lstIntValue [0];
		long balance = proto.lstIntValue [2];

		RallatorContext.GetInstance ().mInfo.balance = balance;
		//show hu
		jackpotScript.SetMoney (moneyJackpot, strGamename, strPlayername);

		// Cleared after display so ShowSpinResult does not show the same jackpot again.
		jackpot = null;

		SetBalance (balance);
	}

	void MiniPokerHistory (CommonVectorValue proto)
	{
		GameObject rootGo = GameObject.Find ("UI Root");
		if (rootGo == null) {
			return;
		}

		var prefab = Resources.Load ("PanelBaucuasvMyHistory", typeof(UnityEngine.Object)); 
		GameObject historyPopup = NGUITools.AddChild (rootGo, (GameObject)prefab);
		BaucuasvMyHistoryScript historyScript = historyPopup.GetComponent<BaucuasvMyHistoryScript> ();
		historyScript.SetMiniPokerData (proto.lstIntValue);
	}

	void MiniPokerTop (CommonVectorValue proto)
	{
		GameObject rootGo = GameObject.Find ("UI Root");
		if (rootGo == null) {
			return;
		}

		var prefab = Resources.Load ("PanelTaixiuTop", typeof(UnityEngine.Object)); 
		GameObject top = NGUITools.AddChild (rootGo, (GameObject)prefab);
		PanelTaixiuTopScript topScript = top.GetComponent<PanelTaixiuTopScript> ();
		topScript.SetData (proto.lstIntValue, proto.lstStringValue);
	}

	/// <summary>
	/// Expects lstIntValue[0] to be the event status and [1..3] the three level rates, so the list
	/// needs at least four items.
	/// </summary>
	void MiniGameEvent (CommonVectorValue proto)
	{
		List<long> lst = proto.lstIntValue;
		eventStatus = lst [0];
		for (int i = 0; i < 3; i++) {
			lstEventRate [i] = lst [i + 1];
		}
		SetEventStatus ();
	}

	/// <summary>
	/// The badge shows only when the status is 1 and the current level's rate is positive. For
	/// example, level X2 with rates [0, 5, 0] shows "x5", and level X1 with the same rates hides
	/// it.
	/// </summary>
	void SetEventStatus ()
	{
		if (eventStatus == 1) {
			long rate = 0;
			if (mCurrentDefaultKoin == DEFAULT_X1) {
				rate = lstEventRate [0];
			} else if (mCurrentDefaultKoin == DEFAULT_X2) {
				rate = lstEventRate [1];
			} else if (mCurrentDefaultKoin == DEFAULT_X3) {
				rate = lstEventRate [2];
			}

			if (rate > 0) {
				goEvent.SetActive (true);
				goEvent.transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = "x" + rate;
			} else {
				goEvent.SetActive (false);
			}
		} else {
			goEvent.SetActive (false);
		}
	}

	/// <summary>
	/// Layout: [0] balance, [1] event status, [2..4] rates. With 11 or more items, [5..7] hold the
	/// tickets and [8..10] the bets.
	/// </summary>
	void MiniPokerJoin (CommonVectorValue proto)
	{
		List<long> lst = proto.lstIntValue;

		mNewBalance = lst [0];
		eventStatus = lst [1];
		for (int i = 0; i < 3; i++) {
			lstEventRate [i] = lst [2 + i];
		}

		SetEventStatus ();
		if (lst.Count >= 11) {
			ticket1 = lst [5];
			ticket2 = lst [6];
			ticket3 = lst [7];
			// Uses ticket1 because the panel starts on level X1.
			mNumSpinFree=ticket1;
			bet1 = lst [8];
			bet2 = lst [9];
			bet3 = lst [10];

			mLabelPotX1.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp (bet1, 1000);
			mLabelPotX2.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp (bet2, 1000);
			mLabelPotX3.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp (bet3, 1000);
		}
		SetTicketInfo ();
	}

	/// <summary>
	/// Layout: [0] session number, [1] balance, [2..4] tickets, [5] chips won, [6..10] card ids.
	/// Cards are applied only when the list has exactly 11 items; otherwise mLstCardIdResult keeps
	/// the previous spin's cards.
	/// </summary>
	public void MiniPokerResult (CommonVectorValue proto)
	{
		List<long> lst = proto.lstIntValue;
		goLblSession.GetComponent<UILabel> ().text = "#" + lst [0];
		int[] lstResult = new int[5];
		mNewBalance = lst [1];

		ticket1 = lst [2];
		ticket2 = lst [3];
		ticket3 = lst [4];
		mChipWon = lst [5];

		// The shared balance updates at once, but the panel's own display waits for ShowSpinResult
		// through mNewBalance.
		RallatorContext.GetInstance ().mInfo.balance = mNewBalance;

		if (lst.Count == 11) {
			for (int i = 6; i <= 10; i++) {
				lstResult [i - 6] = ((int)lst [i]);
			}
			mLstCardIdResult = lstResult;


			if (lstResult.Length == lstGoSlot.Count) {
				int i = 0;
				foreach (GameObject go in lstGoSlot) {
					SlotScript ss = go.GetComponent<SlotScript> ();
					// Staggers the reel stops at 0, 0.25, 0.5, 0.75 and 1.0 seconds from left to
					// right.
					ss.SetResult (lstResult [i], i * 0.25f);
					i++;
				}
			}
		}

		SetTicketInfo ();
	}

	/// <summary>
	/// Toggles mAutoSpin, which both auto modes share, so it is ignored while quick auto is on.
	/// Switching on spins at once if idle; ShowSpinResult then keeps the chain going.
	/// </summary>
	public void ButtonAutoPlayClick ()
	{
		if (stateQuay == STATE_AUTO_QUICK) {
			return;
		}
		mAutoSpin = !mAutoSpin;
		if (mAutoSpin) {
			stateQuay = STATE_AUTO;
			if (!onSpin) {
				PullHandle ();	
			}
			goBtnAutoSpin.GetComponent<UISprite>().spriteName = "bt_TuQuay";
			goBtnAutoSpin.GetComponent<UIButton>().normalSprite = "bt_TuQuay";
			goBtnAutoSpin.transform.Find("Label").GetComponent<UILabel>().text = "Bỏ tự Quay";
		} else {
			stateQuay = STATE_NORMAL;
			goBtnAutoSpin.GetComponent<UISprite>().spriteName = "bt_TuQuayNot";
			goBtnAutoSpin.GetComponent<UIButton>().normalSprite = "bt_TuQuayNot";
			goBtnAutoSpin.transform.Find("Label").GetComponent<UILabel>().text = "Tự Quay";
		}
	}
	/// <summary>
	/// Same toggle as ButtonAutoPlayClick, but it also switches each reel's quick mode; ignored
	/// while normal auto is on.
	/// </summary>
	public void ButtonAutoPlayQuickClick ()
	{
		if (stateQuay == STATE_AUTO) {
			return;
		}
		mAutoSpin = !mAutoSpin;
		if (mAutoSpin) {
			stateQuay = STATE_AUTO_QUICK;
			if (!onSpin) {
				PullHandle ();	
			}
			goBtnAutoQuickSpin.GetComponent<UISprite>().spriteName = "bt_Not";
			goBtnAutoQuickSpin.GetComponent<UIButton>().normalSprite = "bt_Not";
			goBtnAutoQuickSpin.transform.Find("Label").GetComponent<UILabel>().text = "Bỏ\nQuay\nNhanh";
			foreach (GameObject go in lstGoSlot) {
				SlotScript ss = go.GetComponent<SlotScript> ();
				ss.PlayQuick (true);
			}
		} else {
			stateQuay = STATE_NORMAL;
			goBtnAutoQuickSpin.GetComponent<UISprite>().spriteName = "bt_Active";
			goBtnAutoQuickSpin.GetComponent<UIButton>().normalSprite = "bt_Active";
			goBtnAutoQuickSpin.transform.Find("Label").GetComponent<UILabel>().text = "Quay\nNhanh";
			foreach (GameObject go in lstGoSlot) {
				SlotScript ss = go.GetComponent<SlotScript> ();
				ss.PlayQuick (false);
			}
		}
	}

	public void ButtonHistoryClick ()
	{
		RallatorContext.GetInstance ().session.MiniPokerHistory ();
	}

	public void ButtonHelpClick ()
	{
		RallatorContext.GetInstance ().session.RequestHelp ("minipoker1");
	}

	public void ButtonTopClick ()
	{
		RallatorContext.GetInstance ().session.MiniPokerTop ();
	}

	public void ButtonCloseClick ()
	{
		ClosePopup ();
	}

	/// <summary>
	/// Manual pulls are ignored during auto-spin because ShowSpinResult drives those spins.
	/// </summary>
	public void ButtonPushClick ()
	{
		if (!mAutoSpin) {
			PullHandle ();
		}
	}

	/// <summary>
	/// Does nothing while a spin is running. A ticket is spent before the balance check, so a
	/// player with tickets can spin even at zero balance. Without a ticket, for example balance 900
	/// and bet 1000 shows the toast and returns with nothing charged. Otherwise the bet is deducted
	/// from the displayed balance right away.
	/// </summary>
	public void PullHandle ()
	{
		Debug.Log ("------------mNumSpinFree=" + mNumSpinFree);
		if (!onSpin) {

			// Falls back to bet1 if mCurrentDefaultKoin matches no case.
			long selectedBet = bet1;
			switch (mCurrentDefaultKoin) {
			case DEFAULT_X1:
				selectedBet = bet1;
				break;
			case DEFAULT_X2:
				selectedBet = bet2;
				break;
			case DEFAULT_X3:
				selectedBet = bet3;
				break;
			}


			//process ticket
			bool useTicket = false;
			if (mNumSpinFree > 0) {
				mNumSpinFree--;
				useTicket = true;
			}

			if (!useTicket && (RallatorContext.GetInstance ().mInfo.balance - selectedBet < 0)) {
				ShowToastMessage ("Bạn không đủ tiền dể quay!");
				return;
			}

			// Set before the reels start so Update begins polling for the stop on its next frame.
			onSpin = true;

			if (!useTicket) {
				SetBalance (RallatorContext.GetInstance ().mInfo.balance - selectedBet);
			}
			MachineSpin ();
			RallatorContext.GetInstance ().session.MiniPokerSpin (selectedBet);
			StartCoroutine (PullHandleDelay ());
		}
	}

	/// <summary>
	/// Animates the handle for 0.1 seconds in each position, ending in the up position.
	/// </summary>
	private IEnumerator PullHandleDelay ()
	{
		onSpin = true;

		goHandleUp.SetActive (true);
		goHandleDown.SetActive (false);

		yield return new WaitForSeconds (0.1f);

		goHandleUp.SetActive (false);
		goHandleDown.SetActive (true);

		yield return new WaitForSeconds (0.1f);

		goHandleUp.SetActive (true);
		goHandleDown.SetActive (false);
	}

	void MachineSpin ()
	{
		foreach (GameObject go in lstGoSlot) {
			SlotScript ss = go.GetComponent<SlotScript> ();
			ss.Spin ();
		}
	}

	/// <summary>
	/// anySpinning stays true only when no reel reports IsSpinning, and any spinning reel sets it
	/// false. Clearing onSpin at that point starts ShowSpinResult once per spin.
	/// </summary>
	void Update ()
	{
		if (onSpin) {
			bool anySpinning = true;
			foreach (GameObject go in lstGoSlot) {
				SlotScript ss = go.GetComponent<SlotScript> ();
				if (ss.IsSpinning ()) {
					anySpinning = false;
					break;
				}
			}

			if (anySpinning) {
				onSpin = false;
				StartCoroutine (ShowSpinResult ());	
			}
		}
	}

	IEnumerator ShowSpinResult ()
	{
		// Passes a copy because the PokerHandChecker detectors sort their input in place, which
		// would otherwise reorder mLstCardIdResult.
		var tmp = new List<int> (mLstCardIdResult);

		PokerHandChecker.PokerHand handType = PokerHandChecker.Check (tmp);
		// The hand label and chip effect appear only for a winning spin; a recognised hand with
		// zero winnings shows nothing.
		if (handType != null && mChipWon > 0) {
			AddPokerType (handType.strState);
			yield return new WaitForSeconds (1);
			AddKoinEffectToPos (mChipWon);
		}

		SetBalance (mNewBalance);

		// Shows a jackpot stored during the spin 1.5 seconds after the balance updates, then waits
		// 3 seconds before any auto spin.
		if (jackpot != null) {
			yield return new WaitForSeconds (1.5f);
			BoomAward (jackpot);
			yield return new WaitForSeconds (3);
		}

		// The next auto spin runs through PullHandle, so it still pays with a ticket or the
		// balance as usual.
		if (mAutoSpin) {
			yield return new WaitForSeconds (1);
			PullHandle ();
		}
	}

	/// <summary>
	/// Instantiates the LabelPokerHand prefab under Box/PanelMoney at (0, -30) and plays its
	/// BigBoom effect.
	/// </summary>
	public void AddPokerType (string type)
	{
		string labelXtchan1 = "LabelPokerHand";
		GameObject panelText = GameObject.Find ("Box/PanelMoney").gameObject;
		var prefab = Resources.Load (labelXtchan1, typeof(UnityEngine.Object)); 

		GameObject newChild = NGUITools.AddChild (panelText, (GameObject)prefab);
		LabelKoinScript newChildScript = newChild.GetComponent<LabelKoinScript> ();
		newChildScript.SetLabel (type);
		newChildScript.SetPostion (new Vector2 (0, -30));
		newChildScript.BigBoom (1);
	}

	/// <summary>
	/// Uses the yellow prefab for positive amounts and the grey one otherwise. The label moves from
	/// (0, -100) to (0, 20).
	/// </summary>
	public void AddKoinEffectToPos (long koin)
	{
		string labelXtchan1;
		if (koin > 0) {
			labelXtchan1 = "LabelKoinYellow2";
		}else{
			labelXtchan1 = "LabelKoinGrey";
		}
		GameObject panelText = GameObject.Find ("Box/PanelMoney").gameObject;
		var prefab = Resources.Load (labelXtchan1, typeof(UnityEngine.Object)); 

		GameObject newChild = NGUITools.AddChild (panelText, (GameObject)prefab);
		LabelKoinScript newChildScript = newChild.GetComponent<LabelKoinScript> ();
		newChildScript.SetKoin (koin);
		float f1 = 0;
		float f2 = 0;
		float f3 = -100;
		float f4 = 20;
		newChildScript.Move (new Vector2 (f1, f3), new Vector2 (f2, f4));
	}

	/// <summary>
	/// InitHu runs even when the level is unchanged. On a real change, free spins reload from
	/// ticket1, the event badge is refreshed and the X1 pot gains focus.
	/// </summary>
	public void X1 ()
	{
		mCurrentMiniPoker = "minipoker1";
		InitHu ();
		if (mCurrentDefaultKoin == DEFAULT_X1) {
			return;
		}
		mNumSpinFree = ticket1;
		mCurrentDefaultKoin = DEFAULT_X1;
		SetEventStatus ();
		mPotX1.GetComponent<ButtonX>().Focus();
		mPotX2.GetComponent<ButtonX>().UnFocus();
		mPotX3.GetComponent<ButtonX>().UnFocus();
	}

	/// <summary>
	/// Same flow as X1 for level 2, using ticket2 and minipoker2.
	/// </summary>
	public void X2 ()
	{
		mCurrentMiniPoker = "minipoker2";
		InitHu ();
		if (mCurrentDefaultKoin == DEFAULT_X2) {
			return;
		}
		mNumSpinFree = ticket2;
		mCurrentDefaultKoin = DEFAULT_X2;
		SetEventStatus ();
		mPotX1.GetComponent<ButtonX>().UnFocus();
		mPotX2.GetComponent<ButtonX>().Focus();
		mPotX3.GetComponent<ButtonX>().UnFocus();
	}

	/// <summary>
	/// Same flow as X1 for level 3, using ticket3 and minipoker3.
	/// </summary>
	public void X3 ()
	{
		mCurrentMiniPoker = "minipoker3";
		InitHu ();
		if (mCurrentDefaultKoin == DEFAULT_X3) {
			return;
		}
		mNumSpinFree = ticket3;
		mCurrentDefaultKoin = DEFAULT_X3;
		SetEventStatus ();
		mPotX1.GetComponent<ButtonX>().UnFocus();
		mPotX2.GetComponent<ButtonX>().UnFocus();
		mPotX3.GetComponent<ButtonX>().Focus();
	}

}
