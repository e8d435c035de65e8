using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// The player's tickets. The 3610 reply holds 4 ints (id, blind, number, type) and 3 strings
/// (gamecode, title, content) per ticket; a cell's join button uses the ticket and closes this popup.
/// </summary>
public class PanelListTicket : PopupBase
{
	private const float CELL_HEIGHT = 100;
	public GameObject goScrollTicket;

	void Start ()
	{
		RallatorContext.GetInstance ().session.GameGetTicket ();
	}

	public void OnDispatch (KEvent kEvent)
	{
		if (kEvent.eventId != 3610) {
			return;
		}
		List<long> lstInt = ((CommonVectorValue)kEvent.dataObject).lstIntValue;
		List<string> lstStr = ((CommonVectorValue)kEvent.dataObject).lstStringValue;
		float y = goScrollTicket.GetComponent<UIPanel> ().GetViewSize ().y / 2 - CELL_HEIGHT / 2;
		for (int i = 0; i < lstInt.Count / 4; i++) {
			TicketInfo info = new TicketInfo ();
			info.id = lstInt [i * 4];
			info.blind = lstInt [i * 4 + 1];
			info.total = 1;
			info.number = lstInt [i * 4 + 2];
			info.type = lstInt [i * 4 + 3];
			info.gamecode = lstStr [i * 3];
			info.title = lstStr [i * 3 + 1];
			info.content = lstStr [i * 3 + 2];
			Object prefab = Resources.Load ("SlotMachine/CellTicket", typeof(Object));
			GameObject go = NGUITools.AddChild (goScrollTicket, (GameObject)prefab);
			go.transform.localPosition = new Vector2 (0, y);
			go.GetComponent<CellTicket> ().SetInfo (info);
			go.GetComponent<CellTicket> ().SetListener (this);
			y -= CELL_HEIGHT;
		}
	}
}
