/*
 * Turns flat lists of longs into per-round history records for one of two games and lays them out
 * as prefab rows under goScrollXu. SetBaucuaData and SetMiniPokerData cut the list into
 * fixed-width records of 12 and 9 values. Each passes its records to the matching SetList method,
 * then shows its own column header and hides the other. Each SetList method loads a row prefab per
 * record, places it below the previous row and hands the record to the row's script. Nothing here
 * removes rows, so a second fill puts new rows at the same positions as the old ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniPokerMyHistory
{
	public long session;
	public long count;
	public long blind;
	public long time;
	public long diffmoney;
	public long[] results;

	public MiniPokerMyHistory()
	{
		// Five result slots, filled from offsets 4 to 8 of each record in SetMiniPokerData.
		results = new long[5];
	}
}

public class BaucuasvMyHistory
{
	public long id;
	public long count;
	public long time;
	public long result;
	public long diffmoney;
	public long gatebonus;
	public long rate;
	public long[] bets;

	public BaucuasvMyHistory()
	{
		// Six bet slots, filled from offsets 0 to 5 of each record in SetBaucuaData.
		bets = new long[6];
	}
}

public class BaucuasvMyHistoryScript : PopupBase {
	/// <summary>
	/// Row spacing for the first game's list; SetListMiniPokerHistory declares its own local of the
	/// same name.
	/// </summary>
	public const float CELL_HEIGHT = 110.0f;

	public GameObject	goScrollXu;
	public GameObject	goBoxBaucuaHeader;
	public GameObject	goBoxMiniPokerHeader;
	
	public void ButtonCloseClick()
	{
		this.ClosePopup();
	}

	public void SetBaucuaData(List<long> lstLong) {
		int	numProperty		= 12;
		// Integer division drops trailing values that don't make a full record: 25 values give 2
		// records and the 25th is ignored. An empty list adds no rows, but the headers still
		// switch.
		int	numOfHistory	= lstLong.Count / numProperty;
		List<BaucuasvMyHistory> lstHistory = new List<BaucuasvMyHistory>();
		for (int i = 0; i < numOfHistory; i++) {
			BaucuasvMyHistory baucuasvMyHistory = new BaucuasvMyHistory();
			// Record i starts at index i*12, so record 1 reads its bets from 12 to 17 and its rate
			// from 23.
			baucuasvMyHistory.bets[0]		= lstLong[i*numProperty];
			baucuasvMyHistory.bets[1]		= lstLong[i*numProperty + 1];
			baucuasvMyHistory.bets[2]		= lstLong[i*numProperty + 2];
			baucuasvMyHistory.bets[3]		= lstLong[i*numProperty + 3];
			baucuasvMyHistory.bets[4]		= lstLong[i*numProperty + 4];
			baucuasvMyHistory.bets[5]		= lstLong[i*numProperty + 5];
			baucuasvMyHistory.count			= lstLong[i*numProperty + 6];
			baucuasvMyHistory.time			= lstLong[i*numProperty + 7];
			baucuasvMyHistory.result		= lstLong[i*numProperty + 8];
			baucuasvMyHistory.diffmoney		= lstLong[i*numProperty + 9];
			baucuasvMyHistory.gatebonus		= lstLong[i*numProperty + 10];
			baucuasvMyHistory.rate			= lstLong[i*numProperty + 11];

			lstHistory.Add(baucuasvMyHistory);
		}

		SetListBaucuaHistory(lstHistory);

		goBoxBaucuaHeader.SetActive(true);
		goBoxMiniPokerHeader.SetActive(false);
	}

	public void SetListBaucuaHistory(List<BaucuasvMyHistory> lstHistory) {
		float sizeW = 360;
		// Although named x0, this is the starting Y: 360/2 - 55 = 125. Each row then steps 110
		// lower (125, 15, -95, ...) while X stays 0.
		float x0 = sizeW/2 - 55;
		float curX = 0;
		float curY = x0;

		foreach (BaucuasvMyHistory history in lstHistory)
		{
			Object objResource = Resources.Load("CellBaucuasvMyHistory", typeof(Object));
			GameObject go = null;
			// NGUITools.AddChild parents the clone under goScrollXu, so the position is local to
			// it. A row without the script is still placed but left blank.
			go = NGUITools.AddChild(goScrollXu, (GameObject)objResource);
			go.transform.localPosition = new Vector2(curX, curY);
			CellBaucuaMyHistoryScript cScript = go.GetComponent<CellBaucuaMyHistoryScript>();
			if (cScript != null)
			{
				cScript.SetData(history);
			}
			curY -= CELL_HEIGHT;
		}
	}

	public void SetMiniPokerData(List<long> lstLong) {
		int	numProperty		= 9;
		// Same slicing as SetBaucuaData with 9 values per record: record i reads session at i*9
		// and its five results from i*9+4 to i*9+8.
		int	numOfHistory	= lstLong.Count / numProperty;
		List<MiniPokerMyHistory> lstHistory = new List<MiniPokerMyHistory>();
		for (int i = 0; i < numOfHistory; i++) {
			MiniPokerMyHistory miniPokerMyHistory = new MiniPokerMyHistory();
			miniPokerMyHistory.session		= lstLong[i*numProperty];
			miniPokerMyHistory.time			= lstLong[i*numProperty + 1];
			miniPokerMyHistory.blind		= lstLong[i*numProperty + 2];
			miniPokerMyHistory.diffmoney	= lstLong[i*numProperty + 3];
			miniPokerMyHistory.results[0]	= lstLong[i*numProperty + 4];
			miniPokerMyHistory.results[1]	= lstLong[i*numProperty + 5];
			miniPokerMyHistory.results[2]	= lstLong[i*numProperty + 6];
			miniPokerMyHistory.results[3]	= lstLong[i*numProperty + 7];
			miniPokerMyHistory.results[4]	= lstLong[i*numProperty + 8];

			lstHistory.Add(miniPokerMyHistory);
		}

		SetListMiniPokerHistory(lstHistory);

		goBoxBaucuaHeader.SetActive(false);
		goBoxMiniPokerHeader.SetActive(true);
	}

	public void SetListMiniPokerHistory(List<MiniPokerMyHistory> lstHistory) {
		// Inside this method this local int of 70 hides the class constant of 110.
		int		CELL_HEIGHT 	= 70;
		float sizeW = 360;
		// CELL_HEIGHT/2 is integer division, giving 35, so the first row sits at Y 180 - 35 = 145
		// and later rows at 75, 5, -65, ...
		float x0 = sizeW/2 - CELL_HEIGHT/2;
		float curX = 0;
		float curY = x0;

		foreach (MiniPokerMyHistory history in lstHistory)
		{
			Object objResource = Resources.Load("MiniPoker/CellMiniPokerHistory", typeof(Object));
			GameObject go = null;
			go = NGUITools.AddChild(goScrollXu, (GameObject)objResource);
			go.transform.localPosition = new Vector2(curX, curY);
			CellMiniPokerHistory cScript = go.GetComponent<CellMiniPokerHistory>();
			if (cScript != null)
			{
				cScript.SetData(history);
			}
			curY -= CELL_HEIGHT;
		}
	}
}
