/*
 * Runs a candy-themed slot screen with five reels and twenty paylines, on top of the shared slot
 * machine base class. Init asks the server for the config, and OnDispatch sends the reply (event
 * 10011) to SlotMachineConfig, which builds the symbol rules and reel strips and gives them to
 * each CandyReel. PullHandle sends a play request, and the result (event 10029) goes through
 * SlotMachineResult. That method parses each result stage, drives the reels, updates balance, free
 * turns and auto-play, and then starts ResetGame, which may call PullHandle again for free or auto
 * spins. The flags onSpin and onResult gate new spins, mPayWin keeps the win lines of each stage
 * for ShowPayLine, and onX with mXScatter controls the multiplier labels.
 */
using UnityEngine;
using System.Collections;
using rallator.proto;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;


/// <summary>
/// Candy slot screen: overrides the base slot flow for the Candy layout, result format and
/// multiplier row.
/// </summary>
public class SlotMachineCandy : GameSlotMachine
{
    /// <summary>
    /// Multiplier from config action 2, index 3. While onX is set, SetCurrentX multiplies each
    /// label value by it.
    /// </summary>
    private long mXScatter = 0;
    /// <summary>
    /// Free spins granted by a ticket, taken from result summary index 10 or ticket reply index 0.
    /// PullHandle and ResetGame treat it like mFreeTurn.
    /// </summary>
    private int mFreeTurnByTicket = 0;
    public GameObject goFreeTurnByTicket;
    public GameObject goBgrSlot;
    public GameObject goBgrX;
    public GameObject goGrpLine;

    /// <summary>
    /// Set only by SetFreeTurn, true while free turns remain; it makes SetCurrentX show values
    /// scaled by mXScatter.
    /// </summary>
    bool onX = false;
   
   

    //----------------------Data để tô hợp và map line------------------------
   
 

    //Các dòng line
    int[,] mLineDirect = new [,]{ 
    {1, 1, 1, 1, 1}, {2, 2, 2, 2, 2}, {0, 0, 0, 0, 0}, {2, 1, 0, 1, 2}, 
    {0, 1, 2, 1, 0}, {1, 2, 2, 2, 1}, {1, 0, 0, 0, 1}, {2, 2, 1, 0, 0},
    {0, 0, 1, 2, 2}, {1, 2, 1, 0, 1}, {1, 0, 1, 2, 1}, {2, 1, 1, 1, 2}, 
    {0, 1, 1, 1, 0}, {2, 1, 2, 1, 2}, {0, 1, 0, 1, 0}, {1, 1, 2, 1, 1}, 
    {1, 1, 0, 1, 1}, {2, 2, 0, 2, 2}, {0, 0, 2, 0, 0}, {2, 0, 0, 0, 2}   
        };

    /// <summary>
    /// One list of PayWin per result stage, where stage k comes from lstCommonVector[k+1];
    /// ShowPayLine(index) reads entry index.
    /// </summary>
    List<List<PayWin>> mPayWin = new List<List<PayWin>>();

    /// <summary>
    /// The X1, X2, X3 and X5 objects in that order; positions must line up with mLstXValue.
    /// </summary>
    List<GameObject> mLstX = new List<GameObject>();
    /// <summary>
    /// Defaults to 1, 2, 3, 5 and is overwritten from config action 2, indices 9 to 12.
    /// </summary>
    int[] mLstXValue = new[] {1, 2, 3, 5};

    /// <summary>
    /// Number of lines paid per spin, so a spin costs mBlind * 20; a blind of 500 costs 10000.
    /// </summary>
    int MAX_LINE = 20;
    int MAX_X = 4;

    // Use this for initialization
    void Start()
    {
        // The base Start runs first, then the menu positions used by ButtonMenuClick and
        // OnMenuMoveDone are set; open is 63 units below closed.
        base.Start();
        vtMenuOpen = new Vector2(0, -63);
        vtMenuClose = new Vector2(0, 10);
        vtMenuNextTo = new Vector2(0, 10);
    }

