/*
 * Keeps the server list and the current server in the singleton that GetInstance returns.
 * LoadConfig1 refills the list from a text file. LoadDefaultServer or ChoosenServer then picks an
 * entry by index, while ChangeServer and the SwitchToDefaultServer calls set a server directly.
 * Once a server is set, LoadDefaultServer leaves it unchanged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ServerManager
{
	private static readonly ServerManager mInstance = new ServerManager();

	public static ServerManager GetInstance()
	{
		return mInstance;
	}

	public bool mConfigLoaded;
	public int choosenServer;
	private List<ServerInfo> mLstServerInfo = new List<ServerInfo>();
	private ServerInfo mServerInfo;

	/// <summary>
	/// Reads the server list that ships in streaming assets: one server a line, "host port id name".
	/// </summary>
	public void LoadConfig1(BaseScene scene)
	{
		mLstServerInfo.Clear();
		foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "server_list.txt")))
		{
			// Splitting at most four ways keeps spaces in the name: "h 80 3 My Server" gives the
			// name "My Server". Lines with fewer parts are skipped, and a non-numeric port or id
			// throws from int.Parse.
			string[] part = line.Trim().Split(new char[] { ' ' }, 4);
			if (part.Length == 4)
			{
				mLstServerInfo.Add(new ServerInfo(part[0], int.Parse(part[1]), int.Parse(part[2]), part[3], 0));
			}
		}
		mConfigLoaded = true;
		scene.CloseLoadingBox();
	}

	/// <summary>
	/// Picks the chosen list entry unless a server is already set.
	/// </summary>
	public void LoadDefaultServer()
	{
		if (mServerInfo == null && choosenServer < mLstServerInfo.Count)
		{
			mServerInfo = mLstServerInfo[choosenServer];
		}
	}

	public ServerInfo GetServerInfo()
	{
		return mServerInfo;
	}

	public List<ServerInfo> GetListServerInfo()
	{
		return mLstServerInfo;
	}

	public void ChoosenServer(int index)
	{
		choosenServer = index;
		// An index outside the list throws here, before any server is set.
		mServerInfo = mLstServerInfo[index];
	}

	public void ChangeServer(ServerInfo serverInfo)
	{
		mServerInfo = serverInfo;
	}

	public void SwitchToDefaultServer_1()
	{
		SwitchTo(CommonPreference.GetInstance().GetServerDefault_1());
	}

	public void SwitchToDefaultServer_2()
	{
		SwitchTo(CommonPreference.GetInstance().GetServerDefault_2());
	}

	private void SwitchTo(ServerInfo serverInfo)
	{
		// A null default leaves the current server unchanged.
		if (serverInfo != null)
		{
			mServerInfo = serverInfo;
		}
	}
}
