using UnityEngine;

/// <summary>
/// A chip on the betting tables (prefab Roulette/ChipRoulette): the server seat that staked it, its
/// gate (mXocdia) and its chip kind (the index of the chip button). It slides to a point, and may go
/// when there.
/// </summary>
public class KoinFly : MonoBehaviour
{
	public int mFromPlayerIndex;
	public int mXocdia;
	public int mKoinType;

	public void Move (Vector2 to, float time)
	{
		Move (to, time, false);
	}

	public void Move (Vector2 to, float time, bool destroyAtEnd)
	{
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = time;
		tween.ResetToBeginning ();
		tween.PlayForward ();
		if (destroyAtEnd) {
			Destroy (gameObject, time);
		}
	}
}
