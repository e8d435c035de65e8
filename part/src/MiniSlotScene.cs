/*
 * Runs a pick-one-of-nine minigame popup over up to four stages. Start wires the nine option
 * objects and plays level 1; after 2.5 seconds the level map slides away and picks are allowed. A
 * pick goes out through the session's SlotMachineMiniPlay, and replies come back through
 * OnDispatch, where event 10015 reveals one pick and 10016 delivers the final result. Winning
 * picks add to a multiplier and to winnings using the listener's bonus rate and blind, and a
 * higher reported stage resets the board and starts the next level. SetListener must be called
 * before replies arrive, because the reply handlers use listener without checking it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;

public class MiniSlotScene : PopupBase {

	/// <summary>
	/// Level numbers are one more than the zero-based stage kept in mCurrentStage, so PlayLevel
	/// maps LEVEL_n to stage n-1.
	/// </summary>
	private const int LEVEL_1 = 1;
	private const int LEVEL_2 = 2;
	private const int LEVEL_3 = 3;
	private const int LEVEL_4 = 4;

	public GameObject goOption0;
	public GameObject goOption1;
	public GameObject goOption2;
	public GameObject goOption3;
	public GameObject goOption4;
	public GameObject goOption5;
	public GameObject goOption6;
	public GameObject goOption7;
	public GameObject goOption8;

	public GameObject goGroupLevel;
	public GameObject goGroupGame;

	public GameObject goLabelX;
	public GameObject goLabelTurn;
	public GameObject goLabelWinMoney;
	public GameObject goLabelBalance;
	public GameObject goLabelBlind;

	public GameObject goLevel1;
	public GameObject goLevel2;
	public GameObject goLevel3;
	public GameObject goLevel4;

	private GameSlotMachine listener;

	/// <summary>
	/// The level map rests at y 40 when shown and at y 1000 when hidden; ShowMap tweens between the
	/// two.
	/// </summary>
	private Vector2 vtOpen = new Vector2(0, 40);
	private Vector2 vtClose = new Vector2(0, 1000);
	/// <summary>
	/// Records the last direction ShowMap used, so that OnMoveDone can snap the map to the matching
	/// end position.
	/// </summary>
	private bool showMap = true; 
	/// <summary>
	/// Starts at 1 and is incremented before each revealed pick is shown, so the first reveal
	/// displays 2.
	/// </summary>
	private int turn = 1;

	/// <summary>
	/// A position in this list equals the id that Init gives the option. That id matches the option
	/// index in replies and the offset into the final result list.
	/// </summary>
	private List<GameObject> mLstOpstions = new List<GameObject>();

	private int mCurrentStage;
	/// <summary>
	/// Gates OptionSelect. ShowGamePlay sets it to true, and a winning pick that reports a higher
	/// stage sets it to false.
	/// </summary>
	private bool canShoot;

	/// <summary>
	/// totalWin and xx add up across the whole game, while xxlevel adds up only within the current
	/// level and is reset to 0 on each level change.
	/// </summary>
	private long totalWin = 0;
	private long xx = 0;
	private long xxlevel = 0;

	// Use this for initialization
	void Start () {
		Init();
		PlayLevel(LEVEL_1);
	}

	/// <summary>
	/// The add order fixes the ids 0 to 8. Changing the order would break the match between an
	/// option and its entries in replies.
	/// </summary>
	void Init() {
		mLstOpstions.Add(goOption0);
		mLstOpstions.Add(goOption1);
		mLstOpstions.Add(goOption2);
		mLstOpstions.Add(goOption3);
		mLstOpstions.Add(goOption4);
		mLstOpstions.Add(goOption5);
		mLstOpstions.Add(goOption6);
		mLstOpstions.Add(goOption7);
		mLstOpstions.Add(goOption8);
		int i = 0;
		foreach (GameObject go in mLstOpstions) {
			OptionMiniSlotScript script = go.GetComponent<OptionMiniSlotScript>();
			script.SetListener(this);
			script.id = i++;
		}
		goLabelBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
		// The blind label is filled only if SetListener ran before Start.
		if (listener != null) {
			goLabelBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(listener.GetSumBlind());
		}
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Marks the chosen level's button with its sprite, sets the zero-based stage and schedules the
	/// board to appear. A value outside 1 to 4 changes neither, but still schedules the board.
	/// </summary>
	void PlayLevel(int index) {
		switch (index) {
		case LEVEL_1:
			mCurrentStage = 0;
			goLevel1.GetComponent<UISprite>().spriteName = "Ai1";
			goLevel1.GetComponent<UIButton>().normalSprite = "Ai1";
			break;
		case LEVEL_2:
			mCurrentStage = 1;
			goLevel2.GetComponent<UISprite>().spriteName = "Ai2";
			goLevel2.GetComponent<UIButton>().normalSprite = "Ai2";
			break;
		case LEVEL_3:
			mCurrentStage = 2;
			goLevel3.GetComponent<UISprite>().spriteName = "Ai3";
			goLevel3.GetComponent<UIButton>().normalSprite = "Ai3";
			break;
		case LEVEL_4:
			mCurrentStage = 3;
			goLevel4.GetComponent<UISprite>().spriteName = "Ai4";
			goLevel4.GetComponent<UIButton>().normalSprite = "Ai4";
			break;
		}
		StartCoroutine(ShowGamePlay());
	}

	/// <summary>
	/// Forwards every click while canShoot is true. Nothing is changed locally until the reply
	/// arrives.
	/// </summary>
	public void OptionSelect(int id) {
		if (canShoot) {
			Debug.Log("select = " + id);
			RallatorContext.GetInstance().session.SlotMachineMiniPlay(id);
		}
	}

	/// <summary>
	/// The 2.5-second delay keeps the level map on screen before it slides out and the nine options
	/// become clickable.
	/// </summary>
	private IEnumerator ShowGamePlay() {
		yield return new WaitForSeconds(2.5f);
		ShowMap(false);
		goGroupGame.SetActive(true);
		canShoot = true;
	}

	/// <summary>
	/// Only events 10015 and 10016 are handled, and both expect a CommonVectorValue payload. Any
	/// other id is ignored.
	/// </summary>
	public void OnDispatch(KEvent kEvent) {
		switch (kEvent.eventId) {
		case 10015:
			StartCoroutine(MiniGamePlay((CommonVectorValue)kEvent.dataObject));
			break;
		case 10016:
			StartCoroutine(MiniGameResult((CommonVectorValue)kEvent.dataObject));
			break;
		}
	}

	/// <summary>
	/// The reply lists the option index at position 0, the pick result at 1 and the reported stage
	/// at 3. For example, with result 2, bonus rate 3 and blind 1000, xx and xxlevel each gain 6
	/// and totalWin gains 6000.
	/// </summary>
	private IEnumerator MiniGamePlay(CommonVectorValue proto) {
		turn++;
		goLabelTurn.GetComponent<UILabel>().text = turn + string.Empty;
		// Yields before the reply is read, so the turn label updates first.
		yield return new WaitForSeconds(0);
		List<long> lstInt = proto.lstIntValue;
		int index = (int)lstInt[0];
		int result = (int)lstInt[1];
		int totalresult = (int)lstInt[2];
		int stage = (int)lstInt[3];
		if (result > 0) {
			xx+=result*listener.GetBonusRate();
			xxlevel+=result*listener.GetBonusRate();
			totalWin += listener.GetSumBlind() * result * listener.GetBonusRate();
			goLabelWinMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(totalWin);
			goLabelX.GetComponent<UILabel>().text = "x"+xx;
			// Picks are blocked right away, so no new pick can be sent during the one-second pause
			// before the level changes.
			if (stage > mCurrentStage) {
				canShoot = false;
			}
		}
		foreach (GameObject go in mLstOpstions) {
			OptionMiniSlotScript script = go.GetComponent<OptionMiniSlotScript>();
			if (script.id == index) {
				script.ShowResult(result, result*listener.GetBonusRate());
			}
		}
		// The one-second wait lets the revealed option show before the board is hidden or the next
		// pick is taken.
		if (result > 0) {
			yield return new WaitForSeconds(1);
			// Advancing a level hides the board, shows the map, clears all options and plays the
			// level after the reported stage. It then labels the level just finished with its
			// multiplier; for example, when stage 1 is reported from stage 0, PlayLevel(2) runs
			// and goLevel1 shows xxlevel.
			if (stage > mCurrentStage) {
				mCurrentStage = stage;
				goGroupGame.SetActive(false);
				ShowMap(true);
				foreach (GameObject go in mLstOpstions) {
					OptionMiniSlotScript script = go.GetComponent<OptionMiniSlotScript>();
					script.Reset();
				}
				PlayLevel(mCurrentStage + 1);
				if (mCurrentStage == 1) {
					goLevel1.transform.Find("Label").GetComponent<UILabel>().text = "x"+xxlevel;
				}else if (mCurrentStage == 2) {
					goLevel2.transform.Find("Label").GetComponent<UILabel>().text = "x"+xxlevel;
				}else if (mCurrentStage == 3) {
					goLevel3.transform.Find("Label").GetComponent<UILabel>().text = "x"+xxlevel;
				}else if (mCurrentStage == 4) {
					goLevel4.transform.Find("Label").GetComponent<UILabel>().text = "x"+xxlevel;
				}

				xxlevel=0;
			}
		}else {
			yield return new WaitForSeconds(1);
		}
	}

	public void SetListener(GameSlotMachine listener) {
		this.listener = listener;
	}

	/// <summary>
	/// After a two-second wait the payload is read as follows: position 1 is the amount named in
	/// the closing message, position 2 is the new balance, and positions 3 onward are one result
	/// per option id. There must be at least 12 entries for all nine ids to be found.
	/// </summary>
	private IEnumerator MiniGameResult(CommonVectorValue proto) {
		yield return new WaitForSeconds(2);
		List<long> lstInt = proto.lstIntValue;
		List<long> lstResult = new List<long>();
		int x = (int)lstInt[0];
		long blind = lstInt[1];
		long balance = lstInt[2];
		for (int i = 3; i < lstInt.Count; i++) {
			lstResult.Add(lstInt[i]);
		}
		// The balance is written into the shared context as well as the label.
		RallatorContext.GetInstance().mInfo.balance = balance;
		goLabelBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
		foreach (GameObject go in mLstOpstions) {
			OptionMiniSlotScript script = go.GetComponent<OptionMiniSlotScript>();
			// Only options not yet opened are revealed, so picks already shown keep their earlier
			// display.
			if (!script.IsOpen()) {
				script.ShowResult((int)lstResult[script.id], lstResult[script.id]*listener.GetBonusRate());
			}
		}
		yield return new WaitForSeconds(1.5f);
		listener.ShowSlotMachineMessage("Bạn giành được " + RallatorUtil.FormatCurrency(blind) + " trong lượt chơi Minigame . Tài khoản hiện tại bạn là " + RallatorUtil.FormatCurrency(balance));
		// Closing is left to PopupBase. When OnAlphaDone later runs with mDestroy set, it tells
		// the listener the minigame ended and destroys this object.
		ClosePopup();
	}

	/// <summary>
	/// Rewinds the Box fade and forces it fully opaque, so the box starts visible whenever it is
	/// faded again.
	/// </summary>
	public override void OnAlphaDone() {
		TweenAlpha t = gameObject.transform.Find("Box").GetComponent<TweenAlpha>();
		t.ResetToBeginning();
		t.value = 1;
		if (mDestroy) {
			listener.OnMiniGameEnd();
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Swaps the tween ends by direction. For example, show = true tweens the level group from y
	/// 1000 to y 40 over 0.3 seconds.
	/// </summary>
	private void ShowMap(bool show) {
		showMap = show;
		Vector2 from = Vector2.zero;
		Vector2 to = Vector2.zero;
		if (showMap) {
			to = vtOpen;
			from = vtClose;
		}else {
			to = vtClose;
			from = vtOpen;
		}
		goGroupLevel.GetComponent<TweenPosition>().from = from;
		goGroupLevel.GetComponent<TweenPosition>().to = to;
		goGroupLevel.GetComponent<TweenPosition>().duration = 0.3f;
		goGroupLevel.GetComponent<TweenPosition>().PlayForward();
	}

	/// <summary>
	/// The tween is rewound here, so the position is then set to the end that matches showMap. This
	/// keeps the group where the slide finished.
	/// </summary>
	public void OnMoveDone() {
		goGroupLevel.GetComponent<TweenPosition>().ResetToBeginning();
		if (showMap) {
			goGroupLevel.transform.localPosition = vtOpen;
		}else {
			goGroupLevel.transform.localPosition = vtClose;
		}
	}

	/// <summary>
	/// Assigns atlas sprites to the popup's parts each time it is enabled. Every child path named
	/// here must exist under this object. Options 0 to 8 get Chai1 to Chai9, each with the same
	/// bomb and gift images.
	/// </summary>
	void OnEnable() {
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "SlotMachineBgrMain", "MiniGame1500x1000");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBoard").gameObject, "SlotMachineGambAtlas", "Text_TienNguoiChoi");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoardSumMoney").gameObject, "SlotMachineMiniGameAtlas", "B2");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoardWin").gameObject, "SlotMachineMiniGameAtlas", "B1");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoardX").gameObject, "SlotMachineMiniGameAtlas", "B3");

		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Map").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Map/BgAi").gameObject, "SlotMachineMiniGameAtlas", "BgAi");
		AssetLoader.GetInstance().SetImage(goLevel1, "SlotMachineMiniGameAtlas", "Ai1H");
		AssetLoader.GetInstance().SetImage(goLevel2, "SlotMachineMiniGameAtlas", "Ai2H");
		AssetLoader.GetInstance().SetImage(goLevel3, "SlotMachineMiniGameAtlas", "Ai3H");
		AssetLoader.GetInstance().SetImage(goLevel4, "SlotMachineMiniGameAtlas", "Ai4H");

		AssetLoader.GetInstance().SetImage(goOption0, "SlotMachineMiniGameAtlas", "Chai1");
		AssetLoader.GetInstance().SetImage(goOption0.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption0.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption1, "SlotMachineMiniGameAtlas", "Chai2");
		AssetLoader.GetInstance().SetImage(goOption1.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption1.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption2, "SlotMachineMiniGameAtlas", "Chai3");
		AssetLoader.GetInstance().SetImage(goOption2.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption2.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption3, "SlotMachineMiniGameAtlas", "Chai4");
		AssetLoader.GetInstance().SetImage(goOption3.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption3.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption4, "SlotMachineMiniGameAtlas", "Chai5");
		AssetLoader.GetInstance().SetImage(goOption4.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption4.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption5, "SlotMachineMiniGameAtlas", "Chai6");
		AssetLoader.GetInstance().SetImage(goOption5.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption5.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption6, "SlotMachineMiniGameAtlas", "Chai7");
		AssetLoader.GetInstance().SetImage(goOption6.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption6.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption7, "SlotMachineMiniGameAtlas", "Chai8");
		AssetLoader.GetInstance().SetImage(goOption7.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption7.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
		AssetLoader.GetInstance().SetImage(goOption8, "SlotMachineMiniGameAtlas", "Chai9");
		AssetLoader.GetInstance().SetImage(goOption8.transform.Find("Bomb").gameObject, "SlotMachineMiniGameAtlas", "Min");
		AssetLoader.GetInstance().SetImage(goOption8.transform.Find("Gift").gameObject, "SlotMachineMiniGameAtlas", "IconWin");
	}
}
