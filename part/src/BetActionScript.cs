using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The betting board of the Roulette and Xoc dia tables (goGrpBet): its children are the gates, in
/// order (the 23 of roulette, the 6 doors of xoc dia). A gate shows the table's total on it
/// (LabelTotal) and the own stake (LabelMe); a tap on gate i calls the listener's Bet(i).
/// </summary>
public class BetActionScript : MonoBehaviour
{
	private static readonly string[] GROUP_NAMES = { "1-6", "4-9", "7-12", "Chẵn", "Lẻ", "Đỏ", "Đen", "1,4,7,10", "2,5,8,11", "3,6,9,12" };

	private MonoBehaviour mListener;
	private List<GameObject> mLstGate = new List<GameObject> ();
	private long[] mTotal;
	private long[] mMyBet;

	void Awake ()
	{
		foreach (Transform gate in transform) {
			mLstGate.Add (gate.gameObject);
			UIEventListener.Get (gate.gameObject).onClick = GateClick;
		}
		mTotal = new long[mLstGate.Count];
		mMyBet = new long[mLstGate.Count];
	}

	private void GateClick (GameObject gate)
	{
		mListener.SendMessage ("Bet", mLstGate.IndexOf (gate));
	}

	public void SetListener (MonoBehaviour listener)
	{
		mListener = listener;
	}

	/// <summary>
	/// The gate's place beside the chips (the board's parent's space).
	/// </summary>
	public Vector3 GetBetPosition (int gate)
	{
		return transform.localPosition + mLstGate [gate].transform.localPosition;
	}

	/// <summary>
	/// A stake on the gate made its total this; an own stake is what the total grew by.
	/// </summary>
	public void SetBetInfo (long gate, long total, long ticket, bool isMe)
	{
		if (isMe) {
			mMyBet [gate] += total - mTotal [gate];
		}
		mTotal [gate] = total;
		ShowGate ((int)gate);
	}

	/// <summary>
	/// Pairs of (own stake, total) by gate; the own stakes only when they are mine.
	/// </summary>
	public void UpdateMyTotalAndTotal (List<long> lstValue, bool isMe)
	{
		for (int i = 0; i < lstValue.Count / 2; i++) {
			if (isMe) {
				mMyBet [i] = lstValue [i * 2];
			}
			mTotal [i] = lstValue [i * 2 + 1];
			ShowGate (i);
		}
	}

	public void UpdateTotal (List<long> lstValue)
	{
		for (int i = 0; i < lstValue.Count; i++) {
			mTotal [i] = lstValue [i];
			ShowGate (i);
		}
	}

	public void MeCancelAll ()
	{
		for (int i = 0; i < mLstGate.Count; i++) {
			mMyBet [i] = 0;
			ShowGate (i);
		}
	}

	public void ResetAllGate ()
	{
		for (int i = 0; i < mLstGate.Count; i++) {
			mMyBet [i] = 0;
			mTotal [i] = 0;
			ShowGate (i);
		}
	}

	private void ShowGate (int gate)
	{
		SetLabel (gate, "LabelTotal", mTotal [gate]);
		SetLabel (gate, "LabelMe", mMyBet [gate]);
	}

	private void SetLabel (int gate, string name, long value)
	{
		mLstGate [gate].transform.Find (name).GetComponent<UILabel> ().text = value > 0 ? RallatorUtil.FormatCurrencyAndRoundUp (value) : string.Empty;
	}

	/// <summary>
	/// A roulette gate's name: its number, or its group (as RouletteScene.CheckGateWin has them).
	/// </summary>
	public static string GetGateName (int gate)
	{
		return gate <= 12 ? gate.ToString () : GROUP_NAMES [gate - 13];
	}
}
