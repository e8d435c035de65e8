using System.Collections;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

/// <summary>
/// Base of the slot machine scenes, and the machine of SceneSlotMachine (rooms slotmachine1 to 3):
/// five SlotSymbolScript reels, 20 pay lines to pick, the spin (10014) and its result, free turns,
/// the bonus mini game and the room's jackpot. SlotMachineCandy overrides what differs.
/// </summary>
public class GameSlotMachine : BaseScene
{
	/// <summary>
	/// The five reels, left to right, as the scene saved them.
	/// </summary>
	public List<GameObject> lstGoSlot = new List<GameObject> ();

	public GameObject goBgrGamme;
	public GameObject goBlind;
	public GameObject goBtnBlind;
	public GameObject goBtnSumBlind;
	public GameObject goBtnPlay;
	public GameObject goBtnAutoPlay;
	public GameObject goAutoPlay;
	public GameObject goBtnBalance;
	public GameObject goLblMiniBalance;
	public GameObject goLblMenuBalance;
	public GameObject goLblChipWon;
	public GameObject goMoneyWin;
	public GameObject goLabelSession;
	public GameObject goFreeTurn;
	public GameObject goLblFreeTurn;
	public GameObject goJackpot;
	public GameObject goBtnVinhdanh;
	public GameObject goBtnHelp;
	public GameObject goBtnLeague;
	public GameObject goLeagueNotify;
	public GameObject goGrpLeagueTitle;
	public GameObject goProgressBar;
	public GameObject goMenuProgressLevel;
	public GameObject goBtnMenu;
	public GameObject goBtnBack;
	public GameObject goBoxMenu;
	public GameObject goBoxMenuContent;
	public GameObject goSound;
	public GameObject goMusic;

	/// <summary>
	/// Set from a result until its reels, lines and popups are done; spins and line previews wait.
	/// </summary>
	public bool onResult = false;
	protected bool onSpin = false;
	protected bool onShow = false;
	protected bool onEndFreeQuay = false;
	protected bool mOnFake = false;
	protected bool mIsAutoPlay = false;
	protected bool mStartFreeSpin = false;
	protected bool test = false;

	protected long mBlind;
	protected int mFreeTurn;
	protected bool[] mLineActive = new bool[20];
	/// <summary>
	/// Auto spins left; PanelQuickPlay sets it before AutoPlay.
	/// </summary>
	public int mNumAutoPlay;
	protected long mLastBalance;
	protected int mNumEvents;
	/// <summary>
	/// 1 while a bonus game or a jackpot of this spin is still to be shown.
	/// </summary>
	protected int bonus;
	protected int jackpot;
	protected long totalFreeQuayWin;
	protected CommonVectorValue mJackpotData;
	protected int[] mLstCardIdResult = new int[5];
	protected List<long>[] mSymbolsMatrix = new List<long>[5];
	protected List<SymbolRuler> mSymbolsRuler = new List<SymbolRuler> ();
	protected List<SymbolRuler> mSpecialSymbolsRuler = new List<SymbolRuler> ();
	protected Vector2 vtMenuOpen;
	protected Vector2 vtMenuClose;
	protected Vector2 vtMenuNextTo;

	// The pay lines: the row (0 top, 1 middle, 2 bottom) each line takes on reels 1 to 5.
	int[,] mLineDirect = new [,] {
		{1, 1, 1, 1, 1}, {2, 2, 2, 2, 2}, {0, 0, 0, 0, 0}, {2, 1, 0, 1, 2},
		{0, 1, 2, 1, 0}, {1, 2, 2, 2, 1}, {1, 0, 0, 0, 1}, {2, 2, 1, 0, 0},
		{0, 0, 1, 2, 2}, {1, 2, 1, 0, 1}, {1, 0, 1, 2, 1}, {2, 1, 1, 1, 2},
		{0, 1, 1, 1, 0}, {2, 1, 2, 1, 2}, {0, 1, 0, 1, 0}, {1, 1, 2, 1, 1},
		{1, 1, 0, 1, 1}, {2, 2, 0, 2, 2}, {0, 0, 2, 0, 0}, {2, 0, 0, 0, 2}
	};

	private List<PayWin> mLstPayWin = new List<PayWin> ();
	private CommonVectorValue mResult;
	private long mBonusRate;
	private int mNumStop;

