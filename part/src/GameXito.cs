/*
 * Runs a five-seat card table scene in Unity and NGUI. At start it builds seat avatars, an action
 * button group, a deck panel and an effect panel, then keeps them in step with server events that
 * arrive through OnDispatch. Server seat numbers are rotated so the local player's seat (srv6hPos,
 * -1 while standing) is drawn at the bottom. GetTblPs, GetAvatarPokerScreenPosition and
 * layoutAvatar all share this rotation. The player list mArrPokerPlayer is shared with StaticData,
 * and buy-in, join, stand-up and logout events change it. Button clicks send check, call, bet or
 * fold requests through the session, and the server's echo of each action then updates avatars,
 * chips and the pot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;

public class GameXito : GambCommon {
	
	private const int DEPTH_CARD_6h = 10;
	/// <summary>
	/// Panel depths: the action panel (20) sits above the effect panel (11), which sits above the
	/// deck panel, set to 1 in SetupLayoutPoker.
	/// </summary>
	private const int DEPTH_EFFECT = 11;
	private const int DEPTH_ACTION_PANEL = 20;

	private const int BOX_CONFIRM_QUIT = 1;
	
	public const int POS_6H = 0;
	
	public const int GROUP_TEST = 7;
	
	/// <summary>
	/// Group ids passed to mActionBtnGroup.SetActiveGroup. GROUP_NONE is set whenever the local
	/// player has no move to make, and GROUP_PLAY only on the local player's turn.
	/// </summary>
	public const int GROUP_PLAY = 0;
	public const int GROUP_NONE = -1;
	public const int GROUP_WAITING = 1;
	
	public const int ACTION_TEST = 11;
	
	/// <summary>
	/// Button ids. Check and call share one button and raise and bet share another; on each turn
	/// the label of the first is swapped according to the turn type.
	/// </summary>
	public const int ACTION_FOLD = 0;
	public const int ACTION_CHECK_OR_CALL = 1;
	public const int ACTION_RAISE_OR_BET = 2;
	public const int ACTION_OK = 3;
	
	public const string TXT_ACTION_FOLD = "Úp bỏ";
	public const string TXT_ACTION_CHECK = "Bỏ tố";
	public const string TXT_ACTION_CALL = "Theo";
	public const string TXT_ACTION_RAISE = "Tố";
	public const string TXT_ACTION_BET = "Cược";
	
	/// <summary>
	/// Durations passed to SetTotalTimeRun for the card-choice phase and for a betting turn.
	/// </summary>
	private const int TIME_CHOOSE_CARD = 8;
	private const int TIME_TURN = 30;
	
	protected string mHostName = string.Empty;
	protected bool mGamePlaying;
	/// <summary>
	/// Set when a deal includes the local seat and cleared by the result, stand-up and logout
	/// events; while it is true, leaving the table asks for confirmation first.
	/// </summary>
	protected bool mMePlaying;
	
	private const int MAX_PLAYER = 5;
	
	public string PREFIX_AVATAR = "Avatar_";
	/// <summary>
	/// Screen positions indexed by client-relative seat: 0 is the bottom (local player), 1 left, 2
	/// and 3 top, 4 right. The array needs MAX_PLAYER entries because every rotation indexes it
	/// modulo MAX_PLAYER.
	/// </summary>
	private Vector2[] mSittingPos = new Vector2[] {
		new Vector2(0,-210),
		new Vector2(-560,20),
		new Vector2(-280,260),
		new Vector2(280,260),
		new Vector2(560,20)
	};
	
	protected EffectPokerPanel mEffect = null;
	protected ActionButtonGroup mActionBtnGroup;
	protected ArrayList mArrPokerPlayer;
	
	public string poker_wait_next_game 		= "Ván bài sẽ bắt đầu trong giây lát.";
	public string poker_wait_next_game_2 	= "Bàn đang chơi. Hãy chờ ít phút.";
	public string poker_wait_and_sit 		= "Hãy chọn vị trí để ngồi xuống bàn chơi.";
	public string poker_wait_player_to_play_next_game 		= "Hãy đợi người khác vào bàn để ván chơi bắt đầu";
	
	/// <summary>
	/// Table stake. It defaults to 1000 when StaticData holds zero or less, and the buy-in range in
	/// ClickOnAvatar is derived from it.
	/// </summary>
	public long mBlind;
	
	public GameObject goMyAVatar;
	
	public GameObject xitoType = null;
	
	/// <summary>
	/// Server seat of the local player, or -1 while standing. Every seat rotation and every
	/// IsMeBySvPos test reads it.
	/// </summary>
	public int srv6hPos;
	/// <summary>
	/// Seat clicked for sitting down, kept until the buy-in panel calls BuyIn.
	/// </summary>
	private int lastPosition = -1;
	
	/// <summary>
	/// Turn type from the server: 0 shows the check label and sends PokerCheck, any other value
	/// shows call and sends PokerCall.
	/// </summary>
	private int iMyAction;
	
	/// <summary>
	/// Seat avatar object of the local player; it is kept hidden because goMyAVatar is drawn in its
	/// place.
	/// </summary>
	private GameObject avt6h = null;
	
	public GameObject xitoPot;
	
	private bool mTestGame = false;
	
	private GameObject panelRaise;
	
	public XitoDeck mDeck;
	
	/// <summary>
	/// Latest choose-card panel. It is closed when an all-in or result event arrives.
	/// </summary>
	private PanelChooseCard scriptPnlChooseCard;
	
	/// <summary>
	/// Bet limits for the raise slider, refreshed by each turn event and by Resume.
	/// </summary>
	private long minTo;
	private long maxTo;

	public int cardIdHide = 0;
	
	private bool isRegOut = false;
	
	public GameXito() {
		
	}
	
	/// <summary>
	/// initLayouAvatar must run before SetupLayoutPoker, because the latter and every helper find
	/// seat avatars by the names created there.
	/// </summary>
	public override void Start() {
		base.Start();
		mHostName = string.Empty;
		

		initLayouAvatar();
		
		SetupLayoutPoker();

	}

	/// <summary>
	/// Instantiates MAX_PLAYER avatars named Avatar_0 to Avatar_4 under PanelAvatar. The name
	/// suffix is the server seat, which GameObject.Find lookups rely on throughout. The first
	/// placement is unrotated; layoutAvatar later moves the avatars to their rotated positions.
	/// </summary>
	private void initLayouAvatar() {
		GameObject oPanelGameAction = GameObject.Find("PanelAvatar");
		Object preAvatar = Resources.Load("AvatarPoker", typeof(Object));
		for (int i = 0; i < MAX_PLAYER; i++) {
			GameObject goAvatar = null;
			goAvatar = NGUITools.AddChild(oPanelGameAction.gameObject, (GameObject)preAvatar);
			goAvatar.name = PREFIX_AVATAR + i;
			Vector2 sitPos = mSittingPos[i];
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
			script.MoveTo(sitPos);
		}
	}
	
	/// <summary>
	/// Builds the table from StaticData. It creates the action panel, finds the local seat, creates
	/// the deck and effect panels, and lays out avatars. It then rebuilds pot, cards and timers for
	/// a hand already in progress, posts a status message, and finally asks the server to resume if
	/// a resume is pending.
	/// </summary>
	private void SetupLayoutPoker()
	{
		GameObject router = GameObject.Find("UI Root");
		
		GameObject panelAction = NGUITools.AddChild(goBoxBottomMenu);
		panelAction.name = "PanelGameAction";
		
		UIPanel _panel = panelAction.AddComponent<UIPanel>();
		_panel.depth = DEPTH_ACTION_PANEL;
		
		mActionBtnGroup = panelAction.AddComponent<ActionButtonGroup>();
		
		// Assigns the same ArrayList, so players added or removed here also change
		// StaticData.listPlayer.
		mArrPokerPlayer = StaticData.listPlayer;
		
		mBlind = StaticData.tableBlind;
		if (mBlind <= 0) {
			mBlind = 1000;
		}
		
		maxTo = StaticData.maxTo;
		
		// A null list or test mode stops setup here, which leaves mDeck and mEffect null.
		if (mArrPokerPlayer == null || mTestGame) {
			return;
		}
		
		// Matches players by username against the logged-in user; if nobody matches, srv6hPos
		// stays -1, meaning the local player is standing.
		srv6hPos = -1;
		foreach (BasePlayer p in mArrPokerPlayer) {
			if (p.username == RallatorContext.GetInstance().mInfo.username) {
				srv6hPos = p.serverPos;
			}
		}
		
		
		// A standing player sees every seat as a sit-down choice. A seated player's seats start
		// hidden, and ShowInfoOnAvatar below reveals the occupied ones.
		if (srv6hPos == -1) {
			SetAllAvatarOnSit();
		} else {
			HideAllAvatar();
		}
		
		mGamePlaying = false;
		// The play group must be registered before any SetActiveGroup(GROUP_PLAY) call.
		CreateActionGroup();
		
		GameObject oPanelGameAction = GameObject.Find("UI Root");
		
		GameObject panelDeck = NGUITools.AddChild(oPanelGameAction);
		panelDeck.name = "PanelDeck";
		
		panelDeck.AddComponent<UIPanel>();
		mDeck = panelDeck.AddComponent<XitoDeck>();
		// The deck and effect panels get the same position delegate, so their chip, card and chat
		// animations follow the avatar rotation.
		mDeck.GetAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
		panelDeck.GetComponent<UIPanel>().depth = 1;
		
		mDeck.xitoPot = xitoPot;
		mDeck.SetupBlindPot(router);
		
		GameObject panelEffect = NGUITools.AddChild(oPanelGameAction);
		panelEffect.name = "PanelEffect";
		
		UIPanel _panelEff = panelEffect.AddComponent<UIPanel>();
		_panelEff.depth = DEPTH_EFFECT;
		
		mEffect = panelEffect.AddComponent<EffectPokerPanel>();
		mEffect.getAvatarPokerScreenPos = GetAvatarPokerScreenPosition;
		
		// layoutAvatar calls mDeck.xoayUser, so it has to run after mDeck is created.
		layoutAvatar(srv6hPos);
		
		// One player with isPlaying set is enough to mark the hand as in progress.
		if (mArrPokerPlayer != null)
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (p.isPlaying) {
				mGamePlaying = true;
			}
			ShowInfoOnAvatar(p);
		}
		
		UpdateTableInfo();
		
		// Joining a running hand without a resume: the pot, cards and running timers are rebuilt
		// from StaticData instead of from a server reply.
		if (mGamePlaying && !StaticData.isResume) {
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			string turn = StaticData.turn;
			Debug.Log("TURN =" + turn);
			long commonPot = StaticData.commonPot;
			
			mDeck.xitoPot.SetActive(true);
			StartCoroutine(mDeck.setBoardKoin(commonPot));
			
			foreach (PokerPlayer p in mArrPokerPlayer) {
				if (p.isPlaying && p.lstCard != null) {
					AvatarScript script = getAvatarScript(p.serverPos);

					List<int> lstCardId = p.lstCard;
					// A list of 1 to 4 cards gets -1 prepended as a face-down placeholder; for
					// example, [12, 30] becomes [-1, 12, 30]. Five-card lists stay as they are,
					// and an empty list starts the choose-card timer instead.
					if (lstCardId.Count > 0 && lstCardId.Count < 5) {
						lstCardId.Insert(0, -1);
					}
					
					if (lstCardId.Count > 0) {
						mDeck.PlayerInitCards(srv6hPos, p.serverPos, -1, lstCardId);
						
						Debug.Log("run = " + p.username + "  " + p.username.Equals(turn) + "  " + TIME_TURN);
						
						// Only the player whose username equals StaticData.turn gets the turn
						// timer.
						if (p.username.Equals(turn)) {
							script.SetTotalTimeRun(TIME_TURN);
							script.RunTimeCicle();
						}
						
					} else {
						script.SetTotalTimeRun(TIME_CHOOSE_CARD);
						script.RunTimeCicle();
					}
				}
			}
		}
				
		// Message choice: seated and idle with more than one player means the game starts soon;
		// seated and alone means wait for others; seated during a hand means the table is busy;
		// standing means pick a seat.
		if (srv6hPos != -1 && !mGamePlaying) {
			if (mArrPokerPlayer.Count > 1) {
				AddTopMessage(poker_wait_next_game);
			} else if (mArrPokerPlayer.Count == 1) {
				AddTopMessage(poker_wait_player_to_play_next_game);
			}
		} else if (srv6hPos != -1 && mGamePlaying) {
			AddTopMessage(poker_wait_next_game_2);
		} else if (srv6hPos == -1) {
			AddTopMessage(poker_wait_and_sit);
		}
		ShowBottomMenu(true);
		
		// The flag is cleared before ResumeGame is requested. The server's answer,
		// K_REQ_RELOAD_TABLE_RESPONSE, is handled in Resume.
		if (StaticData.isResume) {
        	StaticData.isResume = false;
        	RallatorContext.GetInstance().session.ResumeGame();
    	}
	}
	
	private void UpdateTableInfo() {
		// Shows the short game title and the blind formatted by FormatCurrencyAndRoundUp with
		// 1000000 as its second argument.
		string str = string.Format("{0}/ Cược: {1}", RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode), RallatorUtil.FormatCurrencyAndRoundUp(mBlind, 1000000));
		SetTableInfo(str);
	}
	
	public void CreateActionGroup()
	{
		// Registers GROUP_PLAY with call, raise and fold buttons; turn events later relabel the
		// call button to check.
		ButtonBaseCallback buttonCallback = new ButtonBaseCallback(ButtonActionClick);
		
		List<ActionItem> arrActionItem = new List<ActionItem>();
		arrActionItem.Add( new ActionItem(ACTION_CHECK_OR_CALL, TXT_ACTION_CALL) );
		arrActionItem.Add( new ActionItem(ACTION_RAISE_OR_BET, TXT_ACTION_RAISE) );
		arrActionItem.Add( new ActionItem(ACTION_FOLD, TXT_ACTION_FOLD) );
		
		mActionBtnGroup.AddActionGroup(GROUP_PLAY, arrActionItem, buttonCallback);
		
	}
	
	protected virtual void ButtonActionClick(GameObject goBtn)
	{
		// Clicking does not hide the buttons; they are hidden when the server echoes the check,
		// bet or call back through OnDispatch.
		ButtonBaseScript _btn = goBtn.GetComponent<ButtonBaseScript>();
		switch (_btn.buttonId) {
		case ACTION_CHECK_OR_CALL:
			if (iMyAction == 0) {
				RallatorContext.GetInstance().session.PokerCheck();
			} else {
				RallatorContext.GetInstance().session.PokerCall();
			}
			HidePanelRaise();
			break;
		case ACTION_RAISE_OR_BET:
			// Opens the amount slider bounded by minTo and maxTo; NewBlindSet then sends the
			// chosen amount as PokerBet.
			ShowPanelSetBlind(TXT_ACTION_RAISE, minTo, maxTo, NewBlindSet);
			break;
		case ACTION_FOLD:
			RallatorContext.GetInstance().session.PokerFold();
			HidePanelRaise();
			break;
		default:
			break;
		}
	}
	
	private void NewBlindSet(long koin) {
		RallatorContext.GetInstance().session.PokerBet(koin);
	}
	
	/// <summary>
	/// Coroutine: waits 2 seconds, hides the buttons and bottom menu, then applies each result. The
	/// seat is read from tlThoi and the new balance from balance, and money is the win or loss.
	/// Afterwards the local player either leaves or the pot is hidden for the next hand.
	/// </summary>
	public IEnumerator ShowGameResult(List<GambPlayerResult> arrResult) {
		
		yield return new WaitForSeconds(2);
				
		mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		ShowBottomMenu(false);
		
		foreach (GambPlayerResult result in arrResult) {
			string username = result.username;
			long money = result.balance;
			long diff = result.money;
			List<int> arrCardId = result.lstCardId;
			int svPos =  result.tlThoi;
			long mBalance = result.position;
		
			Debug.Log("Game Result = " + mBalance);
			
			string typeName = string.Empty;
			// Only five-card hands get a name; shorter lists leave typeName empty, so no hand
			// label or status is shown.
			if (arrCardId.Count == 5) {
				int type = MaubinhChiChecker.checkChi(arrCardId);
				typeName = MaubinhChiChecker.getBinhName(type);
			}
			
			if (IsMeBySvPos(svPos)) {
				if (!typeName.Equals(string.Empty)) {
					xitoType.SetActive(true);
					PokerPotBlind2 script = xitoType.GetComponent<PokerPotBlind2>();
					script.setString(typeName);
				}
				// The second argument is true only for a positive diff, so it tells the default
				// chat whether the local player won.
				ShowDefaultChat(true, diff > 0);
			}
			AvatarScript ava = getAvatarScript(svPos);
			if (ava != null) {
				ava.SetKoin(money);
				if (!typeName.Equals(string.Empty)) {
					ava.SetStatus(typeName);
				}
			}
			
			mDeck.cardForSvpos(svPos, arrCardId);
			
			int clientPos = GetTblPs(srv6hPos, svPos);
			
			// A nonzero diff shows a floating amount and animates chips from the common pot to
			// that seat after 0.5 seconds.
			if (diff != 0) {
				mEffect.AddKoinEffectToPos(srv6hPos, svPos, diff);
				StartCoroutine( mDeck.PlayerFlyChipFromCommonPot(srv6hPos, svPos, 0.5f, diff) );
			}
		}
		
		// isRegExit is set elsewhere. The result event has already cleared mMePlaying, so after
		// one second ProcessRequestLeaveTable leaves without a confirm box.
		if (isRegExit) 
		{
			yield return new WaitForSeconds(1f);
			ProcessRequestLeaveTable();
		} 
		else
		{
			mDeck.xitoPot.SetActive(false);
			
			AddTopMessage(poker_wait_next_game);
		}
	}
	
	private int GetTblPs(int srv6hPos, int srvPos) {
		// Client seat relative to the local seat. For example, srv6hPos 3 and srvPos 1 give -2,
		// and adding MAX_PLAYER gives 3.
		int pos = 0;
		pos = srvPos - srv6hPos;
		if (pos < 0) {
			pos += MAX_PLAYER;
		}
		return pos;
	}

	//UTILS FUNC
	public Vector2 GetAvatarPokerScreenPosition(int srv6hPos, int srvPos) {
		int pos = 0;
		// For example, srv6hPos 2 and srvPos 4 give (4 - 2 + 5) % 5 = 2, so mSittingPos[2] is
		// used. Position 0 returns the local avatar's actual local position instead of the table
		// entry.
		pos = (srvPos - srv6hPos + MAX_PLAYER) % MAX_PLAYER;
		if (pos == 0) {
			return goMyAVatar.transform.localPosition;
		}
		return mSittingPos[pos];
	}
	
	
	protected void ClickOnAvatar(bool isSitDown, int srvPos)
	{
		// Only sit-down clicks on a real seat open the buy-in. The range is 20 to 400 blinds, with
		// the upper bound capped at the balance. With a blind of 1000 and a balance of 150000, the
		// range is 20000 to 150000.
		if (isSitDown && srvPos != -1) {
			lastPosition = srvPos;
			long max = mBlind * 400;
			if (max > RallatorContext.GetInstance().mInfo.balance) {
				max = RallatorContext.GetInstance().mInfo.balance;
			}
			ShowPanelBuyin("Số Za hiện tại: " + RallatorUtil.FormatCurrencyAndRoundUp(RallatorContext.GetInstance().mInfo.balance),
				mBlind * 20,
				max,
				BuyIn);
		}
	}
	
	private void BuyIn(long koin) {
		// Sends the chosen amount together with the seat remembered in lastPosition.
		RallatorContext.GetInstance().session.PokerBuyIn(koin, lastPosition, 1);
	}

	//---------------------------
	//ShowPanel
	
	protected void ShowPanelBuyin(string strTitle, long min, long max, PanelBuyIn.KoinSelectDelegate callback) {
		// Does nothing when UI Root is missing; otherwise it instantiates the PanelBuyIn prefab
		// and passes it the title, bounds and callback.
		GameObject oPanelGameAction = GameObject.Find("UI Root");
		if (oPanelGameAction == null) {
			return;
		}
		Object preBuyin = Resources.Load("PanelBuyIn", typeof(Object));
		GameObject panelBuyIn = NGUITools.AddChild(oPanelGameAction, (GameObject)preBuyin);
		PanelBuyIn csPanelBuyIn = panelBuyIn.GetComponent<PanelBuyIn>();
		
		csPanelBuyIn.SetSliderMinMax(strTitle, min, max, callback);
	}
	
	protected void HidePanelRaise() {
		// Restores the raise label only while the play group is active, and destroys panelRaise if
		// it exists.
		if (mActionBtnGroup.mCurrentGroup == GROUP_PLAY) {
			mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_RAISE_OR_BET, TXT_ACTION_RAISE);
		}
		if (panelRaise != null) {
			GameObject.Destroy(panelRaise);
		}
	}
	
	protected void HideAllAvatar() {
		for (int i = 0; i < MAX_PLAYER; i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i); 
			if (avatar != null) {
				AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
				script.setStatus(AvatarPokerScript.STATUS_HIDDEN);
			}
		}
	}
	
	protected void SetAllAvatarOnSit() {
		for (int i = 0; i < MAX_PLAYER; i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i); 
			if (avatar != null) {
				AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
				script.setStatus(AvatarPokerScript.STATUS_SITTING);
			}
		}
	}
	
	/// <summary>
	/// Stops the timers on every seat avatar and on the bottom avatar, because the local player's
	/// timer runs on goMyAVatar (see getAvatarScript).
	/// </summary>
	protected void StopAllAvatarRunTime() {
		for (int i = 0; i < MAX_PLAYER; i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i); 
			if (avatar != null) {
				AvatarPokerScript script = avatar.GetComponent<AvatarPokerScript>();
				script.StopTimeCircle();
			}
		}
		AvatarScript script6h = goMyAVatar.GetComponent<AvatarScript>();
		script6h.StopTimeCircle();
	}
	
	protected override void ProcessRequestLeaveTable() {
		// Leaving during a hand asks for confirmation, and ConfirmBoxClose completes it. Otherwise
		// the client leaves at once and loads the table list scene.
		if (mMePlaying) {
			ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?", "Bạn đang thoát khỏi bàn chơi");
		} else {
			RallatorContext.GetInstance().session.LeaveTable();
			Application.LoadLevel("SceneTables");
		}
	}
	
	public void ConfirmBoxClose(int boxId, bool yesClick) {
		// Only a yes answer to the quit box leaves; no, or any other box id, changes nothing.
		if (boxId == BOX_CONFIRM_QUIT && yesClick) {
			RallatorContext.GetInstance().session.LeaveTable();
			Application.LoadLevel("SceneTables");
		}
	}
	
	protected void ShowInfoOnAvatar(PokerPlayer bp) {
		// The avatar is found by its server-seat name, because layoutAvatar moves avatars without
		// renaming them.
		GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
		// For the local seat, the seat avatar is depth-hidden and the info is shown on goMyAVatar;
		// other seats are shown normally with the player's info.
		if (IsMeBySvPos(bp.serverPos)) {
			avt6h = goAvatar;
			
			goMyAVatar.SetActive(true);
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
			
			AvatarScript script6h = goMyAVatar.GetComponent<AvatarScript>();
			script6h.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel, bp.gender);
		} else if (goAvatar != null) {
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.setStatus(AvatarPokerScript.STATUS_NORMAL);
			script.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney, bp.vipLevel, bp.gender);
		}
	}
	
	protected void PlayerLeaveTable(int srvPos) {
		GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (goAvatar != null) {
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
					
			PokerPlayer p = GetPlayer(srvPos);
			
			// isMe becomes true when the local user is anywhere in mArrPokerPlayer, not only at
			// srvPos. In that case the emptied seat is hidden; otherwise it is offered as a
			// sit-down choice.
			bool isMe = false;
			foreach (PokerPlayer me in mArrPokerPlayer) {
				if (IsMe(me.username))
					isMe = true;
			}
			
			
			if (isMe) {
				script.setStatus(AvatarPokerScript.STATUS_HIDDEN);
			} else {
				script.setStatus(AvatarPokerScript.STATUS_SITTING);
			}
			
		}
	}
	
	public override void Player6hChat(string msg)
	{
		base.Player6hChat( msg );
		if (mEffect != null) {
			// Shows the local player's own chat bubble at their own seat.
			mEffect.AddChatToPos(srv6hPos, srv6hPos, msg);
		}
	}
	
	public void PokerPlayerStandUp(string username) {
		// The player's cards are cleared before removal. RemoveAt is followed by break, so the
		// loop never continues over the shortened list.
		for (int i = 0; i < mArrPokerPlayer.Count; i++) {
			PokerPlayer p = (PokerPlayer)mArrPokerPlayer[i];
			if (p.username.Equals(username)) {
				mDeck.ClearCard(p.serverPos);
				if (IsMe(username)) {
					// Standing up resets the seat to -1, hides the bottom avatar, offers free
					// seats and hides the buttons.
					srv6hPos = -1;
					goMyAVatar.SetActive(false);
					ShowSittingChoice();
					
					mActionBtnGroup.SetActiveGroup(GROUP_NONE);
				} else {
					PlayerLeaveTable(p.serverPos);	
				}
				mArrPokerPlayer.RemoveAt(i);
				break;
			}
		}
	}
	
	public void ShowSittingChoice() {
		for (int i = 0; i < MAX_PLAYER; i++) {
			// notExist is set when some player occupies seat i; only seats with no player get
			// srvPos set and the sitting status.
			bool notExist = false;
			for (int j = 0; j < mArrPokerPlayer.Count; j++) {
				if (((PokerPlayer)mArrPokerPlayer[j]).serverPos == i) {
					notExist = true;
				}
			}
			if (!notExist) { 
				GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + i);
				if (goAvatar != null) {
					AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
					script.srvPos = i;
					script.setStatus(AvatarPokerScript.STATUS_SITTING);
				}
			}
		}
	}
	
	/// <summary>
	/// Re-places all five seat avatars for the given local seat, rebinding their click callback and
	/// server seat, and rotates card positions through mDeck.xoayUser. Occupied seats keep their
	/// status; empty ones are set as described below.
	/// </summary>
	public void layoutAvatar(int srvPosOf6h) {
		srv6hPos = srvPosOf6h; 
		for (int i = 0; i < MAX_PLAYER; i++) {
			// Rotates every seat so the local player's seat lands on mSittingPos[0], the bottom
			// position. When srvPosOf6h is -1 (standing), index is i + 1, and seat 4 wraps to 0.
			int index = (i - srvPosOf6h + MAX_PLAYER) % MAX_PLAYER;
			BasePlayer p = GetPlayer(i);
			
			GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + i);
			Vector2 sitPos = mSittingPos[index];
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
			script.srvPos = i;
			
			script.MoveTo(sitPos);
			// An empty seat is a sit-down choice when the local player is standing, else hidden.
			if (p == null) {
				script.setStatus(srv6hPos == -1 ? AvatarPokerScript.STATUS_SITTING : AvatarPokerScript.STATUS_HIDDEN);
			}
			mDeck.xoayUser(srv6hPos, i);
			
			if (p != null && IsMeBySvPos(p.serverPos)) {
				avt6h = goAvatar;
			}
		}
	}
	
	public void PokerBuyIn(GambPlayer playerProto) {
		// Builds a PokerPlayer from the buy-in notification and adds it to the shared list.
		PokerPlayer pokerPlayer = new PokerPlayer(playerProto.username, playerProto.screenName, playerProto.seatPosition, playerProto.balance, playerProto.balanceVip, playerProto.isPlaying == 1, playerProto.isHost == 1, playerProto.gender, playerProto.imgAvatar, playerProto.quiter);
				
		
		pokerPlayer.serverPos = playerProto.seatPosition;
		pokerPlayer.pokerMoney = playerProto.pokerMoney;
		pokerPlayer.currentBlind = playerProto.pokerPotMoney;
		pokerPlayer.pokerStatus = playerProto.pokerStatus;
		pokerPlayer.serverPos = playerProto.seatPosition;
		pokerPlayer.desc = playerProto.desc;
							
		// For the local player, srv6hPos is set and the layout rotated before ShowInfoOnAvatar, so
		// that IsMeBySvPos recognises the new seat and the info lands on goMyAVatar.
		if (IsMe(pokerPlayer.username)) {
			srv6hPos = playerProto.seatPosition;
			layoutAvatar(srv6hPos);
			GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + pokerPlayer.serverPos);
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
			
			goMyAVatar.SetActive(true);
			
		}
		mArrPokerPlayer.Add(pokerPlayer);
		ShowInfoOnAvatar(pokerPlayer);
	}
	
	public void PokerPlayerReBuyIn(long pos, long buyin) {
		// pos is compared as a long against the int serverPos; the first match gets the new money
		// and a message, then the loop stops.
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (p.serverPos == pos) {
				AddTopMessage(p.screenName + " tự động mua vào " + buyin + " Za");
				p.pokerMoney = buyin;
				GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + pos);
				if (IsMeBySvPos(p.serverPos)) {
					// The local seat's hidden avatar is faded to 0 and kept depth-hidden; other
					// seats are shown again with the updated money.
					ChangeAlpha(avt6h, 0f);
					AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
					script.setStatus(AvatarPokerScript.STATUS_DEPTH_HIDDEN);
				} else if (goAvatar != null) {
					AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
					script.setStatus(AvatarPokerScript.STATUS_NORMAL);
					script.SetAvatarInfo(p.serverPos, p.screenName, p.username, p.avatarName, p.pokerMoney, p.vipLevel, p.gender);
				}
				break;
			}
		}
	}
	
	//UTIL FUNC
	public static void ChangeAlpha(GameObject go, float tAlpha) {
		// On first use a TweenAlpha is added starting from 1. If the target is also 1, it returns
		// without tweening. Otherwise it tweens from the current value to the target over 0.3
		// seconds.
		TweenAlpha _tAlpha = go.GetComponent<TweenAlpha>();
		if (!_tAlpha) {
			_tAlpha = go.AddComponent<TweenAlpha>();
			_tAlpha.from = 1;
			
			if (tAlpha == 1)
			{
				return;
			}
		}

		_tAlpha.from = _tAlpha.value;
		_tAlpha.to = tAlpha;
		_tAlpha.duration = 0.3f;

		_tAlpha.PlayForward();
	}
	
	/// <summary>
	/// Restores the hand from a flat list. The first values are remaining time, status, pot, a
	/// count n and an unused value. Then follow n own cards and a hidden card id. Next come
	/// per-username blocks of count, hide flag and cards, and finally turn seat, minTo, maxTo and
	/// action. With n = 3, the own cards sit at indices 5 to 7, the hidden id at 8, and the blocks
	/// start at 9.
	/// </summary>
	private void Resume(CommonVectorValue proto) {
		Debug.Log("Resume INT = " + RallatorUtil.ListLongToString(proto.lstIntValue));
		Debug.Log("Resume STR = " + RallatorUtil.ListStringToString(proto.lstStringValue));
		
		int POKER_STATUS_SELECT = 0;
		int POKER_STATUS_PLAYING = 1;
		int POKER_STATUS_FINISH = 2;
		int POKER_STATUS_LEAVE = 3;
		
		long tRemain = proto.lstIntValue[0];
		long gameStatus = proto.lstIntValue[1];
		long myBlind = proto.lstIntValue[2];
		int numPlayer = (int)proto.lstIntValue[3];
		long mMin = proto.lstIntValue[4];
		
		List<long> myCard = new List<long>();
		for (int i = 0; i < numPlayer; i++) {
			myCard.Add(proto.lstIntValue[5+i]);
		}
		cardIdHide = (int)proto.lstIntValue[5+numPlayer];
		
		int idx = 5+numPlayer+1;
		
		mDeck.xitoPot.SetActive(true);
		StartCoroutine(mDeck.setBoardKoin(myBlind));
		
		Debug.Log("my cards = " + RallatorUtil.ListLongToString(myCard));
		if (gameStatus == POKER_STATUS_PLAYING) {
			// Own cards are dealt with cardIdHide as their hidden card id.
			mDeck.PlayerInitCards(srv6hPos, srv6hPos, cardIdHide, RallatorUtil.ConvertListLongToInt(myCard));
			
			List<string> lstUname = new List<string>();
			lstUname.AddRange(proto.lstStringValue);
			
			// Each block is read when the username matches a seated player; an unmatched name's
			// block (card count, hide flag, cards) is stepped over, so later values stay in place.
			foreach (string uname in lstUname) {
				bool seated = false;
				foreach (PokerPlayer p in mArrPokerPlayer) {
					if (p.username.Equals(uname)) {
						seated = true;
						
						int cardCount = (int)proto.lstIntValue[idx]; idx++;
						int isHide = (int)proto.lstIntValue[idx]; idx++;
						List<int> lstCard = new List<int>();
						
						// Other players get a leading -1 face-down placeholder, as in
						// SetupLayoutPoker.
						lstCard.Add(-1);
						for (int i = 0; i < cardCount; i++) {
							lstCard.Add((int)proto.lstIntValue[idx]);
							idx++;
						}
						
						mDeck.PlayerInitCards(srv6hPos, p.serverPos, -1, lstCard);
					}
				}
				if (!seated) {
					idx += 2 + (int)proto.lstIntValue[idx];
				}
			}
			
			// idx now points past the last block at the trailer that describes whose turn it is.
			int pos = (int)proto.lstIntValue[idx];idx++;
			minTo = proto.lstIntValue[idx];idx++;
			maxTo = proto.lstIntValue[idx];idx++;
			int action = (int)proto.lstIntValue[idx];idx++;
			if (IsMeBySvPos(pos)) {
				iMyAction = action;
				if (action == 0) {
					mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
				} else {
					mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CALL);
				}
				mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
			} else {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			
			AvatarScript script = getAvatarScript(pos);
			script.SetTotalTimeRun(TIME_TURN);
			// The remaining time is multiplied by 1000 here; for example, 12 becomes 12000.
			script.RunRemainingTimeCicle(tRemain * 1000);
		}
		else if (gameStatus == POKER_STATUS_SELECT) {
			GameObject router = GameObject.Find("UI Root");
			if (router == null) {
				return;
			}
			Object preRule = Resources.Load("PanelChooseCard", typeof(Object));
			GameObject panelChooseCard = NGUITools.AddChild(router, (GameObject)preRule);
			
			scriptPnlChooseCard = panelChooseCard.GetComponent<PanelChooseCard>();
			scriptPnlChooseCard.mScence = this;
			
			scriptPnlChooseCard.setCard(RallatorUtil.ConvertListLongToInt(myCard));
			
			AvatarScript script = getAvatarScript(srv6hPos);
			script.SetTotalTimeRun(TIME_CHOOSE_CARD);
			script.RunRemainingTimeCicle(tRemain * 1000);
		}
	}
	
	public override void OnDispatch(KEvent kEvent) {
		// The base handler runs first for every event; the cases below add this table's handling.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {
		
		//----------------------------------------------------------------------
		//Network
		
		//Resume
		case (int)ProtocolID.K_REQ_RELOAD_TABLE_RESPONSE:
			CommonVectorValue resume_proto = (CommonVectorValue)(kEvent.dataObject);
			Resume(resume_proto);
			break;
		
		//Re-BuyIn
		case (int)ProtocolID.K_GAMB_NOTIF_BALANCE:
			CommonVectorValue rebuyProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> rebuyValues = rebuyProto.lstIntValue;
			
			// Values are [seat, amount].
			long reBuyInPos = rebuyValues[0];
			long buyInMoney = rebuyValues[1];
			
			PokerPlayerReBuyIn(reBuyInPos, buyInMoney);
			break;
		
		//TURN KEY EVENT
		case 270:
			CommonVectorValue pokerTurn = (CommonVectorValue)(kEvent.dataObject);
			List<long> turnValues = pokerTurn.lstIntValue;
			
			// Event 270 values are [seat, turn type, minTo, maxTo]. minTo is clamped to maxTo; for
			// example, 5000 and 3000 give a slider from 3000 to 3000.
			int serverPos =(int)turnValues[0];
			int type = (int)turnValues[1];
			minTo = turnValues[2];
			maxTo = turnValues[3];
			
			if (minTo > maxTo) {
				minTo = maxTo;
			} 
			
			// All timers stop before the new turn timer starts, so only the current seat shows
			// one.
			StopAllAvatarRunTime();
			
			AvatarScript turnScript = getAvatarScript(serverPos);
			turnScript.SetTotalTimeRun(TIME_TURN);
			turnScript.RunTimeCicle();
			
			if (srv6hPos == serverPos) {
				iMyAction = type;
				if (type == 0) {
					mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CHECK);
				} else {
					mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, ACTION_CHECK_OR_CALL, TXT_ACTION_CALL);
				}
				mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
			} else {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			break;
		
		case (int)ProtocolID.K_GAMB_NOTIF_CARD:
			// A new hand: chat, bottom menu and hand label are reset, all cards cleared, and the
			// choose-card panel opened with the dealt cards.
			ShowDefaultChat(false, false);
			ShowBottomMenu(true);
			xitoType.SetActive(false);
			DealHoleCards cardsProto = (DealHoleCards)(kEvent.dataObject);
			
			List<long> arrBigBlind = cardsProto.bigBlindPos;
			List<int> cards = cardsProto.cards;
			List<int> arrUserPlaying = cardsProto.listUser;
			
			mDeck.ClearCard();

			GameObject router = GameObject.Find("UI Root");
			if (router == null) {
				return;
			}
			Object preRule = Resources.Load("PanelChooseCard", typeof(Object));
			GameObject panelChooseCard = NGUITools.AddChild(router, (GameObject)preRule);
			
			scriptPnlChooseCard = panelChooseCard.GetComponent<PanelChooseCard>();
			scriptPnlChooseCard.mScence = this;
			
			scriptPnlChooseCard.setCard(cards);
			
			// bigBlindPos holds triples of [seat, amount, balance] followed by one pot value. The
			// bound Count - 1 keeps that final value out of the loop; with Count 7, i takes 0 and
			// 3, and the pot is at index 6.
			for (int i = 0; i < arrBigBlind.Count - 1; i = i + 3) {
				
				int svPos = (int)arrBigBlind[i];
				long amount = arrBigBlind[i+1];
				long balance = arrBigBlind[i+2];
				
				PokerPlayer p = GetPlayer(svPos);
				p.pokerMoney = balance;
				
				AvatarScript ava = getAvatarScript(svPos);
				if (ava != null) {
					ava.SetKoin(balance);
					ava.SetNameOnAvatar();
				}
			}
			
			mDeck.xitoPot.SetActive(true);
			long blind2Pot = arrBigBlind[arrBigBlind.Count - 1];
			StartCoroutine(mDeck.setBoardKoin(blind2Pot));
			
			// mMePlaying is set only when listUser contains the local seat and that seat is in the
			// player list.
			for (int i = 0; i < arrUserPlaying.Count; i++) {
				for (int j = 0; j < mArrPokerPlayer.Count; j++) {
					if (((PokerPlayer)mArrPokerPlayer[j]).serverPos == arrUserPlaying[i]
						&& IsMeBySvPos(((PokerPlayer)mArrPokerPlayer[j]).serverPos)) {
						mMePlaying = true;
					}
				}
			}
			
	        // Every player in the list is marked playing, restored to full alpha and given the
	        // choose-card timer; the local player's runs on goMyAVatar.
	        gameLieng9IsPlaying = true;
	        foreach (PokerPlayer p in mArrPokerPlayer) {
	        	p.isPlaying = true;
	            int serv6hPos = p.serverPos;
	            if (!IsMeBySvPos(p.serverPos)) {
	                GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + serv6hPos);
	                if (goAvatar != null) {
	                    ChangeAlpha(goAvatar, 1f);
	                    
	                    AvatarPokerScript s = goAvatar.GetComponent<AvatarPokerScript>();
	                    s.SetTotalTimeRun(TIME_CHOOSE_CARD);
	                    s.RunTimeCicle();
	                }
	            } else {
	                AvatarScript s = goMyAVatar.GetComponent<AvatarScript>();
	                ChangeAlpha(goMyAVatar, 1f);
	                
	                s.SetTotalTimeRun(TIME_CHOOSE_CARD);
                    s.RunTimeCicle();
	             }
	        }
			break;

		case (int)ProtocolID.K_GAMB_NOTIF_BUYIN:
			GambPlayer playerProto = (GambPlayer)(kEvent.dataObject);
			PokerBuyIn(playerProto);
			break;
		
		//PLAYER 
		case 267:
			// Event 267 carries the username at lstStringValue[0]; the player is removed, and
			// mMePlaying is cleared when it is the local user.
			CommonVectorValue standUpProto = (CommonVectorValue)(kEvent.dataObject);
			List<string> standUpValues = standUpProto.lstStringValue;
			string usernameLogout = standUpValues[0];
			
			PokerPlayerStandUp(usernameLogout);
			
			if (IsMe(usernameLogout)) {
				mMePlaying = false;
			}
			break;
		
		//CHAT
		case (int)ProtocolID.K_NOTIF_CHAT_MESSAGE:
			CommonVectorValue chatProto = (CommonVectorValue)(kEvent.dataObject);
			List<string> chatValues = chatProto.lstStringValue;
			string username = chatValues[0];
			string chatMsg = chatValues[1];
			
			// The chat bubble is placed at the sender's seat; unknown senders get none.
			foreach (PokerPlayer p in mArrPokerPlayer) {
				if (p!= null && p.username.Equals(username)) {
					if (mEffect != null) {
						mEffect.AddChatToPos(srv6hPos, p.serverPos, chatMsg);
					}
				}
			}
			break;
		
		// Client: Sit Down
		case (int)ProtocolID.K_GAMB_NOTIF_PLAYER_INFO:
			// A player who joins during a hand but is not playing is marked as waiting at half
			// alpha before being added and shown.
			JoinTableResponse proItem = (JoinTableResponse)(kEvent.dataObject);
			ArrayList arr = TablesScene.ParseListPlayer(proItem);
			if (arr.Count > 0) {
				PokerPlayer player = (PokerPlayer)arr[0];
				GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + player.serverPos);
				if (mGamePlaying) {
					if (!player.isPlaying) {
						AvatarScript s = getAvatarScript(player.serverPos);
						
						if (s != null) {
							s.SetStatus("Đang chờ");
						}
						ChangeAlpha(goAvatar, 0.5f);
					}
				}
				
				mArrPokerPlayer.Add(player);
				ShowInfoOnAvatar(player);
			}
			break;
		
		// Client: player leave or logout
		case (int)ProtocolID.K_GAMB_NOTIF_LOGOUT:
			CommonVectorValue logoutProto = (CommonVectorValue)(kEvent.dataObject);
			List<string> logoutValues = logoutProto.lstStringValue;
			string uname = logoutValues[0];
				
			// The local user's logout sends this client back to the table list scene.
			if (IsMe(uname)) {
				Application.LoadLevel("SceneTables");
			}
			else {
				foreach (PokerPlayer _p in mArrPokerPlayer) {
					if (_p.username == uname) {
						PlayerLeaveTable(_p.serverPos);
						mDeck.ClearCard(_p.serverPos);
						// The break after Remove is needed because continuing a foreach over a
						// modified ArrayList throws.
						mArrPokerPlayer.Remove(_p);
						break;
					}
				}
			}
			break;
		
		case (int)ProtocolID.K_B_POKER_A_CHECK:
			CommonVectorValue checkProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> checkValues = checkProto.lstIntValue;
			
			// Values start with the seat; its avatar shows the check status and its timer stops.
			int checkPos = (int)checkValues[0];
			AvatarScript checkAva = getAvatarScript(checkPos);
			if (checkAva != null) {
				checkAva.SetStatus(TXT_ACTION_CHECK);
				checkAva.StopTimeCircle();
			}
			if (IsMeBySvPos(checkPos))
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			break;
		
		case (int)ProtocolID.K_B_POKER_A_BET:
			CommonVectorValue betProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> betValues = betProto.lstIntValue;
			
			// Values are [seat, balance, pot, amount]. Chips fly to the pot, and then the
			// coroutine updates the pot display.
			int betPos = (int)betValues[0];
			long betBalance = betValues[1];
			long comPot = betValues[2];
			long betAmount = betValues[3];
			
			if (betPos == srv6hPos) {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			AvatarScript betAva = getAvatarScript(betPos);
			if (betAva != null) {
				betAva.SetStatus("Tố " + RallatorUtil.FormatCurrencyAndRoundUp(betAmount, 1000));
				betAva.SetKoin(betBalance);
				betAva.StopTimeCircle();
			}
			mDeck.PlayerFlyChipToCommonPot(srv6hPos, betPos, betAmount);
			StartCoroutine(mDeck.setBoardKoin(comPot));
			break;
		
		case (int)ProtocolID.K_B_POKER_A_CALL:
			CommonVectorValue callProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> callValues = callProto.lstIntValue;
			
			// Same layout as a bet: [seat, balance, pot, amount].
			int callPos = (int)callValues[0];
			long callBalance = callValues[1];
			long callComPot = callValues[2];
			long callAmount = callValues[3];
			
			AvatarScript callAva = getAvatarScript(callPos);
			if (callAva != null) {
				callAva.SetStatus("Theo " + RallatorUtil.FormatCurrencyAndRoundUp(callAmount, 1000));
				callAva.SetKoin(callBalance);
			}
			if (IsMeBySvPos(callPos)) {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			mDeck.PlayerFlyChipToCommonPot(srv6hPos, callPos, callAmount);
			StartCoroutine(mDeck.setBoardKoin(callComPot));
			break;
		
		case (int)ProtocolID.K_REQ_POKER_NOTIFY_ALLIN:
			// Values are a card id followed by pairs of [seat, card]. With Count 5, (5 - 1) / 2 =
			// 2 pairs are read. The local seat gets [cardId, card] with cardId as its hidden id;
			// others get [-1, card].
			if (scriptPnlChooseCard) {
				scriptPnlChooseCard.ButtonCloseClick();
			}
			
			CommonVectorValue allInProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> allInValues = allInProto.lstIntValue;
			
			int cardId = (int)allInValues[0];

			for (int i = 0; i < (allInValues.Count-1)/2; i++) {
				int pos = (int)allInValues[1+i*2];
				int card = (int)allInValues[(1+i*2)+1];
				if (IsMeBySvPos(pos)) {
					List<int> destCard = new List<int>();
					destCard.Add(cardId);
					destCard.Add(card);
					mDeck.PlayerInitCards(srv6hPos, pos, cardId, destCard);
				}
				else {
					List<int> destCard = new List<int>();
					destCard.Add(-1);
					destCard.Add(card);
					mDeck.PlayerInitCards(srv6hPos, pos, -1, destCard);
				}
			}
			break;
		
		case (int)ProtocolID.K_B_POKER_A_FOLD: 
			CommonVectorValue foldProto = (CommonVectorValue)(kEvent.dataObject);
			List<long> foldValues = foldProto.lstIntValue;
			
			// A folding seat fades to half alpha and shows its balance; the local seat fades
			// goMyAVatar.
			int foldPos = (int)foldValues[0];
			long foldBalance = foldValues[1];
			
			if (IsMeBySvPos(foldPos)) {
				ChangeAlpha(goMyAVatar, 0.5f);
			} else {
				GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + foldPos);
				ChangeAlpha(goAvatar, 0.5f);
			}
			
			AvatarScript foldAva = getAvatarScript(foldPos);
			foldAva.SetStatus("Úp bài");
			foldAva.SetKoin(foldBalance);
			break;
		
		case (int)ProtocolID.K_REQ_ROOM_INFO_RESPONSE:
			CommonPokerProto roomProto = (CommonPokerProto)kEvent.dataObject;
			// aCard holds pairs of [seat, card]. Names on playing avatars are refreshed first.
			List<int> roomValues = roomProto.aCard;
			
			foreach (PokerPlayer p in mArrPokerPlayer) {
				AvatarScript ava = getAvatarScript(p.serverPos);
				if (p.isPlaying && ava!=null) 
				{ 
					ava.SetNameOnAvatar();
				}
			}
			
			for (int i = 0; i < roomValues.Count; i = i + 2) {
				int pos = roomValues[i];
				int card = roomValues[i+1];
				// Each card is added face up, and then the seat's whole card list is read back
				// from htbListCard.
				mDeck.PlayerInitCard(srv6hPos, pos, false, card);
			
				List<int> arrCardId = new List<int>();
				List<GameObject> arrCard = (List<GameObject>)mDeck.htbListCard[pos];
				foreach (GameObject goCard in arrCard) {
					CardScript s = goCard.GetComponent<CardScript>();
					// Face-down -1 entries are skipped, so a hand name appears only once five card
					// ids are known to this client.
					if (s.cardId != -1) {
						arrCardId.Add(s.cardId);
					}
				}
				string xitoName = string.Empty;
				if (arrCardId.Count == 5) {
					int chiType = MaubinhChiChecker.checkChi(arrCardId);
					xitoName = MaubinhChiChecker.getBinhName(chiType);
					if (IsMeBySvPos(pos)) {
						xitoType.SetActive(true);
						PokerPotBlind2 script = xitoType.GetComponent<PokerPotBlind2>();
						script.setString(xitoName);
					} else {
						AvatarScript ava = getAvatarScript(pos);
						ava.SetStatus(xitoName);
					}
				}
			}
			
			break;
		case (int)ProtocolID.K_GAMB_NOTIF_TABLE_RESULT:
			// The hand is over: the choose-card panel is closed, the playing flags are cleared and
			// all timers stop before the result coroutine starts.
			if (scriptPnlChooseCard) {
				scriptPnlChooseCard.ButtonCloseClick();
			}
			mGamePlaying = false;
			mMePlaying = false;
	        gameLieng9IsPlaying = false;
	        
	        StopAllAvatarRunTime();
			
			GambResultResponse result = (GambResultResponse)kEvent.dataObject;
			List<GambPlayerResult> arrResult = result.lstResult;
			
			StartCoroutine(ShowGameResult(arrResult));
			break;
		default:
			break;
		}
	}
	
	//UTIL FUNC
	public PokerPlayer GetPlayer(int srvPos)
	{
		// Linear search by server seat; it returns null when the list is null or no player sits at
		// srvPos.
		if (mArrPokerPlayer == null)
			return null;
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (srvPos == p.serverPos)
				return p;
		}
		return null;
	}
	protected AvatarScript getAvatarScript(int srvPos) {
		// The local seat maps to the bottom avatar; other seats are found by name, and null is
		// returned when no object has that name.
		if (srvPos == srv6hPos) {
			return goMyAVatar.GetComponent<AvatarScript>();
		}
		GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (goAvatar != null) {
			return goAvatar.GetComponent<AvatarScript>();
		}
		return null;
	}
	
	private bool IsMeBySvPos(int svPos) {
		// While standing, srv6hPos is -1, so it matches no seat from 0 to 4.
		return srv6hPos == svPos;	
	}
}
