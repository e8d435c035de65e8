/*
 * Popup that offers an app update. initData sets the message, the link and whether the update is
 * forced. Accepting opens the link. Closing a non-forced prompt requests the blind list and loads
 * a game scene, then fades out; a forced prompt only fades out.
 */
using UnityEngine;

public class PanelUpdate : PopupBase {

	public UILabel lmessage;
	public string url;
	public bool isForce;

	public PanelUpdate() {

	}

	public void initData(string message, string url, bool isForce) {
		this.url = url;
		this.isForce = isForce;
		lmessage.text = message;
	}

	public void aceptUpdate() {
		Application.OpenURL(url);
	}

	public void onClose() {
		// When the update is forced, closing skips the scene change and only hides the popup.
		if(this.isForce==false){
			RallatorContext.GetInstance().session.GetLstBlind();
			if(RallatorContext.GetInstance().isOnSvTestOrSm){
				Application.LoadLevel("SceneSlotRoom");
			}else{
				Application.LoadLevel("SceneGames");
			}
		}
		this.ClosePopup();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
