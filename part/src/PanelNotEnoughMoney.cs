/*
 * Shows a message and activates the image matching the given type, one image for each of three
 * types. SetMessage only activates images and never hides them, and an unknown type changes only
 * the text.
 */
using UnityEngine;

public class PanelNotEnoughMoney : PopupBase {

	// Use this for initialization
	public GameObject goGirl1;
	public GameObject goGirl2;
	public GameObject goGirl3;
	public GameObject goContent;

	void Start () {
	
	}
	

	public void SetMessage(string mess,int type) {
		goContent.GetComponent<UILabel>().text=mess;
		if(type==(int)RallatorDefine.NotEnoughMoneyType.Cuoc)
		{
			goGirl1.SetActive(true);
		}

		if(type==(int)RallatorDefine.NotEnoughMoneyType.NapXu)
		{
			goGirl2.SetActive(true);
		}


		if(type==(int)RallatorDefine.NotEnoughMoneyType.Ket)
		{
			goGirl3.SetActive(true);
		}


	}
    
	// Update is called once per frame
	void Update () {
	
	}
}