    //---------------Các điểm chính hàm quay bắt đầu chạy--------------
    public override void PullHandle()
    {
        //Nếu đang không quay và không headResult
        if (!onSpin && !onResult)
        {
            // Closes the win-line panel left over from the previous spin before the new one
            // starts.
            HidePayLine();

            // Shows the pressed play-button sprite; SlotMachineResult or ResetGame restores
            // "btn_quay" later.
            goBtnPlay.GetComponent<UISprite>().spriteName = "btn_quay2";
            goBtnPlay.GetComponent<UIButton>().normalSprite = "btn_quay2";

			SoundMng.GetInstance ().PlaySound ("Stop_Spin5");
			 
            //Nếu còn lượt quay free
            if (mFreeTurn >0 || mFreeTurnByTicket > 0)
            { 
                // On a free or ticket spin no money is taken, so the current balance is the
                // starting point.
                mLastBalance = RallatorContext.GetInstance().mInfo.balance;
                RallatorContext.GetInstance().session.SlotMachineCandyPlay(mBlind);
                onSpin = true;
                SoundMng.GetInstance().PlaySound("Quay");
               
            }
            else if (mBlind * MAX_LINE > RallatorContext.GetInstance().mInfo.balance)
            {
                // Not enough for blind * 20: auto-play is stopped and its counter cleared, so
                // ResetGame will not pull again.
                ShowToastMessage("Bạn không đủ tiền để quay!");
                mIsAutoPlay = false;
                mNumAutoPlay = 0;
                SetAutoPlayNumber();
                goBtnPlay.GetComponent<UISprite>().spriteName = "btn_quay";
                goBtnPlay.GetComponent<UIButton>().normalSprite = "btn_quay";
            }
            else
            {
                //Trừ tiền
                if (mFreeTurn <= 0 && mFreeTurnByTicket <= 0)
                {
                    // Shows the balance with the bet already taken, before the server confirms;
                    // the server's balance replaces it when the result arrives.
                    goLblMiniBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance - (mBlind * MAX_LINE));
                    goLblMenuBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance - (mBlind * MAX_LINE));
                    mLastBalance = RallatorContext.GetInstance().mInfo.balance - (mBlind * MAX_LINE);
                }
                else
                {
                    mLastBalance = RallatorContext.GetInstance().mInfo.balance;
                }

                // onSpin stays true until SlotMachineResult ends, which blocks repeated pulls
                // while the request is pending.
                RallatorContext.GetInstance().session.SlotMachineCandyPlay(mBlind);
                onSpin = true;
                SoundMng.GetInstance().PlaySound("Quay");
                
            }
        }
    }

    protected override IEnumerator InitLines()
    {
        // Test mode: each of the five reels gets a 32-symbol strip 0,1,…,8,0,1,… instead of server
        // data.
        if (test)
        {
            List<long> demo = new List<long>();
            for (int i =0; i < 32; i ++)
            {
                demo.Add(i % 9);
            }

            for (int i = 0; i < 5; i ++) { 
                CandyReel script = lstGoSlot[i].GetComponent<CandyReel>();
                script.Init(demo);
                script.id = i;
            }
        }
        else
        {
            // Marks every payline active, since all twenty are always bet.
            for (int i = 0; i < mLineActive.Length; i++)
            {
                mLineActive[i] = true;
            }
            yield return new WaitForSeconds(0f);
            // A value of -1 means no slot event was picked; otherwise its data is requested.
            if (StaticData.slotEventId != -1)
            {
                RallatorContext.GetInstance().session.SlotMachineRequestEvent(StaticData.slotEventId);
            }
        }
        yield return new WaitForSeconds(0f);
        // Runs after a one-frame yield in both branches.
        InitMusicAndSound();
    }

    protected override void Init()
    {
        // The multipliers are added in X1, X2, X3, X5 order to match mLstXValue; if GroupX is
        // missing, mLstX stays empty.
        GameObject goGroupX = GameObject.Find("GroupX");
        if(goGroupX != null)
        {
            mLstX.Add(goGroupX.transform.Find("X1").gameObject);
            mLstX.Add(goGroupX.transform.Find("X2").gameObject);
            mLstX.Add(goGroupX.transform.Find("X3").gameObject);
            mLstX.Add(goGroupX.transform.Find("X5").gameObject);
        }

		// The reply arrives later through OnDispatch as event 10011.
		RallatorContext.GetInstance().session.SlotMachineCandyGetConfig();
		AssetLoader.GetInstance().SetImage(goBgrGamme, "CandyBgrAtlas", "bg");

		AssetLoader.GetInstance().SetImage(goBgrSlot, "CandyBgrAtlas", "bgr-slot");
		AssetLoader.GetInstance().SetImage(goBgrX, "CandyCommonAtlas", "bgr_x");
		AssetLoader.GetInstance().SetImage(goBtnBalance, "CandyCommonAtlas", "bgr_money");
		AssetLoader.GetInstance().SetImage(goBtnBalance.transform.Find("Sprite").gameObject, "CandyCommonAtlas", "icon_nap");
		AssetLoader.GetInstance().SetImage(goBtnBalance.transform.Find("SpriteZa").gameObject, "CandyCommonAtlas", "Zcoins_58");
		AssetLoader.GetInstance().SetImage(goBtnVinhdanh, "CandyCommonAtlas", "btn_bxh");
		AssetLoader.GetInstance().SetImage(goBtnHelp, "CandyCommonAtlas", "btn_help");
		AssetLoader.GetInstance().SetImage(goBtnLeague, "CandyCommonAtlas", "btn_giaidau");
		AssetLoader.GetInstance().SetImage(goLeagueNotify, "SlotMachineGambAtlas", "RankNumber");
		AssetLoader.GetInstance().SetImage(goBtnBlind.transform.Find("Blind").gameObject, "CandyCommonAtlas", "TienBet01");
		AssetLoader.GetInstance().SetImage(goBtnSumBlind, "CandyCommonAtlas", "bgr_sum_blind");
		AssetLoader.GetInstance().SetImage(goBtnPlay, "CandyCommonAtlas", "btn_quay");
		AssetLoader.GetInstance().SetImage(goBtnAutoPlay, "CandyCommonAtlas", "btn_auto_quay_on");
		AssetLoader.GetInstance().SetImage(goMoneyWin.transform.parent.gameObject, "CandyCommonAtlas", "bgr_sum_win");
		AssetLoader.GetInstance().SetImage(goJackpot, "CandyCommonAtlas", "bgr-nohu");
		AssetLoader.GetInstance().SetImage(goGrpLeagueTitle, "CandyCommonAtlas", "gdnen");
		AssetLoader.GetInstance().SetImage(goProgressBar, "SlotMachineGambAtlas", "GiaiDau_TimeBG");
		AssetLoader.GetInstance().SetImage(goProgressBar.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
		AssetLoader.GetInstance().SetImage(goMenuProgressLevel.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
		AssetLoader.GetInstance().SetImage(goFreeTurn, "CandyCommonAtlas", "scatternho");
		AssetLoader.GetInstance().SetImage(goFreeTurnByTicket, "SlotMachineCommonAtlas", "VeFree");

		AssetLoader.GetInstance().SetImage(goBtnMenu, "CandyCommonAtlas", "btn_menu");
		AssetLoader.GetInstance().SetImage(goBtnBack, "CandyCommonAtlas", "btn_back");

		AssetLoader.GetInstance().SetImage(goSound, "CandyCommonAtlas", "bt_SoundOn");
		AssetLoader.GetInstance().SetImage(goMusic, "CandyCommonAtlas", "bt_MusicON");

		AssetLoader.GetInstance().SetImage(goBoxMenuContent, "CandyCommonAtlas", "bgr_dropdown_menu");
		AssetLoader.GetInstance().SetImage(goBoxMenuContent.transform.Find("Avatar/SpriteAvatarBorder").gameObject, "CandyCommonAtlas", "lgkhungavatar");
		AssetLoader.GetInstance().SetImage(goBoxMenuContent.transform.Find("Sprite").gameObject, "CandyCommonAtlas", "bgr_dropdown_menu_2");

		AssetLoader.GetInstance().SetImage(goGrpLine.transform.Find("L1_10").gameObject, "CandyCommonAtlas", "l1-10");
		AssetLoader.GetInstance().SetImage(goGrpLine.transform.Find("L10_20").gameObject, "CandyCommonAtlas", "l11-20");

    }

    /// <summary>
    /// Dispatch Interface
    /// Handles all the event from server
    /// </summary>
    /// <param name="kevent"></param> 
    public override void OnDispatch(KEvent kevent)
    {
        base.OnDispatch(kevent);

        // 10011 carries the config ListAction and 10029 the spin result; every other event is left
        // to the base class.
        switch (kevent.eventId)
        {
            case 10011:
                {
                    SlotMachineConfig((ListAction)kevent.dataObject);
                }
                break;
            case 10029:
                {
                    StartCoroutine(SlotMachineResult((LstCommonVectorValue)kevent.dataObject));
                }
                break;
        }
    }

    //Hàm hiển thị kết quả quay
    IEnumerator SlotMachineResult(LstCommonVectorValue lstProto)
    {
        // Yields once, so the parsing below runs on the next frame.
        yield return new WaitForSeconds(0);
        onResult = true;
        // Drops the win lines of the previous spin; stage indices are rebuilt below.
        mPayWin.Clear();

        List<CandyResult> resultcandys =  new List<CandyResult>();
        // resultmatrix[reel][stage] lists the row indices (0 to 2) on that reel that are part of a
        // winning line in that stage.
        List<List<int>>[] resultmatrix = new List<List<int>>[5];

        for (int i = 0; i < 5; i ++)
        {
            List<List<int>> reelresult = new List<List<int>>();
            resultmatrix[i] = reelresult;
            for (int j = 1; j < lstProto.lstCommonVector.Count; j++)
            {
                resultmatrix[i].Add(new List<int>());
            }
        }

		// Summary vector: [0] session id, [1] blind, [2..6] result id per reel, [7] total win, [8]
		// new balance, [9] free turns, [10] ticket free turns.
		List<long> lstIntSumary = lstProto.lstCommonVector[0].lstIntValue;
        

		Debug.Log ("SlotMachineResult = " + RallatorUtil.ListLongToString (lstIntSumary));

        onEndFreeQuay = false;
       
        //Hiển thị session attach eventcode
		goLabelSession.GetComponent<UILabel>().text = "#" + lstIntSumary[0];

        // The server's blind replaces the local one, so free spins use the bet the server applied.
        mBlind = lstIntSumary[1];
        mLstCardIdResult = new int [5];
        for (int i = 0; i < 5; i++)
        {
            mLstCardIdResult[i] = (int)lstIntSumary[2 + i];
        }

        //Lấy kết quả bắt đầu từ 
        for (int i = 1; i < lstProto.lstCommonVector.Count; i++)
        {
            CommonVectorValue proto = lstProto.lstCommonVector[i];
            List<long> lstInt = proto.lstIntValue;
			//Có bao nhiêu block * BLOCK
			Debug.Log ("PL " + i + "  = " + RallatorUtil.ListLongToString (lstInt));
			int BLOCK = 4;

            // Each stage holds 3 header values (scatter, free turns, win) and then 4-value blocks;
            // 11 values give (11 - 3) / 4 = 2 wins.
            int num = (proto.lstIntValue.Count - 3) / BLOCK;

            CandyResult cresult = new CandyResult();
            cresult.scatter = (int)lstInt[0];
           
            cresult.freeturn = (int)lstInt[1];
            cresult.moneywin = lstInt[2];

            resultcandys.Add(cresult);

            if(cresult.freeturn > 0)
            {
                // Any stage that grants free turns marks the start of a free-spin round; ResetGame
                // clears the flag.
                mStartFreeSpin = true;
            }

            //Danh sách line win

            List<PayWin> lstwin = new List<PayWin>();

            for (int j = 0; j < num; j ++)
            {
				// Block layout: payline index into mLineDirect, money, option, and the count of
				// leading reels that match.
				int payline = (int)proto.lstIntValue[3 + j * BLOCK];
				
				long money = proto.lstIntValue[3 + j *BLOCK + 1];
                int option = (int)proto.lstIntValue[3 + j *BLOCK + 2];
                int numoption = (int)proto.lstIntValue[3 + j *BLOCK + 3];
                lstwin.Add(new PayWin(payline, money, option, numoption));

                // Marks the row of the line on each of the first numoption reels, without
                // duplicates. Payline 3 with numoption 3 marks rows 2, 1, 0 on reels 0, 1, 2.
                for(int t = 0; t < numoption; t++)
                {
                    if (!resultmatrix[t][i - 1].Contains(mLineDirect[payline, t]))
                    {
                        resultmatrix[t][i - 1].Add(mLineDirect[payline, t]);
                    }
                }
            }
            mPayWin.Add(lstwin);
                
            Debug.Log("-----------------------mStartFreeSpin=" + mStartFreeSpin);
        }
			
        for (int i = 0; i < 5; i++)
        {
            //Bắt đầu thực hiện gọi hàm quay vào cuộn
            CandyReel script = lstGoSlot[i].GetComponent<CandyReel>();
            // Reel i starts i * 0.05 s after reel 0, and the result id is passed plus one.
            StartCoroutine(script.Score((i * 0.05f), mLstCardIdResult[i] + 1, resultmatrix[i], resultcandys));
        }
			
        //Nếu hết lượt th thì tính số tiền auto play
		if (mFreeTurn <= 0 && !onEndFreeQuay || mStartFreeSpin) 
		{
			if (mIsAutoPlay && mNumAutoPlay > 0) 
			{
				mNumAutoPlay--;
			}

			if (mIsAutoPlay && mNumAutoPlay <= 0) 
			{
				mIsAutoPlay = false;
			}

			SetAutoPlayNumber ();
        }

        // Cuộn 5 cuộn quay 0.05second mỗi hàng thì chạm đích 
        // Để cho player được show kết quả thong báo jackpot và rải tiền thì
        // Nên đợi 5 cuộn quay xong nhả kết quả 
        yield return new WaitForSeconds(1.5f + 1.5f * (lstProto.lstCommonVector.Count - 1));

        // Integer ratio of total win to blind. With a blind of 100, a win of 20000 gives 200 and
        // shows the big-win panel; none is shown during a jackpot.
        if (lstIntSumary[7] / mBlind >= 200 && jackpot == 0)
        {
            ShowSlotMachineBigWin(lstIntSumary[7]);
            yield return new WaitForSeconds(1f);
        }

        if (lstIntSumary[7] > 0)
        {
            AddKoinEffectWin(lstIntSumary[7]);
            goLblChipWon.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(lstIntSumary[7]);
        }

        // The server balance from summary index 8 replaces the preview set in PullHandle.
        RallatorContext.GetInstance().mInfo.balance = lstIntSumary[8];
        goLblMenuBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
        StartCoroutine(RunMoney());

        //Set lấy số lượt quay free
        SetFreeTurn((int)lstIntSumary[9]);

        mFreeTurnByTicket = (int)lstIntSumary[10];

        if (mFreeTurnByTicket > 0)
        {
            goFreeTurnByTicket.SetActive(true);
            goFreeTurnByTicket.transform.Find("Label").gameObject.GetComponent<UILabel>().text = mFreeTurnByTicket + "";
        }
        else
        {
            goFreeTurnByTicket.SetActive(false);
        }

        //Neu co phien no bat thi show
        if (jackpot == 1 && mJackpotData != null)
        {
            yield return new WaitForSeconds(1);
            ShowSlotMachineJackpot(mJackpotData);
        }
        else
        {
            onResult = false;
            goBtnPlay.GetComponent<UISprite>().spriteName = "btn_quay";
            goBtnPlay.GetComponent<UIButton>().normalSprite = "btn_quay";
        }

        if (mStartFreeSpin)
        {
            StartCoroutine(ShowPopupFreeSpin());
        }
        else
        {
            onResult = false;
            goBtnPlay.GetComponent<UISprite>().spriteName = "btn_quay";
            goBtnPlay.GetComponent<UIButton>().normalSprite = "btn_quay";
        }
       

        // Starts before onSpin is cleared, but ResetGame only calls PullHandle after its delay,
        // and by then onSpin is false.
        StartCoroutine(ResetGame(1f));
        onSpin = false;

        if (onEndFreeQuay)
        {
            // Shown when onEndFreeQuay is set by the end of the result handling.
            ShowSlotMachineMessage("Bạn đã dành được " + RallatorUtil.FormatCurrency(totalFreeQuayWin) + " trong lượt quay miễn phí");
        }
    }

    public override void SlotMachineUsedTicket(CommonVectorValue proto)
    {
        // Ticket reply: [0] ticket free spins, [1] blind that the ticket forces.
        List<long> valueProto = proto.lstIntValue;
        SetBlind(valueProto[1]);
        CalculateSumBlind();

        mFreeTurnByTicket = (int)valueProto[0];

        if (mFreeTurnByTicket > 0)
        {
            goFreeTurnByTicket.SetActive(true);
            goFreeTurnByTicket.transform.Find("Label").gameObject.GetComponent<UILabel>().text = mFreeTurnByTicket + "";
        }
        else
        {
            goFreeTurnByTicket.SetActive(false);
        }

        // Rounds the displayed blind with a step of 1000.
        goBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000);
        ShowToastMessage("Bạn đã sử dụng vé thành công.");

        // Shows the free-spin popup on every ticket use, even when the count is zero.
        StartCoroutine(ShowPopupFreeSpin());
    }

    public void ShowWinMoney(long money)
    {
		SoundMng.GetInstance ().PlaySound ("RaTien");
		// Plays the payout sound and floats the amount from the centre of the HUD.
		AddKoinEffectToPos(money);
    }

    // Set lượt quay free
    public void SetFreeTurn(int free)
    {
        // Replaces the count rather than adding to it; AddFreeTurn adds.
        mFreeTurn = free;
        if (mFreeTurn > 0)
        {
            goFreeTurn.SetActive(true);
            goLblFreeTurn.GetComponent<UILabel>().text = mFreeTurn + "";

            //Kích hoạt X
            onX = true;
        }
        else
        {
            goFreeTurn.SetActive(false);

            onX = false;
        }
    }



    protected override IEnumerator ResetGame(float delay)
    {
        // Clear runs as soon as StartCoroutine is called, before the first yield, so mPayWin is
        // empty from then on.
        mPayWin.Clear();
        yield return new WaitForSeconds(delay);
      
        HidePayLine();
        if(mFreeTurn > 0 || mFreeTurnByTicket > 0)
        {
            // A pending jackpot popup blocks the automatic next spin.
            if (jackpot != 1)
            {
                // When a free round has just started, no spin is pulled here; the popup from
                // SlotMachineResult runs instead. The flag is cleared either way.
                if (!(mStartFreeSpin))
                {
                    PullHandle();
                }
                mStartFreeSpin = false;
            }
        }
        else if(mIsAutoPlay && bonus != 1 && jackpot != 1)
        {
            PullHandle();
        }

        //Reset lại pay 0
        SetCurrentX(0);
        yield return new WaitForSeconds(0.5f);
    }


    // Thêm số lượng lượt quay free 
    public void AddFreeTurn(int free)
    {
        // Unlike SetFreeTurn, this leaves onX unchanged.
        mFreeTurn += free;
        if (mFreeTurn > 0)
        {
            goFreeTurn.SetActive(true);
            goLblFreeTurn.GetComponent<UILabel>().text = mFreeTurn + "";
        }
        else
        {
            goFreeTurn.SetActive(false);
        }
    }

	///ADD KOIN To UIPANEL
	public override void AddKoinEffectToPos(long koin)
	{
		// Yellow label for gains, grey for negative amounts. A PanelHUD object must exist in the
		// scene.
		String ltype = "LabelKoinCandyYellow";
		if (koin < 0)
			ltype = "LabelKoinGrey";

		GameObject Panel = GameObject.Find("PanelHUD").gameObject;
		Object prefab = Resources.Load(ltype, typeof(Object));
		GameObject koinadd = NGUITools.AddChild(Panel, (GameObject)prefab);
		LabelKoinScript labelani = koinadd.GetComponent<LabelKoinScript>();

		labelani.SetKoin(koin);
		//Animation set position information

		float startX = 0;
		float endX = 0;
		float startY = -100;
		float endY = 100;

		// Rises from (0, -100) to (0, 100) over 0.3 s.
		labelani.Move(new Vector2(startX, startY), new Vector2(endX, endY), 0.3f);
	}

	///ADD KOIN To UIPANEL
	public void AddKoinEffectWin(long koin)
	{
		// Same as AddKoinEffectToPos but with a different prefab and a lower path, from (30, -300)
		// to (30, -200).
		String ltype = "LabelKoinYellow2";
		if (koin < 0)
			ltype = "LabelKoinGrey";

		GameObject Panel = GameObject.Find("PanelHUD").gameObject;
		Object prefab = Resources.Load(ltype, typeof(Object));
		GameObject koinadd = NGUITools.AddChild(Panel, (GameObject)prefab);
		LabelKoinScript labelani = koinadd.GetComponent<LabelKoinScript>();

		labelani.SetKoin(koin);
		//Animation set position information

		float startX = 30;
		float endX = 30;
		float startY = -300;
		float endY = -200;

		labelani.Move(new Vector2(startX, startY), new Vector2(endX, endY), 0.3f);
	}

    //Hiển thị hightlight para 0 > 5

    public void SetCurrentX(int index)
    {
        // Hides the focus and value label on every multiplier before one is shown.
        foreach (GameObject go in mLstX)
        {
            go.transform.Find("Focus").gameObject.SetActive(false);
            go.transform.Find("Label").gameObject.SetActive(false);
        }

        int find = index;
        // Clamps the index to the last multiplier, so index 7 with four entries becomes 3. An
        // empty list would give -1, so Init must have filled mLstX.
        if(find > mLstX.Count - 1)
        {
            find = mLstX.Count - 1;
        }

        mLstX[find].transform.Find("Focus").gameObject.SetActive(true);

        if (onX)
        {
            for(int i = 0; i < mLstX.Count; i ++)
            {
                // With onX set, a value of 3 and mXScatter 2, the label reads "x6".
                mLstX[i].transform.Find("LabelX").gameObject.GetComponent<UILabel>().text = "x" + mLstXValue[i] * mXScatter;
            }
            mLstX[find].transform.Find("Label").gameObject.SetActive(true);
            mLstX[find].transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + mLstXValue[find] * mXScatter; ;
        }
        else
        {
            for (int i = 0; i < mLstX.Count; i++)
            {
                mLstX[i].transform.Find("LabelX").gameObject.GetComponent<UILabel>().text = "x" + mLstXValue[i];
            }
            mLstX[find].transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + mLstXValue[find];
            mLstX[find].transform.Find("Label").gameObject.SetActive(true);

        }
    }

    //Hàm hiển thị đường line thắng
    public void ShowPayLine(int index)
    {
        // Both checks return without doing anything when the stage index has no wins, so
        // out-of-range indices are ignored.
        if(mPayWin == null)
        {
            return;
        }

        //Nếu chưa đầu vào hoặc rỗng thì bỏ qua
        if (mPayWin.Count <= index || mPayWin[index].Count == 0)
        {
            return;
        }

        GameObject go = GameObject.Find("PanelLineCandyResult");
        if (go != null)
        {
            // Only one win-line panel exists at a time; it is found through the name set below.
            GameObject.Destroy(go);
        }

        //Hiển thị popup

        Object prefab = Resources.Load("Candy/PanelLineCandyResult", typeof(Object));
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
			messageBox.GetComponent<PanelLineResult>().SetPayLine(mPayWin[index]);
            // The name is what HidePayLine and the next ShowPayLine look it up by.
            messageBox.name = "PanelLineCandyResult";
        }

    }

    //Hàm ẩn paylyine
    public override void HidePayLine()
    {
        GameObject go = GameObject.Find("PanelLineCandyResult");
        if (go != null)
        {
            // Closes through the panel's own ClosePopup instead of destroying it here.
            go.GetComponent<PanelLineResult>().ClosePopup();
        }
    }

    // Hàm khởi tạo game
    protected override void SlotMachineConfig(ListAction proto)
    {
        // One strip per reel; entries stay null unless action 1 supplies them.
        mSymbolsMatrix = new List<long>[5];
        int ticket = -1;

        ///Kiểm tra số lượng action trả về
        for (int i = 0; i < proto.aAction.Count; i++)
        {
            // Each action holds a serialized CommonVectorValue; its position says what it
            // contains.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(proto.aAction[i].data))
            {
                BmLibSerializer bmSerialize = new BmLibSerializer();
                CommonVectorValue cbproto = (CommonVectorValue)bmSerialize.Deserialize(stream, null, typeof(CommonVectorValue));

                if (i == 0)
                {
                    int num_vali =5; // số lượng lít value cho mỗi 1 value trả về
                    // Rules come in groups of five values, and a trailing partial group is
                    // ignored. 23 values give 4 rules.
                    int num_val = (cbproto.lstIntValue.Count / num_vali);

					Debug.Log ("SLOT RULER CONFIG  =" + RallatorUtil.ListLongToString (cbproto.lstIntValue));

					for (int j = 0; j < num_val; j ++)
                    {
                        SymbolRuler symbolRuler = new SymbolRuler(j,
                            cbproto.lstIntValue[j * num_vali],
                            cbproto.lstIntValue[j * num_vali + 1],
                            cbproto.lstIntValue[j * num_vali + 2],
                            cbproto.lstIntValue[j * num_vali + 3],
                            cbproto.lstIntValue[j * num_vali + 4]);                      

                        mSymbolsRuler.Add(symbolRuler);
                    }
                }
                else if (i == 1)
                {
                    // Strips are separated by -1, so [3,1,4,-1,2,7,-1] gives [3,1,4] and [2,7].
                    // The inner loop needs a -1 after the last strip, and only the first five
                    // strips are kept.
                    int j = 0;
                    int u = 0;
                    for (; j < cbproto.lstIntValue.Count; j++)
                    {
                        if (cbproto.lstIntValue[j] != -1)
                        {
                            List<long> mat = new List<long>();
                            for (; cbproto.lstIntValue[j] != -1; j++)
                            {
                                mat.Add(cbproto.lstIntValue[j]);
                            }
                            if (u < 5)
                            {
                                mSymbolsMatrix[u] = mat;
                                u++;
                            }

                        }
                    }
                }
                else if (i == 2)
                {
                    ///Nếu lóa H thì tăng sự kiện HU
                    mNumEvents = (int)cbproto.lstIntValue[0];
                    
                    ///Nếu ra H thì + thêm vào 
                    mXScatter = cbproto.lstIntValue[3];

                    ///Ra hủ thì update
                    SetNotify(mNumEvents);


                    SymbolRuler sruler = new SymbolRuler(8,
                        cbproto.lstIntValue[4],
                        cbproto.lstIntValue[5],
                        cbproto.lstIntValue[6],
                        cbproto.lstIntValue[7],
                        cbproto.lstIntValue[8]);


                    mSpecialSymbolsRuler.Add(sruler);

                    for (int j = 0; j < 4; j++)
                    {
                        mLstXValue[j] = (int)cbproto.lstIntValue[9 + j];
                    }

                    // Runs after mLstXValue is updated, so the labels show the server's values.
                    SetCurrentX(0);

                    ticket = (int)cbproto.lstIntValue[cbproto.lstIntValue.Count - 1];
                }
            }
        }
        //--- copy vào cuộn quay
        //Tìm cuộn quay và đưa dữ liệu vào
        if (lstGoSlot.Count == mSymbolsMatrix.Length)
        {
            for (int i = 0; i < mSymbolsMatrix.Length; i++)
            {
                CandyReel script = lstGoSlot[i].GetComponent<CandyReel>();
                script.Init(mSymbolsMatrix[i]);
                script.SetListener(this);
                script.id = i; 
            }
        }

        //Nếu không muốn hiện thì thì ẩn ở đây
        CloseLoadingBox();
        // A ticket from the config is only stored when none is already chosen, and it is given
        // type 0.
        if (ticket > 0 && StaticData.slotTicketId <= 0)
        {
            StaticData.slotTicketId = ticket;
            StaticData.slotTicketType = 0;

        }

        if (StaticData.slotTicketType >= 0)
        {
            CheckUseTicket(StaticData.slotTicketType, -1);
        }
    }


    public override void SetAutoPlayNumber()
    {
        // While auto-play runs, the remaining count is shown and the button switches to its "off"
        // sprite.
        if (mIsAutoPlay && mNumAutoPlay > 0)
        {
            goAutoPlay.GetComponent<UILabel>().text = mNumAutoPlay + "";
            goBtnAutoPlay.GetComponent<UISprite>().spriteName = "btn_auto_quay_off";
            goBtnAutoPlay.GetComponent<UIButton>().normalSprite = "btn_auto_quay_off";
            goAutoPlay.SetActive(true);
            
        }
        else
        {
            goAutoPlay.SetActive(false);
            goBtnAutoPlay.GetComponent<UISprite>().spriteName = "btn_auto_quay_on";
            goBtnAutoPlay.GetComponent<UIButton>().normalSprite = "btn_auto_quay_on";
            
        }
    }

    public override void AutoPlayClick()
    {
        // Does nothing during free turns or while mOnFake is set.
        if (mFreeTurn > 0 || mOnFake)
        {
            return;
        }

        if (!mIsAutoPlay)
        {
            // When auto-play is off, a quick-play panel opens bound to this game; when it is on,
            // the click goes to the base AutoPlay.
            UnityEngine.Object prefab = UnityEngine.Resources.Load("Candy/PanelQuickCandyPlay", typeof(UnityEngine.Object));
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {
				GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
				messageBox.GetComponent<PanelQuickPlay>().SetGamePlay(this);
            }
        }
        else
        {
            AutoPlay();
            
        }
    }

	public virtual void ButtonMenuClick()
	{
		// Both directions tween for 0.15 s. vtMenuNextTo records the target so OnMenuMoveDone can
		// place the box there.
		onShow = !onShow;
		TweenPosition tPosition = goBoxMenu.GetComponent<TweenPosition>() as TweenPosition;

		if (onShow)
		{
			// Content is shown before the opening tween; it is hidden only after the closing
			// tween, in OnMenuMoveDone.
			goBoxMenuContent.SetActive(true);
			tPosition.from = vtMenuClose;
			tPosition.to = vtMenuOpen;
			tPosition.duration = 0.15f;
			vtMenuNextTo = vtMenuOpen;
		}
		else
		{			
			tPosition.from = vtMenuOpen;
			tPosition.to = vtMenuClose;
			tPosition.duration = 0.15f;
			vtMenuNextTo = vtMenuClose;
		}
		tPosition.PlayForward();
	}


	public override void OnMenuMoveDone()
	{		
		TweenPosition tPosition = goBoxMenu.GetComponent<TweenPosition>() as TweenPosition;		
		// Resets the tween and places the box at its target, so the next PlayForward starts from
		// the from/to values set in ButtonMenuClick.
		tPosition.ResetToBeginning();
		goBoxMenu.transform.localPosition = new Vector3(vtMenuNextTo.x, vtMenuNextTo.y, 0);

		if (!onShow)
		{
			goBtnMenu.GetComponent<UISprite>().spriteName = "btn_menu";
			goBtnMenu.GetComponent<UIButton>().normalSprite = "btn_menu";
			goBoxMenuContent.SetActive(false);
		}
		else
		{
			goBtnMenu.GetComponent<UISprite>().spriteName = "btn_menu2";
			goBtnMenu.GetComponent<UIButton>().normalSprite = "btn_menu2";
			goBoxMenuContent.SetActive(true);
		}
	}

	public override void ButtonRulerClick()
	{
		Object prefab = Resources.Load("Candy/PanelSlotMachineCandyRuler", typeof(Object));
		GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
			// The rules panel gets the regular and special rules, the four multipliers and the
			// scatter multiplier.
			messageBox.GetComponent<PanelCandyRuler>().SetInfo(mSymbolsRuler, mSpecialSymbolsRuler, mLstXValue, (int)mXScatter);
        }
	}

	 
	protected override IEnumerator ShowPopupFreeSpin()
	{
		yield return new WaitForSeconds(0);
		
		Object prefab = Resources.Load("Candy/PanelSlotMachineCandyFreeSpin", typeof(Object));
		GameObject goPanelTop = GameObject.Find("UI Root");
		if (goPanelTop != null)
		{
			GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
			messageBox.GetComponent<PanelSlotMachineFreeSpin>().SetGamePlay(this);
			
			// The text uses mFreeTurn as it is when the popup opens.
			messageBox.GetComponent<PanelSlotMachineFreeSpin> ().SetContent ("Bạn đã giành được " + mFreeTurn + " lượt quay miễn phí. Hệ thống sẽ tự động quay trong:");
		}
	}

    public override void ShowSlotMachineBigWin(long moneywin)
    {
        Object prefab = Resources.Load("Candy/PanelSlotMachineCandyBigWin", typeof(Object));
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            messageBox.GetComponent<PanelSlotMachineBigWin>().SetMoney(moneywin);
        }
    }

    //Hiển thị messageresult
    public override void ShowSlotMachineMessage(string msg)
    {
        Object prefab = Resources.Load("Candy/PanelSlotMachineCandyResult", typeof(Object));
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            messageBox.GetComponent<PanelSlotMachineResult>().SetTitle(msg);
        }
    }

	//Hiển thị message nhan hu
	public override void ShowSlotMachineJackpot(CommonVectorValue proto)
	{
		// Jackpot data: [0] jackpot amount shown, [2] new total balance; the second string, if
		// present, is passed as emotion.
		List<long> valueProto = proto.lstIntValue;
		List<string> lstStrValue = proto.lstStringValue;
		//Danh sách string giá trị

		string emotion = string.Empty;
		if (lstStrValue.Count >1) 
		{
			emotion = lstStrValue [1];
		}

		long kGame = valueProto[0];
		long mSum = valueProto[2];


		// The balance is updated before the UI Root check, so it changes even if no panel can be
		// shown.
		mLastBalance = RallatorContext.GetInstance().mInfo.balance;

		//Cộng lại tiền cho người chơi
		RallatorContext.GetInstance().mInfo.balance = mSum;
		StartCoroutine(RunMoney());
		goLblMenuBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);

		GameObject goPanelTop = GameObject.Find("UI Root");
		if (goPanelTop == null)
		{
			return;
		}
	
		Object prefab = Resources.Load("Candy/PanelSlotMachineCandyJackpot", typeof(Object));
		GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
		messageBox.GetComponent<PanelSlotMachineJackpot>().SetListener(this);
		messageBox.GetComponent<PanelSlotMachineJackpot>().SetMoney(kGame, emotion);
	}

	public override void ButtonRankClick()
	{
		Object prefab = Resources.Load("Candy/PanelCandyVinhdanh", typeof(Object));
		GameObject goPanelTop = GameObject.Find("UI Root");
		if (goPanelTop != null)
		{
			GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
			
			messageBox.name = "PanelVinhdanh";
		}
	}

	public override void ButtonLeagueClick()
	{
		Object prefab = Resources.Load("Candy/PanelCandyListLeague", typeof(Object));
		GameObject goPanelTop = GameObject.Find("UI Root");
		if(goPanelTop != null)
		{
			GameObject go = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
			go.GetComponent<PanelListAllLeague>().SetGameSlot(this);
			go.name = "PanelListLeague";
		}
	}
    public override void ButtonCloseClick()
    {
        // Leaves the table, then the room, then loads the game list scene.
        RallatorContext.GetInstance().session.LeaveTable();
        RallatorContext.GetInstance().session.LeaveRoom();
        Application.LoadLevel("SceneGames");
      
    }

}
