using UnityEngine;

/// <summary>
/// One row of the transfer history: number, date, title and text of the transfer message.
/// </summary>
public class CellXuReceive : MonoBehaviour
{
	public void SetXuReceive (int index, rallator.proto.Message message, int messageConfig, bool isHistory)
	{
		transform.Find ("LabelIndex").GetComponent<UILabel> ().text = (index + 1) + "";
		transform.Find ("LabelTime").GetComponent<UILabel> ().text = message.date;
		transform.Find ("LabelTitle").GetComponent<UILabel> ().text = message.title;
		transform.Find ("LabelContent").GetComponent<UILabel> ().text = message.message;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}
}
