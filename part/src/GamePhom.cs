/*
 * Runs the client side of a Phom card table. It builds the deck, local-hand and effect panels,
 * registers the button groups, turns button clicks into session requests and applies each server
 * event from OnDispatch to the deck, the hand widget, balances and the visible buttons. SetOnTurn
 * is the common step after most events: it moves the avatar timer and, when the turn is the local
 * player's, picks the button group from the event that handed over the turn. The fields
 * mArrPhomPlayer, mUserOnTurn, mLastDropCardId, mGamePlaying and mMePlaying are read and written
 * across these paths. SetupLayoutPhom, called from Start, must finish before any event is handled,
 * because only it creates mDeck, mCard6h, mEffect and the button groups. ShowGameResult shows a
 * finished round and then either leaves the table or resets it for the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;

public class GamePhom : Gamb4Scene {

	/// <summary>
	/// Panel depths for the three panels built in SetupLayoutPhom: deck (10) under the local hand
	/// (14) under effects (15).
	/// </summary>
	private const int DEPTH_DECK = 10;

	private const int DEPTH_CARD_6h = 14;

	private const int DEPTH_EFFECT = 15;
	
	
	
	/// <summary>
	/// Button group ids passed to mActionBtnGroup.SetActiveGroup. CreateActionGroup gives each id
	/// its buttons, and GROUP_NONE shows none of them.
	/// </summary>
	private const int GROUP_NONE = -1;

	private const int GROUP_START = 111;

	private const int GROUP_READY = 1;
	
	private const int GROUP_NOT_READY = 2;

	private const int GROUP_END_GAME = 4;

	private const int GROUP_DROP = 5;

	private const int GROUP_DROP_U = 51;

	private const int GROUP_DRAW_CATCH = 6;

	private const int GROUP_HA = 7;
	
	private const int GROUP_GUI = 8;

	private const int GROUP_XEP_BAI = 10;
	
	
	
	/// <summary>
	/// Button ids stored in each ActionItem. ButtonActionClick switches on them.
	/// </summary>
	private const int ACTION_START = 1;

	private const int ACTION_READY = 2;
	
	private const int ACTION_NOT_READY = 3;

	private const int ACTION_DONE_GAME = 4;

	private const int ACTION_DROP = 5;

	private const int ACTION_DRAW = 6;

	private const int ACTION_CATCH = 7;

	private const int ACTION_HA = 8;

	private const int ACTION_GUI = 9;

	private const int ACTION_NO_GUI = 10;

	private const int ACTION_U = 11;

	private const int ACTION_SETTING = 12;

	private const int ACTION_XEP_BAI = 13;
	
	
	/// <summary>
	/// A point equal to this value is shown as "Cháy" instead of a number, both in SetPoint and in
	/// the status text in ShowGameResult.
	/// </summary>
	private const int CHAY_POINT = 1000;



	/// <summary>
	/// Players at the table, taken as the same list reference as StaticData.listPlayer. Lookups by
	/// username or client position scan it in order and return the first match.
	/// </summary>
	protected System.Collections.ArrayList mArrPhomPlayer;

	/// <summary>
	/// Player whose avatar timer is running. SetOnTurn restarts the timer only when the turn moves
	/// to a different user.
	/// </summary>
	protected string mUserOnTurn = string.Empty; 
	
	protected PhomDeck mDeck;

	protected CardDragDropScript mCard6h;

	protected long mTableBlind;

	protected bool mTestGame = false;

	private bool testvoice = false;

	/// <summary>
	/// Server seat of the local player. It stays 6 when the player list has no entry for the local
	/// user, and CalculateGamePostionMapping builds the seat mapping from it.
	/// </summary>
	public int serverPosFor6h;

	private int result = 1;

	/// <summary>
	/// Card most recently dropped on the table, or -1 before any. Catch actions look for hand cards
	/// that form a phom with it.
	/// </summary>
	private int mLastDropCardId = -1;
	
#region	--- OVERRIDE FUNCTIONS ---

	private object objectLockVoiceEvent = new object();

	/// <summary>
	/// Order matters here: the seat mapping is built before client positions are assigned, and the
	/// panels exist before a running round's cards are placed on them.
	/// </summary>
	public void SetupLayoutPhom(){
		//---Place 6th player----------
		mArrPhomPlayer = StaticData.listPlayer;
		// Returning here leaves mDeck, mCard6h and the button groups uncreated, so events that
		// reach OnDispatch afterwards have no panels to work on.
		if(null == mArrPhomPlayer && !mTestGame){
			return;
		}


		serverPosFor6h = 6; //Khởi tạo giá trị 
		if(null != mArrPhomPlayer){
			foreach (PhomPlayer bp in mArrPhomPlayer) {
				if(IsMe(bp.username)){
					serverPosFor6h = (int) bp.serverPos ;
					RallatorContext.GetInstance().mInfo.vipLevel = bp.vipLevel;
				}
			}
		}

		// Must run before the loop below, which reads mapServerPosToClientPos for every player.
		CalculateGamePostionMapping(serverPosFor6h);
		//------------------------------
		
		mGamePlaying = false;
		
		HideAllAvatar();
		if(null!=mArrPhomPlayer){
			foreach (PhomPlayer bp in mArrPhomPlayer) {
				// The table counts as playing if any one player is playing. That choice decides
				// between rebuilding the round and offering start or ready.
				if(bp.isPlaying){
					mGamePlaying = true;
				}
				int clientPos = (int) mapServerPosToClientPos[bp.serverPos];
				bp.clientPos = clientPos;
				
				ShowInfoOnAvatar(bp);
				if(bp.isHost){
					mHostName = bp.username;
				}
			}
		}
		// Runs after the loop so that mHostName is already set.
		CheckShowHostIcon();
		CreateActionGroup(); 
		GameObject goUIRoot = GameObject.Find("UI Root"); 
		//------- Xac dinh DECK
		GameObject goDeck = NGUITools.AddChild(goUIRoot);
		goDeck.name = "PanelDeck";
		UIPanel uiDeck = goDeck.AddComponent<UIPanel>();
		uiDeck.depth = DEPTH_DECK;
		
		mDeck = goDeck.AddComponent<PhomDeck>();
		// The deck animates toward avatars through this delegate, so mDeck needs no reference to
		// the scene.
		mDeck.GetAvatarScreenPos = GetAvatarScreenPosition;
		
		//--------  6th Card 
		GameObject goCard6h = NGUITools.AddChild(goUIRoot);
		goCard6h.name = "PanelCard6h";
		UIPanel uiCard6h = goCard6h.AddComponent<UIPanel>();
		uiCard6h.depth = DEPTH_CARD_6h;
		
		mCard6h = goCard6h.AddComponent<CardDragDropScript>();
		mCard6h.SetModePhom();
		
		// The deck reaches the hand widget only through these delegates, so mCard6h has to exist
		// before mDeck calls them.
		mDeck.Get6hCardPostion = mCard6h.GetCardPostion;
		mDeck.DestroyListCard6h = mCard6h.DestroyListCard;
		
		//------------------
		
		// ------------EFFECT
		GameObject goEffect = NGUITools.AddChild(goUIRoot);
		goEffect.name = "PanelEffect";
		UIPanel uiEffect = goEffect.AddComponent<UIPanel>();
		uiEffect.depth = DEPTH_EFFECT;
		
		mEffect = goEffect.AddComponent<EffectPanel>();
		mEffect.getAvatarScreenPos = GetAvatarScreenPosition;

		//----------
		//---- Hien thong tin ban choi ---- 
		mTableBlind = StaticData.tableBlind;		
		UpdateTableInfo();


		//---- Set trang thai cua bàn
		if (mGamePlaying) {
			// Joining a running round: all buttons are hidden and each playing seat gets its
			// dropped cards plus either its laid phoms or, if it has none, its caught cards.
			mActionBtnGroup.SetActiveGroup (GROUP_NONE); //Tat tat ca cac button

			//------ Put card to the table
			//Show card for all player
			foreach (PhomPlayer bp in mArrPhomPlayer) {
				if(bp.isPlaying){
					mDeck.SetPlayerOffHandCard(bp.clientPos,bp.lstCardIdDrop); //Hiển thị quan bai da ra
					if (bp.lstPhom.Count>0){ //Nếu là bài hạ thì hiển thị bài hạ
						mDeck.PlayerHaPhom(bp.clientPos,bp.lstPhom);
					}else{ //Không phải bài hạ thì là bài ăn
						mDeck.SetPlayerCatchedCard(bp.clientPos,bp.lstCardIdCatched);
					}
				}
			}

			goPhomCardLeft.SetActive(true);



			// A resumed session skips the "please wait" toast.
			if(!StaticData.isResume){
				ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
			}
			
		}else{
			// mGameState is 1 before a round, 2 on resume or at a new round, and 3 or 4 after
			// results depending on whether the local player's money change was positive.
			mGameState = 1;
			//Show Ready button
			if(this.AmIHost()){
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}else{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}

		// The resume flag is cleared before ResumeGame is requested, so a later setup does not
		// resume a second time.
		if(StaticData.isResume){
			mMePlaying = true;
			StaticData.isResume = false;
			RallatorContext.GetInstance().session.ResumeGame();
			mGameState = 2;
		}
		
		this.ShowBottomMenu(true);
		
		SetHuInfo(); 	
		
		if(mTestGame){
			TestGame(); 
		}
	}
	 
	
	
	public override void Start ()
	{
		base.Start ();
		//Cac giao dien o day
		SetupLayoutPhom();			
	}
	
	public override void OnConnectSuccess ()
	{
		// In test mode the base connect handler is skipped, so no game connection step runs.
		if(mTestGame){
			
		}else{
			//Kết nối đến game - PHOM
			base.OnConnectSuccess();  
		}
	}

	private void UpdateTableInfo(){
		// Produces text such as "<short game title>/ Cược:<formatted blind>".
		string tableInfo = string.Format("{0}/ Cược:{1}",RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode),RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind));
		SetTableInfo(tableInfo) ; 
	}
	
	public virtual void CreateActionGroup(){
		// One callback serves every group, so a single switch in ButtonActionClick handles all
		// button ids.
		ButtonBaseCallback buttonCallback = new ButtonBaseCallback(ButtonActionClick);
		//Tạo nhóm mặc định của Start
		List<ActionItem> lstAction = new List<ActionItem>();

		lstAction.Add(new ActionItem(ACTION_START,"Bắt đầu"));
		// The settings button is added with empty text and two extra flags. Its click opens the
		// host menu.
		lstAction.Add(new ActionItem(ACTION_SETTING,string.Empty,true,false));
		this.mActionBtnGroup.AddActionGroup(GROUP_START,lstAction,buttonCallback);
		
		// Tạo nhóm 2: READY
		List<ActionItem> lstReadyAction = new List<ActionItem>();
		
		lstReadyAction.Add(new ActionItem(ACTION_NOT_READY,"Bỏ sẵn sàng"));		
		this.mActionBtnGroup.AddActionGroup(GROUP_READY,lstReadyAction,buttonCallback);		 		
		// Tạo nhóm 3:  NOT_READY 
		List<ActionItem> lstNotReadyAction = new List<ActionItem>();
		lstNotReadyAction.Add(new ActionItem(ACTION_READY,"Sẵn sàng"));		
		this.mActionBtnGroup.AddActionGroup(GROUP_NOT_READY,lstNotReadyAction,buttonCallback);

		// Tạo nhóm 4:  END_GAME 
		List<ActionItem> lstEndGameAction = new List<ActionItem>();
		lstEndGameAction.Add(new ActionItem(ACTION_DONE_GAME,"Chơi tiếp")); 
		this.mActionBtnGroup.AddActionGroup(GROUP_END_GAME,lstEndGameAction,buttonCallback);


		// Tạo nhóm 5:  NHÓM DROP
		List<ActionItem> lstDropAction = new List<ActionItem>();	 
		lstDropAction.Add(new ActionItem(ACTION_DROP,"Đánh bài")); 
		// ACTION_XEP_BAI is added to several groups so the player can sort the hand while other
		// actions are offered.
		lstDropAction.Add(new ActionItem(ACTION_XEP_BAI,"Xếp bài"));		
		this.mActionBtnGroup.AddActionGroup(GROUP_DROP,lstDropAction,buttonCallback);



		// Tạo nhóm 51:  NHÓM DROP - u
		List<ActionItem> lstDropUAction = new List<ActionItem>();
		lstDropUAction.Add(new ActionItem(ACTION_U,"Ù")); 
		lstDropUAction.Add(new ActionItem(ACTION_DROP,"Đánh bài")); 
		lstDropUAction.Add(new ActionItem(ACTION_XEP_BAI,"Xếp bài"));		
		this.mActionBtnGroup.AddActionGroup(GROUP_DROP_U,lstDropUAction,buttonCallback);

		
		// Tạo nhóm 8:  NHÓM GUI
		List<ActionItem> lstGuiAction = new List<ActionItem>();		
		lstGuiAction.Add(new ActionItem(ACTION_GUI,"Gửi bài"));	 
		lstGuiAction.Add(new ActionItem(ACTION_NO_GUI,"Không gửi"));	
		this.mActionBtnGroup.AddActionGroup(GROUP_GUI,lstGuiAction,buttonCallback);
		
		// Tạo nhóm 6:  NHÓM 6H 
		List<ActionItem> lstDrawCatchAction = new List<ActionItem>();	 
		lstDrawCatchAction.Add(new ActionItem(ACTION_DRAW,"Bốc bài")); 
		lstDrawCatchAction.Add(new ActionItem(ACTION_CATCH,"Ăn quân"));		
		lstDrawCatchAction.Add(new ActionItem(ACTION_XEP_BAI,"Xếp bài"));	 
		this.mActionBtnGroup.AddActionGroup(GROUP_DRAW_CATCH,lstDrawCatchAction,buttonCallback);
		
		// Tạo nhóm 7:  NHÓM HA 
		List<ActionItem> lstHaAction = new List<ActionItem>();	 
		lstHaAction.Add(new ActionItem(ACTION_HA,"Hạ bài")); 
		lstHaAction.Add(new ActionItem(ACTION_XEP_BAI,"Xếp bài"));
		this.mActionBtnGroup.AddActionGroup(GROUP_HA,lstHaAction,buttonCallback);


		// Tạo nhóm 10:  NHÓM XEP_BAI 
		List<ActionItem> lstXepBaiAction = new List<ActionItem>();	  
		lstXepBaiAction.Add(new ActionItem(ACTION_XEP_BAI,"Xếp bài"));
		this.mActionBtnGroup.AddActionGroup(GROUP_XEP_BAI,lstXepBaiAction,buttonCallback);
	}			
	protected override int  GetClientPositionFromUsername (string username)
	{
		foreach (BasePlayer bp in mArrPhomPlayer) {
			if(username == bp.username){
				return bp.clientPos;
			}
		}
		// Returns -1 when no player has that username.
		return -1;
	}
	
	
	/// <summary>
	/// Most actions show a loading box and send one session request. OnDispatch clears every
	/// loading box as soon as any event arrives. Catch, send and drop check the selection on the
	/// client first and show a toast instead of sending.
	/// </summary>
	protected virtual void ButtonActionClick(GameObject goBtn){
		ButtonBaseScript btnBase = goBtn.GetComponent<ButtonBaseScript>(); 
		
		// Only the test branch of ACTION_XEP_BAI reads this list.
		List<int> lstDrawActionId = new List<int>(new int[]{1,2,3,4,5,6,7,8,9,10, ACTION_U}); //1 => 10 + u
		
		switch (btnBase.buttonId) {
		case ACTION_XEP_BAI: //Xep bai
            if (mTestGame)
            {
				mDeck.SetPlayerOnHandCard(9,lstDrawActionId); //Test xep bai offhand	
			}else{
				// Sorting runs in lay-down mode only while the lay-down group is showing.
				if(mActionBtnGroup.mCurrentGroup == GROUP_HA){
					mCard6h.XepBai(true);				
				}else{
					mCard6h.XepBai(false);
				}
			}
			break;
		case ACTION_SETTING:  
			this.ShowHostActionMenu();
			break;
		
		case ACTION_DRAW: //Boc bai			
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.PhomDrawCard();
			break;
		case ACTION_CATCH: //An quan		
			// Any non-null list is sent here, while CatchCard also requires exactly two cards.
			List<int> catched = mCard6h.GetListCardCanMakePhomWithACardId(mLastDropCardId);			
			if(null != catched){
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.PhomCatchCard(catched);
			}else{
				ShowToastMessage("Không thể ăn quân này");
			}
			break;
		case ACTION_HA: //Ha bai		
			// The best phoms after the player's selection are sent without a client-side check.
			List<List<int>> lstHaPhom = mCard6h.GetListPhomTotNhatSauKhiUserChon();
			
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.PhomHa(lstHaPhom);
			break;
		case ACTION_GUI: //Gui bai			
			List<int> lstGui = mCard6h.GetSelectedCard(); 
			if(lstGui.Count>0){
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.PhomGui(lstGui);
			}else{
				ShowToastMessage("Hãy chọn quân bài để gửi");
			}
			break;
		case ACTION_NO_GUI: //Khong gui			
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.PhomDenyGui();
			break;
		case ACTION_U: //u
			// Ù sends the best phoms of the whole hand, whatever is selected.
			lstHaPhom = mCard6h.GetListPhomTotNhat();				
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.PhomU(lstHaPhom);			
			break;
		case ACTION_DROP: //Danh bai		 
			List<int> lstSelected = mCard6h.GetSelectedCard();			
			// Exactly one lifted card is required. Zero or two or more cards show a toast instead.
			if(lstSelected.Count==1){
				int cardId = lstSelected[0];
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.PhomDropCard(cardId);
			}else{
				ShowToastMessage("Hãy nhấc một quân bài lên để đánh");
			}
			break;
		case ACTION_START:
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.StartGame();  
			break;
		case ACTION_READY:
			ShowDelayLoadingBox();
			// Ready and not-ready send the same toggle. The server's reply goes through
			// PlayerChangeReadyStatus, which swaps the two groups.
			RallatorContext.GetInstance().session.ToggleReady();  
			break;
		case ACTION_NOT_READY:
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.ToggleReady();
			break;
		// Resets the table locally in the same way as the end of ShowGameResult. A non-host then
		// sends a ready toggle on its own.
		case ACTION_DONE_GAME:
			mGamePlaying = false;
			mDeck.Reset();
			this.mCard6h.ClearCard();
			foreach (BasePlayer bp in mArrPhomPlayer) {
				if(!bp.isHost){
					this.PlayerChangeReadyStatus(bp.username,bp.isReady);
				}else{
					SetNameOnAvatar(bp.username); //Hien thi ten host chu ban
				}
			}
			if(this.AmIHost()){
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}else{			
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
			if(!this.AmIHost()){
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.ToggleReady();
			}
			break;
		}
	}
	
	/// <summary>
	/// Catches without a button: it sends only when exactly two hand cards form a phom with the
	/// last dropped card.
	/// </summary>
	public void CatchCard(){
		//Tự động an quan
		List<int> catched = mCard6h.GetListCardCanMakePhomWithACardId(mLastDropCardId);			
		if(null != catched && catched.Count == 2){
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.PhomCatchCard(catched);
		}else{
			ShowToastMessage("Không thể ăn quân này");
		}
	}

	

	 
	
	//------ Chi danh cho chu ban -----
	protected override void ButtonActionHostClick(int btnId)
	{
		base.ButtonActionHostClick(btnId);
		Debug.Log("------- Button Host Click:"+btnId);
		// Host menu ids: 1 opens the blind panel with the blind list, and the chosen value goes to
		// KoinBlindSet. 2 opens the kick dialog for the current players.
		switch (btnId) {
		case 1:
			List<long> blinds = RallatorUtil.GetListBlind();
			this.ShowPanelSetBlind(blinds,KoinBlindSet);
			break;
		case 2: 
			ShowKickDialog(this.mArrPhomPlayer);
			break;
		}
	}
	
	private void KoinBlindSet(long koin)
	{
		RallatorContext.GetInstance().session.SetBlind(koin);
	}
	
	/// <summary>
	/// Relies on the seat mapping built in SetupLayoutPhom. The new player is mapped to a client
	/// seat, appended to the list and shown.
	/// </summary>
	public void PlayerJoin(BasePlayer bp){ 
		int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
		bp.clientPos = clientPos;
		this.mArrPhomPlayer.Add(bp); 
		ShowInfoOnAvatar(bp);
	}
	
	protected override void PlayerChangeReadyStatus (string username, bool ready)
	{
		base.PlayerChangeReadyStatus (username, ready);
		BasePlayer bp = GetPlayer(username);
		bp.isReady = ready;
		// The host's buttons are left alone. A non-host local player sees the un-ready button
		// while ready and the ready button while not ready.
		if(IsMe(username) && !AmIHost()){
			if (ready){
				mActionBtnGroup.SetActiveGroup(GROUP_READY);
			}else{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}
	}
	
	protected BasePlayer GetPlayer(string username){
		foreach (BasePlayer bp in mArrPhomPlayer) {
			if(username == bp.username){
				return bp;
			}
		}
		return null;
	}
	
	
	protected override BasePlayer GetPlayer (int clientPos)
	{
		foreach (BasePlayer bp in mArrPhomPlayer) {
			if(clientPos == bp.clientPos){
				return bp;
			}
		}
		return null;
	}
	
	
	public override void OnDispatch (KEvent kEvent)
	{ 
		base.OnDispatch (kEvent);
		// Every event clears the loading boxes, so a pending request's box ends with whatever
		// event comes next.
		this.ClearAllLoadingBox();
		switch (kEvent.eventId) {
		case EventID.EVENT_PHOM_GET_POINT_RESPONSE: //Lay thong bao mac dinh
			SetHuInfo();
			break;
		case EventID.EVENT_PHOM_YOUR_CARD: //Lay danh sach bai
			// lstData holds a turn index, then sections ended by -1: action codes, lstOffHand,
			// lstHaPhom, then lstCatched ended by -2, then phom groups split by -2. For example
			// [2,57,-1,10,11,-1,20,-1,30,-2,1,2,3,-2,4,5,6] gives turn seat 6, actions {57},
			// lstOffHand {10,11}, lstHaPhom {20}, lstCatched {30} and lPhom [[1,2,3],[4,5,6]].
			CommonVectorValue cvv =  (CommonVectorValue) kEvent.dataObject;
			List<long> lstData = cvv.lstIntValue;
			// ct0 indexes these four server seats, so ct0 = 2 gives seat 6. A negative ct0 means
			// no player is on turn.
			int[] mappingPosition = new int[4] {0,9,6,3}; //client pos, server pos, 0,9,6,3; 
			int ct0 = (int) lstData[0];
			int drOnTurn = -1;
			if(ct0>=0){
				drOnTurn = mappingPosition[ct0];
			}
			
			int i = 1;
			List<int> lstActive = new List<int>();
			List<int> lstOffHand = new List<int>();
			List<int> lstHaPhom = new List<int>();
			List<int> lstCatched = new List<int>();
			
			// Each loop starts where the previous one stopped. If a section has no closing
			// separator, the later sections start at the end and stay empty.
			for (int pp=i;pp<lstData.Count;pp++){
				int card = (int) lstData[pp];
				if(card != -1){
					lstActive.Add((int)lstData[pp]);
					i = pp +1;
				}else{
					i = pp+1;
					break;
				}
			}
			
			for (int ii=i;ii<lstData.Count;ii++){
				int card = (int) lstData[ii];
				if(card != -1){
					lstOffHand.Add((int)lstData[ii]);
					i = ii +1;
				}else{
					i = ii+1;
					break;
				}
			}				
			for (int oo=i;oo<lstData.Count;oo++){
				int card = (int) lstData[oo];
				if(card != -1){
					lstHaPhom.Add((int)lstData[oo]);
					i = oo+1;
				}else{
					i = oo+1;
					break;
				}
			} 			
			//Chia phom 
			for (int uu=i;uu<lstData.Count;uu++){
				int card = (int) lstData[uu];
				if(card != -2){
					lstCatched.Add((int)lstData[uu]);
					i = uu +1;
				}else{
					i = uu+1;
					break;
				} 			
			} 

			//Mảng list phom replay
			List<List<int>> lPhom = new List<List<int>> ();
			
			List<int> lsPhom = new List<int> ();
			for (int j=i;j<lstData.Count;j++){
				int card = (int) lstData[j];				
				if (card == -2){
					lPhom.Add(lsPhom);
					lsPhom = new List<int>();
				}else{					
					lsPhom.Add(card);
				}
				// Keeps the last group when the data ends without a -2. A -2 at the very end never
				// adds an empty group.
				if(j==lstData.Count-1 && lsPhom.Count>0){
					lPhom.Add(lsPhom);
				}
				
			}
			
			if(drOnTurn>=0){				
				int clientPost = (int) mapServerPosToClientPos[drOnTurn];				
				BasePlayer bp = GetPlayer(clientPost);
				this.SetOnTurn(bp.username);
				if(IsMe(bp.username)){
					// When the local player is on turn, the first code found in this order picks
					// the group: 55, then 57, 58 and 61.
					if(lstActive.Contains(55)){//Default
						mActionBtnGroup.SetActiveGroup(GROUP_DRAW_CATCH); 
					}else if(lstActive.Contains(57)){//Drop : sau luot boc
						mActionBtnGroup.SetActiveGroup(GROUP_DROP); 						
					}else if(lstActive.Contains(58)){//Ha
						// Sorts the hand in lay-down mode after 0.8 seconds while the lay-down
						// group shows at once.
						StartCoroutine(XepPhomDeHaWithDelay(0.8f));
						mActionBtnGroup.SetActiveGroup(GROUP_HA); 
					}else if(lstActive.Contains(61)){//Gui 
						mActionBtnGroup.SetActiveGroup(GROUP_GUI); 
					}
				}
			}			
			
			mCard6h.InitCard(lstOffHand,false);
			// lPhom is used only here: caught cards are marked in the hand only when no phom
			// groups came with the data.
			if(lPhom.Count == 0){
				foreach (int card in lstCatched) {
					mCard6h.SetCatchedCard(card);
				}
			}
			// lstHaPhom is placed as the seat-6 pile on the deck, while lstOffHand goes into the
			// hand widget.
			mDeck.SetPlayerOffHandCard(6, lstHaPhom);
			
			//Put điểm cao nhất vào để biết show button ù
			List<string> lst = cvv.lstStringValue;    
			if(lst.Count>0){
				string s = (string) lst[0];
				int outValue;
			    // A non-numeric first string leaves mLastDropCardId unchanged.
			    bool bOutValue = int.TryParse(s, out outValue);				     
				if(bOutValue){
					mLastDropCardId =  outValue;					
				}
					    
			} 
			//Hien thi nut U
			if(drOnTurn>=0){
				int clientPost = (int) mapServerPosToClientPos[drOnTurn];				
				BasePlayer bp = GetPlayer(clientPost);
				if(IsMe(bp.username)){
					List<List<int>> lstHa = mCard6h.GetListPhomTotNhat();
					int total = 0;
					foreach (List<int> lstc in lstHa) {
						total += lstc.Count;
					}
					bool enableUButton = false;
					if(total >=9){
						enableUButton = true;
					}
					if(enableUButton){
						mActionBtnGroup.SetActiveGroup(GROUP_DROP_U); 
					}
				}					
			}
			break;
		case EventID.EVENT_PHOM_CHANGE_HOST: //Thay doi chu ban
			
			// Strings are [old host, new host, player on turn]. An integer 1 as the first number
			// marks the old host as kicked.
			CommonVectorValue commonValue =  (CommonVectorValue) kEvent.dataObject;
			List<string> lsString = commonValue.lstStringValue;
			List<long> lsLongValue = commonValue.lstIntValue;
			
			string oldHost = lsString[0];
			string tenchuban = lsString[1];
			string onTurn = lsString[2];
			if(IsMe(tenchuban) && !IsMe(mHostName)){
				//The player is new host
				ShowToastMessage("Bạn đã thành chủ bàn",2f);
			}
			mHostName = tenchuban;
			CheckShowHostIcon();
			
			long reason = lsLongValue[0];
			bool isKicked = (reason ==1);
			 
			// If the local player is the kicked old host, the scene returns to the table list. If
			// the local player is the old host but was not kicked, nothing more happens here.
			if(IsMe(oldHost)){ 
				if(isKicked){
				 	StaticData.isKicked = true;
				 	Application.LoadLevel("SceneTables");
				}
			}else{
				
				if(isKicked){
					string kickMsg = string.Format("{0} đã bị kick",GetPlayer(oldHost).screenName);
					ShowToastMessage(kickMsg);
				}
							
				foreach (BasePlayer bp in this.mArrPhomPlayer) {
					if(bp.username==oldHost){						
						this.PlayerLeaveTable(bp.clientPos);
						// The break matters: removing from the ArrayList inside foreach would
						// throw on the next iteration.
						this.mArrPhomPlayer.Remove(bp);
						break;
					}
				}
				
				foreach (BasePlayer b in this.mArrPhomPlayer) {			
					b.isHost = (b.username == tenchuban);
					if(b.isHost ){
						this.SetNameOnAvatar(b.username);
					}
				}
				if(!mGamePlaying){
					//Show active menu for host new
					if(this.AmIHost() && mActionBtnGroup.mCurrentGroup!=GROUP_END_GAME){				
				 		mActionBtnGroup.SetActiveGroup(GROUP_START);
				 	}
				}else{
					// Passing EVENT_PHOM_CHANGE_HOST makes SetOnTurn offer draw or catch if the
					// turn is the local player's.
					this.SetOnTurn(onTurn,EventID.EVENT_PHOM_CHANGE_HOST);
				}
			}
			break;
		case EventID.EVENT_PHOM_USER_JOIN: //Player tham gia ban choi
			JoinTableResponse resp = (JoinTableResponse) kEvent.dataObject;
			// Only the first parsed player is added.
			ArrayList data = TablesScene.ParseListPlayer(resp);
			if(data.Count>0){
				BasePlayer bp = (BasePlayer) data[0];
				this.PlayerJoin(bp);			
			}			
			break;
		case EventID.EVENT_PHOM_BLIND_CHANGE: //Player thay đổi mức cược
			CommonVectorValue blindChange =  (CommonVectorValue) kEvent.dataObject;
			List<long> lsBlind = blindChange.lstIntValue;
			// A blind change clears the deck and the hand before showing the new blind.
			mTableBlind = lsBlind[0];
			UpdateTableInfo();
			mDeck.Reset();
			mCard6h.ClearCard();
			SoundMng.GetInstance().PlaySoundBlindChange();
			string s2 = string.Format("Bàn thay đổi mức cược mới : {0}",mTableBlind);
			ShowToastMessage(s2);
			Debug.Log (s2);
			break;
		case EventID.EVENT_PHOM_START_NEW_ROUND:	//Bat dau van moi
			// New round: every player is marked playing and not ready, the hand is dealt from the
			// numbers, and the first string names the player on turn.
			mGameState = 2;	
			this.HidePoint();
			mGamePlaying = true;
			mMePlaying = true;
			this.goPhomCardLeft.SetActive(true);
			// Cleared so that SetOnTurn restarts the timer even if the same player starts again.
			mUserOnTurn = string.Empty;
			CommonVectorValue start =  (CommonVectorValue) kEvent.dataObject;
			List<long> lstCardIds = start.lstIntValue;
			List<string> lUsers = start.lstStringValue;
			string usernameCN = lUsers[0];
			
			foreach (BasePlayer bp in mArrPhomPlayer) {
				bp.isReady = false;
				bp.isPlaying = true;
				this.SetNameOnAvatar(bp.username);
			}
			SoundMng.GetInstance().PlaySoundDeal10();
			mCard6h.InitCard(RallatorUtil.ConvertListLongToInt(lstCardIds));
			this.SetOnTurn(usernameCN,kEvent.eventId);
			break;
		case EventID.EVENT_PHOM_HA_BAI_SUCCESS: 
			// The sort runs at 0.8 seconds and the lay-down group appears at 1.5 seconds.
			StartCoroutine(XepPhomDeHaWithDelay(0.8f));
			StartCoroutine(ShowGroupHaWithDelay(1.5f));
			break;
		case EventID.EVENT_PHOM_GUI_CARD_SUCCESS: //Gui phai thanh cong
			StartCoroutine(MoveUpCardGuiWithDelay(1f));
			break;
		case EventID.EVENT_PHOM_DROP_CARD://Na ra quan bai
			// Strings are [dropper, next turn] and the first number is the card. If the local
			// player both dropped and holds the turn, all buttons are hidden.
			CommonVectorValue drop =  (CommonVectorValue) kEvent.dataObject;
			List<long> lstDrop = drop.lstIntValue;
			List<string> dropUsers = drop.lstStringValue;
			string userDrop = dropUsers[0];
			string userTurn = dropUsers[1];
			int cardId = (int) lstDrop[0];
			mLastDropCardId = cardId;
			SoundMng.GetInstance().PlaySoundDanhBai();
			if(IsMe(userDrop) && IsMe(userTurn)){
				this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}else{
				this.SetOnTurn(userTurn,kEvent.eventId);
			}
			int clientPosDrop = GetPlayer(userDrop).clientPos;
			List<int> catched = mCard6h.GetListCardCanMakePhomWithACardId(mLastDropCardId);			
			// The card is highlighted as catchable only for the next player, when that is the
			// local player and not the dropper, and exactly two hand cards fit with it.
			if(null != catched && catched.Count == 2 && IsMe(userTurn) && !IsMe(userDrop) ){
				mDeck.PlayerDropCard(clientPosDrop,cardId,true);	
			}else{
				mDeck.PlayerDropCard(clientPosDrop,cardId,false);	
				mDeck.HideCardCanCatch();
			}			
			break;
		case EventID.EVENT_PHOM_DRAW_CARD: //Boc bai
			// The first number is the drawn card, given only to the hand widget at seat 6. The
			// optional second number goes to SetOnTurn as nextEventId, and a positive value sends
			// it down the lay-down path.
			this.mDeck.HideCardCanCatch();
			CommonVectorValue draw =  (CommonVectorValue) kEvent.dataObject;
			List<long> lstDraw = draw.lstIntValue;
			List<string> drawUsers = draw.lstStringValue;
			SoundMng.GetInstance().PlaySoundBocBai();
			string userDraw = drawUsers[0];
			int cardDraw = -1;
			if(lstDraw.Count>=1){
				 cardDraw = (int) lstDraw[0];
			}
			int firstDrawCard = -1;
			if(lstDraw.Count>=2){
				firstDrawCard = (int) lstDraw[1];
			}
			int clientPosDraw = GetPlayer(userDraw).clientPos;
			if(clientPosDraw == 6){
				mCard6h.DrawCard(cardDraw);
			}else{
				mDeck.PlayerDrawCard(clientPosDraw);
			}
			this.SetOnTurn(userDraw,kEvent.eventId,firstDrawCard);
			break;
		case EventID.EVENT_PHOM_CATCH_CARD: //Catched
			// Number layout: [0] card, [1] dropper's loss, [2] catcher's balance, [3] dropper's
			// balance, [4] seat for the card move or -1, [5] catcher's gain, optional [6] max
			// point, optional [7] 1 for the "chốt" effect. Strings are the catcher and then the
			// two users of the move.
			CommonVectorValue catchCard =  (CommonVectorValue) kEvent.dataObject;
			List<long> lstDataCatch = catchCard.lstIntValue;
			List<string> catchUsers = catchCard.lstStringValue;
			string catchUser = catchUsers[0];
			int catchedCard = (int) lstDataCatch[0];
			long droppedUserLostMoney = lstDataCatch[1];
			long userBalance = lstDataCatch[2];
			long droppedUserBalance = lstDataCatch[3];		
			long userCatchMoney = lstDataCatch[5];	
			int pos2Move = (int) lstDataCatch[4]; //Vi tri card 2 phom
			int catchtedPointMax = -1;
			bool isFirstCathced = false; //Set One an chot			
			if(lstDataCatch.Count >= 7){ //Check thêm mảng nó có chứa giá trị không
				catchtedPointMax = (int) lstDataCatch[6]; //Số điểm cao nhất được ăn trong list catch
			}
			if(lstDataCatch.Count >= 8){ //Check thêm mảng nó có chứa giá trị không
				isFirstCathced = (lstDataCatch[7]==1?true:false);
			}
			int user2Clientpos = GetPlayer(catchUser).clientPos;
			// The dropper's seat is found from the pile that holds the card, so this runs before
			// the card is removed below.
			int drop2Clientpos = this.mDeck.FindPosOfPlayerHasDropCard(catchedCard);;
			if(isFirstCathced){
				this.mEffect.AddOnAvatarEffectToPos(user2Clientpos,"stt_an_chot");
				this.mEffect.AddOnAvatarEffectToPos(drop2Clientpos,"stt_chot");
			}


			UpdatePlayerBalance(user2Clientpos,userBalance);
			UpdatePlayerBalance(drop2Clientpos,droppedUserBalance); 
			this.mEffect.AddKoinEffectToPos(user2Clientpos,userCatchMoney);
			// The dropper's loss arrives as a positive number and is shown negated.
			mEffect.AddKoinEffectToPos(drop2Clientpos,-droppedUserLostMoney);
			SoundMng.GetInstance().PlaySoundAnQuan();
			if(user2Clientpos != 6){
				this.mDeck.PlayerCatchedCard(user2Clientpos,drop2Clientpos,catchedCard);
			}else{

				// For the local catcher, the card leaves the dropper's pile and its screen
				// position is passed on so the hand widget can animate it in.
				Vector2 posn = mDeck.RemoveOffHandCard(drop2Clientpos,catchedCard);
				mCard6h.CatchCard(catchedCard,posn); // Quan bai duoc nem xuong chia cho players				 
			}
			
			//------Chia doi mot quan bai 
			if(pos2Move!=-1){ 
				string c1u = catchUsers[1];
				string c2u = catchUsers[2];
				int clientPos1 = GetPlayer(c1u).clientPos;
				int clientPos2 = GetPlayer(c2u).clientPos;
				mDeck.ChuyenCard(pos2Move,clientPos1,clientPos2);
			}
			// The max point is passed as nextEventId, so a positive value opens the lay-down path
			// in SetOnTurn.
			this.SetOnTurn(catchUser,kEvent.eventId,catchtedPointMax);
			break;
		case EventID.EVENT_PHOM_HA_PHOM_DONE: //Hạ phỏm hoàn tất hạ xong
			PhomListBo phomHaBai = (PhomListBo) kEvent.dataObject;
			string userHa = phomHaBai.userHa;
			string turnHa = phomHaBai.turn;   
			Debug.Log("EVENT_PHOM_HA_PHOM_DONE="+turnHa);
			List<List<int>> lstHaDone = new List<List<int>>(); //Hạ 
			List<CommonVectorValue> lstCT = phomHaBai.listPhom;
			foreach (CommonVectorValue item in lstCT) {
				List<long> cardsHa = item.lstIntValue;
				lstHaDone.Add(RallatorUtil.ConvertListLongToInt(cardsHa));
			}
			
			int clientPosHa = GetPlayer(userHa).clientPos;

			// An empty lay-down from a seat that has laid nothing before shows the "stt_chay"
			// effect.
			if(lstHaDone.Count==0 && !mDeck.IsPlayerAtPosHasHaPhom(clientPosHa)){
				mEffect.AddOnAvatarEffectToPos(clientPosHa,"stt_chay");
			}

			if(lstHaDone.Count>0){      
				SoundMng.GetInstance().PlaySoundHaBai();
				// Seat 6 goes through Player6hHaPhom so the cards come from the local hand widget.
				if(clientPosHa==6){
					this.mDeck.Player6hHaPhom(lstHaDone);
				}else{
					this.mDeck.PlayerHaPhom(clientPosHa,lstHaDone);
				}
			}
			

			if(userHa.Equals(string.Empty)){
				this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}else{ 
				// The turn string is parsed as an integer and passed as nextEventId. A positive
				// value makes SetOnTurn open the send-card step.
				this.SetOnTurn(userHa,kEvent.eventId,int.Parse(phomHaBai.turn));
			} 
			break;
		case EventID.EVENT_PHOM_GUI_CARD: //Gửi bài cho partner
			PhomSendCardResponse gui = (PhomSendCardResponse) kEvent.dataObject;
			string guiUser = gui.username;
				
			string newTurnGui = gui.turn;
			
			List<PhomSendCard> giveDatas = gui.lstSendCard; 
			int guiClientPos = GetPlayer(guiUser).clientPos;
			SoundMng.GetInstance().PlaySoundDanhBai();
			foreach (PhomSendCard item in giveDatas) { 
				string guiToUser = item.toUser; 
				List<int> lstIntVal = item.lstCardId; 
				// Each recipient's cards are sorted ascending before the deck animates them from
				// sender to recipient.
				lstIntVal.Sort();//Sap xep lai
				int guiToClientpost = GetPlayer(guiToUser).clientPos;
				this.mDeck.PlayerGuiCard(guiClientPos,guiToClientpost,lstIntVal); 
			}
			if (newTurnGui == string.Empty) {
				this.mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			} else {
				this.SetOnTurn(newTurnGui,kEvent.eventId);
			}
			break;
		case EventID.EVENT_PHOM_WINNER_GET_POINT :	//Ket qua choi
			this.StopAllAvatarRunTime();
			// Clearing mMePlaying stops SetOnTurn from showing the sort group while others play.
			mMePlaying = false;
			GambResultResponse result = (GambResultResponse) kEvent.dataObject;
			List<GambPlayerResult> lstResult = result.lstResult; 
			 
			StartCoroutine(ShowGameResult(lstResult)); 
			break;
		}
	}

	 
	
	//-------------------------------------------


	
	public IEnumerator MoveUpCardGuiWithDelay(float delay){
		yield return new WaitForSeconds(delay);			
		this.mActionBtnGroup.SetActiveGroup(GROUP_GUI);
		// Suggests hand cards that fit the partner phoms the deck keeps, after the send group
		// appears.
		this.mCard6h.SuggestCardGui( mDeck.mLstPhomOfPartner);
	}
	
	public IEnumerator XepPhomDeHaWithDelay(float delay){
		yield return new WaitForSeconds(delay);			
		mCard6h.XepBai(true);
	}
	
	public IEnumerator ShowGroupHaWithDelay(float delay){
		yield return new WaitForSeconds(delay);
		this.mActionBtnGroup.SetActiveGroup(GROUP_HA); 
	} 
	 
	/// <summary>
	/// Hides the card counter, buttons and menu, waits 2 seconds, shows every player's result,
	/// waits 4 more seconds, then either leaves the table if an exit was registered or resets it
	/// the same way ACTION_DONE_GAME does.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult){ 
		goPhomCardLeft.SetActive(false);
		base.mActionBtnGroup.SetActiveGroup(GROUP_NONE); 
		this.ShowBottomMenu(false);            
		yield return new WaitForSeconds(2f);
		 
		foreach (GambPlayerResult result in arrResult) {
			int point = result.point;
			string usn = result.username;
			long blc = result.balance;
			long diff = result.money;  
			if(IsMe(usn)) {
				ShowDefaultChat(true,(diff>0));
				if(diff>0){
					SoundMng.GetInstance().PlaySoundWin(); 
					this.mGameState = 3;
				}else{
					this.mGameState = 4;
				}
			}
			List<int> arrCardId = result.lstCardId;   
			
			int rankPosition = (int) result.position;
			int bigWinner = result.bigWinner;
			bool isDen = false;
			bool isU = false;
			bool isU_Khan = false;
			bool isU_3K = false;
			bool isU_4K = false;
			bool isU_Tron = false;
			bool is_Chay = false;

			
			// bigWinner is a bit set: 1 đen, 2 ù, 4 ù khan, 8 ù 3k, 16 ù 4k, 32 ù tròn. For
			// example 10 = 8|2 sets isU and isU_3K, and the chain below shows only "stt_u_3k".
			isDen = ((bigWinner & 1) == 1);
			isU = ((bigWinner & 2) == 2);
			isU_Khan = ((bigWinner & 4) == 4);
			isU_3K = ((bigWinner & 8) == 8);
			isU_4K = ((bigWinner & 16) == 16);
			isU_Tron = ((bigWinner & 32) == 32);
			
			BasePlayer bp = GetPlayer(usn);
			if(null!=bp) {
				
				int pos = bp.clientPos;

				this.SetPoint(pos,point);
				
				// Only these four client seats get effects. Seat 6's cards are not placed on the
				// deck because they are in the hand widget.
				if(pos==0 || pos==3 || pos==9 || pos==6){
					this.mEffect.AddKoinEffectToPos(pos,diff);
					this.UpdatePlayerBalance(pos,blc);
					if(pos!=6){
						mDeck.SetPlayerOnHandCard(pos,arrCardId);										
					}
					
					// "stt_no1" needs a positive money change and none of the ù, 3k, 4k or khan
					// flags.
					if(diff>0 && (!isU && !isU_3K && !isU_4K && !isU_Khan) ){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_no1");
					}
					
					if(isDen){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_den");
					}
					
					if(isU_4K){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_u_4k");
					}else if(isU_3K){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_u_3k");
					}else if(isU){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_u");
					}else if(isU_Khan){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_u_khan");
					}else if(isU_Tron){
						this.mEffect.AddOnAvatarEffectToPos(pos,"stt_u_tron");
					}
					// Rank effects and point text appear only when no ù or đen flag is set. Ranks
					// -1, -2 and -3 show no2, no3 and no4. A point of 0 leaves the status empty,
					// and CHAY_POINT shows "Cháy" with no rank effect.
					if( !isU && !isU_3K && !isU_4K && !isU_Tron && !isU_Khan && !isU_Khan && !isDen ){

						string tmp = string.Empty;
						
						if(point!=CHAY_POINT){
							switch (rankPosition){
							case -1:
								this.mEffect.AddOnAvatarEffectToPos(pos,"stt_no2");
								break;
							case -2:
								this.mEffect.AddOnAvatarEffectToPos(pos,"stt_no3");
								break;
							case -3:
								this.mEffect.AddOnAvatarEffectToPos(pos,"stt_no4");
								break;
							}
							if(point>0){
								tmp = point+ " điểm"; 
							}
						}else{
							is_Chay = true;	
							tmp = "Cháy"; 
						}
						SetStatusOnAvatar(usn,tmp);
					}
					
				}
			} 
		}
		yield return new WaitForSeconds(4f);	
		this.ShowBottomMenu(true); //Hiện thanh menu
		this.ShowDefaultChat(false,false);	
		this.HidePoint();	 
		if(isRegExit) { 
			this.ProcessRequestLeaveTable();            
		}else{
			mGamePlaying = false;
			mDeck.Reset();
			this.mCard6h.ClearCard();
			foreach (BasePlayer bp in this.mArrPhomPlayer) {
				if(!bp.isHost){
					this.PlayerChangeReadyStatus(bp.username,bp.isReady);
				}else{
					SetNameOnAvatar(bp.username); //Hien thi ten host chu ban
				}
			}
			
			if(this.AmIHost()){
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}else{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
			
			if(!this.AmIHost()){
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.ToggleReady();
			}
		}

		
	} 
	
	/// <summary>
	/// Moves only the timer and mUserOnTurn and changes no buttons. An empty turn returns at once.
	/// </summary>
	public void SetOnTurn(string turn){
		if(turn==string.Empty)
			return ;
		if(mUserOnTurn != turn){
			this.StopAllAvatarRunTime();		
			this.StartAvatarRunTime(GetPlayer(turn).clientPos);
		}  
		mUserOnTurn = turn;  
	}
	
	public void SetOnTurn(string turn,int lastEventId){
		SetOnTurn(turn,lastEventId,-1);
	}
	
	/// <summary>
	/// An empty turn returns before mUserOnTurn changes. When the turn is the local player's,
	/// lastEventId picks the group, and nextEventId is -1 unless the caller passed a server value.
	/// </summary>
	public void SetOnTurn(string turn,int lastEventId, int nextEventId)
	{	 
		if(turn.Equals(string.Empty))
			return;
		if(mUserOnTurn != turn){
			this.StopAllAvatarRunTime();		
			this.StartAvatarRunTime(GetPlayer(turn).clientPos);
		}
		mUserOnTurn = turn; 	
		if(this.IsMe(turn)){

			switch (lastEventId) {
			// At the start of a round, 9 or more cards in the best phoms, such as 3+3+3, gives
			// DROP_U. Anything less gives DROP.
			case EventID.EVENT_PHOM_START_NEW_ROUND: 
				//Kiểm tra số quân ăn được, >=9 thì chọn U, không thì Drop
				
				List<List<int>> lstHa = mCard6h.GetListPhomTotNhat();
				int total = 0;
				foreach (List<int> lstc in lstHa) {
					total += lstc.Count;
				}
				bool enableUButton = false;
				if(total >=9){
					enableUButton = true;
				}
				if(enableUButton){
					mActionBtnGroup.SetActiveGroup(GROUP_DROP_U); 
				}else{
					mActionBtnGroup.SetActiveGroup(GROUP_DROP); 
				}
				break;
			case EventID.EVENT_PHOM_CATCH_CARD:	//Luot danh cua chinh minh
			case EventID.EVENT_PHOM_DRAW_CARD :
				//Kiểm tra số quân ăn được, >=9 thì chọn U, không thì Drop
				List<List<int>> lstHa2 = mCard6h.GetListPhomTotNhat();
				int total2 = 0;
				foreach (List<int> lstc in lstHa2) {
					total2 += lstc.Count;
				}
				bool enableUButton2 = false;
				if(total2 >=9){
					enableUButton2 = true;
				}
				if(enableUButton2){
					mActionBtnGroup.SetActiveGroup(GROUP_DROP_U); 
				}else{
					// A positive nextEventId after a draw or catch hides the buttons, then sorts
					// for lay-down and shows the lay-down group at 0.5 seconds.
					if(nextEventId>0){ //chia phom khong dan den trang thai drop
						this.mActionBtnGroup.SetActiveGroup(-1); //Tạm ko cần show button bài 
				        StartCoroutine (XepPhomDeHaWithDelay (0.5f));
				        StartCoroutine (ShowGroupHaWithDelay (0.5f)); // Show group ha phom
					}else{
						mActionBtnGroup.SetActiveGroup(GROUP_DROP); 
					}
				}
				break;
				 
			case EventID.EVENT_PHOM_DROP_CARD://Den thoai an hoac boc
			case EventID.EVENT_PHOM_CHANGE_HOST://Den thoai an hoac boc
				// After someone else's drop, or a host change, the local player may draw or catch.
				mActionBtnGroup.SetActiveGroup(GROUP_DRAW_CATCH); 
				break;
			case EventID.EVENT_PHOM_GUI_CARD: //Sau khi gui bai xong
				mActionBtnGroup.SetActiveGroup(GROUP_DROP); 
				break;
				
			case EventID.EVENT_PHOM_HA_PHOM_DONE: //Sau khi ha bai xong
				// A positive value opens the send step after 1 second. Otherwise the player drops
				// next.
				if(nextEventId>0){ //Neu con cay thi show gui
					StartCoroutine(MoveUpCardGuiWithDelay(1f));
				}else{
					mActionBtnGroup.SetActiveGroup(GROUP_DROP); 
				}
				break; 
			// Any other event that gives the local player the turn offers only sorting.
			default:
				//Chưa đến lượt mình, hiển thị group xếp bài
				mActionBtnGroup.SetActiveGroup(GROUP_XEP_BAI); 
				break;
			}
		}else if (mMePlaying) {
			//Chưa đến lượt mình, hiển thị group xếp bài
			mActionBtnGroup.SetActiveGroup(GROUP_XEP_BAI); 
		}
	}
	
	//-------------- Test Game --------
	private void TestGame(){
		mCard6h.ClearCard(); 
		// Test hand with card 51 marked as caught. The log lists the hand cards that form a phom
		// with card 49.
		mCard6h.InitCard(new List<int>{13,14,15,43,47,51,41,45,46});
		mCard6h.SetCatchedCard(51);
		List<int> l = mCard6h.GetListCardCanMakePhomWithACardId(49);
		string strr = string.Empty;
		foreach (int card in l) {
			strr += ""+card+"-";
		}
		Debug.Log("------make phom = "+strr);
	}
	//-------------------------------
	
	
	private void SetPoint(int clientPos,int point){
		// Shows the point object for a seat. CHAY_POINT shows "Cháy", 0 shows "Ù", and any other
		// value such as 12 shows "12 Điểm" on its child named "Label". A seat with no object is
		// skipped.
		GameObject go = (GameObject) this.mapClientPosToPoint[clientPos];

		if(go!=null){
			go.SetActive(true);
			string ptStr = string.Empty;
			if(point == CHAY_POINT){
				ptStr = "Cháy";
			}else if(point == 0){
				ptStr = "Ù";
			}else{
				ptStr = ""+ point +" Điểm";
			} 

			go.transform.Find("Label").gameObject.GetComponent<UILabel>().text = ptStr;
		} 
	}
	
	private void HidePoint(){
		// Hides every seat's point object. This runs at a new round and after the result display.
		foreach (GameObject go in this.mapClientPosToPoint.Values) {			
			go.SetActive(false);
		}
	}
	
#endregion
}
