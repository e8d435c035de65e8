/*
 * Forwards log messages to Java code through Unity's Android bridge: Log hands the message to the
 * current activity's UI thread, where the logEvent method of a Java object receives it.
 */
using UnityEngine;

public class Logger
{
		private static Logger instance;
		string logmsg;

		public static Logger GetInstance ()
		{
				if (instance == null) {
						instance = new Logger ();
				}
				return instance;
		}

		
		public void Log (string msg)
		{
				this.logmsg = msg;
				AndroidLogging ();
				
		}

		protected void AndroidLogging ()
		{
				AndroidJavaClass uPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = uPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

				// Copied to a local before posting, so a later Log call that overwrites logmsg
				// cannot change what this queued call logs.
				string msg = this.logmsg;
				activity.Call ("runOnUiThread", new AndroidJavaRunnable (() => this.LogEventOnUiThread (msg)));
		}
		
		private void LogEventOnUiThread (string msg)
		{
				using (AndroidJavaObject bridge = new AndroidJavaObject ("com.game.selsalin.daiza.UnityPlayerActivity")) {
						if (bridge != null) {
								bridge.Call ("logEvent", new object[]{msg});
						}
				}
		}

}
