using UnityEngine;

/// <summary>
/// Fades and moves its object with its tweens, e.g. a wheel's dimmed background fading in and the
/// wheel sliding into place.
/// </summary>
public class TransformScript : MonoBehaviour
{
	public void MakeAlpha2 (float from, float to, float duration)
	{
		TweenAlpha tween = GetComponent<TweenAlpha> ();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}

	/// <summary>
	/// Moves from where the object is now to the given local position.
	/// </summary>
	public void MoveTo (Vector3 to, float duration)
	{
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = duration;
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}
}
