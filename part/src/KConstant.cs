/// <summary>
/// Integer event ids; CONST_EVENT_ZMONEY_CHANGE has the same value, 32, as KEventID.UPDATE_BALANCE.
/// </summary>
public static class KConstant
{
	public const int CONST_EVENT_ZMONEY_CHANGE = 32;
	public const int CONST_CASHOUT_XU_HISTORY = 3517;
	public const int CONST_USER_SEARCH = 3519;
	public const int CONST_EVENT_CASHOUT_SUCESS = 3021;
	public const int CONST_EVENT_CASHOUT_HISTORY = 3022;
}
