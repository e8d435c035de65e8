/*
 * Runs one table of a three-card game with a host ('chuong') on top of Gamb9Scene.
 * SetupLayoutBacay reads table and player state from StaticData, maps server seats to client
 * seats, builds the deck, own-card and effect panels, and rebuilds an in-progress round or its
 * side bets. OnDispatch then drives the round from server events: start of betting, blind changes,
 * dealing, flips, joins, host changes and the result. The local player's cards sit in mCard6h at
 * client position 0, and the other seats' cards sit in mDeck. The side-bet boxes in lstBoxPBet
 * send proposals and confirmations through the session and show their state per seat.
 */
using rallator.proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBacayChuong : Gamb9Scene
{
    /// <summary>
    /// NGUI panel depths: the effect panel (11) draws above the own-card panel (10), which draws
    /// above the deck panel (depth 1).
    /// </summary>
    private const int DEPTH_CARD_6h = 10;

    private const int DEPTH_EFFECT = 11;

    /// <summary>
    /// These values match the literal ids passed to AddActionGroup, SetActiveGroup and the button
    /// switch: group 1 holds action 6 (bet), and group 2 holds action 7 (flip all).
    /// </summary>
    private const int GROUP_NONE = -1;

    private const int GROUP_BLIND = 1;

    private const int GROUP_FLIP_ALL = 2;

    private const int ACTION_FLIP_ALL = 7;

    private const int ACTION_BLIND = 6;

    /// <summary>
    /// Values of mStatus: 0 is the flip phase, where cards are shown and group 2 is active, and 1
    /// is the betting phase, where group 1 is active.
    /// </summary>
    private const int STT_DANG_CHOI = 0;

    private const int STT_DANG_CUOC = 1;

    /// <summary>
    /// When set, setup continues with no player list, and button 1111 sets test blinds instead of
    /// opening the host menu.
    /// </summary>
    private bool mTestGame;

    protected ArrayList mArrBcPlayer;

    protected BacayChuongDeck mDeck;

    private long mMinBlind;

    private long mMaxBlind;

    /// <summary>
    /// Both timer lengths are overwritten from StaticData in SetupLayoutBacay; the 10-second values
    /// apply only before that.
    /// </summary>
    private float TIME_BLIND = 10f;

    private float TIME_FLIP = 10f;

    protected CardDragDropScript mCard6h;

    /// <summary>
    /// Ids of the local player's cards not yet flipped. GetCardToFlip removes them one by one from
    /// the front, and action 7 sends the whole list.
    /// </summary>
    private List<int> mLstCardIdToFlip;

    /// <summary>
    /// Round phase copied from StaticData at setup, compared with 0 and 1; Resume branches on it
    /// too.
    /// </summary>
    private long mStatus = -1L;

    /// <summary>
    /// Client position of the seat whose side-bet button was clicked last, set by ButtonPBetClick
    /// and read by PrivateBetNewValue. It stays -1 until a click.
    /// </summary>
    private long mCPosPBet = -1L;

    /// <summary>
    /// Filled in setup in order, so index i-1 holds the box bound to client position i for i from 1
    /// to 8.
    /// </summary>
    private List<GameObject> lstBoxPBet = new List<GameObject>();

    public override void Start()
    {
        base.Start();
        SetupLayoutBacay();
    }

    /// <summary>
    /// Order matters here: the seat mapping must exist before client positions are assigned,
    /// CreateActionGroup must run before any SetActiveGroup, and mDeck must exist before
    /// CheckShowHostIcon, which marks the host seat on it.
    /// </summary>
    private void SetupLayoutBacay()
    {
        mArrBcPlayer = StaticData.listPlayer;
        mMinBlind = StaticData.minChuong;
        mStatus = StaticData.bacaychuongStatus;
        // A minimum of zero or less falls back to 1000.
        if (mMinBlind <= 0L)
        {
            mMinBlind = 1000L;
        }
        mMaxBlind = StaticData.maxChuong;
        TIME_BLIND = StaticData.chuongBetTime;
        TIME_FLIP = StaticData.chuongFlipTime;
        // With no player list and no test mode, nothing is built. In test mode the mapping and
        // avatars are still set, but the method returns at the next null check.
        if (mArrBcPlayer == null && !mTestGame)
        {
            return;
        }
        int mySrvPos = 0;
        if (mArrBcPlayer != null)
        {
            foreach (BacayPlayer bp in mArrBcPlayer)
            {
                // mySrvPos stays 0 if this user is not in the list, so the mapping is then centred
                // on server position 0.
                if (bp.username == RallatorContext.GetInstance().mInfo.username)
                {
                    mySrvPos = bp.serverPos;
                }
            }
        }
        // The mapping is centred on the local player's server seat, and the rest of the class
        // treats client position 0 as that local seat.
        CalculateGamePostionMapping(mySrvPos);
        mGamePlaying = false;
        HideAllAvatar();
        if (mArrBcPlayer == null)
        {
            return;
        }
        foreach (BacayPlayer bp in mArrBcPlayer)
        {
            // The table counts as playing if any one player is marked playing.
            if (bp.isPlaying)
            {
                mGamePlaying = true;
            }
            int clientPos = (int)this.mapServerPosToClientPos[bp.serverPos];
            bp.clientPos = clientPos;
            ShowInfoOnAvatar(bp);
            if (bp.isHost)
            {
                mHostName = bp.username;
            }
        }
        // The panels below are added as children of "UI Root" at run time. Their panel depths come
        // from the constants above.
        CreateActionGroup();

        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject goDeck = NGUITools.AddChild(uiRoot);
        goDeck.name = "PanelDeck";
        goDeck.AddComponent<UIPanel>();
        mDeck = goDeck.AddComponent<BacayChuongDeck>();
        // The deck and the effect panel both get seat screen positions through
        // GetAvatarScreenPosition.
        mDeck.GetAvatarScreenPos = new GambDeck.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);
        goDeck.GetComponent<UIPanel>().depth = 1;

        GameObject goCard6h = NGUITools.AddChild(uiRoot);
        goCard6h.name = "PanelCard6h";
        UIPanel panelCard6h = goCard6h.AddComponent<UIPanel>();
        panelCard6h.depth = DEPTH_CARD_6h;
        this.mCard6h = goCard6h.AddComponent<CardDragDropScript>();
        this.mCard6h.SetModeBacay();
        mCard6h.GetCardToFlipCallback = new CardDragDropScript.GetCardToFlipDelegate(GetCardToFlip);
        GameObject goEffect = NGUITools.AddChild(uiRoot);
        goEffect.name = "PanelEffect";
        UIPanel panelEffect = goEffect.AddComponent<UIPanel>();
        panelEffect.depth = DEPTH_EFFECT;
        mEffect = goEffect.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPos = new EffectPanel.GetAvatarScreenPositionDelegate(GetAvatarScreenPosition);
        UpdateTableInfo();
        // The blind pots are set up, then all hidden. They are only shown again for an in-progress
        // round through CheckShowBlindPot.
        mDeck.SetupBlindPot();
        mDeck.mRoundTime.ShowObject(false);
        CheckShowHostIcon();
        mDeck.HideAllBindPot();
        ShowBottomMenu(true);
        // Group -1 is the empty action list, so no action button is shown until a phase picks one.
        mActionBtnGroup.SetActiveGroup(-1);

        // Looks up the scene objects BoxPrivateBet1 to BoxPrivateBet8 and binds each to client
        // positions 1 to 8, with this class's click and confirm handlers.
        for (int i = 1; i < 9; i++)
        {
            GameObject goPBet = GameObject.Find("BoxPrivateBet" + i);
            BoxPrivateBet boxPBet = goPBet.GetComponent<BoxPrivateBet>();
            boxPBet.clientPos = i;
            boxPBet.SetPBetCallback(new BoxPrivateBet.ButtonPBetClickDelegate(ButtonPBetClick));
            boxPBet.SetPBetConfirmCallback(new BoxPrivateBet.ButtonPConfirmClickDelegate(ButtonPBetConfirmClick));
            lstBoxPBet.Add(goPBet);
        }
        if (mGamePlaying)
        {
            CheckShowBlindPot();
            foreach (BacayPlayer bp in mArrBcPlayer)
            {
                if (bp.isPlaying)
                {
                    mDeck.PlayerSetBlind(bp.clientPos, bp.blind);
                    // In the flip phase, the local player gets three face-down cards (id -1) in
                    // mCard6h, then the already shown ids are flipped. The same list is kept as
                    // the cards still to flip.
                    if (mStatus == 0L)
                    {
                        if (IsMe(bp.username))
                        {
                            mLstCardIdToFlip = bp.lstShowCardId;
                            mCard6h.InitCard(new List<int>
                            {
                                -1, 
                                -1, 
                                -1
                            });
                            mCard6h.FlipCards(bp.lstShowCardId);
                            mActionBtnGroup.SetActiveGroup(2);
                        }
                        else
                        {
                            mDeck.PlayerInitCards(bp.clientPos);
                            mDeck.PlayerFlipCards(bp.clientPos, bp.lstShowCardId);
                        }
                        mDeck.mRoundTime.SetTimeRunInfo("Lật bài", TIME_FLIP);
                        // Passes (TIME_FLIP - chuongRemainingTime), cut to whole seconds and then
                        // scaled to milliseconds. For example, 10 and 3.5 give 6.5, then 6, then
                        // 6000.
                        mDeck.mRoundTime.RunRemainingTimeCicle((long)(TIME_FLIP - StaticData.chuongRemainingTime) * 1000L);
                    }
                    else if (mStatus == 1L)
                    {
                        if (IsMe(bp.username))
                        {
                            mActionBtnGroup.SetActiveGroup(1);
                        }
                        mDeck.mRoundTime.SetTimeRunInfo("Đặt cược", TIME_BLIND);
                        mDeck.mRoundTime.RunRemainingTimeCicle((long)(TIME_BLIND - StaticData.chuongRemainingTime) * 1000L);
                    }
                }
            }

            // A new joiner only gets a waiting toast. A resumed session instead restores side bets
            // and shows the timer. The flag is cleared so this restore runs once.
            if (!StaticData.isResume) {
                ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
            }
            else {
                // Show chuoc bien
                StaticData.isResume = false;
                foreach (BacayPlayer bp in mArrBcPlayer) {
                    // The sign of privateBetMoney tells the direction. A positive value means this
                    // client proposed to that seat, so a waiting box is shown. A negative value
                    // means that seat proposed, so a confirm box shows the absolute amount; for
                    // example, -3000 shows 3000.
                    if (bp.isPlaying && bp.privateBetMoney != 0) {
                        long pBetStatus = bp.privateBetStatus;
                        switch ((int) pBetStatus) {
                        case 0:
                            if (bp.privateBetMoney > 0) {
                                IBetPrivateToOther(bp.clientPos, bp.privateBetMoney);
                            }
                            else {
                                UserPrivateBet(bp.serverPos, -bp.privateBetMoney);
                            }
                            break;
                        case 1:
                        // Statuses 1 and 2 are both shown as confirmed, with the absolute amount.
                        case 2: // da xac nhan
                            UserConfirmedPrivateBet(bp.serverPos, bp.privateBetMoney > 0 ? bp.privateBetMoney : -bp.privateBetMoney);
                            break;
                        } // end switch
                    }
                    else if (bp.isPlaying && bp.privateBetMoney == 0 && mStatus == 1 && !AmIHost() && bp.clientPos != 0 && !bp.isHost) {
                        // hien chuoc bien xac nhan
                        ShowPBet(bp.clientPos);
                    }
                }

                mDeck.mRoundTime.ShowObject(true);
                if (mStatus == 0L)
                {
                    mDeck.mRoundTime.SetTimeRunInfo("Lật bài", TIME_FLIP);
                    mDeck.mRoundTime.RunRemainingTimeCicle((long)(TIME_FLIP - StaticData.chuongRemainingTime) * 1000L);
                }
                else if (mStatus == 1L)
                {
                    mDeck.mRoundTime.SetTimeRunInfo("Đặt cược", TIME_BLIND);
                    mDeck.mRoundTime.RunRemainingTimeCicle((long)(TIME_BLIND - StaticData.chuongRemainingTime) * 1000L);
                }
            }
        }
    }

    private void HideAllBPet() {
        foreach (GameObject go in lstBoxPBet) {
            go.SetActive(false);
        }
    }

    private void HideNotConfirmBPet() {
        foreach (GameObject go in lstBoxPBet) {
            BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
            if (!box.confirmed) {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears only the shown box's confirmed flag, so a side bet confirmed before (on a resume)
    /// stays through HideNotConfirmBPet.
    /// </summary>
    private void ShowPBet(int cPos) {
        foreach (GameObject go in lstBoxPBet) {
            BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
            if (box.clientPos == cPos) {
                // Only the shown box's confirmed flag is cleared, so a side bet confirmed before it
                // (on a resume) stays through HideNotConfirmBPet.
                box.confirmed = false;
                go.SetActive(true);
                box.ShowBoxBet();
            }
        }
    }

    /// <summary>
    /// Builds the table caption from the short game title of the current game code and the
    /// formatted minimum blind.
    /// </summary>
    private void UpdateTableInfo()
    {
        string strGameName = RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode);
        string strMoney = RallatorUtil.FormatCurrency(mMinBlind);
        string strResult = string.Format("{0}/ Cược: {1}", strGameName, strMoney);
        SetTableInfo(strResult);
    }

    /// <summary>
    /// Registers three button groups that share one callback: -1 with no items, 1 with the bet
    /// action (id 6), and 2 with the flip-all action (id 7).
    /// </summary>
    public void CreateActionGroup()
    {
        ButtonBaseCallback mActionBtnCallback = new ButtonBaseCallback(ButtonActionClick);
        List<ActionItem> outList = new List<ActionItem>();
        this.mActionBtnGroup.AddActionGroup(-1, outList, mActionBtnCallback);
        List<ActionItem> blindList = new List<ActionItem>();
        ActionItem blindAction = new ActionItem(6, "Đặt cược");
        blindList.Add(blindAction);
        this.mActionBtnGroup.AddActionGroup(1, blindList, mActionBtnCallback);
        List<ActionItem> flipAllList = new List<ActionItem>();
        ActionItem flipAllAction = new ActionItem(7, "Lật tất");
        flipAllList.Add(flipAllAction);
        this.mActionBtnGroup.AddActionGroup(2, flipAllList, mActionBtnCallback);
    }

    /// <summary>
    /// Returns -1 when no player has that name.
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer bp in mArrBcPlayer)
        {
            if (username == bp.username)
            {
                return bp.clientPos;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns null when the list is missing or the name is not found. The client-position overload
    /// below does not check for a null list.
    /// </summary>
    protected BasePlayer GetPlayer(string username)
    {
        if (mArrBcPlayer == null)
        {
            return null;
        }
        foreach (BasePlayer bp in mArrBcPlayer)
        {
            if (username == bp.username)
            {
                return bp;
            }
        }
        return null;
    }

    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer bp in mArrBcPlayer)
        {
            if (clientPos == bp.clientPos)
            {
                return bp;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides every pot, then shows one for each non-host seat. During a round only playing seats
    /// get one; between rounds every non-host seat does.
    /// </summary>
    private void CheckShowBlindPot()
    {
        mDeck.HideAllBindPot();
        foreach (BacayPlayer bp in mArrBcPlayer)
        {
            if (!bp.isHost && (bp.isPlaying || !mGamePlaying))
            {
                mDeck.ShowBlindPot(bp.clientPos);
            }
        }
    }

    /// <summary>
    /// Maps the newcomer's server seat to a client seat before adding them, so the avatar, pot and
    /// blind land on the right seat.
    /// </summary>
    private void PlayerJoin(BacayPlayer bp)
    {
        int clientPos = (int)this.mapServerPosToClientPos[bp.serverPos];
        bp.clientPos = clientPos;
        mArrBcPlayer.Add(bp);
        ShowInfoOnAvatar(bp);
        CheckShowBlindPot();
        mDeck.PlayerSetBlind(bp.clientPos, bp.blind);
    }

    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript btnBaseScript = goBtn.GetComponent<ButtonBaseScript>();
        switch (btnBaseScript.buttonId)
        {
            // Flip all: shows every remaining own card and sends the whole list to the server in
            // one call.
            case 7:
                this.mCard6h.FlipCards(this.mLstCardIdToFlip);
                RallatorContext.GetInstance().session.BacayFlipCard(this.mLstCardIdToFlip);
                break;
            // Button 1111 opens the host menu in a real game. In test mode it sets a fixed blind
            // at seats 1 and 0.
            case 1111:
                if (!mTestGame) {
                    ShowHostActionMenu();
                }
                else {
                    mDeck.PlayerSetBlind(1, 123754L);
                    mDeck.PlayerSetBlind(0, 123754L);
                }
                break;
            case 6:
                // The bet limit is half the balance, capped at mMaxBlind. For example, a balance
                // of 50000 gives 25000, and with mMaxBlind at 20000 the slider tops out at 20000.
                long maxBet = RallatorContext.GetInstance().mInfo.GetBalance() / 2L;
                if (maxBet > mMaxBlind)
                {
                    maxBet = mMaxBlind;
                }
                ShowPanelSetBlind("Đặt cược", mMinBlind, maxBet, new PanelKoinSlider.KoinSelectDelegate(NewBlindSet));
                break;
        }
    }

    /// <summary>
    /// Slider callback: sends the chosen blind to the server. The display changes only when the
    /// server's blind event (id 12) arrives.
    /// </summary>
    private void NewBlindSet(long koin)
    {
        RallatorContext.GetInstance().session.SetBlind(koin);
    }

    /*
     * Host action
     */
    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        switch (btnId)
        {
            case 1:
                // Here the cap is the full balance, not half: min(mMaxBlind, balance). For
                // example, a max of 50000 and a balance of 30000 give 30000. The host is refused
                // with a toast.
                long maxBet = mMaxBlind;
                if (RallatorContext.GetInstance().mInfo.GetBalance() < maxBet)
                {
                    maxBet = RallatorContext.GetInstance().mInfo.GetBalance();
                }
                if (!AmIHost())
                {
                    ShowPanelSetBlind(mMinBlind, maxBet, new PanelKoinSlider.KoinSelectDelegate(NewBlindSet));
                }
                else
                {
                    ShowToastMessage("Bạn đang là chủ bàn");
                }
                break;
            case 2:
                ShowKickDialog(this.mArrBcPlayer);
                break;
        }
    }

    /// <summary>
    /// Callback for mCard6h when the player flips a single card. It pops the first unflipped id,
    /// reports that one card to the server and returns it. It returns -1 once the list is empty or
    /// null.
    /// </summary>
    public int GetCardToFlip()
    {
        if (mLstCardIdToFlip == null || mLstCardIdToFlip.Count == 0)
        {
            return -1;
        }
        int cardId = mLstCardIdToFlip[0];
        mLstCardIdToFlip.RemoveAt(0);
        RallatorContext.GetInstance().session.BacayFlipCard(cardId);
        return cardId;
    }

    /// <summary>
    /// Shows the seat's box in its waiting state with the amount this client proposed.
    /// </summary>
    protected void IBetPrivateToOther(long cPos, long money) {
        Debug.Log("IBetPrivateToOther= " + cPos + "  " + money);
        foreach (GameObject go in lstBoxPBet) {
            BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
            if (box.clientPos == cPos) {
                box.ShowBoxWait(money);
            }
        }
    }

    /// <summary>
    /// Slider callback for a side-bet amount. It sends the proposal for the player at mCPosPBet,
    /// then sets that seat's box to waiting and shows a chat bubble there.
    /// </summary>
    public void PrivateBetNewValue(long money) {
        foreach (BasePlayer bp in mArrBcPlayer) {
            if (bp.clientPos == mCPosPBet) {
                RallatorContext.GetInstance().session.ChuongPrivateBet(bp.serverPos, money);
            }
        }
        foreach (GameObject go in lstBoxPBet) {
            BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
            if (box.clientPos == mCPosPBet) {
                box.ShowBoxWait(money);
                // Show chat
                mEffect.AddChatToPos((int) mCPosPBet, "Đợi tôi suy nghĩ nhé!");
            }
        }
    }

    /// <summary>
    /// The limit is min(own balance, other player's balance / 2). VIP play uses chip balances
    /// instead. For example, if the other player has 10000 and this client has 8000, then 10000/2 =
    /// 5000 &lt; 8000, so the maximum is 5000.
    /// </summary>
    private void ButtonPBetClick(long cPos) {
        mCPosPBet = cPos;
        foreach (BasePlayer bp in mArrBcPlayer) {
            if (bp.clientPos == cPos) {
                long cLimit = 0, pLimit = 0;
                if (RallatorUtil.IsPlayingVip()) {
                    cLimit = bp.balanceChip;
                    pLimit = RallatorContext.GetInstance().mInfo.balanceVip;
                }
                else {
                    cLimit = bp.balance;
                    pLimit = RallatorContext.GetInstance().mInfo.balance;
                }
                long maxBet = pLimit > cLimit / 2 ? cLimit / 2 : pLimit;
                ShowPanelSetBlind("Cược biên", mMinBlind, maxBet, new PanelKoinSlider.KoinSelectDelegate(PrivateBetNewValue));
            }
        }
    }

    /// <summary>
    /// A server seat is turned into a client seat by a linear scan. An unknown seat leaves -1 and
    /// nothing is shown. Otherwise that seat's box asks the local player to accept, next to a chat
    /// bubble.
    /// </summary>
    private void UserPrivateBet(long pos, long money) {
        int cPos = -1;
        foreach (BasePlayer bp in mArrBcPlayer) {
            if (bp.serverPos == pos) {
                cPos = bp.clientPos;
            }
        }
        if (cPos != -1) {
            foreach (GameObject go in lstBoxPBet) {
                BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
                if (box.clientPos == cPos) {
                    box.ShowBoxConfirm(money);
                    mEffect.AddChatToPos(cPos, "Cược biên với tôi nhé?");
                }
            }
        }
    }

    /// <summary>
    /// Marks the box confirmed so HideNotConfirmBPet keeps it during the deal. The chat bubble goes
    /// to mCPosPBet, the seat this client last clicked.
    /// </summary>
    private void UserConfirmedPrivateBet(long pos, long money) {
        int cPos = -1;
        foreach (BasePlayer bp in mArrBcPlayer) {
            if (bp.serverPos == pos) {
                cPos = bp.clientPos;
            }
        }
        if (cPos != -1) {
            foreach (GameObject go in lstBoxPBet) {
                BoxPrivateBet box = go.GetComponent<BoxPrivateBet>();
                if (box.clientPos == cPos) {
                    box.confirmed = true;
                    box.ShowBoxConfirmed(money);
                    mEffect.AddChatToPos((int) mCPosPBet, "Đồng ý cược biên!");
                }
            }
        }
    }

    /// <summary>
    /// Sends the confirmation for the player seated at the clicked box's client position.
    /// </summary>
    public void ButtonPBetConfirmClick(long cPos) {
        foreach (BasePlayer bp in mArrBcPlayer) {
            if (bp.clientPos == cPos) {
                RallatorContext.GetInstance().session.ChuongConfirmPrivateBet(bp.serverPos);
            }
        }
    }

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            // chuoc bien
            case 265: {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstRet = value.lstIntValue;
                    UserPrivateBet(lstRet[0], lstRet[1]);
                    break;
                }
            // Side bet confirmed: value list is [server seat, amount].
            case 266: {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstRet = value.lstIntValue;
                    UserConfirmedPrivateBet(lstRet[0], lstRet[1]);
                    break;
                }
            case 33: {
                    // Resume delegate
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    Resume(value);
                    break;
                }
            // Betting starts. Cards are cleared and every listed player is marked playing. A
            // non-host local player is offered side bets with the other non-host seats.
            case 264:
                {
                    this.ShowBottomMenu(true);
                    ShowDefaultChat(false, false);
                    mGamePlaying = true;
                    mMePlaying = true;
                    this.mCard6h.ClearCard();
                    this.mDeck.ClearCard();
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> data = value.lstIntValue;
                    foreach (BasePlayer bp in this.mArrBcPlayer)
                    {
                        bp.isPlaying = true;
                        SetNameOnAvatar(bp.username);
                        // hien chuoc bien xac nhan
                        if (!AmIHost() && bp.clientPos != 0 && !bp.isHost) {
                            ShowPBet(bp.clientPos);
                        }
                    }
                    // Blinds arrive as flat [server seat, blind] pairs, so [0,1000,2,5000] sets
                    // two seats. An odd trailing value is dropped by the integer division.
                    int length = data.Count / 2;
                    for (int i = 0; i < length; i++)
                    {
                        int serverPos = (int)data[i * 2];
                        long blind = data[i * 2 + 1];
                        int clientPos = (int)this.mapServerPosToClientPos[serverPos];
                        this.mDeck.PlayerSetBlind(clientPos, blind);
                    }
                    this.CheckShowBlindPot();
                    // The host does not bet, so the host gets the empty group and the others get
                    // the bet button.
                    if (AmIHost())
                    {
                        this.mActionBtnGroup.SetActiveGroup(-1);
                    }
                    else
                    {
                        this.mActionBtnGroup.SetActiveGroup(1);
                    }
                    this.mDeck.mRoundTime.ShowObject(true);
                    this.mDeck.mRoundTime.SetTimeRunInfo("Đặt cược", TIME_BLIND);
                    this.mDeck.mRoundTime.RunTimeCicle();
                    break;
                }
            // One seat's blind changed: [server seat, blind].
            case 12:
                {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> data = value.lstIntValue;
                    int serverPos = (int)data[0];
                    int clientPos = (int)this.mapServerPosToClientPos[serverPos];
                    long blind = data[1];
                    SoundMng.GetInstance().PlaySoundBlindChange();
                    this.mDeck.PlayerSetBlind(clientPos, blind);
                    break;
                }
            // Dealing: unconfirmed side-bet boxes are hidden. Other playing seats get face-down
            // cards in the deck, and the local player gets three face-down cards in mCard6h. The
            // event's ids become the list to flip.
            case 13:
                {
                    HideNotConfirmBPet();
                    mGamePlaying = true;
                    mMePlaying = true;
                    this.mDeck.ClearCard();
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> data = value.lstIntValue;
                    foreach (BasePlayer bp in mArrBcPlayer)
                    {
                        if (bp.clientPos != 0 && bp.isPlaying)
                        {
                            mDeck.PlayerInitCards(bp.clientPos);
                        }
                        // Ready flags are cleared for every player, playing or not.
                        bp.isReady = false;
                    }
                    this.mLstCardIdToFlip = RallatorUtil.ConvertListLongToInt(data);
                    SoundMng.GetInstance().PlaySoundDeal3();
                    this.mCard6h.InitCard(new List<int>
                {
                    -1, 
                    -1, 
                    -1
                });
                    this.mActionBtnGroup.SetActiveGroup(2);
                    this.mDeck.mRoundTime.ShowObject(true);
                    this.mDeck.mRoundTime.SetTimeRunInfo("Lật bài", TIME_FLIP);
                    this.mDeck.mRoundTime.RunTimeCicle();
                    HideNotConfirmBPet();
                    break;
                }
            // Only the first parsed player of the join response is added.
            case 7:
                {
                    JoinTableResponse mJoinTableResponse = (JoinTableResponse)kEvent.dataObject;
                    ArrayList arrBacayPlayer = TablesScene.ParseListPlayer(mJoinTableResponse);
                    if (arrBacayPlayer.Count > 0)
                    {
                        BacayPlayer bp = (BacayPlayer)arrBacayPlayer[0];
                        PlayerJoin(bp);
                    }
                    break;
                }
            // Host change
            case 8: 
                {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<long> data = value.lstIntValue;
                    // Uses data[1] as the leaving player's server seat and data[2] as the new
                    // host's. Both are looked up before the leaver is removed.
                    int leaveServerPos = (int)data[1];
                    int hostServerPos = (int)data[2];
                    int leaveClientPos = (int)this.mapServerPosToClientPos[leaveServerPos];
                    int hostClientPos = (int)this.mapServerPosToClientPos[hostServerPos];
                    BasePlayer leavePlayer = GetPlayer(leaveClientPos);
                    BasePlayer hostPlayer = GetPlayer(hostClientPos);
                    string usnLeave = leavePlayer.username;
                    string usnBecomeHost = hostPlayer.username;
                    mHostName = usnBecomeHost;
                    CheckShowHostIcon();
                    // If the local player is the one leaving, it resets the kicked flag and
                    // returns to the table list scene instead of updating seats.
                    if (IsMe(usnLeave))
                    {
                        StaticData.isKicked = false;
                        Application.LoadLevel("SceneTables");
                    }
                    else
                    {
                        foreach (BasePlayer bp in this.mArrBcPlayer)
                        {
                            if (bp.username == usnLeave)
                            {
                                this.PlayerLeaveTable(bp.clientPos);
                                this.mArrBcPlayer.Remove(bp);
                                // The break ends the loop right after Remove, since going on with
                                // an ArrayList enumerator after the list changed would throw.
                                break;
                            }
                        }
                        foreach (BasePlayer bp in this.mArrBcPlayer)
                        {
                            bp.isHost = (bp.username == usnBecomeHost);
                            if (bp.isHost)
                            {
                                SetNameOnAvatar(bp.username);
                            }
                        }
                        this.CheckShowBlindPot();
                    }
                    break;
                }
            // Another player flipped: the name comes from the string list, the card ids from the
            // number list. Client position 0 is skipped, since own cards flip through mCard6h.
            case 15:
                {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStr = value.lstStringValue;
                    List<long> list = value.lstIntValue;
                    string username = lstStr[0];
                    int cPos = GetPlayer(username).clientPos;
                    if (cPos != 0)
                    {
                        this.mDeck.PlayerFlipCards(cPos, RallatorUtil.ConvertListLongToInt(list));
                    }
                    SoundMng.GetInstance().PlaySoundFlipCard();
                    break;
                }
            case 14: // Game Result
                {
                    GambResultResponse mGambResultResponse = (GambResultResponse)kEvent.dataObject;
                    List<GambPlayerResult> arrResult = mGambResultResponse.lstResult;

                    // A non-empty hostPlayer hands the host role to that player's seat and redraws
                    // the host marker.
                    if (mGambResultResponse.hostPlayer != string.Empty) {
                        int hostClientPos = GetPlayer(mGambResultResponse.hostPlayer).clientPos;
                        foreach (BasePlayer bp in mArrBcPlayer) {
                            if (bp.clientPos == hostClientPos)
                                bp.isHost = true;
                            else
                                bp.isHost = false;
                        }
                        mHostName = mGambResultResponse.hostPlayer;
                        CheckShowHostIcon();
                    }

                    // Reveals every result hand, the local one in mCard6h and the rest in the
                    // deck.
                    foreach (GambPlayerResult result in arrResult)
                    {
                        string usn = result.username;
                        List<int> arrCard = result.lstCardId;
                        int cpos = GetPlayer(usn).clientPos;
                        if (cpos != 0)
                        {
                            this.mDeck.PlayerFlipCards(cpos, arrCard);
                        }
                        else
                        {
                            this.mCard6h.FlipCards(arrCard);
                        }
                    }
                    // The coroutine waits 2 seconds first, so the timer hiding, playing-flag reset
                    // and side-bet box hiding below take effect before any result effect is shown.
                    this.StartCoroutine(ShowGameResult(arrResult));

                    mDeck.mRoundTime.ShowObject(false);
                    mGamePlaying = false;
                    mMePlaying = false;
                    foreach (BasePlayer bp in this.mArrBcPlayer) {
                        bp.isPlaying = false;
                    }
                    HideAllBPet();
                    break;
                }
        }
    }

    /// <summary>
    /// Restores only the local player's controls. In the flip phase, data[1] to data[3] are the own
    /// card ids, flipped face up and kept as the list to flip. The phase is read from mStatus, not
    /// from data[0].
    /// </summary>
    protected void Resume(CommonVectorValue cvv) {
        List<long> data = cvv.lstIntValue;
        long mRoomStatus = data[0];
        List<long> bacayCardId = new List<long>();
        List<long> lstCommonCardId = new List<long>();
        long bonusMoney = 0;
        if (mStatus == 0L) {
            for (int i = 0; i < 3; i++) {
                bacayCardId.Add(data[i + 1]);
                lstCommonCardId.Add(-1);
            }
            bonusMoney = data[4];
            this.mLstCardIdToFlip = RallatorUtil.ConvertListLongToInt(bacayCardId);
            this.mCard6h.FlipCards(this.mLstCardIdToFlip);
            this.mActionBtnGroup.SetActiveGroup(2);
        }
        else if (mStatus == 1L) {
            this.mActionBtnGroup.SetActiveGroup(1);
        }
    }

    /*
     * Set host, hien thi logo host
     */
    protected override void CheckShowHostIcon()
    {
        // Calls every avatar's CheckShowHostIcon with an empty name, then marks the seat of the
        // player named mHostName as the host on the deck. Nothing is marked if that name is not in
        // the list.
        foreach (GameObject avatarGo in this.mapClientPosToAvatar.Values)
        {
            AvatarScript avatarScript = avatarGo.GetComponent<AvatarScript>();
            avatarScript.CheckShowHostIcon(string.Empty);
        }
        BasePlayer hostPlayer = GetPlayer(mHostName);
        if (hostPlayer != null)
        {
            mDeck.SetChuongPlayer(hostPlayer.clientPos);
        }
    }


    /// <summary>
    /// Hides actions and the bottom menu, waits 2 seconds, then for each result shows the money
    /// change, a points popup and the new balance at the player's seat. Only the local player's
    /// result picks the default chat, by whether money was won.
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        this.mActionBtnGroup.SetActiveGroup(-1);
        ShowBottomMenu(false);
        yield return new WaitForSeconds(2f);
        foreach (GambPlayerResult result in arrResult)
        {
            int point = result.point;
            string usn = result.username;
            long diff = result.money;
            List<int> arrCardId = result.lstCardId;
            int pos = GetClientPositionFromUsername(usn);
            mEffect.AddKoinEffectToPos(pos, diff);
            string strPoint = string.Format("{0}  điểm", point);
            mEffect.AddPopStatusToPos(pos, strPoint);
            UpdatePlayerBalance(pos, result.balance);
            if (IsMe(usn))
            {
                ShowDefaultChat(true, diff > 0);
            }
        }
        // By now mGamePlaying is false, so pots reappear for every non-host seat.
        this.CheckShowBlindPot();
        // A pending leave request is carried out 2 seconds after the results.
        if (this.isRegExit)
        {
            yield return new WaitForSeconds(2f);
            this.ProcessRequestLeaveTable();
        }
        yield break;
    }
}
