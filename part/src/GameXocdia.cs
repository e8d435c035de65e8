using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;
using Object = UnityEngine.Object;

/// <summary>
/// The Xoc dia table: a Gamb9Scene of nine seats shaped like RouletteScene, on the same services,
/// with six doors on goGrpBet (0 Chẵn, 1 Lẻ, 2 Tứ tử trắng, 3 Tứ tử đỏ, 4 Ba trắng một đỏ, 5 Một
/// trắng ba đỏ) and the bowl on goXocdia. The bank is the house's (StaticData.host -1) or a player's:
/// when the bets close that host calls (Cân cửa, Đuổi chẵn, Đuổi lẻ) or sells the lighter door to the
/// others (PanelXocdiaMuaCua). A result's code is its count of white coins, 0 to 4.
/// </summary>
public class GameXocdia : Gamb9Scene
{
	private const int DEPTH_EFFECT = 10009;
	private const int CHIP_STACK = 10;
	public const int TABLE_MAX_BLIND = 1000;

	private const int GROUP_PLAY = 0;
	private const int GROUP_HOST_CALL = 1;
	private const int GROUP_LAMCAI = 2;
	private const int GROUP_HUY_LAMCAI = 3;

	private const int ACTION_CANCEL_BET = 1;
	private const int ACTION_RETRY_BET = 2;
	private const int ACTION_DOUBLE_BET = 3;
	private const int ACTION_LAMCAI = 4;
	private const int ACTION_HUY_LAMCAI = 5;
	private const int ACTION_BAN_CUA = 6;
	// Cân cửa, Đuổi chẵn, Đuổi lẻ: the calls 1 to 3.
	private const int ACTION_CAN_CUA = 7;
	private const int ACTION_DUOI_CHAN = 8;
	private const int ACTION_DUOI_LE = 9;

	private static readonly string[] RESULT_SPRITES = { "xd_tutudenchan", "xd_batham_le", "xd_xapdoi_chan", "xd_batrang_le", "xd_tututrangchan" };
	private static readonly string[] CALL_SPRITES = { "xd_caican", "xd_duoichan", "xd_duoile" };

	private int TIME_BET = 28;
	private int TIME_PLAY = 15;
	private int MAX_HISTORY = 30;

	public GameObject gameplay;
	public GameObject goGrpBet;
	public GameObject goXocdia;
	public GameObject goTime;
	public GameObject goHost;
	public GameObject lblCoundChan;
	public GameObject lblCountLe;
	public GameObject mBoxHistory;
	public List<GameObject> mLstGoBetX = new List<GameObject> ();

	public bool mOnBet = false;
	protected ArrayList mArrXdPlayer;
	protected long mTableBlind;

	private BetActionScript betActionScript;
	private XocdiaVIew xocdiaView;
	private RoundTimeScript timeScript;
	private float mLastRetryTime = 0f;
	private float mLastCancelTime = 0f;
	private long[] mTotalBet = new long[6];
	private int mCurrentDefaultKoin = 0;
	private List<GameObject> mLstBet = new List<GameObject> ();
	private List<int> mLstBetX = new List<int> () { 1, 5, 10, 50, 100 };
	private List<string> mLstChipX = new List<string> () { "chip_x1", "chip_x2", "chip_x3", "chip_x4", "chip_x5" };
	private long[] mLstTicket = new long[5];

	private List<long> arrHistory = new List<long> ();
	private List<GameObject> mLstHistory = new List<GameObject> ();
	private long countChan = 0;
	private long countLe = 0;

