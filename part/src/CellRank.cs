/*
 * Shows a single label and amount pair in a ranking or prize table, filled either by rank number
 * or by a free caption.
 */
using UnityEngine;

public class CellRank : MonoBehaviour {
		public GameObject goLabelRank;
		public GameObject goLabelMoney;
    	// Use this for initialization
    	void Start() {
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_Rank");
    	}
		 
		public void SetInfo(int index, long money)
		{
			// The index is printed as given, so passing 3 shows "Rank 3". Callers choose whether
			// the count starts at 0 or 1.
			goLabelRank.GetComponent<UILabel>().text = "Rank " + index;
			goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(money);
		}
		
		public void SetAward(string name, long money)
		{
			goLabelRank.GetComponent<UILabel>().text = name;
			goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(money);
		}
    }
