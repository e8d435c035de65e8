/*
 * Asks for the placed leagues on Start. On the 10026 reply it builds one result cell per league in
 * the scroll view, from top to bottom, and it ignores other events.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// The leagues the player has placed in. The 10026 reply holds 5 ints (id, end time, rank, award,
/// state) and 1 string (league name) per league.
/// </summary>
public class PanelListLeagueResult : PopupBase
{
	private const float CELL_HEIGHT = 100;
	public GameObject goScrollResult;

	void Start ()
	{
		RallatorContext.GetInstance ().session.SlotMachineListAward ();
	}

	public void OnDispatch (KEvent kEvent)
	{
		if (kEvent.eventId != 10026) {
			return;
		}
		List<long> lstInt = ((CommonVectorValue)kEvent.dataObject).lstIntValue;
		List<string> lstStr = ((CommonVectorValue)kEvent.dataObject).lstStringValue;
		// The first cell is centred half a cell below the view's top: a view 400 high puts it at y
		// = 150 and the next at y = 50.
		float y = goScrollResult.GetComponent<UIPanel> ().GetViewSize ().y / 2 - CELL_HEIGHT / 2;
		// Integer division drops a trailing group of fewer than 5 ints, and each league takes the
		// string at its own index.
		for (int i = 0; i < lstInt.Count / 5; i++) {
			SlotMachineAwardInfo info = new SlotMachineAwardInfo ();
			info.id = lstInt [i * 5];
			info.time_end = lstInt [i * 5 + 1];
			info.rank = lstInt [i * 5 + 2];
			info.award = lstInt [i * 5 + 3];
			info.sate = lstInt [i * 5 + 4];
			info.name = lstStr [i];
			Object prefab = Resources.Load ("SlotMachine/CellLeagueResult", typeof(Object));
			GameObject go = NGUITools.AddChild (goScrollResult, (GameObject)prefab);
			go.transform.localPosition = new Vector2 (0, y);
			go.GetComponent<CellLeagueResult> ().SetInfo (info);
			go.GetComponent<CellLeagueResult> ().SetListener (this);
			y -= CELL_HEIGHT;
		}
	}
}
