/*
 * The Yes button repeats the last login method through the LoginScene on "UI Root": Facebook,
 * Quick or Account. If the root, the scene or a known login type is missing, it only closes.
 */
using UnityEngine;

public class PanelReConnected : PopupBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonYesClick(){
		GameObject goUiRoot = GameObject.Find("UI Root");

		if(goUiRoot != null ){
			LoginScene loginScene = goUiRoot.GetComponent<LoginScene>();
			if(loginScene!= null){
				if(RallatorContext.GetInstance().mInfo.mLastLoginType == (int)RallatorDefine.LoginType.Facebook){
					loginScene.ButtonLoginFacebookClick();
				}else if(RallatorContext.GetInstance().mInfo.mLastLoginType ==(int)RallatorDefine.LoginType.Quick){
					loginScene.ButtonLoginQuickClick();
				}else if(RallatorContext.GetInstance().mInfo.mLastLoginType ==(int)RallatorDefine.LoginType.Account){
					loginScene.ButtonLoginClick();
				}
			}
		}

		ClosePopup();
	}
}
