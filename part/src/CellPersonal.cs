/*
 * Shows one row of the player's personal slot history. SetInfo writes time, blind, money, line
 * counts and a type caption into the labels, and Start only sets the row background.
 */
using UnityEngine;

public class CellPersonal : MonoBehaviour {
		public GameObject goLabelBlind;
		public GameObject goLabelTime;
		public GameObject goLabelLine;
		public GameObject goLabelLineWin;
		public GameObject goLabelType;
		public GameObject goLabelMoney;
    	// Use this for initialization
    	void Start() {
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_DanhSachGiai");
    	}

		public void SetInfo(SlotMachinePersonalInfo info)
		{
				// Time goes through TimestampToTime and both amounts through FormatCurrency, while
				// line and linewin are printed as plain integers.
				goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(info.time);
			goLabelBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.blind);
			goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.money);
			goLabelLine.GetComponent<UILabel>().text = info.line+"";
			goLabelLineWin.GetComponent<UILabel>().text = info.linewin+"";
			// Only type values 0, 1 and 2 have captions. Any other value leaves the type label as
			// an empty string.
			string textType = string.Empty;
			if(info.type == 0)
			{
					textType = "Quay";
			}
			else if(info.type == 1)
			{
					textType = "Mini game";
			}
			else if(info.type == 2)
			{
					textType = "Nổ hũ";
			}
			goLabelType.GetComponent<UILabel>().text = textType;
		}

    	// Update is called once per frame
    	void Update() {
    	}
}
