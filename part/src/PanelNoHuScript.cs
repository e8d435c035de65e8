/*
 * A short-lived popup shows an amount and a message set through SetGift, and Update closes it by
 * itself after 2.5 seconds. Start swaps the money icon to the coin sprite when the current game
 * code does not contain "vip".
 */
using UnityEngine;

public class PanelNoHuScript : PopupBase {
	const float LIVE = 2.5f;
	public GameObject goLabelContent;
	public GameObject goLabelMsg;
	public GameObject goMoney;
	// Use this for initialization
	private float liveTime = 0;
	private bool close = false;
	void Start () {
		if(!RallatorContext.GetInstance().mInfo.currentGameCode.Contains("vip"))	{
			goMoney.GetComponent<UISprite>().spriteName="home_icon_coin";
		}
	}
	// Update is called once per frame
	void Update () {
		// The close flag makes sure ClosePopup runs once, even though Update keeps accumulating
		// time afterwards.
		liveTime += Time.deltaTime;
		if(liveTime >= LIVE && !close){
			close = true;
			ClosePopup();
		} 
	}

	public void SetGift(string money,string msg) {
		goLabelContent.GetComponent<UILabel>().text = money;
		goLabelMsg.GetComponent<UILabel>().text = msg;
	}
}
