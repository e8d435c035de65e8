/*
 * Same selection list as PanelSelection, but as a plain MonoBehaviour: the title and scroll view
 * are looked up directly under this object instead of under Box. Closing destroys the whole
 * GameObject rather than calling ClosePopup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelServerSelection : MonoBehaviour
{
	public const float CELL_HEIGHT = 68;
	
	public  delegate void SelectionItemClickDelegate(System.Object tag);
	public SelectionItemClickDelegate mSelectionItemClick = null;
	public int mDialogId = -1;
	
	public PanelServerSelection ()
	{
	}

	public void ButtonCloseClick ()
	{
		Destroy (gameObject);
	}
	
	public void SetListActionItem (string title, List<ActionItem> lstActionItem)
	{
		GameObject lbTitle = transform.Find ("LabelDlgTitle").gameObject;
		lbTitle.GetComponent<UILabel> ().text = title;
		
		float cellHeight = 274;
		float topGap = -27;
		float padingCell = 0f;
		// A topGap of -27 puts the first cell at 137 - 34 - 27 = 76, and each next one 68 lower.
		float iy = cellHeight / 2 - 34 + topGap;
		GameObject goListMessage = transform.Find ("Scroll View").gameObject;
		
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
	
	public void ItemClick (GameObject go)
	{
		ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript> ();
		if (bbs == null) {
			return;
		}

		// The handler receives the cell's tag before the panel is destroyed.
		if (mSelectionItemClick != null) {
			mSelectionItemClick (bbs.mTag);
		}
        Destroy(gameObject);
	}
}
