/*
 * Runs a popup for a dice betting round with two sides, Tai and Xiu, and keeps it in step with the
 * server. Dispatch receives server events by id. Event 248 loads a full round snapshot through
 * SetState, event 320 opens betting (mState 1), event 247 shows the result (mState 3), and
 * OpenAddMoneyDelay later sets mState 4. The player builds a pending stake in mBettingTaiXu or
 * mBettingXiuXu with chip buttons (BetXX) or a digit keypad (BetNX). The accept buttons send that
 * stake and ticketXUsed through the session, and event 246 confirms the bet and clears the input.
 * Update counts down two millisecond timers each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

public class PanelTaiXiu : PopupBase
{
	/// <summary>
	/// mState values used in this class: 1 while betting, 3 while the result is shown, and 4 once
	/// the payout labels have been repainted.
	/// </summary>
	private const int STATE_BET = 1;

	private const int STATE_PRE_BET = 4;

	private const int STATE_RESULT = 3;

	/// <summary>
	/// These match the mSelectBet values: 1 selects Tai and 2 selects Xiu.
	/// </summary>
	private const int BET_TAI = 1;

	private const int BET_XIU = 2;

	private const int TYPE_BET_XU = 0;

	private const int TYPE_BET_CHIP = 1;

	/// <summary>
	/// These match the side argument passed to TaixiuBet: 1 for Tai and 0 for Xiu.
	/// </summary>
	private const int TYPE_BET_TAI = 1;

	private const int TYPE_BET_XIU = 0;

	/// <summary>
	/// SetState overwrites this from snapshot index 15.
	/// </summary>
	private long mMinBetXu = 1000L;

	/// <summary>
	/// Betting length in seconds, taken from the thousands part of packed snapshot index 4. Event
	/// 320 multiplies it by 1000 to start mDeltaTime.
	/// </summary>
	private long mBetTime;

	private long mQuyviTime;

	/// <summary>
	/// Result-phase length in seconds, taken from packed index 4 modulo 1000. Event 247 converts it
	/// to milliseconds for mDeltaSmallTime.
	/// </summary>
	private long mWaitTime;

	private long mNanTime;

	private long mCountVan;

	private long mCountUserTaiXu;

	private long mCountUserXiuXu;

	private long mMoneyTaiXu;

	private long mMoneyXiuXu;

	private long mTotalMoneyTaiXu;

	private long mTotalMoneyXiuXu;

	private long mLastAction;

	/// <summary>
	/// Milliseconds left in the betting countdown. Update lowers it each frame. SetState copies it
	/// from the server as is, and event 320 sets it from mBetTime.
	/// </summary>
	private long mDeltaTime;

	/// <summary>
	/// Milliseconds left on the small round timer shown in mBoxSmallTime. Update lowers it each
	/// frame.
	/// </summary>
	private long mDeltaSmallTime;

	private long mMiniBalanceXu;

	/// <summary>
	/// The stake typed or built for Tai that has not been sent yet. The Xiu field below works the
	/// same way.
	/// </summary>
	private long mBettingTaiXu;

	private long mBettingXiuXu;

	/// <summary>
	/// Chip value for each of the eight quick buttons, by index 0 to 7 in InitQuick order. It is
	/// filled from the (value, tickets) pairs in SetState.
	/// </summary>
	public long[] betX = new long[8];

	/// <summary>
	/// Ticket count per chip index, filled by SetState and by event 246.
	/// </summary>
	public long[] ticketX = new long[8];

	/// <summary>
	/// Tickets taken by the pending stake, by chip index. It is reset to zeros after a confirmed
	/// bet, on a quick cancel, and when switching to the keypad.
	/// </summary>
	private long[] ticketXUsed = new long[8];

	private float mCountTime;

	public GameObject goBtnX1;

	public GameObject goBtnX5;

	public GameObject goBtnX10;

	public GameObject goBtnX50;

	public GameObject goBtnX100;

	public GameObject goBtnX500;

	public GameObject goBtnX1K;

	public GameObject goBtnX10K;

	public GameObject goBtnNan;

	public GameObject goTicketLabelX1;

	public GameObject goTicketLabelX5;

	public GameObject goTicketLabelX10;

	public GameObject goTicketLabelX50;

	public GameObject goTicketLabelX100;

	public GameObject goTicketLabelX500;

	public GameObject goTicketLabelX1K;

	public GameObject goTicketLabelX10K;

	public GameObject goTicketBtnX1;

	public GameObject goTicketBtnX5;

	public GameObject goTicketBtnX10;

	public GameObject goTicketBtnX50;

	public GameObject goTicketBtnX100;

	public GameObject goTicketBtnX500;

	public GameObject goTicketBtnX1K;

	public GameObject goTicketBtnX10K;

	public GameObject goBtnN1;

	public GameObject goBtnN2;

	public GameObject goBtnN3;

	public GameObject goBtnN4;

	public GameObject goBtnN5;

	public GameObject goBtnN6;

	public GameObject goBtnN7;

	public GameObject goBtnN8;

	public GameObject goBtnN9;

	public GameObject goBtnN0;

	public GameObject goBtnN000;

	public GameObject goBtnND;

	public GameObject mGroupAction;

	public GameObject mGroupQuick;

	public GameObject mGroupNumber;

	public GameObject mLabelBetTai;

	public GameObject mLabelBetXiu;

	public GameObject mGroupResult;

	public GameObject mLabelTime;

	public GameObject mLabelTimeNextGame;

	public GameObject goMoneyType;

	public GameObject taixiu;

	public GameObject mBoxSmallTime;

	public GameObject goProgress;

	public GameObject mTxBat;

	/// <summary>
	/// Built once by InitQuick in the same order as betX, so list index i shows betX[i] and
	/// ticketX[i].
	/// </summary>
	private List<GameObject> mLstBtnX = new List<GameObject>();

	private string TEXT_DAT_CUA = "Đặt cửa";

	/// <summary>
	/// Side the input is aimed at: 0 none, 1 Tai, 2 Xiu.
	/// </summary>
	private int mSelectBet;

	private int mState;

	/// <summary>
	/// SetState sets the timers and the result view only while this is true, then clears it.
	/// </summary>
	private bool mOnFirstOpen = true;

	/// <summary>
	/// Round results, oldest first. The 319 handler trims it to MAX_HISTORY and SetHistory trims it
	/// again after each addition.
	/// </summary>
	private List<TaixiuHistory> mHistory = new List<TaixiuHistory>();

	private float TIME_REFRESH = 5f;

	private int MAX_HISTORY = 20;

	/// <summary>
	/// One spawned history item per mHistory entry. Item i displays mHistory[i].
	/// </summary>
	private List<GameObject> gosHistory = new List<GameObject>();

	private bool mIsInEvent;

	private bool mIsInTop;

	private long datestart;

	private long dateend;

	private bool mOnNan;

	public GameObject goBoxEvent;

	public GameObject goLabelEventTime;

	private float mCountTimeToRefresh;

	/// <summary>
	/// Packed result of the last round, one die per decimal digit (for example 356). GetPoint and
	/// IsTai decode it.
	/// </summary>
	private long mLastPoint;

	private int count;

	/// <summary>
	/// OnProgressChange moves its right anchor to follow the progress bar.
	/// </summary>
	public UIPanel panelClip;

	public PanelTaiXiu()
	{
	}

	private void OnEnable()
	{
		// Runs on every enable, so the sprites are assigned again each time the popup is shown.
		Init();
		UnityEngine.Debug.Log("Taixiu OnEnable");
	}

	private void Start()
	{
		UnityEngine.Debug.Log("Taixiu Start");
		// Asks the server for the round history and sets the Nan button label from the stored
		// StaticData flag.
		RallatorContext.GetInstance().session.TaixiuHistory();
		mOnNan = StaticData.mTaixiuOnNan;
		if (mOnNan)
		{
			goBtnNan.transform.Find("Label").GetComponent<UILabel>().text = "Mở luôn";
		}
		else
		{
			goBtnNan.transform.Find("Label").GetComponent<UILabel>().text = "Nặn";
		}
	}

	/// <summary>
	/// Assigns atlas sprites to children found by fixed paths. If a child is renamed, Find returns
	/// null and reading .gameObject throws.
	/// </summary>
	public void Init()
	{
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box").gameObject, "TaixiuAtlas", "TaiXiuBG");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/ButtonClose").gameObject, "TaixiuAtlas", "bt_Close");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/PanelMain/Taixiu/Taixiu Xucxac").gameObject, "TaixiuXucxacAtlas", "Thuong_37");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/PanelMain/Taixiu/Taixiu Xucxac/XX1").gameObject, "TaixiuAtlas", "taixiu_6");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/PanelMain/Taixiu/Taixiu Xucxac/XX2").gameObject, "TaixiuAtlas", "taixiu_6");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/PanelMain/Taixiu/Taixiu Xucxac/XX3").gameObject, "TaixiuAtlas", "taixiu_6");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/LabelTai").gameObject, "TaixiuAtlas", "Name_Tai");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/LabelXiu").gameObject, "TaixiuAtlas", "Name_Xiu");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonNumber").gameObject, "TaixiuAtlas", "bt_To");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonAccept").gameObject, "TaixiuAtlas", "bt_To");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonCancel").gameObject, "TaixiuAtlas", "bt_Huy");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX1").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX5").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX10").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX50").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX10000").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX1000").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX500").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupQuick/ButtonX100").gameObject, "TaixiuAtlas", "SoChan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonQuick").gameObject, "TaixiuAtlas", "bt_To");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonAccept").gameObject, "TaixiuAtlas", "bt_To");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonCancel").gameObject, "TaixiuAtlas", "bt_Huy");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN1").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN2").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN3").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN4").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN5").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN6").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN7").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN8").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN9").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN0").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/GroupNumber/ButtonN000").gameObject, "TaixiuAtlas", "SoTuDien");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxTimeSmall").gameObject, "MiniGameAtlas", "taixiu_dia");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxFunction/ButtonTop").gameObject, "TaixiuAtlas", "bt_Top");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxFunction/ButtonInfo").gameObject, "TaixiuAtlas", "bt_LichSu");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxFunction/ButtonHelp").gameObject, "TaixiuAtlas", "bt_HuongDan");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxFunction/ButtonThongke").gameObject, "TaixiuAtlas", "bt_Event");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("GameTaiXiu/Box/BoxFunction/BoxEvent/ButtonTopEvent").gameObject, "TaixiuAtlas", "bt_Event");
	}

	/// <summary>
	/// Lowers both countdowns by the frame time in milliseconds. A label stops changing once its
	/// timer reaches zero. The seconds shown come from integer division: 12500 ms shows "00:12",
	/// and the text turns red from 5999 ms down.
	/// </summary>
	private void Update()
	{
		float frameTime = Time.deltaTime;
		// The cast drops the fraction of a millisecond in each frame.
		mDeltaTime -= (long)(frameTime * 1000f);
		if (mDeltaTime > 0)
		{
			mLabelTime.GetComponent<UILabel>().text = "00:" + mDeltaTime / 1000;
			if (mDeltaTime / 1000 <= 5)
			{
				mLabelTime.GetComponent<UILabel>().color = Color.red;
			}
			else
			{
				mLabelTime.GetComponent<UILabel>().color = Color.white;
			}
		}
		mDeltaSmallTime -= (long)(frameTime * 1000f);
		if (mDeltaSmallTime > 0)
		{
			mLabelTimeNextGame.GetComponent<UILabel>().text = string.Empty + mDeltaSmallTime / 1000;
		}
		// While the popup is open it sets isOnTaixiu every frame. ClosePopup sets mDestroy, which
		// stops this, and ButtonCloseClick clears the flag.
		if (!mDestroy)
		{
			RallatorContext.GetInstance().isOnTaixiu = true;
		}
	}

	/// <summary>
	/// Runs after the delay from event 247. It repaints the labels from fields that 247 has already
	/// zeroed, shows the payout float and the balance, then sets mState 4.
	/// </summary>
	private IEnumerator OpenAddMoneyDelay(float time, long diffMoney)
	{
		yield return new WaitForSeconds(time);
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyXiuXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleTai").GetComponent<UILabel>().text = "(" + mCountUserTaiXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleXiu").GetComponent<UILabel>().text = "(" + mCountUserXiuXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyXiuXu);
		SetPercent();
		AddKoinEffectToPos(diffMoney);
		SetBalance(mMiniBalanceXu);
		// The bet buttons only refuse input in state 3, so from here bets can be built again.
		mState = 4;
	}

	/// <summary>
	/// Waits the given time plus 2.5 s (3.5 s in total from event 247), zooms the label of the
	/// winning side, then redraws the history strip.
	/// </summary>
	private IEnumerator OpenDelay(float time)
	{
		yield return new WaitForSeconds(time);
		bool tai = IsTai(mLastPoint);
		yield return new WaitForSeconds(2.5f);
		if (tai)
		{
			GameObject.Find("GameTaiXiu/Box/LabelTai").GetComponent<ZoomAnimation>().StartAnim();
		}
		else
		{
			GameObject.Find("GameTaiXiu/Box/LabelXiu").GetComponent<ZoomAnimation>().StartAnim();
		}
		SetHistory();
	}

	public void TaixiuJoin(CommonVectorValue proto)
	{
		UnityEngine.Debug.Log("Taixiu TaixiuJoin");
		SetState(proto);
	}

	/// <summary>
	/// Splits the pot between the two sides as whole percents. Tai 2500 and Xiu 7500 give
	/// 2500*100/10000 = 25, so the bar is 0.25 and the labels read 25% and 75%. An empty pot shows
	/// 50/50.
	/// </summary>
	public void SetPercent()
	{
		long total = mTotalMoneyTaiXu + mTotalMoneyXiuXu;
		if (total == 0L)
		{
			goProgress.GetComponent<UIProgressBar>().value = 0.5f;
			GameObject.Find("GameTaiXiu/Box/LabelPercentTai").GetComponent<UILabel>().text = 50 + "%";
			GameObject.Find("GameTaiXiu/Box/LabelPercentXiu").GetComponent<UILabel>().text = 50 + "%";
		}
		else
		{
			// The long division runs before the float cast, so percentTai is always whole. Tai 1
			// and Xiu 2 give 33%, and Xiu shows 67%.
			float percentTai = (float)(mTotalMoneyTaiXu * 100 / total);
			goProgress.GetComponent<UIProgressBar>().value = percentTai / 100f;
			GameObject.Find("GameTaiXiu/Box/LabelPercentTai").GetComponent<UILabel>().text = (int)percentTai + "%";
			GameObject.Find("GameTaiXiu/Box/LabelPercentXiu").GetComponent<UILabel>().text = 100 - (int)percentTai + "%";
		}
	}

	/// <summary>
	/// Routes server events by id. 248 loads the snapshot, 246 confirms a bet, 247 brings the
	/// result, 319 brings the full history, and 320 starts a new round. 23802, 325 and 3524 spawn
	/// child popups under "UI Root", and do nothing if that root is missing. 323 is ignored.
	/// </summary>
	public void Dispatch(KEvent kEvent)
	{
		switch (kEvent.eventId)
		{
		case 248:
			TaixiuJoin((CommonVectorValue)kEvent.dataObject);
			break;
		case 23802:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			GameObject goRoot = GameObject.Find("UI Root");
			if (!(goRoot == null))
			{
				UnityEngine.Object prefab = Resources.Load("PanelTaixiuMyHistory", typeof(UnityEngine.Object));
				GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
				PanelTaixiuMyHistoryScript script = goPanel.GetComponent<PanelTaixiuMyHistoryScript>();
				script.SetData(proto.lstIntValue, proto.lstStringValue);
			}
			break;
		}
		case 325:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			GameObject goRoot = GameObject.Find("UI Root");
			if (!(goRoot == null))
			{
				UnityEngine.Object prefab = Resources.Load("PanelTaixiuThongke", typeof(UnityEngine.Object));
				GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
				// The fixed name lets SetHistory find this popup with GameObject.Find and pass it
				// new results.
				goPanel.name = "PanelTaixiuThongke";
				PanelTaixiuThongkeScript script = goPanel.GetComponent<PanelTaixiuThongkeScript>();
				script.SetData(proto.lstIntValue);
			}
			break;
		}
		case 3524:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			GameObject goRoot = GameObject.Find("UI Root");
			if (!(goRoot == null))
			{
				UnityEngine.Object prefab = Resources.Load("PanelTaixiuTop", typeof(UnityEngine.Object));
				GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
				PanelTaixiuTopScript script = goPanel.GetComponent<PanelTaixiuTopScript>();
				script.SetData(proto.lstIntValue, proto.lstStringValue);
			}
			break;
		}
		case 323:
			break;
		case 246:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			// Layout read here: [0] side (1 means Tai, anything else means Xiu), [6] new balance,
			// and from [7] one ticket count per chip index.
			long side = proto.lstIntValue[0];
			UnityEngine.Debug.Log("TAIXIU_DAT_CUA=" + RallatorUtil.ListLongToString(proto.lstIntValue));
			long balance = proto.lstIntValue[6];
			SetBalance(balance);
			int ticketCount = proto.lstIntValue.Count - 7;
			for (int i = 0; i < ticketCount; i++)
			{
				ticketX[i] = proto.lstIntValue[7 + i];
			}
			InitQuick();
			if (side == 1)
			{
				mBettingTaiXu = 0L;
				mLabelBetTai.GetComponent<UILabel>().text = TEXT_DAT_CUA;
				mLabelBetTai.GetComponent<UILabel>().color = Color.red;
			}
			else
			{
				mBettingXiuXu = 0L;
				mLabelBetXiu.GetComponent<UILabel>().text = TEXT_DAT_CUA;
				mLabelBetXiu.GetComponent<UILabel>().color = Color.red;
			}
			mGroupAction.SetActive(true);
			mGroupQuick.SetActive(false);
			mGroupNumber.SetActive(false);
			// The confirmed bet took its tickets, so the usage count starts again. ticketX already
			// holds the new counts from the server.
			ticketXUsed = new long[8];
			break;
		}
		case 247:
		{
			// Setting state 3 first blocks the bet buttons while the result plays.
			mState = 3;
			GambPlayerResult gambPlayerResult = (GambPlayerResult)kEvent.dataObject;
			TaixiuView view = taixiu.GetComponent<TaixiuView>();
			view.Shake();
			mBoxSmallTime.SetActive(true);
			mLabelTime.SetActive(false);
			// The coroutine runs only up to its first wait here, so mLastPoint, set a few lines
			// below, is in place before OpenDelay reads it.
			StartCoroutine(OpenDelay(1f));
			// A wait of 15 s becomes 15000 ms for the small timer.
			mDeltaSmallTime = mWaitTime * 1000;
			taixiu.GetComponent<TaixiuView>().SetTaixiuResult(gambPlayerResult.point);
			mLastPoint = gambPlayerResult.point;
			long diffMoney = gambPlayerResult.money;
			// The payout float and the repaint of the totals come 10 s after the result arrives.
			float time = 10f;
			StartCoroutine(OpenAddMoneyDelay(time, diffMoney));
			mMiniBalanceXu = gambPlayerResult.balance;
			RallatorContext.GetInstance().mInfo.balance = mMiniBalanceXu;
			// The round counters are zeroed here, so the repaint in OpenAddMoneyDelay shows empty
			// totals for the next round.
			mCountUserTaiXu = 0L;
			mCountUserXiuXu = 0L;
			mTotalMoneyTaiXu = 0L;
			mTotalMoneyXiuXu = 0L;
			mMoneyTaiXu = 0L;
			mMoneyXiuXu = 0L;
			// The new entry goes into the list now, but the strip is redrawn only when OpenDelay
			// calls SetHistory.
			AddHistory(gambPlayerResult.point);
			break;
		}
		case 319:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			mHistory = new List<TaixiuHistory>();
			// Reads (round number, packed result) pairs. [101, 356, 102, 124] makes two entries,
			// and an odd trailing value is dropped by the /2.
			for (int i = 0; i < proto.lstIntValue.Count / 2; i++)
			{
				TaixiuHistory taixiuHistory = new TaixiuHistory();
				taixiuHistory.countvan = proto.lstIntValue[i * 2];
				taixiuHistory.result = proto.lstIntValue[i * 2 + 1];
				mHistory.Add(taixiuHistory);
			}
			UnityEngine.Debug.Log("TAIXIU_HISTORY===" + mHistory.Count);
			while (mHistory.Count > MAX_HISTORY)
			{
				mHistory.RemoveAt(0);
			}
			// With at most MAX_HISTORY entries, SetHistory takes its spawning branch and creates
			// items only past gosHistory.Count.
			SetHistory();
			break;
		}
		case 320:
		{
			// A new round: state 1 opens betting, the betting timer restarts from mBetTime, the
			// dice result is hidden, and the round totals are zeroed and repainted.
			mState = 1;
			mLabelTime.SetActive(true);
			mBoxSmallTime.SetActive(false);
			mDeltaTime = mBetTime * 1000;
			taixiu.GetComponent<TaixiuView>().SetInActiveResult();
			mCountUserTaiXu = 0L;
			mCountUserXiuXu = 0L;
			mTotalMoneyTaiXu = 0L;
			mTotalMoneyXiuXu = 0L;
			mMoneyTaiXu = 0L;
			mMoneyXiuXu = 0L;
			GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyTaiXu);
			GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyXiuXu);
			GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleTai").GetComponent<UILabel>().text = "(" + mCountUserTaiXu + ")";
			GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleXiu").GetComponent<UILabel>().text = "(" + mCountUserXiuXu + ")";
			GameObject.Find("GameTaiXiu/Box/LabelMyMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyTaiXu);
			GameObject.Find("GameTaiXiu/Box/LabelMyMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyXiuXu);
			break;
		}
		}
	}

	/// <summary>
	/// Appends the result under the current round number without trimming. SetHistory removes the
	/// extra entry.
	/// </summary>
	protected void AddHistory(long point)
	{
		TaixiuHistory taixiuHistory = new TaixiuHistory();
		taixiuHistory.countvan = mCountVan;
		taixiuHistory.result = point;
		mHistory.Add(taixiuHistory);
	}

	/// <summary>
	/// Has two modes. If the list has passed MAX_HISTORY (21 entries after AddHistory), it drops
	/// the oldest entry and reskins the existing items in place, which shifts the results one slot
	/// left. Otherwise it spawns the missing items. In both cases the newest item is focused and
	/// animated.
	/// </summary>
	protected void SetHistory()
	{
		if (mHistory.Count > MAX_HISTORY)
		{
			mHistory.RemoveAt(0);
			// Equal counts mean the strip is already full, so item i can take mHistory[i] without
			// spawning or moving anything.
			if (gosHistory.Count == mHistory.Count)
			{
				for (int i = 0; i < gosHistory.Count; i++)
				{
					GameObject goItem = gosHistory[i];
					TaiuxiuHistoryScript item = goItem.GetComponent<TaiuxiuHistoryScript>();
					item.SetTai((int)mHistory[i].result);
					item.UnFocus();
					item.StopAnim();
				}
				if (gosHistory.Count > 0)
				{
					GameObject goItem = gosHistory[gosHistory.Count - 1];
					TaiuxiuHistoryScript item = goItem.GetComponent<TaiuxiuHistoryScript>();
					item.Focus();
					item.RunAnim();
				}
			}
		}
		else
		{
			GameObject goBoxHistory = GameObject.Find("GameTaiXiu/Box/BoxHistory");
			int firstX = 15;
			float x = 0f;
			int spacing = 35;
			float gap = 0f;
			// Starting at gosHistory.Count reuses the existing items and spawns only entries that
			// have no item yet.
			for (int j = gosHistory.Count; j < mHistory.Count; j++)
			{
				UnityEngine.Object prefab = Resources.Load("TaixiuHistory", typeof(UnityEngine.Object));
				GameObject goItem = NGUITools.AddChild(goBoxHistory, (GameObject)prefab);
				goItem.name = "ItemTaixiuHistory";
				// gap is 0, so items sit at x = 15 + j * 35. For example, the fourth item (j = 3)
				// sits at 120.
				x = (firstX + j * spacing) + j * gap / 2f;
				TaiuxiuHistoryScript item = goItem.GetComponent<TaiuxiuHistoryScript>();
				item.SetPosition(new Vector2(x, 0f));
				item.SetTai((int)mHistory[j].result);
				gosHistory.Add(goItem);
			}
			// Focus is cleared on every item so that only the newest one is highlighted afterward.
			foreach (GameObject gos in gosHistory)
			{
				TaiuxiuHistoryScript item = gos.GetComponent<TaiuxiuHistoryScript>();
				item.UnFocus();
				item.StopAnim();
			}
			if (gosHistory.Count > 0)
			{
				GameObject goItem = gosHistory[gosHistory.Count - 1];
				TaiuxiuHistoryScript item = goItem.GetComponent<TaiuxiuHistoryScript>();
				item.Focus();
				item.GetComponent<TaiuxiuHistoryScript>().RunAnim();
			}
		}
		// Forwards the newest result, the packed dice, to the statistics popup when it is open.
		GameObject goPanel = GameObject.Find("PanelTaixiuThongke");
		if (goPanel != null)
		{
			PanelTaixiuThongkeScript script = goPanel.GetComponent<PanelTaixiuThongkeScript>();
			script.AddResult(mLastPoint);
		}
	}

	/// <summary>
	/// Adds the three decimal digits of a packed result: 356 gives 6 + 5 + 3 = 14.
	/// </summary>
	protected long GetPoint(long point)
	{
		long rest = point;
		long ones = rest % 10;
		rest /= 10L;
		long tens = rest % 10;
		long hundreds = rest / 10;
		return ones + tens + hundreds;
	}

	/// <summary>
	/// Uses the same digit sum as GetPoint, with 11 as the threshold. With digits 1 to 6 the sum
	/// runs from 3 to 18, so 11 to 18 is Tai and 3 to 10 is Xiu. 356 sums to 14 (Tai) and 124 sums
	/// to 7 (Xiu).
	/// </summary>
	protected bool IsTai(long point)
	{
		long rest = point;
		long ones = rest % 10;
		rest /= 10L;
		long tens = rest % 10;
		long hundreds = rest / 10;
		return ones + tens + hundreds >= 11;
	}

	/// <summary>
	/// Tells the server the player is leaving and clears the context flag before the fade-out
	/// starts.
	/// </summary>
	public void ButtonCloseClick()
	{
		RallatorContext.GetInstance().session.TaixiuLeave();
		RallatorContext.GetInstance().isOnTaixiu = false;
		ClosePopup();
	}

	/// <summary>
	/// The event box appears only when mIsInTop is set. It then shows the start and end times, or
	/// the red ended text when the event is not running.
	/// </summary>
	private void SetEventInfo()
	{
		if (mIsInTop)
		{
			goBoxEvent.SetActive(true);
			if (mIsInEvent)
			{
				goLabelEventTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(datestart) + " - " + RallatorUtil.TimestampToTime(dateend);
				goLabelEventTime.GetComponent<UILabel>().color = Color.white;
			}
			else
			{
				goLabelEventTime.GetComponent<UILabel>().text = "Đã kết thúc";
				goLabelEventTime.GetComponent<UILabel>().color = Color.red;
			}
		}
		else
		{
			goBoxEvent.SetActive(false);
		}
	}

	/// <summary>
	/// Snapshot layout: [0] in event, [1] in top, [2]/[3] event start and end, [4] packed times,
	/// [5] round number, [6]/[7] player counts, [8]-[11] own and total stakes for Tai then Xiu,
	/// [12] last action, [13] remaining ms, [14] balance, [15] minimum bet, [16] result shown on
	/// open, and from [17] eight (chip value, tickets) pairs.
	/// </summary>
	public void SetState(CommonVectorValue proto)
	{
		mIsInEvent = ((proto.lstIntValue[0] == 1) ? true : false);
		mIsInTop = ((proto.lstIntValue[1] == 1) ? true : false);
		datestart = proto.lstIntValue[2];
		dateend = proto.lstIntValue[3];
		SetEventInfo();
		long packedTime = proto.lstIntValue[4];
		// Packed as bet seconds times 1000 plus wait seconds: 60015 gives a bet time of 60 and a
		// wait time of 15.
		mBetTime = packedTime / 1000;
		mWaitTime = packedTime % 1000;
		mCountVan = proto.lstIntValue[5];
		mCountUserTaiXu = proto.lstIntValue[6];
		mCountUserXiuXu = proto.lstIntValue[7];
		mMoneyTaiXu = proto.lstIntValue[8];
		mTotalMoneyTaiXu = proto.lstIntValue[9];
		mMoneyXiuXu = proto.lstIntValue[10];
		mTotalMoneyXiuXu = proto.lstIntValue[11];
		mLastAction = proto.lstIntValue[12];
		mDeltaTime = proto.lstIntValue[13];
		mMiniBalanceXu = proto.lstIntValue[14];
		mMinBetXu = proto.lstIntValue[15];
		long balance = proto.lstIntValue[16];
		// The eight pairs end at index 17 + 16 - 1 = 32, so a count of at least 33 is needed.
		// Shorter lists keep the current chips and tickets.
		if (proto.lstIntValue.Count >= 33)
		{
			for (int i = 0; i < 8; i++)
			{
				betX[i] = proto.lstIntValue[17 + i * 2];
				ticketX[i] = proto.lstIntValue[17 + i * 2 + 1];
			}
		}
		// The last action uses the same ids as the round events: 320 means betting and 247 means
		// result. Any other value leaves mState unchanged.
		if (mLastAction == 320)
		{
			mState = 1;
		}
		else if (mLastAction == 247)
		{
			mState = 3;
		}
		// During the result phase the totals belong to a finished round, so they are zeroed just
		// as event 247 zeroes them.
		if (mState == 3)
		{
			mCountUserTaiXu = 0L;
			mCountUserXiuXu = 0L;
			mMoneyTaiXu = 0L;
			mTotalMoneyTaiXu = 0L;
			mMoneyXiuXu = 0L;
			mTotalMoneyXiuXu = 0L;
		}
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyXiuXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleTai").GetComponent<UILabel>().text = "(" + mCountUserTaiXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleXiu").GetComponent<UILabel>().text = "(" + mCountUserXiuXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyXiuXu);
		GameObject.Find("GameTaiXiu/Box/LabelSession").GetComponent<UILabel>().text = "#" + mCountVan;
		SetBalance(mMiniBalanceXu);
		// Only the first snapshot starts the small timer, and it uses the remaining ms for both
		// phases. In the result phase it also draws the dice from index 16.
		if (mOnFirstOpen)
		{
			switch (mState)
			{
			case 1:
				mDeltaSmallTime = mDeltaTime;
				mLabelTime.SetActive(true);
				break;
			case 3:
				mDeltaSmallTime = mDeltaTime;
				mLabelTime.SetActive(false);
				mBoxSmallTime.SetActive(true);
				taixiu.GetComponent<TaixiuView>().ShowResult(balance);
				break;
			}
		}
		mOnFirstOpen = false;
		SetPercent();
		// Repaints the chip buttons with betX and ticketX, which may have just been loaded above.
		InitQuick();
	}

	/// <summary>
	/// Ignored while the result is shown. It opens the chip group only when neither input group is
	/// open. Otherwise it only moves the input to Tai.
	/// </summary>
	public void ButtonBetTaiClick()
	{
		UnityEngine.Debug.Log("ButtonBetTaiClick " + mState);
		if (mState != 3)
		{
			mSelectBet = 1;
			if (!mGroupNumber.activeSelf && !mGroupQuick.activeSelf)
			{
				mGroupQuick.SetActive(true);
				mGroupAction.SetActive(false);
			}
		}
	}

	public void ButtonBetXiuClick()
	{
		if (mState != 3)
		{
			mSelectBet = 2;
			if (!mGroupNumber.activeSelf && !mGroupQuick.activeSelf)
			{
				mGroupQuick.SetActive(true);
				mGroupAction.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Switching the input mode throws away the pending stake on the selected side. ticketXUsed is
	/// kept here.
	/// </summary>
	public void ButtonGroupQuickClick()
	{
		mGroupQuick.SetActive(true);
		mGroupNumber.SetActive(false);
		switch (mSelectBet)
		{
		case 1:
			mLabelBetTai.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetTai.GetComponent<UILabel>().color = Color.red;
			mBettingTaiXu = 0L;
			break;
		case 2:
			mLabelBetXiu.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetXiu.GetComponent<UILabel>().color = Color.red;
			mBettingXiuXu = 0L;
			break;
		}
	}

	/// <summary>
	/// Moves to the keypad, clears the pending stake on the selected side, and resets the ticket
	/// usage.
	/// </summary>
	public void ButtonGroupNumberClick()
	{
		mGroupQuick.SetActive(false);
		mGroupNumber.SetActive(true);
		switch (mSelectBet)
		{
		case 1:
			mLabelBetTai.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetTai.GetComponent<UILabel>().color = Color.red;
			mBettingTaiXu = 0L;
			break;
		case 2:
			mLabelBetXiu.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetXiu.GetComponent<UILabel>().color = Color.red;
			mBettingXiuXu = 0L;
			break;
		}
		ticketXUsed = new long[8];
	}

	public void ButtonGroupQuickCancelClick()
	{
		switch (mSelectBet)
		{
		case 1:
			mLabelBetTai.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetTai.GetComponent<UILabel>().color = Color.red;
			mBettingTaiXu = 0L;
			break;
		case 2:
			mLabelBetXiu.GetComponent<UILabel>().text = TEXT_DAT_CUA;
			mLabelBetXiu.GetComponent<UILabel>().color = Color.red;
			mBettingXiuXu = 0L;
			break;
		}
		mSelectBet = 0;
		mGroupAction.SetActive(true);
		mGroupQuick.SetActive(false);
		ticketXUsed = new long[8];
	}

	/// <summary>
	/// Clears the pending stake and shows "0" rather than the placeholder text, then returns to the
	/// action group.
	/// </summary>
	public void ButtonGroupNumberCancelClick()
	{
		switch (mSelectBet)
		{
		case 1:
			mLabelBetTai.GetComponent<UILabel>().text = "0";
			mLabelBetTai.GetComponent<UILabel>().color = Color.red;
			mBettingTaiXu = 0L;
			break;
		case 2:
			mLabelBetXiu.GetComponent<UILabel>().text = "0";
			mLabelBetXiu.GetComponent<UILabel>().color = Color.red;
			mBettingXiuXu = 0L;
			break;
		}
		mSelectBet = 0;
		mGroupAction.SetActive(true);
		mGroupNumber.SetActive(false);
	}

	public void ButtonGroupQuickAcceptClick()
	{
		// Sends side 1 when Tai is selected and 0 otherwise, with that side's pending stake, a
		// zero third argument and the ticket usage. Event 246 then resets the input.
		RallatorContext.GetInstance().session.TaixiuBet((mSelectBet == 1) ? 1 : 0, (mSelectBet != 1) ? mBettingXiuXu : mBettingTaiXu, 0L, ticketXUsed);
	}

	public void ButtonGroupNumverAcceptClick()
	{
		// Sends the same request as the chip-group accept.
		RallatorContext.GetInstance().session.TaixiuBet((mSelectBet == 1) ? 1 : 0, (mSelectBet != 1) ? mBettingXiuXu : mBettingTaiXu, 0L, ticketXUsed);
	}

	public void ButtonX1Click()
	{
		// Each chip button passes its index (0 to 7) into betX and ticketX.
		BetXX(0L);
	}

	public void ButtonX5Click()
	{
		BetXX(1L);
	}

	public void ButtonX10Click()
	{
		BetXX(2L);
	}

	public void ButtonX50Click()
	{
		BetXX(3L);
	}

	public void ButtonX100Click()
	{
		BetXX(4L);
	}

	public void ButtonX500Click()
	{
		BetXX(5L);
	}

	public void ButtonX1000Click()
	{
		BetXX(6L);
	}

	public void ButtonX10KClick()
	{
		BetXX(7L);
	}

	public void ButtonN1Click()
	{
		// Each digit key appends one digit: a pending 12 becomes 12*10 + 3 = 123 when "3" is
		// pressed.
		BetNX(10L, 1L);
	}

	public void ButtonN2Click()
	{
		BetNX(10L, 2L);
	}

	public void ButtonN3Click()
	{
		BetNX(10L, 3L);
	}

	public void ButtonN4Click()
	{
		BetNX(10L, 4L);
	}

	public void ButtonN5Click()
	{
		BetNX(10L, 5L);
	}

	public void ButtonN6Click()
	{
		BetNX(10L, 6L);
	}

	public void ButtonN7Click()
	{
		BetNX(10L, 7L);
	}

	public void ButtonN8Click()
	{
		BetNX(10L, 8L);
	}

	public void ButtonN9Click()
	{
		BetNX(10L, 9L);
	}

	public void ButtonN0Click()
	{
		BetNX(10L, 0L);
	}

	public void ButtonN000Click()
	{
		// Appends three zeros: 123 becomes 123000.
		BetNX(1000L, 0L);
	}

	public void ButtonNDClick()
	{
		// A part of -1 deletes the last digit: 123 becomes 12.
		BetNX(10L, -1L);
	}

	/// <summary>
	/// Changes the selected side's stake as a typed number. Unlike BetXX, it does not check the
	/// balance here.
	/// </summary>
	protected void BetNX(long bet, long part)
	{
		switch (mSelectBet)
		{
		case 1:
			if (part >= 0)
			{
				mBettingTaiXu = bet * mBettingTaiXu + part;
			}
			else
			{
				mBettingTaiXu /= 10L;
			}
			mLabelBetTai.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingTaiXu);
			mLabelBetTai.GetComponent<UILabel>().color = Color.white;
			break;
		case 2:
			if (part >= 0)
			{
				mBettingXiuXu = bet * mBettingXiuXu + part;
			}
			else
			{
				mBettingXiuXu /= 10L;
			}
			mLabelBetXiu.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingXiuXu);
			mLabelBetXiu.GetComponent<UILabel>().color = Color.white;
			break;
		}
	}

	/// <summary>
	/// Adds one chip to the selected side. If an unused ticket is left for that chip, it is taken
	/// first. The balance check then subtracts the value of all tickets in use. Example: balance
	/// 5000 and a 10000 chip with one ticket gives 0 + 10000 - 10000 = 0, which fits, so the stake
	/// becomes 10000. Without the ticket, 10000 is more than 5000 and the toast appears.
	/// </summary>
	protected void BetXX(long bet)
	{
		if (ticketX[bet] > ticketXUsed[bet])
		{
			ticketXUsed[bet]++;
		}
		long ticketValue = 0L;
		for (int i = 0; i < ticketXUsed.Length; i++)
		{
			ticketValue += ticketXUsed[i] * betX[i];
		}
		long current = (mSelectBet == 2) ? mBettingXiuXu : mBettingTaiXu;
		if (current + betX[bet] - ticketValue > RallatorContext.GetInstance().mInfo.balance)
		{
			ShowToastMessage("Bạn không đủ tiền để đặt!");
			return;
		}
		switch (mSelectBet)
		{
		case 1:
			mBettingTaiXu += betX[bet];
			mLabelBetTai.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingTaiXu);
			mLabelBetTai.GetComponent<UILabel>().color = Color.white;
			break;
		case 2:
			mBettingXiuXu += betX[bet];
			mLabelBetXiu.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingXiuXu);
			mLabelBetXiu.GetComponent<UILabel>().color = Color.white;
			break;
		}
	}

	/// <summary>
	/// Switches the icon to coins and repaints every stake, total, count, balance and percent from
	/// the fields. Both pending stakes are shown in white.
	/// </summary>
	public void ButtonMoneyTypeClick()
	{
		goMoneyType.GetComponent<UISprite>().spriteName = "home_icon_coin";
		goMoneyType.GetComponent<UIButton>().normalSprite = "home_icon_coin";
		mLabelBetTai.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingTaiXu);
		mLabelBetTai.GetComponent<UILabel>().color = Color.white;
		mLabelBetXiu.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBettingXiuXu);
		mLabelBetXiu.GetComponent<UILabel>().color = Color.white;
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mTotalMoneyXiuXu);
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleTai").GetComponent<UILabel>().text = "(" + mCountUserTaiXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelTotalPeopleXiu").GetComponent<UILabel>().text = "(" + mCountUserXiuXu + ")";
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyTai").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyTaiXu);
		GameObject.Find("GameTaiXiu/Box/LabelMyMoneyXiu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mMoneyXiuXu);
		SetBalance(mMiniBalanceXu);
		SetPercent();
	}

	protected void InitQuick()
	{
		// The list is built once. Later calls only refresh the labels and ticket badges.
		if (mLstBtnX == null || mLstBtnX.Count == 0)
		{
			List<GameObject> buttons = new List<GameObject>();
			buttons.Add(goBtnX1);
			buttons.Add(goBtnX5);
			buttons.Add(goBtnX10);
			buttons.Add(goBtnX50);
			buttons.Add(goBtnX100);
			buttons.Add(goBtnX500);
			buttons.Add(goBtnX1K);
			buttons.Add(goBtnX10K);
			mLstBtnX = buttons;
		}
		for (int i = 0; i < mLstBtnX.Count; i++)
		{
			mLstBtnX[i].transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(betX[i]);
			// The ticket badge appears only when that chip has at least one ticket, and it shows
			// the count.
			if (ticketX[i] > 0)
			{
				mLstBtnX[i].transform.Find("SpriteTicket").gameObject.SetActive(true);
				mLstBtnX[i].transform.Find("SpriteTicket/Sprite/Label").GetComponent<UILabel>().text = string.Empty + ticketX[i];
			}
			else
			{
				mLstBtnX[i].transform.Find("SpriteTicket").gameObject.SetActive(false);
			}
		}
	}

	public void ButtonHelpClick()
	{
		RallatorContext.GetInstance().session.RequestHelp("taixiusv");
	}

	public void ButtonInfoClick()
	{
		RallatorContext.GetInstance().session.TaixiuMyHistory();
	}

	public void ButtonThongkeClick()
	{
		RallatorContext.GetInstance().session.TaixiuThongke();
	}

	public void ButtonTopClick()
	{
		RallatorContext.GetInstance().session.TaixiuTop();
	}

	/// <summary>
	/// Opens the top-event popup directly with the event window that SetState loaded.
	/// </summary>
	public void ButtonTopEventClick()
	{
		GameObject goRoot = GameObject.Find("UI Root");
		if (!(goRoot == null))
		{
			UnityEngine.Object prefab = Resources.Load("Popup/PanelTaixiuTopEvent", typeof(UnityEngine.Object));
			GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
			goPanel.name = "PanelTaixiuTopEvent";
			PanelTaixiuTopEvent script = goPanel.GetComponent<PanelTaixiuTopEvent>();
			script.SetTime(datestart, dateend);
		}
	}

	public void AddKoinEffectToPos(long koin)
	{
		UnityEngine.Debug.Log("----------add money =" + koin);
		// A win uses the yellow label. Zero or a loss uses the grey one. The label floats from y
		// -30 up to y 60.
		string name = (koin <= 0) ? "LabelKoinGrey" : "LabelKoinYellow2";
		GameObject goPanelMoney = GameObject.Find("GameTaiXiu/Box/PanelMoney").gameObject;
		UnityEngine.Object prefab = Resources.Load(name, typeof(UnityEngine.Object));
		GameObject goLabel = NGUITools.AddChild(goPanelMoney, (GameObject)prefab);
		LabelKoinScript label = goLabel.GetComponent<LabelKoinScript>();
		label.SetKoin(koin);
		float startX = 0f;
		float endX = 0f;
		float startY = -30f;
		float endY = 60f;
		Vector2 startPos = new Vector2(startX, startY);
		Vector2 endPos = new Vector2(endX, endY);
		label.Move(startPos, endPos);
	}

	/// <summary>
	/// Turns the bar value into a right-anchor offset over a width of 387. A value of 0.25 gives
	/// 96.75 - 387 = -290.25, which the cast makes -290. A value of 1 gives 0, and a value of 0
	/// gives -387.
	/// </summary>
	public void OnProgressChange()
	{
		int width = 387;
		float value = goProgress.GetComponent<UIProgressBar>().value;
		panelClip.rightAnchor.absolute = (int)(value * width - width);
	}

	/// <summary>
	/// Puts the tween back to full opacity, so a later opening starts visible. The object is
	/// destroyed only if ClosePopup set mDestroy.
	/// </summary>
	public override void OnAlphaDone()
	{
		TweenAlpha tween = gameObject.transform.Find("GameTaiXiu/Box").GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.value = 1f;
		if (mDestroy)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public override void ClosePopup()
	{
		// The flag is set before the 0.3 s fade. This stops Update from setting isOnTaixiu and
		// makes OnAlphaDone destroy the popup.
		mDestroy = true;
		TweenAlpha tween = gameObject.transform.Find("GameTaiXiu/Box").GetComponent<TweenAlpha>();
		tween.from = 1f;
		tween.to = 0f;
		tween.duration = 0.3f;
		tween.PlayForward();
	}
}
