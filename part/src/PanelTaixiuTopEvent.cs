using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// Top players of the big/small event: its period, its rules and the list the server sends.
/// </summary>
public class PanelTaixiuTopEvent : PopupBase {
	public const float CELL_HEIGHT = 50f;
	// Number of rows asked of the server.
	private const long TOP = 10;

	public GameObject goLabelTime;
	public GameObject goLabelRuler;
	public GameObject goScrollTop;

	private List<GameObject> mLstCell = new List<GameObject>();

	/// <summary>
	/// Shows the event period and asks for its top list (326) and rules (334).
	/// </summary>
	public void SetTime(long datestart, long dateend) {
		goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(datestart) + " - " + RallatorUtil.TimestampToTime(dateend);
		RallatorContext.GetInstance().session.TaixiuTopEvent(TOP);
		RallatorContext.GetInstance().session.TaixiuTopEventRuler();
	}

	public void Dispatch(KEvent kEvent) {
		switch (kEvent.eventId) {
		case 326:
			SetTop((CommonVectorValue)kEvent.dataObject);
			break;
		case 334:
			goLabelRuler.GetComponent<UILabel>().text = ((CommonString)kEvent.dataObject).value;
			break;
		}
	}

	/// <summary>
	/// One name in lstStringValue and one amount in lstIntValue per player, best first; rows stack
	/// down from y = 125 as in the other top lists.
	/// </summary>
	private void SetTop(CommonVectorValue proto) {
		foreach (GameObject go in mLstCell) {
			Destroy(go);
		}
		mLstCell.Clear();
		float y = 125f;
		for (int i = 0; i < proto.lstStringValue.Count && i < proto.lstIntValue.Count; i++) {
			GameObject goCell = NGUITools.AddChild(goScrollTop, (GameObject)Resources.Load("CellTaixiuTop", typeof(Object)));
			goCell.transform.localPosition = new Vector2(0, y);
			goCell.GetComponent<CellTxTopScript>().SetData(i + 1, proto.lstStringValue[i], proto.lstIntValue[i]);
			mLstCell.Add(goCell);
			y -= CELL_HEIGHT;
		}
	}
}
