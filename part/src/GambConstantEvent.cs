/// <summary>
/// One integer event id, REP_6H_PLAYER_NOTIFY_SAM, kept as a constant.
/// </summary>
public static class GambConstantEvent
{
	public const int REP_6H_PLAYER_NOTIFY_SAM = 263;
}
