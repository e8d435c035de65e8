/// <summary>
/// Numeric message ids for table actions such as joining, kicking, blinds, game start, result and
/// resuming.
/// </summary>
public static class PMConst
{
	public const int JoinTable = 7;
	public const int KickUser = 8;
	public const int SetTableBlind = 12;
	public const int GameStart = 13;
	public const int GameResult = 14;
	public const int PlayerTo = 25;
	public const int SkipTurn = 26;
	public const int ResumeGame = 33;
}
