/*
 * Drives one multiplayer card-table scene: it seats players from the shared player list, builds
 * the table, hand and effect panels, and then reacts to server events passed to OnDispatch.
 * Presses in the action bar become session requests (ready, start, drop, skip), and the events
 * that follow redraw the hand, the table cards, turn timers and balances. Card ids are translated
 * both ways: every incoming list is mapped from server ids to render ids, and every outgoing drop
 * is mapped back. The shared flags mEndRound, mTurn6H and mSuggested decide which buttons show and
 * whether tapping a card triggers an automatic selection. Game codes containing "sam" hide
 * opponents' card counters and take their own start and result branches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene controller for one table. It relies on the inherited seat map (mapServerPosToClientPos),
/// action bar (mActionBtnGroup), effect panel (mEffect) and avatar helpers.
/// </summary>
public class GameTienlen : Gamb4Scene
{
    // Depth order

	private const int DEPTH_CARD_6h 	= 10;
	private const int DEPTH_EFFECT 		= 11;
	private const int DEPTH_DECK 		= 14;

	/// <summary>
	/// Button-group ids; CreateActionGroup pairs each one with a button list, and SetActiveGroup
	/// switches between them.
	/// </summary>
	private const int GROUP_START 		= 0;
    private const int GROUP_READY 		= 1;
    private const int GROUP_NOT_READY 	= 2;
    private const int GROUP_END_GAME 	= 4;
    private const int GROUP_DANH_SKIP 	= 5;
    private const int GROUP_DANH 		= 6;
    private const int GROUP_NONE 		= 7;

    /// <summary>
    /// Button ids, read back from ButtonBaseScript.buttonId in ButtonActionClick.
    /// </summary>
    private const int ACTION_NONE 		= 0;
    private const int ACTION_START 		= 1;
    private const int ACTION_READY 		= 2;
    private const int ACTION_NOT_READY 	= 3;
    private const int ACTION_DONE_GAME 	= 4;
    private const int ACTION_DANH 		= 5;
    private const int ACTION_SKIP 		= 6;
    private const int ACTION_SETTING 	= 7;
  
    

    /// <summary>
    /// Seated players. This is the same ArrayList object as StaticData.listPlayer, so joins and
    /// removals made here also change that shared list. Every lookup by name or seat walks it
    /// linearly.
    /// </summary>
    protected ArrayList		mArrTlPlayer;

	protected bool 			mTurn6H 		= false;			// TURN of local player

	/// <summary>
	/// True while there are no cards on the table to beat. A new hand sets it, server end-of-round
	/// flags may set it, and any drop clears it. While it is true, our turn hides the skip button
	/// and card taps suggest nothing.
	/// </summary>
	protected bool 			mEndRound 		= true;

	/// <summary>
	/// Table area for dropped and revealed cards; its mDropCard pile is what OnCardSelect tries to
	/// beat.
	/// </summary>
	protected TienlenDeck	mDeck;
	/// <summary>
	/// Local player's hand. It holds render ids and reports the selection that ButtonActionClick
	/// sends.
	/// </summary>
	protected CardDragDropScript mCard6h;
    
    /// <summary>
    /// Current stake shown by UpdateTableInfo; it starts from StaticData.tableBlind and
    /// TABLE_CHANGE_BLIND replaces it.
    /// </summary>
    protected long  mTableBlind			= 0;
    
	protected bool	mTestGame			= false;
	
	// ================= UNITITY API ==================
	public override void Start()
	{
		// Base set-up runs before the table layout is built on top of it.
		base.Start();
		// If create directly for testing 
		SetupLayoutTienlen();
	}
	
	
	
	/// <summary>
	/// Server seat of the local player, which seeds the seat mapping; it stays 6 when our username
	/// is not in the list.
	/// </summary>
	private int serverPosFor6h;
	
	/// <summary>
	/// Limits the automatic selection in OnCardSelect to once per local turn. SetOnTurn clears it
	/// when the turn becomes ours and sets it otherwise.
	/// </summary>
	private bool mSuggested;
	
	private void SetupLayoutTienlen()
	{
        // mTestGame is cleared just below, so a null list ends setup before any panel is created.
        mArrTlPlayer = StaticData.listPlayer;
        
		mTestGame = false;
		
		if(mArrTlPlayer == null && !mTestGame)
			return;
		
		serverPosFor6h = 6;
		if(mArrTlPlayer != null)
		{
			foreach(TienlenPlayer player in mArrTlPlayer)
			{
				// Match on the logged-in username to find our own seat, and copy our VIP level
				// from the table data.
				if(player.username == RallatorContext.GetInstance ().mInfo.username)
				{
					serverPosFor6h = player.serverPos;
					RallatorContext.GetInstance().mInfo.vipLevel = player.vipLevel;
				}
			}
		}
		
		
		// Calculate Server <=> Client position at this game
		CalculateGamePostionMapping(serverPosFor6h);
		// The mapping is computed just above because the loop below reads mapServerPosToClientPos
		// for every player. mGamePlaying starts false and turns true if any seated player is
		// marked as playing.
		mGamePlaying 	= false;
		
		// Make sure All Avatar are Hided 
		HideAllAvatar();

		string currentGame = RallatorContext.GetInstance ().mInfo.currentGameCode;
		// Any game code containing "sam" switches TienlenChecker to Sam rules and stops card
		// counters from showing.
		bool isSam = currentGame.Contains("sam");
		TienlenChecker.isSam = isSam;
		if(mArrTlPlayer != null)
		{
			foreach(TienlenPlayer player in mArrTlPlayer)
			{
				if(player.isPlaying)
				{
					mGamePlaying = true;
				}
				
				// The mapped seat is stored on the player so later lookups by seat, through
				// GetPlayer(int), can find them.
				int cPos = (int)mapServerPosToClientPos[player.serverPos];
				player.clientPos = cPos;
				ShowInfoOnAvatar(player);
				
				if(player.numCardLeft > 0 && !isSam)
				{
					ShowCardLeft(cPos, player.numCardLeft);
				}
				
				if(player.isHost)
				{
					mHostName = player.username;
				}
                
                
			}
		}
		
		// The host icon and the action groups depend on mHostName, which the loop above fills, so
		// they come after it.
		CheckShowHostIcon();
		CreateActionGroup();	
		
		
		// Creat Game compoenet
		GameObject goRoot = GameObject.Find("UI Root");
		
		// Each panel gets its own UIPanel depth: the table at DEPTH_DECK, effects at DEPTH_EFFECT,
		// the hand at 0. NGUI draws higher depths on top.
		GameObject go = NGUITools.AddChild(goRoot);
		go.name = "PanelDeck";
		UIPanel uiPanel = go.AddComponent<UIPanel>();
		
		uiPanel.depth = DEPTH_DECK;
		
		mDeck = go.AddComponent<TienlenDeck>();
		// The table and the effect panel get avatar screen positions through this scene's
		// delegate, so they can place items at seats without knowing the mapping.
		mDeck.GetAvatarScreenPos = GetAvatarScreenPosition;
		
		GameObject goPanelCard6h = NGUITools.AddChild(goRoot);
		goPanelCard6h.name = "PanelCard6h";
		
		UIPanel uiPanelCard6h = goPanelCard6h.AddComponent<UIPanel>();
		uiPanelCard6h.depth = 0;
	
		mCard6h = goPanelCard6h.AddComponent<CardDragDropScript>();
        
        // The hand is switched to Tienlen mode and given this scene as its owner.
        mCard6h.SetModeTienlen();
		
        mCard6h.SetGame(this);

		
		// Create Effect Panel
		GameObject goPanelEffect = NGUITools.AddChild(goRoot);
		goPanelEffect.name = "PanelEffect";
		
		UIPanel uiPanelEffect = goPanelEffect.AddComponent<UIPanel>();
		uiPanelEffect.depth = DEPTH_EFFECT;
		
		mEffect = goPanelEffect.AddComponent<EffectPanel>();
		mEffect.getAvatarScreenPos = GetAvatarScreenPosition;
		
		mTableBlind = StaticData.tableBlind;	
		UpdateTableInfo();

		// Set correct Action Group
		if(mGamePlaying)
		{
			// Hide action and show setting
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			
			// A table already in play shows no actions. The waiting toast is skipped when we are
			// resuming.
			if(!StaticData.isResume)
			   ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
		}
		else
		{
			// Between hands, the host gets Start plus settings and everyone else gets Ready.
			mGameState = 1;
			if(AmIHost())
			{
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}

		// Has come from resume game
		if(StaticData.isResume)
		{
			// The flag is cleared before asking the session to resume, so a later load of this
			// scene starts normally. The value 2 is the same one EVENT_NEW_TURN assigns.
			StaticData.isResume = false;
			RallatorContext.GetInstance().session.ResumeGame();
			
			// Set game state equal start to skip win/lose game result 
			mGameState = 2;
		}
		
		ShowBottomMenu(true);
		
		if(mTestGame)
		{
			TestGame();
		}
		
	}
	
	private void TestGame()
	{
		
		mCard6h.InitCard(new List<int>(new int[]{1,2,3,4,5,6,7,45,47,49}));
		
		mActionBtnGroup.SetActiveGroup(0);
	}
	
	
	private void UpdateTableInfo ()
	{
        
        // Builds "<short game title> / Cược:<stake>", passing 1000 as the second argument of
        // FormatCurrencyAndRoundUp.
        string tableInfo  = string.Format("{0} / Cược:{1}",RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance ().mInfo.currentGameCode), RallatorUtil.FormatCurrencyAndRoundUp( mTableBlind,1000));
        
        SetTableInfo(tableInfo);
    
    }
    
    
    
	
    /// <summary>
    /// Registers every button group once; it is virtual so derived tables can register another set.
    /// It ends on the play/skip group, but SetupLayoutTienlen replaces that choice right after in
    /// both of its branches.
    /// </summary>
    public virtual void CreateActionGroup()
	{
		// Action when clik on buttons
		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		
        
		// Create Start game action button
        List<ActionItem> lstStart = new List<ActionItem>();
        
        lstStart.Add(new ActionItem(ACTION_START, "Bắt đầu"));
        // The settings item has no text label; its id leads to ShowHostActionMenu.
        lstStart.Add(new ActionItem(ACTION_SETTING, string.Empty, true, false));

        mActionBtnGroup.AddActionGroup(GROUP_START, lstStart, callback);

        
        List<ActionItem> lstNotReady = new List<ActionItem>();
        // GROUP_READY holds the un-ready button and GROUP_NOT_READY holds the ready button. The
        // group names the current state, and the button names the action that toggles it.
        lstNotReady.Add(new ActionItem(ACTION_NOT_READY,"Bỏ sẵn sàng"));
        
        mActionBtnGroup.AddActionGroup(GROUP_READY, lstNotReady, callback);

        
        List<ActionItem> lstReady = new List<ActionItem>();
        lstReady.Add(new ActionItem(ACTION_READY,"Sẵn sàng"));
         
        mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, lstReady, callback);

        
        List<ActionItem> lstPlayAgain = new List<ActionItem>();
        lstPlayAgain.Add(new ActionItem(ACTION_DONE_GAME,"Chơi tiếp"));
        mActionBtnGroup.AddActionGroup(GROUP_END_GAME, lstPlayAgain, callback);


		// Play-or-pass group, used on our turn while there are cards to beat. GROUP_DANH below has
		// only the play button, for a fresh round.
		List<ActionItem> lstActionTienlen = new List<ActionItem>();
		lstActionTienlen.Add(new ActionItem(ACTION_SKIP,"Bỏ lượt"));
		lstActionTienlen.Add(new ActionItem(ACTION_DANH,"Đánh bài"));

		mActionBtnGroup.AddActionGroup(GROUP_DANH_SKIP, lstActionTienlen, callback);
		
		List<ActionItem> lstActionTienlenNoit = new List<ActionItem>();
		lstActionTienlenNoit.Add(new ActionItem(ACTION_DANH,"Đánh bài"));
		
		mActionBtnGroup.AddActionGroup(GROUP_DANH, lstActionTienlenNoit, callback);
		
		mActionBtnGroup.SetActiveGroup(GROUP_DANH_SKIP);
	}
	
	
	
	/// <summary>
	/// Returns -1 when the name is not seated, for example after SET_NEW_MASTER has removed the
	/// player.
	/// </summary>
	protected override int GetClientPositionFromUsername(string username)
	{
		foreach(BasePlayer player in mArrTlPlayer)
		{
			if(username ==  player.username)
				return player.clientPos;
		}
		return -1;
	}
	/// <summary>
	/// Base handling runs first, then the stored flag is updated. Only the local non-host player's
	/// action bar follows the flag, switching between the two ready groups.
	/// </summary>
	protected override  void PlayerChangeReadyStatus (string username, bool ready)
	{
		base.PlayerChangeReadyStatus(username,ready);
		
		BasePlayer player = GetPlayer(username);
		player.isReady = ready;
		
		// If i'm not host then set group actions
		if(IsMe(username) && !AmIHost())
		{
			if(ready)
			{
				mActionBtnGroup.SetActiveGroup(GROUP_READY);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}
	}
	
		
	/// <summary>
	/// Overload by username; returns null when no player matches, so callers that use the result
	/// directly expect the name to be seated.
	/// </summary>
	protected BasePlayer				GetPlayer(string username)
	{
		foreach(BasePlayer player in mArrTlPlayer)
		{
			if(username == player.username)
				return player;
		}
		return null;
	}
	
	/// <summary>
	/// Overload by client seat; returns null when no player sits there.
	/// </summary>
	protected override BasePlayer		GetPlayer(int clientPos)
	{
		foreach(BasePlayer player in mArrTlPlayer)
		{
			if(clientPos == player.clientPos)
				return player;
		}
		return null;
	}
	
	/// <summary>
	/// A joining player gets their client seat from the mapping fixed during layout, then is added
	/// and drawn.
	/// </summary>
	private void			PlayerJoin(TienlenPlayer bp)
	{
		// Map server pos to client pos
		int serverPos = bp.serverPos;
		int clientPos = (int) mapServerPosToClientPos[serverPos];
		bp.clientPos = clientPos;
		mArrTlPlayer.Add(bp);
		ShowInfoOnAvatar(bp);
	}
	
	
	/// <summary>
	/// Moves the turn highlight: stops every avatar timer, starts the one at the new player's seat,
	/// then picks our buttons. An empty name returns before the timers stop. An unknown name stops
	/// them and leaves none running.
	/// </summary>
	public void SetOnTurn(string turn)
	{
		if(turn == string.Empty)
			return;
        
        StopAllAvatarRunTime();
		BasePlayer player = GetPlayer(turn);
		
		if(player == null)
			return;
		
		StartAvatarRunTime(player.clientPos);
		// On our turn suggestions are allowed again, and the skip button appears only when there
		// are cards on the table to beat.
		if(IsMe(turn))
		{
			// Allow selecting 6h card
			mTurn6H 	= true;
			mSuggested 	= false;
			
			if(mEndRound)
			{
				// Disable bo luot
				mActionBtnGroup.SetActiveGroup(GROUP_DANH);
			}
			else
			{
				// Enable bo luot
				mActionBtnGroup.SetActiveGroup(GROUP_DANH_SKIP);
			}	
		}
		else
		{
			// On someone else's turn, mSuggested is set true as well, which also blocks
			// OnCardSelect.
			mTurn6H 	= false;
			mSuggested 	= true;
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		}
	}
	
	/// <summary>
	/// Routes action-bar clicks by buttonId. Each server request shows a delay box, and OnDispatch
	/// clears it on the next event of any kind.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn)
	{
		ButtonBaseScript scriptBtnAction = goBtn.GetComponent<ButtonBaseScript>();
        
        Debug.Log("------ button action click :" + scriptBtnAction.buttonId) ;
		
        switch(scriptBtnAction.buttonId)
        {
            // Both buttons send the same toggle request; which one was shown does not change what
            // is sent.
            case (ACTION_READY):
            case (ACTION_NOT_READY): 

                ShowDelayLoadingBox();
                RallatorContext.GetInstance().session.ToggleReady();

                break;  
            
            
            case (ACTION_START):

                
                ShowDelayLoadingBox();
                RallatorContext.GetInstance().session.StartGame();
                   
                break;

                
            // Selected cards are render ids and are mapped to server ids before TLDropCard. An
            // empty selection only shows a toast and sends nothing.
            case (ACTION_DANH):
                
                // Get All card selected 
                List<int> lstCardSelected = mCard6h.GetSelectedCard();
                
                if(lstCardSelected.Count > 0)
                {

                    // convert to Tienlen card 
                    List<int> lstCardTienlen = ConvertCardRenderToTienLen(lstCardSelected);
                    ShowDelayLoadingBox(); 
                    RallatorContext.GetInstance().session.TLDropCard(lstCardTienlen);
                }
                else
                {
                    ShowToastMessage("Hãy chọn quân bài để đánh");
                }
                
                break;
                
            case (ACTION_SKIP):
                
                ShowDelayLoadingBox();
                RallatorContext.GetInstance().session.TLSkipTurn();

                break;    
                
                
            // Same reset as the end of ShowGameResult: clear the table and hand, replay each
            // non-host's stored ready flag through PlayerChangeReadyStatus, redraw the host's
            // name, reset the buttons, and have non-hosts send a ready toggle.
            case (ACTION_DONE_GAME):
                
                mGamePlaying = false;             

                // Clear deck & 6h card
                mDeck.ClearCardOnTable();    
                mCard6h.ClearCard();   
                
                
                
                foreach(BasePlayer player in mArrTlPlayer)
                {
                    if(!player.isHost)
                    {
                        PlayerChangeReadyStatus(player.username, player.isReady);
                    }
                    else
                    {
                        SetNameOnAvatar(player.username);
                    }
                }
                if (AmIHost())
                    mActionBtnGroup.SetActiveGroup(GROUP_START);
                else
                    mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			
                if(!AmIHost())
				{
					ShowDelayLoadingBox();
					RallatorContext.GetInstance().session.ToggleReady();
				}
                
                break;
            case (ACTION_SETTING):
                ShowHostActionMenu();
                break;
		}
        
        
	}
	
	
	/// <summary>
	/// Host menu: id 1 opens the stake picker with values derived from our balance and sends the
	/// choice through KoinBlindSet; id 2 opens the kick dialog over the seated players.
	/// </summary>
	protected override void ButtonActionHostClick(int btnId)
	{
		base.ButtonActionHostClick(btnId);
		
		Debug.Log("------- Button Host Click:"+btnId);
		switch(btnId)
		{
		case 1:
				List<long> lstBlind = RallatorUtil.GetBlindFixedValue(RallatorContext.GetInstance().mInfo.GetBalance());
				ShowPanelSetBlind(lstBlind, KoinBlindSet);
			break;
		case 2:
			ShowKickDialog(mArrTlPlayer);
			break;
		}
	}
	
	/// <summary>
	/// Only sends the request; mTableBlind changes when TABLE_CHANGE_BLIND arrives.
	/// </summary>
	private void KoinBlindSet (long koin)
	{
		RallatorContext.GetInstance().session.SetBlind(koin);
		
	}
	
	
	// ============ Listener API ==================

	public override void OnDispatch (KEvent kEvent)
	{
		// Every event clears pending loading boxes, so the spinner from a button request ends on
		// whatever event comes next.
		base.OnDispatch(kEvent);
		
		ClearAllLoadingBox();
		
		switch(kEvent.eventId)
		{
			case EventId.GET_CARDS :
				
				// lstIntValue is laid out as [turnIndex, hand ids..., -1, table ids...], all in
				// server card ids.
				rallator.proto.CommonVectorValue commonVecLongValue = (rallator.proto.CommonVectorValue)kEvent.dataObject;
		
				List<long> arrCardInt = commonVecLongValue.lstIntValue;
				
				// Parse Top to Index 0 to get TurnIndex
				
				int turnIndex = (int)arrCardInt[0];
				
				// turnIndex picks a server seat: 0→0, 1→9, 2→6, 3→3. A negative value means no
				// turn, and only 0 to 3 fit this array.
				int[] arrTurnDecode = new int[]{0,9,6,3};
				
				int turn = -1;
				if(turnIndex>= 0)
				{	
					turn = arrTurnDecode[turnIndex];
				}
			
				// Count number of 6 and 7 in card list
				int outsideStart = 0;
				
				List<int> list6h = new List<int>();
				List<int> listOutside = new List<int>();
				
				// Example: for [2, 5, 12, -1, 30, 31], the turn goes to server seat 6 and the hand
				// gets 5 and 12. The -1 at index 3 makes outsideStart 4, so the table gets 30 and
				// 31.
				for(int index=1;index<arrCardInt.Count;index++)
				{
					int cardId = (int)arrCardInt[index];
					if(cardId!= -1)
						list6h.Add(cardId);
					else 
					{
						// This sets the start of the table cards. When the separator is at index
						// k, outsideStart is k+1, the slot just after it. If no -1 is present, outsideStart stays 0
						// and the second loop copies the whole list, including the turn index.
						outsideStart = index+1;
						break;
					}
				}
				
				for(int index=outsideStart;index<arrCardInt.Count;index++)
				{
					listOutside.Add((int)arrCardInt[index]);
				}
				
				
				List<int> listRenderCardId = ConvertCardTienLenToRender(list6h);
				List<int> listRenderCardIdOutside = ConvertCardTienLenToRender(listOutside);
				
				// Hand and table are replaced. A non-empty table means a round is under way, which
				// enables skipping; an empty table leaves mEndRound as it was.
				mCard6h.InitCard(listRenderCardId, false);
				
				
				
				mDeck.SetCardOnTable(listRenderCardIdOutside);
				
				if(listRenderCardIdOutside != null && listRenderCardIdOutside.Count > 0 )
				{
					mEndRound = false;
				}
				

				if(turn >= 0)
				{
					
					// turn is a server seat, so it goes through the seat map before the lookup by
					// client seat.
					int clientPos = (int) mapServerPosToClientPos[turn];
					SetOnTurn(GetPlayer(clientPos).username);
				}
				break;
			
			
			case EventId.PLAYER_JOIN:
				
				// Only the first parsed player is seated; an empty parse ignores the event.
				rallator.proto.JoinTableResponse response = (rallator.proto.JoinTableResponse)kEvent.dataObject;
				
				ArrayList arrPlayer =  TablesScene.ParseListPlayer(response);
				
				if(arrPlayer.Count > 0)
				{
					TienlenPlayer bp = (TienlenPlayer)arrPlayer[0];
					PlayerJoin(bp);
				}
				break;
			
			case EventId.TABLE_CHANGE_BLIND:
				// lstIntValue[0] is the new stake; the table and hand are cleared once it changes.
				rallator.proto.CommonVectorValue commonBlindValue = (rallator.proto.CommonVectorValue)kEvent.dataObject;
		
				List<long> lstValue = commonBlindValue.lstIntValue;
				mTableBlind = lstValue[0];
        		UpdateTableInfo();	
        		
        		mDeck.ClearCardOnTable();
        		mCard6h.ClearCard();
        		ShowToastMessage(string.Format("Bàn thay đổi mức cược mới : {0}",mTableBlind));
        		break;
        	
        	
			case EventId.SET_NEW_MASTER:
				
				// String list: leaver, new host, next turn. Int list: kick flag (1 means kicked),
				// end-of-round flag (1 means the round is over).
				rallator.proto.CommonVectorValue commonLeaveTableRes = (rallator.proto.CommonVectorValue)kEvent.dataObject;
				
				List<string> arrString = commonLeaveTableRes.lstStringValue;
				List<long> arrInt = commonLeaveTableRes.lstIntValue;
				
				string leaveUsername = arrString[0];
				string masterUsername = arrString[1];
				string turnUsername = arrString[2];
				
				int isKick = (int)arrInt[0];
				bool isFuckedUp = isKick == 1;
				
				int isEndGame = (int)arrInt[1];
				mEndRound = (isEndGame == 1);
				
				// Checked before mHostName is overwritten, so the toast shows only when we become
				// host and were not host before.
				if(IsMe(masterUsername) && !IsMe(mHostName) )
				{
					ShowToastMessage("Bạn đã thành chủ bàn",2.0f);
				}
				
				mHostName = masterUsername;
				CheckShowHostIcon();
				
				// When we are the one kicked, StaticData.isKicked is set and the tables scene
				// loads. Our own plain leave changes nothing else here.
				if(IsMe(leaveUsername))
				{
					// Client leave table
					if(isFuckedUp)
					{
						StaticData.isKicked = true;
						Application.LoadLevel("SceneTables");
					}
					
				}
				else
				{
					// Client other leave table
					if(isFuckedUp)
					{
						// The screen name is read here, before the player is removed below, while
						// GetPlayer can still find them.
						string message = string.Format("{0} đã bị kick",GetPlayer(leaveUsername).screenName);
						ShowToastMessage(message);
					}
					
					// Remove player who leave table
					foreach(BasePlayer player in mArrTlPlayer)
					{
						if(player.username == leaveUsername)
						{
							PlayerLeaveTable(player.clientPos);
							mArrTlPlayer.Remove(player);
							break;
						}
					}
					
					// Assign new host
					foreach(BasePlayer player in mArrTlPlayer)
					{
						// Host flags are rewritten, so only players whose name equals
						// masterUsername keep the flag.
						player.isHost = (player.username == masterUsername);
						if(player.isHost)
							SetNameOnAvatar(player.username);
					}

					// Set on turn
					
					if(mGamePlaying)
					{
						// During a hand the turn passes to turnUsername, and the pile is cleared
						// if the server marked the round over. Between hands the host gets Start
						// unless the end-of-game button is showing.
						SetOnTurn(turnUsername);
						if(mEndRound)
						{
							mDeck.ClearDropCard();
						}
					}
					else
					{
						if(AmIHost() && mActionBtnGroup.mCurrentGroup != GROUP_END_GAME)
						{
							mActionBtnGroup.SetActiveGroup(GROUP_START);
						}
					}
					
				}
		
				
				// This runs after removal, so for another player it returns -1. Only our own seat,
				// which is still listed, is used below.
				int leaveClientPos = GetClientPositionFromUsername(leaveUsername);
				
				if(IsMe(leaveUsername))
				{
					HideCardLeft(leaveClientPos);
				}
				
				break;
			
			case EventId.EVENT_NEW_TURN :
				
				// A new hand marks the table and us as playing, and mEndRound true means the first
				// player cannot skip. lstIntValue holds our dealt cards in server ids.
				mGameState = 2;
				mGamePlaying= true;
				mMePlaying 	= true;
			
				mEndRound = true;
			
				// Use commonValue Vector
				rallator.proto.CommonVectorValue commonNewTurnValue = (rallator.proto.CommonVectorValue)kEvent.dataObject;
		
				List<long> listNewTurnData = commonNewTurnValue.lstIntValue;
				List<string> listNewTurnString = commonNewTurnValue.lstStringValue;
				
				List<int> arrOutput = ConvertCardTienLenToRender(RallatorUtil.ConvertListLongToInt(listNewTurnData));
				
				// All ready flags reset and names are redrawn now that the hand has started.
				foreach(BasePlayer player in mArrTlPlayer)
				{
					player.isReady = false;
					SetNameOnAvatar(player.username);
				}
				
				mCard6h.InitCard(arrOutput);
				
				// Non-Sam games take the first player from lstStringValue[0]. Sam games call
				// TweekStartGameForSam, an empty virtual hook here, and set no turn.
				if(!RallatorContext.GetInstance().mInfo.currentGameCode.Contains("sam")){
				string usernameWhoTurn = listNewTurnString[0];
				SetOnTurn(usernameWhoTurn);	
					
				}else{
					TweekStartGameForSam();
				}
			
				string currentGame = RallatorContext.GetInstance().mInfo.currentGameCode;
				bool isSam = currentGame.Contains("sam");
				// Outside Sam, each opponent starts with a 13-card counter. Sam plays its own deal
				// sound and shows no counters.
				if(!isSam)
				{
					// Show 13 card left on other avatar
					foreach(BasePlayer player in mArrTlPlayer)
					{
						if(!IsMe(player.username))
						{
							string otherUsername = player.username;
							int cPos = GetClientPositionFromUsername(otherUsername);
				
							ShowCardLeft(cPos, 13);
						}
						
					}
					
					SoundMng.GetInstance().PlaySoundDeal13();
				}else
				{
					// SAM GAME
					SoundMng.GetInstance().PlaySoundDeal10();
				}
				break;	
			
			case EventId.PLAYER_SKIP_TURN:
				
				rallator.proto.CommonVectorValue commonMailVecValue = (rallator.proto.CommonVectorValue)kEvent.dataObject;
		
				List<long> listMailData = commonMailVecValue.lstIntValue;
				List<string> listMailString = commonMailVecValue.lstStringValue;
				
				
				string fromUsername = listMailString[0];
				string toUsername = listMailString[1];
				
				long isEndtTurn = listMailData[0];
				mEndRound = (isEndtTurn == 1);
				if(mEndRound)
				{
					mDeck.ClearDropCard();
				}
				int clientFromPos = GetClientPositionFromUsername(fromUsername);
				
				mEffect.AddPopStatusToPos(clientFromPos, "Bỏ lượt",true);
				
				SetOnTurn(toUsername);
				
				break;		
			
			
			case EventId.EVENT_DROP_CARD :
				
				rallator.proto.CommonVectorValue commonVecValue = (rallator.proto.CommonVectorValue)kEvent.dataObject;
		
				// lstStringValue: [0] dropper, [1] next player, [3] special code, [4] dropper's
				// cards left. For specials it also holds [5] award, [6] dropper's new balance, [7]
				// payer, [8] payer's new balance, [9] amount shown on the dropper. int.Parse
				// throws if [3] or [4] is not numeric.
				List<long> listData = commonVecValue.lstIntValue;
				List<string> listString = commonVecValue.lstStringValue;
				
				string username = listString[0];
				string nextUserName = listString[1];
				
				int special = int.Parse(listString[3]);
                
                Debug.Log("----EVENT_DROP_CARD =" + listString[3]);
				
				// After any drop there are cards to beat, so skipping becomes allowed.
				mEndRound = false;
                
                string cardLeftStr = listString[4];
				int cardLeft = int.Parse(cardLeftStr);
				
				List<int> cardRenderId = ConvertCardTienLenToRender(RallatorUtil.ConvertListLongToInt(listData));
				
				// Play sound Drop card
				SoundMng.GetInstance().PlaySoundDanhBai();
				
				string currentGameCode = RallatorContext.GetInstance().mInfo.currentGameCode;
				bool isSamGame = currentGameCode.Contains("sam");
				
				// BEGIN DROP CARD
				if(IsMe(username))
				{
					// Our drop animates from seat 6 using card info taken from the hand, while
					// other players' drops carry only ids. In Sam, one card left pops a warning
					// status.
					List<CardInfo> arrCardInfo = mCard6h.GetCardsInfo(cardRenderId, true);
					mDeck.PlayerDropCard(6, cardRenderId, arrCardInfo);
					if(cardLeft == 1 && isSamGame){
						mEffect.AddPopStatusToPos(6,"Báo 1");
					}
				}
				else 
				{
					int cPos = GetPlayer(username).clientPos;
					
					mDeck.PlayerDropCard(cPos,cardRenderId);
                    if(cardLeft > 0) 
					{
						if (cardLeft == 1 && isSamGame) 
						{
							mEffect.AddPopStatusToPos(cPos, "Báo 1");
						} 
						
					}
					else
					{
						// A player with no cards left gets a status on their avatar, found through
						// mapClientPosToAvatar.
						GameObject goOtherAvatar = (GameObject) mapClientPosToAvatar[cPos];
						AvatarScript goOtherAvatarScript = goOtherAvatar.GetComponent<AvatarScript>();
						goOtherAvatarScript.SetStatus("Hết bài");
					}
				}
				// The turn moves after the drop is drawn, so the timer restarts on the next
				// player.
				SetOnTurn(nextUserName);
				
				
				// Suddenly win game, pls show it 
				if(special != 0)
				{
					
					// Force end round
					string stt = string.Empty;
                    // Codes 1, 2 and 3 each pick an effect name; any other non-zero code leaves
                    // stt empty.
                    switch(special)
                    {
                        case (2): stt = "stt_tl_chat_tuquy"; break;
                        case (1): stt = "stt_tl_chat_3_doithong"; break;
                        case (3): stt = "stt_tl_chat_4_doithong"; break;
                        
                    }
                    
					
					string usernameReceived = listString[7];
					string awardMoneyStr = listString[5];
					long awardMoney = long.Parse(awardMoneyStr);
					
					string balancePayReceivedStr = listString[6];
					string balanceReceivedStr = listString[8];
                    string moneyC4Str = listString [9];
                    
                    long moneyC4 = long.Parse(moneyC4Str);
					long balancePayReceived = long.Parse(balancePayReceivedStr);
					long balanceReceived = long.Parse(balanceReceivedStr);
					
					// Money effects run only for a positive award: the dropper shows +moneyC4 and
					// gets balance [6], and the payer shows -award and gets balance [8].
					if(awardMoney > 0L)
					{
						int cPosReceived = GetPlayer(usernameReceived).clientPos;
						
						int cPosWin = GetPlayer(username).clientPos;
                        mEffect.AddKoinEffectToPos(cPosWin,moneyC4);
						mEffect.AddOnAvatarEffectToPos(cPosWin,stt);
						mEffect.AddKoinEffectToPos(cPosReceived,-awardMoney);
						UpdatePlayerBalance(cPosWin, balancePayReceived);
						UpdatePlayerBalance(cPosReceived, balanceReceived);
					}
					
				}

				
				// Outside Sam, opponents' counters update after each drop, and zero cards hides
				// the counter.
				if(!IsMe(username) && !isSamGame)
				{
					int cPos = GetClientPositionFromUsername(username);
					if(cardLeft > 0)
					{
						ShowCardLeft(cPos, cardLeft);
					}
					else
					{
						HideCardLeft(cPos);
					}
				}
				break;
			
			case EventId.EVENT_END_ROUND :
				
				// The hand is over: stop the timers and hand the results to a coroutine so the
				// effects can wait between steps.
				mMePlaying = false;
				StopAllAvatarRunTime();
				
				rallator.proto.GambResultResponse result = (rallator.proto.GambResultResponse)kEvent.dataObject;
		
				List<rallator.proto.GambPlayerResult> lstResult = result.lstResult;
				StartCoroutine(ShowGameResult(lstResult));
				
				break;
		}
	}
	
	
	/// <summary>
	/// On our turn, with cards on the table and no suggestion made yet, a tap asks TienlenChecker,
	/// given our hand, the pile and the tapped id, for cards to select, and selects them.
	/// </summary>
	public override void OnCardSelect (int cardId)
	{
		// NOT YOUR TURN 
		if(mEndRound || !mTurn6H || mSuggested)
			return;
		
		// GET present card list
		List<int> arrDropCard = mDeck.mDropCard;
		
		// GET your card list
		List<int> arrCurrent = mCard6h.GetListCard();
		// mSuggested is set only when both lists exist, so if either is missing the next tap tries
		// again.
		if(arrDropCard != null && arrCurrent != null)
		{
		List<int> arrResult = TienlenChecker.getCardIdCanBeatListCard(arrCurrent, arrDropCard, cardId);
			Debug.Log("------CARD SUGGEST = "+RallatorUtil.ListIntToString(arrResult));
		// SELECT 
			mCard6h.SelectListCard(arrResult);

			mSuggested = true;
		}
		
	}
	/// <summary>
	/// Sam start hook called from EVENT_NEW_TURN; empty here so derived tables can override it.
	/// </summary>
	protected virtual void TweekStartGameForSam(){
		
	}
	
	/// <summary>
	/// Wait 2 s, then hide the bottom menu and actions (7 is GROUP_NONE's value). For each result,
	/// reveal cards and show money, status effects and win marks. Finally wait 4 s, then either
	/// leave the table if that was requested or reset for the next hand.
	/// </summary>
	public IEnumerator ShowGameResult (List<rallator.proto.GambPlayerResult> arrResult)
	{
		
		
		yield return new WaitForSeconds(2f);
		ShowBottomMenu(false);
		
		mActionBtnGroup.SetActiveGroup(7);
		
		foreach(rallator.proto.GambPlayerResult result in arrResult)
		{
            string usn          = result.username;
            long blc            = result.balance;
            long diff           = result.money;;
			
			List<int> arrCardId = ConvertCardTienLenToRender(result.lstCardId);

			int clientPos = GetClientPositionFromUsername(usn);
			
			// Our own seat (6) keeps its hand in place, so only other seats reveal their cards.
			if(clientPos != 6)
			{
				
				// Send cardId
				mDeck.PlayerShowCard(clientPos,arrCardId);
			}
			
			
			// Only apply for player that has cards
			if(clientPos == 0 || clientPos == 3 || clientPos == 9 || clientPos == 6)
			{
				// Only the four seat values pass the check above, so -1 from an unknown name is
				// skipped. yOffset stacks effects downward: it starts below the money effect and
				// drops by each status effect's height.
				float yOffset 	= 0;
				yOffset = yOffset -mEffect.AddKoinEffectToPos(clientPos, diff);
				
				UpdatePlayerBalance(clientPos, blc);
				
				// Show result 

				
				int thoiStatus = result.point;
				
				int thoi2 = 1;
				int thuaCong = 2;
				int thoiTuQuy = 4;
				
				int thoi3DoiThong = 8;
				int thoi4DoiThong = 16;
				
				// point is a bit mask. Each set bit shows one status, in the order 1, 2, 4, 8, 16,
				// each after a 1.5 s wait. For point 9 (1 + 8), two statuses show and this player
				// adds 3 s.
				bool isThoi2 = (thoiStatus & thoi2) == thoi2;
				bool isThuaCong = (thoiStatus & thuaCong) == thuaCong;
				bool isThoiTuQuy = (thoiStatus & thoiTuQuy) == thoiTuQuy;
				bool isThoi3DoiThong = (thoiStatus & thoi3DoiThong) == thoi3DoiThong;
				bool isThoi4DoiThong = (thoiStatus & thoi4DoiThong) == thoi4DoiThong;
				
				float effectHeight = 0;
				float timeDelay =1.5f;
				
				if(isThoi2)
				{
					
					yield return new WaitForSeconds(timeDelay);
					effectHeight = mEffect.AddEffectToPos(clientPos,"stt_thoi2",yOffset);
					yOffset = yOffset -effectHeight;
					
				}
				
				if(isThuaCong)
				{
					
					yield return new WaitForSeconds(timeDelay);
					effectHeight = mEffect.AddEffectToPos(clientPos,"stt_thua_cong",yOffset);
					yOffset = yOffset -effectHeight;
					
				}
				
				if(isThoiTuQuy)
				{
					
					yield return new WaitForSeconds(timeDelay);
					effectHeight = mEffect.AddEffectToPos(clientPos,"stt_thoi_tuquy",yOffset);
					yOffset = yOffset -effectHeight;
					
				}
				
				if(isThoi3DoiThong)
				{
					
					yield return new WaitForSeconds(timeDelay);
					effectHeight = mEffect.AddEffectToPos(clientPos,"stt_thoi_3_doithong",yOffset);
					yOffset = yOffset -effectHeight;
					
				}
				
				if(isThoi4DoiThong)
				{
					
					yield return new WaitForSeconds(timeDelay);
					effectHeight = mEffect.AddEffectToPos(clientPos,"stt_thoi_4_doithong",yOffset);
					yOffset = yOffset -effectHeight;
					
				}
				
				int bigWinner = result.bigWinner;
				// In the Sam branch, position values 4, 5 and 6 and bigWinner 1 to 5 each pick one
				// avatar effect.
				bool isSam = RallatorContext.GetInstance ().mInfo.currentGameCode.Equals("sam");
				
				if(isSam){
					int stt = (int)result.position;
					int BAO_XAM_THANH_CONG =4;
					int BAO_XAM_THAT_BAI = 5;
					int PHAT_BAO_1 = 6;
					if(stt == BAO_XAM_THANH_CONG)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_bao_xam_thanh_cong");
					}
					else if(stt == BAO_XAM_THAT_BAI)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_bao_xam_xit");
					}
					else if(stt == PHAT_BAO_1)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_xam_phat_bao1");
					}
					
					if(bigWinner == 1)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_sam_sanh10");
					}
					else if(bigWinner == 2)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_sam_5doi");
					}
					else if(bigWinner == 3)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tu_quy_2");
					}
					else if(bigWinner == 4)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_sam_dong_chat_10la");
					}
					else if(bigWinner == 5)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_sam_3_samco");
					}
					//sam
				}else{
					// Non-Sam bigWinner codes 1 to 9 each pick one avatar effect; other codes show
					// none.
					if(bigWinner == 1)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_sanh_rong");
					}
					
					else if(bigWinner == 2)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_5doi_thong");
					}
					
					else if(bigWinner == 3)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_6doi");
					}
					
					else if(bigWinner == 4)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tu_quy_2");
					}
					
					else if(bigWinner == 5)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_2_tuquy");
					}
					
					else if(bigWinner == 7)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_4_samco");
					}
					
					else if(bigWinner == 6)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_dongchat_12");
					}
					
					else if(bigWinner == 8)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_thang_3bich");
					}
					
					else if(bigWinner == 9)
					{
						mEffect.AddOnAvatarEffectToPos(clientPos,"stt_tl_den_3bich");
					}
				}
				
				// Add stt no 1 for win game
				if(diff > 0L) {
				  // A player who gains gets the number-one mark only when bigWinner is outside 1
				  // to 9, the range the non-Sam table covers.
				  if(bigWinner <1 || bigWinner>9){
			   			mEffect.AddOnAvatarEffectToPos(clientPos, "stt_no1"); 
			     }
			      
			    }
				
				
				// For our own result the default chat shows win or loss, and mGameState becomes 3
				// on a gain and 4 otherwise.
				if( IsMe(usn))
				{
					ShowDefaultChat(true, diff > 0 ? true: false);
					if(diff > 0)
					{
						// If it's you, process WIN 
						SoundMng.GetInstance().PlaySoundWin();
						mGameState = 3;
					}
					else{
						mGameState = 4;
					}
				}
			}
		}
		
		yield return new WaitForSeconds(4.0f);
		// If a leave was requested during the hand, leave now and skip the reset below.
		if(isRegExit)
		{
			ProcessRequestLeaveTable ();
		}
		else
		{
		ShowBottomMenu(true);
		ShowDefaultChat(false, false);
		


		
		mGamePlaying = false;
		
		// Clear deck & 6h card
		mDeck.ClearCardOnTable();    
		mCard6h.ClearCard();   
		
		
		foreach(BasePlayer bp in mArrTlPlayer)
		{
			if(!bp.isHost)
			{
				PlayerChangeReadyStatus(bp.username, bp.isReady);
			}
			else
			{
				SetNameOnAvatar(bp.username);
			}
		}
		
		if (AmIHost())
		{
			mActionBtnGroup.SetActiveGroup(GROUP_START);
		}
		else
		{
			mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
		}
		
		
		if(!AmIHost())
		{
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.ToggleReady();
		}
		
		
		// After the same reset as ACTION_DONE_GAME, the counters at seats 3, 9 and 0 are hidden.
		HideCardLeft(3);
		HideCardLeft(9);
		HideCardLeft(0);
		
		}
	}
	
	/// <summary>
	/// Convert card ids from Client Render convention to TIENLEN SERVER convention
	/// </summary>
	/// <param name="vCardId">Card identifiers.</param>
	private List<int>	ConvertCardRenderToTienLen(List<int> vCardId)
	{
		// Keeps order and length; each id goes through MapCardRenderToTienlen before being sent to
		// the server.
		List<int> listCardId = new List<int>();
		foreach(int aCard in vCardId)
		{
			int cardId = MapCardRenderToTienlen(aCard);
			listCardId.Add(cardId);
		}
		return listCardId;
	}
	
	
	/// <summary>
	/// Convert ServerCardId from Server convention to Client Render Performance Convention
	/// </summary>
	/// <param name="vCardId">Card identifiers.</param>
	private List<int>	ConvertCardTienLenToRender(List<int> vCardId)
	{
		// Applied to every card list from the server before it reaches the hand or the table.
		List<int> listCardId = new List<int>();
		foreach(int aCard in vCardId)
		{
			int cardId = MapCardTienlenToRender(aCard);
			listCardId.Add(cardId);
		}
		return listCardId;
	}
	
		/// <summary>
	/// Convert ServerCardId from TIENLEN SERVER convention to Client Render Performance Convention
	/// </summary>
	/// <param name="cardTienlenId">Card identifier.</param>
	private int MapCardTienlenToRender(int cardTienlenId)
	{
	
		// Fixed permutation of 0–51: server ids 0–43 land 8 higher and 44–51 land on 0–7, and
		// within each block of four the last two swap. For example, 2 → 11 and 46 → 3. Any id
		// outside 0–51 returns 0.
		int cardId = 0;
		switch(cardTienlenId)
		{
			case (0):
				cardId = 8;
				break;
				
			case (1):
				cardId = 9;
				break;
				
			case (2):
				cardId = 11;
				break;
				
			case (3):
				cardId = 10;
				break;
				
			case (4):
				cardId = 12;
				break;
				
			case (5):
				cardId = 13;
				break;
				
			case (6):
				cardId = 15;
				break;
				
			case (7):
				cardId = 14;
				break;
				
			case (8):
				cardId = 16;
				break;
				
			case (9):
				cardId = 17;
				break;
				
			case (10):
				cardId = 19;
				break;
				
			case (11):
				cardId = 18;
				break;
				
			case (12):
				cardId = 20;
				break;
				
			case (13):
				cardId = 21;
				break;
				
			case (14):
				cardId = 23;
				break;
				
			case (15):
				cardId = 22;
				break;
				
			case (16):
				cardId = 24;
				break;
				
			case (17):
				cardId = 25;
				break;
				
			case (18):
				cardId = 27;
				break;
				
			case (19):
				cardId = 26;
				break;
				
			case (20):
				cardId = 28;
				break;
				
			case (21):
				cardId = 29;
				break;
				
			case (22):
				cardId = 31;
				break;
				
			case (23):
				cardId = 30;
				break;
				
			case (24):
				cardId = 32;
				break;
				
			case (25):
				cardId = 33;
				break;
				
			case (26):
				cardId = 35;
				break;
				
			case (27):
				cardId = 34;
				break;
				
			case (28):
				cardId = 36;
				break;
				
			case (29):
				cardId = 37;
				break;
			case (30):
				cardId = 39;
				break;
			case (31):
				cardId = 38;
				break;
			case (32):
				cardId = 40;
				break;
			case (33):
				cardId = 41;
				break;
			case (34):
				cardId = 43;
				break;
			case (35):
				cardId = 42;
				break;
			case (36):
				cardId = 44;
				break;
			case (37):
				cardId = 45;
				break;
			case (38):
				cardId = 47;
				break;
			case (39):
				cardId = 46;
				break;
			case (40):
				cardId = 48;
				break;
			case (41):
				cardId = 49;
				break;
			case (42):
				cardId = 51;
				break;
			case (43):
				cardId = 50;
				break;
			case (44):
				cardId = 0;
				break;
			case (45):
				cardId = 1;
				break;
			case (46):
				cardId = 3;
				break;
			case (47):
				cardId = 2;
				break;
			case (48):
				cardId = 4;
				break;
			case (49):
				cardId = 5;
				break;
			case (50):
				cardId = 7;
				break;
			case (51):
				cardId = 6;
				break;
			default :
				break;				
		}
		return cardId;
	}
	
	/// <summary>
	/// Convert card id from Client Render convention to TIENLEN SERVER convention
	/// </summary>
	/// <param name="cardRenderId">Card identifier.</param>
	private int MapCardRenderToTienlen(int cardRenderId)
	{
		// Inverse of MapCardTienlenToRender, matching it entry by entry: 11 → 2 and 3 → 46. An id
		// outside 0–51 returns 0, the same value render id 8 gives.
		int cardId = 0;
		switch(cardRenderId)
		{
			case (0):
				cardId = 44;
				break;
			case (1):
				cardId = 45;
				break;
			case (2):
				cardId = 47;
				break;
			case (3):
				cardId = 46;
				break;
			case (4):
				cardId = 48;
				break;
			case (5):
				cardId = 49;
				break;
			case (6):
				cardId = 51;
				break;
			case (7):
				cardId = 50;
				break;
			case (8):
				cardId = 0;
				break;
			case (9):
				cardId = 1;
				break;
			case (10):
				cardId = 3;
				break;
			case (11):
				cardId = 2;
				break;
			case (12):
				cardId = 4;
				break;
			case (13):
				cardId = 5;
				break;
			case (14):
				cardId = 7;
				break;
			case (15):
				cardId = 6;
				break;
			case (16):
				cardId = 8;
				break;
			case (17):
				cardId = 9;
				break;
			case (18):
				cardId = 11;
				break;
			case (19):
				cardId = 10;
				break;
			case (20):
				cardId = 12;
				break;
			case (21):
				cardId = 13;
				break;
			case (22):
				cardId = 15;
				break;
			case (23):
				cardId = 14;
				break;
			case (24):
				cardId = 16;
				break;
			case (25):
				cardId = 17;
				break;
			case (26):
				cardId = 19;
				break;
			case (27):
				cardId = 18;
				break;
			case (28):
				cardId = 20;
				break;
			case (29):
				cardId = 21;
				break;
			case (30):
				cardId = 23;
				break;
			case (31):
				cardId = 22;
				break;
			case (32):
				cardId = 24;
				break;
			case (33):
				cardId = 25;
				break;
			case (34):
				cardId = 27;
				break;
			case (35):
				cardId = 26;
				break;
			case (36):
				cardId = 28;
				break;
			case (37):
				cardId = 29;
				break;
			case (38):
				cardId = 31;
				break;
			case (39):
				cardId = 30;
				break;
			case (40):
				cardId = 32;
				break;
			case (41):
				cardId = 33;
				break;
			case (42):
				cardId = 35;
				break;
			case (43):
				cardId = 34;
				break;
			case (44):
				cardId = 36;
				break;
			case (45):
				cardId = 37;
				break;
			case (46):
				cardId = 39;
				break;
			case (47):
				cardId = 38;
				break;
			case (48):
				cardId = 40;
				break;
			case (49):
				cardId = 41;
				break;
			case (50):
				cardId = 43;
				break;
			case (51):
				cardId = 42;
				break;
		}
		return cardId;
	}
}
