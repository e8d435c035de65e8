/*
 * Settings popup that shows and toggles sound and vibration, and offers feedback and logout
 * actions. Start reads the saved sound setting and paints its button to match. Each toggle flips
 * its flag, swaps the button sprite and saves the new value through CommonPreference.
 */
using UnityEngine;

public class PanelSetting : PopupBase
{
	private bool isCheckSound;
	private bool isCheckVib;
	private bool isCheckReceive;
	public GameObject goSound;
	public GameObject goVib;
	public GameObject goReceive;
    public BaseScene listener = null;
	
	private void Start ()
	{
		Init ();
		
		isCheckSound = CommonPreference.GetInstance ().GetSoundSetting ();
		if (isCheckSound) {
			// Both the sprite and the button's normalSprite are set so the idle look still matches
			// after a hover or press.
			goSound.GetComponent<UISprite> ().spriteName = "MusicON";
			goSound.GetComponent<UIButton> ().normalSprite = "MusicON";
		} else {
			goSound.GetComponent<UISprite> ().spriteName = "MusicOFF";
			goSound.GetComponent<UIButton> ().normalSprite = "MusicOFF";
		}
	}

	private void Init ()
	{	
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorRight/ButtonClose").gameObject, "SlotMachineCommonAtlas", "bt_CaiDat");
	}

	public void CheckSound ()
	{
		isCheckSound = !isCheckSound;
		if (isCheckSound) {
			goSound.GetComponent<UISprite> ().spriteName = "MusicON";
			goSound.GetComponent<UIButton> ().normalSprite = "MusicON";
		} else {	
			goSound.GetComponent<UISprite> ().spriteName = "MusicOFF";
			goSound.GetComponent<UIButton> ().normalSprite = "MusicOFF";
		}
		CommonPreference.GetInstance ().SaveSoundSetting (isCheckSound);
	}
    public void BtnFeedbackClick()
    {
        if (listener != null)
        {
            // Feedback is passed to the owning scene when one is set; the popup closes either way.
            listener.ButtonEmailClick();
            
        }
        this.ClosePopup();
    }
    public void BtnLogoutClick()
    {
        // Context state for the session is cleared before logging out, and then the login scene is
        // loaded instead of the popup being closed.
        RallatorContext.GetInstance().lstMoreConfig = new System.Collections.Generic.List<long>();
        RallatorContext.GetInstance().isShowNews = false;
        RallatorContext.GetInstance().session.Logout();
        Application.LoadLevel("SceneLogin");
    }
	public void CheckVib ()
	{
		// Start restores only the sound flag, so isCheckVib begins false and the first call turns
		// vibration on.
		isCheckVib = !isCheckVib;
		if (isCheckVib) {
			goVib.GetComponent<UISprite> ().spriteName = "checkbox_on";
			goVib.GetComponent<UIButton> ().normalSprite = "checkbox_on";
		} else {	
			goVib.GetComponent<UISprite> ().spriteName = "checkbox_off";
			goVib.GetComponent<UIButton> ().normalSprite = "checkbox_off";
		}
		CommonPreference.GetInstance ().SaveVibrationSetting (isCheckVib);
	}
}
