using UnityEngine;

/// <summary>
/// New password popup, opened after a password recovery and by My Info's password button. The
/// reply (136) shows the success toast.
/// </summary>
public class PanelChangePwd : PopupBase
{
	public void ButtonCloseClick ()
	{
		ClosePopup ();
	}

	/// <summary>
	/// An empty password shows a toast and sends nothing.
	/// </summary>
	public void ButtonChangeClick ()
	{
		string newPwd = transform.Find ("Box/TextPassword").GetComponent<UIInput> ().value;
		if (newPwd == string.Empty) {
			ShowToastMessage ("Hãy nhập mật khẩu mới");
			return;
		}
		RallatorContext.GetInstance ().session.ChangePassword (newPwd);
		ClosePopup ();
	}
}
