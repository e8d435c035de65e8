using UnityEngine;

/// <summary>
/// The mark beside the hand on turn on the Blackjack table (prefab Blackjack/BlackjackFocus): the
/// gate and hand it marks.
/// </summary>
public class BlackjackFocus : MonoBehaviour
{
	public int mGate;
	public int mHand;
}
