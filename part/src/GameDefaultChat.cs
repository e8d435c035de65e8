using UnityEngine;

/// <summary>
/// The quick chat lines offered at the end of a hand (scene object GameBottomDefaultChat), one box
/// for a win, one for a loss. A picked line is shown at the own seat through callback and sent to
/// the table.
/// </summary>
public class GameDefaultChat : MonoBehaviour
{
	public delegate void DefaultChatDelegate (string msg);
	public DefaultChatDelegate callback;

	public GameObject goBoxWin;
	public GameObject goBoxLoose;

	public void ShowDefaultChat (bool show, bool win)
	{
		goBoxWin.SetActive (show && win);
		goBoxLoose.SetActive (show && !win);
	}

	public void ButtonChatClick (GameObject goBtn)
	{
		string msg = goBtn.transform.Find ("LabelTitle").GetComponent<UILabel> ().text;
		if (callback != null) {
			callback (msg);
		}
		RallatorContext.GetInstance ().session.SendChatMessage (msg);
		ShowDefaultChat (false, false);
	}
}
