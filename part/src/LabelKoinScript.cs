using UnityEngine;
using System.Collections;

/// <summary>
/// Floating label for a won or lost amount (or a hand name); it removes itself once shown.
/// </summary>
public class LabelKoinScript : MonoBehaviour {
	private const float TIME_MOVE = 1f;
	private const float TIME_SHOW = 1f;

	/// <summary>
	/// A win gets a plus sign, e.g. 1000 shows "+1.000"; a loss keeps its minus sign.
	/// </summary>
	public void SetKoin(long koin) {
		SetLabel((koin > 0 ? "+" : string.Empty) + RallatorUtil.FormatCurrency(koin));
	}

	public void SetLabel(string text) {
		GetComponent<UILabel>().text = text;
	}

	public Vector2 GetLabelSize() {
		return GetComponent<UILabel>().localSize;
	}

	public void SetPostion(Vector2 pos) {
		transform.localPosition = pos;
	}

	/// <summary>
	/// Rises from one point to the other, stays a moment, then is destroyed.
	/// </summary>
	public void Move(Vector2 from, Vector2 to) {
		Move(from, to, TIME_MOVE);
	}

	/// <summary>
	/// The same rise over the given seconds.
	/// </summary>
	public void Move(Vector2 from, Vector2 to, float time) {
		transform.localPosition = from;
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = time;
		tween.PlayForward();
		StartCoroutine(DestroyAfter(time + TIME_SHOW));
	}

	/// <summary>
	/// Pops in from twice its size, stays the given seconds and a moment more, then is destroyed.
	/// </summary>
	public void BigBoom(float time) {
		TweenScale tween = GetComponent<TweenScale>();
		tween.from = new Vector3(2f, 2f, 1f);
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.PlayForward();
		StartCoroutine(DestroyAfter(time + TIME_SHOW));
	}

	IEnumerator DestroyAfter(float time) {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
