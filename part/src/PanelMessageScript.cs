/*
 * Runs a message popup that lists system messages as stacked cells and shows the player's balance.
 * Start asks the session for the message list and transfers. Dispatch later turns the list
 * response into Msg objects and appends the non-zero types as cells. Clicking a cashout cell opens
 * a reading panel, marks the message read and remembers it in mCurrentSystemMsg, which
 * DeleteCurrentSystemMessage then removes. ClosePopup hands the remaining unread count back to the
 * listener.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelMessageScript : PopupBase
{
	/// <summary>
	/// This is the vertical spacing between message cells. It is used both for placing cells and
	/// for shifting them up after a delete.
	/// </summary>
	private const float H_CELL_MESSAGE = 70.0f;

	public GameObject goLabelBalance;
	public GameObject goBtnPersonal;
	public GameObject goBtnSystem;
	public GameObject goGroupSystem;
	public GameObject goGroupPersonal;
	public GameObject goScrollSystem;
	public GameObject goScrollPersonal;
	public GameObject goNoSystemMess;
	public GameObject goNoPersonalMess;

	/// <summary>
	/// This is the last clicked message, and DeleteCurrentSystemMessage acts only on it.
	/// </summary>
	private Msg mCurrentSystemMsg;

	private List<Msg> lstPersonalMsg = new List<Msg> ();

	private List<GameObject> lstCellSystmMsg = new List<GameObject> ();
	/// <summary>
	/// Its count sets where the next batch of cells starts, so each response appends below the
	/// cells already shown.
	/// </summary>
	private List<Msg> lstSystmMsg = new List<Msg> ();
	public static  int TYPE_CANCEL_CASHOUT = 1;
	public static  int TYPE_OK_CASHOUT = 2;
	public static  int TYPE_RECEIVE_GIFT = 3;

	void Start ()
	{

		RallatorContext.GetInstance ().session.RequestListMessage ();
		RallatorContext.GetInstance ().session.ListTransferXu (1);
		SetBalance ();
	}

	private void OnEnable ()
	{
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/Bgr").gameObject, "BgrHomeAtlas", "BgHome1500x1000");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopRight/ButtonInbox").gameObject, "SlotMachineCommonAtlas", "bt_HopThu");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopRight/ButtonRuler").gameObject, "SlotMachineCommonAtlas", "bt_LuatChoi");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopRight/ButtonSetting").gameObject, "SlotMachineCommonAtlas", "bt_CaiDat");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopLeft/ButtonBack").gameObject, "SlotMachineCommonAtlas", "bt_BackSetting");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopRight/ButtonRuler/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/AnchorTopRight/ButtonSetting/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/Header/ButtonBalance").gameObject, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("Box/AnchorTop/Header").gameObject, "SlotMachineCommonAtlas", "img_TopMenuBG");
	}

	private void Update ()
	{

	}

	public void Dispatch (KEvent kEvent)
	{
		switch (kEvent.eventId) {
		case 1322:
			ListMessageResponse response = (ListMessageResponse)kEvent.dataObject;
			List<Msg> tmpListA = new List<Msg> ();

			List<Msg> moneyTransfer = new List<Msg> ();
			foreach (global::rallator.proto.Message message in response.lstMessage) {
				Msg itemMsg = new Msg ();
				itemMsg.date = message.date;
				itemMsg.message = message.message;
				itemMsg.title = message.title;
				itemMsg.id = message.id;
				itemMsg.status = message.status;
                // The sender field packs several values separated by '@'. There must be at least
                // three parts, type 2 needs six and type 3 needs four, or the indexing below
                // throws.
                string[] strSender = message.sender.Split('@');
				itemMsg.senderusername = strSender [0];
				itemMsg.senderscreenname = strSender [1];
				itemMsg.type = int.Parse (strSender [2]);
				if (itemMsg.type == TYPE_OK_CASHOUT) {
					itemMsg.issuer = strSender [3];
					itemMsg.seri = strSender [4];
					itemMsg.code = strSender [5];
				} else if (itemMsg.type == TYPE_RECEIVE_GIFT) {
					itemMsg.giftid = strSender [3];
				}

				// Only messages whose type is not zero are passed on to be shown as cells.
				if (itemMsg.type == 0) {
					tmpListA.Add (itemMsg);
				} else {
					moneyTransfer.Add (itemMsg);
				}
			}
			ShowMoreSystemMessage (moneyTransfer);
			break;

		case 3525:
			SetBalance ();
			break;

		}
	}

	private void ShowMoreSystemMessage (List<Msg> lstMessage)
	{
		if (lstMessage.Count > 0) {
			goNoSystemMess.SetActive (false);
		}

		UIPanel panel = goScrollSystem.GetComponent<UIPanel> ();
		float heightPanel = panel.GetViewSize ().y;
		float startY = heightPanel / 2 - 35;
		// For example, a 500-high view gives startY 215. With three messages already listed, the
		// new batch starts at 5 and continues at -65, -135 and so on.
		float currentY = startY - (lstSystmMsg.Count) * H_CELL_MESSAGE;
		float posX = 0;
		int index = 0;
		foreach (Msg msg in lstMessage) {
			Object objCellMessage = Resources.Load ("CellMessage", typeof(Object));  
			GameObject cellMessage = null;
			cellMessage = NGUITools.AddChild (goScrollSystem, (GameObject)objCellMessage);
			lstCellSystmMsg.Add (cellMessage);
			CellMessage script = cellMessage.GetComponent<CellMessage> ();
			// This index counts within the current batch only and restarts at zero for each call.
			script.SetMessage (msg, index);
			script.SetPosition (new Vector2 (posX, currentY));
			ButtonBaseScript baseScript = cellMessage.GetComponent<ButtonBaseScript> ();
			baseScript.callback = new ButtonBaseCallback (TableCellSystemMessageClick);
			currentY = currentY - H_CELL_MESSAGE;
			index++;
		}

		lstSystmMsg.AddRange (lstMessage);
	}

	public void TableCellSystemMessageClick (GameObject go)
	{
		CellMessage cell = go.GetComponent<CellMessage> ();
		Msg msg = cell.msg;
		mCurrentSystemMsg = msg;
		// Only cashout types open the reading panel. Other types only become the current message.
		if (msg.type == TYPE_OK_CASHOUT || msg.type == TYPE_CANCEL_CASHOUT) {
			GameObject goBox = GameObject.Find ("UI Root");
			if (goBox == null) {
				return;
			}
			Object msgRead = Resources.Load ("PanelReadMessage", typeof(Object));  
			GameObject goPanel = NGUITools.AddChild (goBox, (GameObject)msgRead);

			PanelReadMessage script = goPanel.GetComponent<PanelReadMessage> ();
			script.SetMsg (msg, this);
			// The read request is sent on every click. The unread count drops only the first time,
			// because the status is then set to 1.
			RallatorContext.GetInstance ().session.readMessage (msg.id);
			if (msg.status != 1) {
                RallatorContext.GetInstance().mInfo.unreadMsg--;
				msg.status = 1;
			}
		}
	}

	public void DeleteCurrentSystemMessage ()
	{
		if (mCurrentSystemMsg != null) {
			RallatorContext.GetInstance ().session.DeleteMessage (mCurrentSystemMsg.id);
			GameObject goDelete = null;
			bool foundThenUpdate = false;
			foreach (GameObject cell in lstCellSystmMsg) {
				CellMessage script = cell.GetComponent<CellMessage> ();
				// Cells after the deleted one each move up by one cell height to close the gap.
				// Cells before it keep their place.
				if (foundThenUpdate) {
					Vector3 currentPos = cell.transform.localPosition;
					currentPos.y += H_CELL_MESSAGE;
					script.SetPosition (currentPos);
				} else {
					Msg msg = script.msg;
					if (mCurrentSystemMsg.id == msg.id) {
						foundThenUpdate = true;
						goDelete = cell;
					}
				}
			}
			// The cell is destroyed and removed from the cell list after the loop, so the list is
			// not changed while it is being looped over.
			if (goDelete != null) {
				Destroy (goDelete);
				lstCellSystmMsg.Remove (goDelete);
			}
		}
	}


	public void ButtonPersonalClick ()
	{
		goBtnPersonal.GetComponent<UISprite> ().spriteName = "tab-active";
		goBtnPersonal.GetComponent<UIButton> ().normalSprite = "tab-active";
		goBtnSystem.GetComponent<UISprite> ().spriteName = "tab-nomal";
		goBtnSystem.GetComponent<UIButton> ().normalSprite = "tab-nomal";
		goGroupPersonal.SetActive (true);
		goGroupSystem.SetActive (false);
	}

	public void ButtonSystemClick ()
	{
		goBtnSystem.GetComponent<UISprite> ().spriteName = "tab-active";
		goBtnSystem.GetComponent<UIButton> ().normalSprite = "tab-active";
		goBtnPersonal.GetComponent<UISprite> ().spriteName = "tab-nomal";
		goBtnPersonal.GetComponent<UIButton> ().normalSprite = "tab-nomal";
		goGroupPersonal.SetActive (false);
		goGroupSystem.SetActive (true);
	}


	public void SetBalance ()
	{
		goLabelBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (RallatorContext.GetInstance ().mInfo.balance);
	}

	public override void ClosePopup ()
	{
		// The listener receives the unread count, which has been lowered by any first-time reads
		// in this popup.
		base.ClosePopup ();
		if (listener != null) {
			listener.SetUnreadMsg (RallatorContext.GetInstance ().mInfo.unreadMsg);
		}
	}
}

public class Msg
{
	public string title;
	public string date;
	public string message;
	public string senderusername;
	public string senderscreenname;
	public string xu;
	public string issuer;
	public string code;
	public string seri;
	public string giftid;
	public int status;
	public int id;
	//Type of message (system : 0 , gift of system : 3)
    public int type;
	public string link = string.Empty;
}
