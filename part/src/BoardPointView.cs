using UnityEngine;

/// <summary>
/// The points board of a hand on the Blackjack table (prefab Blackjack/BoardPointView): the gate
/// and hand it counts and its label ("7/17", "21", "QUẮC"); its SpriteBlackjack marks a BlackJack.
/// </summary>
public class BoardPointView : MonoBehaviour
{
	public int mGate;
	public int mHand;
	public GameObject goLabelPoint;

	public void SetPoint (string point)
	{
		goLabelPoint.GetComponent<UILabel> ().text = point;
	}
}
