/*
 * A gender chooser. Male and Female write the choice to the shared context at once and enlarge the
 * chosen icon to 1.2× scale. Update rejects None, shows a loading box, sends the gender to the
 * session, notifies the listener and closes, while Close notifies the listener without sending
 * anything.
 */
using UnityEngine;

public class PanelSelectGender : PopupBase {

    public int mGender = 0;
    public GameObject goMale;
    public GameObject goFemale;

    public void ButtonCloseClick()
    {
		if(listener!=null)
           listener.SetGender();
        ClosePopup();
    }

    public void ButtonMaleClick()
    {
        // The context changes on tap, before any update is sent, so closing afterwards still
        // leaves the choice in the context.
        RallatorContext.GetInstance().mInfo.gender = (int)RallatorDefine.Gender.Male;
        mGender = (int)RallatorDefine.Gender.Male;
        goFemale.transform.localScale = new Vector2(1, 1);
        goMale.transform.localScale = new Vector2(1.2f, 1.2f);
    }

    public void ButtonFemaleClick()
    {
        RallatorContext.GetInstance().mInfo.gender = (int)RallatorDefine.Gender.Female;
        mGender = (int)RallatorDefine.Gender.Female;

        goMale.transform.localScale = new Vector2(1, 1);
        goFemale.transform.localScale = new Vector2(1.2f, 1.2f);

    }

    public void ButtonUpdateClick()
    {
        // Expects a "UI Root" object carrying a BaseScene.
        BaseScene baseScene = GameObject.Find("UI Root").GetComponent<BaseScene>();
        // Toasts and keeps the popup open while mGender is still None.
        if (mGender == (int)RallatorDefine.Gender.None)
        {
            baseScene.ShowToastMessage("Chưa lựa chọn giới tính!");
            return;
        }
        
		baseScene.ShowLoadingBox ();
        RallatorContext.GetInstance().session.UpdateGender(mGender);
        if (listener != null)
        {
            listener.SetGender();
        }
        ClosePopup();
    }
}
