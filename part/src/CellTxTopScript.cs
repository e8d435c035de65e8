/*
 * Fills one ranked row with an index, a name and a formatted money amount. Each value goes into
 * the child label named LabelIndex, LabelName or LabelMoney.
 */
using UnityEngine;
using rallator.proto;

public class CellTxTopScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetData(long index, string screename, long money) {
		Transform LabelIndex = transform.Find("LabelIndex");
		Transform LabelName = transform.Find("LabelName");
		Transform LabelMoney = transform.Find("LabelMoney");
		
		// Adding string.Empty turns the rank number into its decimal text.
		LabelIndex.GetComponent<UILabel>().text = index + string.Empty;
		LabelName.GetComponent<UILabel>().text = screename;
		LabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(money);
	}
}
