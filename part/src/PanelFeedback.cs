using UnityEngine;

/// <summary>
/// Feedback popup, opened by the settings' feedback button and a system notice's Reply.
/// </summary>
public class PanelFeedback : PopupBase
{
	public void ButtonCloseClick ()
	{
		ClosePopup ();
	}

	/// <summary>
	/// An empty text shows a toast and sends nothing.
	/// </summary>
	public void ButtonSendClick ()
	{
		string feedback = transform.Find ("Box/TextContent").GetComponent<UIInput> ().value.Trim ();
		if (feedback == string.Empty) {
			ShowToastMessage ("Hãy nhập nội dung góp ý");
			return;
		}
		RallatorContext.GetInstance ().session.SendFeedback (feedback);
		ClosePopup ();
	}
}
