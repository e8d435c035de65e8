/*
 * Shows one past round as four child sprites named xd_1 to xd_4. It uses the same point-to-piece
 * pattern as ShowChanle in XocdiaVIew, but with its own sprite names and no visibility change.
 */
using UnityEngine;

public class XocxocHisItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// point counts the "ConViTrang" sprites, which fill from xd_4 backwards. For example, 3 gives
	/// xd_1 "ConViDo" and xd_2 to xd_4 "ConViTrang", while 0 gives four "ConViDo". Values outside 0
	/// to 4 leave the sprites unchanged. Each case looks up the children by name, so all four must
	/// exist directly under this object.
	/// </summary>
	public void ShowChanle(long point) {
		switch (point) {
		case 0:
			gameObject.transform.Find("xd_1").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_2").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_3").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_4").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			break;
		
		case 1:
			gameObject.transform.Find("xd_1").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_2").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_3").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_4").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			break;

		case 2:
			gameObject.transform.Find("xd_1").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_2").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_3").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_4").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			break;

		case 3:
			gameObject.transform.Find("xd_1").gameObject.GetComponent<UISprite> ().spriteName = "ConViDo";
			gameObject.transform.Find("xd_2").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_3").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_4").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			break;

		case 4:
			gameObject.transform.Find("xd_1").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_2").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_3").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			gameObject.transform.Find("xd_4").gameObject.GetComponent<UISprite> ().spriteName = "ConViTrang";
			break;

		default:
			break;
		}
	}
}
