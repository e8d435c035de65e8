/// <summary>
/// What the login reply says about this client's version: action 0 none, 1 update advised, 2 update
/// forced, with the message and the download page.
/// </summary>
public class VersionUpdate
{
	public int action;
	public string message;
	public string wap;
}
