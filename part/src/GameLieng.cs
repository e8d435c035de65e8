/*
 * Drives one card-game table scene on top of Gamb4Scene, covering seating, button state, dealing,
 * betting turns and results. Start runs SetupLayoutLieng once. It reads the seated players and
 * blind from StaticData, maps server seats to client seats, and builds the deck, own-card and
 * effect panels under "UI Root". After that, the server drives the table through OnDispatch: each
 * event updates the shared fields mArrLiengPlayer, mBlind, minNextTo and mGamePlaying, then
 * redraws avatars, blind pots and the active button group. Button clicks never change game state
 * locally except when starting a new round; they send session requests and wait for the matching
 * event.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using rallator.proto;

public class GameLieng : Gamb4Scene
{
    /// <summary>
    /// Only DEPTH_EFFECT is applied here, as the effect panel's depth. The own-card panel is set to
    /// depth 0, so effects draw above it.
    /// </summary>
    const int DEPTH_CARD_6h = 10;
    const int DEPTH_EFFECT = 11;

    /// <summary>
    /// Ids of the button groups registered in CreateActionGroup and switched with
    /// mActionBtnGroup.SetActiveGroup. Only one group is shown at a time.
    /// </summary>
    const int GROUP_START = 0;
    const int GROUP_READY = 1;
    const int GROUP_NOT_READY = 2;
    const int GROUP_END_GAME = 4;
    const int GROUP_TO = 5;
    const int GROUP_QUICK_TO = 6;

    /// <summary>
    /// Passed to SetActiveGroup to show no buttons, for example while the game is in progress and
    /// it is not this client's turn.
    /// </summary>
    const int GROUP_NONE = -1;
    
    /// <summary>
    /// Button ids, read back from ButtonBaseScript.buttonId in ButtonActionClick to pick the
    /// request to send.
    /// </summary>
    const int ACTION_START = 1;
    const int ACTION_READY = 2;
    const int ACTION_NOT_READY = 3;
    const int ACTION_DONE_GAME = 4;
    const int ACTION_SETTING = 5;
    const int ACTION_TO = 7;
    const int ACTION_UP_BO = 8;
    const int ACTION_THEO = 9;
    // Host menu ids (PanelHostMenu) and the table list's scene.
    const int BTN_HOST_SET_BLIND = 1;
    const int BTN_HOST_KICK = 2;
    const string SCENE_TABLE_LIST = "SceneTables";

    /// <summary>
    /// Set to false again in SetupLayoutLieng. While false, the test branches in SetupLayoutLieng
    /// and ButtonActionClick do not run.
    /// </summary>
    bool mTestGame = false;
    
    /// <summary>
    /// Players at the table, taken from StaticData.listPlayer. Every lookup by username or client
    /// seat scans this list, and kicked players are removed from it.
    /// </summary>
    protected ArrayList mArrLiengPlayer = null;
    protected BacayDeck mDeck = null;
    protected CardDragDropScript mCard6h = null;

    /// <summary>
    /// Current table blind. It defaults to 1000 when StaticData gives zero or less, and is replaced
    /// by SetTableBlind events. It is used for the table info text, the blind given to each dealt
    /// or joining player, and the upper bound of a Tố.
    /// </summary>
    private long mBlind;
    /// <summary>
    /// Multiplier on mBlind for the largest Tố a player may enter: maxKoin = minNextTo + mBlind *
    /// mMaxTo.
    /// </summary>
    private long mMaxTo;

    /// <summary>
    /// Amount the server currently expects in order to follow. Theo sends exactly this value, and
    /// it is the default for the Tố panel. It resets to 0 on GameStart and is refreshed from
    /// lstIntValue by the ResumeGame, SkipTurn and PlayerTo events.
    /// </summary>
    private long minNextTo;
    
    public GameLieng():base()
	{                               
	}
    
    // Use this for initialization
	public override void Start () 
	{
        base.Start();
        // Runs after base.Start, so members used here, such as mActionBtnGroup and
        // mapServerPosToClientPos after the mapping call, are prepared by the base scene first.
        SetupLayoutLieng();
	}

    /// <summary>
    /// Builds the whole scene from StaticData in a fixed order: seat mapping, avatars, button
    /// groups, panels, table info, blind pots, then resume. Later steps use objects made by earlier
    /// ones; for example, CheckShowBlindPot needs mDeck, and the in-progress branch needs the
    /// groups from CreateActionGroup.
    /// </summary>
    private void SetupLayoutLieng()
    {       
        mArrLiengPlayer = StaticData.listPlayer;
        mBlind = StaticData.tableBlind;
        if (mBlind <= 0)
        {
            mBlind = 1000;
        }
        mMaxTo = StaticData.maxTo;
        
        mTestGame = false;
        // With no player list, nothing is seated or created. The deck, card and effect panels stay
        // unbuilt.
        if (mArrLiengPlayer == null && !mTestGame)
        {
            return;
        }

        // Server seat of the local user, used as the anchor for the seat mapping. It stays 6 if
        // the user's name is not in the list.
        int usernameClientPos = 6;
        
        if (mArrLiengPlayer != null)
        {
            foreach (BasePlayer player in mArrLiengPlayer)
            {
                if (player.username == RallatorContext.GetInstance().mInfo.username)
                {
                    usernameClientPos = player.serverPos;
                }
            }
        }
        
        // Fills mapServerPosToClientPos so the local user's server seat becomes the client's own
        // seat. Every later lookup of clientPos depends on this mapping.
        CalculateGamePostionMapping(usernameClientPos);
        
        mGamePlaying = false;
        this.HideAllAvatar();   
        
        if(mArrLiengPlayer!=null)
        {
            foreach (BasePlayer player in mArrLiengPlayer)
            {
                // Any single player flagged as playing marks the table as mid-game for this
                // client, which makes it a spectator until the round ends.
                if (player.isPlaying)
                {
                    mGamePlaying = true;
                }                
                int clientPos = (int)mapServerPosToClientPos[player.serverPos];                
                player.clientPos = clientPos;             
                                
                this.ShowInfoOnAvatar(player);                                
                if (player.isHost)
                {
                    this.mHostName = player.username;
                }
            }
        }        
        this.CheckShowHostIcon();

        this.CreateActionGroup();

        //create deck
        GameObject uiRoot = GameObject.Find("UI Root");

        // Three separate NGUI panels are created at runtime: the shared deck with blind pots, the
        // own three cards (mCard6h), and popup effects. The deck and effect panels get
        // GetAvatarScreenPosition so they can place items next to each avatar.
        GameObject goPanelDeck = NGUITools.AddChild(uiRoot);
        goPanelDeck.name = "PanelDeck";

        UIPanel panelDeck = goPanelDeck.AddComponent<UIPanel>();
        
        mDeck = goPanelDeck.AddComponent<BacayDeck>();
        mDeck.GetAvatarScreenPos = this.GetAvatarScreenPosition;

        ///card 6h
        GameObject goPanelCard6h = NGUITools.AddChild(uiRoot);
        goPanelCard6h.name = "PanelCard6h";

        UIPanel panelCard6h = goPanelCard6h.AddComponent<UIPanel>();
        panelCard6h.depth = 0;                                

        mCard6h = goPanelCard6h.AddComponent<CardDragDropScript>();
        mCard6h.SetModeLieng();

        //create effect panel
        GameObject goPanelEffect = NGUITools.AddChild(uiRoot);
        goPanelEffect.name = "PanelEffect";

        UIPanel panelEffect = goPanelEffect.AddComponent<UIPanel>();
        panelEffect.depth = DEPTH_EFFECT;
        
        mEffect = goPanelEffect.AddComponent<EffectPanel>();
        mEffect.getAvatarScreenPos = this.GetAvatarScreenPosition;

        // SetupBlindPot runs before CheckShowBlindPot below, which hides or shows the pots it
        // creates.
        this.UpdateTableInfo();        
        mDeck.SetupBlindPot();

        // Joining a table mid-game shows no buttons and deals face-down hands only to players
        // flagged as playing. Otherwise, the host gets the start group and everyone else gets the
        // ready button.
        if (mGamePlaying)
        {
            mActionBtnGroup.SetActiveGroup(GROUP_NONE);
           
            foreach (BasePlayer player in this.mArrLiengPlayer)
            {                
                if (player.isPlaying)
                {                
                    mDeck.PlayerInitCards(player.clientPos);
                }
            }
            if (!StaticData.isResume)
            {
                ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
            }
        }
        else
        {
            if (this.AmIHost())
            {
                mActionBtnGroup.SetActiveGroup(GROUP_START);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }
        }

        this.CheckShowBlindPot();                
            
        if (mGamePlaying)
        {
            // Each element is cast to LiengPlayer so its mTo can be shown as that player's current
            // blind.
            foreach (LiengPlayer player in this.mArrLiengPlayer)
            {
                mDeck.PlayerSetBlind(player.clientPos, player.mTo);
            }
        }
        
        // The flag is cleared before asking the server to resume, so a later setup does not resume
        // again. The server's answer arrives as PMConst.ResumeGame in OnDispatch.
        if (StaticData.isResume)
        {
            StaticData.isResume = false;
            RallatorContext.GetInstance().session.ResumeGame();
        }

        if (mTestGame)
        {
            this.TestGame();
        }

        this.ShowBottomMenu(true);
    }    
    /// <summary>
    /// Fills the table with placeholder hands at client seats 0, 9 and 3, and three -1 card ids for
    /// the own cards. Runs only when mTestGame is true.
    /// </summary>
    private void TestGame()
    {
        mCard6h.InitCard(new List<int>(new int[] { -1, -1, -1 }));
        mActionBtnGroup.SetActiveGroup(GROUP_START);
        mDeck.PlayerInitCards(0);
        mDeck.PlayerInitCards(9);
        mDeck.PlayerInitCards(3);
    }
    
    /// <summary>
    /// Shows the short game title and the rounded blind, for example "{title}/ Cược:{formatted
    /// mBlind}". It is called again whenever a SetTableBlind event changes mBlind.
    /// </summary>
    private void UpdateTableInfo()
    {
        string value = string.Format("{0}/ Cược:{1}", RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode),
             RallatorUtil.FormatCurrencyAndRoundUp(mBlind));
        this.SetTableInfo(value);
    }

    /// <summary>
    /// Registers five button groups, each bound to ButtonActionClick. It must run before any
    /// SetActiveGroup call with these ids. GROUP_TO holds the three turn actions shown by
    /// SetOnTurn.
    /// </summary>
    public void CreateActionGroup()
    {
        ButtonBaseCallback callback = new ButtonBaseCallback(this.ButtonActionClick);

        List<ActionItem> lstActionStart = new List<ActionItem>();        
        lstActionStart.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        lstActionStart.Add(new ActionItem(ACTION_SETTING, string.Empty, true, false));
        mActionBtnGroup.AddActionGroup(GROUP_START, lstActionStart, callback);

        List<ActionItem> lstActionReady = new List<ActionItem>();
        lstActionReady.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_READY, lstActionReady, callback);

        List<ActionItem> lstActionNotReady = new List<ActionItem>();
        lstActionNotReady.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, lstActionNotReady, callback);

        List<ActionItem> lstActionDone = new List<ActionItem>();
        lstActionDone.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, lstActionDone, callback);

        List<ActionItem> lstActionTo = new List<ActionItem>();
        lstActionTo.Add(new ActionItem(ACTION_TO, "Tố"));
        lstActionTo.Add(new ActionItem(ACTION_THEO, "Theo"));        
        lstActionTo.Add(new ActionItem(ACTION_UP_BO, "Úp bỏ"));
        mActionBtnGroup.AddActionGroup(GROUP_TO, lstActionTo, callback);
    }
        
    /// <summary>
    /// Linear search by username. It returns -1 when nobody matches, which ShowGameResult treats as
    /// a seat to skip.
    /// </summary>
    protected override int GetClientPositionFromUsername(string username)
    {
        foreach (BasePlayer player in mArrLiengPlayer)
        {
            if (username == player.username)
            {
                return player.clientPos;
            }
        }
        return -1;
    }

    /// <summary>
    /// Records the ready flag on the player. Only the local non-host user switches between the
    /// ready and not-ready groups; the host keeps the start group.
    /// </summary>
    protected override void PlayerChangeReadyStatus(string username, bool ready)
    {
        base.PlayerChangeReadyStatus(username, ready);
        
        BasePlayer player = this.GetPlayer(username);
        player.isReady = ready;

        if (IsMe(username) && !this.AmIHost())
        {            
            if (ready)
            {
                mActionBtnGroup.SetActiveGroup(GROUP_READY);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }
        }
    }

    protected BasePlayer GetPlayer(string username)
    {
        foreach (BasePlayer p in mArrLiengPlayer)
        {
            if (username == p.username)
            {
                return p;
            }
        }
        return null;
    }

    protected override BasePlayer GetPlayer(int clientPos)
    {
        foreach (BasePlayer p in mArrLiengPlayer)
        {
            if (clientPos == p.clientPos)
            {
                return p;
            }
        }
        return null;
    }              

    /// <summary>
    /// All four client seats (6, 0, 3, 9) are hidden first. Pots are shown again only for players
    /// flagged as playing, and only while mGamePlaying is true, so calling this between rounds
    /// hides every pot.
    /// </summary>
    private void CheckShowBlindPot()
    {       
        mDeck.HideBlindPot(6);
        mDeck.HideBlindPot(0);
        mDeck.HideBlindPot(3);
        mDeck.HideBlindPot(9);

        if (!mGamePlaying)
        {            
            return;
        }

        foreach (BasePlayer p in mArrLiengPlayer)
        {
            if (p.isPlaying)
            {
                mDeck.ShowBlindPot(p.clientPos);
            }
        }
    }

    /// <summary>
    /// A newcomer is placed with the same server-to-client seat mapping made in SetupLayoutLieng.
    /// They are added to the list before the pots are refreshed and given the current table blind.
    /// </summary>
    private void PlayerJoin(BasePlayer bp)
    {
        int clientPos = (int)mapServerPosToClientPos[bp.serverPos];

        bp.clientPos = clientPos;
        mArrLiengPlayer.Add(bp);
        this.ShowInfoOnAvatar(bp);

        this.CheckShowBlindPot();
        mDeck.PlayerSetBlind(bp.clientPos, mBlind);
    }
        
    /// <summary>
    /// Maps a clicked button's buttonId to a request. Most cases only send to the session; the
    /// resulting state change arrives later through OnDispatch.
    /// </summary>
    protected virtual void ButtonActionClick(GameObject goBtn)
    {
        ButtonBaseScript button = goBtn.GetComponent<ButtonBaseScript>();
        Debug.Log("------ button action click :" + button.buttonId);        
        switch (button.buttonId)
        {            
            // Both ready buttons send the same toggle; the server reply decides the new state. The
            // delay box stays up until the next dispatched event clears it.
            case ACTION_READY:
            case ACTION_NOT_READY:
                {             
                    ShowDelayLoadingBox();
                    RallatorContext.GetInstance().session.ToggleReady();
                    break;
                }                
            case ACTION_START:
                {
                    if (mTestGame)
                    {
                        mDeck.PlayerFlipCards(9, new List<int>(new int[] { 1, 2, 3 }));
                        mDeck.PlayerFlipCards(3, new List<int>(new int[] { 11 }));
                        mDeck.PlayerFlipCards(0, new List<int>(new int[] { 23, 29 }));
                    }
                    else
                    {
                        ShowDelayLoadingBox();
                        RallatorContext.GetInstance().session.StartGame();
                    }
                    break;
                }     
            case ACTION_SETTING:
                {                                        
                    this.ShowHostActionMenu();                    
                    break;
                }
            case ACTION_THEO:
                {
                    // Following sends exactly minNextTo. Right after GameStart this is 0.
                    RallatorContext.GetInstance().session.LiengTo(minNextTo);
                    break;
                }
            case ACTION_TO:
                {                                        
                    // Example: minNextTo 2000, mBlind 1000, mMaxTo 5 gives a range of 2000 to
                    // 7000. With minNextTo 0, the default starts at 1000.
                    long maxKoin = minNextTo + mBlind*mMaxTo;                    
                    long defaultKoin = minNextTo;
                    if (defaultKoin == 0)
                    {
                        defaultKoin = 1000;
                    }

                    this.ShowPanelSetBlind("Tố", defaultKoin, maxKoin, this.LiengToSelected);
                    break;
                }
            case ACTION_UP_BO:
                {
                    RallatorContext.GetInstance().session.LiengUpBo();
                    break;
                }
            // Resets the table locally for a new round, using the same steps as the end of
            // ShowGameResult. For a non-host player, it then sends a ready toggle straight away.
            case ACTION_DONE_GAME:
                {                    
                    mGamePlaying = false;
                    
                    mDeck.ClearCard();
                    mCard6h.ClearCard();
                    
                    //reset readied
                    foreach (BasePlayer player in this.mArrLiengPlayer)
                    {                        
                        if (!player.isHost)
                        {
                            // Re-applying each non-host player's current ready flag sets the local
                            // user's ready or not-ready button group. The host instead only gets
                            // its avatar name reset.
                            this.PlayerChangeReadyStatus(player.username, player.isReady);                            
                        }
                        else
                        {                            
                            this.SetNameOnAvatar(player.username);
                        }
                    }

                    if (this.AmIHost())
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_START);
                    }
                    else
                    {
                        mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);                                                                       
                    }
                    
                    this.CheckShowBlindPot();

                    if (!this.AmIHost())
                    {
                        ShowDelayLoadingBox();
                        RallatorContext.GetInstance().session.ToggleReady();
                    }

                    break;
                }        
        }
    }

    private void NewBlindSet(long koin)
    {
        RallatorContext.GetInstance().session.SetBlind(koin);
    }

    /// <summary>
    /// Callback from the Tố panel. The chosen amount goes to the server unchanged, and the result
    /// comes back as a PlayerTo event.
    /// </summary>
    private void LiengToSelected(long koin)
    {
        RallatorContext.GetInstance().session.LiengTo(koin);
    }
    
    /// <summary>
    /// Handles the host menu after the base class. Set blind offers fixed choices computed from the
    /// local balance and sends the pick through NewBlindSet. Kick offers the current player list.
    /// </summary>
    protected override void ButtonActionHostClick(int btnId)
    {
        base.ButtonActionHostClick(btnId);
        Debug.Log("------- Button Host Click:" + btnId);
        switch (btnId)
        {
            case BTN_HOST_SET_BLIND:
                {                    
                    //create sets box
                    long username_koin = RallatorContext.GetInstance().mInfo.GetBalance();
                    List<long> setValues = RallatorUtil.GetBlindFixedValue(username_koin);                    
                    ShowPanelSetBlind(setValues, this.NewBlindSet);
                    break;
                }
            case BTN_HOST_KICK:
                {

                    this.ShowKickDialog(mArrLiengPlayer);                    
                    break;
                }                
        }
    }

    /// <summary>
    /// Loading boxes are cleared before handling any event, so a box opened for a request closes
    /// when the next server event arrives, whether or not it is the reply.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        ClearAllLoadingBox();

        base.OnDispatch(kEvent);
        
        switch (kEvent.eventId)
        {
            // Integer list layout: [1] is the follow amount and [2]..[4] are the three own card
            // ids. The first string is the player on turn; an empty string skips SetOnTurn.
            case PMConst.ResumeGame:
                {
                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstIntValue = response.lstIntValue;
                    List<string> lstStringValues = response.lstStringValue;

                    minNextTo = lstIntValue[1];
                    string usernameOnTurn = lstStringValues[0];
                    List<int> lstCardId = new List<int>();
                    for (int i = 0; i < 3; i++)
                    {
                        lstCardId.Add((int)lstIntValue[i + 2]);
                    }
                    
                    this.mGamePlaying = true;
                    if (this.IsMe(usernameOnTurn))
                    {
                        // SetOnTurn below sets the same group for the local user. This line only
                        // matters when SetOnTurn returns early because the player is not in the
                        // list.
                        mActionBtnGroup.SetActiveGroup(GROUP_TO);
                    }

                    if (!usernameOnTurn.Equals(string.Empty))
                    {
                        this.SetOnTurn(usernameOnTurn);
                    }
                    
                    mCard6h.InitCard(lstCardId, false);
                    break;
                }    
            // Strings are [0] the user kicked or leaving, [1] the new host and [2] the player on
            // turn. lstIntValue[0] equal to 1 marks a real kick. Any other value still removes the
            // user from the table, just without the kick toast.
            case PMConst.KickUser:
                {
                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstUsername = response.lstStringValue;
                    List<long> lstValues = response.lstIntValue;
                    string usernameKick = lstUsername[0];
                    string newHost = lstUsername[1];
                    string turnUsername = lstUsername[2];
                    if (IsMe(newHost))
                    {
                        if (!IsMe(this.mHostName))
                        {
                            ShowToastMessage("Bạn đã thành chủ bàn", 2);
                        }
                    }
                    long kickFlag = lstValues[0];
                    bool kicked = (kickFlag == 1);
                    if (IsMe(usernameKick))
                    {
                        if (kicked)
                        {
                            // The kicked local user leaves for the table list scene with
                            // StaticData.isKicked set. The rest of this case, including list
                            // updates, is skipped.
                            StaticData.isKicked = true;
                            Application.LoadLevel(SCENE_TABLE_LIST);
                        }
                    }
                    else
                    {
                        if (kicked)
                        {
                            string value = string.Format("{0} đã bị kick", GetPlayer(usernameKick).screenName);
                            this.ShowToastMessage(value);
                        }                        

                        this.mHostName = newHost;
                        this.CheckShowHostIcon();       
                        
                        //remove kick in data model
                        foreach (BasePlayer bp in mArrLiengPlayer)
                        {
                            if (bp.username == usernameKick)
                            {
                                // Break right after Remove is required. Continuing to enumerate
                                // the ArrayList after removing from it would throw on the next
                                // iteration.
                                this.PlayerLeaveTable(bp.clientPos);
                                mArrLiengPlayer.Remove(bp);
                                break;
                            }
                        }
                        foreach (BasePlayer bp in mArrLiengPlayer)
                        {
                            // isHost is rewritten for every remaining player, so exactly those
                            // whose name equals newHost are marked host.
                            bp.isHost = bp.username == newHost;
                            if (bp.isHost)
                            {
                                this.SetNameOnAvatar(bp.username);
                            }
                        }

                        CheckShowBlindPot();
                        //neu game chua choi thi
                        if(!mGamePlaying)
                        {
                            // A new host between rounds gets the start buttons, unless the
                            // end-of-game group is showing. Mid-game, only the turn marker moves
                            // to the turn player sent by the server.
                            if (this.AmIHost() && mActionBtnGroup.mCurrentGroup!=GROUP_END_GAME)
                            {
                                mActionBtnGroup.SetActiveGroup(GROUP_START);
                            }
                        }
                        else
                        {
                            this.SetOnTurn(turnUsername);
                        }
                    }
                    break;
                }
            case PMConst.JoinTable:
                {
                    // Only the first parsed player is treated as the newcomer.
                    JoinTableResponse response = (JoinTableResponse)kEvent.dataObject;
                    ArrayList players = TablesScene.ParseListPlayer(response);
                    if (players.Count > 0)
                    {
                        BasePlayer player = (BasePlayer)players[0];
                        this.PlayerJoin(player);
                    }                   
                    break;
                }
            // Integer list layout: [1] is the local user's hand point and [2]..[4] are the local
            // user's three card ids. The first string is the player on turn. minNextTo resets to 0
            // for the new round.
            case PMConst.GameStart:
                {
                    mGamePlaying = true;
                    mMePlaying = true;
                    minNextTo = 0;
                    mDeck.ClearCard();

                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstValue = response.lstIntValue;
                    List<string> lstUsername = response.lstStringValue;

                    string usernameOnTurn = lstUsername[0];
                    List<int> lstCardId = new List<int>();
                    for (int i = 2; i < 5; i++)
                    {
                        lstCardId.Add((int)lstValue[i]);
                    }

                    int cardPoint = (int)lstValue[1];
                    
                    //deal cards                
                    foreach (BasePlayer bp in mArrLiengPlayer)
                    {
                        int clientPos = bp.clientPos;
                        mDeck.PlayerInitCards(clientPos);
                        this.SetNameOnAvatar(bp.username);
                        bp.isPlaying = true;
                        bp.isReady = false;
                        mDeck.PlayerSetBlind(clientPos, mBlind);
                    }

                    this.SetOnTurn(usernameOnTurn);
                    SoundMng.GetInstance().PlaySoundDeal3();
                    // The own cards start as three -1 ids. FlipCard replaces them with the real
                    // ids after one second and pops the point title at client seat 6.
                    mCard6h.InitCard(new List<int>(new int[] { -1, -1, -1 }));
                    
                    StartCoroutine(this.FlipCard(lstCardId, cardPoint));                                                                
                    
                    CheckShowBlindPot();
                    break;
                }
            // The first string is the player who folded and the second is the next turn.
            // lstIntValue[0] becomes the new follow amount.
            case PMConst.SkipTurn:
                {
                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstUsername = response.lstStringValue;
                    List<long> lstValue = response.lstIntValue;
                    string usernameDoSkip = lstUsername[0];
                    string nextTurn = lstUsername[1];
                    this.minNextTo = lstValue[0];                    
                    mEffect.AddPopStatusToPos(GetClientPositionFromUsername(usernameDoSkip), "Úp bỏ");
                    this.SetOnTurn(nextTurn);
                    break;
                }
            case PMConst.PlayerTo:
                {
                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<string> lstStringValue = response.lstStringValue;
                    List<long> lstValue = response.lstIntValue;
                    string username = lstStringValue[0];
                    string nextTurn = lstStringValue[1];
                    long koinAmount = lstValue[1];
                    // The amount is compared with minNextTo before minNextTo is overwritten below.
                    // Example: with minNextTo 2000, an amount of 2000 shows "Theo " and 5000 shows
                    // "Tố 5000"; either way, the new minimum then comes from lstIntValue[0].
                    string toStatus = (koinAmount == minNextTo) ? "Theo " : "Tố " + koinAmount;
                    int clienPos = GetClientPositionFromUsername(username);
                    mEffect.AddPopStatusToPos(clienPos, toStatus);
                    mDeck.PlayerAddBlind(clienPos, koinAmount);
                    this.minNextTo = lstValue[0];
                    this.SetOnTurn(nextTurn);
                    break;
                }   
            // Turn timers stop at once. The reveal runs as a coroutine so it can pause between
            // steps.
            case PMConst.GameResult:
                {
                    mMePlaying = false;
                    StopAllAvatarRunTime();
                    GambResultResponse response = (GambResultResponse)kEvent.dataObject;
                    List<GambPlayerResult> lstResult = response.lstResult;
                    StartCoroutine(this.ShowGameResult(lstResult));                                        
                    break;
                }     
            // The new blind applies to later deals, joins and Tố ranges. The table info text is
            // redrawn right away.
            case PMConst.SetTableBlind:
                {
                    CommonVectorValue response = (CommonVectorValue)kEvent.dataObject;
                    List<long> lstValue = response.lstIntValue;
                    long koinChange = lstValue[0];
                    mBlind = koinChange;
                    SoundMng.GetInstance().PlaySoundBlindChange();
                    ShowToastMessage("Bàn thay đổi mức cược mới: " + mBlind);
                    this.UpdateTableInfo();
                    break;
                }              
        }
    }

    /// <summary>
    /// Shows no buttons and waits 2 seconds, then handles each result: money effect, point title,
    /// win mark, balance and revealed cards. After 4 more seconds it either leaves the table, if an
    /// exit was requested, or resets for a new round the same way as the new-round button.
    /// </summary>
    public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult)
    {
        mActionBtnGroup.SetActiveGroup(GROUP_NONE);
        yield return new WaitForSeconds(2);        

        foreach (GambPlayerResult result in arrResult)
        {
            int point = result.point;
            string usn = result.username;
            long blc = result.balance;            
            long diff = result.money;
            List<int> arrCardId = result.lstCardId;

            int clientPos = this.GetClientPositionFromUsername(result.username);

            // Results are shown only for players seated at client seats 0, 3, 6 or 9. That
            // includes dropping -1, which GetClientPositionFromUsername returns for unknown
            // usernames.
            if (clientPos != 0 && clientPos != 3 && clientPos != 9 && clientPos != 6)
            {
                continue;
            }

            mEffect.AddKoinEffectToPos(clientPos, diff);
            // A point of -1 gets no title popup or avatar status; its cards are still flipped.
            if(point!=-1)
            {
                string resultTitle = this.GetLiengPointTitle(point);
                mEffect.AddPopStatusToPos(clientPos, resultTitle);
                this.SetStatusOnAvatar(result.username, resultTitle);
            }

            if (diff > 0)
            {                
                mEffect.AddOnAvatarEffectToPos(clientPos, "stt_thang");
            }
            
            UpdatePlayerBalance(clientPos, blc);
            mDeck.PlayerFlipCards(clientPos, arrCardId);
            if (IsMe(usn))
            {
                this.ShowBottomMenu(false);
                // The second argument is true only when the local user's money change is positive.
                this.ShowDefaultChat(true, (diff > 0));
                if (diff > 0)
                {
                    SoundMng.GetInstance().PlaySoundWin();
                }
            }                
        }

        yield return new WaitForSeconds(4);

        this.ShowBottomMenu(true);
        this.ShowDefaultChat(false, false);        
        this.CheckShowBlindPot();


        // When isRegExit is set, the table is left through ProcessRequestLeaveTable instead of
        // resetting for another round.
        if (this.isRegExit)
        {
            this.ProcessRequestLeaveTable();            
        }
        else
        {
            mGamePlaying = false;
            mDeck.ClearCard();
            mCard6h.ClearCard();

            //reset readied
            foreach (BasePlayer bp in this.mArrLiengPlayer)
            {
                if (!bp.isHost)
                {
                    this.PlayerChangeReadyStatus(bp.username, bp.isReady);                    
                }
                else
                {
                    this.SetNameOnAvatar(bp.username);
                }
            }

            if (this.AmIHost())
            {
                mActionBtnGroup.SetActiveGroup(GROUP_START);
            }
            else
            {
                mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
            }

            this.CheckShowBlindPot();
            if (!this.AmIHost())
            {
                ShowDelayLoadingBox();
                RallatorContext.GetInstance().session.ToggleReady();
            }
        }
    }

    /// <summary>
    /// Waits one second after the deal before revealing the local user's cards. Their point title
    /// pops at client seat 6.
    /// </summary>
    IEnumerator FlipCard(List<int> lstCardId, int point)
    {                
        yield return new WaitForSeconds(1);
        mCard6h.FlipCards(lstCardId);
        mEffect.AddPopStatusToPos(6, GetLiengPointTitle(point));
    }

    /// <summary>
    /// Fixed point codes map to named titles: -1, 1000, 2000 and 3000. Any other value is shown as
    /// a number, for example 7 becomes "7 điểm".
    /// </summary>
    string GetLiengPointTitle(int point)
    {
        string resultTitle = string.Empty;

        switch (point)
        {
            case -1:
                resultTitle = "Úp bỏ";
                break;
            case 1000:
                resultTitle = "Ảnh";
                break;
            case 2000:
                resultTitle = "Liêng";
                break;
            case 3000:
                resultTitle = "Sáp";
                break;
            default:
                resultTitle = point + " điểm";
                break;
        }
        return resultTitle;
    }
    
    /// <summary>
    /// An empty name returns before anything changes, so current timers keep running. An unknown
    /// name stops all timers and returns. Otherwise the named player's timer starts, and the turn
    /// buttons appear only if that player is the local user.
    /// </summary>
    public void SetOnTurn(string turn)
    {
        if (turn == string.Empty)
        {
            return;
        }

        this.StopAllAvatarRunTime();

        BasePlayer player = this.GetPlayer(turn);
        if (player == null)
        {
            return;
        }
        this.StartAvatarRunTime(player.clientPos);
        if (this.IsMe(turn))
        {            
            this.mActionBtnGroup.SetActiveGroup(GROUP_TO);
        }
        else
        {            
            this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);            
        }
    }    
}
