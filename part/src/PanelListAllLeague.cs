/*
 * Lists the slot leagues open in the current room. Start sends a request when the game code
 * contains "slotmachine", and the answer comes back as event 10019 through OnDispatch or as a
 * CommonVectorValue passed to SetAllEvent. ListEvent reads a notify count, unpacks fixed-size
 * league records, and stacks a CellLeague row for each, with this panel as the row's listener.
 * gameslot is only stored and returned here, for other code to read.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelListAllLeague : PopupBase
{
		public GameObject goSrollLeague;
		public GameObject goNotify;
		public GameSlotMachine gameslot;

		// Use this for initialization
		void Start ()
		{
		 // The match is a substring match, so every game code containing "slotmachine", including
		 // "slotmachinepuzzle", sends the request.
		 if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("slotmachine")){
			RallatorContext.GetInstance().session.SlotMachineGetEventOnRoom();
		
			}
		
		}

		// Update is called once per frame
		void Update ()
		{
		}
		

		public void SetGameSlot(GameSlotMachine game)
		{
				gameslot = game;	
		}
		
		public GameSlotMachine GetGameSlot()
		{
				return gameslot;	
		} 



		public void OnDispatch (KEvent kEvent)
		{
				int eventId = kEvent.eventId;
				switch (eventId) {
				case 10019:
						this.ListEvent ((CommonVectorValue)kEvent.dataObject);
						break;

				}
		}

		/// <summary>
		/// A null payload is ignored and builds no rows.
		/// </summary>
		public void SetAllEvent (rallator.proto.CommonVectorValue proto)
		{
				if (proto == null)
						return;
				ListEvent (proto);
		}

		private void ListEvent (CommonVectorValue proto)
		{
				List<long> lstInt = proto.lstIntValue;
				List<string> lstStr = proto.lstStringValue;
				
				List<SlotMachineEventInfo> lstInfo = new List<SlotMachineEventInfo> ();
				// The first int is the count for the notify badge. The badge is only switched on
				// when the count is positive, never off.
				long totalNotify = lstInt [0];
				if( totalNotify > 0)
				{	
					goNotify.SetActive(true);
					goNotify.transform.Find("Label").GetComponent<UILabel>().text = totalNotify + ""; 
				}
				
				
				// Each league takes 9 ints after the count, plus 3 strings (title, image, game code).
				int lSize = 9;
				int sSize = 3;
				// The count is Count / 9, truncated, which for a payload of 1 + 9n ints gives n
				// leagues. The leading notify int adds less than one record.
				int length = lstInt.Count / lSize;
				for (int i=0; i<length; i++) {

						SlotMachineEventInfo info = new SlotMachineEventInfo ();
						// League i reads the nine ints from offset 1 + 9i. For example, league 1
						// uses ints 10 to 18.
						info.id = lstInt [1 + i * lSize];
						info.feeticket = lstInt [1 + i * lSize + 1];
						info.vip = lstInt [1 + i * lSize + 2];
						info.maxp = lstInt [1 + i * lSize + 3];
						info.nump = lstInt [1 + i * lSize + 4];
						info.timeend = lstInt [1 + i * lSize + 5];
						info.percent = lstInt [1 + i * lSize + 6];
						info.joined = lstInt [1 + i * lSize + 7];
						info.rank = lstInt [1 + i * lSize + 8];
						// The strings have no leading entry, so league i uses strings 3i to 3i +
						// 2. For example, league 1 uses strings 3 to 5.
						info.title = lstStr [i * sSize];
						info.image = lstStr [i * sSize + 1];
						info.gamecode = lstStr [i * sSize + 2];
						lstInfo.Add (info);
				}


				float height = 100;
				UIPanel panel = goSrollLeague.GetComponent<UIPanel> ();
				float value = panel.GetViewSize ().y;
				float x = 0;
				// The rows are 100 units tall, and the first is centered half a row below the top
				// of the scroll view.
				float y = value / 2 - height / 2;
				for (int i=0; i<lstInfo.Count; i++) {
						Object o = Resources.Load ("SlotMachine/CellLeague", typeof(Object));
						GameObject go = null;
						go = NGUITools.AddChild (goSrollLeague, (GameObject)o);

						go.transform.localPosition = new Vector2 (x, y);
						go.GetComponent<CellLeague> ().SetInfo (lstInfo [i]);
						// Passes this panel as the row's listener, so the row can reach the panel
						// and its stored gameslot.
						go.GetComponent<CellLeague> ().SetListener (this);
						y -= height;
				}
		}
}
