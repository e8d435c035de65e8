// Stands in for NGUI's controls (UIButton, UIInput, UIProgressBar, UISlider, UIPopupList): state and the callbacks it fires.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// The button is in its normal state, so the sprite shows the new name at once.
	public string normalSprite {
		set {
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIInput : MonoBehaviour
{
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			// The field shows its text in its label, the child "Label" of a text field.
			transform.Find("Label").GetComponent<UILabel>().text = value;
		}
	}
	public string text { get { return value; } set { this.value = value; } }
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			value = Mathf.Clamp01(value);
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}
