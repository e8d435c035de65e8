/// <summary>
/// Network event id constant for the game's top user list.
/// </summary>
public static class NetworkKEvent
{
	public const int GAME_TOP_USER = 1321;
}
