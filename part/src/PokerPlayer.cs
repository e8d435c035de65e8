/// <summary>
/// A player at a poker or xi to table.
/// </summary>
public class PokerPlayer : BasePlayer
{
	public long pokerMoney;
	public long currentBlind;
	public int pokerStatus;

	public PokerPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
