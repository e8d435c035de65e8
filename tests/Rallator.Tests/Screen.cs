using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// What the job tests share: server stand-ins on free loopback ports, the player run in-process
// (its scene table and frames) and what it shows.
public static class Screen
{
	public static readonly GameServer Server = new GameServer(), Second = new GameServer();
	public static StringWriter Log;

	static Screen()
	{
		// K2Socket1's receive callback holds its pool thread up to 3 s (it waits on the next receive):
		// enough pool threads let a closed connection's last callback run at once, not after the next
		// test has connected (it ends the receive of whatever socket is current).
		ThreadPool.SetMinThreads(64, 64);
		var dir = Directory.CreateTempSubdirectory("rallator").FullName;
		File.WriteAllText(Path.Combine(dir, "second.txt"), "user erin erin123 Erin 1000 2 -\n");
		Server.Start(0);
		Second.Start(0, Path.Combine(dir, "second.txt"));
	}

	// A server stand-in on its own data: serverdata.txt with the given lines added.
	public static GameServer Own(params string[] lines)
	{
		var file = Path.Combine(Directory.CreateTempSubdirectory("rallator").FullName, "serverdata.txt");
		File.WriteAllLines(file, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "serverdata.txt")).Concat(lines));
		var server = new GameServer();
		server.Start(0, file);
		return server;
	}

	// Starts the player on new prefs, with a server list of the given servers (the shared two by default).
	public static void Begin(params GameServer[] servers)
	{
		if (servers.Length == 0) servers = new[] { Server, Second };
		var assets = Directory.CreateTempSubdirectory("rallator").FullName;
		File.WriteAllLines(Path.Combine(assets, "server_list.txt"), servers.Select((s, i) => $"127.0.0.1 {s.Port} {i + 1} S{i + 1}"));
		Log = new StringWriter();
		Console.SetError(TextWriter.Synchronized(Log));
		Player.Setup(Directory.CreateTempSubdirectory("rallator").FullName, assets);
		ServerManager.GetInstance().mConfigLoaded = false;
		ServerManager.GetInstance().choosenServer = 0;
		ServerManager.GetInstance().ChangeServer(null);
		Player.Start();
	}

	// The scenes go first; their connection checks (BaseScene.CheckConnection, once a second) end
	// before the socket closes, so none of them connects again into the next test.
	public static void End()
	{
		UnityHost.Reset();
		Thread.Sleep(1100);
		RallatorContext.GetInstance().session.DisconnectSocket();
	}

	public static string Scene => Application.loadedLevelName;

	// Runs frames until done() holds; fails after the given seconds.
	public static void Until(Func<bool> done, double seconds = 15)
	{
		var end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			if (DateTime.Now >= end)
			{
				string text;
				lock (Console.Error) text = Log.ToString();
				Assert.Fail("timed out in " + Scene + "\n" + string.Join("\n", text.Split("\n").TakeLast(60)));
			}
			Player.Frame();
			Thread.Sleep(10);
		}
	}

	// Typed commands, a frame after each; returns what the last one printed.
	public static string Do(params string[] commands)
	{
		var o = new StringWriter();
		foreach (var c in commands)
		{
			o.GetStringBuilder().Clear();
			Player.Exec(c, o, out _);
			Player.Frame();
		}
		return o.ToString().Trim();
	}

	public static string Text(string path) => Player.Find(path)?.GetComponent<UILabel>().text;

	public static bool Shown(string text) => UnityHost.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text == text);

	public static void Login(string user, string password)
	{
		Until(() => Scene == "SceneLogin" && Text("goLabelVersion") == "Phiên bản 1.4.3");
		Do("input TextFieldUsername " + user, "input TextFieldPassword " + password, "call LoginScene.ButtonLoginClick");
	}

	// Logs in and waits for the lobby.
	public static void Lobby(string user, string password)
	{
		Login(user, password);
		Until(() => Scene == "SceneGames" && RallatorContext.GetInstance().mInfo.username == user);
	}
}
