/*
 * Shows a list of server message titles beside a content pane, where clicking a title displays
 * that message's text. SetListServerMessage creates one cell per message, tags it with its
 * ServerMessage, records it in lstGo, then fills the pane from the first message. ItemClick reads
 * the tag back, swaps the pane text, resets its scroll and moves the focus highlight to the
 * clicked cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelServerMessage : PopupBase
{

	public const float CELL_HEIGHT = 100;
	/// <summary>
	/// Cells created by SetListServerMessage, kept so ItemClick can clear focus on every one.
	/// </summary>
	List<GameObject> lstGo = new List<GameObject> ();

	public PanelServerMessage ()
	{
	}

	public void ButtonCloseClick ()
	{
	
		ClosePopup ();
	}

	public void SetListServerMessage (string title, List<ServerMessage> lstServerMessage)
	{
		Debug.Log ("SetListServerMessage = " + title + "-" + lstServerMessage);
		UILabel lbTitle = transform.Find ("Box/LabelDlgTitle").GetComponent<UILabel> ();
		lbTitle.text = title;
		
		float cellHeight = 390; 
		float topGap = -30;
		float rightGap = -260;
		float padingCellX = rightGap;
		// Start y is 390 / 2 - 50 - 30 - 10 = 105; with CELL_HEIGHT 100 the cells sit at 105, 5,
		// -95 and so on, all at x = -260.
		float iy = cellHeight / 2 - 50 + topGap - 10;
		GameObject goListMessage = transform.Find ("Box/Scroll View").gameObject;
		int count = 0;
		foreach (ServerMessage item in lstServerMessage) {
			//cell
			Object loadedObject = Resources.Load ("CellServerMessage", typeof(Object));
			GameObject go = null;
			ButtonBaseScript bbs = null;
			go = NGUITools.AddChild (goListMessage, (GameObject)loadedObject);
			bbs = go.GetComponent<ButtonBaseScript> ();
			bbs.callback = new ButtonBaseCallback (ItemClick);
			bbs.SetPostion (new Vector2 (padingCellX, iy));
			bbs.mTag = item;
			CellServerMessageScript cellScript = go.GetComponent<CellServerMessageScript> ();
			// Only the first cell starts focused, matching the content shown for it below.
			if (count == 0) {
				cellScript.SetFocus (true);
			}else{
				cellScript.SetFocus (false);
			}
			cellScript.id = count;
			GameObject goTitle = go.transform.Find ("LabelTitle").gameObject;
			Debug.Log ("---server messagfe = " + item.title + "|" + goTitle);
			goTitle.GetComponent<UILabel> ().text = item.title;
			iy -= CELL_HEIGHT;
			count++;
			lstGo.Add (go);
		}

		if (lstServerMessage.Count > 0) {
			GameObject goContent = transform.Find ("Box/Scroll View Content/LabelMsgContent").gameObject;
			// Stored text holds a literal backslash followed by n, which is turned into a real
			// line break; an empty list leaves the pane unchanged.
			goContent.GetComponent<UILabel> ().text = lstServerMessage [0].content.Replace ("\\n", "\n");
		}
	}

	public void ItemClick (GameObject go)
	{
		ButtonBaseScript bbs = go.GetComponent<ButtonBaseScript> ();
		if (bbs == null) {
			return;
		}
		
		ServerMessage sm = (ServerMessage)bbs.mTag;
		GameObject goContent = transform.Find ("Box/Scroll View Content/LabelMsgContent").gameObject;
		GameObject goContentTotal = transform.Find ("Box/Scroll View Content").gameObject;

		string cn = sm.content.Replace ("\\n", "\n");
		goContent.GetComponent<UILabel> ().text = cn;
		Debug.Log ("tb= " + sm.content);
		// Resets the content view so a newly chosen message starts from its beginning rather than
		// at the previous scroll offset.
		goContentTotal.GetComponent<UIScrollView> ().ResetPosition ();

		foreach (GameObject o in lstGo) {
			CellServerMessageScript cellScript = o.GetComponent<CellServerMessageScript> ();
			cellScript.SetFocus (false);
			Debug.Log ("---------id cel = " + cellScript.id);
		}

		CellServerMessageScript cellScriptClick = go.GetComponent<CellServerMessageScript> ();
		cellScriptClick.SetFocus (true);
	}
}
