// Stand-in for the Unity engine: Time, Debug, Input, Screen, SystemInfo, Application, PlayerPrefs, Caching.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
namespace UnityEngine
{
	public static class Time
	{
		static Stopwatch clock = Stopwatch.StartNew();
		static double last;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		internal static int frameCount { get; private set; }
		internal static void Tick(float dt)
		{
			double now = clock.Elapsed.TotalSeconds;
			deltaTime = dt >= 0 ? dt : (float)Math.Min(now - last, 1 / 3.0);
			last = now; time += deltaTime; frameCount++;
		}
		internal static void Reset() { clock.Restart(); last = 0; time = deltaTime = 0; frameCount = 0; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error here rather than to Unity's console and player log.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	public static class Input
	{
		internal static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static void Next() { down = next; next = new HashSet<KeyCode>(); }
		internal static void Clear() => down.Clear();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed, settable values in this stub, while Unity reports the real
		/// display size through read-only properties.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		internal static string id;
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				var f = Path.Combine(Application.persistentDataPath, "device-id");
				if (File.Exists(f)) return id = File.ReadAllText(f).Trim();
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(f, id = Guid.NewGuid().ToString("N"));
				return id;
			}
		}
	}

	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Rallator");
		public static string persistentDataPath { get => data; set { data = value; PlayerPrefs.data = null; SystemInfo.id = null; } }
		public static string streamingAssetsPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "StreamingAssets");
		public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static void LoadLevel(string name) => Engine.level = name;
		public static void Quit() => UnityHost.QuitRequested = true;
		/// <summary>
		/// Only a log line is written here; Unity opens the address.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> data;
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Dictionary<string, string> D => data ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) ? v : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		/// <summary>
		/// Every set writes the whole file at once in this stub, whereas Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { D[key] = value; Save(); }
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void Save() { Directory.CreateDirectory(Application.persistentDataPath); System.IO.File.WriteAllText(File, JsonSerializer.Serialize(D)); }
	}

	public static class Caching
	{
		public static bool CleanCache() => true; // no asset-bundle cache is kept here, so there is nothing in use to keep
	}
}
