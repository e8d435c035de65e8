using UnityEngine;

/// <summary>
/// A list button: a click hands the button to callback, which reads buttonId or mTag from it.
/// </summary>
public class ButtonBaseScript : MonoBehaviour
{
	public int buttonId;
	public object mTag;
	public ButtonBaseCallback callback;

	void OnClick ()
	{
		if (callback != null) {
			callback (gameObject);
		}
	}

	public void SetSprite (string spriteName)
	{
		GetComponent<UISprite> ().spriteName = spriteName;
		GetComponent<UIButton> ().normalSprite = spriteName;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}
}
