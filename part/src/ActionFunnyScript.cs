using UnityEngine;

/// <summary>
/// A chat action thrown from one seat at another (prefabs under Action/): it flies to the target
/// seat, then removes itself.
/// </summary>
public class ActionFunnyScript : MonoBehaviour
{
	const float TIME_MOVE = 0.8f;
	const float TIME_SHOW = 1.5f;

	public void MoveTo (Vector2 to)
	{
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = TIME_MOVE;
		tween.PlayForward ();
		Destroy (gameObject, TIME_MOVE + TIME_SHOW);
	}
}
