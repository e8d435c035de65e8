/*
 * Confirms use of a slot ticket. When the player presses OK, it either spends the ticket on a spin
 * or uses it to join a league event, depending on the type set through SetType. The ticket id
 * comes from StaticData.slotTicketId, which CellTicket sets before joining a slot table. Both OK
 * and close reset that id to -1, so a ticket is offered only once per join. Init chooses the candy
 * or the standard slot sprites by the current game code.
 */
using UnityEngine;
using rallator.proto;

public class PanelAskTicket : PopupBase
{
		/// <summary>
		/// Set by SetType. Type 0 means use the ticket directly and type 1 means join the event
		/// given by id. Any other value makes OK only close the popup.
		/// </summary>
		private long type;
		private long id;
		public GameObject goLabel;

		// Use this for initialization
		void Start ()
		{
			Init();
		}

		private void Init() {
				// Only the candy branch has a title sprite under Box/Sprite. The standard branch
				// sets only the body and the two buttons.
				if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
				{
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "CandyCommonAtlas", "popup_bgr");
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonOk").gameObject, "CandyCommonAtlas", "btn_yeallow");
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonCancel").gameObject, "CandyCommonAtlas", "btn_red");
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
				}
				else
				{
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonOk").gameObject, "SlotMachineGambAtlas", "bt_slot_2_2");
						AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonCancel").gameObject, "SlotMachineGambAtlas", "bt_slot_3_2");
				}
		}

		// Update is called once per frame
		void Update ()
		{
		}

		public void SetMessage (string message)
		{
				goLabel.GetComponent<UILabel> ().text = message;
		}

		public void SetType (long type, long id)
		{
				this.type = type;
				this.id = id;
		}
	

	
	public void BtnOkClick ()
		{
				// The ticket id is read from StaticData, not from this panel, so it must still be
				// set when OK is pressed.
				if (type == 0) {
						RallatorContext.GetInstance ().session.SlotMachineUseTicket (StaticData.slotTicketId);
				} else if(type == 1){
						RallatorContext.GetInstance ().session.SlotMachineJoinEvent (id, StaticData.slotTicketId);
				}
				// Cleared here and again in ClosePopup. Either way the same ticket cannot be
				// submitted a second time.
				StaticData.slotTicketId = -1;
				ClosePopup ();
		}

		/// <summary>
		/// The override makes a cancel or close also drop the pending ticket id, not just OK.
		/// </summary>
		public override void ClosePopup() {
				base.ClosePopup();
				StaticData.slotTicketId = -1;
		}
}
