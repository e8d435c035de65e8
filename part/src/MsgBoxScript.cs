using UnityEngine;

/// <summary>
/// Message box with one OK button; OK closes it and then runs the callback, if one was given.
/// </summary>
public class MsgBoxScript : PopupBase
{
	private EventDelegate mCallback;

	public void SetMessage (string message)
	{
		transform.Find ("Box/LabelMessage").GetComponent<UILabel> ().text = message;
	}

	public void SetMessage (string message, EventDelegate callback)
	{
		SetMessage (message);
		mCallback = callback;
	}

	public void ButtonOkClick ()
	{
		ClosePopup ();
		if (mCallback != null) {
			mCallback.Execute ();
		}
	}
}
