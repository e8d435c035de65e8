/*
 * Asks for a username and stores it in the shared context. It then opens an SMS built from the
 * recovery syntax, or falls back to phone login when no syntax is known, using the same Android
 * UI-thread pattern as the profile panel.
 */
using UnityEngine;

public class PanelRecoverPwd : PopupBase {
	/// <summary>
	/// Set by ButtonGoToClick before AndroidSendSms posts the runnable that reads it.
	/// </summary>
	string urlSms = string.Empty;
	public void ButtonCloseClick()
	{
		ClosePopup();
	}

	public void ButtonGoToClick()
	{
		UILabel tfUserName = transform.Find("Box/TextUsername/Label").GetComponent<UILabel>();
		string username = tfUserName.text.Trim();
	
		// An empty name after trimming shows a toast, and nothing is stored or sent.
		if (username == string.Empty)
		{
			RallatorContext.GetInstance().mCurrentScence.ShowToastMessage("Hãy nhập tên đăng nhập");
			return;
		}

		// Written to the shared context before the SMS step, so it remains even if that step does
		// nothing.
		RallatorContext.GetInstance().mInfo.username = username;

		rallator.proto.SmsSyntax mSyntax = RallatorContext.GetInstance().mSyntaxRecoverPwd;
		// The phone-login path closes the popup, while the SMS path leaves it open.
		if(mSyntax == null){
			AndroidLoginPhone(); 
			ClosePopup();
		}else{
			// Username "u" with number "123" and code "ABC" gives "sms:123&body=ABC u".
			urlSms = "sms:"+mSyntax.serviceNumber+"&body="+mSyntax.serviceCode+" "+username;
			Debug.Log(urlSms);
			AndroidSendSms();
		}
	}


	protected void AndroidSendSms()	{
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadSms));
	}
	
	void runOnUiThreadSms(){
		using(AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))	{
			if(activity != null){
				activity.Call("sendSms", urlSms);
			}
		}
	}
	
	protected void AndroidLoginPhone()	{
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("runOnUiThread", new AndroidJavaRunnable(runLoginPhoneOnUiThread));
	}
	
	void runLoginPhoneOnUiThread(){
		using(AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))	{
			if(activity != null){
				activity.Call("loginByPhone", "hi");
			}
		}
	}

}
