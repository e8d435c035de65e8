using System.Collections.Generic;

/// <summary>
/// A player at a table, as the join reply lists them; the games keep game-specific state in
/// subclasses.
/// </summary>
public class BasePlayer
{
	public string username;
	public string screenName;
	public int serverPos;
	public long balance;
	public long balanceChip;
	public bool isPlaying;
	public bool isHost;
	public int gender;
	public string avatarName;
	public int vipLevel;
	public string desc;
	public List<int> lstCard;
	public bool isUpBo;
	public bool isReady;
	// The seat as this client shows it (the table's map of server seats to screen seats).
	public int clientPos;

	public BasePlayer (string username, string screenName, int serverPos, long balance, long balanceChip,
	                   bool isPlaying, bool isHost, int gender, string avatarName, int vipLevel)
	{
		this.username = username;
		this.screenName = screenName;
		this.serverPos = serverPos;
		this.balance = balance;
		this.balanceChip = balanceChip;
		this.isPlaying = isPlaying;
		this.isHost = isHost;
		this.gender = gender;
		this.avatarName = avatarName;
		this.vipLevel = vipLevel;
	}
}
