/*
 * Runs a five-seat Roulette table screen on top of Gamb9Scene. Server events reach OnDispatch, and
 * each case decodes its payload to update the per-gate totals in mTotalBet, the player balances
 * and the chip objects kept in mLstBet. When bets are confirmed, repeated or doubled, chips fly
 * from a player's avatar to a gate. At the round result, RouletteResult spins the wheel, sends
 * chips on winning gates back to their owners and the rest to the host, then applies the new
 * balances. Start calls SetupLayoutRoulette first, which fills the seat mapping, the player list
 * and the table blind that most later handlers read. A history strip and a rising jackpot counter
 * are kept alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;
using ProtoBuf;
using Object = UnityEngine.Object;

/// <summary>
/// Giao dien ban Roulette
/// </summary>
public class RouletteScene : Gamb9Scene
{
    #region "CONST"

    /// <summary>
    /// Besides its depth role, this value is reused as the number 10: as gate 10 in CheckGateWin,
    /// and as the column size and x step in GetPostionPotChip.
    /// </summary>
    private const int DEPTH_CARD_6h = 10;
    private const int DEPTH_EFFECT = 10009;
	/// <summary>
	/// CheckGateWin uses this value as gate 14, which wins on points 4 through 9.
	/// </summary>
	private const int DEPTH_DECK = 14;
    
    private const int GROUP_PLAY = 0;

    private const int ACTION_NONE = 0;
    private const int ACTION_CANCEL_BET = 1;
    private const int ACTION_RETRY_BET = 2;
    private const int ACTION_DOUBLE_BET = 3;

    /// <summary>
    /// The table maximum shown in the Min/Max label is this many times the table blind.
    /// </summary>
    public const int TABLE_MAX_BLIND = 1000;

    private const string FLY_KOIN = "flykoin";
    
    #endregion
    #region "VARIABLE"
    
    /// <summary>
    /// Both round durations are overwritten in SetupLayoutRoulette from StaticData.time, so these
    /// starting values only hold until then.
    /// </summary>
    private int TIME_BET = 28000;
    private int TIME_PLAY = 15000;

    public GameObject gameplay;

    private float SCREEN_WIDTH;
    private float BOX_WIDTH = 100.0f;
    private float BOX_HEIGHT = 90.0f;

    public GameObject goWheel;
    public GameObject goGrpBet;
    private WheelScript wheelScript;
    private BetActionScript betActionScript;
    /// <summary>
    /// Holds the same ArrayList object as StaticData.listPlayer, because SetupLayoutRoulette
    /// assigns the reference. Every seat lookup below scans this list.
    /// </summary>
    protected ArrayList mArrXdPlayer;

    protected bool mEndRound = true;
    public bool mOnBet = false;//flag dat cuoc 
    protected long mTableBlind;

    private float mLastRetryTime = 0f;
    private float mLastCancelTime = 0f;
    public GameObject goTime;
    public GameObject goHost;
    private RoundTimeScript timeScript;

    /// <summary>
    /// Running total per gate, indexed by gate 0..22, which are the 23 gates CheckGateWin knows.
    /// ReBet and DoubleBet compare new totals against it to decide how many chips to fly.
    /// </summary>
    private long[] mTotalBet = new long[23];
	/// <summary>
	/// Index into mLstBetX, mLstChipX and mLstTicket for the chip the player has selected.
	/// ButtonChipClick sets it and Bet reads it.
	/// </summary>
	private int mCurrentDefaultKoin = 0;

    public GameObject lblCoundChan;
    public GameObject lblCountLe;
    public GameObject mBoxHistory;
    private bool mTestGame = false;

    /// <summary>
    /// Chip GameObjects currently on the table. They are created by FlyKoin and removed in
    /// CancelBet or at the end of RouletteResult.
    /// </summary>
    public List<GameObject> mLstBet = new List<GameObject>();
    public List<GameObject> mLstGoBetX = new List<GameObject>();
    /// <summary>
    /// Chip multipliers of the table blind, from smallest to largest. GetLstBet walks them from the
    /// end, so this ascending order is required for its greedy split.
    /// </summary>
    private List<int> mLstBetX = new List<int>() { 1, 5, 10, 50, 100 };
    /// <summary>
    /// Sprite name for each multiplier index, kept parallel to mLstBetX.
    /// </summary>
    private List<string> mLstChipX = new List<string>() { "chip_x1", "chip_x2", "chip_x3", "chip_x4", "chip_x5" };
    /// <summary>
    /// Ticket count per chip button, filled by SetListTicket. Bet sends a flag when the selected
    /// chip's count is above zero.
    /// </summary>
    private long[] mLstTicket = new long[5];
    //hu
    public GameObject goJackpot;
    /// <summary>
    /// Amount the jackpot label still has to climb, taken when SetHuInfo last ran. Update only
    /// animates while this is positive.
    /// </summary>
    private long mHuMoneyRun = 0; // so tien dang chay
    private long mLastHu = 0; //hu cuoi cung
    private long mDeltaMoney = 0;
    private long mMoneyHu = 0;
    private float countTime = 0;
    /// <summary>
    /// Seconds between counter steps in Update. SetHuInfo sets it.
    /// </summary>
    private float TIME_DELTA = 0;

	//no hu
	private CommonVectorValue mJackpotData;

    #endregion

    #region "LOGIC"

    private bool onShowHistory = false;

    private List<GameObject> mLstHistory = new List<GameObject>();
    private List<long> arrHistory = new List<long>() { };
    private long countChan = 0;
    private long countLe = 0;
    /// <summary>
    /// Cap on stored results. UpdateHistory also splits the strip into two rows of MAX_HISTORY / 2
    /// items.
    /// </summary>
    private int MAX_HISTORY = 30;

    /// <summary>
    /// Red and black point sets. They colour the history items, and they match the point lists for
    /// gates 18 and 19 in CheckGateWin.
    /// </summary>
    private List<long> mLstRed = new List<long>() { 1, 3, 5, 7, 9, 12 };
    private List<long> mLstBlack = new List<long>() { 2, 4, 6, 8, 10, 11 };

    #endregion

    public GameObject goBgr;
    public GameObject goBgrTbl;


    // Use this for initialization
    void Start()
    {

        // With mTestGame set, base start-up is skipped and only the game code is set.
        // SetupLayoutRoulette then sets mTestGame back to false.
        if (!mTestGame)
        {
            base.Start();
        }
        else
        {
            RallatorContext.GetInstance().mInfo.currentGameCode = "roulette";

        }
        // The UI is laid out for a height of 720 units, so the width follows the camera aspect
        // ratio.
        SCREEN_WIDTH = 720f * UICamera.mainCamera.aspect;
        wheelScript = goWheel.GetComponent<WheelScript>();
        betActionScript = goGrpBet.GetComponent<BetActionScript>();
        // The listener is registered before the layout runs, because bet gate taps from
        // BetActionScript call back into this scene.
        betActionScript.SetListener(this);

        SetupLayoutRoulette();

		//resume
		if (StaticData.isResume)
		{
			// On resume the player is treated as in play, and the state is set to betting before
			// the server resends the round state.
			mMePlaying =  true;
			StaticData.isResume = false;
			RallatorContext.GetInstance().session.ResumeGame();
			mGameState = 2;//dat cuoc

		}
    }

    /// <summary>
    /// Animates the jackpot label toward mMoneyHu, adding mDeltaMoney every TIME_DELTA seconds
    /// until mLastHu reaches it.
    /// </summary>
    void Update()
    {
        if (!mTestGame)
        {
            base.Update();
        }

        //update hu
        if (mHuMoneyRun > 0 && mLastHu < mMoneyHu)
        {
            countTime += Time.deltaTime;
            if (countTime > TIME_DELTA)
            {
                countTime = 0;
                mLastHu += mDeltaMoney;
                goJackpot.transform.Find("Label").gameObject.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mLastHu);
            }
        }
    }


    // Kiem Tra Hu
    public void SetHuInfo()
    {


        // About six steps per second. With the divisor of 90 below, a full climb takes about 15
        // seconds.
        TIME_DELTA = 0.166666667f;
        HuInfo hi = RallatorUtil.GetHuByGamecode(RallatorContext.GetInstance().mInfo.currentGameCode);
        if (hi != null)
        {
            goJackpot.SetActive(true);
            mMoneyHu = hi.money;
            //lan dau tien vao hu
            if (mLastHu == 0 || mLastHu > hi.money)
            {
                mLastHu = hi.money > 5000 ? hi.money - 5000 : 0;
            }
            mHuMoneyRun = hi.money - mLastHu;
            mDeltaMoney = mHuMoneyRun / (1 * 90);

        }
    }




    #region Override
    /// <summary>
    /// Routes server events by id. Each handler reads its fields by fixed position in the payload
    /// lists, so the order the server sends must match the indexes used here.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            // Caches the jackpot rule text in StaticData, so that later visits to the table can
            // show it without asking the server again (see SetupLayoutRoulette).
            case 64002:
                CommonVectorValue rs = (CommonVectorValue)kEvent.dataObject;
                StaticData.rouletteJackpotRuler = rs.lstStringValue[0];
                goJackpot.transform.Find("LabelRuler").gameObject.GetComponent<UILabel>().text = rs.lstStringValue[0];
                break;

            case 3561:
                this.SetHuInfo();
                break;
            case 3611:
                SetListTicket((CommonVectorValue)kEvent.dataObject);
                break;
            case 33://Resume
                //resume
                this.ResumeGame((CommonVectorValue)kEvent.dataObject);
                break;
            case 197:

                DoubleBet((CommonVectorValue)kEvent.dataObject);
                break;
            case 199:
                CancelBet((CommonVectorValue)kEvent.dataObject);
                break;
            case 201:
                // Starts a betting round: state 2, jackpot data cleared, timer started with
                // TIME_BET, bet actions enabled and the choose-gate effect shown.
                mGameState = 2;
                mJackpotData = null;
                ShowDefaultChat(false, true);
                goTime.SetActive(true);
                timeScript.SetTimeRunInfo("Đặt cược", TIME_BET);
                timeScript.RunTimeCicle();
                mMePlaying = true;
                mGamePlaying = true;
                mOnBet = true;
                ShowBottomMenu(true);
                mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
                mEffect.AddOnEffectStateWithY("xd_choncua", 300f);
                break;
            case 202:
                BetConfirm((CommonVectorValue) kEvent.dataObject);
                break;
            case 209:
                SetHistory((CommonVectorValue)kEvent.dataObject);
                break;
            case 198:
                ReBet((CommonVectorValue)kEvent.dataObject);
                break;
            case 7://joinTable
                JoinTableResponse joinTableResponse = (JoinTableResponse)kEvent.dataObject;
                ArrayList players = TablesScene.ParseListPlayer(joinTableResponse);
                if (players.Count > 0)
                {
                    XocdiaPlayer bp = (XocdiaPlayer)players[0];
                    this.PlayerJoin(bp);
                }

                break;
            case 8:
                CommonVectorValue cv = (CommonVectorValue)kEvent.dataObject;

                List<long> lstIntValue = cv.lstIntValue;
                List<string> lstStringValue = cv.lstStringValue;

                // Leave payload: [0] is 1 when kicked, [1] is the leaving player's server seat.
                // Entry [2] is read but not used here.
                long isKicked = lstIntValue[0];
                int svPosLeaving = (int)lstIntValue[1];
                int leaderPos = (int)lstIntValue[2];

                bool kicked = (isKicked == 1);

                // Server seat goes to client seat, then to the player. The username is read from
                // the result, so the leaving seat must still be in mArrXdPlayer.
                BasePlayer p1 = GetPlayer(getClientPosFromSvPos(svPosLeaving));
                string usernameLeaving = p1.username;


                if (this.IsMe(usernameLeaving))
                {
                    StaticData.isKicked = true;
                    // If the local player is the one leaving, the scene goes back to the table
                    // list, and the kicked flag is set in StaticData.
                    Application.LoadLevel("SceneTables");
                }
                else
                {
                    if (kicked)
                    {
                        string noti = string.Format("{0} đã bị kick", p1.screenName);
                        ShowToastMessage(noti);
                    }
                }
                //remove khoi list
                foreach (BasePlayer tmp in mArrXdPlayer)
                {
                    if (tmp.username == usernameLeaving)
                    {
                        this.PlayerLeaveTable(tmp.clientPos);
                        // The break right after Remove is required, because continuing a foreach
                        // over an ArrayList after changing it throws.
                        mArrXdPlayer.Remove(tmp);
                        break;
                    }
                }

                break;
            case 14:
                // Round result: betting closes at once, and the rest of the payout runs as a timed
                // coroutine.
                goTime.SetActive(false);
                mMePlaying = false;
                mGamePlaying = false;
                mOnBet = false;
                StartCoroutine(RouletteResult((GambResultResponse)kEvent.dataObject));
                break;
		case 211:

			ShowMyHistory((CommonVectorValue)kEvent.dataObject);
			break;
			
        }
    }

	/// <summary>
	/// Reuses an open PanelGameHistory if one exists, otherwise builds one from the Resources
	/// prefab under "UI Root". Nothing is shown if the root is missing.
	/// </summary>
	private void ShowMyHistory(CommonVectorValue proto)
	{
		GameObject goResult = GameObject.Find("PanelGameHistory");
		
		if (goResult == null)
		{
			GameObject goRoot = GameObject.Find("UI Root");
			
			if (goRoot == null)
				return;
			
			Object obj = Resources.Load("PanelGameHistory" , typeof(Object));
			
			goResult = NGUITools.AddChild(goRoot, (GameObject)obj);
			goResult.name = "PanelGameHistory";
		}
		if (goResult != null)
		{
			goResult.GetComponent<PanelGameHistory>().SetGameRouletteHistory(proto);
		}
	}


    #region Proccess
    /// <summary>
    /// For this game, jackpot data is only stored, so the popup waits until RouletteResult finishes
    /// the payout animation. Other game ids go to the base handler.
    /// </summary>
    public override void BoomAward(CommonVectorValue proto)
    {
        string gameId = proto.lstStringValue[0];

        if (gameId.Equals("roulette"))
        {
            mJackpotData = proto;
        }
        else
        {
            base.BoomAward(proto);
        }

    }
    #endregion


    #endregion



    /// <summary>
    /// Payload: [0] of the strings is the game code, and the ints are pairs (chip bet value, ticket
    /// count). For each chip button whose bet equals a pair's value, the badge is shown with the
    /// count (or hidden on zero), and the count is stored in mLstTicket by the button's index.
    /// </summary>
    private void SetListTicket(CommonVectorValue proto)
    {
        string gameId = proto.lstStringValue[0];
        if (gameId.Equals(RallatorContext.GetInstance().mInfo.currentGameCode))
        {
            for (int i = 0; i < mLstGoBetX.Count; i++)
            {
                GameObject go = mLstGoBetX[i];
                ButtonChip btChip = go.GetComponent<ButtonChip>();
                for (int j = 0; j < proto.lstIntValue.Count / 2; j++)
                {
                    if (proto.lstIntValue[j * 2] == btChip.bet)
                    {
                        if (proto.lstIntValue[j * 2 + 1] > 0)
                        {
                            go.transform.Find("SpriteTicket").gameObject.SetActive(true);
                            go.transform.Find("SpriteTicket/Sprite/Label").gameObject.GetComponent<UILabel>().text = proto.lstIntValue[j * 2 + 1] + "";
                        }
                        else
                        {
                            go.transform.Find("SpriteTicket").gameObject.SetActive(false);
                        }
                        mLstTicket[i] = proto.lstIntValue[j * 2 + 1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resume payload: [0] is the remaining bet time, [1..5] are balances for server seats 0 to 4,
    /// and from [6] on come pairs whose second element is a gate's total. For example, with ints
    /// [9000, b0..b4, x, 300, y, 0], gate 0's total is 300 and gate 1's is 0. Entries are indexed
    /// directly, so a list shorter than 6 would throw.
    /// </summary>
    private void ResumeGame(CommonVectorValue proto)
    {
        List<long> lstIntValue = proto.lstIntValue;
        List<string> lstStringValue = proto.lstStringValue;


        long remainingTime = lstIntValue[0];
        //set time
        timeScript.SetTimeRunInfo("Đặt cược",TIME_BET);
        timeScript.RunRemainingTimeCicle(remainingTime);
        //set balance

        for (int j = 0; j < 5; j++)
        {
            long rsMoney = lstIntValue[j + 1];

            SetMoneyForPlayer(j, rsMoney);
        }
        //set bet


        List<long> reValue = new List<long>();

        for (int i = 6; i < lstIntValue.Count; i++)
        {

            reValue.Add(lstIntValue[i]);
        }

        // The pairs go to BetActionScript with the "mine" flag forced true. mOnBet is then set so
        // that bet buttons work for the rest of the resumed round.
        betActionScript.UpdateMyTotalAndTotal(reValue, true);

        mOnBet = true;

        for (int i = 0; i < reValue.Count / 2; i++)
        {

            mTotalBet[i] = reValue[i * 2 + 1];
        }

    }

    /// <summary>
    /// Repeat-bet payload: [0] is the player's server seat, the last entry is that player's new
    /// balance, and the entries in between are pairs whose second element is a gate's new total.
    /// </summary>
    private void ReBet(CommonVectorValue proto)
    {
        List<long> lstIntValue = proto.lstIntValue;
        List<string> lstStringValue = proto.lstStringValue;



        long rallatorString = lstIntValue[0];
        List<long> reValue = new List<long>();

        for (int j = 1; j < lstIntValue.Count - 1; j++)
        {
            reValue.Add(lstIntValue[j]);
        }

        betActionScript.UpdateMyTotalAndTotal(reValue, IsMe((int)rallatorString));

        for (int i = 0; i < reValue.Count / 2; i++)
        {
            // Only the increase over the stored total becomes new chips. For example, with a blind
            // of 100, an old total of 200 and a new one of 700, the difference is 500, which
            // GetLstBet turns into one chip_x2.
            long bet = reValue[i * 2 + 1] - mTotalBet[i];
            if (bet > 0)
            {
                long[] lstX5 = GetLstBet(bet);
                for (int j = 0; j < lstX5.Length; j++)
                {
                    for (int k = 0; k < lstX5[j]; k++)
                    {
                        mLstBet.Add(FlyKoin(i, j, (int)rallatorString));
                    }
                }
            }
            mTotalBet[i] = reValue[i * 2 + 1];
        }

        long money = lstIntValue[lstIntValue.Count - 1];
        SetMoneyForPlayer((int)rallatorString, money);
    }

    /// <summary>
    /// Round result coroutine: a 0.5 s pause, the wheel spin, 12 s for the spin, history update,
    /// winning-chip copies from the host, 1 s, all chips leave, 0.5 s, balances applied. A point of
    /// -1 (empty result list) skips the spin and the history, and no gate wins.
    /// </summary>
    private IEnumerator RouletteResult(GambResultResponse result)
    {
        int point = -1;
        if (result.lstResult.Count > 0)
        {
            point = result.lstResult[0].point;
        }

        yield return new WaitForSeconds(0.5f);

        if (point != -1)
        {
            wheelScript.StartQuay(point);
        }

        yield return new WaitForSeconds(12f);

        if (point >= 0)
        {
            arrHistory.Add(point);
            // Here 0 counts as even. SetHistory leaves 0 out of both counts.
            if (point % 2 == 0)
            {
                countChan += 1;
            }
            else
            {
                countLe += 1;
            }
            UpdateHistory();
        }

        List<GameObject> winKoin = new List<GameObject>();

        // The host pays out by flying a copy of each winning chip from the host to that chip's
        // gate. The copies go into a separate list and are added after the loop, because adding to
        // mLstBet while enumerating it would throw.
        foreach (GameObject koin in mLstBet)
        {
            KoinFly script = koin.GetComponent<KoinFly>();
            if (CheckGateWin(point, script.mXocdia))
            {
                Vector2 locationFrom = (Vector2)goHost.transform.localPosition;
                Vector2 location = (Vector2)betActionScript.GetBetPosition(script.mXocdia);
                //random in bounding box
                Vector2 randomOffset = new Vector2(
                    UnityEngine.Random.Range(-BOX_WIDTH / 2, BOX_WIDTH / 2),
                    UnityEngine.Random.Range(-BOX_HEIGHT / 2 + 20, BOX_HEIGHT / 2 - 20));

                Object prefab = Resources.Load("Roulette/ChipRoulette", typeof(Object));
                GameObject go = NGUITools.AddChild(gameplay, (GameObject)prefab);
                go.GetComponent<UISprite>().spriteName = koin.GetComponent<UISprite>().spriteName;
                go.transform.localPosition = locationFrom;
                KoinFly kf = go.GetComponent<KoinFly>();
                kf.mFromPlayerIndex = script.mFromPlayerIndex;
                kf.mXocdia = script.mXocdia;
                kf.mKoinType = script.mKoinType;
                kf.Move(location + randomOffset, 0.5f);
                winKoin.Add(go);
            }
        }

        mLstBet.AddRange(winKoin);
        yield return new WaitForSeconds(1f);

        // Gate displays and stored totals are cleared before the chips leave, ready for the next
        // round.
        betActionScript.ResetAllGate();
        for (int i = 0; i < mTotalBet.Length; i++)
        {
            mTotalBet[i] = 0;
        }
        
        // Each chip on a winning gate goes to the avatar of its owner's server seat. All other
        // chips go to the host. The extra true argument to Move is also passed when chips are
        // returned in CancelBet.
        foreach (GameObject go in mLstBet)
        {
            KoinFly script = go.GetComponent<KoinFly>();
			Vector2 locationTo;
			if (CheckGateWin(point, script.mXocdia))
			{
				int ckp = getClientPosFromSvPos(script.mFromPlayerIndex);
				locationTo = GetAvatarScreenPosition(ckp);
			}
			else
			{
				locationTo = (Vector2)goHost.transform.localPosition;
			}

            script.Move(locationTo, 0.5f, true);
           
        }
        mLstBet.Clear();

        yield return new WaitForSeconds(0.5f);

        foreach (GambPlayerResult rs in result.lstResult)
        {
            string usn = rs.username;
            long blc = rs.balance;
            long diff = rs.money;
            // Balances are set by server seat. The coin effect only runs for a seated player who
            // gained money.
            int svPos = GetServerPosByUsername(usn);
            SetMoneyForPlayer(svPos, rs.balance);

			int ckp = GetClientPosByUsername(usn);
			if (ckp != -1 && diff > 0)
			{
				AddKoinEffectToPos(ckp, diff, 0);
			}

			// For the local player, the menu closes, and state 3 (gain) or 4 (no gain) records the
			// round result.
			if (IsMe(usn))
            {
                ShowBottomMenu(false);
                ShowDefaultChat(true, (diff > 0));
                if (diff > 0)
                {
                    mGameState = 3;
                }
                else
                {
                    mGameState = 4;
                }
            }
        }


        //lop bom
        if (mJackpotData != null)
        {
            ShowRouletteJackpot(mJackpotData);
        }
        else if (isRegExit) //dang cho xin thoat ban
        {
            yield return new WaitForSeconds(1f);
            ProcessRequestLeaveTable();

        }
    }

    /// <summary>
    /// Jackpot payload: [0] of the strings is the game code, [1] is optional extra text; [0] of the
    /// ints is the amount won and [2] is the new balance. The popup is created under "UI Root" once
    /// and reused by name.
    /// </summary>
    private void ShowRouletteJackpot(CommonVectorValue proto)
    {
        string gameId = proto.lstStringValue[0];
        GameObject go = GameObject.Find("UI Root");
        if (go == null)
        {
            return;
        }
		
        GameObject goJackpot = GameObject.Find("PanelJackpot");
		
        if (goJackpot == null)
        {
            Object obj = Resources.Load("Popup/PanelJackpot", typeof(Object));
			
            goJackpot = NGUITools.AddChild(go, (GameObject)obj);
            goJackpot.name = "PanelJackpot";
        }
		
        PanelJackpot pj = goJackpot.GetComponent<PanelJackpot>();


        string gameName = "Nổ hũ "+ RallatorUtil.GetShortGameTitleFromCode(proto.lstStringValue[0]);
        string agency = string.Empty;
        if (proto.lstStringValue.Count > 1)
        {
            agency = proto.lstStringValue[1];
        }
        long money = proto.lstIntValue[0];
        long balance = proto.lstIntValue[2];

        // The balance is written to the shared context as well as this scene, and mJackpotData is
        // cleared so the popup cannot show twice.
        RallatorContext.GetInstance().mInfo.balance = balance;

        pj.SetMoney(money, gameName, agency);
        this.SetBalance(balance);

        mJackpotData = null;
		
    }

    #region Process Message Event


    /// <summary>
    /// Xoc dia huy cuoc
    /// </summary>
    protected void CancelBet(CommonVectorValue cvv)
    {


        // Cancel payload: [0] is the player's server seat, the last entry is the balance, and each
        // entry in between is copied in order into mTotalBet and sent to UpdateTotal.
        List<long> lstIntValue = cvv.lstIntValue;
        List<string> lstStringValue = cvv.lstStringValue;


        long rallatorString = lstIntValue[0];
        List<long> reValue = new List<long>();
        for (int i = 1; i < lstIntValue.Count - 1; i++)
        {
            reValue.Add(lstIntValue[i]);
			mTotalBet[i-1] = lstIntValue[i];
        }

        long money = lstIntValue[lstIntValue.Count - 1];
        betActionScript.UpdateTotal(reValue);
        if (IsMe((int)rallatorString))
        {
            betActionScript.MeCancelAll();
        }

        
            // Every chip on the table flies back to the avatar of its owner's seat. Remove shifts
            // the list, so t stays at 0 and the loop ends when the list is empty.
            int t=0;
            while (t < mLstBet.Count)
            {
                GameObject koin = mLstBet[t];
                KoinFly kf = koin.GetComponent<KoinFly>();
                Vector2 location = GetAvatarScreenPosition(getClientPosFromSvPos(kf.mFromPlayerIndex));
                kf.Move(location, 0.5f, true);
                mLstBet.Remove(koin);
            }

        SetMoneyForPlayer((int)rallatorString, money);
        
    }

    /// <summary>
    /// Xoc dia x2 cuoc
    /// </summary>
    protected void DoubleBet(CommonVectorValue proto)
    {
        // Same payload and chip logic as ReBet: only the rise in each gate's total becomes chips,
        // and the seat's balance is set from the last entry.
        List<long> lstIntValue = proto.lstIntValue;
        List<string> lstStringValue = proto.lstStringValue;



        long rallatorString = lstIntValue[0];
        List<long> reValue = new List<long>();

        for (int j = 1; j < lstIntValue.Count - 1; j++)
        {
            reValue.Add(lstIntValue[j]);
        }

        betActionScript.UpdateMyTotalAndTotal(reValue, IsMe((int)rallatorString));

        for (int i = 0; i < reValue.Count / 2; i++)
        {
            long bet = reValue[i * 2 + 1] - mTotalBet[i];
            if (bet > 0)
            {
                long[] lstX5 = GetLstBet(bet);
                for (int j = 0; j < lstX5.Length; j++)
                {
                    for (int k = 0; k < lstX5[j]; k++)
                    {
                        mLstBet.Add(FlyKoin(i,j,(int)rallatorString));
                    }
                }
            }
            mTotalBet[i] = reValue[i * 2 + 1];
        }

        long money = lstIntValue[lstIntValue.Count - 1];
        SetMoneyForPlayer((int)rallatorString, money);
    }

    /// <summary>
    /// Splits an amount greedily into counts of each chip, largest multiplier first. The table
    /// blind must be non-zero, because it is a divisor. For example, with a blind of 100 and an
    /// amount of 1650, the units are 10000, 5000, 1000, 500 and 100, giving [1,1,1,0,0]. The
    /// remaining 50 is dropped.
    /// </summary>
    private long[] GetLstBet(long diff)
    {
        long[] retArr = new long[mLstBetX.Count];
        for (int i = mLstBetX.Count - 1; i >= 0; i--)
        {
            retArr[i] = diff / (mLstBetX[i] * mTableBlind);
            diff = diff % (mLstBetX[i] * mTableBlind);
        }

        return retArr;
    }


    /// <summary>
    /// CLick vào action button
    /// <param name="goBtn">Button</param>
    /// </summary>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {

        // Cancel and retry are each throttled to one press per 5 seconds, with a toast when
        // pressed too soon. A stored time of 0 means never pressed. The time is stored even when
        // mOnBet is false, so the request is only sent during betting.
        ButtonBaseScript bbs = goBtn.GetComponent<ButtonBaseScript>();
        switch (bbs.buttonId)
        {
            case ACTION_CANCEL_BET:

                float dtCanel = 5.0f;
                if (mLastCancelTime != 0.0 && Time.time - mLastCancelTime < dtCanel)
                {
                    if (RallatorContext.GetInstance().mCurrentScence != null)
                    {
                        RallatorContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 5s để thực hiện tiếp thao tác này");
                    }
                    return;
                }

                mLastCancelTime = Time.time;

                if (mOnBet)
                {
                    RallatorContext.GetInstance().session.huycuoc();
                }
                break;
            case ACTION_RETRY_BET:
                float dt = 5.0f;
                if (mLastRetryTime != 0.0 && Time.time - mLastRetryTime < dt)
                {
                    if (RallatorContext.GetInstance().mCurrentScence != null)
                    {
                        RallatorContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn phải đợi 5s để thực hiện tiếp thao tác này");
                    }
                    return;
                }

                mLastRetryTime = Time.time;
                if (mOnBet)
                {
                    RallatorContext.GetInstance().session.datlai();
                }
                break;
            // Double bet has no throttle. It only sends while betting is open.
            case ACTION_DOUBLE_BET:
                if (mOnBet)
                {
                    RallatorContext.GetInstance().session.gapdoi();
                }
                break;
        }
    }

    /// <summary>
    /// Sends a bet on the given gate for the selected chip's multiplier times the table blind. The
    /// flag is true when that chip has tickets left.
    /// </summary>
    public void Bet(int type)
    {

        int bet = mLstBetX[this.mCurrentDefaultKoin];

        if (mOnBet)
        {
            RallatorContext.GetInstance().session.setXocdiaDeposit(type, mTableBlind * bet, mLstTicket[mCurrentDefaultKoin] > 0);
        }
    }

    /// <summary>
    /// Confirm payload: server seat, gate, amount of this bet, ticket, gate's new total, seat
    /// balance. Chips are flown for this bet's amount only, not for the total.
    /// </summary>
    public void BetConfirm(CommonVectorValue proto)
    {
        List<long> lstIntValue = proto.lstIntValue;

        long svPos = lstIntValue[0];
        long gate = lstIntValue[1];
        long money = lstIntValue[2];
        long ticket = lstIntValue[3];
        long totalNumber = lstIntValue[4];
        long balance = lstIntValue[5];

        mTotalBet[gate] = totalNumber;


        betActionScript.SetBetInfo(gate, totalNumber, ticket, IsMe((int)svPos));

        SetMoneyForPlayer((int)svPos, balance);

        long[] lstX5 = GetLstBet(money);
        for (int j = 0; j < lstX5.Length; j++)
        {
            for (int k = 0; k < lstX5[j]; k++)
            {
                mLstBet.Add(FlyKoin((int)gate,j,(int)svPos));
            }
        }
    }




    /// <summary>
    /// Returns whether a chip on the given gate wins for the given point. Gates 0..12 win on their
    /// own number; 13 wins on points 1-6, 15 on 7-12 and 14 on 4-9. 16 wins on even points and 17
    /// on odd points; 18 wins on the mLstRed set and 19 on the mLstBlack set. 20, 21 and 22 win on
    /// points 1,4,7,10, on 2,5,8,11 and on 3,6,9,12. Point 0 wins only gate 0, and any other point
    /// wins nothing.
    /// </summary>
    private bool CheckGateWin(int point, int gate)
    {
        switch (point)
        {
            case 0:
                if (gate == 0)
                {
                    return true;
                }
                break;
            case 1:
                if (gate == 1 || gate == 13 || gate == 20 || gate == 17 || gate == 18)
                {
                    return true;
                }
                break;
            case 2:
                if (gate == 2 || gate == 13 || gate == 21 || gate == 16 || gate == 19)
                {
                    return true;
                }
                break;
            case 3:
                if (gate == 3 || gate == 13 || gate == 22 || gate == 17 || gate == 18)
                {
                    return true;
                }
                break;
            case 4:
                if (gate == 4 || gate == 13 || gate == 20 || gate == 16 || gate == 19 || gate == DEPTH_DECK)
                {
                    return true;
                }
                break;
            case 5:
                if (gate == 5 || gate == 13 || gate == 21 || gate == 17 || gate == 18 || gate == DEPTH_DECK)
                {
                    return true;
                }
                break;
            case 6:
                if (gate == 6 || gate == 13 || gate == 22 || gate == 16 || gate == 19 || gate == DEPTH_DECK)
                {
                    return true;
                }
                break;
            case 7:
                if (gate == 7 || gate == 20 || gate == 17 || gate == 18 || gate == DEPTH_DECK || gate == 15)
                {
                    return true;
                }
                break;
            case 8:
                if (gate == 8 || gate == 21 || gate == 16 || gate == 19 || gate == DEPTH_DECK || gate == 15)
                {
                    return true;
                }
                break;
            case 9:
                if (gate == 9 || gate == 22 || gate == 17 || gate == 18 || gate == DEPTH_DECK || gate == 15)
                {
                    return true;
                }
                break;
            case 10:
                if (gate == DEPTH_CARD_6h || gate == 20 || gate == 16 || gate == 19 || gate == 15)
                {
                    return true;
                }
                break;
            case 11:
                if (gate == 11 || gate == 21 || gate == 17 || gate == 19 || gate == 15)
                {
                    return true;
                }
                break;
            case 12:
                if (gate == 12 || gate == 22 || gate == 16 || gate == 18 || gate == 15)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Creates one chip at the avatar for the server seat and moves it in 0.2 s to the gate
    /// position plus this seat's stacking offset. The chip records its seat, gate and chip index,
    /// which are later read to pay it out or return it. The seat must already be in
    /// mapServerPosToClientPos.
    /// </summary>
    protected GameObject FlyKoin(int type, int koinType, int svPos)
    {


        Object itemPrefab = Resources.Load("Roulette/ChipRoulette", typeof(Object));

        GameObject game = NGUITools.AddChild(gameplay, (GameObject)itemPrefab);

        Vector2 gatePosition = (Vector2)betActionScript.GetBetPosition(type);
        Vector2 subpos = GetPostionPotChip(svPos, type);
        Vector2 location = gatePosition + subpos;

        //set location
        Vector2 srcLocation = Vector2.zero;


        string imageSp = mLstChipX[koinType];

        int ckp = (int)mapServerPosToClientPos[svPos];
        srcLocation = GetAvatarScreenPosition(ckp);

        //random in bounding box
        Vector2 randomOffset = new Vector2(
            UnityEngine.Random.Range(-BOX_WIDTH / 2, BOX_WIDTH / 2),
            UnityEngine.Random.Range(-BOX_HEIGHT / 2 + 20, BOX_HEIGHT / 2 - 20));
        
        game.GetComponent<UISprite>().spriteName = imageSp;
        game.transform.localPosition = srcLocation;
        KoinFly kf = game.GetComponent<KoinFly>();
        kf.mFromPlayerIndex = svPos;
        kf.mXocdia = type;
        kf.mKoinType = koinType;
        kf.Move(location, 0.2f);
        return game;
    }

    /// <summary>
    /// Each seat 0..4 has its own base offset inside a gate. Chips already there for the same seat
    /// and gate stack upward 3 units each, and every 10 chips start a new column 10 units to the
    /// left. For example, with 23 chips already there, the offset adds (-20, 9) to the base.
    /// </summary>
    private Vector2 GetPostionPotChip(int position, int gate)
    {
        Vector2 s = Vector2.zero;
        switch (position)
        {
            case 0:
                s = new Vector2(17f, -8f);
                break;
            case 1:
                s = new Vector2(-47f, -23f);
                break;
            case 2:
                s = new Vector2(41f, -12f);
                break;
            case 3:
                s = new Vector2(-24f, -10f);
                break;
            case 4:
                s = new Vector2(-3f, -23f);
                break;
        }

        int countPot = 0;
        foreach (GameObject koin in mLstBet)
        {
            KoinFly script = koin.GetComponent<KoinFly>();

            if (script.mFromPlayerIndex == position && script.mXocdia == gate)
            {
                countPot++;
            }
        }

        return s + new Vector2(0 - DEPTH_CARD_6h * (countPot / DEPTH_CARD_6h), (countPot % DEPTH_CARD_6h) * 3);
    }



    #endregion


    #region Setup scene
    /// <summary>
    /// Setup layout xoc dia
    /// </summary>
    private void SetupLayoutRoulette()
    {

        // Round durations are packed into StaticData.time: the part above 10000 is TIME_PLAY and
        // the hundreds part is TIME_BET. For example, 1502800 gives 150 and 28.
        mArrXdPlayer = StaticData.listPlayer;
		
		long t = StaticData.time;
		TIME_PLAY = (int)(t/10000);
		TIME_BET = (int)((t%10000)/100);
		timeScript = goTime.GetComponent<RoundTimeScript>();
		mTestGame = false;
		
		if (mArrXdPlayer == null && !mTestGame)
			return;
		
		
        mGamePlaying = false;
        HideAllAvatar();
        // The local player's server seat becomes client seat 0. It stays 0 if the local player is
        // not found.
        int sisPo = 0;
        if (mArrXdPlayer != null)
        {
            //get positon for me
            foreach (XocdiaPlayer xp in mArrXdPlayer)
            {
                if (xp.username == RallatorContext.GetInstance().mInfo.username)
                {
                    sisPo = xp.serverPos;
                }
            }
        }
        CalculateGamePostionMapping(sisPo);
        mGamePlaying = false;
        HideAllAvatar();

        // Each player's client seat is set from the new mapping before their avatar is filled. Any
        // player marked as playing makes the table count as mid-round.
        foreach (XocdiaPlayer tmp in mArrXdPlayer)
        {

            if (tmp.isPlaying)
            {
                mGamePlaying = true;
            }
            int ckp = (int)mapServerPosToClientPos[tmp.serverPos];
            tmp.clientPos = ckp;
            ShowInfoOnAvatar(tmp);
        }

        CreateActionGroup();


        GameObject go = GameObject.Find("UI Root");
		
        GameObject goEffect = NGUITools.AddChild(go);
        goEffect.name = "PanelEffect";
        UIPanel pn = goEffect.AddComponent<UIPanel>();
        pn.depth = DEPTH_EFFECT;

        mEffect = goEffect.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPos = this.GetAvatarScreenPosition;
		
        mTableBlind = StaticData.tableBlind;
		
        List<long> lstBet = new List<long>();
		
        // The five chip buttons get their multiplier times the blind, with the first one chosen at
        // start. The same values are sent to ask the server for ticket counts, which arrive
        // through SetListTicket.
        for (int i = 0; i < 5; i++)
        {
            GameObject goBtnBetX = goBoxBottomMenu.transform.Find("Footer/BtnX" + (i + 1)).gameObject;
            goBtnBetX.GetComponent<ButtonChip>().SetBetValue(mLstBetX[i] * mTableBlind);
            goBtnBetX.GetComponent<ButtonChip>().mButtonClick = ButtonChipClick;
            lstBet.Add(mLstBetX[i] * mTableBlind);
            goBtnBetX.GetComponent<ButtonChip>().index = i;
            if (i == 0)
            {
                goBtnBetX.GetComponent<ButtonChip>().runOnFirst = true;
            }
            mLstGoBetX.Add(goBtnBetX);
        }
        RallatorContext.GetInstance().session.GetListTicketOnGame(lstBet, RallatorContext.GetInstance().mInfo.currentGameCode);


        string valueRoom = string.Format("Min/Max: {0}/{1}",
            RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind),
            RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind * TABLE_MAX_BLIND, 1000));

        this.SetTableInfo(valueRoom);

        if (mGamePlaying)
        {
			if (!StaticData.isResume)
			{
            	AddTopMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
			}
        }
        else
        {
            mEffect.AddOnEffectStateWithY("xd_chovanmoi", 250f);
        }

        // A resume request is sent here, and the flag is cleared so it is sent only once.
        if (StaticData.isResume)
        {
            StaticData.isResume = false;
            RallatorContext.GetInstance().session.ResumeGame();
        }

        ShowBottomMenu(true);
        RallatorContext.GetInstance().session.XocdiaGetKetqua();
        //hu
        if (StaticData.rouletteJackpotRuler == null)
        {
            RallatorContext.GetInstance().session.RouletteJacpotRuler();
        }
        else
        {
            goJackpot.transform.Find("LabelRuler").gameObject.GetComponent<UILabel>().text = StaticData.rouletteJackpotRuler;
        }
        SetHuInfo();
    }

    /// <summary>
    /// Sets the avatar coins for the seat, and the stored balance of every player on that server
    /// seat. Client seat 0 is the local player, so the scene balance is updated too.
    /// </summary>
    public void SetMoneyForPlayer(int svPos, long money)
    {
        int ckp = getClientPosFromSvPos(svPos);
        GameObject go = (GameObject)mapClientPosToAvatar[ckp];
        if (go != null)
        {
            AvatarScript av = go.GetComponent<AvatarScript>();
            av.SetKoin(money);
        }
        foreach (XocdiaPlayer xp in mArrXdPlayer)
        {
            if (xp.serverPos == svPos)
            {
                xp.balance = money;
            }
        }
		if (ckp == 0)
		{
			this.SetBalance(money);
		}
    }

    public void CreateActionGroup()
    {
        // Registers cancel, retry and double as one group, so it can be shown again at each
        // betting round.
        ButtonBaseCallback cbBtn = new ButtonBaseCallback(ButtonActionClick);

        List<ActionItem> items = new List<ActionItem>();
        items.Add(new ActionItem(ACTION_CANCEL_BET, "Hủy cược"));
        items.Add(new ActionItem(ACTION_RETRY_BET, "Đặt lại"));
        items.Add(new ActionItem(ACTION_DOUBLE_BET, "Đặt gấp đôi"));
        mActionBtnGroup.AddActionGroup(GROUP_PLAY, items, cbBtn);

        mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
    }

    #endregion


    #region Util
    /// <summary>
    /// Linear search of the player list. Returns -1 when no player sits on that server seat.
    /// </summary>
    public int getClientPosFromSvPos(int svPos)
    {
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (p.serverPos == svPos)
            {
                return p.clientPos;
            }
        }

        return -1;
    }

    /// <summary>
    /// Kiem tra co phai minh hay không
    /// </summary>
    /// <param name="pos">Server position</param>
    protected bool IsMe(int pos)
    {
        // True only when the local username sits on the given server seat.
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (p.username == RallatorContext.GetInstance().mInfo.username && p.serverPos == pos)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Tra lai player
    /// </summary>
    /// <returns>gibe player</returns>
    /// <param name="username">Username</param>
    protected BasePlayer GetPlayer(string username)
    {
        // Returns null when no player has that username.
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (username == p.username)
            {
                return p;
            }
        }

        return null;
    }
    /// <summary>
    /// Tra lai player
    /// </summary>
    /// <returns>Base player</returns>
    /// <param name="clientPos">Client position</param>
    protected override BasePlayer GetPlayer(int clientPos)
    {
        // Returns null when no player has that client seat.
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (clientPos == p.clientPos)
            {
                return p;
            }
        }
        return null;
    }

    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer p in mArrXdPlayer)
        {
            if (username == p.username)
            {
                return p.clientPos;
            }
        }

        return -1;
    }

    /// <summary>
    /// Client seats 0..4 map to scene objects named Avatar0..Avatar4, looked up by name. The action
    /// button group gets its own panel at depth 20 under the bottom menu.
    /// </summary>
    protected override void SetupLayout()
    {

        //setup map layout
        for (int i = 0; i <= 4; i++)
        {
            GameObject go = GameObject.Find("Avatar" + i);
            mapClientPosToAvatar.Add(i, go);
        }

        //setup button down
        if (goBoxBottomMenu != null)
        {
            GameObject goBtnBoxEvents = NGUITools.AddChild(goBoxBottomMenu);
            goBtnBoxEvents.name = "PanelGameAction";
			
            UIPanel pn = goBtnBoxEvents.AddComponent<UIPanel>();
            pn.depth = 20;
			
            mActionBtnGroup = goBtnBoxEvents.AddComponent<ActionButtonGroup>();
        }


    }

    /// <summary>
    /// The seat mapping from SetupLayoutRoulette is reused, so a new player lands on the client
    /// seat that matches their server seat.
    /// </summary>
    private void PlayerJoin(XocdiaPlayer bp)
    {
        int ckp = (int)mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = ckp;
        mArrXdPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
    }

    //event send request----


    /// <summary>
    /// Move ra vong xoay
    /// </summary>
    public void BtnQuayClick()
    {
        // Spins the wheel to the fixed point 6 without a server result.
        wheelScript.StartQuay(6);
    }

    /// <summary>
    /// Clears focus from all chip buttons, focuses the clicked one and stores its index for Bet.
    /// </summary>
    public void ButtonChipClick(GameObject go) {
        foreach (GameObject koin in mLstGoBetX)
        {
            ButtonChip bt = koin.GetComponent<ButtonChip>();
            bt.Focus(false);
        }

        go.GetComponent<ButtonChip>().Focus(true);
		mCurrentDefaultKoin = go.GetComponent<ButtonChip>().index;
    }


    /// <summary>
    /// Rotates the five seats so the given server seat becomes client seat 0 and the rest follow in
    /// order. For example, server seat 3 gives 3→0, 4→1, 0→2, 1→3 and 2→4. A seat outside 0..4
    /// keeps index 0, which gives the identity mapping.
    /// </summary>
    protected override void CalculateGamePostionMapping(int serverPosOf6h)
    {
        int[] pos = new int[] { 0, 1, 2, 3, 4 };
        int length = pos.Length;
        int posOf6hInList = 0;
        int posOf6hInListIndex = 0;
        for (int i = 0; i < length; i++)
        {
            int clientPos = pos[i];
            if (clientPos == serverPosOf6h)
            {
                posOf6hInList = clientPos;
                posOf6hInListIndex = i;
            }
        }

        mapServerPosToClientPos.Clear();
        mapServerPosToClientPos.Add(posOf6hInList, 0);

        for (int i = 1; i <= length - 1; i++)
        {
            int indx = posOf6hInListIndex + i;
            if (indx > length - 1)
            {
                indx = indx - length;
            }

            int serverPos = pos[indx];
            int clientPos = pos[i];

            mapServerPosToClientPos.Add(serverPos, clientPos);
        }
    }



    /// <summary>
    /// Returns the avatar's local position, or (0,0) when no avatar object is mapped for that seat.
    /// </summary>
    public override Vector2 GetAvatarScreenPosition(int clientPos)
    {
        GameObject go = (GameObject)this.mapClientPosToAvatar[clientPos];
        if (go == null)
        {
            return new Vector2(0, 0);
        }

        return (Vector2)go.transform.localPosition;
    }

    /// <summary>
    /// Returns -1 when the username is not at the table. SetMoneyForPlayer is called with that
    /// result.
    /// </summary>
    protected int GetServerPosByUsername(string username)
    {
        foreach (XocdiaPlayer bp in mArrXdPlayer)
        {
            if (bp.username.Equals(username))
            {
				return bp.serverPos;
            }
        }

        return -1;
    }

    protected int GetClientPosByUsername(string username)
    {
        foreach (XocdiaPlayer bp in mArrXdPlayer)
        {
            if (bp.username.Equals(username))
            {
				return bp.clientPos;
            }
        }

        return -1;
    }


    /// <summary>
    /// After the base update, the menu balance is refreshed too when a GameScriptFactory is on this
    /// object.
    /// </summary>
    public override void SetBalance(long z)
    {
        base.SetBalance(z);
        GameScriptFactory gsf = base.gameObject.GetComponent<GameScriptFactory>();
        if (gsf != null)
        {
            gsf.SetMenuBalance();
        }
    }

    #endregion

    public void RequestMyHistoryClick()
    {
        RallatorContext.GetInstance().session.XocdiaMyHistory();
    }
    /// <summary>
    /// Toggles the history box. Opening shows it, then slides it from y 95 to -95 in 0.3 s. Closing
    /// slides it back and leaves it active until HistoryOnMonveDone hides it.
    /// </summary>
    public void ShowHistoryClick()
    {
        onShowHistory = !onShowHistory;

        Vector2 vecFrom = Vector2.zero, vecTo = Vector2.zero;
        if (onShowHistory)
        {
            mBoxHistory.SetActive(true);

            vecFrom = new Vector2(0f, 95f);
            vecTo = new Vector2(0f, -95f);
            TweenPosition tp = mBoxHistory.GetComponent<TweenPosition>();
            tp.from = vecFrom;
            tp.to = vecTo;
            tp.duration = 0.3f;
            tp.PlayForward();
        }
        else
        {
            vecTo = new Vector2(0f, 95f);
            vecFrom = new Vector2(0f, -95f);
            TweenPosition tp = mBoxHistory.GetComponent<TweenPosition>();
            tp.from = vecFrom;
            tp.to = vecTo;
            tp.duration = 0.3f;
            tp.PlayForward();
        }

    }

    /// <summary>
    /// Resets the tween and snaps the box to the end of the slide just played: shown at -95 when
    /// open, moved to 95 and hidden when closed.
    /// </summary>
    public void HistoryOnMonveDone()
    {
       
        //for the move up
        if (onShowHistory)
        {
            TweenPosition tp = mBoxHistory.GetComponent<TweenPosition>();
            tp.ResetToBeginning();          // reset the tween to the starting point
            mBoxHistory.transform.localPosition = new Vector2(0f, -95f);
            mBoxHistory.SetActive(true);
        }
        else
        {
            TweenPosition tp = mBoxHistory.GetComponent<TweenPosition>();
            tp.ResetToBeginning();          // reset the tween to the starting point
            mBoxHistory.transform.localPosition = new Vector2(0f, 95f);
            mBoxHistory.SetActive(false);
        }
    }


    /// <summary>
    /// When the server list is longer than MAX_HISTORY, only its last MAX_HISTORY entries are kept.
    /// Otherwise the first two entries are skipped. Even and odd counts are added over the whole
    /// stored list, with 0 in neither.
    /// </summary>
    private void SetHistory(CommonVectorValue proto)
    {
        if (proto.lstIntValue.Count > MAX_HISTORY)
        {
            for (int i = proto.lstIntValue.Count - MAX_HISTORY; i < proto.lstIntValue.Count; i++)
            {
                arrHistory.Add(proto.lstIntValue[i]);
            }
        }
        else
        {
            for (int i = 2; i < proto.lstIntValue.Count; i++)
            {
                arrHistory.Add(proto.lstIntValue[i]);
            }
        }

        foreach (long a in arrHistory)
        {
            if (a != 0 && a % 2 == 0)
            {
                countChan += 1;
            }
            else
            {
                if (a != 0 && a % 2 != 0)
                {
                    countLe += 1;
                }
            }
        }

        UpdateHistory();
    }

    /// <summary>
    /// Trims the stored results to MAX_HISTORY from the oldest end, matches the number of item
    /// objects to it, then lays them out in rows of 15. Items are 45 units apart starting at x
    /// -316, and each row drops 39 units. For example, item 15 lands at (-316, -17).
    /// </summary>
    public void UpdateHistory()
    {
        UILabel lblChan = this.lblCoundChan.GetComponent<UILabel>();
        UILabel lblLe = this.lblCountLe.GetComponent<UILabel>();
        lblChan.text = "" + countChan;
        lblLe.text = "" + countLe;

        float startX = -316, lastSizedY = 22, startX2 = -316, lastSizedY2 = 22, distance = 45, Y_DISTANCE=39;

        //remove item
        while (arrHistory.Count > MAX_HISTORY)
        {
            arrHistory.RemoveAt(0);
        }

        //add item
        if (mLstHistory.Count < arrHistory.Count)
        {
            int count = arrHistory.Count - mLstHistory.Count;
            for (int i = 0; i < count; i++)
            {
                Object itemPrefab = Resources.Load("Roulette/roulette_his", typeof(Object));
                GameObject item = NGUITools.AddChild(mBoxHistory, (GameObject)itemPrefab);
                mLstHistory.Add(item);
            }
        }
        else {
            while (mLstHistory.Count > arrHistory.Count)
            {
                mLstHistory.RemoveAt(0);
            }
        }

        for (int i = 0; i < mLstHistory.Count; i++)
        {
            long value = arrHistory[i];
            GameObject item = mLstHistory[i];
            item.transform.localPosition = new Vector2(startX2, lastSizedY);

            if ((i + 1) % (MAX_HISTORY / 2) == 0)
            {
                int step = (i + 1) / (MAX_HISTORY / 2);
                startX2 = startX;
                lastSizedY = lastSizedY2 - step * Y_DISTANCE;
            }
            else
            {
                startX2 = startX2 + distance;
            }

            item.transform.Find("Label").gameObject.GetComponent<UILabel>().text = value + "";
            if (mLstRed.Contains(value))
            {
                item.transform.Find("Color").gameObject.SetActive(true);

                // Red and black points get a coloured marker. Any other point, such as 0, has its
                // marker hidden.
                AssetLoader.GetInstance().SetImage(item.transform.Find("Color").gameObject, "RouletteCommonAtlas", "his_red");
            }
            else if (mLstBlack.Contains(value))
            {
                item.transform.Find("Color").gameObject.SetActive(true);

                AssetLoader.GetInstance().SetImage(item.transform.Find("Color").gameObject, "RouletteCommonAtlas", "his_black");
            }
            else
            {
                item.transform.Find("Color").gameObject.SetActive(false);
            }
        }
    }

    public void TestClick()
    {
        // Random.Range with int arguments excludes the upper bound, so points 0 to 12 are chosen.
        wheelScript.StartQuay(UnityEngine.Random.Range(0, 13));
    }

    #region UI_STYLE

    void OnEnable()
    {
        base.OnEnable();

        // The background and history box images are set each time the scene is enabled, after the
        // base setup.
        AssetLoader.GetInstance().SetImage(goBgr, "RouletteBgrAtlas", "Rolette_bg1500");
        AssetLoader.GetInstance().SetImage(mBoxHistory, "XocxocAtlas", "bgr_history");
    }


    #endregion
}
