using UnityEngine;

/// <summary>
/// A plain moving sprite (prefab Star, the banker's mark on the Ba Cay Chuong table): MoveTo glides
/// it from where it stands to a place in the given seconds.
/// </summary>
public class CommonGo : MonoBehaviour
{
	public void MoveTo (Vector2 to, float time)
	{
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = time;
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}
}
