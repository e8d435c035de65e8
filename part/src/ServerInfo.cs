/// <summary>
/// A server entry: the host and port to connect to, its id and its display name.
/// </summary>
public class ServerInfo
{
	public string mHost;
	public int mPort;
	public int mServerId;
	public string mServerName;

	public ServerInfo(string host, int port, int serverId, string serverName, int type)
	{
		mHost = host;
		mPort = port;
		mServerId = serverId;
		mServerName = serverName;
	}
}
