/*
 * Drives one poker table from server events. OnDispatch passes each event id to a handler that
 * updates the PokerPlayer list, the avatar objects named PREFIX_AVATAR plus server seat, and
 * mDeck. A hand runs in this order: DealHoleCards, then StartTurn with the check, call, bet and
 * fold events, then CommonCards for each street, then EndGame and WaitNextGame. srv6hPos ties the
 * views together: layoutAvatar rotates every seat by it, and -1 means the local player is
 * standing, which makes empty seats sit-down choices. StartTurn sets the turn flags, BetOrRaise
 * reads them, and ClearPreSelect clears the pre-select toggles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// Base of the poker table (GamePoker9): the seats of 9 (or 5) avatars, the buy-in, the turn state
/// and the table's events. A player's pokerMoney is his stack at the start of the betting round and
/// currentBlind what he has put in on it, so his chips left are pokerMoney - currentBlind.
/// </summary>
public abstract class GambPokerBase : GambCommon
{
	/// <summary>
	/// Box id passed to ShowConfirmBox; ConfirmBoxClose checks it to know which box closed.
	/// </summary>
	private const int BOX_CONFIRM_QUIT = 1;
	/// <summary>
	/// Seconds given to the timer circle of the seat whose turn it is.
	/// </summary>
	private const int TIME_TURN = 30;

	/// <summary>
	/// Groups of mActionBtnGroup: GROUP_PLAY during the local player's turn, GROUP_WAITING for the
	/// pre-select buttons while others act, and GROUP_NONE for no buttons.
	/// </summary>
	public const int GROUP_PLAY = 0;
	public const int GROUP_NONE = -1;
	public const int GROUP_WAITING = 1;

	/// <summary>
	/// Labels for the action buttons and for avatar statuses; TXT_ACTION_RAISE is put back on the
	/// raise button by HidePanelRaise.
	/// </summary>
	public const string TXT_ACTION_FOLD = "Úp bỏ";
	public const string TXT_ACTION_CHECK = "Bỏ tố";
	public const string TXT_ACTION_CALL = "Theo";
	public const string TXT_ACTION_RAISE = "Tố";
	public const string TXT_ACTION_OK = "OK";
	public const string TXT_CALL_ANY = "Theo mọi cược";
	public const string TXT_CHECK_OR_FOLD = "Bỏ tố / Úp bỏ";

	/// <summary>
	/// Avatars are found by name, this prefix plus the server seat, e.g. Avatar_3 for seat 3.
	/// </summary>
	public string PREFIX_AVATAR = "Avatar_";

	public string poker_wait_next_game 		= "Ván bài sẽ bắt đầu trong giây lát.";
	public string poker_wait_next_game_2 	= "Bàn đang chơi. Hãy chờ ít phút.";
	public string poker_wait_and_sit 		= "Hãy chọn vị trí để ngồi xuống bàn chơi.";
	public string poker_wait_player_to_play_next_game 		= "Hãy đợi người khác vào bàn để ván chơi bắt đầu";

	protected string mHostName = string.Empty;
	/// <summary>
	/// Decides whether leaving asks for confirmation first; set when the local player is dealt in,
	/// cleared at the end and on standing up.
	/// </summary>
	protected bool mMePlaying;
	protected EffectPokerPanel mEffect = null;
	protected ActionButtonGroup mActionBtnGroup;
	/// <summary>
	/// GetPlayer returns null while this list is null.
	/// </summary>
	protected ArrayList mArrPokerPlayer;

	public PokerDeck mDeck;
	public GameObject goBtnStandUp;

	public long mBlind;
	/// <summary>
	/// Server seat shown at the bottom slot, or -1 while the local player stands.
	/// </summary>
	public int srv6hPos;
	/// <summary>
	/// Seat clicked for sitting down; BuyIn sends it after the buy-in panel returns.
	/// </summary>
	private int lastPosition = -1;
	/// <summary>
	/// Pot total: the two blinds at the deal, then each call or bet's server total; shown as the
	/// common pot at each street.
	/// </summary>
	private long mPot;

	/// <summary>
	/// The open raise panel; BetOrRaise reads its amount.
	/// </summary>
	private GameObject panelRaise;

	// The turn state, set at each of the local player's turns.
	public bool actionCallIsCheck;
	/// <summary>
	/// Set in StartTurn from the server's turn list; bigBlind comes from the deal.
	/// </summary>
	public bool actionRaiseIsBet;
	public bool onRaiseIsAllIn;
	public bool actionRaiseOrBetIsOk;
	public long bigBlind;
	public long minRaise;

	// The pre-select toggles, acted on at the local player's next turn.
	public bool actionCallAnyChecked;
	public bool actionCheckOrFoldChecked;

	/// <summary>
	/// Slot 0 is bottom centre; the slots run clockwise through left, top and right, mirrored about
	/// x = 0.
	/// </summary>
	private static readonly Vector2[] SITTING_POS_9 = new Vector2[] {
		new Vector2(0,-210),
		new Vector2(-330,-200),
		new Vector2(-560,-40),
		new Vector2(-520,170),
		new Vector2(-200,260),
		new Vector2(200,260),
		new Vector2(520,170),
		new Vector2(560,-40),
		new Vector2(330,-200)
	};
	private static readonly Vector2[] SITTING_POS_5 = new Vector2[] {
		new Vector2(0,-210),
		new Vector2(-560,20),
		new Vector2(-280,260),
		new Vector2(280,260),
		new Vector2(560,20)
	};

	/// <summary>
	/// Adds the action-button panel (depth 20) under the bottom menu; methods that use
	/// mActionBtnGroup need this to have run.
	/// </summary>
	public override void Start() {
		base.Start();
		GameObject panelAction = NGUITools.AddChild(goBoxBottomMenu);
		panelAction.name = "PanelGameAction";
		panelAction.AddComponent<UIPanel>().depth = 20;
		mActionBtnGroup = panelAction.AddComponent<ActionButtonGroup>();
	}

	private int NumSeat() {
		// Any maxPlayer other than 5 gives 9 seats, e.g. 6 gives 9.
		return StaticData.maxPlayer == 5 ? 5 : 9;
	}

	/// <summary>
	/// The screen place of a slot, slot 0 being the local player's (bottom). A watcher's slots run
	/// one past the seats and wrap.
	/// </summary>
	protected Vector2 getPosOnScreenBySittingPos(int pos) {
		Vector2[] sittingPos = NumSeat() == 5 ? SITTING_POS_5 : SITTING_POS_9;
		// The modulo wraps slot 9 of 9 to slot 0; a negative pos would index out of range.
		return sittingPos[pos % sittingPos.Length];
	}

	/// <summary>
	/// Empty hook for derived tables.
	/// </summary>
	protected virtual void PlayerChangeReadyStatus(string username, bool ready) {
	}

	protected void ClickOnAvatar(bool isSitDown, int srvPos)
	{
		// Only a sit-down click on a real seat opens the buy-in; srvPos -1 is ignored.
		if (isSitDown && srvPos != -1) {
			lastPosition = srvPos;
			// Buy-in runs from 20 to 400 blinds, capped by the account balance.
			long max = mBlind * 400;
			if (max > RallatorContext.GetInstance().mInfo.balance) {
				max = RallatorContext.GetInstance().mInfo.balance;
			}
			// Without a UI Root nothing opens, though lastPosition is already set.
			GameObject oPanelGameAction = GameObject.Find("UI Root");
			if (oPanelGameAction == null) {
				return;
			}
			Object preBuyin = Resources.Load("PanelBuyIn", typeof(Object));
			GameObject panelBuyIn = NGUITools.AddChild(oPanelGameAction, (GameObject)preBuyin);
			// BuyIn is handed over as the panel's callback.
			panelBuyIn.GetComponent<PanelBuyIn>().SetSliderMinMax("Số Za hiện tại: " + RallatorUtil.FormatCurrencyAndRoundUp(RallatorContext.GetInstance().mInfo.balance),
				mBlind * 20,
				max,
				BuyIn);
		}
	}

	private void BuyIn(long koin) {
		RallatorContext.GetInstance().session.PokerBuyIn(koin, lastPosition, (int)1);
	}

	/// <summary>
	/// These three loops go over every seat index and skip avatars that aren't found.
	/// </summary>
	protected void HideAllAvatar() {
		for (int i = 0; i < NumSeat(); i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
			if (avatar != null) {
				avatar.GetComponent<AvatarPokerScript>().setStatus(AvatarPokerScript.STATUS_HIDDEN);
			}
		}
	}

	protected void SetAllAvatarOnSit() {
		for (int i = 0; i < NumSeat(); i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
			if (avatar != null) {
				avatar.GetComponent<AvatarPokerScript>().setStatus(AvatarPokerScript.STATUS_SITTING);
			}
		}
	}

	protected void StopAllAvatarRunTime() {
		for (int i = 0; i < NumSeat(); i++) {
			GameObject avatar = GameObject.Find(PREFIX_AVATAR + i);
			if (avatar != null) {
				avatar.GetComponent<AvatarPokerScript>().StopTimeCircle();
			}
		}
	}

	/// <summary>
	/// Every seated player, the local one too, shows on the avatar of his server seat.
	/// </summary>
	protected void ShowInfoOnAvatar(PokerPlayer bp) {
		GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + bp.serverPos);
		if (goAvatar != null) {
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.setStatus(AvatarPokerScript.STATUS_NORMAL);
			// The avatar shows chips left, e.g. a stack of 5,000 with 200 bet shows 4,800.
			script.SetAvatarInfo(bp.serverPos, bp.screenName, bp.username, bp.avatarName, bp.pokerMoney - bp.currentBlind, bp.vipLevel, bp.gender);
		}
	}

	/// <summary>
	/// Rotates the seats so the local player's lands on slot 0; an empty seat is a sit-down choice
	/// when the local player is standing, else hidden.
	/// </summary>
	protected void layoutAvatar(int srvPosOf6h) {
		// Stored before the loop because the empty-seat status and the deck both read it.
		srv6hPos = srvPosOf6h;
		for (int i = 0; i < NumSeat(); i++) {
			// Server seat to slot: with 9 seats and the local player on seat 3, seat 3 goes to 0,
			// seat 5 to 2 and seat 1 to (1 - 3 + 9) % 9 = 7; with -1, seat 8 goes to 0.
			int index = (i - srvPosOf6h + NumSeat()) % NumSeat();
			BasePlayer p = GetPlayer(i);
			GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + i);
			AvatarPokerScript script = goAvatar.GetComponent<AvatarPokerScript>();
			script.SetCallBack(new AvatarPokerCallback(ClickOnAvatar));
			script.srvPos = i;
			script.MoveTo(getPosOnScreenBySittingPos(index));
			// An empty seat is offered for sitting only while the local player stands; an occupied
			// seat records its slot as clientPos.
			if (p == null) {
				script.setStatus(srv6hPos == -1 ? AvatarPokerScript.STATUS_SITTING : AvatarPokerScript.STATUS_HIDDEN);
			} else {
				p.clientPos = index;
			}
			// Called once for every seat, occupied or not.
			mDeck.xoayUser(srv6hPos, i);
		}
	}

	/// <summary>
	/// Occupied seats keep their status; only empty ones become sit-down choices.
	/// </summary>
	public void ShowSittingChoice() {
		for (int i = 0; i < NumSeat(); i++) {
			if (GetPlayer(i) == null) {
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
	/// Creates a new panel on each call and keeps only the last; min and max go to its range.
	/// </summary>
	protected void ShowPanelRaise(long min, long max, PanelRaise.HidePanelCallBack callback) {
		GameObject router = GameObject.Find("UI Root");
		if (router == null) {
			return;
		}
		Object preRaise = Resources.Load("PanelRaise", typeof(Object));
		panelRaise = NGUITools.AddChild(router, (GameObject)preRaise);
		panelRaise.GetComponent<PanelRaise>().SetRaise(min, max, callback);
	}

	protected void HidePanelRaise() {
		// The raise label goes back only while the play group is showing.
		actionRaiseOrBetIsOk = false;
		if (mActionBtnGroup.mCurrentGroup == GROUP_PLAY) {
			mActionBtnGroup.ChangeActionLabel(GROUP_PLAY, (int)PokerBetDialogResult.RAISE, TXT_ACTION_RAISE);
		}
		if (panelRaise != null) {
			GameObject.Destroy(panelRaise);
		}
	}

	/// <summary>
	/// Sends the raise panel's amount: a bet when nothing is bet on the round yet, else a raise.
	/// </summary>
	public void BetOrRaise() {
		// With no panel open, nothing is sent.
		if (panelRaise == null) {
			return;
		}
		long koin = panelRaise.GetComponent<PanelRaise>().mKoin;
		// The amount goes out as a bet when StartTurn found nothing to call and nothing of the
		// player's own on the round, and as a raise otherwise.
		if (actionRaiseIsBet) {
			RallatorContext.GetInstance().session.PokerBet(koin);
		} else {
			RallatorContext.GetInstance().session.PokerRaise(koin);
		}
	}

	/// <summary>
	/// Unchecks both toggles and resets the backgrounds of the ALLIN and NEXTGAME buttons of the
	/// waiting group.
	/// </summary>
	private void ClearPreSelect() {
		actionCallAnyChecked = false;
		actionCheckOrFoldChecked = false;
		mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, (int)PokerBetDialogResult.ALLIN, "btn_uncheck");
		mActionBtnGroup.ChangeBgrButton(GROUP_WAITING, (int)PokerBetDialogResult.NEXTGAME, "btn_uncheck");
	}

	protected override void ProcessRequestLeaveTable() {
		// Leaving mid-hand asks first; otherwise the player leaves and the table list loads at
		// once.
		if (mMePlaying) {
			ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?", "Bạn đang thoát khỏi bàn chơi");
		} else {
			RallatorContext.GetInstance().session.LeaveTable();
			Application.LoadLevel("SceneTables");
		}
	}

	public void ConfirmBoxClose(int boxId, bool yesClick) {
		// Only a yes on the quit box leaves; other boxes and a no do nothing.
		if (boxId == BOX_CONFIRM_QUIT && yesClick) {
			RallatorContext.GetInstance().session.LeaveTable();
			Application.LoadLevel("SceneTables");
		}
	}

	private void PokerBuyIn(GambPlayer playerProto) {
		// isPlaying and isHost are true only for the value 1; the server's pokerPotMoney becomes
		// the round's bet.
		PokerPlayer pokerPlayer = new PokerPlayer(playerProto.username, playerProto.screenName, playerProto.seatPosition, playerProto.balance, playerProto.balanceVip, playerProto.isPlaying == 1, playerProto.isHost == 1, playerProto.gender, playerProto.imgAvatar, playerProto.quiter);
		pokerPlayer.pokerMoney = playerProto.pokerMoney;
		pokerPlayer.currentBlind = playerProto.pokerPotMoney;
		pokerPlayer.pokerStatus = playerProto.pokerStatus;
		pokerPlayer.desc = playerProto.desc;
		mArrPokerPlayer.Add(pokerPlayer);
		// The local player's seat becomes the bottom slot and all seats are laid out again;
		// another player gets his slot from srv6hPos, e.g. seat 5 with srv6hPos -1 on 9 seats
		// gives slot 6, as in layoutAvatar.
		if (IsMe(pokerPlayer.username)) {
			layoutAvatar(pokerPlayer.serverPos);
			goBtnStandUp.SetActive(true);
		} else {
			pokerPlayer.clientPos = (pokerPlayer.serverPos - srv6hPos + NumSeat()) % NumSeat();
		}
		ShowInfoOnAvatar(pokerPlayer);
	}

	/// <summary>
	/// A player who stands up leaves the list first, so the local player's own seat is offered too.
	/// </summary>
	private void PokerPlayerStandUp(string username) {
		// An unknown name is ignored.
		PokerPlayer p = GetPlayer(username);
		if (p == null) {
			return;
		}
		// Removed before ShowSittingChoice runs, so the freed seat counts as empty.
		mArrPokerPlayer.Remove(p);
		mDeck.ClearCard(p.serverPos);
		if (IsMe(username)) {
			// From here on, seats left by others become sit-down choices.
			srv6hPos = -1;
			mMePlaying = false;
			goBtnStandUp.SetActive(false);
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			ShowSittingChoice();
		} else {
			GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + p.serverPos);
			if (goAvatar != null) {
				// The freed seat is a sit-down choice while the local player stands, else hidden.
				goAvatar.GetComponent<AvatarPokerScript>().setStatus(srv6hPos == -1 ? AvatarPokerScript.STATUS_SITTING : AvatarPokerScript.STATUS_HIDDEN);
			}
		}
	}

	private void PokerPlayerReBuyIn(long pos, long buyin) {
		PokerPlayer p = GetPlayer((int)pos);
		if (p != null) {
			AddTopMessage(p.screenName + " tự động mua vào " + buyin + " Za");
			// The new stack has nothing bet on the round.
			p.pokerMoney = buyin;
			p.currentBlind = 0;
			ShowInfoOnAvatar(p);
		}
	}

	/// <summary>
	/// A bet, call or blind of the seat: its chips left, its round's bet in its pot.
	/// </summary>
	private void PlayerBet(int srvPos, long chips, long amount, string status) {
		PokerPlayer p = GetPlayer(srvPos);
		if (p == null) {
			return;
		}
		// E.g. 100 already bet and 300 more, with the server reporting 4,600 left: currentBlind
		// 400, pokerMoney 5,000, so pokerMoney - currentBlind stays equal to the chips left.
		p.currentBlind += amount;
		p.pokerMoney = chips + p.currentBlind;
		AvatarScript ava = getAvatarScript(srvPos);
		ava.SetKoin(chips);
		// The blinds pass null and leave the status as it was.
		if (status != null) {
			ava.SetStatus(status);
		}
		// The pot beside the seat shows its whole bet on the round.
		mDeck.SetBlindPot(srv6hPos, srvPos, p.currentBlind);
	}

	private void StartTurn(List<long> turn) {
		// turn holds the seat, the amount to call, the minimum raise, and a value that gives an
		// all-in raise when it is at most the minimum raise.
		int serverPos = (int)turn[0];
		long toCall = turn[1];
		// Every timer stops before the turn seat's timer starts, so only one runs.
		StopAllAvatarRunTime();
		AvatarScript turnScript = getAvatarScript(serverPos);
		turnScript.SetTotalTimeRun(TIME_TURN);
		turnScript.RunTimeCicle();

		PokerPlayer me = GetPlayer(RallatorContext.GetInstance().mInfo.username);
		// Not seated, not dealt in, or folded: no buttons.
		if (me == null || !me.isPlaying || me.isUpBo) {
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			return;
		}
		// Another seat's turn shows the pre-select group.
		if (serverPos != srv6hPos) {
			mActionBtnGroup.SetActiveGroup(GROUP_WAITING);
			return;
		}
		// E.g. the big blind pre-flop with nothing to call is a check with a raise (not a bet),
		// since his own blind is on the round; 0 to call and 0 bet gives a check and a bet.
		actionCallIsCheck = toCall == 0;
		actionRaiseIsBet = toCall + me.currentBlind == 0;
		minRaise = turn[2];
		onRaiseIsAllIn = turn[3] <= turn[2];
		actionRaiseOrBetIsOk = false;
		// Check-or-fold wins if both toggles are set; each checks when the check is free, then the
		// toggles clear and the buttons hide.
		if (actionCheckOrFoldChecked) {
			if (actionCallIsCheck) {
				RallatorContext.GetInstance().session.PokerCheck();
			} else {
				RallatorContext.GetInstance().session.PokerFold();
			}
			ClearPreSelect();
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		} else if (actionCallAnyChecked) {
			if (actionCallIsCheck) {
				RallatorContext.GetInstance().session.PokerCheck();
			} else {
				RallatorContext.GetInstance().session.PokerCall();
			}
			ClearPreSelect();
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		} else {
			mActionBtnGroup.SetActiveGroup(GROUP_PLAY);
		}
	}

	private void DealHoleCards(DealHoleCards deal) {
		ShowDefaultChat(false, false);
		mGamePlaying = true;
		gameLieng9IsPlaying = true;
		bigBlind = deal.bigBlind;
		mDeck.ClearCard();
		mDeck.HideAllBindPot();
		mDeck.lstMyCardId = deal.cards;
		// Every player is reset: only seats in listUser play, no one has folded, and nothing is
		// bet.
		foreach (PokerPlayer p in mArrPokerPlayer) {
			p.isPlaying = deal.listUser.Contains(p.serverPos);
			p.isUpBo = false;
			p.currentBlind = 0;
			GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + p.serverPos);
			if (p.isPlaying && goAvatar != null) {
				// Full alpha undoes the half alpha a fold left from the last hand.
				GameXito.ChangeAlpha(goAvatar, 1f);
				goAvatar.GetComponent<AvatarPokerScript>().SetLabelName(RallatorUtil.FormatUsername(p.screenName));
				mDeck.PlayerInitCards(srv6hPos, p.serverPos, IsMe(p.username));
				if (IsMe(p.username)) {
					mMePlaying = true;
				}
			}
		}
		long sb = deal.smallBlind;
		long bb = deal.bigBlind;
		// Only the first entry of bigBlindPos is used.
		PokerPlayer pSmall = GetPlayer((int)deal.smallBlindPos);
		PokerPlayer pBig = GetPlayer((int)deal.bigBlindPos[0]);
		if (pSmall != null) {
			// currentBlind was just reset, so e.g. a stack of 10,000 posting 200 shows 9,800 left
			// while pokerMoney stays 10,000.
			PlayerBet(pSmall.serverPos, pSmall.pokerMoney - sb, sb, null);
		}
		if (pBig != null) {
			PlayerBet(pBig.serverPos, pBig.pokerMoney - bb, bb, null);
		}
		// E.g. blinds 100 and 200 give a pot of 300.
		mPot = sb + bb;
	}

	/// <summary>
	/// A new street: the round's bets go to the common pot and its cards are laid.
	/// </summary>
	private void CommonCards(CommonPokerProto proto) {
		foreach (PokerPlayer p in mArrPokerPlayer) {
			// E.g. a stack of 5,000 with 400 bet becomes 4,600 with 0 bet; the chips left don't
			// change.
			p.pokerMoney -= p.currentBlind;
			p.currentBlind = 0;
			AvatarScript ava = getAvatarScript(p.serverPos);
			if (p.isPlaying && ava != null) {
				ava.SetNameOnAvatar();
			}
		}
		mDeck.HideAllBindPot();
		mDeck.SetCommonPot(mPot);
		// The street's cards are added to those already laid, then the deck animates them.
		mDeck.lstCommonCardId.AddRange(proto.aCard);
		StartCoroutine(mDeck.MatchInitCommonCards());
	}

	/// <summary>
	/// The end: shown hands turn up with their names, each pot goes to its winners, the stacks are
	/// set.
	/// </summary>
	private void EndGame(ListSmallPotProto proto) {
		mGamePlaying = false;
		mMePlaying = false;
		gameLieng9IsPlaying = false;
		StopAllAvatarRunTime();
		HidePanelRaise();
		ClearPreSelect();
		mActionBtnGroup.SetActiveGroup(GROUP_NONE);
		mDeck.HideAllBindPot();

		List<int> lstShow = proto.aShowDown;
		// aShowDown comes in triples of seat and two hole cards; a short tail is skipped.
		for (int i = 0; i + 2 < lstShow.Count; i += 3) {
			List<int> hole = new List<int>();
			hole.Add(lstShow[i + 1]);
			hole.Add(lstShow[i + 2]);
			mDeck.ShowCards(lstShow[i], hole);

			List<int> all = new List<int>(hole);
			all.AddRange(proto.communityCard);
			// The best hand from the two hole cards plus the board is shown as the seat's status;
			// a null hand leaves the status.
			PokerHandChecker.PokerHand hand = PokerHandChecker.Check(PokerData.findMaxType(all));
			AvatarScript ava = getAvatarScript(lstShow[i]);
			if (hand != null && ava != null) {
				ava.SetStatus(hand.strState);
			}
		}

		foreach (SmallPotProto pot in proto.aPots) {
			// A player who wins in two pots gets two chip effects.
			foreach (int svPos in pot.aWinnerPosition) {
				mEffect.AddKoinEffectToPos(srv6hPos, svPos, pot.winnerMoney);
				StartCoroutine(mDeck.PlayerFlyChipFromCommonPot(srv6hPos, svPos, 0.5f, pot.winnerMoney));
			}
		}

		List<long> lstMoney = proto.aUserMoney;
		// aUserMoney is pairs of seat and final stack, which replace the stacks; an odd tail is
		// skipped.
		for (int i = 0; i + 1 < lstMoney.Count; i += 2) {
			PokerPlayer p = GetPlayer((int)lstMoney[i]);
			if (p != null) {
				p.pokerMoney = lstMoney[i + 1];
				p.currentBlind = 0;
				getAvatarScript(p.serverPos).SetKoin(p.pokerMoney);
			}
		}
		// No one counts as playing until the next deal.
		foreach (PokerPlayer p in mArrPokerPlayer) {
			p.isPlaying = false;
		}
		StartCoroutine(WaitNextGame());
	}

	private IEnumerator WaitNextGame() {
		yield return new WaitForSeconds(2);
		// A leave requested during the hand is carried out once the results have shown.
		if (isRegExit) {
			ProcessRequestLeaveTable();
		} else {
			// The common pot clears only when the player stays.
			mDeck.SetCommonPot(0);
			AddTopMessage(poker_wait_next_game);
		}
	}

	public override void OnDispatch(KEvent kEvent) {
		// The base class handles the event first; some cases here use raw ids such as 267, 270,
		// 272 and 273.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {
		case (int)ProtocolID.K_GAMB_NOTIF_BUYIN:
			PokerBuyIn((GambPlayer)kEvent.dataObject);
			break;

		case 267:
			PokerPlayerStandUp(((CommonVectorValue)kEvent.dataObject).lstStringValue[0]);
			break;

		case (int)ProtocolID.K_GAMB_NOTIF_LOGOUT:
			string uname = ((CommonVectorValue)kEvent.dataObject).lstStringValue[0];
			// Logging out of one's own account leaves the table; another player's logout counts as
			// standing up.
			if (IsMe(uname)) {
				Application.LoadLevel("SceneTables");
			} else {
				PokerPlayerStandUp(uname);
			}
			break;

		case (int)ProtocolID.K_NOTIF_CHAT_MESSAGE:
			List<string> lstChat = ((CommonVectorValue)kEvent.dataObject).lstStringValue;
			PokerPlayer sender = GetPlayer(lstChat[0]);
			// The chat shows only for a known sender and when mEffect is set.
			if (sender != null && mEffect != null) {
				mEffect.AddChatToPos(srv6hPos, sender.serverPos, lstChat[1]);
			}
			break;

		case (int)ProtocolID.K_GAMB_NOTIF_CARD:
			DealHoleCards((DealHoleCards)kEvent.dataObject);
			break;

		case 270:
			StartTurn(((CommonVectorValue)kEvent.dataObject).lstIntValue);
			break;

		case (int)ProtocolID.K_B_POKER_A_CHECK:
			// A check leaves every stack and pot as they are; it only sets the status and stops
			// the timer.
			int posCheck = (int)((CommonVectorValue)kEvent.dataObject).lstIntValue[0];
			AvatarScript avaCheck = getAvatarScript(posCheck);
			avaCheck.SetStatus(TXT_ACTION_CHECK);
			avaCheck.StopTimeCircle();
			if (posCheck == srv6hPos) {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			break;

		case (int)ProtocolID.K_B_POKER_A_CALL:
		case (int)ProtocolID.K_B_POKER_A_BET:
			// lstBet holds the seat, chips left, pot total and amount, which is also shown after
			// the action label.
			List<long> lstBet = ((CommonVectorValue)kEvent.dataObject).lstIntValue;
			int posBet = (int)lstBet[0];
			string action = kEvent.eventId == (int)ProtocolID.K_B_POKER_A_CALL ? TXT_ACTION_CALL : TXT_ACTION_RAISE;
			PlayerBet(posBet, lstBet[1], lstBet[3], action + " " + RallatorUtil.FormatCurrencyAndRoundUp(lstBet[3], 1000));
			getAvatarScript(posBet).StopTimeCircle();
			mPot = lstBet[2];
			if (posBet == srv6hPos) {
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			break;

		case (int)ProtocolID.K_B_POKER_A_FOLD:
			List<long> lstFold = ((CommonVectorValue)kEvent.dataObject).lstIntValue;
			int posFold = (int)lstFold[0];
			PokerPlayer pFold = GetPlayer(posFold);
			if (pFold != null) {
				// The folded flag keeps StartTurn from giving this player buttons; DealHoleCards
				// restores the half alpha.
				pFold.isUpBo = true;
			}
			GameXito.ChangeAlpha(GameObject.Find(PREFIX_AVATAR + posFold), 0.5f);
			AvatarScript avaFold = getAvatarScript(posFold);
			avaFold.SetStatus("Úp bài");
			avaFold.StopTimeCircle();
			if (posFold == srv6hPos) {
				ClearPreSelect();
				mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			}
			break;

		case (int)ProtocolID.K_REQ_ROOM_INFO_RESPONSE:
			CommonCards((CommonPokerProto)kEvent.dataObject);
			break;

		case 272:
			// Stops every timer and hides the buttons; nothing else changes.
			StopAllAvatarRunTime();
			mActionBtnGroup.SetActiveGroup(GROUP_NONE);
			break;

		case 273:
			EndGame((ListSmallPotProto)kEvent.dataObject);
			break;

		case (int)ProtocolID.K_GAMB_NOTIF_BALANCE:
			// lstBuy holds the seat and the buy-in amount.
			List<long> lstBuy = ((CommonVectorValue)kEvent.dataObject).lstIntValue;
			PokerPlayerReBuyIn(lstBuy[0], lstBuy[1]);
			break;
		}
	}

	//UTIL FUNC
	public PokerPlayer GetPlayer(int srvPos) {
		if (mArrPokerPlayer == null)
			return null;
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (srvPos == p.serverPos)
				return p;
		}
		return null;
	}

	protected PokerPlayer GetPlayer(string username) {
		if (mArrPokerPlayer == null)
			return null;
		foreach (PokerPlayer p in mArrPokerPlayer) {
			if (p.username == username)
				return p;
		}
		return null;
	}

	protected AvatarScript getAvatarScript(int srvPos) {
		// Null when no avatar of that seat exists.
		GameObject goAvatar = GameObject.Find(PREFIX_AVATAR + srvPos);
		if (goAvatar != null) {
			return goAvatar.GetComponent<AvatarScript>();
		}
		return null;
	}
}
