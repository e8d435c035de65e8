// Stand-in for the Unity engine: the Android bridge, as on a machine that is not a phone. Calls are logged and answer default values.
using System;
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Log("new", args); }
		protected void Log(string member, object[] args) => Debug.Log("[android] " + className + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
		public void Call(string method, params object[] args)
		{
			Log(method, args);
			// The activity runs what it is handed on its UI thread.
			if (method == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable run) run();
		}
		public T GetStatic<T>(string field)
		{
			Log(field, null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default;
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