	/// <summary>
	/// Plays at the table's blind, or on the free turns left from an earlier visit with their blind
	/// and lines ("0,2,...").
	/// </summary>
	public override void Start ()
	{
		base.Start ();
		mBlind = StaticData.tableBlind;
		Init ();
		StartCoroutine (InitLines ());
		if (StaticData.bacaychuongStatus > 0) {
			mFreeTurn = (int)StaticData.bacaychuongStatus;
			mBlind = StaticData.blindOfFreeTurn;
			for (int i = 0; i < mLineActive.Length; i++) {
				mLineActive [i] = false;
			}
			foreach (string line in StaticData.lineOfFreeTurn.Split (',')) {
				mLineActive [int.Parse (line)] = true;
			}
			ShowFreeTurn ();
		}
		CalculateSumBlind ();
		goLblMiniBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (RallatorContext.GetInstance ().mInfo.balance);
		goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (RallatorContext.GetInstance ().mInfo.balance);
		SetHuInfo ();
	}

	protected virtual void Init ()
	{
		RallatorContext.GetInstance ().session.SlotMachineGetConfig ();
		for (int i = 0; i < lstGoSlot.Count; i++) {
			SlotSymbolScript reel = lstGoSlot [i].GetComponent<SlotSymbolScript> ();
			reel.SetListener (this);
			reel.id = i;
		}
	}

	protected virtual IEnumerator InitLines ()
	{
		for (int i = 0; i < mLineActive.Length; i++) {
			mLineActive [i] = true;
		}
		CalculateSumBlind ();
		yield return new WaitForSeconds (0f);
		// -1 means no slot event was chosen.
		if (StaticData.slotEventId != -1) {
			RallatorContext.GetInstance ().session.SlotMachineRequestEvent (StaticData.slotEventId);
		}
		InitMusicAndSound ();
	}

	public override void OnDispatch (KEvent kevent)
	{
		base.OnDispatch (kevent);
		switch (kevent.eventId) {
		case 10010:
			SlotMachineConfig ((ListAction)kevent.dataObject);
			break;
		case 10014:
			SlotMachineResult ((CommonVectorValue)kevent.dataObject);
			break;
		case 10015:
		case 10016:
			GameObject miniGame = GameObject.Find ("PanelSlotMiniGame");
			if (miniGame != null) {
				miniGame.GetComponent<MiniSlotScene> ().OnDispatch (kevent);
			}
			break;
		case 10024:
			SlotMachineUsedTicket ((CommonVectorValue)kevent.dataObject);
			break;
		case 10025:
			// The total of the free turns just ended, shown with the last one's result.
			totalFreeQuayWin = ((CommonVectorValue)kevent.dataObject).lstIntValue [0];
			onEndFreeQuay = true;
			break;
		case 3561:
			SetHuInfo ();
			break;
		case 3563:
		case 10022:
		case 10023:
			GameObject rank = GameObject.Find ("PanelVinhdanh");
			if (rank != null) {
				rank.GetComponent<PanelVinhdanh> ().OnDispatch (kevent);
			}
			break;
		}
	}

