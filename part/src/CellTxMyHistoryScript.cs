/*
 * Fills one row of the personal betting-history list. SetData finds seven child labels by name and
 * writes one TaixiuMyHistory record into them, turning its millisecond timestamp into local time
 * and formatting the three money amounts.
 */
using UnityEngine;
using rallator.proto;

public class CellTxMyHistoryScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetData(TaixiuMyHistory h) {
		Transform LabelIndex = transform.Find("LabelIndex");
		Transform LabelTime = transform.Find("LabelTime");
		Transform LabelBet = transform.Find("LabelBet");
		Transform LabelResult = transform.Find("LabelResult");
		Transform LabelMoneyBet = transform.Find("LabelMoneyBet");
		Transform LabelRefund = transform.Find("LabelRefund");
		Transform LabelReceive = transform.Find("LabelReceive");

		// The timestamp is shown as hour:minute, then day/month/year, in the device's local time
		// zone.
		System.DateTime dtTime = FromMS(h.time);
		string time = dtTime.ToString("HH:mm - dd/MM/yyyy");
		
		// Adding string.Empty turns the number into its decimal text.
		LabelIndex.GetComponent<UILabel>().text = h.count + string.Empty;
		LabelTime.GetComponent<UILabel>().text = time;
		LabelBet.GetComponent<UILabel>().text = h.bet;
		LabelResult.GetComponent<UILabel>().text = h.result;
		// Bet amount, refund and difference all go through the same formatter with the argument
		// 1000.
		LabelMoneyBet.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(h.betmoney,1000);
		LabelRefund.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(h.refund,1000);
		LabelReceive.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(h.diffmoney,1000);
	}

	/// <summary>
	/// Treats milliSec as milliseconds since 1970-01-01. The base DateTime has unspecified kind, so
	/// ToLocalTime reads it as UTC; for example, 0 becomes midnight 1970-01-01 UTC shifted to the
	/// local zone.
	/// </summary>
	private System.DateTime FromMS(long milliSec) {
		System.DateTime centuryBegin = new System.DateTime(1970, 1, 1);
		System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds(milliSec);
		return centuryBegin.Add(timeSpan).ToLocalTime();
	}
}
