// Placeholder to be written for real by the Blackjack table work (issue 18).
using System.Collections.Generic;
using UnityEngine;
public class PotView : MonoBehaviour
{
	public int mFromPlayerIndex;
	public int mGate;
	public int mHand;
	public int mType;
	public long money;
	public void SetPosition (Vector2 pos) { }
	public void Move (Vector2 to, float time) { }
	public void Move (Vector2 to, float time, bool destroyAtEnd) { }
	public void SetMoney (long money) { }
	public void AddMoney (long money) { }
	public void AddValue (GameObject chip) { }
	public List<GameObject> GetListValue () { return new List<GameObject> (); }
	public void HideBoard () { }
}
