/*
 * Drives one slot room tile. Init skins it by game code, and outside callers supply the jackpot
 * amount, blind, ticket count and event list through setters. Update rotates through the events
 * every three seconds, counts each event's remaining time down once per second and steps the
 * jackpot label toward its target. RoomClick stores this room's game code and shown event id in
 * shared state, then asks the session for the table.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class SlotRoom : MonoBehaviour {

	public string gamecode;

	public GameObject goHu;
	public GameObject goLeague;
	public GameObject goTicket;

	public GameObject goIndicator;

	public GameObject goProgress;

	/// <summary>
	/// Events in display order. mCurrentEvent indexes the one shown on the progress bar.
	/// </summary>
	private List<SlotEvent> mLstEvent;

	private int mCurrentEvent;

	private float countTime = 0;
	private float second =0;

	private long mMoneyOnHu;

	/// <summary>
	/// Seconds each event stays on screen before rotating to the next.
	/// </summary>
	private int TIME = 3;

	void Start () {
	}

	public void Init(string gamecode){
		this.gamecode = gamecode;

		if (gamecode.Equals ("slotmachine1")) {
			AssetLoader.GetInstance().SetImage(gameObject,        "SlotMachineCommonAtlas", "SlotMuc1");
			AssetLoader.GetInstance().SetImage(goHu,              "SlotMachineCommonAtlas", "bg_Hu1");
		} else if (gamecode.Equals ("slotmachine2")) {
			AssetLoader.GetInstance().SetImage(gameObject,        "SlotMachineCommonAtlas", "SlotMuc2");
			AssetLoader.GetInstance().SetImage(goHu,              "SlotMachineCommonAtlas", "bg_Hu2");
		} else if (gamecode.Equals ("slotmachine3")){
			AssetLoader.GetInstance().SetImage(gameObject,        "SlotMachineCommonAtlas", "SlotMuc3");
			AssetLoader.GetInstance().SetImage(goHu,              "SlotMachineCommonAtlas", "bg_Hu3");
		} else if (gamecode.Equals ("slotmachinepuzzle")) {
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Game").gameObject,"LobbyGameAtlas", "IconSlotCandy");
			AssetLoader.GetInstance().SetImage(goHu,              "SlotMachineCommonAtlas", "bg_Hu2");
		}

		AssetLoader.GetInstance().SetImage(goProgress,        "SlotMachineCommonAtlas", "TimeGiai_BG");
		AssetLoader.GetInstance().SetImage(goProgress.transform.Find("SpriteForeground").gameObject, "SlotMachineCommonAtlas", "TimeGiai_Running");
		AssetLoader.GetInstance().SetImage(goLeague,          "SlotMachineCommonAtlas", "Cup_GiaiDau");
		AssetLoader.GetInstance().SetImage(goLeague.transform.Find("SpriteAnim").gameObject, "SlotMachineCommonAtlas", "Effect_GiaiDau");
		AssetLoader.GetInstance().SetImage(goLeague.transform.Find("Notify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
	}

	private float countTimeHu=0;

	private long mHuMoneyRun = 0;
	private long mLastHu = 0;
	private long mDeltaMoney = 0;
	private long mMoneyHu = 0;
	private float TIME_DELTA = 0f;
	void Update () {
		second += Time.deltaTime;

		//Chay process
		if (mLstEvent != null && mLstEvent.Count > 1) {
			countTime += Time.deltaTime;
			if (countTime > TIME) {
				countTime = 0;
				mCurrentEvent++;
				if (mCurrentEvent > mLstEvent.Count - 1) {
					mCurrentEvent = 0;
				}
				SetEventInfo ();
			}
		}
		// trừ giây
		if (second >= 1f && mLstEvent != null && mLstEvent.Count > 0) {
			foreach (SlotEvent ev in mLstEvent) {
				if (ev.remaintime > 0) {
					ev.remaintime -= 1 * 1000;
				}
			}
			goProgress.transform.Find ("LabelTime").GetComponent<UILabel> ().text = RallatorUtil.TimestampToTimeRemaining (mLstEvent [mCurrentEvent].remaintime);
			second = 0;
		}

		// hux running
		if (mHuMoneyRun > 0 && mLastHu < mMoneyHu) {
			countTimeHu += Time.deltaTime;
			if (countTimeHu > TIME_DELTA) {
				countTimeHu = 0;
				mLastHu += mDeltaMoney;

				goHu.transform.Find ("Label Money").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mLastHu);
			}
		}
	}

	public void SetHuInfo(long money){
		TIME_DELTA = 1f/6; // moi giay doi 6 lan
		mMoneyOnHu = money;
		if (mMoneyOnHu > 0) {
			goHu.SetActive (true);
			mMoneyHu = money;
			// On the first value, or when the value drops below the shown one, the counter starts
			// 5000 below it, so it visibly rises; later calls continue from the shown value.
			if (mLastHu == 0 || mLastHu > money) {
				mLastHu = money - 5000;
			}
			// Example: a first call with 100000 sets the shown value to 95000, the gap to 5000 and
			// the step to 5000 / 90 = 55 (integer division). About 90 steps at six per second take
			// 15 seconds. A gap under 90 gives a step of 0.
			mHuMoneyRun = money - mLastHu;
			mDeltaMoney = mHuMoneyRun / (15 * 6); // 15s
		} else {
			goHu.SetActive (false);
		}
	}

	public void SetBlind(long min, long max){
		// Shows the minimum blind through the currency formatter.
		transform.Find ("Label").GetComponent<UILabel> ().text = "MỨC: " + RallatorUtil.FormatCurrency (min);
	}

	public void SetTicketInfo(long num){
		if (num > 0) {
			goTicket.SetActive (true);
			((GameObject)goTicket.transform.Find ("Notify/Label").gameObject).GetComponent<UILabel> ().text = num + string.Empty;
		} else {
			goTicket.SetActive (false);
		}
	}

	/// <summary>
	/// mCurrentEvent is reset here so it stays inside the new list's range, because
	/// SetEventInfo indexes with it.
	/// </summary>
	public void SetLstEvent(List<SlotEvent> lst){
		mLstEvent = lst;
		mCurrentEvent = 0;
		if (mLstEvent != null && mLstEvent.Count > 0) {
			goLeague.SetActive (true);
			goLeague.transform.Find ("Notify/Label").GetComponent<UILabel> ().text = mLstEvent.Count+string.Empty;

			SetEventInfo();

			//Create indicator
			if (mLstEvent.Count > 1) {
				goIndicator.GetComponent<IndicatorView> ().AddItem (mLstEvent.Count, 0);
			} else {
				goIndicator.SetActive (false);
			}
		} else {
			goLeague.SetActive (false);
		}
	}

	private void SetEventInfo(){
		SlotEvent ev = mLstEvent [mCurrentEvent];
		goProgress.SetActive (true);
		// percent is on a 0–100 scale, so 45 gives a bar value of 0.45.
		goProgress.GetComponent<UIProgressBar>().value = ev.percent / 100f;
		goIndicator.GetComponent<IndicatorView> ().SetFocus (mCurrentEvent);
	}

	public void RoomClick(){
		// The game code goes into the shared context before the table request; other screens read
		// it, as PanelVinhdanh.Init does.
		RallatorContext.GetInstance ().mInfo.currentGameCode = gamecode;
		if (mLstEvent != null && mLstEvent.Count > 0) {
			StaticData.slotEventId = mLstEvent [mCurrentEvent].id;
		}
		RallatorContext.GetInstance ().session.RequestTablePartByPart (gamecode);
	}
}
