using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reel of the candy machine: rows Row0 (top) to Row2 show three symbols of its strip as
/// sprites it&lt;symbol&gt;; a winning row lights its Focus.
/// </summary>
public class CandyReel : MonoBehaviour
{
	private const float SPIN_TIME = 1f;
	private const float ROUND_TIME = 1.4f;

	public int id = -1;
	private List<long> mStrip = new List<long> ();
	private SlotMachineCandy listener;

	public void Init (List<long> strip)
	{
		mStrip = strip;
		ShowRows (1);
	}

	public void SetListener (SlotMachineCandy listener)
	{
		this.listener = listener;
	}

	/// <summary>
	/// Spins, stops on strip[index - 1 .. index + 1] (the machine passes the server's stop plus
	/// one), then lights each round's winning rows in turn. Reel 0 also tells the machine the
	/// round's multiplier, lines, win and free turns.
	/// </summary>
	public IEnumerator Score (float delay, int index, List<List<int>> rounds, List<CandyResult> results)
	{
		for (int r = 0; r < 3; r++) {
			Row (r).Find ("Focus").gameObject.SetActive (false);
		}
		yield return new WaitForSeconds (delay + SPIN_TIME);
		ShowRows (index);
		for (int i = 0; i < rounds.Count; i++) {
			foreach (int row in rounds [i]) {
				Row (row).Find ("Focus").gameObject.SetActive (true);
			}
			if (id == 0) {
				listener.SetCurrentX (i);
				listener.ShowPayLine (i);
				if (results [i].moneywin > 0) {
					listener.ShowWinMoney (results [i].moneywin);
				}
				if (results [i].freeturn > 0) {
					listener.AddFreeTurn (results [i].freeturn);
				}
			}
			yield return new WaitForSeconds (ROUND_TIME);
		}
	}

	private void ShowRows (int index)
	{
		if (mStrip == null || mStrip.Count == 0) {
			return;
		}
		for (int r = 0; r < 3; r++) {
			int at = ((index - 1 + r) % mStrip.Count + mStrip.Count) % mStrip.Count;
			Row (r).GetComponent<UISprite> ().spriteName = "it" + mStrip [at];
		}
	}

	private Transform Row (int row)
	{
		return transform.Find ("Row" + row);
	}
}
