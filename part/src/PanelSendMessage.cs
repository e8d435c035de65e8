/*
 * Popup that writes a message to one user: SetInfo stores the recipient and sets the heading, and
 * ButtonSendClick reads the title and content inputs and sends them through the session.
 */
using UnityEngine;

public class PanelSendMessage : PopupBase
{
	string mToUser = string.Empty;
	public PanelSendMessage ()
	{
	}

	public void SetInfo (string title, string username)
	{
		UILabel lbTitle = transform.Find ("Box/LabelDlgTitle").GetComponent<UILabel> ();
		lbTitle.text = title;
		mToUser = username;
	}

	public void SetTitle (string title)
	{
		UIInput txtTitle = transform.Find ("Box/TextTitle").GetComponent<UIInput> ();
		txtTitle.text = title;
	}

	public void ButtonCloseClick ()
	{
	
		ClosePopup ();
	}

	public void ButtonSendClick ()
	{
		UIInput txtTitle = transform.Find ("Box/TextTitle").GetComponent<UIInput> ();
		string title = txtTitle.value;

		UIInput txtContent = transform.Find ("Box/TextContent").GetComponent<UIInput> ();
		string content = txtContent.value;
		// If either field is under 5 characters, a toast is shown when a scene is current, and the
		// popup stays open without sending.
		if (title.Length < 5 || content.Length < 5) {
			BaseScene currentScene = RallatorContext.GetInstance ().mCurrentScence;
			if (currentScene != null) {
				currentScene.ShowToastMessage ("Tiêu đề và nội dung phải dài hơn 5 kí tự");
			}
			return;
		}
		RallatorContext.GetInstance ().session.SendMessage (mToUser, title, content);
		ClosePopup ();
	}
}
