/// <summary>
/// Integer ids of three notify and update commands, kept as constants.
/// </summary>
public static class CmdDefine
{
	public const int NOTIFY_GAME_RESULT = 95;
	public const int NOTIFY_SUP_WIN_TO_TABLE = 97;
	public const int UPDATE_CHI_RESULT = 99;
}
