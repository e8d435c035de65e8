/*
 * Adds to BasePlayer a private bet's status and money, a blind and a list of shown card ids.
 */
using System.Collections.Generic;

/// <summary>
/// A player at a ba cay chuong table.
/// </summary>
public class BacayPlayer : BasePlayer
{
	public int privateBetStatus;
	public long privateBetMoney;
	public long blind;
	public List<int> lstShowCardId;

	/// <summary>
	/// Passes everything to BasePlayer; the added numbers start at zero and lstShowCardId at null.
	/// </summary>
	public BacayPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
