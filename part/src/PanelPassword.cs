/*
 * A password prompt. Done trims the label text and passes it to mPasswordInputDone when that
 * delegate is set, then closes, while Close just closes without calling it.
 */
using UnityEngine;

public class PanelPassword : PopupBase {
    public delegate void PasswordInputDoneDelegate(string pwd);
    public PasswordInputDoneDelegate mPasswordInputDone;

    public void SetTitle(string title)
    {
        UILabel labelTitle = transform.Find("Box/LabelDlgTitle").GetComponent<UILabel>();
        labelTitle.text = title;
    }

    public void ButtonCloseClick()
    {
        ClosePopup();
    }

    public void ButtonDoneClick()
    {
        if (mPasswordInputDone != null)
        {
            UILabel tfTextPwd = transform.Find("Box/TextPwd/Label").GetComponent<UILabel>();
            // Surrounding whitespace is removed, so a blank entry reaches the delegate as an empty
            // string.
            string pwd = tfTextPwd.text.Trim();

            mPasswordInputDone(pwd);
        }
        ClosePopup();
    }
}
