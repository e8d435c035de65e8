using UnityEngine;
using System.Collections;

/// <summary>
/// The plate of the six-gate dice game: it shakes side to side, then comes back to rest.
/// </summary>
public class DiaView : MonoBehaviour {
	private const float TIME_SHAKE = 0.1f;
	private const float SHAKE_X = 20f;
	// 16 legs of 0.1 s end before the bowl opens 2 s after the shake starts.
	private const int NUM_SHAKE = 16;

	/// <summary>
	/// True while a shake runs; ShakeBaucua starts nothing while it is set.
	/// </summary>
	public bool mOnMove;
	private Vector3 mRestPoint;

	void Awake() {
		mRestPoint = transform.localPosition;
	}

	public void ShakeBaucua() {
		if (!mOnMove) {
			StartCoroutine(Shake());
		}
	}

	IEnumerator Shake() {
		mOnMove = true;
		TweenPosition tween = GetComponent<TweenPosition>();
		for (int i = 0; i <= NUM_SHAKE; i++) {
			// Odd legs go right, even legs left, and the last one back to rest.
			tween.from = transform.localPosition;
			tween.to = mRestPoint + new Vector3(i == NUM_SHAKE ? 0 : (i % 2 == 0 ? -SHAKE_X : SHAKE_X), 0, 0);
			tween.duration = TIME_SHAKE;
			tween.ResetToBeginning();
			tween.PlayForward();
			yield return new WaitForSeconds(TIME_SHAKE);
		}
		transform.localPosition = mRestPoint;
		mOnMove = false;
	}
}
