/*
 * A tab button shows an on or an off sprite, and a click hands its tag to the callback. The click
 * never switches the button's own sprite, so the callback must call SetOn or SetOff on the tabs.
 * SetSprite stores the callback and starts the tab off.
 */
using UnityEngine;

/// <summary>
/// A tab button: a click hands mTag to the callback, which turns the chosen tab on and the rest off.
/// </summary>
public class ButtonToggle : MonoBehaviour
{
	public delegate void ToggleClickDelegate (object tag);

	public object mTag;
	private ToggleClickDelegate mCallback;
	private string mSpriteOn = "tab-active";
	private string mSpriteOff = "tab-nomal";

	public void SetSprite (ToggleClickDelegate callback, object tag)
	{
		mCallback = callback;
		mTag = tag;
		SetOff ();
	}

	/// <summary>
	/// The sprite names are stored before SetSprite runs, so the tab starts with the new off
	/// sprite.
	/// </summary>
	public void SetSprite (string spriteOn, string spriteOff, ToggleClickDelegate callback, object tag)
	{
		mSpriteOn = spriteOn;
		mSpriteOff = spriteOff;
		SetSprite (callback, tag);
	}

	public void SetName (string name)
	{
		transform.Find ("Label").GetComponent<UILabel> ().text = name;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void SetOn ()
	{
		// UIButton's normalSprite is set too, so the button keeps this sprite as its resting one.
		GetComponent<UISprite> ().spriteName = mSpriteOn;
		GetComponent<UIButton> ().normalSprite = mSpriteOn;
	}

	public void SetOff ()
	{
		GetComponent<UISprite> ().spriteName = mSpriteOff;
		GetComponent<UIButton> ().normalSprite = mSpriteOff;
	}

	void OnClick ()
	{
		if (mCallback != null) {
			mCallback (mTag);
		}
	}
}
