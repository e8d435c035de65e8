/// <summary>
/// Integer event ids used by the games, kept as plain constants.
/// </summary>
public static class KEventID
{
	public const int INIT_CONFIG = 1;
	/// <summary>
	/// 7 is also the id that GameXocdia.OnDispatch handles as a join, and UPDATE_BALANCE repeats
	/// KConstant's 32.
	/// </summary>
	public const int JOIN_TABLE_REP = 7;
	public const int UPDATE_BALANCE = 32;
	public const int GET_GIFT = 3525;
	public const int SYSTEM_MARQUEE_IN_GAME = 3550;
	public const int NEW_MINIGAME_JACKPOT = 3561;
	public const int SLOT_MACHINE_GET_EVENTS = 3600;
	public const int MORE_CONFIG = 20006;
	public const int SLOT_MACHINE_GET_CONFIG = 20008;
}
