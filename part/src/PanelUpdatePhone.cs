/*
 * Popup whose button asks the Android side to start a phone login and then fades the popup out.
 * The Java method is called on the Android UI thread, queued through the current activity.
 */
using UnityEngine;

public class PanelUpdatePhone : PopupBase
{
    public PanelUpdatePhone() {
    }

    public void ButtonUpdatePhoneClick() {
		AndroidLoginPhone();
        ClosePopup();
    }

    public void IosLoginPhone() {

    }

    protected void AndroidLoginPhone() {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject androidJavaObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Passes the work to runOnUiThread, so the Java call runs on the Android UI thread and not
        // on Unity's thread.
        androidJavaObject.Call("runOnUiThread", new AndroidJavaRunnable(this.runLoginPhoneOnUiThread));
    }

    private void runLoginPhoneOnUiThread() {
        // The using block releases the Java object reference once loginByPhone returns.
        using (AndroidJavaObject jo = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity")) {
            if (jo != null) {

	            jo.Call("loginByPhone", "hi");
		    }
		}
	}
}