	public override void Start ()
	{
		base.Start ();
		betActionScript = goGrpBet.GetComponent<BetActionScript> ();
		betActionScript.SetListener (this);
		xocdiaView = goXocdia.GetComponent<XocdiaVIew> ();
		SetupLayoutXocdia ();
	}

	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		CommonVectorValue cv = kEvent.dataObject as CommonVectorValue;
		switch (kEvent.eventId) {
		case 3611:
			SetListTicket (cv);
			break;
		case 7://joinTable
			ArrayList players = TablesScene.ParseListPlayer ((JoinTableResponse)kEvent.dataObject);
			if (players.Count > 0) {
				XocdiaPlayer bp = (XocdiaPlayer)players [0];
				bp.clientPos = (int)mapServerPosToClientPos [bp.serverPos];
				mArrXdPlayer.Add (bp);
				ShowInfoOnAvatar (bp);
			}
			break;
		case 8:
			PlayerLeave (cv);
			break;
		case 201:
			mGameState = 2;
			ShowDefaultChat (false, true);
			xocdiaView.Shake ();
			Invoke ("CloseBowl", 2f);
			goTime.SetActive (true);
			timeScript.SetTimeRunInfo ("Đặt cược", TIME_BET);
			timeScript.RunTimeCicle ();
			mMePlaying = true;
			mGamePlaying = true;
			mOnBet = true;
			ShowBottomMenu (true);
			mActionBtnGroup.SetActiveGroup (AmIHost () ? GROUP_HUY_LAMCAI : GROUP_PLAY);
			mEffect.AddOnEffectStateWithY ("xd_datcuoc", 300f);
			break;
		case 202:
			BetConfirm (cv);
			break;
		case 204:
			BetConfirm (cv);
			SetBuyRest (cv.lstIntValue [6]);
			break;
		case 197:
		case 198:
			AddBets (cv);
			break;
		case 199:
			CancelBet (cv);
			break;
		case 209:
			for (int i = System.Math.Max (2, cv.lstIntValue.Count - MAX_HISTORY); i < cv.lstIntValue.Count; i++) {
				AddHistory (cv.lstIntValue [i]);
			}
			UpdateHistory ();
			break;
		case 211:
			ShowMyHistory (cv);
			break;
		case RallatorConstants.EVENT_XOCDIA_LAMCAI:
		case 210:
			SetHost (kEvent.eventId == 210 ? -1 : cv.lstIntValue [0]);
			if (!mGamePlaying) {
				ShowWaitGroup ();
			}
			break;
		case RallatorConstants.EVENT_XOCDIA_REQ_CAIHO:
			// The bets are closed; the host calls, the others wait for it.
			mOnBet = false;
			if (AmIHost ()) {
				mActionBtnGroup.SetActiveGroup (GROUP_HOST_CALL);
			} else {
				mEffect.AddOnEffectStateWithY ("xd_caiho", 300f);
			}
			break;
		case RallatorConstants.EVENT_XOCDIA_CAIHO:
			mEffect.AddOnEffectStateWithY (CALL_SPRITES [cv.lstIntValue [0] - 1], 300f);
			ShowWaitGroup ();
			break;
		case 203:
			// The host sells the door (1 Chẵn, 0 Lẻ) that the others are to buy up to the gap.
			mEffect.AddOnEffectStateWithY (cv.lstIntValue [0] == 1 ? "xd_banchan" : "xd_banle", 300f);
			if (AmIHost ()) {
				ShowWaitGroup ();
			} else {
				ShowBuyPanel (cv.lstIntValue [0], cv.lstIntValue [1]);
			}
			break;
		case 207:
			mEffect.AddOnEffectStateWithY ("xd_langthuathieu", 300f);
			SetBuyRest (0);
			break;
		case 14:
			goTime.SetActive (false);
			mMePlaying = false;
			mGamePlaying = false;
			mOnBet = false;
			SetBuyRest (0);
			StartCoroutine (XocdiaResult ((GambResultResponse)kEvent.dataObject));
			break;
		}
	}

	private void CloseBowl ()
	{
		xocdiaView.Close ();
	}

	#region Setup scene
	private void SetupLayoutXocdia ()
	{
		mArrXdPlayer = StaticData.listPlayer;
		// StaticData.time packs the seconds: play time from the ten-thousands up, bet time in the
		// thousands and hundreds.
		TIME_PLAY = (int)(StaticData.time / 10000);
		TIME_BET = (int)((StaticData.time % 10000) / 100);
		timeScript = goTime.GetComponent<RoundTimeScript> ();
		if (mArrXdPlayer == null)
			return;

		int sisPo = 0;
		foreach (XocdiaPlayer xp in mArrXdPlayer) {
			if (IsMe (xp.username)) {
				sisPo = xp.serverPos;
			}
		}
		CalculateGamePostionMapping (sisPo);
		mGamePlaying = false;
		HideAllAvatar ();
		foreach (XocdiaPlayer xp in mArrXdPlayer) {
			if (xp.isPlaying) {
				mGamePlaying = true;
			}
			xp.clientPos = (int)mapServerPosToClientPos [xp.serverPos];
			ShowInfoOnAvatar (xp);
		}
		SetHost (StaticData.host);
		CreateActionGroup ();

		GameObject goEffect = NGUITools.AddChild (GameObject.Find ("UI Root"));
		goEffect.name = "PanelEffect";
		goEffect.AddComponent<UIPanel> ().depth = DEPTH_EFFECT;
		mEffect = goEffect.AddComponent<EffectPanel> ();
		mEffect.getAvatarScreenPos = this.GetAvatarScreenPosition;

		// The chips are multipliers of the blind; the first starts chosen.
		mTableBlind = StaticData.tableBlind;
		List<long> lstBet = new List<long> ();
		for (int i = 0; i < 5; i++) {
			GameObject goBtnBetX = goBoxBottomMenu.transform.Find ("Footer/BtnX" + (i + 1)).gameObject;
			ButtonChip chip = goBtnBetX.GetComponent<ButtonChip> ();
			chip.SetBetValue (mLstBetX [i] * mTableBlind);
			chip.mButtonClick = ButtonChipClick;
			chip.index = i;
			chip.runOnFirst = (i == 0);
			lstBet.Add (mLstBetX [i] * mTableBlind);
			mLstGoBetX.Add (goBtnBetX);
		}
		RallatorContext.GetInstance ().session.GetListTicketOnGame (lstBet, RallatorContext.GetInstance ().mInfo.currentGameCode);

		SetTableInfo (string.Format ("Min/Max: {0}/{1}",
			RallatorUtil.FormatCurrencyAndRoundUp (mTableBlind),
			RallatorUtil.FormatCurrencyAndRoundUp (mTableBlind * TABLE_MAX_BLIND, 1000)));

		if (mGamePlaying) {
			AddTopMessage ("Bàn đang chơi. Bạn hãy đợi ít phút");
		} else {
			mEffect.AddOnEffectStateWithY ("xd_chovanmoi", 250f);
			ShowWaitGroup ();
		}
		ShowBottomMenu (true);
		RallatorContext.GetInstance ().session.XocdiaGetKetqua ();
	}

	public void CreateActionGroup ()
	{
		ButtonBaseCallback cbBtn = new ButtonBaseCallback (ButtonActionClick);

		List<ActionItem> items = new List<ActionItem> ();
		items.Add (new ActionItem (ACTION_CANCEL_BET, "Hủy cược"));
		items.Add (new ActionItem (ACTION_RETRY_BET, "Đặt lại"));
		items.Add (new ActionItem (ACTION_DOUBLE_BET, "Đặt gấp đôi"));
		mActionBtnGroup.AddActionGroup (GROUP_PLAY, items, cbBtn);

		items = new List<ActionItem> ();
		items.Add (new ActionItem (ACTION_CAN_CUA, "Cân cửa"));
		items.Add (new ActionItem (ACTION_DUOI_CHAN, "Đuổi chẵn"));
		items.Add (new ActionItem (ACTION_DUOI_LE, "Đuổi lẻ"));
		items.Add (new ActionItem (ACTION_BAN_CUA, "Bán cửa"));
		mActionBtnGroup.AddActionGroup (GROUP_HOST_CALL, items, cbBtn);

		mActionBtnGroup.AddActionGroup (GROUP_LAMCAI, new List<ActionItem> () { new ActionItem (ACTION_LAMCAI, "Làm cái") }, cbBtn);
		mActionBtnGroup.AddActionGroup (GROUP_HUY_LAMCAI, new List<ActionItem> () { new ActionItem (ACTION_HUY_LAMCAI, "Hủy làm cái") }, cbBtn);
	}

	// Between rounds the host may give the bank up, and the others may ask for it while the house
	// holds it.
	private void ShowWaitGroup ()
	{
		mActionBtnGroup.SetActiveGroup (AmIHost () ? GROUP_HUY_LAMCAI : mHostName == string.Empty ? GROUP_LAMCAI : -1);
	}

	// The host by server seat: -1 is the house, shown on goHost; a player host's seat shows the
	// host icon.
	private void SetHost (long svPos)
	{
		mHostName = string.Empty;
		foreach (XocdiaPlayer xp in mArrXdPlayer) {
			if (xp.serverPos == svPos) {
				mHostName = xp.username;
			}
		}
		if (svPos == -1) {
			goHost.GetComponent<AvatarScript> ().SetServerIsHost ();
		}
		CheckShowHostIcon ();
	}
	#endregion

	#region Process Message Event
	private void SetListTicket (CommonVectorValue proto)
	{
		if (!proto.lstStringValue [0].Equals (RallatorContext.GetInstance ().mInfo.currentGameCode))
			return;
		// Pairs of (chip value, ticket count), matched to the chip buttons by value.
		for (int i = 0; i < mLstGoBetX.Count; i++) {
			GameObject go = mLstGoBetX [i];
			for (int j = 0; j < proto.lstIntValue.Count / 2; j++) {
				if (proto.lstIntValue [j * 2] == go.GetComponent<ButtonChip> ().bet) {
					long tickets = proto.lstIntValue [j * 2 + 1];
					go.transform.Find ("SpriteTicket").gameObject.SetActive (tickets > 0);
					if (tickets > 0) {
						go.transform.Find ("SpriteTicket/Sprite/Label").gameObject.GetComponent<UILabel> ().text = tickets + "";
					}
					mLstTicket [i] = tickets;
				}
			}
		}
	}

	// Layout: [kicked flag (1 = kicked), leaving server seat, leader seat].
	private void PlayerLeave (CommonVectorValue cv)
	{
		BasePlayer p1 = GetPlayer (getClientPosFromSvPos ((int)cv.lstIntValue [1]));
		if (IsMe (p1.username)) {
			StaticData.isKicked = true;
			Application.LoadLevel ("SceneTables");
			return;
		}
		if (cv.lstIntValue [0] == 1) {
			ShowToastMessage (string.Format ("{0} đã bị kick", p1.screenName));
		}
		this.PlayerLeaveTable (p1.clientPos);
		mArrXdPlayer.Remove (p1);
	}

	// Layout: [server seat, door, amount of this bet, ticket, new door total, new balance].
	public void BetConfirm (CommonVectorValue proto)
	{
		List<long> v = proto.lstIntValue;
		int svPos = (int)v [0];
		int door = (int)v [1];
		mTotalBet [door] = v [4];
		betActionScript.SetBetInfo (door, v [4], v [3], IsMe (svPos));
		SetMoneyForPlayer (svPos, v [5]);
		FlyKoins (door, v [2], svPos);
	}

	// 197 and 198: [server seat, (own, total) by door, balance]; new chips for what a total grew by.
	private void AddBets (CommonVectorValue proto)
	{
		List<long> v = proto.lstIntValue;
		int svPos = (int)v [0];
		List<long> reValue = v.GetRange (1, v.Count - 2);
		betActionScript.UpdateMyTotalAndTotal (reValue, IsMe (svPos));
		for (int i = 0; i < reValue.Count / 2; i++) {
			FlyKoins (i, reValue [i * 2 + 1] - mTotalBet [i], svPos);
			mTotalBet [i] = reValue [i * 2 + 1];
		}
		SetMoneyForPlayer (svPos, v [v.Count - 1]);
	}

	// 199: [server seat, total by door, balance]; the canceller's chips go back to its seat.
	protected void CancelBet (CommonVectorValue cvv)
	{
		List<long> v = cvv.lstIntValue;
		int svPos = (int)v [0];
		List<long> reValue = v.GetRange (1, v.Count - 2);
		reValue.CopyTo (mTotalBet);
		betActionScript.UpdateTotal (reValue);
		if (IsMe (svPos)) {
			betActionScript.MeCancelAll ();
		}
		foreach (GameObject koin in mLstBet.ToArray ()) {
			KoinFly kf = koin.GetComponent<KoinFly> ();
			if (kf.mFromPlayerIndex == svPos) {
				kf.Move (GetAvatarScreenPosition (getClientPosFromSvPos (svPos)), 0.5f, true);
				mLstBet.Remove (koin);
			}
		}
		SetMoneyForPlayer (svPos, v [v.Count - 1]);
	}

	// The bowl opens on the code; the result and its history cell show; winning chips, with as many
	// from the host, go to their owners, the others to the host; then the balances.
	private IEnumerator XocdiaResult (GambResultResponse result)
	{
		int code = result.lstResult.Count > 0 ? result.lstResult [0].point : -1;
		xocdiaView.ShowChanle (code);
		yield return new WaitForSeconds (2f);

		if (code >= 0) {
			mEffect.AddOnEffectStateWithY (RESULT_SPRITES [code], 250f);
			AddHistory (code);
			UpdateHistory ();
		}
		List<GameObject> winKoin = new List<GameObject> ();
		foreach (GameObject koin in mLstBet) {
			KoinFly script = koin.GetComponent<KoinFly> ();
			if (CheckGateWin (code, script.mXocdia)) {
				GameObject go = NewKoin (script.mXocdia, script.mKoinType, script.mFromPlayerIndex, goHost.transform.localPosition);
				go.GetComponent<KoinFly> ().Move (koin.transform.localPosition, 0.5f);
				winKoin.Add (go);
			}
		}
		mLstBet.AddRange (winKoin);
		yield return new WaitForSeconds (1f);

		betActionScript.ResetAllGate ();
		mTotalBet = new long[6];
		foreach (GameObject go in mLstBet) {
			KoinFly script = go.GetComponent<KoinFly> ();
			Vector2 locationTo = goHost.transform.localPosition;
			if (CheckGateWin (code, script.mXocdia)) {
				locationTo = GetAvatarScreenPosition (getClientPosFromSvPos (script.mFromPlayerIndex));
			}
			script.Move (locationTo, 0.5f, true);
		}
		mLstBet.Clear ();
		yield return new WaitForSeconds (0.5f);

		foreach (GambPlayerResult rs in result.lstResult) {
			int svPos = GetServerPosByUsername (rs.username);
			SetMoneyForPlayer (svPos, rs.balance);
			int ckp = getClientPosFromSvPos (svPos);
			if (ckp != -1 && rs.money > 0) {
				AddKoinEffectToPos (ckp, rs.money, 0);
			}
			if (IsMe (rs.username)) {
				ShowBottomMenu (false);
				ShowDefaultChat (true, (rs.money > 0));
				mGameState = rs.money > 0 ? 3 : 4;
			}
		}
		ShowWaitGroup ();

		if (isRegExit) {
			yield return new WaitForSeconds (1f);
			ProcessRequestLeaveTable ();
		}
	}

	/// <summary>
	/// Whether a door wins on the code: 0 Chẵn on 0/2/4, 1 Lẻ on 1/3, 2 Tứ tử trắng on 4, 3 Tứ tử
	/// đỏ on 0, 4 Ba trắng một đỏ on 3, 5 Một trắng ba đỏ on 1.
	/// </summary>
	public bool CheckGateWin (int code, int door)
	{
		switch (door) {
		case 0:
			return code == 0 || code == 2 || code == 4;
		case 1:
			return code == 1 || code == 3;
		case 2:
			return code == 4;
		case 3:
			return code == 0;
		case 4:
			return code == 3;
		case 5:
			return code == 1;
		}
		return false;
	}

	// The sold door on the buy panel (1 Chẵn, 0 Lẻ, as PanelXocdiaMuaCua.SetGate reads it).
	private void ShowBuyPanel (long gate, long rest)
	{
		GameObject goPanel = GameObject.Find ("PanelXocdiaMuaCua");
		if (goPanel == null) {
			goPanel = NGUITools.AddChild (GameObject.Find ("UI Root"), (GameObject)Resources.Load ("PanelXocdiaMuaCua", typeof(Object)));
			goPanel.name = "PanelXocdiaMuaCua";
		}
		PanelXocdiaMuaCua panel = goPanel.GetComponent<PanelXocdiaMuaCua> ();
		panel.SetGate (gate);
		panel.SetValue (rest);
	}

	// What is left to buy of the sold door; at 0 the open buy panel closes.
	private void SetBuyRest (long rest)
	{
		GameObject goPanel = GameObject.Find ("PanelXocdiaMuaCua");
		if (goPanel != null) {
			goPanel.GetComponent<PanelXocdiaMuaCua> ().SetValue (rest);
		}
	}

	private void ShowMyHistory (CommonVectorValue proto)
	{
		GameObject goResult = GameObject.Find ("PanelGameHistory");
		if (goResult == null) {
			goResult = NGUITools.AddChild (GameObject.Find ("UI Root"), (GameObject)Resources.Load ("PanelGameHistory", typeof(Object)));
			goResult.name = "PanelGameHistory";
		}
		goResult.GetComponent<PanelGameHistory> ().SetGameXocdiaHistory (proto);
	}
	#endregion

	#region History
	// Code 0 (four red) counts as Chẵn.
	private void AddHistory (long code)
	{
		arrHistory.Add (code);
		if (code % 2 == 0) {
			countChan += 1;
		} else {
			countLe += 1;
		}
	}

	// The last results in rows of 15 cells.
	private void UpdateHistory ()
	{
		lblCoundChan.GetComponent<UILabel> ().text = "" + countChan;
		lblCountLe.GetComponent<UILabel> ().text = "" + countLe;
		while (arrHistory.Count > MAX_HISTORY) {
			arrHistory.RemoveAt (0);
		}
		while (mLstHistory.Count < arrHistory.Count) {
			mLstHistory.Add (NGUITools.AddChild (mBoxHistory, (GameObject)Resources.Load ("Xocdia/xocdia_his", typeof(Object))));
		}
		for (int i = 0; i < mLstHistory.Count; i++) {
			mLstHistory [i].transform.localPosition = new Vector2 (-316 + (i % (MAX_HISTORY / 2)) * 45, 22 - (i / (MAX_HISTORY / 2)) * 39);
			mLstHistory [i].GetComponent<XocxocHisItem> ().ShowChanle (arrHistory [i]);
		}
	}
	#endregion

	#region Chips
	private long[] GetLstBet (long diff)
	{
		// The amount in chips, greedily from the largest (×100 the blind) down.
		long[] retArr = new long[mLstBetX.Count];
		for (int i = mLstBetX.Count - 1; i >= 0; i--) {
			retArr [i] = diff / (mLstBetX [i] * mTableBlind);
			diff = diff % (mLstBetX [i] * mTableBlind);
		}
		return retArr;
	}

	// The amount's chips fly from the seat to the door.
	private void FlyKoins (int door, long amount, int svPos)
	{
		if (amount <= 0)
			return;
		long[] lstX5 = GetLstBet (amount);
		for (int j = 0; j < lstX5.Length; j++) {
			for (int k = 0; k < lstX5 [j]; k++) {
				GameObject go = NewKoin (door, j, svPos, GetAvatarScreenPosition (getClientPosFromSvPos (svPos)));
				// Chips stack on the door: each lifts 3, every ten start a column further left.
				int countPot = 0;
				foreach (GameObject koin in mLstBet) {
					KoinFly kf = koin.GetComponent<KoinFly> ();
					if (kf.mFromPlayerIndex == svPos && kf.mXocdia == door) {
						countPot++;
					}
				}
				Vector2 stack = new Vector2 (-CHIP_STACK * (countPot / CHIP_STACK), (countPot % CHIP_STACK) * 3);
				go.GetComponent<KoinFly> ().Move ((Vector2)betActionScript.GetBetPosition (door) + stack, 0.2f);
				mLstBet.Add (go);
			}
		}
	}

	private GameObject NewKoin (int door, int koinType, int svPos, Vector2 from)
	{
		GameObject go = NGUITools.AddChild (gameplay, (GameObject)Resources.Load ("Roulette/ChipRoulette", typeof(Object)));
		go.GetComponent<UISprite> ().spriteName = mLstChipX [koinType];
		go.transform.localPosition = from;
		KoinFly kf = go.GetComponent<KoinFly> ();
		kf.mFromPlayerIndex = svPos;
		kf.mXocdia = door;
		kf.mKoinType = koinType;
		return go;
	}
	#endregion

	#region Buttons
	public void Bet (int door)
	{
		// The chosen chip's stake; a ticket is used while the chip has some.
		if (mOnBet) {
			RallatorContext.GetInstance ().session.setXocdiaDeposit (door, mTableBlind * mLstBetX [mCurrentDefaultKoin], mLstTicket [mCurrentDefaultKoin] > 0);
		}
	}

	public void ButtonChipClick (GameObject go)
	{
		foreach (GameObject koin in mLstGoBetX) {
			koin.GetComponent<ButtonChip> ().Focus (false);
		}
		go.GetComponent<ButtonChip> ().Focus (true);
		mCurrentDefaultKoin = go.GetComponent<ButtonChip> ().index;
	}

	public void RequestMyHistoryClick ()
	{
		RallatorContext.GetInstance ().session.XocdiaMyHistory ();
	}

	protected virtual void ButtonActionClick (GameObject goBtn)
	{
		int buttonId = goBtn.GetComponent<ButtonBaseScript> ().buttonId;
		switch (buttonId) {
		case ACTION_CANCEL_BET:
			if (Waited (ref mLastCancelTime) && mOnBet) {
				RallatorContext.GetInstance ().session.huycuoc ();
			}
			break;
		case ACTION_RETRY_BET:
			if (Waited (ref mLastRetryTime) && mOnBet) {
				RallatorContext.GetInstance ().session.datlai ();
			}
			break;
		case ACTION_DOUBLE_BET:
			if (mOnBet) {
				RallatorContext.GetInstance ().session.gapdoi ();
			}
			break;
		case ACTION_LAMCAI:
			RallatorContext.GetInstance ().session.lamcai ();
			break;
		case ACTION_HUY_LAMCAI:
			RallatorContext.GetInstance ().session.XocdiaCancelHost ();
			break;
		case ACTION_BAN_CUA:
			RallatorContext.GetInstance ().session.XocdiaBanCua ();
			break;
		default:
			RallatorContext.GetInstance ().session.setCaiHo (buttonId - ACTION_CAN_CUA + 1);
			break;
		}
	}

	// Cancel and re-bet go once in 5 s; the time is taken even when no bets are open.
	private bool Waited (ref float lastTime)
	{
		if (lastTime != 0f && Time.time - lastTime < 5f) {
			ShowToastMessage ("Bạn phải đợi 5s để thực hiện tiếp thao tác này");
			return false;
		}
		lastTime = Time.time;
		return true;
	}
	#endregion

	#region Util
	public void SetMoneyForPlayer (int svPos, long money)
	{
		int ckp = getClientPosFromSvPos (svPos);
		GameObject go = (GameObject)mapClientPosToAvatar [ckp];
		if (go != null) {
			go.GetComponent<AvatarScript> ().SetKoin (money);
		}
		foreach (XocdiaPlayer xp in mArrXdPlayer) {
			if (xp.serverPos == svPos) {
				xp.balance = money;
			}
		}
		// Client seat 0 is the own seat.
		if (ckp == 0) {
			this.SetBalance (money);
		}
	}

	public int getClientPosFromSvPos (int svPos)
	{
		foreach (BasePlayer p in mArrXdPlayer) {
			if (p.serverPos == svPos) {
				return p.clientPos;
			}
		}
		return -1;
	}

	protected int GetServerPosByUsername (string username)
	{
		foreach (BasePlayer p in mArrXdPlayer) {
			if (p.username == username) {
				return p.serverPos;
			}
		}
		return -1;
	}

	protected bool IsMe (int svPos)
	{
		return IsMe (GetPlayer (getClientPosFromSvPos (svPos))?.username);
	}

	protected override BasePlayer GetPlayer (int clientPos)
	{
		foreach (BasePlayer p in mArrXdPlayer) {
			if (clientPos == p.clientPos) {
				return p;
			}
		}
		return null;
	}

	protected override int GetClientPositionFromUsername (string username)
	{
		return getClientPosFromSvPos (GetServerPosByUsername (username));
	}

	public override void SetBalance (long z)
	{
		base.SetBalance (z);
		GameScriptFactory gsf = base.gameObject.GetComponent<GameScriptFactory> ();
		if (gsf != null) {
			gsf.SetMenuBalance ();
		}
	}
	#endregion
}
