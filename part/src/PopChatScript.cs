using System.Collections;
using UnityEngine;

/// <summary>
/// A chat bubble at a seat (prefabs PopChat6H, PopChat9H, PopChat12H, PopChat3H, tagged CHAT),
/// named by the side its tail points to. It shows a text, or an emoticon (em_1 … em_14) for a
/// message that names one, then fades away.
/// </summary>
public class PopChatScript : MonoBehaviour
{
	const float TIME_SHOW = 3f;
	const float TIME_FADE = 0.5f;

	public int position;
	public bool isQuick;
	public bool isEmotion;
	public GameObject goText;
	public GameObject goEmotion;
	public GameObject goBackground;
	string mType;

	public void SetType (string type)
	{
		mType = type;
	}

	public void SetMessage (string message)
	{
		isEmotion = message.StartsWith ("em_");
		goText.SetActive (!isEmotion);
		goEmotion.SetActive (isEmotion);
		goBackground.SetActive (!isEmotion);
		if (isEmotion) {
			goEmotion.GetComponent<UISprite> ().spriteName = message;
		} else {
			goText.GetComponent<UILabel> ().text = message;
		}
		StartCoroutine (FadeAway ());
	}

	/// <summary>
	/// The size of what the bubble shows: the emoticon, or the backing sprite of the text.
	/// </summary>
	public Vector2 GetPopSize ()
	{
		return (isEmotion ? goEmotion : goBackground).GetComponent<UISprite> ().localSize;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	IEnumerator FadeAway ()
	{
		yield return new WaitForSeconds (TIME_SHOW);
		TweenAlpha tween = GetComponent<TweenAlpha> ();
		tween.from = 1;
		tween.to = 0;
		tween.duration = TIME_FADE;
		tween.PlayForward ();
		Destroy (gameObject, TIME_FADE);
	}
}
