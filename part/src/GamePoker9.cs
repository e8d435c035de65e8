/*
 * Runs one poker table scene on top of GambPokerBase. Start places avatar prefabs for 9 or 5
 * seats, then builds the table from StaticData: it finds the local user's server seat, shows or
 * hides the seat avatars, creates the deck and effect panels, and posts a waiting message. Button
 * presses come back through ButtonActionClick, which sends check, call, raise, all-in or fold
 * requests to the session, or toggles two pre-action tick boxes. Server seat numbers become screen
 * positions by rotating them around srv6hPos; the deck and effect panels reach this through a
 * delegate. The local user's chat is drawn at that user's seat on a fresh EffectPokerPanel.
 */
using System;
using System.Collections;
using rallator;
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;
using System.Linq;

public class GamePoker9 : GambPokerBase
{

    #region Constant number

    private const int DEPTH_CARD_6h = 10;
    /// <summary>
    /// Sets the draw depth of PanelEffect. The deck panel is set to depth 1, so in NGUI effects are
    /// drawn above the cards and pots.
    /// </summary>
    private const int DEPTH_EFFECT = 11;
    private const int ACTION_SETTING = 5;
    private const int ACTION_TO = 7;
    private const int ACTION_UP_BO = 8;
    private const int ACTION_THEO = 9;
    #endregion

    #region Others

    /// <summary>
    /// When true, SetupLayoutPoker keeps building the table even if StaticData has no player list.
    /// </summary>
    bool mTestGame = false;
    long mMaxTo;
    long minNextTo;
    List<int> mLstCardIdToFlip;
    protected Hashtable startPosOfAvatar = new Hashtable();
    #endregion


    public GamePoker9()
    {
    }

    #region Common

    public override void Start()
    {
        // Base setup runs first. The seat avatars are then instantiated before SetupLayoutPoker
        // runs its seat show, hide and layout calls.
        base.Start();

        this.mHostName = string.Empty;
        this.initLayouAvatar();
        this.SetupLayoutPoker();

        GameObject goBoxMenu = GameObject.Find("AnchorTopLeft/ButtonMenu");
        GameObject goUI_bottom = GameObject.Find("AnchorTopLeft");
        Debug.Log("START GAME POKER ");
    }
    #endregion

    #region init game poker

    public void initStartPosOfAvatar()
    {
    }

    public override void OnConnectSuccess()
    {
        base.OnConnectSuccess();
    }

    private void initLayouAvatar()
    {
        float height = 720f;
        float width = 720f * UICamera.mainCamera.aspect;

        float av_y = 160;
        float av_w = 120;
        float av_x = ((width - (240f + av_w * 4f)) / 3);
        Debug.Log("------aspect=" + UICamera.mainCamera.aspect);
        // Nine seats are the default. Only a maxPlayer of exactly 5 gives five seats; any other
        // value still builds nine.
        int avSitNums = 9;
        if (StaticData.maxPlayer == 5)
        {
            avSitNums = 5;
        }
        for (int i = 0; i < avSitNums; i++)
        {
            GameObject goParent = GameObject.Find("PanelAvatar");
            UnityEngine.Object obOrigin = Resources.Load("AvatarPoker", typeof(UnityEngine.Object));
            GameObject avatar = null;
            avatar = NGUITools.AddChild(goParent, obOrigin as GameObject);
            // Avatars are named PREFIX_AVATAR followed by the seat index, 0 through 8 on a
            // nine-seat table.
            avatar.name = PREFIX_AVATAR + i;
            //default position

            Vector2 pos = getPosOnScreenBySittingPos(i);
            AvatarPokerScript ps = avatar.GetComponent<AvatarPokerScript>();
            // A click on any avatar is routed to ClickOnAvatar.
            ps.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
            // The starting position uses the loop index as a client sitting position, before
            // layoutAvatar arranges the seats relative to the user.
            ps.MoveTo(pos);

        }


    }


    #endregion

    #region events game

