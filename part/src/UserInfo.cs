/*
 * Plain public fields for one user; GetBalance and SetBalance read and write the same balance
 * field directly, with no checks.
 */
using rallator.proto;

public class UserInfo
{
	public User user;
	public string username;
	public string password;
	public string screenname;
	public string userSessionId;
	public string imageAvatarName;
	public string deviceId;
	public string experience;
	/// <summary>
	/// Starts empty rather than null, unlike the other strings.
	/// </summary>
	public string currentGameCode = string.Empty;
	public long balance;
	public long balanceVip;
	public int gender;
	public int level;
	public int vipLevel;
	public int unreadMsg;
	public int mLastLoginType;

	public long GetBalance()
	{
		return balance;
	}

	public void SetBalance(long balance)
	{
		this.balance = balance;
	}
}
