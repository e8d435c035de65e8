using UnityEngine;

/// <summary>
/// Chips with a label on the Xi To table (prefab XiToPot: the pot, a stake flying to or from it,
/// a hand's name): the amount or a text, its place, and its flight.
/// </summary>
public class PokerPotBlind2 : MonoBehaviour
{
	const float TIME_MOVE = 0.5f;

	public GameObject goLabel;

	public void SetKoin (long koin)
	{
		setString (RallatorUtil.FormatCurrency (koin));
	}

	public void setString (string text)
	{
		goLabel.GetComponent<UILabel> ().text = text;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void MoveTo (Vector2 to)
	{
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = TIME_MOVE;
		tween.ResetToBeginning ();
		tween.PlayForward ();
		Destroy (gameObject, TIME_MOVE);
	}
}
