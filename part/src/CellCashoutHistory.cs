using UnityEngine;

/// <summary>
/// One row of the cash-out history: number, item, time and price.
/// </summary>
public class CellCashoutHistory : MonoBehaviour
{
	public void SetData (int index, int tradeType, string itemName, long time, string timeStr, long id, long xu)
	{
		transform.Find ("LabelIndex").GetComponent<UILabel> ().text = index + "";
		transform.Find ("LabelName").GetComponent<UILabel> ().text = itemName;
		transform.Find ("LabelTime").GetComponent<UILabel> ().text = timeStr;
		transform.Find ("LabelXu").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (xu);
	}
}
