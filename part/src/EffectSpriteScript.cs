using System.Collections;
using UnityEngine;

/// <summary>
/// A short effect: a sprite, or a text on a backing sprite, that pops up and removes itself.
/// </summary>
public class EffectSpriteScript : MonoBehaviour
{
	private const float TIME_LIVE = 2.0f;

	/// <summary>
	/// With fitSprite the backing sprite is sized to the text plus a margin.
	/// </summary>
	public void SetText (string text, bool fitSprite)
	{
		UILabel label = transform.Find ("Label").GetComponent<UILabel> ();
		label.text = text;
		if (fitSprite) {
			UISprite sprite = GetComponent<UISprite> ();
			sprite.width = label.width + 40;
			sprite.height = label.height + 20;
		}
	}

	public void SetSpriteName (string spriteName)
	{
		GetComponent<UISprite> ().spriteName = spriteName;
	}

	public Vector2 GetSpriteSize ()
	{
		return GetComponent<UISprite> ().localSize;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	/// <summary>
	/// Rises from one point to the other, then the effect is destroyed after TIME_LIVE.
	/// </summary>
	public void Move (Vector2 from, Vector2 to)
	{
		transform.localPosition = from;
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = from;
		tween.to = to;
		tween.duration = TIME_LIVE / 2;
		tween.PlayForward ();
		Destroy (gameObject, TIME_LIVE);
	}

	/// <summary>
	/// Grows from half size to a little over full size, then the effect is destroyed after TIME_LIVE.
	/// </summary>
	public void BigBoom ()
	{
		BigBoom (TIME_LIVE);
	}

	/// <summary>
	/// As BigBoom, the effect living the given seconds.
	/// </summary>
	public void BigBoom (float timeToKill)
	{
		TweenScale tween = GetComponent<TweenScale> ();
		tween.from = new Vector3 (0.5f, 0.5f, 1);
		tween.to = new Vector3 (1.2f, 1.2f, 1);
		tween.duration = 0.3f;
		tween.PlayForward ();
		Destroy (gameObject, timeToKill);
	}

	/// <summary>
	/// As BigBoom, with the seconds left counting down on the label until the effect goes.
	/// </summary>
	public void BigBoomCountTime (int seconds)
	{
		BigBoom (seconds);
		StartCoroutine (CountDown (seconds));
	}

	IEnumerator CountDown (int seconds)
	{
		UILabel label = transform.Find ("Label").GetComponent<UILabel> ();
		for (int left = seconds; left > 0; left--) {
			label.text = left.ToString ();
			yield return new WaitForSeconds (1);
		}
	}
}
