/// <summary>
/// A player at a lieng table.
/// </summary>
public class LiengPlayer : BasePlayer
{
	public long mTo;

	public LiengPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
