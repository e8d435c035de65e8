/*
 * Builds a scrollable personal history list. SetData unpacks flat lists of numbers and strings
 * into TaixiuMyHistory records, and SetListHistoryXu creates one row prefab per record, stacked
 * downward, each filled by its CellTxMyHistoryScript.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelTaixiuMyHistoryScript : PopupBase {

	public const float CELL_HEIGHT = 50;
	public GameObject goScrollXu;

	public void ButtonCloseClick() {
		ClosePopup();
	}

	/// <summary>
	/// The record count comes from the string list, three strings per record, and each record reads
	/// the first seven longs of its group of eight. For example, 6 strings give 2 records that read
	/// longs 0 to 6 and 8 to 14.
	/// </summary>
	public void SetData(List<long> lstLong, List<string> lstString) {
		int length = lstString.Count / 3;
		int size = 8;
		List<TaixiuMyHistory> lstHistory = new List<TaixiuMyHistory>();
		for (int i = 0; i < length; i++) {
			TaixiuMyHistory h = new TaixiuMyHistory();
			h.id = lstLong[i*size+0];
			h.count = lstLong[i*size+1];
			h.time = lstLong[i*size+2];
			h.minblind = lstLong[i*size+3];
			h.diffmoney = lstLong[i*size+4];
			h.refund = lstLong[i*size+5];
			h.betmoney = lstLong[i*size+6];
			h.bet = lstString[i*3+0];
			h.result = lstString[i*3+1];
			lstHistory.Add(h);
		}
		SetListHistoryXu(lstHistory);
	}

	/// <summary>
	/// Rows start at y 145, which is half of 340 minus 25, and step down by CELL_HEIGHT: 145, 95,
	/// 45, and so on.
	/// </summary>
	public void SetListHistoryXu(List<TaixiuMyHistory> lstHistory) {
		float panel = 340;
		
		float posx = 0;
		
		float y = panel/2-25;
		float posy = y;
		
		foreach (TaixiuMyHistory h in lstHistory) {
			// The prefab is loaded from Resources for each row and added under the scroll
			// container.
			Object goCell = Resources.Load("CellTxMyHistory", typeof(Object));
			GameObject goNewCell = null;
			goNewCell = NGUITools.AddChild(goScrollXu, goCell as GameObject);
			goNewCell.transform.localPosition = new Vector2(posx, posy);
			posy-=CELL_HEIGHT;
			
			CellTxMyHistoryScript script = goNewCell.GetComponent<CellTxMyHistoryScript>();
			script.SetData(h);
		}
	}
}

/// <summary>
/// A plain record for one history row, filled by SetData and displayed by CellTxMyHistoryScript.
/// </summary>
public class TaixiuMyHistory {
	public long id;
	public long count;
	public long time;
	public long minblind;
	public long diffmoney;
	public long refund;
	public long betmoney;
	public string bet;
	public string result;
}
