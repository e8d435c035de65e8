/*
 * Builds a titled popup list of selectable cells from ActionItem entries and hands the chosen
 * item's tag back through a delegate. The caller fills the list with SetListActionItem or
 * SetListInviteItem, which share one layout, and may assign mSelectionItemClick. Each cell's
 * button routes to ItemClick, which passes the cell's tag to that delegate and then closes the
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSelection : PopupBase
{
	public const float CELL_HEIGHT = 68;

	public  delegate void SelectionItemClickDelegate(System.Object tag);
	/// <summary>
	/// Optional handler; when it is null, a click only closes the popup.
	/// </summary>
	public SelectionItemClickDelegate mSelectionItemClick = null;
	public int mDialogId = -1;

	public PanelSelection ()
	{
	}


	public void ButtonCloseClick ()
	{

		ClosePopup ();
	}

	public void SetListActionItem (string title, List<ActionItem> lstActionItem)
	{
		GameObject lbTitle = transform.Find ("Box/LabelDlgTitle").gameObject;
		lbTitle.GetComponent<UILabel> ().text = title;

		// The first cell's y is cellHeight / 2 - 34 + topGap, here 137 - 34 - 47 = 56; cellHeight
		// only sets this start, while CELL_HEIGHT sets the step.
		float cellHeight = 274;
		float topGap = -47;
		float padingCell = 0f;
		float iy = cellHeight / 2 - 34 + topGap;
		GameObject goListMessage = transform.Find ("Box/Scroll View").gameObject;

		foreach (ActionItem item in lstActionItem) {
			//cell
			Object loadedObject = Resources.Load ("CellSelection", typeof(Object));
			GameObject go = null;
			ButtonBaseScript bbs = null;
			go = NGUITools.AddChild (goListMessage, (GameObject)loadedObject);
			bbs = go.GetComponent<ButtonBaseScript> ();
			bbs.buttonId = item.actionId;
			bbs.callback = new ButtonBaseCallback (ItemClick);
			bbs.SetPostion (new Vector2 (padingCell, iy));
			bbs.mTag = item.mTag;

			GameObject goTitle = go.transform.Find ("LabelTitle").gameObject;
			goTitle.GetComponent<UILabel> ().text = item.actionName;
			// Cells stack downward 68 units apart: 56, -12, -80 and so on.
			iy -= CELL_HEIGHT;
		}

	}

	public void ItemClick (GameObject go)
	{
		ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript> ();
		if (bbs == null) {
			return;
		}

		// The tag goes to the handler before the popup closes.
		if (mSelectionItemClick != null) {
			mSelectionItemClick (bbs.mTag);
		}
		ClosePopup ();

	}

	public void SetListInviteItem (string title, List<ActionItem> lstActionItem)
	{
		GameObject lbTitle = transform.Find ("Box/LabelDlgTitle").gameObject;
		lbTitle.GetComponent<UILabel> ().text = title;
		
		// Same layout as SetListActionItem, so both lists start at y = 56 and step by CELL_HEIGHT.
		float cellHeight = 274;
		float topGap = -47;
		float padingCell = 0f;
		float iy = cellHeight / 2 - 34 + topGap;
		GameObject goListMessage = transform.Find ("Box/Scroll View").gameObject;
		
		foreach (ActionItem item in lstActionItem) {
			//cell
			Object loadedObject = Resources.Load ("CellSelection", typeof(Object));
			GameObject go = null;
			ButtonBaseScript bbs = null;
			go = NGUITools.AddChild (goListMessage, (GameObject)loadedObject);
			bbs = go.GetComponent<ButtonBaseScript> ();
			bbs.buttonId = item.actionId;
			bbs.callback = new ButtonBaseCallback (ItemClick);
			bbs.SetPostion (new Vector2 (padingCell, iy));
			bbs.mTag = item.mTag;
			
			GameObject goTitle = go.transform.Find ("LabelTitle").gameObject;
			goTitle.GetComponent<UILabel> ().text = item.actionName;
			iy -= CELL_HEIGHT;
		}
		
	}
}
