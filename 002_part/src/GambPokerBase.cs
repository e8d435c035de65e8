// Placeholder to be written for real by the Poker table work (issue 17).
using System.Collections;
using UnityEngine;
public abstract class GambPokerBase : GambCommon
{
	public const string TXT_ACTION_FOLD = "Úp bỏ";
	public const string TXT_ACTION_CALL = "Theo";
	public const string TXT_ACTION_RAISE = "Tố";
	public const string TXT_ACTION_OK = "OK";
	public const string TXT_CALL_ANY = "Theo mọi cược";
	public const string TXT_CHECK_OR_FOLD = "Bỏ tố / Úp bỏ";
	public string PREFIX_AVATAR = "Avatar_";
	public string poker_wait_next_game = "";
	public string poker_wait_next_game_2 = "";
	public string poker_wait_and_sit = "";
	public string poker_wait_player_to_play_next_game = "";
	protected string mHostName = string.Empty;
	protected EffectPokerPanel mEffect;
	protected ActionButtonGroup mActionBtnGroup;
	protected ArrayList mArrPokerPlayer;
	public PokerDeck mDeck;
	public GameObject goBtnStandUp;
	public long mBlind;
	public int srv6hPos;
	public bool actionCallIsCheck;
	public bool actionRaiseIsBet;
	public bool onRaiseIsAllIn;
	public bool actionRaiseOrBetIsOk;
	public bool actionCallAnyChecked;
	public bool actionCheckOrFoldChecked;
	public long bigBlind;
	public long minRaise;
	protected override void ProcessRequestLeaveTable () { }
	protected virtual void PlayerChangeReadyStatus (string username, bool ready) { }
	protected void ClickOnAvatar (bool isSitDown, int srvPos) { }
	protected void HideAllAvatar () { }
	protected void SetAllAvatarOnSit () { }
	protected void ShowInfoOnAvatar (PokerPlayer pp) { }
	protected void layoutAvatar (int srv6hPos) { }
	protected void HidePanelRaise () { }
	protected void ShowPanelRaise (long min, long max, PanelRaise.HidePanelCallBack callback) { }
	public void BetOrRaise () { }
	protected PokerPlayer GetPlayer (string username) { return null; }
	protected Vector2 getPosOnScreenBySittingPos (int pos) { return Vector2.zero; }
}
