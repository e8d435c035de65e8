/*
 * A player at a phom table: the base player's data plus lists of dropped, caught and held card ids
 * and of grouped ids, none of which are created here.
 */
using System.Collections.Generic;

/// <summary>
/// A player at a phom table.
/// </summary>
public class PhomPlayer : BasePlayer
{
	public List<int> lstCardIdDrop;
	public List<int> lstCardIdCatched;
	public List<int> lstCardIdOnHand;
	public List<List<int>> lstPhom;

	public PhomPlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	             bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
		: base (username, screenName, serverPos, balance, balanceChip, isPlaying, isHost, gender, avatarName, vipLevel)
	{
	}
}
