// Placeholder to be written for real by the Roulette table work (issue 19).
using System.Collections.Generic;
using UnityEngine;
public class BetActionScript : MonoBehaviour
{
	public void SetListener (MonoBehaviour listener) { }
	public Vector3 GetBetPosition (int gate) { return Vector3.zero; }
	public void SetBetInfo (long gate, long total, long ticket, bool isMe) { }
	public void UpdateMyTotalAndTotal (List<long> lstValue, bool isMe) { }
	public void UpdateTotal (List<long> lstValue) { }
	public void MeCancelAll () { }
	public void ResetAllGate () { }
	public static string GetGateName (int gate) { return ""; }
}
