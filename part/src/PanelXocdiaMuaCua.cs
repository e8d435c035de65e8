/*
 * Popup that lets the player buy part of a given amount. SetValue stores the amount and resets the
 * slider to full, the slider scales the shown amount, and the buy button sends the scaled amount
 * to the session.
 */
using UnityEngine;

public class PanelXocdiaMuaCua : PopupBase {
	public GameObject	goSlider;
	public GameObject	goBtnBuy;
	public GameObject	goLabelMoney;
	public GameObject	goLabelTitle;
	long money = 0;
	long rate = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnValueChanged()
	{
		float value = goSlider.GetComponent<UISlider>().value;
		// The amount is money times the slider fraction, truncated by the cast: 1000 at 0.333
		// shows 333.
		goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency((long)(money*value));
	}

	public void BtnBuyClick()
	{
		float value = goSlider.GetComponent<UISlider>().value;
		// Sends the same truncated product the label shows, recomputed from the slider's current
		// value.
		RallatorContext.GetInstance().session.XocdiaMuaCua((long)(money*value));
		Debug.Log("-------BtnBuyClick =" + (long)(money*value));
	}
	public void SetGate(long gate) {
		// Only gate 1 and gate 0 change the texts; any other value leaves the previous title and
		// button label.
		if (gate == 1) {
			goLabelTitle.GetComponent<UILabel>().text = "Nhà cái cần làng mua cửa Chẵn để cân Cửa";
			goBtnBuy.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "Mua Chẵn";
		} else if (gate == 0) {
			goLabelTitle.GetComponent<UILabel>().text = "Nhà cái cần làng mua cửa Lẻ để cân Cửa";
			goBtnBuy.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "Mua Lẻ";
		}
	}

	public void SetValue(long m)
	{
		money = m;
        if (money <= 0)
        {
			this.ClosePopup();
        }
		// With the slider at 1, the label and a later buy both use the whole amount.
		goSlider.GetComponent<UISlider> ().value = 1;
		goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(money);
	}
}
