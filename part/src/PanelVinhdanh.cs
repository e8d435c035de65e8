/*
 * Shows three paged lists in one popup (jackpot, personal and bigwin), each with its own scroll
 * view, page label and next/back buttons. Start skins the popup by the current game code and asks
 * the session for jackpot page 0. The personal and bigwin lists are first requested when their tab
 * is opened. OnDispatch routes each server reply by event id to a handler, which unpacks the flat
 * int and string lists into rows, grows or shrinks the reused cell list to match, and fills the
 * cells. Page buttons only send a request; the page fields change when the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelVinhdanh : PopupBase {
	public GameObject goSrollJackpot;
	public GameObject goJackpotNext;
	public GameObject goJackpotBack;
	public GameObject goJackpotPage;

	public GameObject goSrollBigwin;
	public GameObject goBigwinNext;
	public GameObject goBigwinBack;
	public GameObject goBigwinPage;

	public GameObject goSrollPersonal;
	public GameObject goPersonalNext;
	public GameObject goPersonalBack;
	public GameObject goPersonalPage;

	public GameObject goJackpot;
	public GameObject goPersonal;
	public GameObject goBigwin;

	public GameObject goGrpJackpot;
	public GameObject goGrpPersonal;
	public GameObject goGrpBigwin;

	/// <summary>
	/// Last page shown for each list, zero-based. The value -1 means nothing has been shown yet, so
	/// the first reply, even for page 0, is never dropped by the same-page check.
	/// </summary>
	private int mCurrentBigwinPage = -1;
	private int mCurrentJackpotPage = -1;
	private int mCurrentPersonalPage = -1;

	/// <summary>
	/// Cell objects under each scroll view, in display order. Each handled reply reuses them,
	/// destroying extras from the end and appending new ones, so afterwards index i holds row i of
	/// that reply.
	/// </summary>
	public List<GameObject> lstJackpot = new List<GameObject>();
	public List<GameObject> lstPersonal = new List<GameObject>();
	public List<GameObject> lstBigwin = new List<GameObject>();

	/// <summary>
	/// One-shot flags: the bigwin and personal tabs send their page 0 request only on their first
	/// click. Later clicks just switch tabs and keep whatever page is already loaded.
	/// </summary>
	private bool mOnnBigWinFirst = true;
	private bool onFirst = true;

	/// <summary>
	/// Only the jackpot list is requested here, matching Init marking the jackpot tab as active;
	/// the other two lists wait for their tab clicks.
	/// </summary>
	void Start () {
		Init ();
		RallatorContext.GetInstance().session.SlotMachineGetAward(0);
	}

	/// <summary>
	/// Picks sprites by the shared context's currentGameCode. The puzzle code gets one atlas set,
	/// including the title sprite under Box/Sprite, which only that branch sets; every other code
	/// gets the second set. Each Find path must exist under this popup, because Find returns null
	/// and reading .gameObject from it would throw.
	/// </summary>
	private void Init(){
		if (RallatorContext.GetInstance ().mInfo.currentGameCode.Equals ("slotmachinepuzzle")) {
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main").gameObject
				                                   , "CandyCommonAtlas", "popup_bgr");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/ButtonNext").gameObject, "CandyCommonAtlas", "arrow_right");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/ButtonBack").gameObject, "CandyCommonAtlas", "arrow_left");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/BoardText").gameObject, "CandyCommonAtlas", "bgr_number");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_TrungHu");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/ButtonNext").gameObject, "CandyCommonAtlas", "arrow_right");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/ButtonBack").gameObject, "CandyCommonAtlas", "arrow_left");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/BoardText").gameObject, "CandyCommonAtlas", "bgr_number");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_CaNhan");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/ButtonNext").gameObject, "CandyCommonAtlas", "arrow_right");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/ButtonBack").gameObject, "CandyCommonAtlas", "arrow_left");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/BoardText").gameObject, "CandyCommonAtlas", "bgr_number");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_CaNhan");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "CandyCommonAtlas", "btn_close");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonJackpot").gameObject, "CandyCommonAtlas", "tab_active");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonPersonal").gameObject, "CandyCommonAtlas", "tab_normal");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonBigWin").gameObject, "CandyCommonAtlas", "tab_normal");
		} else {
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main").gameObject
				                                   , "SlotMachineBackgroundAtlas", "Popup_Big");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/ButtonNext").gameObject, "SlotMachineGambAtlas", "bt_next");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/ButtonBack").gameObject, "SlotMachineGambAtlas", "bt_back");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/BoardText").gameObject, "SlotMachineGambAtlas", "Text_Pages");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupJackpot/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_TrungHu");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/ButtonNext").gameObject, "SlotMachineGambAtlas", "bt_next");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/ButtonBack").gameObject, "SlotMachineGambAtlas", "bt_back");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/BoardText").gameObject, "SlotMachineGambAtlas", "Text_Pages");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupPersonal/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_CaNhan");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/ButtonNext").gameObject, "SlotMachineGambAtlas", "bt_next");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/ButtonBack").gameObject, "SlotMachineGambAtlas", "bt_back");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/BoardText").gameObject, "SlotMachineGambAtlas", "Text_Pages");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Main/GroupBigWin/IconTitle").gameObject, "SlotMachineGambAtlas", "Icon_CaNhan");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "SlotMachineGambAtlas", "bt_Close");

			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonJackpot").gameObject, "SlotMachineGambAtlas", "tab_active");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonPersonal").gameObject, "SlotMachineGambAtlas", "tab_normal");
			AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonBigWin").gameObject, "SlotMachineGambAtlas", "tab_normal");
		}
	}

	#region CommandEvent implementation
	public void OnDispatch (KEvent kEvent)
	{
		// Each case casts dataObject to CommonVectorValue, so events with these ids must carry
		// that type or the cast throws; any other id is ignored.
		switch (kEvent.eventId) {
			case 3563:
			ListAward ((CommonVectorValue)kEvent.dataObject);
			break;
			case 10022:
			ListPersonal ((CommonVectorValue)kEvent.dataObject);
			break;
			case 10023:
			ListBigwin ((CommonVectorValue)kEvent.dataObject);
			break;
		}
	}
	#endregion

	/// <summary>
	/// Reply layout: ints[0] is the page, ints[1] is greater than 0 when a next page exists, then
	/// five ints per row (time, blind, line, linewin, money). The strings hold three per row
	/// (username, screenname, gamecode). The row count comes from the strings, so the int list must
	/// hold at least 2 + 5 × rows values. Example: 6 strings give 2 rows, read from ints 2–6 and
	/// 7–11.
	/// </summary>
	private void ListBigwin(CommonVectorValue proto){
		float HEIGHT_TAB = 70f;

		List<long> lstInt = proto.lstIntValue;
		long page = lstInt [0];

		// The whole payload is joined into one debug string before any check, so replies that are
		// then ignored are still logged.
		string dump = string.Empty;
		foreach (long i in lstInt) {
			dump += i + "  ";
		}
		foreach (string j in proto.lstStringValue) {
			dump += j + "  ";
		}

		Debug.Log ("data = " + dump);

		// A reply for the page already shown is dropped together with its data.
		if (page == mCurrentBigwinPage) {
			return;
		}

		mCurrentBigwinPage = (int)page;
		// The label is one-based: page 0 shows as 1.
		goBigwinPage.GetComponent<UILabel> ().text = (mCurrentBigwinPage + 1) + string.Empty;

		// Back is hidden on the first page, so its click handler cannot ask for page -1 from here.
		if (mCurrentBigwinPage <= 0) {
			goBigwinBack.SetActive (false);
		} else {
			goBigwinBack.SetActive (true);
		}

		long nextPage = lstInt [1];
		if (nextPage <= 0) {
			goBigwinNext.SetActive (false);
		} else {
			goBigwinNext.SetActive (true);
		}

		int num_string = 3;
		int num_int = 5;
		List<string> lstString = proto.lstStringValue;
		// Integer division: 7 strings give 2 rows, and the leftover string is ignored.
		int lengthList = lstString.Count / num_string;

		//Create List
		List<SlotMachineBigwinInfo> lstInfo = new List<SlotMachineBigwinInfo>();
		for (int i = 0; i < lengthList; i++) {
			SlotMachineBigwinInfo info = new SlotMachineBigwinInfo ();
			info.time = lstInt [2 + i * num_int];
			info.blind = lstInt [2 + i * num_int + 1];
			info.line = lstInt [2 + i * num_int + 2];
			info.linewin = lstInt [2 + i * num_int + 3];
			info.money = lstInt [2 + i * num_int + 4];

			info.username = lstString [i * num_string];
			info.screenname = lstString [i * num_string + 1];
			info.gamecode = lstString [i * num_string + 2];

			lstInfo.Add (info);
		}

		// Number of cells to create; it stays 0 when surplus cells were destroyed instead.
		int numberItemLake = 0;
		// check so luong item
		if (lstBigwin.Count > lstInfo.Count) {
			// Destroys cells from the tail, so the first cells keep their positions.
			while (lstBigwin.Count > lstInfo.Count) {
				GameObject goCell = lstBigwin [lstBigwin.Count - 1];
				lstBigwin.Remove (goCell);
				GameObject.Destroy (goCell);
			}
		} else {
			// item them mới
			numberItemLake = lstInfo.Count - lstBigwin.Count;
		}

		UIPanel draggable = goSrollBigwin.GetComponent<UIPanel> ();
		float height = draggable.GetViewSize ().y;

		float posX = 0;
		// New cells stack downward from the top of the panel view, 70 units apart, starting below
		// the cells already there. Example: a view height of 420 with 2 existing cells gives posY
		// = 210 − 35 − 140 = 35, and the next new cell goes at −35.
		float posY = height / 2 - HEIGHT_TAB / 2 - lstBigwin.Count * HEIGHT_TAB;

		//Add Item
		for (int i = 0; i < numberItemLake; i++) {
			// The prefab is loaded from Resources on each pass and must exist at this path.
			Object tab = Resources.Load ("SlotMachine/CellBigwin", typeof(Object));
			GameObject goCell = null;
			goCell = NGUITools.AddChild (goSrollBigwin, (GameObject)tab);
			goCell.transform.localPosition = new Vector2 (posX, posY);
			posY -= HEIGHT_TAB;
			lstBigwin.Add (goCell);
		}

		Debug.Log ("---------- rank =" + numberItemLake + "  " + lstBigwin.Count + "   " + lstInfo.Count);

		//Init list
		if (lstBigwin.Count == lstInfo.Count) {
			// Cell i gets row i; the prefab must carry a CellBigwin component for this call.
			for (int i = 0; i < lstInfo.Count; i++) {
				lstBigwin [i].GetComponent<CellBigwin> ().SetInfo (lstInfo[i]);
			}
		}

		// Returns the scroll view to its start position, so a new page is seen from its first row.
		goSrollBigwin.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Same flow as ListBigwin with a different layout. After the two header ints there are three
	/// ints per row, read as blind, money and time, plus three strings per row. The int stride
	/// reuses num_string. Example: 6 strings give 2 rows from ints 2–4 and 5–7.
	/// </summary>
	private void ListAward(CommonVectorValue proto){
		float HEIGHT_TAB = 70f;

		List<long> lstInt = proto.lstIntValue;
		long page = lstInt [0];

		string dump = string.Empty;
		foreach (long i in lstInt) {
			dump += i + "  ";
		}
		foreach (string j in proto.lstStringValue) {
			dump += j + "  ";
		}

		Debug.Log ("data = " + dump);

		if (page == mCurrentJackpotPage) {
			return;
		}

		mCurrentJackpotPage = (int)page;
		goJackpotPage.GetComponent<UILabel> ().text = (mCurrentJackpotPage+1) + string.Empty;

		if (mCurrentJackpotPage <= 0) {
			goJackpotBack.SetActive (false);
		} else {
			goJackpotBack.SetActive (true);
		}

		long nextPage = lstInt [1];
		if (nextPage <= 0) {
			goJackpotNext.SetActive (false);
		} else {
			goJackpotNext.SetActive (true);
		}


		int num_string = 3;
		List<string> lstString = proto.lstStringValue;
		int lengthList = lstString.Count / num_string;

		//Create List
		List<JackpotInfo> lstInfo = new List<JackpotInfo>();
		for (int i = 0; i < lengthList; i++) {
			JackpotInfo info = new JackpotInfo ();
			info.blind = lstInt [2 + i * num_string];
			info.money = lstInt [2 + i * num_string + 1];
			info.time = lstInt [2 + i * num_string + 2];
			info.username = lstString [i * num_string];
			info.screenname = lstString [i * num_string + 1];
			info.gamecode = lstString [i * num_string + 2];
			lstInfo.Add (info);
		}

		int numberItemLake = 0;
		// check so luong item
		if (lstJackpot.Count > lstInfo.Count) {
			while (lstJackpot.Count > lstInfo.Count) {
				GameObject goCell = lstJackpot [lstJackpot.Count - 1];
				lstJackpot.Remove (goCell);
				GameObject.Destroy (goCell);
			}
		} else {
			// item them mới
			numberItemLake = lstInfo.Count - lstJackpot.Count;
		}

		UIPanel draggable = goSrollJackpot.GetComponent<UIPanel> ();
		float height = draggable.GetViewSize ().y;

		float posX = 0;
		float posY = height / 2 - HEIGHT_TAB / 2 - lstJackpot.Count * HEIGHT_TAB;

		//Add Item
		for (int i = 0; i < numberItemLake; i++) {
			Object tab = Resources.Load ("SlotMachine/CellJackpot", typeof(Object));
			GameObject goCell = null;
			goCell = NGUITools.AddChild (goSrollJackpot, (GameObject)tab);
			goCell.transform.localPosition = new Vector2 (posX, posY);
			posY -= HEIGHT_TAB;
			lstJackpot.Add (goCell);
		}

		Debug.Log ("---------- rank =" + numberItemLake + "  " + lstJackpot.Count + "   " + lstInfo.Count);

		//Init list
		if (lstJackpot.Count == lstInfo.Count) {
			for (int i = 0; i < lstInfo.Count; i++) {
				lstJackpot [i].GetComponent<CellJackpot> ().SetInfo (lstInfo[i]);
			}
		}

		goSrollJackpot.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Personal rows have no strings. The row count is (ints − 2) / 6, and each row has six ints:
	/// time, blind, line, linewin, type and money. Example: 14 ints give 2 rows from ints 2–7 and
	/// 8–13, while 13 ints give only 1 row.
	/// </summary>
	private void ListPersonal(CommonVectorValue proto){
		float HEIGHT_TAB = 70f;

		List<long> lstInt = proto.lstIntValue;
		long page = lstInt [0];

		string dump = string.Empty;
		foreach (long i in lstInt) {
			dump += i + "  ";
		}
		foreach (string j in proto.lstStringValue) {
			dump += j + "  ";
		}

		Debug.Log ("ListPersonal = " + dump);

		if (page == mCurrentPersonalPage) {
			return;
		}

		mCurrentPersonalPage = (int)page;
		goPersonalPage.GetComponent<UILabel> ().text = (mCurrentPersonalPage+1) + string.Empty;

		if (mCurrentPersonalPage <= 0) {
			goPersonalBack.SetActive (false);
		} else {
			goPersonalBack.SetActive (true);
		}

		long nextPage = lstInt [1];
		if (nextPage <= 0) {
			goPersonalNext.SetActive (false);
		} else {
			goPersonalNext.SetActive (true);
		}

		int num_int = 6;
		int lengthList = (lstInt.Count - 2) / num_int;

		//Create List
		List<SlotMachinePersonalInfo> lstInfo = new List<SlotMachinePersonalInfo> ();
		for (int i = 0; i < lengthList; i++) {
			SlotMachinePersonalInfo info = new SlotMachinePersonalInfo ();
			info.time = lstInt [2 + i * num_int];
			info.blind = lstInt [2 + i * num_int + 1];
			info.line = lstInt [2 + i * num_int + 2];
			info.linewin = lstInt [2 + i * num_int + 3];
			info.type = lstInt [2 + i * num_int + 4];
			info.money = lstInt [2 + i * num_int + 5];
			lstInfo.Add (info);
		}

		int numberItemLake = 0;
		// check so luong item
		if (lstPersonal.Count > lstInfo.Count) {
			while (lstPersonal.Count > lstInfo.Count) {
				GameObject goCell = lstPersonal [lstPersonal.Count - 1];
				lstPersonal.Remove (goCell);
				GameObject.Destroy (goCell);
			}
		} else {
			// item them mới
			numberItemLake = lstInfo.Count - lstPersonal.Count;
		}

		UIPanel draggable = goSrollPersonal.GetComponent<UIPanel> ();
		float height = draggable.GetViewSize ().y;

		float posX = 0;
		float posY = height / 2 - HEIGHT_TAB / 2 - lstPersonal.Count * HEIGHT_TAB;

		//Add Item
		for (int i = 0; i < numberItemLake; i++) {
			Object tab = Resources.Load ("SlotMachine/CellPersonal", typeof(Object));
			GameObject goCell = null;
			goCell = NGUITools.AddChild (goSrollPersonal, (GameObject)tab);
			goCell.transform.localPosition = new Vector2 (posX, posY);
			posY -= HEIGHT_TAB;
			lstPersonal.Add (goCell);
		}

		//Init list
		if (lstPersonal.Count == lstInfo.Count) {
			for (int i = 0; i < lstInfo.Count; i++) {
				lstPersonal [i].GetComponent<CellPersonal> ().SetInfo (lstInfo[i]);
			}
		}

		goSrollPersonal.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Next/back send the current page ± 1 and change nothing locally; the page field and buttons
	/// update in the list handler when the reply comes. Two quick clicks before a reply ask for the
	/// same page twice, and the second reply is dropped by the page check.
	/// </summary>
	public void ButtonJackpotNextClick(){
		RallatorContext.GetInstance ().session.SlotMachineGetAward (mCurrentJackpotPage + 1);
	}

	public void ButtonJackpotBackClick(){
		RallatorContext.GetInstance ().session.SlotMachineGetAward (mCurrentJackpotPage - 1);
	}

	public void ButtonPersonalNextClick(){
		RallatorContext.GetInstance ().session.SlotMachinePersonal (mCurrentPersonalPage + 1);
	}

	public void ButtonPersonalBackClick(){
		RallatorContext.GetInstance ().session.SlotMachinePersonal (mCurrentPersonalPage - 1);
	}

	public void ButtonBigwinNextClick(){
		RallatorContext.GetInstance ().session.SlotMachineBigWin (mCurrentBigwinPage + 1);
	}

	public void ButtonBigwinBackClick(){
		RallatorContext.GetInstance ().session.SlotMachineBigWin (mCurrentBigwinPage - 1);
	}

	/// <summary>
	/// Both the sprite and the UIButton's normalSprite are set because NGUI's UIButton restores
	/// normalSprite when its hover or press state ends. Setting only spriteName would let the tab
	/// fall back to its old look.
	/// </summary>
	public void ButtonBigwinClick(){
		if (mOnnBigWinFirst) {
			RallatorContext.GetInstance ().session.SlotMachineBigWin (0);
			mOnnBigWinFirst = false;
		}

		goPersonal.GetComponent<UISprite> ().spriteName = "tab_normal";
		goPersonal.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goJackpot.GetComponent<UISprite> ().spriteName = "tab_normal";
		goJackpot.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goBigwin.GetComponent<UISprite> ().spriteName = "tab_active";
		goBigwin.GetComponent<UIButton> ().normalSprite = "tab_active";
		goGrpBigwin.SetActive (true);
		goGrpJackpot.SetActive (false);
		goGrpPersonal.SetActive (false);
	}

	/// <summary>
	/// No one-shot request is needed here, since Start already asked for jackpot page 0.
	/// </summary>
	public void ButtonJackpotClick(){
		goPersonal.GetComponent<UISprite> ().spriteName = "tab_normal";
		goPersonal.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goBigwin.GetComponent<UISprite> ().spriteName = "tab_normal";
		goBigwin.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goJackpot.GetComponent<UISprite> ().spriteName = "tab_active";
		goJackpot.GetComponent<UIButton> ().normalSprite = "tab_active";
		goGrpBigwin.SetActive (false);
		goGrpJackpot.SetActive (true);
		goGrpPersonal.SetActive (false);
	}

	/// <summary>
	/// onFirst is the one-shot flag for the personal tab, working like mOnnBigWinFirst does for
	/// bigwin.
	/// </summary>
	public void ButtonPersonalClick(){
		if (onFirst) {
			RallatorContext.GetInstance ().session.SlotMachinePersonal (0);
			onFirst = false;
		}
		goBigwin.GetComponent<UISprite> ().spriteName = "tab_normal";
		goBigwin.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goJackpot.GetComponent<UISprite> ().spriteName = "tab_normal";
		goJackpot.GetComponent<UIButton> ().normalSprite = "tab_normal";
		goPersonal.GetComponent<UISprite> ().spriteName = "tab_active";
		goPersonal.GetComponent<UIButton> ().normalSprite = "tab_active";
		goGrpBigwin.SetActive (false);
		goGrpJackpot.SetActive (false);
		goGrpPersonal.SetActive (true);
	}
}
