// Placeholder to be written for real by the Blackjack table work (issue 18).
using UnityEngine;
public class BoardPointView : MonoBehaviour
{
	public int mGate;
	public int mHand;
	public void SetPoint (string point) { }
}
