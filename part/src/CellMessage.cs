using UnityEngine;

/// <summary>
/// One inbox row; the panel reads msg back when the row is clicked.
/// </summary>
public class CellMessage : MonoBehaviour
{
	public Msg msg;

	/// <summary>
	/// Unread messages (status other than 1) show the New mark.
	/// </summary>
	public void SetMessage (Msg msg, int index)
	{
		this.msg = msg;
		transform.Find ("LabelTitle").GetComponent<UILabel> ().text = msg.title;
		transform.Find ("LabelSender").GetComponent<UILabel> ().text = msg.senderscreenname;
		transform.Find ("LabelDate").GetComponent<UILabel> ().text = msg.date;
		transform.Find ("SpriteNew").gameObject.SetActive (msg.status != 1);
	}

	public void SetPosition (Vector3 pos)
	{
		transform.localPosition = pos;
	}
}
