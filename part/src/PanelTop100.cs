/*
 * Asks for the list on Start. On the 3601 reply it adds one numbered row per name, going down from
 * the view's top, and it ignores other events.
 */
using UnityEngine;
using rallator.proto;

/// <summary>
/// Top 100 players of the current game; the 3601 reply pairs each screen name with its winnings.
/// </summary>
public class PanelTop100 : PopupBase
{
	private const float CELL_HEIGHT = 50;
	public GameObject goScrollTop;

	void Start ()
	{
		RallatorContext.GetInstance ().session.GetTop100 (0);
	}

	public void OnDispatch (KEvent kEvent)
	{
		if (kEvent.eventId != 3601) {
			return;
		}
		CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
		float y = goScrollTop.GetComponent<UIPanel> ().GetViewSize ().y / 2 - CELL_HEIGHT / 2;
		// Rows stop at the shorter of the two lists, and a view 300 high starts the first row at y
		// = 125.
		for (int i = 0; i < proto.lstStringValue.Count && i < proto.lstIntValue.Count; i++) {
			Object prefab = Resources.Load ("SlotMachine/CellRank", typeof(Object));
			GameObject go = NGUITools.AddChild (goScrollTop, (GameObject)prefab);
			go.transform.localPosition = new Vector2 (0, y);
			go.GetComponent<CellRank> ().SetAward ((i + 1) + ". " + proto.lstStringValue [i], proto.lstIntValue [i]);
			y -= CELL_HEIGHT;
		}
	}
}
