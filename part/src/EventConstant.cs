/// <summary>
/// Integer event ids of table callbacks; several values repeat those in EventId.
/// </summary>
public static class EventConstant
{
	public const int PLAYER_JOIN_TABLE = 7;
	public const int CB_KICK_PLAYER = 8;
	public const int CB_GAME_START_MAUBINH = 13;
	public const int CB_GET_LIST_ACTION_FINISH = 95;
	public const int CB_PLAYER_MB_DONE_ARRANGE = 261;
}
