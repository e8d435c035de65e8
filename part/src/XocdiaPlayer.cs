/// <summary>
/// A player at a xoc dia or roulette table.
/// </summary>
public class XocdiaPlayer : BasePlayer
{
	public XocdiaPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
