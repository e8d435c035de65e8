/*
 * Shows one row of a league result list and asks the server for that league's award details when
 * its button is clicked. SetInfo fills the four labels from a SlotMachineAwardInfo and keeps that
 * record, and BtnActionClick later reads the record's id. Start only swaps the background and
 * button sprites, so rows look the same whatever data they hold.
 */
using UnityEngine;

public class CellLeagueResult : MonoBehaviour {
		public GameObject goLabelTime;
		public GameObject goLabelName;
		public GameObject goLabelMoney;
		public GameObject goLabelRank;
		private float second = 0;
		private bool isJoined = false;
		private long timeremaining = -1;
		private SlotMachineAwardInfo info;
		private PanelListLeagueResult listener;
    	// Use this for initialization
    	void Start() {
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_DanhSachGiai");
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Button").gameObject, "SlotMachineGambAtlas", "bt_slot_2");
    	}

		/// <summary>
		/// Keeps the record so that BtnActionClick can send its id. The rank is printed as a plain
		/// number, the award through FormatCurrency, and the end time through TimestampToTime.
		/// </summary>
		public void SetInfo(SlotMachineAwardInfo info)
		{
				this.info = info;
				goLabelRank.GetComponent<UILabel>().text = info.rank + "";
				goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.award);
				goLabelName.GetComponent<UILabel>().text = info.name;
				goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(info.time_end);

		}

		public void SetListener(PanelListLeagueResult listener)
		{
			this.listener = listener;
		}

		/// <summary>
		/// Reads info, so SetInfo must have run before the button can be clicked. Otherwise info is
		/// null and this throws.
		/// </summary>
		public void BtnActionClick()
		{
				RallatorContext.GetInstance().session.SlotMachineAwardDetail(this.info.id);
				Debug.Log("BtnActionClick =" + this.info.id);
		}
	
}
