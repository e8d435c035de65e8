/*
 * Shows the details of one league award and lets the player claim it. The popup fills itself when
 * Dispatch receives event 10027 with a CommonVectorValue, and SlotMachineAwardDetail unpacks that
 * into the league name, the won amount, the claim state and a list of prize rows built from
 * CellRank prefabs. BtnAwardClick sends the claim for the league id stored by the last detail
 * event, then closes.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelGetAward : PopupBase
{
		public GameObject goBtnAward;
		public GameObject goBoxWin;
		public GameObject goLabelLeagueName;
		public GameObject goLabelScreenname;
		public GameObject goLabelMoney;
		public GameObject goScrollAward;
		/// <summary>
		/// Stays -1 until a detail event arrives, and BtnAwardClick does nothing while it is -1.
		/// </summary>
		private long id = -1;

		// Use this for initialization
		void Start ()
		{
				Init();
		}

		private void Init() {
				if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
				{
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box").gameObject, "CandyCommonAtlas", "popup_bgr");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/BoxInfo/Avatar/SpriteAvatarBorder").gameObject, "SlotMachineCommonAtlas", "AvatarKhung");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/ButtonAward").gameObject, "CandyCommonAtlas", "btn_yeallow");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/ButtonClose").gameObject, "CandyCommonAtlas", "btn_close");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
				}
				else
				{
					
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/BoxInfo/Avatar/SpriteAvatarBorder").gameObject, "SlotMachineCommonAtlas", "AvatarKhung");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/ButtonAward").gameObject, "SlotMachineGambAtlas", "bt_slot_2_2");
					AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/ButtonClose").gameObject, "SlotMachineGambAtlas", "bt_Close");
				}
		}

		public void Dispatch (KEvent kEvent)
		{
				int eventId = kEvent.eventId;
				// Only event 10027 is handled. Any other event id is ignored.
				switch (eventId) {
				case 10027:
						this.SlotMachineAwardDetail ((CommonVectorValue)kEvent.dataObject);
						break;
				}
		}

		private void SlotMachineAwardDetail (CommonVectorValue proto)
		{
			
				// The int list holds id, rank, award, received and status, then (rank, award)
				// pairs. The string list holds the league name first, then one caption per pair.
				List<long> lstInt = proto.lstIntValue;
				List<string> lstStr = proto.lstStringValue;
				id = lstInt [0];
				long rank = lstInt [1];
				long award = lstInt [2];
				long received = lstInt [3];
				long status = lstInt [4];
				string leagueName = lstStr [0];
				List<long> lstRank = new List<long>();
				List<long> lstAward = new List<long>();
				List<string> lstCaption = new List<string>();
				
				// The pair count is (Count - 5) / 2, truncated, so an 11-int payload gives 3 prize
				// rows reading ints 5 to 10 and strings 1 to 3, and a stray odd int is ignored.
				for(int i=0; i< (lstInt.Count - 5)/2; i++)
				{
					lstRank.Add(lstInt[5+ (i*2)]);
					lstAward.Add(lstInt[5+ (i*2) + 1]);
					lstCaption.Add(lstStr[1+i]);
				}
				goLabelLeagueName.GetComponent<UILabel> ().text = leagueName;
				// The win box and the award button are only switched on here, never off, so their
				// starting state comes from the prefab.
				if (received > 0) {
						goBoxWin.SetActive (true);
						goLabelMoney.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (received);
				}
				// Status 0 is the only value that shows the claim button.
				if (status == 0) {
						goBtnAward.SetActive (true);
				}
				float height = 50;
				UIPanel panel = goScrollAward.GetComponent<UIPanel> ();
				float value = panel.GetViewSize ().y;
				float x = 0;
				// The first row is centered half a row below the top of the scroll view. With a
				// 300-unit view the rows go at 125, 75, 25, and so on, each 50 units lower.
				float y = value / 2 - height / 2;
				for (int i=0; i<lstAward.Count; i++) {
						Object o = Resources.Load ("SlotMachine/CellRank", typeof(Object));
						GameObject go = null;
						go = NGUITools.AddChild (goScrollAward, (GameObject)o);
						
						go.transform.localPosition = new Vector2 (x, y);
						go.GetComponent<CellRank> ().SetAward (lstCaption[i], lstAward [i]);
						y -= height;
				}
				

		}

		public void BtnAwardClick ()
		{
				// The popup closes only when a claim is actually sent.
				if (id != -1) {
						RallatorContext.GetInstance ().session.SlotMachineGetAwardOfLeague (id);
						Debug.Log ("BtnAwardClick ==" + id);
						ClosePopup ();
				}
		}
}
