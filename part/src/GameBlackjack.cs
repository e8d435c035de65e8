/*
 * Runs the client side of a three-seat blackjack table. Server events become seat, bet, card and
 * timer updates, and button presses become session requests. OnDispatch sends each network event
 * to a handler. The handler reads a flat list of numbers, and sometimes strings, in a fixed field
 * order and passes the pieces to the BlackjackDeck component, the seat avatars and the action
 * button group. Seats are rotated so the local player always sits at client position 0, using
 * mPlayer6h, found in SetupLayoutBlackjack; every later seat or gate conversion depends on it.
 * Steps that need pacing, such as turns after a deal, the host check and payouts, run as
 * coroutines with fixed delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;

public class GameBlackjack : Gamb4Scene
{
	/// <summary>
	/// Depth given to the UIPanel that SetupLayoutBlackjack creates for PanelEffect.
	/// </summary>
	const int DEPTH_EFFECT = 120;
	
	public const int DEFAULT_X1 = 0;
	public const int DEFAULT_X2 = 1;
	public const int DEFAULT_X3 = 2;
	public const int DEFAULT_X4 = 3;
	
	//Position on Table
	public const int POSITION_0 = 0;
	public const int POSITION_1 = 1;
	public const int POSITION_2 = 2;
	/// <summary>
	/// Pseudo seat for the dealer. GetClientPositionFromServerPos returns it unchanged, and it is
	/// passed to the deck's HitCard as the first argument for host cards.
	/// </summary>
	public const int POSITION_HOST = 999;
	
	//Gate idx
	public const int GATE_0 = 0;
	public const int GATE_1 = 1;
	public const int GATE_2 = 2;
	
	//Bet type
	public const int TYPE_NORMAL = 0;
	public const int TYPE_PAIR = 1;
	
	//Hand idx
	public const int HAND_0 = 0;
	public const int HAND_1 = 1;	
	
	//Action Button Group
	const int GROUP_PLAY = 1;
	
	//Action Button ID on server
	const int ACTION_BET = 10051;
	/// <summary>
	/// These IDs, together with ACTION_BET, are the numbers the server sends in action lists.
	/// ShowListActionOnGroup uses them to pick which buttons in GROUP_PLAY are shown.
	/// </summary>
	const int ACTION_BET_X2 = 10049;
	const int ACTION_READY = 10052;
	const int ACTION_REBET = 10053;
	const int ACTION_CLEAR = 10054;
	const int ACTION_INSURANCE = 10057;
	const int ACTION_HIT = 10063;
	const int ACTION_STAND = 10064;
	const int ACTION_SURRENDER = 10060;
	const int ACTION_DOUBLE = 10062;
	const int ACTION_SPLIT = 10061;
	
	//Game state on server
	const int STATE_BET = 0;
	/// <summary>
	/// Values of the actionView field read by GameSetState and GameResume. Only STATE_TURN,
	/// STATE_BET and STATE_INSURANCE change what is shown.
	/// </summary>
	const int STATE_INSURANCE = 1;
	const int STATE_TURN = 2;
	const int STATE_OTHER = 3;
	
	public const string BLACKJACK_BUST = "QUẮC";
	/// <summary>
	/// Used as the largest chip multiplier in mLstBetX and as the cap on a card's point value in
	/// GetPoint. UpdateTableInfo shows blind times 10 as the table maximum.
	/// </summary>
	public const int TABLE_MAX_BLIND = 10;
	
	//Player State
	const int STATE_PLAYER_GONE = 0;
	/// <summary>
	/// Codes passed to SetPlayerState, each selecting a status sprite on the seat avatar.
	/// STATE_PLAYER_GONE and unknown codes hide the sprite.
	/// </summary>
	const int STATE_PLAYER_BO_CUOC = 1;
	const int STATE_PLAYER_DUNG = 2;
	const int STATE_PLAYER_GAP_DOI = 3;
	const int STATE_PLAYER_LAY_BAI = 4;
	const int STATE_PLAYER_TACH_BAI = 5;
	
	/// <summary>
	/// Looked up on goDeck in Start. Nearly all card, chip, hand-focus and payout drawing in this
	/// class is done by calling into it.
	/// </summary>
	protected BlackjackDeck blackjackDeck = null;
	public GameObject goDeck;
	
	/// <summary>
	/// Holds the same ArrayList reference as StaticData.listPlayer, so joins and leaves handled
	/// here also change that list.
	/// </summary>
	protected ArrayList mArrBjPlayer;
	
	//Thoi gian de co the dat cuoc
	int TIME_BET = 15;
	
	//Thoi gian cai bai
	int TIME_ACTION = 20;
	
	//Doi cac van tiep theo
	int TIME_WAIT = 15;
	
	//Thoi gian bao hiem
	int TIME_INSURANCE = 8; 
	
	//Table's blind used for calculating money
	long mTableBlind = 0;
	
	//Vi tri ban dang ngoi
	int mMyPosition = -1;
	
	//Trang thai chung
	bool mOnBet = false;
	
	/// <summary>
	/// When true, Start skips base.Start and SetupLayoutBlackjack continues even without a player
	/// list.
	/// </summary>
	bool test = false;
	
	/// <summary>
	/// Index of the chip chosen in ButtonChipClick; it starts at 0 and indexes mLstBetX and
	/// mLstTicket in the BetGate methods.
	/// </summary>
	int mCurrentDefaultKoin;
	
	public List<GameObject> mLstBet = new List<GameObject>(); // khung chua tat ca cac con chip hien tai
	public List<GameObject> mLstGoBetX = new List<GameObject>(); // khung chua tat ca cac nut bet x1 x2 x3 x4
	
	//Default Betx1,2,4,5
	private List<int> mLstBetX = new List<int>() {1, 2, 5, TABLE_MAX_BLIND};
	
	//Ticket for Betx1,2,4,5
	private List<string> mLstChipX = new List<string>() {"chip_x1", "chip_x2", "chip_x3", "chip_x4"};

	/// <summary>
	/// Server position of the local player, or -1 until SetupLayoutBlackjack finds the username.
	/// Client position is server position minus this value, wrapped into 0..2.
	/// </summary>
	int mPlayer6h = -1;
	/// <summary>
	/// Ticket counts per chip index, filled by SetListTicket. BetGate methods send whether the
	/// selected chip's count is above zero.
	/// </summary>
	long[] mLstTicket = new long[4];
	
	/// <summary>
	/// Time.time of the most recent deal. BlackjackNextTurn holds a turn event back until
	/// INTEVAL_DEAL seconds have passed since this moment.
	/// </summary>
	float mLastTimeDeal = 0f;
	float INTEVAL_DEAL = 2f;
	/// <summary>
	/// Set by HideRebetAndBetX2 when both REBET and BET_X2 were offered to the local player.
	/// BlackjackClearbet uses it to put them back, and BlackjackResult resets it.
	/// </summary>
	bool hasRebet = false;
	
	public GameObject goBgr;
	public GameObject goBgrTbl;
	
	public GameBlackjack ()
	{
	}
	
	/// <summary>
	/// The deck must be looked up and given its listener before SetupLayoutBlackjack runs, because
	/// setup writes mTableBlind into it.
	/// </summary>
	public override void Start() 
	{
		if (!test)
			base.Start();
		
		blackjackDeck = goDeck.GetComponent<BlackjackDeck>();
		blackjackDeck.SetListener(this);
		
		SetupLayoutBlackjack();
	}
	
	/// <summary>
	/// Builds the opening view from StaticData. It finds the local seat, rotates every player's
	/// client position, fills the avatars and creates the action group and effect panel. It then
	/// prices the four chip buttons and asks for their ticket counts. Finally, if a round is
	/// already running, it asks the server for a snapshot.
	/// </summary>
	void SetupLayoutBlackjack()
	{	
		mArrBjPlayer = StaticData.listPlayer;
		if (mArrBjPlayer == null && !test) return;
		
		//Tim vi tri cua minh trong ban game
		if(mArrBjPlayer != null){
			foreach(BasePlayer player in mArrBjPlayer){
				// Records the local player's server position; if the username matched more than
				// once, the last match would win.
				if(player.username.Equals(RallatorContext.GetInstance().mInfo.username)){
					mPlayer6h = player.serverPos;
				}
			}
		}
		
		//Tinh logic lai vi tri client pos
		if(mArrBjPlayer != null){
			foreach(BasePlayer player in mArrBjPlayer){
				// Rotates seats so the local player lands on client 0. Example: with mPlayer6h =
				// 2, a player at server 0 gets 0 - 2 + 3 = 1, server 1 gets 2, and server 2 gets
				// 0.
				player.clientPos = player.serverPos - mPlayer6h;
				if(player.clientPos < 0){
					player.clientPos += 3;
				}
			}
		}
		
		mGamePlaying = false;
		// Every avatar is hidden before ShowInfoOnAvatar is called for each listed player.
		HideAllAvatar();
		
		if(mArrBjPlayer != null){
			foreach(BasePlayer player in mArrBjPlayer){
				//Kiem tra xem co ai dang choi khong
				if(player.isPlaying) {
					// A single playing member is enough to mark the round as running, which
					// decides below whether a snapshot is requested.
					mGamePlaying = true;
				}
				
				//Hien thi thong tin avatar cua nguoi ngoi o ban trong Start Game
				ShowInfoOnAvatar(player);
				
				//Tim vi tri cua minh de tinh toan con thong nhau
				if(IsMe(player.username)){
					mMyPosition = player.clientPos;
				}
			}
		}
		
		//Tao bo nhom nut hanh dong
		CreateActionGroup();
		
		//Tao panel hieu ung
		GameObject goPanelTop = GameObject.Find("UI Root");
		// The effect panel is attached under the "UI Root" object so its depth can be set on its
		// own UIPanel.
		GameObject panelEffect = NGUITools.AddChild(goPanelTop);
		panelEffect.name = "PanelEffect";
		UIPanel panel = panelEffect.AddComponent<UIPanel>();
		panel.depth = DEPTH_EFFECT;
		mEffect = panelEffect.AddComponent<EffectPanel>();
		// EffectPanel gets avatar positions through this callback, which is used for chat and coin
		// effects.
		mEffect.getAvatarScreenPos = GetAvatarScreenPosition;
		
		mTableBlind = StaticData.tableBlind;
		blackjackDeck.mTableBlind = mTableBlind;
		
		UpdateTableInfo();
		
		List<long> lstTicketCheckTest = new List<long>();
		
		//Build 4 ticket check
		for(int i = 0; i < 4; i++){
			// Each chip button's value is its multiplier times the blind. With a blind of 1000,
			// BtnX1..BtnX4 get 1000, 2000, 5000 and 10000, and the same values are collected for
			// the ticket request.
			GameObject goXKoin = goBoxBottomMenu.transform.Find("Footer/BtnX" + (i + 1)).gameObject;
			goXKoin.GetComponent<ButtonChip>().SetBetValue(mLstBetX[i] * mTableBlind);
			lstTicketCheckTest.Add(mLstBetX[i] * mTableBlind);
			goXKoin.GetComponent<ButtonChip>().mButtonClick = ButtonChipClick;
			goXKoin.GetComponent<ButtonChip>().index = i;
			if (i == 0) {
				goXKoin.GetComponent<ButtonChip>().runOnFirst = true;
			}
			mLstGoBetX.Add(goXKoin);
		}
		
		// Ticket counts for these four values come back as the blackjack_getticket event, which
		// SetListTicket handles.
		RallatorContext.GetInstance().session.GetListTicketOnGame(lstTicketCheckTest, RallatorContext.GetInstance().mInfo.currentGameCode);
		
		//Nếu o trang thai exe thì gửi msg getState
		if(mGamePlaying){
			if(!StaticData.isResume){
				ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
				RallatorContext.GetInstance().session.BlackjackState();
			}else{
				StaticData.isResume = false;
				RallatorContext.GetInstance().session.ResumeGame();
			}
		}else{
			// Sets the same mGameState value that BlackjackDeal and RequestActions set.
			mGameState = 2;
		}
		
		ShowBottomMenu(true);
	}
	
	/// <summary>
	/// Makes the clicked chip the only focused one and stores its index. BetGate methods then read
	/// mLstBetX and mLstTicket at that index.
	/// </summary>
	public void ButtonChipClick(GameObject go)
	{
		foreach (GameObject x in mLstGoBetX) {
			x.GetComponent<ButtonChip>().Focus(false);	
		}
		
		go.GetComponent<ButtonChip>().Focus(true);
		
		mCurrentDefaultKoin = go.GetComponent<ButtonChip>().index;
	}
	
	//Override
	public override void OnDispatch(KEvent kEvent)
	{
		base.OnDispatch(kEvent);
		switch ((KNetwork.KNetworkEvent)kEvent.eventId)
		{
		case KNetwork.KNetworkEvent.blackjack_getticket:
			SetListTicket((CommonVectorValue)kEvent.dataObject);
			break;
			
		case KNetwork.KNetworkEvent.blackjack_ready:
			BlackjackReady((CommonVectorValue)kEvent.dataObject);
			break;

		case KNetwork.KNetworkEvent.blackjack_request_action:
			RequestActions((CommonVectorValue)kEvent.dataObject);
			break;
			
        case KNetwork.KNetworkEvent.blackjack_deal:
            BlackjackDeal((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_bet:
            BlackjackBet((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_next_turn:
			StartCoroutine(BlackjackNextTurn((CommonVectorValue)kEvent.dataObject));
            break;
			
        case KNetwork.KNetworkEvent.blackjack_stand:
            BlackjackStand((CommonVectorValue)kEvent.dataObject);
            break;
		
        case KNetwork.KNetworkEvent.blackjack_hit:
            BlackjackHit((CommonVectorValue)kEvent.dataObject);
            break;
			
		case KNetwork.KNetworkEvent.blackjack_host_hit:
			BlackjackHostHit((CommonVectorValue)kEvent.dataObject);
			break;
			
		case KNetwork.KNetworkEvent.blackjack_host_show_secret:
			BlackjackHostShowSecret((CommonVectorValue)kEvent.dataObject);
			break;
			
        case KNetwork.KNetworkEvent.blackjack_insurance:
            BlackjackInurance((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.game_over:
			StartCoroutine(BlackjackResult ((GambResultResponse)kEvent.dataObject));
            break;
			
        case KNetwork.KNetworkEvent.blackjack_check_host_blackjack:
            StartCoroutine(BlackjackCheckHost((CommonVectorValue)kEvent.dataObject));
            break;
			
        case KNetwork.KNetworkEvent.blackjack_rebet:
            BlackjackRebet((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_betx2:
            BlackjackBetX2((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_clearbet:
            BlackjackClearbet((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_split:
            BlackjackSplit((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_double:
            BlackjackDouble((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.blackjack_check_pair:
            BlackjackCheckPair((CommonVectorValue)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.user_join_table:
            PlayerJoin((JoinTableResponse)kEvent.dataObject);
            break;
			
        case KNetwork.KNetworkEvent.user_leave_table:
            PlayerLeave((CommonVectorValue)kEvent.dataObject);
            break;
			
		case KNetwork.KNetworkEvent.blackjack_surrender:
			BlackjackSurrender((CommonVectorValue)kEvent.dataObject);
			break;
			
		case KNetwork.KNetworkEvent.blackjack_get_state:
            GameSetState((CommonVectorValue)kEvent.dataObject);
			break;
		
        case KNetwork.KNetworkEvent.game_resume:
            GameResume((CommonVectorValue)kEvent.dataObject);
			break;
			
		default:
            break;
        }
    }
	
	/// <summary>
	/// lstIntValue holds pairs of (bet value, ticket count). Each chip whose bet equals a pair's
	/// value shows the count as a badge when it is above zero and stores it in mLstTicket at the
	/// chip's index. Example: [2000, 3, 5000, 0] shows 3 on the 2000 chip and hides the 5000 badge.
	/// Replies for another game code are ignored.
	/// </summary>
	void SetListTicket(CommonVectorValue proto)
	{
		String gameCode = proto.lstStringValue[0];
		if(gameCode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode))
		{
			for (int i = 0; i < mLstGoBetX.Count; i++) {
				GameObject goXKoin = mLstGoBetX[i];
				ButtonChip chip = goXKoin.GetComponent<ButtonChip>();	
				
				for (int j = 0; j < proto.lstIntValue.Count/2; j++) {
					
					if (proto.lstIntValue[j*2] == chip.bet) {
						
						if (proto.lstIntValue[j*2+1] > 0) {
							goXKoin.transform.Find("SpriteTicket").gameObject.SetActive(true);
							goXKoin.transform.Find("SpriteTicket/Sprite/Label").gameObject.GetComponent<UILabel>().text = proto.lstIntValue[j*2+1] + "";
						} else {
							goXKoin.transform.Find("SpriteTicket").gameObject.SetActive(false);
						}
						
						mLstTicket[i] = proto.lstIntValue[j*2+1];
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds a running round for a player who joined mid-game, reading a flat list with a moving
	/// idx. Order: time left in ms; three balances by server position; then per gate, three pair
	/// bets by seat, a hand count, and per hand three normal bets by seat, a card count and the
	/// cards; then the host card count and cards; then actionView, followed for STATE_TURN by gate,
	/// hand and server position. A field out of order shifts every later read.
	/// </summary>
	void GameSetState(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;	
		List<int> lstIdx = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		int idx = 0;
		long timeLeft = lstIdx[idx]; // time left in millisecond		
		idx++;

		// Balances arrive indexed by server position 0..2.
		for (int i = 0; i < 3; i++) {
			long money = lstInt[idx];
			SetMoneyForPlayer (i, money);
			idx ++;
		}
		
		// cược nếu có	
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				if (lstIdx[j + idx] > 0) {
					// Bet takes (seat, gate, hand, type, amount, key). Here j is the seat and i
					// the gate, pair bets sit on hand 0, and the amount is also used as the key.
					blackjackDeck.Bet(j, i, GATE_0,TYPE_PAIR, (int)lstIdx[j + idx], (int)lstIdx[j + idx]);
				}
			}
			idx += 3;
			
			int numHand = lstIdx[idx];
			idx ++;
			
			for(int h = 0; h < numHand; h++){
				
				// Process bet
				
				for (int j = 0; j < 3; j++) {
					if(lstIdx[j + idx] > 0){
						blackjackDeck.Bet(j, i, h, TYPE_NORMAL, (int)lstIdx[j + idx], (int)lstIdx[j + idx]);
					}
				}
				idx += 3;
			
				// Process card ID
				int numCard = lstIdx[idx];
				idx ++;
				
				List<int> lstCardId = new List<int>();
				for(int j = 0; j < numCard; j ++){
					lstCardId.Add((int)lstIdx[j + idx]);
				}
				// idx skips past the cards just read; a count of 0 gives an empty list for
				// InitCardOnResume.
				idx += numCard;
			
				// Init Card
				blackjackDeck.InitCardOnResume(i, h, lstCardId);
			}
			
		}
		
		//Hien thi la bai cua host chia len		
		int hostNumCard = lstIdx[idx];
		// A host count of 0 means no host card fields follow, so idx moves only past the count.
		idx ++;
		
		if(hostNumCard > 0){
			List<int> lstHostCardId = new List<int>();
			bool hostShowSercet = false;
			for(int i = 0; i < hostNumCard; i++){
				
				// A -1 marks the face-down host card, as in BlackjackDeal. It is dropped from its
				// place and appended once at the end, so [-1, 27] reaches HitCard as [27, -1].
				if(lstIdx[i+idx] == -1){
					// Show sercret card
					hostShowSercet = true;
				}else{
					lstHostCardId.Add((int)lstIdx[i + idx]);
				}
			}
		
			// Add sercret card
			if(hostShowSercet){
				lstHostCardId.Add(-1);
			}
			
			idx += hostNumCard;		
		
			blackjackDeck.HitCard(POSITION_HOST, 0, lstHostCardId);
		}
		
		//Hien thi interface tuong ung voi state
		int actionView = lstIdx[idx];
		idx ++;
		
		if(actionView == STATE_TURN)
		{
			// Restores which gate and hand are acting on the deck, then restarts that player's
			// TIME_ACTION countdown from the server's remaining time.
			int gate = lstIdx[idx];
			idx ++;
			int hand = lstIdx[idx];
			idx ++;
			int serverPos = lstIdx[idx];
			idx ++;
			
			//Focus the hand you must play
			blackjackDeck.mCurrentGate = gate;
			blackjackDeck.mCurrentHand = hand;
			blackjackDeck.FocusHand(gate, hand);
			
			//Show the time run
			int clientPos = GetClientPositionFromServerPos(serverPos);
			GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.SetTotalTimeRun(TIME_ACTION);
			script.RunRemainingTimeCicle(timeLeft);
			
		}else if(actionView == STATE_BET || actionView == STATE_INSURANCE){
			// During betting or insurance, each other seat's countdown restarts with the phase
			// length and the remaining time; the local seat is skipped here.
			foreach(BasePlayer player in mArrBjPlayer){
				if(!IsMe(player.username))
				{
					GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[player.clientPos];
					AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
					if(actionView == STATE_BET){
						script.SetTotalTimeRun(TIME_BET);
					}else if(actionView == STATE_INSURANCE){
						script.SetTotalTimeRun(TIME_INSURANCE);
					}
					script.RunRemainingTimeCicle(timeLeft);
				}
			}
		}
	}
	
	/// <summary>
	/// Parses the same layout as GameSetState for a resumed session, with one addition. Between the
	/// gate blocks and the host cards comes a count followed by that many action IDs for the local
	/// player. Those actions restore the button group, the betting flag, the local timer and, if
	/// insurance is offered, the insurance panel.
	/// </summary>
	void GameResume(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;	
		List<int> lstIdx = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		int idx = 0;
		long timeLeft = lstIdx[idx]; // time left in millisecond		
		idx++;

		for (int i = 0; i < 3; i++) {
			long money = lstInt[idx];
			SetMoneyForPlayer (i, money);
			idx ++;
		}
		
		// cược nếu có	
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				if (lstIdx[j + idx] > 0) {
					blackjackDeck.Bet(j, i, GATE_0, TYPE_PAIR, (int)lstIdx[j + idx], (int)lstIdx[j + idx]);
					
				}
			}
			idx += 3;
			
			int numHand = lstIdx[idx];
			idx ++;
			
			for(int h = 0; h < numHand; h++){
				
				// Process bet
				
				for (int j = 0; j < 3; j++) {
					if (lstIdx[j + idx] > 0) {
						blackjackDeck.Bet(j, i, h, TYPE_NORMAL, (int)lstIdx[j + idx], (int)lstIdx[j + idx]);
					}
				}
				idx += 3;
			
				// Process card ID
				int numCard = lstIdx[idx];
				idx ++;
				
				List<int> lstCardId = new List<int>();
				for(int j = 0; j < numCard; j ++){
					lstCardId.Add((int)lstIdx[j + idx]);
				}
				idx += numCard;
			
				// Init Card
				blackjackDeck.InitCardOnResume(i, h, lstCardId);
			}
			
		}
		
		//Cac hanh dong server yeu cau ban
		int numAction = lstIdx[idx];
		idx ++;
		
		if(numAction > 0){
			List<int> lstActions = new List<int>();
			for(int i = 0; i < numAction; i++){
				lstActions.Add(lstIdx[i + idx]);
			}
			idx += numAction;
			
			// The restored actions decide the visible buttons before any timer or panel is set up.
			mActionBtnGroup.ShowListActionOnGroup(lstActions);
			
			// A bet or insurance offer reopens betting and restarts the local avatar's timer from
			// timeLeft. For a bet, the chip menu and wait panel also return with seconds left,
			// e.g. timeLeft 9000 gives 9.
			if(lstActions.Contains(ACTION_BET) || lstActions.Contains(ACTION_INSURANCE))
			{
				mOnBet = true;
				GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[mMyPosition];
				AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
				
				if(lstActions.Contains(ACTION_BET)){
					ShowBottomMenu( true);
					
					script.SetTotalTimeRun(TIME_BET);
					script.RunRemainingTimeCicle(timeLeft);
					
					ShowPanelWaitNormal(true, TIME_BET, timeLeft / 1000, "Mời bạn đặt cửa");
					
				}else if(lstActions.Contains(ACTION_INSURANCE)){
					
					script.SetTotalTimeRun(TIME_INSURANCE);
					script.RunRemainingTimeCicle(timeLeft);
					
				} 
			} else {
				mOnBet = false;
			}

			// The insurance panel opens half a second later through ShowInsuranceRequest, which
			// only shows it if some gate can be insured.
			if (lstActions.Contains(ACTION_INSURANCE)) {
				StartCoroutine(ShowInsuranceRequest(0.5f));
			} 
		}
		
		//Hien thi la bai cua host chia len		
		int hostNumCard = lstIdx[idx];
		idx ++;
		
		if(hostNumCard > 0){
			List<int> lstHostCardId = new List<int>();
			bool hostShowSercet = false;
			for(int i = 0; i < hostNumCard; i++){
				
				if(lstIdx[i+idx] == -1){
					// Show sercret card
					hostShowSercet = true;
				}else{
					lstHostCardId.Add((int)lstIdx[i + idx]);
				}
			}
		
			// Add sercret card
			if(hostShowSercet){
				lstHostCardId.Add(-1);
			}
			
			idx += hostNumCard;		
		
			blackjackDeck.HitCard(POSITION_HOST, 0, lstHostCardId);
		}
		
		//Hien thi interface tuong ung voi state
		int actionView = lstIdx[idx];
		idx ++;
		
		if(actionView == STATE_TURN)
		{
			int gate = lstIdx[idx];
			idx ++;
			int hand = lstIdx[idx];
			idx ++;
			int serverPos = lstIdx[idx];
			idx ++;
			
			//Focus the hand you must play
			blackjackDeck.mCurrentGate = gate;
			blackjackDeck.mCurrentHand = hand;
			blackjackDeck.FocusHand(gate, hand);
			
			//Show the time run
			int clientPos = GetClientPositionFromServerPos(serverPos);
			GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.SetTotalTimeRun(TIME_ACTION);
			script.RunRemainingTimeCicle(timeLeft);
			
		}else if(actionView == STATE_BET || actionView == STATE_INSURANCE){
			// Unlike GameSetState, countdowns here restart for every seat, the local one included.
			foreach(BasePlayer player in mArrBjPlayer){
				GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[player.clientPos];
				AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();

				if(actionView == STATE_BET){
					script.SetTotalTimeRun(TIME_BET);
				}else if(actionView == STATE_INSURANCE){
					script.SetTotalTimeRun(TIME_INSURANCE);
				}
				script.RunRemainingTimeCicle(timeLeft);
				
			}
		}
	}
	
	/// <summary>
	/// Fields: a kick flag, where 1 means kicked, then the server position of the leaver. Nothing
	/// happens if no listed player sits there.
	/// </summary>
	void PlayerLeave(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		long isKick = lstInt[0];
		int svPos = (int)lstInt[1];
		int oldBalance = (int)lstInt[2];
		
		//Co phai bi kick hay khong
		bool isBan = isKick == 1;
		
		//Tim ra username tu server pos
		BasePlayer removePlayer = null;
		foreach(BasePlayer player in mArrBjPlayer){
			if(player.serverPos == svPos){
				removePlayer = player;
			}
		}
		
		if(removePlayer != null){
			
			string username = removePlayer.username;
			
			// If the local player leaves, the scene switches to SceneTables with
			// StaticData.isKicked set. For another seat, a toast appears only when the flag marks
			// a kick.
			if(IsMe(username)){
				//Go to scene tables
				StaticData.isKicked = true;
				Application.LoadLevel("SceneTables");
			}else{
				//Hien thi hieu ung player KICKED
				if(isBan){
					string msg =  String.Format("{0} đã bị kick", removePlayer.screenName);
					ShowToastMessage(msg);
				}
			}
			
			foreach(BasePlayer player in mArrBjPlayer){
				if(player.serverPos == svPos){
					PlayerLeaveTable(player.clientPos);
					mArrBjPlayer.Remove(player);
					// The break right after Remove ends the foreach, which would otherwise throw
					// when it moved on over the changed ArrayList.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first parsed player is used. Its client position is rotated as in
	/// SetupLayoutBlackjack, e.g. mPlayer6h 1 and server 0 give client 2, before it is added to the
	/// shared list.
	/// </summary>
	void PlayerJoin(JoinTableResponse proto)
	{
		Debug.Log("------PlayerJoin" + mPlayer6h);
		
		ArrayList lstPlayer = TablesScene.ParseListPlayer(proto);
		if(lstPlayer.Count > 0){
			BasePlayer player = (BasePlayer)lstPlayer[0];
			player.clientPos = player.serverPos - mPlayer6h;
			if(player.clientPos < 0){
				player.clientPos += 3;
			}
			
			mArrBjPlayer.Add(player);
			ShowInfoOnAvatar(player);
		}
	}
	
	/// <summary>
	/// Hides the wait panel for any sender. When the sender is the local player, the avatar at
	/// client 0 (always the local seat) stops its timer, betting closes and every action button is
	/// hidden.
	/// </summary>
	void BlackjackReady(CommonVectorValue proto)
	{
		ShowPanelWaitNormal(false, 0, "");
		
		String username = proto.lstStringValue[0];
		if(IsMe(username)){
			GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[0];
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.StopTimeCircle();
			mOnBet = false;
			mActionBtnGroup.ShowListActionOnGroup(new List<int>());
		}
	}
	
	/// <summary>
	/// The last three ints are balances for server positions 0, 1 and 2. Before them come (server
	/// position, gate, amount) triples, each starting a CheckPair coroutine on the deck. Example: 9
	/// ints give balances at indexes 6-8 and (9-3)/3 = 2 triples.
	/// </summary>
	void BlackjackCheckPair(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		
		//Fix tien cua cac thang player
		
		int last3IntIdx = lstInt.Count-3;
		
		long money0 = lstInt[last3IntIdx];
		long money1 = lstInt[last3IntIdx + 1];
		long money2 = lstInt[last3IntIdx + 2];
		
		foreach(BasePlayer player in mArrBjPlayer){
			switch(player.serverPos){
			
			case POSITION_0:
				SetMoneyForPlayer(POSITION_0, money0);
				break;
			
			case POSITION_1:
				SetMoneyForPlayer(POSITION_1, money1);
				break;
			
			case POSITION_2:
				SetMoneyForPlayer(POSITION_2, money2);
				break;
			
			default:
				//nothing to do here
				break;
				
			}
		}
		
		int blockLen = 3;
		int numBlock = (lstInt.Count-3)/blockLen;
		
		for(int i = 0; i < numBlock; i++){
			int serverPos = (int)lstInt[i * blockLen];
			int gate = (int)lstInt[i * blockLen + 1];
			long money = (int)lstInt[i * blockLen + 2];
			
			StartCoroutine(blackjackDeck.CheckPair(serverPos, gate, money));
		}
	}
	
	/// <summary>
	/// Fields: gate, hand, server position, then the balance after the refund. The status sprite
	/// changes before the deck removes that hand.
	/// </summary>
	void BlackjackSurrender(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		
		int gate = (int)lstInt[0];
		int hand = (int)lstInt[1];
		int serverPos = (int)lstInt[2];
		long money = lstInt[3];
		
		//Hien thi trang thai cuoc
		SetPlayerState(serverPos, STATE_PLAYER_BO_CUOC);
		
		//Hoan tien
		SetMoneyForPlayer(serverPos, money);
		
		blackjackDeck.BlackjackSurrender(gate, hand, serverPos);
		
	}
	
	/// <summary>
	/// Fields: gate, hand, server position, the one card drawn, then (balance, bet key, normal bet)
	/// triples indexed by server position. Each balance is updated, and positive normal bets are
	/// placed again on that gate and hand. The card is then dealt, and all timers and buttons are
	/// cleared while the server decides the next turn.
	/// </summary>
	void BlackjackDouble(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		int gate = (int)lstInt[0]; // cua nao
		int hand = (int)lstInt[1]; // cua thu may
		int serverPos = (int)lstInt[2]; // vi tri so may ma tay nay dang gap doi
		int addCard = (int)lstInt[3]; //cai bai moi` co gi
	
		SetPlayerState(serverPos, STATE_PLAYER_GAP_DOI);
		
		//Set tien lai no
		List<long> lstInts = new List<long>();
		for(int i = 0; i < (lstInt.Count-4)/3; i++)
		{
			long money = lstInt[4 + i*3];
			SetMoneyForPlayer(i, money);
			
			long betKey = lstInt[4 + i*3 + 1];
			long betNormal = lstInt[4 + i*3 + 2];
			
			if(betNormal > 0){
				blackjackDeck.Bet(i, gate, hand, TYPE_NORMAL,betNormal, betKey);
			}
		}
		
		for(int i = 0; i < lstInts.Count; i++)
		{
			SetMoneyForPlayer(i, lstInts[i]);
		}
		
		blackjackDeck.HitCard(gate, hand, new List<int>(){addCard});
		
		StopAllAvatarRunTime();
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
	}
	
	/// <summary>
	/// Fields: gate, server position, then (seat, amount, balance) triples; 8 ints give (8-2)/3 = 2
	/// triples. Split(gate) is called before each seat's amount is placed on HAND_1 of that gate,
	/// where the amount is also used as its key.
	/// </summary>
	void BlackjackSplit(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		

		int gate = (int)lstInt[0];
		int serverPos = (int)lstInt[1];
		
		SetPlayerState(serverPos, STATE_PLAYER_TACH_BAI);
		
		int blockLen = 3;
		int numBlock = (lstInt.Count-2)/blockLen;
		
		blackjackDeck.Split(gate);
		
		for(int i = 0; i < numBlock; i++){
			int svPos = (int)lstInt[2 + i * blockLen];
			int splitLeft = (int)lstInt[2 + i * blockLen + 1];
			long money = lstInt[2 + i * blockLen + 2];
			SetMoneyForPlayer(svPos, money);
			blackjackDeck.Bet(svPos, gate, HAND_1, TYPE_NORMAL, splitLeft, splitLeft);			
		}
		
		StopAllAvatarRunTime();
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
	}
	
	/// <summary>
	/// Sets the sender's refunded balance and clears that seat's bets. If HideRebetAndBetX2 had
	/// removed both REBET and BET_X2 from the current group, they are added back once and hasRebet
	/// resets.
	/// </summary>
	void BlackjackClearbet(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int serverPos = GetServerPositionFromUsername(username);
		long money = lstInt[0];
		
		SetMoneyForPlayer(serverPos, money);
		blackjackDeck.PlayerClearBet(serverPos);
		
		List<int> lstActions = mActionBtnGroup.GetCurrentLstAction();
		
		if(lstActions != null){
			if(hasRebet){
				hasRebet = false;
				if (!lstActions.Contains(ACTION_BET_X2)) {
					lstActions.Add(ACTION_BET_X2);
				}
				
				if (!lstActions.Contains(ACTION_REBET)) {
					lstActions.Add(ACTION_REBET);
				}
				
				mActionBtnGroup.ShowListActionOnGroup(lstActions);
			}
		}
	}
	
	/// <summary>
	/// Fields: blocks of five (gate, normal bet, its key, pair bet, its key), then the balance
	/// last. Example: 11 ints give 2 blocks and the balance at index 10. The seat's old bets are
	/// cleared first, and only positive amounts are placed, all on HAND_0.
	/// </summary>
	void BlackjackRebet(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int serverPos = GetServerPositionFromUsername(username);
		long money = lstInt[lstInt.Count-1];
		SetMoneyForPlayer(serverPos, money);
		
		int blockLen = 5;
		int numBlock = (lstInt.Count-1)/blockLen;
		
		//Xoa tien dat cu
		blackjackDeck.ClearBet(serverPos);
		
		for(int i = 0; i < numBlock; i++){
			int gate = (int)lstInt[i * blockLen];
			long normalBet = lstInt[i * blockLen + 1];
			long normalBetKey = lstInt[i * blockLen + 2];
			long pairBet = lstInt[i * blockLen + 3];
			long pairBetKey = lstInt[i * blockLen + 4];
			
			if(normalBet > 0){
				blackjackDeck.Bet(serverPos, gate, HAND_0, TYPE_NORMAL, normalBet, normalBetKey);
			}
			
			if(pairBet > 0){
				blackjackDeck.Bet(serverPos, gate, HAND_0, TYPE_PAIR,pairBet, pairBetKey);
			}
		}
		
		HideRebetAndBetX2(serverPos);
	}
	
	/// <summary>
	/// Uses the same five-field blocks and trailing balance as BlackjackRebet, but the seat's
	/// existing bets are not cleared before the new amounts are placed.
	/// </summary>
	void BlackjackBetX2(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int serverPos = GetServerPositionFromUsername(username);
		long money = lstInt[lstInt.Count-1];
		SetMoneyForPlayer(serverPos, money);
		
		int blockLen = 5;
		int numBlock = (lstInt.Count-1)/blockLen;
		
		for(int i = 0; i < numBlock; i++){
			int gate = (int)lstInt[i * blockLen];
			long normalBet = lstInt[i * blockLen + 1];
			long normalBetKey = lstInt[i * blockLen + 2];
			long pairBet = lstInt[i * blockLen + 3];
			long pairBetKey = lstInt[i * blockLen + 4];
			
			if(normalBet > 0){
				blackjackDeck.Bet(serverPos, gate, HAND_0, TYPE_NORMAL, normalBet, normalBetKey);
			}
			
			if(pairBet > 0){
				blackjackDeck.Bet(serverPos, gate, HAND_0, TYPE_PAIR,pairBet, pairBetKey);
			}
		}
		HideRebetAndBetX2(serverPos);
	}
	
	/// <summary>
	/// Shows the host's blackjack check for 1.2 s after a 0.7 s pause, then closes any open
	/// insurance panel. ShowInsuranceRequest gives that panel the name looked up here. A flag of 1
	/// reveals the host's hidden card from field 1; otherwise the deck settles insurance through
	/// HostGetInsurance.
	/// </summary>
	IEnumerator BlackjackCheckHost (CommonVectorValue proto)
	{
		yield return new WaitForSeconds(0.7f);
		
		blackjackDeck.ShowCheckBlackjack(true);
		blackjackDeck.HostCheckBlackjack();
		
		yield return new WaitForSeconds(1.2f);
		
		blackjackDeck.ShowCheckBlackjack(false);
		
		List<long> lstInt = proto.lstIntValue;
		int bj = (int)lstInt[0];
		
		//An popup bao hiem neu de rui
		GameObject panel = GameObject.Find("PanelBlackjackInsurance");
		if (panel != null) {
			PanelInsurance script = panel.GetComponent<PanelInsurance>();
			script.ClosePopup();
		}
		
		if(bj == 1){
			//Host has Blackjack
			int card = (int)lstInt[1];
			blackjackDeck.HostSecretCard(card);
		}else{
			//Host has no Blackjack
			blackjackDeck.HostGetInsurance();
		}
	}
	
	/// <summary>
	/// Every int except the last is passed to the deck as the list of insured gates; the last is
	/// the sender's balance.
	/// </summary>
	void BlackjackInurance(CommonVectorValue proto)
	{
		Debug.Log("BlackjackInurance =" + RallatorUtil.ListLongToString(proto.lstIntValue));
		
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int serverPos = GetServerPositionFromUsername(username);
		long money = lstInt[lstInt.Count-1];
		SetMoneyForPlayer(serverPos, money);
		
		//Cac bao hiem
		List<long> lstGate = new List<long>();
		for(int i = 0; i < (lstInt.Count-1); i++){
			lstGate.Add(lstInt[i]);
		}
		
		blackjackDeck.Insurance(serverPos, lstGate);
	}
	
	/// <summary>
	/// Plays the round's end in timed stages. First it clears menus, statuses, buttons and timers.
	/// It then marks wins, settles money after 1 s, returns chips after another 1 s, and after 1 s
	/// more sets balances and shows big-win effects. Last, it either processes a pending leave or
	/// clears the cards for the next round.
	/// </summary>
	IEnumerator BlackjackResult(GambResultResponse proto)
	{
		hasRebet = false;
		
		//Hide action button
		ShowBottomMenu(false);
		HideAllPlayerState();
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
		StopAllAvatarRunTime();

		yield return new WaitForSeconds(0f);

		foreach(GambPlayerResult rs in proto.lstResult){
			
			String username = rs.username;
			int serverPos = GetServerPositionFromUsername(username);
		}
		
		foreach(GambPlayerResult rs in proto.lstResult){
			String username = rs.username;
			int serverPos = GetServerPositionFromUsername(username);
			
			// In a result, lstCardId carries groups of four (gate, hand, payout value, insurance
			// value) rather than card ids. A positive payout marks a gate win; the insurance value
			// is only checked when the payout is not positive.
			int BLOCK = 4; // gate, hand, moneyxLai, moneyxNo
			int numBlock = rs.lstCardId.Count / BLOCK;
			
			for(int i = 0; i < numBlock; i ++){
				int gate = rs.lstCardId[i * BLOCK];
				int hand = rs.lstCardId[i * BLOCK + 1];
				int moneyX = rs.lstCardId[i * BLOCK + 2];
				int insuranceX = rs.lstCardId[i * BLOCK + 3];
				
				if(moneyX > 0){
					//Tinh toan ben luong
					blackjackDeck.CalculateGateWin(serverPos, gate, hand, moneyX);
				}else if(insuranceX > 0){
					//Tinh toan ben bao hiem
					blackjackDeck.CalculateInsuranceWin(serverPos, gate, insuranceX);
				}
			}
			
			// The local player's bigWinner flag picks the default chat mode and sets mGameState to
			// 3 or 4.
			if(IsMe(username)){
				ShowDefaultChat(true, rs.bigWinner == 1);
				if(rs.bigWinner == 1){
					mGameState = 3;
				}else{
					mGameState = 4;
				}
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		foreach(GambPlayerResult rs in proto.lstResult){
			String username = rs.username;
			int serverPos = GetServerPositionFromUsername(username);
			
			int BLOCK = 4; // gate, hand, moneyxLai, moneyxNo
			int numBlock = rs.lstCardId.Count / BLOCK;
			
			for(int i = 0; i < numBlock; i ++){
				int gate = rs.lstCardId[i * BLOCK];
				int hand = rs.lstCardId[i * BLOCK + 1];
				int moneyX = rs.lstCardId[i * BLOCK + 2];
				int insuranceX = rs.lstCardId[i * BLOCK + 3];
				
				// This second pass, 1 s later, settles every listed gate and hand, including those
				// with a zero payout, along with that gate's insurance.
				blackjackDeck.CalculateMoney(serverPos, gate, hand, moneyX);
				blackjackDeck.CalculateInsuranceMoney(serverPos, gate);
			}
		}
		
		//Ve tra lai tien cho thang thang
		
		yield return new WaitForSeconds(1f);
		blackjackDeck.MoneyBackToPlayer();
		
		//Hien thi hieu ung thang thua
		yield return new WaitForSeconds(1f);
		
		foreach(GambPlayerResult rs in proto.lstResult){
			String username = rs.username;
			long balance = rs.balance;
			long diff = rs.money;
			
			int serverPos = GetServerPositionFromUsername(username);
			int clientPos = GetClientPositionFromUsername(username);
			
			SetMoneyForPlayer(serverPos,rs.balance);
			
			//Vao day nen hien thi le thang
			if(serverPos != -1 && rs.bigWinner == 1){
				mEffect.AddKoinEffectToPos(clientPos, diff);
			}
		}
		
		
		// With a leave request pending, the table is left after 1 s; otherwise the cards are
		// destroyed after 2 s so the next round starts clean.
		if(isRegExit){
			yield return new WaitForSeconds(1f);
			ProcessRequestLeaveTable();
		}else{
			yield return new WaitForSeconds(2f);
			//Begin new round
			blackjackDeck.DestroyCard();
		}
		
	}
	
	/// <summary>
	/// Field 0 is the host's hidden card. Revealing it ends player turns, so timers, buttons and
	/// hand focus are all cleared.
	/// </summary>
	void BlackjackHostShowSecret (CommonVectorValue proto)
	{
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		int host = lstInt[0];
		blackjackDeck.HostSecretCard(host);
		
		StopAllAvatarRunTime();
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
		blackjackDeck.UnFocusAllHand();
	}
	
	/// <summary>
	/// Field 0 is one more host card, added to the host row through POSITION_HOST; timers and
	/// buttons stay cleared while the host draws.
	/// </summary>
	void BlackjackHostHit (CommonVectorValue proto)
	{
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		int host = lstInt[0];
		
		blackjackDeck.HitCard(POSITION_HOST, 0, new List<int>(){host});
		
		StopAllAvatarRunTime();
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
	}
	
	/// <summary>
	/// Fields: gate, hand, server position. All countdowns stop, the hand loses focus and shows the
	/// stand status, and that player's timer and all action buttons are cleared.
	/// </summary>
	void BlackjackStand(CommonVectorValue proto)
	{
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int gate = lstInt[0];
		int hand = lstInt[1];
		int serverPos = lstInt[2];
		
		StopAllAvatarRunTime();
		blackjackDeck.UnFocusHand(gate, hand);
		
		//Hien thi nguoi dang thay bai
		SetPlayerState(serverPos, STATE_PLAYER_DUNG);
		
		//Stop count down time on avatar
		int clientPos = GetClientPositionFromServerPos(serverPos);
		GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
		script.StopTimeCircle();
		
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());
	}
	
	/// <summary>
	/// Fields: gate, hand, server position, the new card, and, from index 4, the action IDs still
	/// allowed. The hand stays focused. Only the local player gets buttons and a TIME_ACTION
	/// countdown, and the countdown starts only when at least one action is listed.
	/// </summary>
	void BlackjackHit(CommonVectorValue proto)
	{
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int gate = lstInt[0];
		int hand = lstInt[1];
		int serverPos = lstInt[2];
		int addCard = lstInt[3];
		
		blackjackDeck.HitCard(gate, hand, new List<int>(){addCard});
		
		SetPlayerState(serverPos, STATE_PLAYER_LAY_BAI);
		
		blackjackDeck.FocusHand(gate, hand);
		
		StopAllAvatarRunTime();
		
		if(IsMe(username)){
			//Hien thi cac nut hanh dong cua ban
			List<int> lstActions = new List<int>();
			for(int i = 4; i < lstInt.Count; i++){
				lstActions.Add(lstInt[i]);
			}
			
			mActionBtnGroup.ShowListActionOnGroup(lstActions);
			
			//Hien thi bo dem thoi gian cho ban confirm hanh dong
			int clientPos = GetClientPositionFromServerPos(serverPos);
			GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.SetTotalTimeRun(TIME_ACTION);
			
			if(lstActions.Count > 0){
				script.RunTimeCicle();
			}
			
		}else{
			mActionBtnGroup.ShowListActionOnGroup(new List<int>());
		}
	}
	
	/// <summary>
	/// Waits until INTEVAL_DEAL seconds have passed since the last deal. Example: dealt at 10.0 s,
	/// event at 10.5 s, so it waits 2 - 0.5 = 1.5 s. Fields: gate, hand, server position, a type,
	/// three amounts at 4-6, and actions from index 7. Type 2 starts HandGetBlackjack for each seat
	/// with a positive amount. The acting hand is focused last.
	/// </summary>
	IEnumerator BlackjackNextTurn(CommonVectorValue proto)
	{
		if (Time.time - mLastTimeDeal < INTEVAL_DEAL) {
			yield return new WaitForSeconds(INTEVAL_DEAL - (Time.time - mLastTimeDeal));
		} else {
			yield return new WaitForSeconds(0f);
		}
		
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int gate = lstInt[0];
		int hand = lstInt[1];
		int position = lstInt[2];
		int type = lstInt[3];
		
		//Neu ets hien thi tien
		if (type == 2)
		{
			for (int i = 0; i < 3; i++)
			{
				// The amounts are read from the original long list, not from the int copy.
				long money = proto.lstIntValue[4 + i];
				if (money > 0)
				{
					StartCoroutine(blackjackDeck.HandGetBlackjack (i, gate, hand, money));
				}
			}
		}
		
		StopAllAvatarRunTime();
		// Only the local player gets buttons and a countdown, and the countdown runs only if
		// actions were sent; everyone else's buttons are cleared.
		if(IsMe(username)){
			
			//Hien thi cac nut hanh dong cua ban
			List<int> lstActions = new List<int>();
			for(int i = 7; i < lstInt.Count; i++){
				lstActions.Add(lstInt[i]);
			}
			mActionBtnGroup.ShowListActionOnGroup(lstActions);
			
			//Hien thi bo dem thoi gian cho ban confirm hanh dong
			int clientPos = GetClientPositionFromServerPos(position);
			GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			
			//Kiem tra xem co hanh dong nao hay khong, neu khong thi ko hien dem
			if(lstActions.Count > 0){ 
				script.SetTotalTimeRun(TIME_ACTION);
				script.RunTimeCicle();
			}
			
		}else{
			mActionBtnGroup.ShowListActionOnGroup(new List<int>());
		}
		
		blackjackDeck.FocusHand(gate, hand);
	}
	
	/// <summary>
	/// Fields: gate, bet type, bet key, amount, then the sender's balance. Bets always go on
	/// HAND_0, since splits happen only after betting.
	/// </summary>
	void BlackjackBet(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstStr = proto.lstStringValue;
		
		String username = lstStr[0];
		
		int serverPos = GetServerPositionFromUsername(username);
		int gate = (int)lstInt[0];
		int type = (int)lstInt[1];
		long keyBet = lstInt[2];
		long moneyBet = lstInt[3];
		long money = (int)lstInt[4];
		
		SetMoneyForPlayer(serverPos, money);
		
		blackjackDeck.Bet(serverPos, gate, HAND_0, type, moneyBet, keyBet);
		
		HideRebetAndBetX2(serverPos);
	}
	
	/// <summary>
	/// Applies only to the local seat, client 0. If both REBET and BET_X2 are offered, hasRebet
	/// records it so BlackjackClearbet can restore them. Both are then removed and the group is
	/// redrawn.
	/// </summary>
	void HideRebetAndBetX2(long svPos)
	{
		int clientPos = GetClientPositionFromServerPos(svPos);
		if (clientPos == 0) {
			List<int> lstActions = mActionBtnGroup.GetCurrentLstAction();
			if (lstActions != null) {
				if (lstActions.Contains(ACTION_REBET) && lstActions.Contains(ACTION_BET_X2)) {
					hasRebet = true;
				}
				
				lstActions.Remove(ACTION_BET_X2);
				lstActions.Remove(ACTION_REBET);
			
				mActionBtnGroup.ShowListActionOnGroup(lstActions);
			}
		}
		
	}
	
	/// <summary>
	/// Field 0 is the host's face-up card. Then come (seat, first card, second card) triples; 7
	/// ints give (7-1)/3 = 2 seats. The host receives its card plus -1 for the face-down one.
	/// mLastTimeDeal is stamped here so BlackjackNextTurn can pace the next turn.
	/// </summary>
	void BlackjackDeal(CommonVectorValue proto)
	{
		mGameState = 2;		
		mLastTimeDeal = Time.time;
		StopAllAvatarRunTime();
		
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		// Chia bai cho tat ca moi nguoi
		int hostCard = lstInt[0];

		int blockLen = 3;
		int numBlock = (lstInt.Count-1)/blockLen;
		
		for(int i = 0; i < numBlock; i++){
			
			blackjackDeck.HitCard(lstInt[1+i*blockLen], 0, new List<int>(){lstInt[1+i*blockLen+1], lstInt[1+i*blockLen+2]});
			
		}
		
		blackjackDeck.HitCard(POSITION_HOST, 0, new List<int>(){hostCard, -1});
		
		mActionBtnGroup.ShowListActionOnGroup(new List<int>());

	}
	
	/// <summary>
	/// Shows the requested actions. When betting or insurance is offered, it opens betting and
	/// starts every seat's countdown; otherwise betting closes. mGameState and the default chat are
	/// reset first.
	/// </summary>
	void RequestActions(CommonVectorValue proto)
	{
		mGameState = 2;
		
		ShowDefaultChat(false, false);
		
		//Phoi hoi xem co hanh dong nao khong 
		//Show button group cho ban build
		long timeToAction = proto.lstIntValue[0];
		List<int> lstInt = RallatorUtil.ConvertListLongToInt (proto.lstIntValue);
		
		mActionBtnGroup.ShowListActionOnGroup(lstInt);
		
		//Play the timer if have action request INSURANCE or BET
		if(lstInt.Contains(ACTION_BET) || lstInt.Contains(ACTION_INSURANCE))
		{
			mOnBet = true;
			foreach(BasePlayer player in mArrBjPlayer)
			{
				GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[player.clientPos];
				AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
				
				if(lstInt.Contains(ACTION_BET)){
					script.SetTotalTimeRun(TIME_BET);
				}else if(lstInt.Contains(ACTION_INSURANCE)){
					script.SetTotalTimeRun(TIME_INSURANCE);
				} 
				script.RunTimeCicle();
			}
			
			if(lstInt.Contains(ACTION_BET)){
				ShowBottomMenu(true);
				ShowPanelWaitNormal(true, TIME_BET, "Mời bạn đặt cửa");
			}else if(lstInt.Contains(ACTION_INSURANCE)){
				
				StartCoroutine(ShowInsuranceRequest(0.5f));
			}
		}else{
			mOnBet = false;
		}
	}
	
	/// <summary>
	/// After the delay, asks the deck which of the local seat's gates can be insured, one list per
	/// gate. The prefab opens only if at least one list is non-empty and "UI Root" exists. The
	/// panel is named so BlackjackCheckHost can find and close it.
	/// </summary>
	IEnumerator ShowInsuranceRequest(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		int pos = GetServerPositionFromUsername(RallatorContext.GetInstance().mInfo.username);
		List<int>[] cards = blackjackDeck.GetCardsToInsurance(pos);
		
		bool hasCards = false;
		for(int i = 0; i < cards.Length; i++)
		{
			if(cards[i].Count > 0)
			{
				hasCards = true;
			}
		}
		
		if(hasCards){
			//Show bao hiem
			UnityEngine.Object prefab = Resources.Load("Blackjack/PanelBlackjackInsurance", typeof(UnityEngine.Object));
			GameObject goPanelTop = GameObject.Find("UI Root");
			if(goPanelTop != null){
				GameObject panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
				panel.name = "PanelBlackjackInsurance";
				PanelInsurance panelScript = panel.GetComponent<PanelInsurance>();
				
				panelScript.ShowGate(blackjackDeck.GetCardsToInsurance(pos));
			}
		}        
	}
	
	/// <summary>
	/// Registers all ten buttons under GROUP_PLAY with one shared callback, then activates the
	/// group in its hidden form. Later ShowListActionOnGroup calls pick which of these IDs are
	/// visible.
	/// </summary>
	public void CreateActionGroup() 
	{
		//Noi dung khi an nut
		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		
		//Tat ca cac nut hanh dong
		List<ActionItem> lstActions = new List<ActionItem>();
		lstActions.Add(new ActionItem(ACTION_READY, "Cược"));	//Nut cược ở dưới cùng			
		lstActions.Add(new ActionItem(ACTION_BET_X2, "Cược X2"));	//Nut X2 cược	
		lstActions.Add(new ActionItem(ACTION_REBET, "Đặt Lại"));	//Nut REBET cai bai	
		lstActions.Add(new ActionItem(ACTION_CLEAR, "Huỷ"));	//Nut Huy hanh dong nao do		
		lstActions.Add(new ActionItem(ACTION_INSURANCE, "Bảo Hiểm"));	//Nut Bao hiem	
		lstActions.Add(new ActionItem(ACTION_HIT, "Lấy Bài"));		//Nut Lay bai		
		lstActions.Add(new ActionItem(ACTION_STAND, "Dừng"));		//Nut Dung		
		lstActions.Add(new ActionItem(ACTION_SURRENDER, "Bỏ Cuộc"));	//Nut Bo cuoc		
		lstActions.Add(new ActionItem(ACTION_DOUBLE, "Gấp Đôi"));		//Nut Gap doi		
		lstActions.Add(new ActionItem(ACTION_SPLIT, "Tách Bài"));		//Nut Tach bai Split
		
		
		mActionBtnGroup.AddActionGroup(GROUP_PLAY, lstActions, callback);
		mActionBtnGroup.SetActiveGroupWithHide(GROUP_PLAY);
 	}

	/// <summary>
	/// Maps each button ID to its session request. Insurance is the one exception: it opens the
	/// local selection panel with no delay instead of sending.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn)
	{
		ButtonBaseScript buttonScript = goBtn.GetComponent<ButtonBaseScript>();
		switch(buttonScript.buttonId)
		{
		case ACTION_READY:
			RallatorContext.GetInstance().session.BlackjackReady();
			break;
			
		case ACTION_HIT:
			RallatorContext.GetInstance().session.BlackjackHit();
			break;
			
		case ACTION_STAND:
			RallatorContext.GetInstance().session.BlackjackStand();
			break;
			
		case ACTION_SURRENDER:
			RallatorContext.GetInstance().session.BlackjackSurrender();
			break;
			
		case ACTION_SPLIT:
			RallatorContext.GetInstance().session.BlackjackSplit();
			break;
			
		case ACTION_INSURANCE:
			StartCoroutine(ShowInsuranceRequest(0f));
			break;
			
		case ACTION_REBET:
			RallatorContext.GetInstance().session.BlackjackReBet();
			break;
			
		case ACTION_CLEAR:
			RallatorContext.GetInstance().session.BlackjackClearBet();
			break;
			
		case ACTION_DOUBLE:
			RallatorContext.GetInstance().session.BlackjackDouble();
			break;
			
		case ACTION_BET_X2:
			RallatorContext.GetInstance().session.BlackjackBetX2();
			break;
		}
	}
	
	/// <summary>
	/// StaticData.time packs four two-digit values, read from the lowest digits up: wait,
	/// insurance, bet, then action time. Example: 20150815 gives wait 15, insurance 8, bet 15 and
	/// action 20. The three avatars and the action button panel are also set up here.
	/// </summary>
	protected override void SetupLayout()
	{
		long time = (long)StaticData.time;
		TIME_WAIT = (int)(time % 100);
		time /= 100;
		
		TIME_INSURANCE = (int)(time % 100);
		time /= 100;

		TIME_BET = (int)(time % 100);
		time /= 100;
		
		TIME_ACTION = (int)(time % 100);
		time /= 100;
		
		GameObject defaultAvatar0 = GameObject.Find("Avatar0");
		GameObject defaultAvatar1 = GameObject.Find("Avatar1");
		GameObject defaultAvatar2 = GameObject.Find("Avatar2");
		
		// Client positions 0..2 map to the scene objects Avatar0..Avatar2; after rotation, Avatar0
		// is the local seat.
		mapClientPosToAvatar.Add(0, defaultAvatar0);
		mapClientPosToAvatar.Add(1, defaultAvatar1);
		mapClientPosToAvatar.Add(2, defaultAvatar2);
		
		if (goBoxBottomMenu != null){
			//Tao panel hieu ung
			GameObject panelButton = NGUITools.AddChild(goBoxBottomMenu);
			panelButton.name = "PanelGameAction";
			UIPanel panel = panelButton.AddComponent<UIPanel>();
			panel.depth = 20;
			
			mActionBtnGroup = panelButton.AddComponent<ActionButtonGroup>();
		}
	}
	
	/// <summary>
	/// Returns -1 when the username is not on the table.
	/// </summary>
	protected override int GetClientPositionFromUsername(string username)
	{
		for(int i = 0; i < mArrBjPlayer.Count; i++)
		{
			if(((BasePlayer)mArrBjPlayer[i]).username.Equals(username))
			{
				return ((BasePlayer)mArrBjPlayer[i]).clientPos;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Returns -1 when the username is not on the table; BlackjackResult checks for this before
	/// showing effects.
	/// </summary>
	protected int GetServerPositionFromUsername(string username)
	{
		for(int i = 0; i < mArrBjPlayer.Count; i++)
		{
			if(((BasePlayer)mArrBjPlayer[i]).username.Equals(username))
			{
				return ((BasePlayer)mArrBjPlayer[i]).serverPos;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Example: with mPlayer6h 1, server 0 gives -1 + 3 = 2 and server 2 gives 1. The host seat
	/// passes through as 999.
	/// </summary>
	public int GetClientPositionFromServerPos(long pos)
	{
		if(pos == POSITION_HOST){
			return POSITION_HOST;
		}
		
		long clientPos = pos - mPlayer6h;
		if(clientPos < 0){
			return (int) (clientPos + 3);
		}else{
			return (int) clientPos;
		}
	}
	
	/// <summary>
	/// Reverses the seat rotation so a client-side gate becomes a server gate: it adds mPlayer6h
	/// and wraps values above 2. Example: mPlayer6h 2, client gate 2 gives 4 - 3 = 1. Returns -1
	/// while mPlayer6h is not 0, 1 or 2, such as before the local seat is found.
	/// </summary>
	public int GetGatePositionFromClientPos(long pos)
	{
		if(mPlayer6h == POSITION_0){
			return (int)pos;
		}else if(mPlayer6h == POSITION_1){
			long gate = pos + 1;
			if(gate > 2){
				return (int)gate - 3;
			}else{
				return (int)gate;
			}
		}else if(mPlayer6h == POSITION_2){
			long gate = pos + 2;
			if(gate > 2){
				return (int)gate - 3;
			}else{
				return (int)gate;
			}
		}else{
			return -1;
		}
	}
	
	/// <summary>
	/// Uses the same rotation as GetClientPositionFromServerPos, but has no host case.
	/// </summary>
	public int GetGatePositionFromServerPos(long pos)
	{
		long gate = pos - mPlayer6h;
		if(gate < 0){
			return (int) gate + 3;
		}
		
		return (int)gate;
	}
	
	/// <summary>
	/// With a blind of 1000, the label shows 1000 as minimum and 10000 as maximum, each formatted
	/// by FormatCurrencyAndRoundUp with 1000.
	/// </summary>
	void UpdateTableInfo()
	{
		string info = "MIN/MAX: " + RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind, 1000) + "/" + RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind*10, 1000);
		SetTableInfo(info);
	}
	
	//Chi co 3 gate, 1 hand
	public void BetGate0()
	{
		// BetGate0..2 send a normal bet and BetGate0P..2P a pair bet on client gates 0-2. The
		// amount is the blind times the chosen chip's multiplier (blind 1000, chip index 2, amount
		// 5000), and the gate is converted to the server's numbering. The last argument says
		// whether that chip has tickets. Nothing is sent while betting is closed.
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_0), TYPE_NORMAL, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}
	}
	
	public void BetGate1()
	{
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_1), TYPE_NORMAL, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}
	}
	
	public void BetGate2()
	{
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_2), TYPE_NORMAL, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}
	}
	
	public void BetGate0P()
	{
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_0), TYPE_PAIR, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}
	}
	
	public void BetGate1P()
	{
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_1), TYPE_PAIR, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}
	}
	
	public void BetGate2P()
	{
		int mx = mLstBetX[mCurrentDefaultKoin];
		
		if(mOnBet){
			RallatorContext.GetInstance().session.BlackjackBet(GetGatePositionFromClientPos(GATE_2), TYPE_PAIR, mTableBlind * mx, mLstTicket[mCurrentDefaultKoin] > 0);
		}		
	}
	
	/// <summary>
	/// Returns null when no listed player has this username.
	/// </summary>
	protected BasePlayer GetPlayer(String username)
	{
		foreach(BasePlayer player in mArrBjPlayer){
			if(username == player.username){
				return player;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Updates the seat avatar's coins and the matching player's balance. When the seat is the
	/// local one, client 0, it also updates the menu balance through SetBalance.
	/// </summary>
	public void SetMoneyForPlayer(int svPos, long money)
	{
		int clientPos = GetClientPositionFromServerPos(svPos);
		
		GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		if(goClientAvatar != null)
		{
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.SetKoin(money);
		}
		
		foreach(BasePlayer player in mArrBjPlayer){
			if(player.serverPos == svPos){
				player.balance = money;
			}
		}
		
		if(clientPos == 0){
			SetBalance(money);
		}
	}
	
	/// <summary>
	/// Only the seat avatar's status text changes; no player data is touched.
	/// </summary>
	public void SetStatusForPlayer(int svPos, String status)
	{
		int clientPos = GetClientPositionFromServerPos(svPos);
		
		GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		if(goClientAvatar != null)
		{
			AvatarScript script = goClientAvatar.GetComponent<AvatarScript>();
			script.SetStatus(status);
		}
	}

	/// <summary>
	/// Four consecutive ids share a rank: ids 0-3 are 1, ids 40-43 are 11. Ranks above 10 count as
	/// 10. If a rank-1 card is present and the total is 11 or less, the total is returned negated.
	/// Example: ids 2 and 45 give 1 + 10 = 11, returned as -11; ids 2, 20 and 45 give 17.
	/// </summary>
	public static int GetPoint(List<int> lstCard)
	{
		int sum = 0;
		bool haveOne = false;
		
		foreach(int cardId in lstCard){

			int cardVal = cardId / 4 + 1;
			
			if(cardVal > TABLE_MAX_BLIND){
				sum += TABLE_MAX_BLIND;
			}else{
				sum += cardVal;
			}
			
			if(cardVal == 1){
				haveOne = true;
			}
		}
		
		if(haveOne && sum <= 11){
			return (-sum);
		}
		
		return sum;
	}

	#region implemented abstract members of Gamb4Scene

	/// <summary>
	/// Returns the avatar's local position with z dropped, or (0, 0) when no avatar is mapped;
	/// EffectPanel reads this through the callback set in SetupLayoutBlackjack.
	/// </summary>
	public override Vector2 GetAvatarScreenPosition (int clientPos)
	{
		GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		
		if(goClientAvatar == null)
		{
			return new Vector2(0, 0);
		}
		
		//Lay vi tri man hinh
		return (Vector2)goClientAvatar.transform.localPosition;
	}

	/// <summary>
	/// Shows the chat bubble at the local player's client position, and does nothing before the
	/// effect panel exists.
	/// </summary>
	public override void Player6hChat (string msg)
	{
		if(mEffect != null){
			mEffect.AddChatToPos(mMyPosition, msg);
		}
	}
	
	
	#endregion
	
	/// <summary>
	/// After the base update, the menu balance is refreshed if a GameScriptFactory sits on the same
	/// object.
	/// </summary>
	public override void SetBalance(long balance)
	{
		base.SetBalance(balance);
		
		//Cap nhat so tien
		GameScriptFactory scriptFactory = this.gameObject.GetComponent<GameScriptFactory>();
		if(scriptFactory != null){
			scriptFactory.SetMenuBalance();
		}
	}

	/// <summary>
	/// Hides the status sprite on all three seat avatars; BlackjackResult calls this at the end of
	/// a round.
	/// </summary>
	void HideAllPlayerState ()
	{
		((GameObject)mapClientPosToAvatar[0]).transform.Find("SpriteStatus").gameObject.SetActive(false);
		((GameObject)mapClientPosToAvatar[1]).transform.Find("SpriteStatus").gameObject.SetActive(false);
		((GameObject)mapClientPosToAvatar[2]).transform.Find("SpriteStatus").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Converts the server position to a seat avatar and stops if none is mapped. Active states
	/// show their named sprite, while GONE and unknown codes hide it.
	/// </summary>
	void SetPlayerState(int svpos, int state)
	{
		int clientPos = GetClientPositionFromServerPos(svpos);
		
		GameObject goClientAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		
		if(goClientAvatar == null){
			return;
		}
		
		switch(state)
		{
		case STATE_PLAYER_GONE:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(false);
			break;
			
			
		case STATE_PLAYER_BO_CUOC:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(true);
			goClientAvatar.transform.Find("SpriteStatus").gameObject.GetComponent<UISprite>().spriteName = "tt_BoCuoc";
			break;
		
			
		case STATE_PLAYER_DUNG:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(true);
			goClientAvatar.transform.Find("SpriteStatus").gameObject.GetComponent<UISprite>().spriteName = "tt_Dung";
			break;
			
		case STATE_PLAYER_GAP_DOI:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(true);
			goClientAvatar.transform.Find("SpriteStatus").gameObject.GetComponent<UISprite>().spriteName = "tt_GapDoi";
			break;
			
		case STATE_PLAYER_LAY_BAI:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(true);
			goClientAvatar.transform.Find("SpriteStatus").gameObject.GetComponent<UISprite>().spriteName = "tt_LayBai";
			break;
		
			
		case STATE_PLAYER_TACH_BAI:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(true);
			goClientAvatar.transform.Find("SpriteStatus").gameObject.GetComponent<UISprite>().spriteName = "tt_TachBai";
			break;
					
		default:
			goClientAvatar.transform.Find("SpriteStatus").gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Loads the table backgrounds and points each seat's status sprite at the common atlas,
	/// starting with the stand image; SetPlayerState later changes only the sprite name.
	/// </summary>
	void OnEnable()
	{
		base.OnEnable ();
		AssetLoader.GetInstance ().SetImage (goBgr, "BlackjackBgrAtlas", "BlackjackBgr");
		AssetLoader.GetInstance ().SetImage (goBgrTbl, "BlackjackBgrAtlas", "HoaVanBan");
		
		for (int i = 0; i < 3; i++) {
			GameObject goClientAvatar = GameObject.Find ("Avatar" + i);
			AssetLoader.GetInstance ().SetImage (goClientAvatar.transform.Find ("SpriteStatus").gameObject, "BlackjackCommonAtlas", "tt_Dung");
		}
	}
}
