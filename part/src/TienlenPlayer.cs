/// <summary>
/// A player at a tien len or sam table.
/// </summary>
public class TienlenPlayer : BasePlayer
{
	public int numCardLeft;

	public TienlenPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
