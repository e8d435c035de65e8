/*
 * Builds a two-tab leaderboard from two parallel server lists. SetData splits the names and
 * numbers into a Xu list and a Chip list, and each list is laid out as stacked cell prefabs under
 * its own scroll object. The two button handlers switch which scroll object and focus marker are
 * visible. Each entry is a TaixiuTop holding an id, an amount and a screen name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using rallator.proto;

public class PanelTaixiuTopScript : PopupBase {
    public GameObject goScrollXu;
    public GameObject goScrollChip;
    public GameObject goFocusXu;
    public GameObject goFocusChip;
    /// <summary>
    /// Vertical step between cells: the first cell sits at y = 125 and each next one 50 lower, so
    /// the third lands at 25.
    /// </summary>
    public const float CELL_HEIGHT = 50f;	
	
    public void ButtonCloseClick() {
		ClosePopup();
	}

    /// <summary>
    /// lstString holds the names with a "-1" marker between the two groups. lstLong holds an id and
    /// an amount for each name, plus one extra slot for the marker. For names [a, -1, b] and longs
    /// [idA, mA, x, idB, mB], a takes 0 and 1, x is skipped, and b takes 3 and 4.
    /// </summary>
    public void SetData(List<long> lstLong, List<string> lstString) {
        // Defaults to the full count, so with no marker every name goes to the Xu list and the
        // Chip list stays empty. The loop never breaks, so the last marker found wins.
        int index = lstString.Count;
        
        for (int i = 0; i < lstString.Count; ++i) {
            if (lstString[i].Equals("-1")) {
                index = i;
            }
        }

        List<TaixiuTop> lstA = new List<TaixiuTop>();
        for (int ii = 0; ii < index; ++ii) {
            TaixiuTop top = new TaixiuTop();
            top.id = lstLong[ii * 2];
            top.money = lstLong[ii * 2 + 1];
            top.screenname = lstString[ii];
            lstA.Add(top);
        }
        SetListTopXu(lstA);

        List<TaixiuTop> lstB = new List<TaixiuTop>();
        // Starts just after the marker. The long index is shifted back by one because the marker
        // takes one long, not two.
        for (int jj = index+1; jj < lstString.Count; ++jj) {
            TaixiuTop top2 = new TaixiuTop();
            top2.id = lstLong[jj * 2 - 1];
            top2.money = lstLong[jj * 2];
            top2.screenname = lstString[jj];
            lstB.Add(top2);
        }
        SetListTopChip(lstB);

    }

    /// <summary>
    /// Adds one cell per entry under goScrollChip without removing children already there, so
    /// repeated calls append.
    /// </summary>
    public void SetListTopChip(List<TaixiuTop> lstTop) {

		float cellWidth = 300f;
		float cellHeight = 125f;
		float childLocationX = 0f;
		float childLocationY = cellHeight;
		foreach(TaixiuTop top in lstTop) {
			UnityEngine.Object cell = (UnityEngine.Object)Resources.Load("CellTaixiuTop", typeof(UnityEngine.Object));
			GameObject goCell = null;
			goCell = (GameObject)NGUITools.AddChild(goScrollChip, (GameObject)cell);
			goCell.transform.localPosition = new Vector2(childLocationX, childLocationY);
			CellTxTopScript script = goCell.GetComponent<CellTxTopScript>();
            script.SetData(top.id, top.screenname, top.money);
			childLocationY -=CELL_HEIGHT;
		} 
    }

    public void SetListTopXu(List<TaixiuTop> lstTop) {

		float cellWidth = 300f;
		float cellHeight = 125f;
		float childLocationX = 0f;
		float childLocationY = cellHeight;
		foreach(TaixiuTop top in lstTop) {
			UnityEngine.Object cell = (UnityEngine.Object)Resources.Load("CellTaixiuTop", typeof(UnityEngine.Object));
			GameObject goCell = null;
			goCell = (GameObject)NGUITools.AddChild(goScrollXu, (GameObject)cell);
			goCell.transform.localPosition = new Vector2(childLocationX, childLocationY);
			CellTxTopScript script = goCell.GetComponent<CellTxTopScript>();
            script.SetData(top.id, top.screenname, top.money);
			childLocationY -=CELL_HEIGHT;
		} 
    }

	
    public void ButtonChipClick() {
        goFocusXu.SetActive(false);
        goFocusChip.SetActive(true);
        goScrollXu.SetActive(false);
        goScrollChip.SetActive(true);
    }

    public void ButtonXuClick() {
        goFocusXu.SetActive(true);
        goFocusChip.SetActive(false);

        goScrollXu.SetActive(true);
        goScrollChip.SetActive(false);
    }
}

public class TaixiuTop {
	public long id;
	public long money;
	public String screenname;

}