    /// <summary>
    /// Builds the table from StaticData. If there is no player list and mTestGame is off, it
    /// returns before the deck and effect panels exist, so later code that uses mDeck or mEffect must
    /// not assume they were made.
    /// </summary>
    void SetupLayoutPoker()
    {
        mArrPokerPlayer = StaticData.listPlayer;
        mBlind = StaticData.tableBlind;
        // A missing or non-positive blind falls back to 1000. UpdateTableInfo later shows it as
        // the pair mBlind / 2*mBlind.
        if (mBlind <= 0) mBlind = 1000;

        mMaxTo = StaticData.maxTo;
        Debug.Log("---- mArrPokerPlayer " + (mArrPokerPlayer == null ? "null" : "not null"));
        if (mArrPokerPlayer == null && !mTestGame)
        {
            return;
        }

        // -1 means the local user has no seat. The loop sets it to the serverPos of the player
        // whose username matches the logged-in user; if a name appears twice, the last match wins.
        srv6hPos = -1;
        if (mArrPokerPlayer != null)
        {
            foreach (BasePlayer player in mArrPokerPlayer)
            {
                if (player.username == RallatorContext.GetInstance().mInfo.username)
                {
                    srv6hPos = player.serverPos;
                }

            }
        }

        Debug.Log("----srv6hPos =" + srv6hPos);
        // Without a seat, SetAllAvatarOnSit runs and stand-up is hidden. With a seat, the avatars
        // are hidden and stand-up is shown.
        if (srv6hPos == -1)
        {
            SetAllAvatarOnSit();
            goBtnStandUp.SetActive(false);
        }
        else
        {
            HideAllAvatar();
            goBtnStandUp.SetActive(true);
        }

        mGamePlaying = false;
        if (mArrPokerPlayer != null)
        {
            // The foreach casts every entry to PokerPlayer, so the list must hold PokerPlayer
            // objects. mGamePlaying becomes true if any one of them is playing.
            foreach (PokerPlayer pp in mArrPokerPlayer)
            {
                if (pp.isPlaying)
                {
                    mGamePlaying = true;
                }

                this.ShowInfoOnAvatar(pp);

            }
        }
        CreateActionGroup();

        GameObject goMainUIPanel = GameObject.Find("UI Root");
        GameObject goPanelDesk = NGUITools.AddChild(goMainUIPanel);
        goPanelDesk.name = "PanelDeck";

        goPanelDesk.AddComponent<UIPanel>();
        mDeck = goPanelDesk.AddComponent<PokerDeck>();
        // The deck turns server seats into screen points through GetAvatarPokerScreenPosition, so
        // it uses the same seat rotation as the avatars.
        mDeck.GetAvatarPokerScreenPos = new PokerDeck.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);
        // Depth 1 keeps the deck under PanelEffect, which uses DEPTH_EFFECT.
        goPanelDesk.GetComponent<UIPanel>().depth = 1;

        mDeck.MatchInitCommonPot();

        //effect
        GameObject goPanelEffect = NGUITools.AddChild(goMainUIPanel);
        goPanelEffect.name = "PanelEffect";

        UIPanel upE = goPanelEffect.AddComponent<UIPanel>();
        upE.depth = DEPTH_EFFECT;

