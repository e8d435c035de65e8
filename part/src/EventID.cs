// EventId shares this file with EventID: source files whose names differ only in case are taken as one by the compiler.
public static class EventID
{
	/// <summary>
	/// The Baucua ids are ten consecutive values, 23350 to 23359, and lie far above every other id
	/// in this file.
	/// </summary>
	public const int CLIENT_BAUCUA_BET = 23350;
	public const int CLIENT_BAUCUA_REQ_BET = 23351;
	public const int CLIENT_BAUCUA_END_BET = 23352;
	public const int CLIENT_BAUCUA_RESULT = 23353;
	public const int CLIENT_BAUCUA_STATE = 23354;
	public const int CLIENT_BAUCUA_INFO = 23355;
	public const int CLIENT_BAUCUA_ADDVIEWER = 23356;
	public const int CLIENT_BAUCUA_HISTORY = 23357;
	public const int CLIENT_BAU_CUA_LAST_BET = 23358;
	public const int CLIENT_BAUCUA_TOP = 23359;
	/// <summary>
	/// The Phom ids share 7, 8, 12, 13, 14, 18 and 33 with EventId, so one switch can't hold a Phom
	/// label and an EventId label of the same value.
	/// </summary>
	public const int EVENT_PHOM_USER_JOIN = 7;
	public const int EVENT_PHOM_CHANGE_HOST = 8;
	public const int EVENT_PHOM_BLIND_CHANGE = 12;
	public const int EVENT_PHOM_START_NEW_ROUND = 13;
	public const int EVENT_PHOM_WINNER_GET_POINT = 14;
	public const int EVENT_PHOM_DROP_CARD = 18;
	public const int EVENT_PHOM_DRAW_CARD = 19;
	public const int EVENT_PHOM_CATCH_CARD = 20;
	public const int EVENT_PHOM_HA_BAI_SUCCESS = 21;
	public const int EVENT_PHOM_HA_PHOM_DONE = 22;
	public const int EVENT_PHOM_GUI_CARD_SUCCESS = 23;
	public const int EVENT_PHOM_GUI_CARD = 24;
	public const int EVENT_PHOM_YOUR_CARD = 33;
	/// <summary>
	/// Same value as EventId.EVENT_INIT_JACKPOT.
	/// </summary>
	public const int EVENT_PHOM_GET_POINT_RESPONSE = 3561;
}

/// <summary>
/// The lower-case cmd_ ids share one range of values with the event ids, from 7 to 33.
/// </summary>
public static class EventId
{
	public const int cmd_update_koins_fail = 9;
	public const int cmd_join_table_fail = 10;
	public const int cmd_host_change_ready_status = 11;
	public const int cmd_chat = 16;
	public const int cmd_time_request_play_congfirm = 29;
	public const int cmd_update_koins = 32;
	public const int PLAYER_JOIN = 7;
	public const int SET_NEW_MASTER = 8;
	public const int TABLE_CHANGE_BLIND = 12;
	public const int EVENT_NEW_TURN = 13;
	public const int EVENT_END_ROUND = 14;
	public const int PLAYER_SKIP_TURN = 17;
	public const int EVENT_DROP_CARD = 18;
	public const int GET_CARDS = 33;
	public const int EVENT_INIT_JACKPOT = 3561;
	public const int EVENT_MINIGAME_POKER_TOP = 3602;
	public const int EVENT_MINIGAMEEVETN = 3620;
	/// <summary>
	/// EVENT_MINIPOKER_JOIN, EVENT_MINIGAME_RESULT and EVENT_MINIPOKER_HISTORY run consecutively
	/// from 4000.
	/// </summary>
	public const int EVENT_MINIPOKER_JOIN = 4000;
	public const int EVENT_MINIGAME_RESULT = 4001;
	public const int EVENT_MINIPOKER_HISTORY = 4002;
	/// <summary>
	/// The two spin service ids are consecutive.
	/// </summary>
	public const int SERVICE_SPIN_GET_POSITION = 10090;
	public const int SERVICE_SPIN_GET_AWARD = 10091;
}