	/// <summary>
	/// Actions: [0] X1..X5 per symbol; [1] the reels' strips, each ended by -1; [2] the league
	/// count, scatter X1..X5, bonus X1..X5, then a ticket of this room (0 none).
	/// </summary>
	protected virtual void SlotMachineConfig (ListAction proto)
	{
		int ticket = -1;
		for (int i = 0; i < proto.aAction.Count; i++) {
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream (proto.aAction [i].data)) {
				List<long> v = ((CommonVectorValue)new BmLibSerializer ().Deserialize (stream, null, typeof(CommonVectorValue))).lstIntValue;
				if (i == 0) {
					for (int j = 0; j + 4 < v.Count; j += 5) {
						mSymbolsRuler.Add (new SymbolRuler (j / 5, v [j], v [j + 1], v [j + 2], v [j + 3], v [j + 4]));
					}
				} else if (i == 1) {
					List<long> strip = new List<long> ();
					int u = 0;
					foreach (long symbol in v) {
						if (symbol != -1) {
							strip.Add (symbol);
						} else if (u < 5) {
							mSymbolsMatrix [u++] = strip;
							strip = new List<long> ();
						}
					}
				} else if (i == 2) {
					mNumEvents = (int)v [0];
					SetNotify (mNumEvents);
					mSpecialSymbolsRuler.Add (new SymbolRuler (8, v [1], v [2], v [3], v [4], v [5]));
					mSpecialSymbolsRuler.Add (new SymbolRuler (9, v [6], v [7], v [8], v [9], v [10]));
					ticket = (int)v [v.Count - 1];
				}
			}
		}
		for (int i = 0; i < lstGoSlot.Count && i < mSymbolsMatrix.Length; i++) {
			lstGoSlot [i].GetComponent<SlotSymbolScript> ().InitSymbols (mSymbolsMatrix [i]);
		}
		CloseLoadingBox ();
		// As on the candy machine: a ticket of this room is offered unless one was chosen already.
		if (ticket > 0 && StaticData.slotTicketId <= 0) {
			StaticData.slotTicketId = ticket;
			StaticData.slotTicketType = 0;
		}
		if (StaticData.slotTicketType >= 0) {
			CheckUseTicket (StaticData.slotTicketType, -1);
		}
	}

	/// <summary>
	/// Spins on the active lines: a free turn costs nothing, else the total bet must be there.
	/// </summary>
	public virtual void PullHandle ()
	{
		if (onSpin || onResult) {
			return;
		}
		HidePayLine ();
		long balance = RallatorContext.GetInstance ().mInfo.balance;
		if (mFreeTurn > 0) {
			mLastBalance = balance;
		} else if (GetSumBlind () > balance) {
			ShowToastMessage ("Bạn không đủ tiền để quay!");
			mIsAutoPlay = false;
			mNumAutoPlay = 0;
			SetAutoPlayNumber ();
			return;
		} else {
			mLastBalance = balance - GetSumBlind ();
			goLblMiniBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mLastBalance);
			goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mLastBalance);
		}
		List<int> lines = new List<int> ();
		for (int i = 0; i < mLineActive.Length; i++) {
			if (mLineActive [i]) {
				lines.Add (i);
			}
		}
		foreach (GameObject reel in lstGoSlot) {
			reel.GetComponent<SlotSymbolScript> ().Spin (0);
		}
		RallatorContext.GetInstance ().session.SlotMachinePlay (mBlind, lines);
		onSpin = true;
		SoundMng.GetInstance ().PlaySound ("Quay");
	}

	/// <summary>
	/// 10014: [0] spin number, [1] blind, [2..6] each reel's stop, [7] win, [8] balance, [9] free
	/// turns left, [10] free turns won, [11] bonus rate (0 none), then per won line: line, money,
	/// symbol, count from reel 1. The reels stop one after another; the fifth shows the result.
	/// </summary>
	private void SlotMachineResult (CommonVectorValue proto)
	{
		onResult = true;
		mResult = proto;
		List<long> v = proto.lstIntValue;
		goLabelSession.GetComponent<UILabel> ().text = "#" + v [0];
		mBlind = v [1];
		mLstPayWin.Clear ();
		for (int i = 12; i + 3 < v.Count; i += 4) {
			mLstPayWin.Add (new PayWin ((int)v [i], v [i + 1], (int)v [i + 2], (int)v [i + 3]));
		}
		mNumStop = 0;
		for (int i = 0; i < lstGoSlot.Count; i++) {
			mLstCardIdResult [i] = (int)v [2 + i];
			StartCoroutine (lstGoSlot [i].GetComponent<SlotSymbolScript> ().SetResult (mLstCardIdResult [i], i * 0.3f));
		}
	}

	/// <summary>
	/// Called by each reel as it stops.
	/// </summary>
	public void SlotStop (int id)
	{
		mNumStop++;
		if (mNumStop == lstGoSlot.Count) {
			StartCoroutine (ShowResult ());
		}
	}

	private IEnumerator ShowResult ()
	{
		List<long> v = mResult.lstIntValue;
		// A reel's rows are its stop -1, the stop and +1, so row r lights at r - 1.
		foreach (PayWin pay in mLstPayWin) {
			for (int t = 0; t < pay.numberoption; t++) {
				lstGoSlot [t].GetComponent<SlotSymbolScript> ().ShowSymbolOnLine (mLineDirect [pay.index, t] - 1);
			}
		}
		if (mLstPayWin.Count > 0) {
			ShowPayLine ();
		}
		long win = v [7];
		goLblChipWon.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (win);
		if (win > 0) {
			AddKoinEffectToPos (win);
		}
		if (win / mBlind >= 200 && jackpot == 0) {
			ShowSlotMachineBigWin (win);
		}
		RallatorContext.GetInstance ().mInfo.balance = v [8];
		goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (v [8]);
		StartCoroutine (RunMoney ());
		// Auto spins count the paid ones.
		if (mFreeTurn <= 0 && mIsAutoPlay) {
			mNumAutoPlay--;
			mIsAutoPlay = mNumAutoPlay > 0;
			SetAutoPlayNumber ();
		}
		mFreeTurn = (int)v [9];
		ShowFreeTurn ();
		mStartFreeSpin = v [10] > 0;
		mBonusRate = v [11];
		bonus = mBonusRate > 0 ? 1 : 0;
		yield return new WaitForSeconds (1f);
		if (onEndFreeQuay) {
			onEndFreeQuay = false;
			ShowSlotMachineMessage ("Bạn đã dành được " + RallatorUtil.FormatCurrency (totalFreeQuayWin) + " trong lượt quay miễn phí");
		}
		onSpin = false;
		GoOn ();
	}

	/// <summary>
	/// After a result: its jackpot, bonus game or free turns popup, one at a time, then the next
	/// spin if one is due.
	/// </summary>
	private void GoOn ()
	{
		if (jackpot == 1 && mJackpotData != null) {
			ShowSlotMachineJackpot (mJackpotData);
		} else if (bonus == 1) {
			Object prefab = Resources.Load ("SlotMachine/PanelSlotMachineBonus", typeof(Object));
			GameObject goPanelTop = GameObject.Find ("UI Root");
			if (goPanelTop != null) {
				NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSlotMachineBonus> ().SetListener (this);
			}
		} else if (mStartFreeSpin) {
			StartCoroutine (ShowPopupFreeSpin ());
		} else {
			onResult = false;
			StartCoroutine (ResetGame (1f));
		}
	}

	protected virtual IEnumerator ResetGame (float delay)
	{
		yield return new WaitForSeconds (delay);
		HidePayLine ();
		if (mFreeTurn > 0 || mIsAutoPlay) {
			PullHandle ();
		}
	}

	private void ShowPayLine ()
	{
		GameObject go = GameObject.Find ("PanelLineResult");
		if (go != null) {
			GameObject.Destroy (go);
		}
		Object prefab = Resources.Load ("SlotMachine/PanelLineResult", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			GameObject panel = NGUITools.AddChild (goPanelTop, (GameObject)prefab);
			panel.GetComponent<PanelLineResult> ().SetPayLine (mLstPayWin);
			panel.name = "PanelLineResult";
		}
	}

	public virtual void HidePayLine ()
	{
		GameObject go = GameObject.Find ("PanelLineResult");
		if (go != null) {
			go.GetComponent<PanelLineResult> ().ClosePopup ();
		}
	}

	private void ShowFreeTurn ()
	{
		goFreeTurn.SetActive (mFreeTurn > 0);
		goLblFreeTurn.GetComponent<UILabel> ().text = mFreeTurn + "";
	}

	/// <summary>
	/// Counts the balance label up (or down) from the balance before the spin to the new one.
	/// </summary>
	protected IEnumerator RunMoney ()
	{
		long from = mLastBalance;
		long to = RallatorContext.GetInstance ().mInfo.balance;
		for (int i = 1; i <= 10; i++) {
			goLblMiniBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (from + (to - from) * i / 10);
			yield return new WaitForSeconds (0.05f);
		}
	}

	public virtual void AddKoinEffectToPos (long koin)
	{
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop == null) {
			return;
		}
		Object prefab = Resources.Load (koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey", typeof(Object));
		LabelKoinScript label = NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<LabelKoinScript> ();
		label.SetKoin (koin);
		label.Move (new Vector2 (0, -100), new Vector2 (0, 100));
	}

	public void SetBlind (long blind)
	{
		mBlind = blind;
	}

	/// <summary>
	/// Shows the blind and the total bet, blind × active lines.
	/// </summary>
	public void CalculateSumBlind ()
	{
		goBlind.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mBlind);
		goBtnSumBlind.transform.Find ("Label").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (GetSumBlind ());
	}

	public long GetSumBlind ()
	{
		long lines = 0;
		foreach (bool active in mLineActive) {
			if (active) {
				lines++;
			}
		}
		return mBlind * lines;
	}

	public long GetBonusRate ()
	{
		return mBonusRate;
	}

	public bool IsOnFreeTurn ()
	{
		return mFreeTurn > 0;
	}

	/// <summary>
	/// PanelSelectLine's lines, the same array it was given.
	/// </summary>
	public void OnSelectLineDone (bool[] lines)
	{
		mLineActive = lines;
		CalculateSumBlind ();
	}

	/// <summary>
	/// The league badge with the count of leagues running.
	/// </summary>
	public void SetNotify (int num)
	{
		goLeagueNotify.SetActive (num > 0);
		goLeagueNotify.transform.Find ("Label").GetComponent<UILabel> ().text = num + "";
	}

	public void InitMusicAndSound ()
	{
		goSound.GetComponent<UISprite> ().spriteName = CommonPreference.GetInstance ().GetSoundSetting () ? "bt_SoundOn" : "bt_SoundOff";
		goMusic.GetComponent<UISprite> ().spriteName = CommonPreference.GetInstance ().GetMusicSetting () ? "bt_MusicON" : "bt_MusicOFF";
	}

	public void ButtonLineClick ()
	{
		Object prefab = Resources.Load ("SlotMachine/PanelSelectLine", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			PanelSelectLine panel = NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSelectLine> ();
			panel.SetGamePlay (this);
			panel.SetData (mLineActive);
		}
	}

	public virtual void AutoPlayClick ()
	{
		// Auto-play cannot be changed during free spins.
		if (mFreeTurn > 0 || mOnFake) {
			return;
		}
		if (!mIsAutoPlay) {
			Object prefab = Resources.Load ("SlotMachine/PanelQuickPlay", typeof(Object));
			GameObject goPanelTop = GameObject.Find ("UI Root");
			if (goPanelTop != null) {
				NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelQuickPlay> ().SetGamePlay (this);
			}
		} else {
			AutoPlay ();
		}
	}

	/// <summary>
	/// Turns auto-play on (spinning mNumAutoPlay times) or off.
	/// </summary>
	public void AutoPlay ()
	{
		mIsAutoPlay = !mIsAutoPlay;
		if (!mIsAutoPlay) {
			mNumAutoPlay = 0;
		}
		SetAutoPlayNumber ();
		if (mIsAutoPlay) {
			PullHandle ();
		}
	}

	public virtual void SetAutoPlayNumber ()
	{
		goAutoPlay.SetActive (mIsAutoPlay && mNumAutoPlay > 0);
		goAutoPlay.GetComponent<UILabel> ().text = mNumAutoPlay + "";
	}

	public virtual void OnMenuMoveDone ()
	{
		goBoxMenu.GetComponent<TweenPosition> ().ResetToBeginning ();
		goBoxMenu.transform.localPosition = new Vector3 (vtMenuNextTo.x, vtMenuNextTo.y, 0);
		goBoxMenuContent.SetActive (onShow);
	}

	/// <summary>
	/// The pay table: the only opener of PanelRuler.
	/// </summary>
	public virtual void ButtonRulerClick ()
	{
		Object prefab = Resources.Load ("SlotMachine/PanelRuler", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelRuler> ().SetInfo (mSymbolsRuler, mSpecialSymbolsRuler);
		}
	}

	public virtual void ButtonRankClick ()
	{
		Object prefab = Resources.Load ("SlotMachine/PanelVinhdanh", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			NGUITools.AddChild (goPanelTop, (GameObject)prefab).name = "PanelVinhdanh";
		}
	}

	public override void ButtonLeagueClick ()
	{
		Object prefab = Resources.Load ("SlotMachine/PanelListLeague", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			GameObject go = NGUITools.AddChild (goPanelTop, (GameObject)prefab);
			go.GetComponent<PanelListAllLeague> ().SetGameSlot (this);
			go.name = "PanelListLeague";
		}
	}

	public virtual void ButtonCloseClick ()
	{
		RallatorContext.GetInstance ().session.LeaveTable ();
		RallatorContext.GetInstance ().session.LeaveRoom ();
		Application.LoadLevel ("SceneSlotRoom");
	}

	protected virtual IEnumerator ShowPopupFreeSpin ()
	{
		yield return new WaitForSeconds (0);
		Object prefab = Resources.Load ("SlotMachine/PanelSlotMachineFreeSpin", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			PanelSlotMachineFreeSpin panel = NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSlotMachineFreeSpin> ();
			panel.SetGamePlay (this);
			panel.SetContent ("Bạn đã giành được " + mFreeTurn + " lượt quay miễn phí. Hệ thống sẽ tự động quay trong:");
		}
	}

	public void PlayFreeSpin ()
	{
		mStartFreeSpin = false;
		onResult = false;
		PullHandle ();
	}

	public void OnMiniGameEnd ()
	{
		bonus = 0;
		GoOn ();
	}

	public void OnReceiveJackpotEnd ()
	{
		jackpot = 0;
		mJackpotData = null;
		GoOn ();
	}

	public virtual void ShowSlotMachineBigWin (long moneywin)
	{
		Object prefab = Resources.Load ("SlotMachine/PanelSlotMachineBigWin", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSlotMachineBigWin> ().SetMoney (moneywin);
		}
	}

	public virtual void ShowSlotMachineMessage (string msg)
	{
		Object prefab = Resources.Load ("SlotMachine/PanelSlotMachineResult", typeof(Object));
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop != null) {
			NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSlotMachineResult> ().SetTitle (msg);
		}
	}

	/// <summary>
	/// 3560 of this room: [0] the pool won, [2] the balance; strings: the game code, then a
	/// message.
	/// </summary>
	public virtual void ShowSlotMachineJackpot (CommonVectorValue proto)
	{
		string msg = proto.lstStringValue.Count > 1 ? proto.lstStringValue [1] : string.Empty;
		mLastBalance = RallatorContext.GetInstance ().mInfo.balance;
		RallatorContext.GetInstance ().mInfo.balance = proto.lstIntValue [2];
		StartCoroutine (RunMoney ());
		goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (proto.lstIntValue [2]);
		GameObject goPanelTop = GameObject.Find ("UI Root");
		if (goPanelTop == null) {
			return;
		}
		Object prefab = Resources.Load ("SlotMachine/PanelSlotMachineJackpot", typeof(Object));
		PanelSlotMachineJackpot panel = NGUITools.AddChild (goPanelTop, (GameObject)prefab).GetComponent<PanelSlotMachineJackpot> ();
		panel.SetListener (this);
		panel.SetMoney (proto.lstIntValue [0], msg);
	}

	/// <summary>
	/// This room's jackpot is kept for its spin's result; others show as in any scene.
	/// </summary>
	public override void BoomAward (CommonVectorValue proto)
	{
		if (proto.lstStringValue [0].Equals (RallatorContext.GetInstance ().mInfo.currentGameCode)) {
			mJackpotData = proto;
			jackpot = 1;
		} else {
			base.BoomAward (proto);
		}
	}

	/// <summary>
	/// Ticket: [0] the free turns it gives, [1] their blind.
	/// </summary>
	public virtual void SlotMachineUsedTicket (CommonVectorValue proto)
	{
		SetBlind (proto.lstIntValue [1]);
		CalculateSumBlind ();
		mFreeTurn = (int)proto.lstIntValue [0];
		ShowFreeTurn ();
		ShowToastMessage ("Bạn đã sử dụng vé thành công.");
		StartCoroutine (ShowPopupFreeSpin ());
	}

	/// <summary>
	/// The room's pool, from the pools the server sends (3561).
	/// </summary>
	private void SetHuInfo ()
	{
		HuInfo hu = RallatorUtil.GetHuByGamecode (RallatorContext.GetInstance ().mInfo.currentGameCode);
		goJackpot.transform.Find ("Label").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (hu != null ? hu.money : 0);
	}

	/// <summary>
	/// Asks before a ticket is spent: type 0 spins with the chosen ticket, type 1 joins league id
	/// with it. PanelAskTicket sends the request on OK.
	/// </summary>
	public void CheckUseTicket (long type, long id)
	{
		GameObject goRoot = GameObject.Find ("UI Root");
		if (goRoot == null) {
			return;
		}
		Object prefab = Resources.Load ("SlotMachine/PanelAskTicket", typeof(Object));
		PanelAskTicket panel = NGUITools.AddChild (goRoot, (GameObject)prefab).GetComponent<PanelAskTicket> ();
		panel.SetType (type, id);
		panel.SetMessage (type == 0 ? "Bạn có muốn sử dụng vé quay không?" : "Bạn có muốn dùng vé để tham gia giải đấu không?");
	}
}