        mEffect = goPanelEffect.AddComponent<EffectPokerPanel>();
        mEffect.getAvatarPokerScreenPos = new EffectPokerPanel.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);

        mDeck.SetupBlindPot();

        // layoutAvatar receives srv6hPos, which is still -1 when the user is only watching.
        layoutAvatar(srv6hPos);
        UpdateTableInfo();
        Debug.Log("------- Call update table info");

        // If a hand is already running at setup, no action group is shown; -1 selects none.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(-1);
        }

        // A seated user with no hand running gets one of two messages: more than one player
        // listed, or only the user. A seated user during a hand, and a user without a seat, each
        // get their own message.
        if (srv6hPos != -1 && !mGamePlaying)
        {
            if (mArrPokerPlayer.Count > 1)
            {
                AddTopMessage(poker_wait_next_game);
            }
            else if (mArrPokerPlayer.Count == 1)
            {
                AddTopMessage(poker_wait_player_to_play_next_game);
            }
        }
        else if (srv6hPos != -1 && mGamePlaying)
        {
            AddTopMessage(poker_wait_next_game_2);
        }
        else if (srv6hPos == -1)
        {
            AddTopMessage(poker_wait_and_sit);
        }
    }

    /// <summary>
    /// test game 
    /// </summary>
    void TestGame()
    {

        // Builds a deck without the player checks or the effect panel that SetupLayoutPoker makes.
        // It then gives every seat index from 0 to maxPlayer-1 cards and a pot, relative to
        // srv6hPos.
        GameObject goMainUIPanel = GameObject.Find("UI Root");
        GameObject goPanelDesk = NGUITools.AddChild(goMainUIPanel);
        goPanelDesk.name = "PanelDeck";
        goPanelDesk.AddComponent<UIPanel>();
        mDeck = goPanelDesk.AddComponent<PokerDeck>();

        mDeck.GetAvatarPokerScreenPos = new PokerDeck.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);


        goPanelDesk.GetComponent<UIPanel>().depth = 1;

        mDeck.SetupBlindPot();

        mDeck.MatchInitCommonPot();

        for (int i = 0; i < StaticData.maxPlayer; i++)
        {

            mDeck.PlayerInitCards(srv6hPos, i, false);
            mDeck.PlayerInitPot(srv6hPos, i);
        }

        // MatchInitCommonCards returns an IEnumerator, so it only runs when passed to
        // StartCoroutine, spread over frames.
        StartCoroutine(mDeck.MatchInitCommonCards());


        // A fixed five-card list is passed to PokerData.findMaxType, and each value it returns is
        // only written to the log.
        List<int> lt = new List<int> { 50, 51, 49, 2, 1 };

        List<int> tmp = PokerData.findMaxType(lt);
        foreach (int v in tmp)
        {
            Debug.Log("value = " + v);
        }

    }

    private void UpdateTableInfo()
    {
        // The label shows the table name and the blind pair. With mBlind 1000, the values 1000 and
        // 2000 are each formatted by FormatCurrencyAndRoundUp with 1000 as its second argument.
        string mesageTable = string.Format("Bàn:{0} \n Cược: {1}/{2}",
            StaticData.tableName, RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000),
            RallatorUtil.FormatCurrencyAndRoundUp((2 * mBlind), 1000));
        SetTableInfo(mesageTable);


    }

    public void CreateActionGroup()
    {
        // All three groups share this one callback, so every action button ends in
        // ButtonActionClick, which switches on buttonId.
        ButtonBaseCallback cb = new ButtonBaseCallback(ButtonActionClick);

        List<ActionItem> lstGroup0 = new List<ActionItem>();
        lstGroup0.Add(new ActionItem((int)(PokerBetDialogResult.ROTATE), "Xoay"));
        lstGroup0.Add(new ActionItem((int)(PokerBetDialogResult.STARTGAME), "Chia bai"));
        // Group id 7 holds the ROTATE and STARTGAME buttons.
        this.mActionBtnGroup.AddActionGroup(7, lstGroup0, cb);


        List<ActionItem> lstGroup1 = new List<ActionItem>();
        lstGroup1.Add(new ActionItem((int)(PokerBetDialogResult.FOLD), TXT_ACTION_FOLD));
        lstGroup1.Add(new ActionItem((int)(PokerBetDialogResult.CALL), TXT_ACTION_CALL));

        lstGroup1.Add(new ActionItem((int)(PokerBetDialogResult.RAISE), TXT_ACTION_RAISE));

        // Group 0 holds fold, call and raise in that order. ButtonBetCallback relabels item index
        // 2, the raise button.
        this.mActionBtnGroup.AddActionGroup(0, lstGroup1, cb);


        List<ActionItem> lstGroup2 = new List<ActionItem>();
        // Group 1 items pass true as a third argument. ButtonActionClick treats the NEXTGAME and
        // ALLIN ids as check-or-fold and call-any tick boxes.
        lstGroup2.Add(new ActionItem((int)(PokerBetDialogResult.NEXTGAME), TXT_CHECK_OR_FOLD, true));
        lstGroup2.Add(new ActionItem((int)(PokerBetDialogResult.ALLIN), TXT_CALL_ANY, true));
        this.mActionBtnGroup.AddActionGroup(1, lstGroup2, cb);


    }

    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        base.PlayerChangeReadyStatus(username, ready);
        // Assumes the user is listed: if GetPlayer returns null, setting isReady throws.
        BasePlayer pp = GetPlayer(username);
        pp.isReady = ready;
    }


    void CheckShowBlindPot()
    {
        // All blind pots are hidden first. Only players marked isPlaying get one back, and no one
        // does when no hand is running.
        this.mDeck.HideAllBindPot();
        if (!this.mGamePlaying)
        {
            return;
        }
        foreach (BasePlayer player in this.mArrPokerPlayer)
        {

            if (player.isPlaying)
            {
                this.mDeck.ShowBlindPot(player.clientPos);
            }
        }
    }

    void LiengToSelected(long koin)
    {
        RallatorContext.GetInstance().session.LiengTo(koin);
    }

    /// <summary>
    /// on button action click 
    /// </summary>
    /// <param name="goBtn">Go button.</param>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript bts = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + bts.buttonId);
        switch (bts.buttonId)
        {
            case (int)(PokerBetDialogResult.STARTGAME):
            // Id 1111 also runs TestGame.
            case 1111:
                TestGame();
                break;
            case (int)(PokerBetDialogResult.ROTATE):
                // With int bounds, Random.Range excludes the upper bound, so layoutAvatar gets a
                // value from 0 to 7.
                int r = UnityEngine.Random.Range(0, 8);
                layoutAvatar(r);
                break;
            case (int)(PokerBetDialogResult.CALL):
                // actionCallIsCheck decides which request the shared call button sends.
                if (this.actionCallIsCheck)
                {
                    RallatorContext.GetInstance().session.PokerCheck();
                }
                else
                {
                    RallatorContext.GetInstance().session.PokerCall();
                }
                HidePanelRaise();
                break;
            case (int)(PokerBetDialogResult.RAISE):
                // Raise takes two presses. The first press sets actionRaiseOrBetIsOk and either
                // raises all-in at once or opens PanelRaise. The next press calls BetOrRaise and
                // closes the panel.
                if (this.actionRaiseOrBetIsOk)
                {
                    this.BetOrRaise();
                    HidePanelRaise();
                }
                else
                {
                    this.actionRaiseOrBetIsOk = true;
                    PokerPlayer player = GetPlayer(RallatorContext.GetInstance().mInfo.username);
                    if (this.onRaiseIsAllIn)
                    {
                        PokerPlayer pAllin = GetPlayer(RallatorContext.GetInstance().mInfo.username);
                        if (pAllin != null)
                        {
                            // The all-in amount is the stack left after the player's current
                            // blind. For example, pokerMoney 5000 with currentBlind 1000 sends
                            // PokerRaise(4000).
                            long koinAllIn = pAllin.pokerMoney - pAllin.currentBlind;
                            RallatorContext.GetInstance().session.PokerRaise(koinAllIn);
                        }
                    }
                    else
                    {
                        if (this.actionRaiseIsBet)
                        {
                            // A bet opens the panel with bigBlind as its first value and a raise
                            // with minRaise. The player's pokerMoney is passed as the second value
                            // in both cases.
                            ShowPanelRaise((long)this.bigBlind, player.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));
                        }
                        else
                        {
                            ShowPanelRaise((long)this.minRaise, player.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));
                        }

                    }
                }
                break;
            case (int)(PokerBetDialogResult.FOLD):
                RallatorContext.GetInstance().session.PokerFold();
                HidePanelRaise();
                break;
            case (int)(PokerBetDialogResult.ALLIN):
                // The call-any tick flips here. If check-or-fold was ticked, it is cleared and its
                // sprite reset, so at most one of the two stays on.
                actionCallAnyChecked = !actionCallAnyChecked;
                if (actionCallAnyChecked)
                {
                    mActionBtnGroup.ChangeBgrButton(1, bts.buttonId, "btn_checked");
                }
                else
                {
                    mActionBtnGroup.ChangeBgrButton(1, bts.buttonId, "btn_uncheck");
                }

                if (actionCheckOrFoldChecked)
                {
                    actionCheckOrFoldChecked = false;
                    mActionBtnGroup.ChangeBgrButton(1, (int)(PokerBetDialogResult.NEXTGAME), "btn_uncheck");
                }

                break;
            case (int)(PokerBetDialogResult.NEXTGAME):
                // Mirrors the ALLIN case: ticking check-or-fold clears a ticked call-any.
                actionCheckOrFoldChecked = !actionCheckOrFoldChecked;
                if (actionCheckOrFoldChecked)
                {
                    mActionBtnGroup.ChangeBgrButton(1, bts.buttonId, "btn_checked");
                }
                else
                {
                    mActionBtnGroup.ChangeBgrButton(1, bts.buttonId, "btn_uncheck");
                }

                if (actionCallAnyChecked)
                {
                    actionCallAnyChecked = false;
                    mActionBtnGroup.ChangeBgrButton(1, (int)(PokerBetDialogResult.ALLIN), "btn_uncheck");
                }
                break;
        }
    }

    public void ButtonBetCallback()
    {
        // Follows the same two-step flow as the RAISE case in ButtonActionClick. On the first
        // press it also relabels group 0, item 2, to TXT_ACTION_OK.
        if (this.actionRaiseOrBetIsOk)
        {
            this.BetOrRaise();
            HidePanelRaise();
        }
        else
        {
            this.actionRaiseOrBetIsOk = true;
            PokerPlayer player = GetPlayer(RallatorContext.GetInstance().mInfo.username);
            this.mActionBtnGroup.ChangeActionLabel(0, 2, TXT_ACTION_OK);
            if (this.onRaiseIsAllIn)
            {
                // allIn
                PokerPlayer pAllin = GetPlayer(RallatorContext.GetInstance().mInfo.username);
                if (pAllin != null)
                {
                    long koinAllIn = pAllin.pokerMoney - pAllin.currentBlind;
                    RallatorContext.GetInstance().session.PokerRaise(koinAllIn);
                }

            }
            else
            {

                if (this.actionRaiseIsBet)
                {
                    ShowPanelRaise((long)this.bigBlind, player.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));

                }
                else
                {
                    ShowPanelRaise((long)this.minRaise, player.pokerMoney, new PanelRaise.HidePanelCallBack(HidePanelRaise));
                }

            }
        }
    }


    /// <summary>
    /// hien ket qua cuoi van
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        // Being an IEnumerator, this only runs when started as a coroutine. After two seconds it
        // refreshes the blind pots through CheckShowBlindPot.
        yield return new WaitForSeconds(2);
        CheckShowBlindPot();
    }
    #endregion

    #region handle events
    IEnumerator FlipCard(List<int> lstCardId, int point)
    {
        yield return new WaitForSeconds(1);
    }

    private string GetLiengPointTitle(int point)
    {
        string text = string.Empty;
        // Four fixed codes (-1, 1000, 2000, 3000) map to fixed titles. Any other value becomes the
        // number followed by the default-case text; for example, 7 gives "7 điểm".
        switch (point)
        {
            case -1:
                text = "Úp bỏ";
                break;
            case 1000:
                text = "Ảnh";
                break;
            case 2000:
                text = "Liêng";
                break;
            case 3000:
                text = "Sáp";
                break;
            default:
                text = point + " điểm";
                break;
        }
        return text;
    }


    #endregion

    #region helper

    /// <summary>
    /// Gets the position of the avatar poker screen.
    /// </summary>
    /// <returns>The avatar poker screen position.</returns>
    /// <param name="srv6hPos">Srv6h position sitting server.</param>
    /// <param name="srvPos">Position of server sitting client .</param>
    public Vector2 GetAvatarPokerScreenPosition(int srv6hPos, int srvPos)
    {
        int clientPos = 0;
        // Rotates seats so that srv6hPos becomes client position 0, wrapping negative results by
        // the table size. With 9 seats, srv6hPos 6 and srvPos 2 give 2-6 = -4, then -4+9 = 5. The
        // wrap is applied only when maxPlayer is 9 or 5.
        clientPos = srvPos - srv6hPos;
        if (clientPos < 0)
        {
            if (StaticData.maxPlayer == 9)
            {
                clientPos += 9;
            }
            if (StaticData.maxPlayer == 5)
            {
                clientPos += 5;
            }
        }
        return getPosOnScreenBySittingPos(clientPos);
    }

    /// <summary>
    /// nhan chat 
    /// player 6h chat to all player 
    /// </summary>
    /// <param name="msg">Message.</param>
    public override void Player6hChat(string msg)
    {
        base.Player6hChat(msg);

        //tim nguoi choi 6h:
        PokerPlayer p6hPokerPlayer = null;
        // A chat can arrive before SetupLayoutPoker has stored the list, so it is taken from
        // StaticData here. With no list at all, setup made no PanelEffect and there is no seat to
        // draw the chat at.
        if (mArrPokerPlayer == null)
        {
            mArrPokerPlayer = StaticData.listPlayer;
        }
        if (mArrPokerPlayer == null)
        {
            return;
        }
        Debug.Log("-------- mArrPokerPlayer count " + mArrPokerPlayer.Count);
        foreach (PokerPlayer player in mArrPokerPlayer)
        {
            // Only the local user's own entry is kept, so chat is drawn only when the user is
            // listed at the table.
            if (IsMe(player.username))
            {
                p6hPokerPlayer = player;
            }

        }

        GameObject goPanelEffect = GameObject.Find("PanelEffect");

        // Every chat adds another EffectPokerPanel to PanelEffect, and the returned instance
        // replaces mEffect.
        mEffect = goPanelEffect.AddComponent<EffectPokerPanel>();
        mEffect.getAvatarPokerScreenPos = new EffectPokerPanel.GetAvatarPokerScreenPositionDelegate(GetAvatarPokerScreenPosition);

        if (p6hPokerPlayer != null)
        {
            Debug.Log("------- srv6hPos " + srv6hPos + " --------------- pPlayer.serverPos"
                + p6hPokerPlayer.serverPos);

            if (IsMe(p6hPokerPlayer.username))
            {
                // srv6hPos is refreshed from the user's entry, so both arguments passed to
                // AddChatToPos below are the same seat number.
                srv6hPos = p6hPokerPlayer.serverPos;
            }
        }





        if (mEffect != null && p6hPokerPlayer != null)
        {
            mEffect.AddChatToPos(srv6hPos, p6hPokerPlayer.serverPos, msg);
        }

    }

    public void ButtonChatClick()
    {
    }

    #endregion

}
