/*
 * Runs the lobby for one game, where the player picks a table range. On start it refreshes the
 * balance, shows a loading box and asks the session for the current game's tables. It also builds
 * a vertical list of game buttons with the current game first. Server replies arrive through
 * OnDispatch, which clears the loading box and then fills the six table buttons, shows help, joins
 * tables, offers invites or queues slide messages. A join response reaches the static DoJoinTable,
 * which converts the player list by game code, stores values in StaticData and loads that game's
 * scene. Nearly every step reads the shared mInfo.currentGameCode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// No code here sets the public GameObject fields, so all of them must be assigned on the scene
/// object before Start or OnEnable runs.
/// </summary>
public class TablesScene: BaseScene
{
	/// <summary>
	/// goTable1 to goTable6 are the six range buttons. SetRangeInfo reads their LabelMoney child,
	/// UISprite alpha and UIButton, and SetCurrentGameName and OnEnable swap their sprites.
	/// </summary>
	public GameObject goTable1;
	public GameObject goTable2;								  
	public GameObject goTable3;					 	
	public GameObject goTable4;
	public GameObject goTable5;	
	public GameObject goTable6;
	public GameObject goLabelBalance;
	/// <summary>
	/// This badge is shown with the count from element 0 of the range list, and hidden when that
	/// value is zero or negative.
	/// </summary>
	public GameObject goTicketNotify;	
	public GameObject goLabelPhone;
	/// <summary>
	/// This badge is driven by SetUnreadMsg and shows the unread count only when it is above zero.
	/// </summary>
	public GameObject goInboxNotify;	
	public GameObject goHomeMess;
	public GameObject goBtnInbox;
	public GameObject goBtnRuler;
	public GameObject goBtnSetting;
	public GameObject goBtnBalance;
	public GameObject goBack;
	public GameObject goBgr;
	public GameObject goTopMenu;
	public GameObject goBottomMenu;
	
	
	#region Private field
	
	/// <summary>
	/// These are numeric button ids. CreateScrollGame passes only BUTTON_GAME_MAUBINH,
	/// BUTTON_GAME_XOCDIA and BUTTON_GAME_POKER as buttonId. ButtonGameClick tells games apart by
	/// ButtonGameScript.gamecode, not by this id.
	/// </summary>
	private const int BUTTON_GAME_PHOM = 1;
	private const int BUTTON_GAME_PHOM_FULL = 10;
	private const int BUTTON_GAME_PHOM_SOLO = 11;


	private const int BUTTON_GAME_TIENLEN_MN = 2;
	private const int BUTTON_GAME_TIENLEN_MN_FULL = 20;
	private const int BUTTON_GAME_TIENLEN_MN_SOLO = 21;
	private const int BUTTON_GAME_TIENLEN_MN_NHAT_AN_TAT = 22;
	
	private const int BUTTON_GAME_TIENLEN_MN_DC = 3;
	private const int BUTTON_GAME_TIENLEN_MN_DC_FULL = 30;
	private const int BUTTON_GAME_TIENLEN_MN_DC_SOLO = 31;
	

	private const int BUTTON_GAME_BACAY = 4;

	private const int BUTTON_GAME_LIENG = 5;
	private const int BUTTON_GAME_LIENG_4P = 50;
	private const int BUTTON_GAME_LIENG_9P = 51;

	private const int BUTTON_GAME_SAM = 6;
	private const int BUTTON_GAME_SAM_FULL = 60;
	private const int BUTTON_GAME_SAM_SOLO = 61;

	private const int BUTTON_GAME_MAUBINH = 7;

	private const int BUTTON_GAME_BACAY_CHUONG = 8;

	private const int BUTTON_GAME_POKER = 9;

	private const int BUTTON_GAME_XOCDIA = 100;
	private const int BUTTON_GAME_XITO = 110;
	private const int BUTTON_GAME_BAUCUA = 111;


	/// <summary>
	/// Holds the button objects created by CreateScrollGame, in display order. ButtonGameClick
	/// walks this list to clear the focus on every button.
	/// </summary>
	public List<GameObject> lstGameButton = new List<GameObject>();
	/// <summary>
	/// Holds the enabled games in display order. It is rebuilt from empty on each CreateScrollGame
	/// call.
	/// </summary>
	public List<GameInfo> lstGame = new List<GameInfo>();
	
	#endregion
	
	
	#region Private method
	
	#endregion
	
	/// <summary>
	/// Keeps the last accepted range list. Element 0 is the ticket count and elements 1 to 6 are
	/// the blinds for tables 1 to 6. It stays empty until a list with at least CONFIG_SIZE values
	/// arrives.
	/// </summary>
	private List<long> mLstTable = new List<long>();
	/// <summary>
	/// This is the minimum range list length: one ticket count plus six table blinds, so 7. Both
	/// SetRangeInfo and the table clicks check it before indexing up to element 6.
	/// </summary>
	private int CONFIG_SIZE = 7;
	
	#region Override



   
    
	/// <summary>
	/// Unity calls OnEnable before Start, so the sprites set below in SetCurrentGameName replace
	/// the plain table sprites that OnEnable assigned.
	/// </summary>
	public override void Start()
	 {	
		base.Start();
		// The kick flag is cleared right after the toast, so the message appears once and not
		// again on a later visit to this scene.
		if (StaticData.isKicked)
		{
			StaticData.isKicked = false;
			ShowToastMessage("Bạn bị kick khỏi bàn");
		}
		StaticData.kEventTimePlay = null;
		RallatorContext.GetInstance().session.UpdateBalance();
		SetCurrentGameName();
		goLabelPhone.GetComponent<UILabel>().text = RallatorContext.GetInstance().systemphone; 
		// The loading box stays up until the next event reaches OnDispatch, which clears every
		// loading box before it handles anything.
		ShowLoadingBox();
		RallatorContext.GetInstance().session.RequestTablePartByPart(RallatorContext.GetInstance().mInfo.currentGameCode);
		CreateScrollGame();
	}
	
	/// <summary>
	/// Builds lstGame from the games that DisableGame does not block, then creates one ButtonGame
	/// prefab instance per entry under the "Scroll View" object. Each block adds its game at the
	/// end of the list, except the current game, which is inserted at index 0. For example, if the
	/// current game is sam, the order is sam, phom, tienlenmn, tienlenmndc, xocdia and so on.
	/// </summary>
	private void CreateScrollGame()
	{
		lstGame.Clear();
		if(!DisableGame("phom"))
		{
			GameInfo gameInfo = new GameInfo("phom","game_phom",BUTTON_GAME_MAUBINH);
			// Game codes are distinct, so at most one entry goes to the front and the rest keep
			// their listed order.
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		

		if(!DisableGame("tienlenmn"))
		{
			GameInfo gameInfo = new GameInfo("tienlenmn","game_tlmn",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		
		if(!DisableGame("tienlenmndc"))
		{
			GameInfo gameInfo = new GameInfo("tienlenmndc","game_tlmn_dl",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		
		if(!DisableGame("sam"))
		{
			GameInfo gameInfo = new GameInfo("sam","game_sam",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
			
		if(!DisableGame("xocdia"))
		{
			GameInfo gameInfo = new GameInfo("xocdia","Icon_XocXoc",BUTTON_GAME_XOCDIA);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		if(!DisableGame("roulette"))
		{
			GameInfo gameInfo = new GameInfo("roulette","Icon_Roulette",BUTTON_GAME_POKER);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		if(!DisableGame("blackjack"))
		{
			GameInfo gameInfo = new GameInfo("blackjack","Icon_Black",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		if(!DisableGame("bing"))
		{
			GameInfo gameInfo = new GameInfo("bing","Icon_MauBinh",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		if(!DisableGame("bacaychuong"))
		{
			GameInfo gameInfo = new GameInfo("bacaychuong","icon_3Cay",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
		if(!DisableGame("lieng"))
		{
			GameInfo gameInfo = new GameInfo("lieng","Icon_Lieng",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}
			
			

		if(!DisableGame("xito"))
		{
			GameInfo gameInfo = new GameInfo("xito","Icon_XiTo",BUTTON_GAME_MAUBINH);
			if (gameInfo.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode ))
			{
				lstGame.Insert(0, gameInfo); 
			}
			else
			{
				lstGame.Add (gameInfo);			
			}
		}

		// The lookup is by object name, so the scene needs an object named exactly "Scroll View"
		// that carries UIScrollView and UIPanel components.
		GameObject ScrollView = GameObject.Find("Scroll View");
		UIScrollView uiScroll = ScrollView.GetComponent<UIScrollView>();
		int itemNumber = 0;
		lstGameButton.Clear();
		UIPanel panel = ScrollView.GetComponent<UIPanel>();
		float viewHeight = panel.GetViewSize().y;
		const int buttonWidth = 150;
		const int buttonHeight = 150;
		
		float dX = 0;
		
		// The first button is centred half a button below the top of the panel view, and each
		// later button sits 150 lower. With a view height of 600, the buttons get y values of 225,
		// 75, -75 and so on, all at x 0.
		float y = viewHeight / 2 - buttonHeight / 2;
		
		foreach (GameInfo gameInfo1 in lstGame)
		{
			Object objTmp = Resources.Load("ButtonGame", typeof(Object));
			GameObject goButton = null;
			ButtonBaseScript buttonScript = null;
			goButton =(GameObject) NGUITools.AddChild(ScrollView,(GameObject) objTmp);
			buttonScript = goButton.GetComponent<ButtonBaseScript>();
			
			
			goButton.transform.Find("Game").gameObject.GetComponent<UISprite>().spriteName = gameInfo1.spritename;
			
			buttonScript.buttonId = gameInfo1.id;		
			// Every button shares this one click handler, which reads the clicked button's
			// ButtonGameScript.gamecode to tell which game was chosen.
			buttonScript.callback = new ButtonBaseCallback(ButtonGameClick);
			
			buttonScript.SetPostion(new Vector2(dX, y));
			y -= buttonHeight;
			
			
			ButtonGameScript gs = goButton.GetComponent<ButtonGameScript>();
			gs.gamecode = gameInfo1.gamecode;
			// Only the button for the current game is focused, which matches the one entry placed
			// first in lstGame.
			if (gameInfo1.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode))
			{
				goButton.GetComponent<ButtonGameScript>().SetFocus(true);
			}
			else
			{
				goButton.GetComponent<ButtonGameScript>().SetFocus(false);	
			}
			
			lstGameButton.Add(goButton);
		}
	
	
		
	}
	
	/// <summary>
	/// Clicking the game that is already current does nothing. Otherwise the focus moves to the
	/// clicked button, the current game code changes, and the tables for the new game are
	/// requested. The table buttons keep their old values until a new range list arrives through
	/// OnDispatch.
	/// </summary>
	public void ButtonGameClick(GameObject go)
	{
		ButtonGameScript bs = go.GetComponent<ButtonGameScript>();
		
		if (bs.gamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode))
		{
			return;
		}
		else
		{
			foreach(GameObject it in lstGameButton)
			{
				it.GetComponent<ButtonGameScript>().SetFocus(false);	
			}
			
			bs.SetFocus(true);
			ShowLoadingBox();
			// The code is stored before the request and before the title update, because
			// RequestTablePartByPart and SetCurrentGameName both use the current game code.
			RallatorContext.GetInstance().mInfo.currentGameCode =  bs.gamecode;
			RallatorContext.GetInstance().session.RequestTablePartByPart(RallatorContext.GetInstance().mInfo.currentGameCode);
			SetCurrentGameName();
		}
		
	}
	
	/// <summary>
	/// Sets the title label from the current game code and picks the table sprites: blackjack gets
	/// the "_2" variants and every other game gets the plain ones. The UIButton normalSprite is set
	/// as well, so the button keeps the same sprite when its state returns to normal.
	/// </summary>
	public void SetCurrentGameName()
	{
		GameObject labelGameName = GameObject.Find("Label Game");
		
		labelGameName.GetComponent<UILabel>().text = RallatorUtil.GetGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode);
		
		if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("blackjack")) {
			goTable1.GetComponent<UISprite> ().spriteName = "Ban_1_2";
			goTable1.GetComponent<UIButton> ().normalSprite = "Ban_1_2";
			goTable2.GetComponent<UISprite> ().spriteName = "Ban_2_2";
			goTable2.GetComponent<UIButton> ().normalSprite = "Ban_2_2";
			goTable3.GetComponent<UISprite> ().spriteName = "Ban_3_2";
			goTable3.GetComponent<UIButton> ().normalSprite = "Ban_3_2";
			goTable4.GetComponent<UISprite> ().spriteName = "Ban_4_2";
			goTable4.GetComponent<UIButton> ().normalSprite = "Ban_4_2";
			goTable5.GetComponent<UISprite> ().spriteName = "Ban_5_2";
			goTable5.GetComponent<UIButton> ().normalSprite = "Ban_5_2";
			goTable6.GetComponent<UISprite> ().spriteName = "Ban_6_2";
			goTable6.GetComponent<UIButton> ().normalSprite = "Ban_6_2";
		} else {
			goTable1.GetComponent<UISprite> ().spriteName = "Ban_1";
			goTable1.GetComponent<UIButton> ().normalSprite = "Ban_1";
			goTable2.GetComponent<UISprite> ().spriteName = "Ban_2";
			goTable2.GetComponent<UIButton> ().normalSprite = "Ban_2";
			goTable3.GetComponent<UISprite> ().spriteName = "Ban_3";
			goTable3.GetComponent<UIButton> ().normalSprite = "Ban_3";
			goTable4.GetComponent<UISprite> ().spriteName = "Ban_4";
			goTable4.GetComponent<UIButton> ().normalSprite = "Ban_4";
			goTable5.GetComponent<UISprite> ().spriteName = "Ban_5";
			goTable5.GetComponent<UIButton> ().normalSprite = "Ban_5";
			goTable6.GetComponent<UISprite> ().spriteName = "Ban_6";
			goTable6.GetComponent<UIButton> ().normalSprite = "Ban_6";
		}
		
		
	}
	
	/// <summary>
	/// The session is told to leave the room before the scene changes to SceneGames.
	/// </summary>
	public override void ButtonBackClick()
	{
		// send leave room msg
		RallatorContext.GetInstance().session.LeaveRoom();
		
			UnityEngine.Application.LoadLevel("SceneGames");
		
	}
	
	/// <summary>
	/// Every event first clears all loading boxes, including ones it does not handle, and then the
	/// base class handles it before the switch below. Each handled case casts dataObject to the
	/// type that case expects.
	/// </summary>
	public override void OnDispatch(KEvent kEvent)
	{
		ClearAllLoadingBox();
		base.OnDispatch(kEvent);
		
		switch (kEvent.eventId)
		{
		case 23900 :
			// A range list goes to SetRangeInfo, which fills the six table buttons and turns
			// invite prompts back on.
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			SetRangeInfo(proto);
			break;	
			
		case 345 :
			CommonString helpProto = (CommonString)kEvent.dataObject;
			string helpString = helpProto.value;
			ShowGameHelpBox(helpString);
			break;
		// The integer payload is treated as a table id and is joined at once through the session.
		case 138 :
			CommonInt joinProto = (CommonInt)kEvent.dataObject;
			int bId = (int)joinProto.value;
			RallatorContext.GetInstance().session.JoinTable(bId);
			break;
			
		case 7:
			// isResume is false here, so the join starts as a fresh entry and not as a resumed
			// game.
			JoinTableResponse lobParse = (JoinTableResponse)kEvent.dataObject;
			DoJoinTable(lobParse,false);
			
			break;
		case 142:
			CommonVectorValue invProto = (CommonVectorValue)kEvent.dataObject;
			List<long> lstInt = invProto.lstIntValue;
			List<string> lstString = invProto.lstStringValue;
			
			// The invite payload holds the inviter in string element 0, the table name in element
			// 1 and the game code in element 2. The table id is in integer element 0.
			string tableName = lstString[1];
			string inviteby = lstString[0];
			string invitegamecode = lstString[2];
			int tableId = (int)lstInt[0];
			
			
			// An invite is offered only while prompts are enabled and only for the game whose
			// lobby is open; all others are dropped without notice.
			if(checkInvite&&invitegamecode.Equals(RallatorContext.GetInstance().mInfo.currentGameCode))
			{
				ConfirmBoxCallback mCallback = new ConfirmBoxCallback(this.ConfirmInviteCallback);
				ShowConfirmInviteBox(tableId, mCallback, tableName, "Mời chơi");
			}
			
			break;
		case 3550:
			
			// The decoded messages are added both to the context's shared lstHomeMsg and to this
			// scene's marquee.
			List<string> lstMsg = RallatorUtil.GetSlideMessageFromCode((CommonVectorValue)kEvent.dataObject);
			RallatorContext.GetInstance().lstHomeMsg.AddRange(lstMsg);
			
			HomeMessageScript ls = goHomeMess.GetComponent<HomeMessageScript>();
			ls.AddMessage(lstMsg);
			
			break;
		}
		
	}
	
	/// <summary>
	/// Handles the invite dialog. Index 2 joins the table with the id given to the box, index 1
	/// just closes the dialog, and any other index turns off invite prompts. Prompts stay off until
	/// SetRangeInfo turns them on again.
	/// </summary>
	public void ConfirmInviteCallback(int boxId,int index)
	{
		
		if (index == 2)
		{				
			RallatorContext.GetInstance().session.JoinTable(boxId);			
		}
		else if (index == 1)
		{
			
		}
		else
		{
			checkInvite = false;
		}
	}
	/// <summary>
	/// A list shorter than CONFIG_SIZE leaves mLstTable empty, so table clicks show the not-loaded
	/// toast and the buttons keep their earlier look. In a full list, a blind of zero marks that
	/// table closed: it shows a not-opened label, is dimmed to 0.3 alpha and has its UIButton
	/// disabled.
	/// </summary>
	private void SetRangeInfo(CommonVectorValue proto)
	{
		// Invites are turned on again whenever a range list arrives, even one that is too short to
		// use.
		checkInvite = true;
		mLstTable.Clear();
		if (proto.lstIntValue.Count >= CONFIG_SIZE)
		{
			// The whole list is copied, so any values after element 6 are stored as well, though
			// only elements 0 to 6 are read.
			mLstTable.AddRange(proto.lstIntValue);
			
			if (proto.lstIntValue[0] > 0)
			{
				goTicketNotify.SetActive(true);
				goTicketNotify.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "" + proto.lstIntValue[0];
			} 
			else
			{
				goTicketNotify.SetActive(false);
			}
			
			if (mLstTable[1] != 0)
			{
				goTable1.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[1]);
				goTable1.GetComponent<UISprite>().alpha = 1f;
				goTable1.GetComponent<UIButton>().enabled = true;
			}
			else
			{   
				goTable1.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";
				goTable1.GetComponent<UISprite>().alpha = 0.3f;
				goTable1.GetComponent<UIButton>().enabled = false;
			}
			
			if (mLstTable[2] != 0L)
			{
				goTable2.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[2]);
				goTable2.GetComponent<UISprite>().alpha = 1f;
				goTable2.GetComponent<UIButton>().enabled = true;
			}
			else
			{ 
				goTable2.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";  
				goTable2.GetComponent<UISprite>().alpha = 0.3f;
				goTable2.GetComponent<UIButton>().enabled = false;
			}
			
			if (mLstTable[3] != 0L)
			{
				goTable3.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[3]);
				goTable3.GetComponent<UISprite>().alpha = 1f;
				goTable3.GetComponent<UIButton>().enabled = true;
			}
			else
			{  
				goTable3.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";   
				goTable3.GetComponent<UISprite>().alpha = 0.3f;
				goTable3.GetComponent<UIButton>().enabled = false;
			}
			
			if (mLstTable[4] != 0L)
			{
				goTable4.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[4]);
				goTable4.GetComponent<UISprite>().alpha = 1f;
				goTable4.GetComponent<UIButton>().enabled = true;
			}
			else
			{   
				goTable4.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";  
				goTable4.GetComponent<UISprite>().alpha = 0.3f;
				goTable4.GetComponent<UIButton>().enabled = false;
			}
			
			if (mLstTable[5] != 0L)
			{
				goTable5.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[5]);
				goTable5.GetComponent<UISprite>().alpha = 1f;
				goTable5.GetComponent<UIButton>().enabled = true;
			}
			else
			{   
				goTable5.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";  
				goTable5.GetComponent<UISprite>().alpha = 0.3f;
				goTable5.GetComponent<UIButton>().enabled = false;
			}
				
			if (mLstTable[6] != 0L)
			{
				goTable6.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= GetGameRange(mLstTable[6]);
				goTable6.GetComponent<UISprite>().alpha = 1f;
				goTable6.GetComponent<UIButton>().enabled = true;
			}
			else
			{  
				goTable6.transform.Find("LabelMoney").gameObject.GetComponent<UILabel>().text= "Chưa mở";   
				goTable6.GetComponent<UISprite>().alpha = 0.3f;
				goTable6.GetComponent<UIButton>().enabled = false;
			}
			
		}
	}
	
	/// <summary>
	/// Builds the range text for a table blind, with both ends formatted through
	/// FormatCurrencyAndRoundUp using 1000 as the second argument. xocdia shows a span up to 1000
	/// times the blind and blackjack a span up to 10 times. For example, a blind of 500 gives the
	/// ends 500 and 500000 for xocdia, or 500 and 5000 for blackjack. Other games show the blind
	/// alone.
	/// </summary>
	private string GetGameRange(long blind)
	{
		string gameCode = RallatorContext.GetInstance().mInfo.currentGameCode;
		if (gameCode.Equals("xocdia"))
		{
			return RallatorUtil.FormatCurrencyAndRoundUp(blind, 1000L) + " - " + RallatorUtil.FormatCurrencyAndRoundUp(blind * 1000, 1000L);
		}
		
		else if (gameCode.Equals("blackjack"))
		{
			return RallatorUtil.FormatCurrencyAndRoundUp(blind, 1000L) + " - " + RallatorUtil.FormatCurrencyAndRoundUp(blind * 10, 1000L);
		}
		else
		{
			return RallatorUtil.FormatCurrencyAndRoundUp(blind, 1000L);
		}
	}
	
	/// <summary>
	/// The six table handlers differ only in the index they use, which is 1 to 6. Each passes that
	/// table's blind as both arguments to JoinRandomTable, or shows a toast when no full range list
	/// has been stored yet.
	/// </summary>
	public void ButtonTable1Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[1], mLstTable[1]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}
	
	
	public void ButtonTable2Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[2], mLstTable[2]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}           
	
	public void ButtonTable3Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[3], mLstTable[3]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}           
	
	public void ButtonTable4Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[4], mLstTable[4]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}           
	
	public void ButtonTable5Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[5], mLstTable[5]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}    
	
	public void ButtonTable6Click()
	{
		if (mLstTable.Count >= CONFIG_SIZE)
		{
			RallatorContext.GetInstance().session.JoinRandomTable(mLstTable[6], mLstTable[6]);
		} 
		else
		{
			ShowToastMessage("Chưa tải được dữ liệu bàn chơi!");
		}
	}    
	
	
	/// <summary>
	/// Static, so other code can also use it with isResume true. It branches on the current game
	/// code, stores the join data in StaticData fields that the target scene reads, and then loads
	/// that scene. tienlenmn, tienlenmndc, lieng, phom, bing and sam all load SceneGame4. An
	/// unlisted game code does nothing.
	/// </summary>
	public static void DoJoinTable(JoinTableResponse proto, bool isResume)
	{
		string currentGameCode = RallatorContext.GetInstance().mInfo.currentGameCode ;
		if (currentGameCode.Equals("tienlenmndc"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;		
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;		
			
			Application.LoadLevel("SceneGame4");
		}
		else if (currentGameCode.Equals("tienlenmn"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;			
			Application.LoadLevel("SceneGame4");

		}
		else if (currentGameCode.Equals("bacaychuong"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			
			// For bacaychuong, proto fields are stored under this game's own meanings: blind is
			// the minimum, maxTo the maximum, chickenKoin the private bet cap and olpTotalQuestion
			// the status.
			StaticData.minChuong = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.maxChuong = proto.maxTo;
			StaticData.maxPrivateBet = proto.chickenKoin;
			StaticData.bacaychuongStatus = proto.olpTotalQuestion;
			// speedType packs three timers as two-digit groups, taken from the lowest digits up.
			// For example, 201530 gives turnTime 30, then flipTime 15, then remainingTime 20.
			// flipTime is stored as the bet time and turnTime as the flip time.
			long speedType = proto.speedType;
			int turnTime = (int)speedType % 100;
			speedType /= 100;
			int flipTime = (int)speedType % 100;
			speedType /= 100;
			int remainingTime = (int)speedType % 100;
			Debug.Log("bacay chuong time = " + flipTime + "  " + turnTime + "   " + remainingTime);
			StaticData.chuongBetTime = flipTime;
			StaticData.chuongFlipTime = turnTime;
			StaticData.chuongRemainingTime = remainingTime;
			StaticData.listPlayer = lstPlayer;
			Application.LoadLevel("SceneGame3CayChuong");
		}
		else if (currentGameCode.Equals("lieng"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			// For lieng, speedType is stored as StaticData.maxTo.
			StaticData.maxTo = proto.speedType;   
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;			
			Application.LoadLevel("SceneGame4");
			
			
		}
		else if (currentGameCode.Equals("phom"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;	
			
			Application.LoadLevel("SceneGame4");
		}
		else if (currentGameCode.Equals("bing"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;	
			
			Application.LoadLevel("SceneGame4");
			
		}
		else if (currentGameCode.Equals("sam"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;			
			Application.LoadLevel("SceneGame4");
			
		}
		else if (currentGameCode.Equals("xocdia"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			// xocdia and roulette store the same fields: chickenKoin becomes the common pot, maxTo
			// the player limit, speedType the time, and olpCurrentQuestionNumber the host.
			StaticData.commonPot = proto.chickenKoin;
			StaticData.maxPlayer = proto.maxTo;
			StaticData.time = proto.speedType;
			StaticData.host = proto.olpCurrentQuestionNumber;
			StaticData.listPlayer = lstPlayer;			
			Application.LoadLevel("SceneGameXocdia");
			
			
		}
		else if (currentGameCode.Equals("roulette"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;		
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.commonPot = proto.chickenKoin;
			StaticData.maxPlayer = proto.maxTo;
			StaticData.time = proto.speedType;
			StaticData.host = proto.olpCurrentQuestionNumber;
			StaticData.listPlayer = lstPlayer;			
			Application.LoadLevel("SceneGameRoulette");
			
			
		}
		else if (currentGameCode.Equals("poker"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;
			StaticData.turn = proto.turn;
			StaticData.commonPot = proto.chickenKoin;
			long maxPlayer = proto.maxTo;
			StaticData.maxPlayer = maxPlayer;
			Application.LoadLevel("ScenePokerGame9");
			
			
		}
		else if (currentGameCode.Equals("xito"))
		{

			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;
			StaticData.turn = proto.turn;
			StaticData.commonPot = proto.chickenKoin;
			long maxPlayer = proto.maxTo;
			StaticData.maxPlayer = maxPlayer;
			Application.LoadLevel("ScenePokerGame9");
			
			
		}else if (currentGameCode.Equals("blackjack") || currentGameCode.Equals("spinblackjack"))
		{
			
			ArrayList lstPlayer = ParseListPlayer(proto, isResume);
			StaticData.isResume = isResume;
			StaticData.tableBlind = proto.blind;
			StaticData.tableName = proto.tableName;
			StaticData.listPlayer = lstPlayer;
			StaticData.turn = proto.turn;
			StaticData.commonPot = proto.chickenKoin;
			long maxPlayer = proto.maxTo;
			StaticData.maxPlayer = maxPlayer;
			StaticData.time = proto.speedType;
			// blackjack and spinblackjack share this setup and differ only in which scene they
			// load.
			Application.LoadLevel(currentGameCode.Equals("spinblackjack") ? "SceneGameSpinBlackjack" : "SceneGameBlackjack");
			
		}
		else if (currentGameCode.Equals("slotmachine1") || currentGameCode.Equals("slotmachine2")
		         || currentGameCode.Equals("slotmachine3"))
		{		

			// The slot machine branches skip ParseListPlayer, so StaticData.listPlayer and
			// isResume are left unchanged. speedType, chickenKoin and turn are stored in
			// bacaychuongStatus, blindOfFreeTurn and lineOfFreeTurn.
			StaticData.maxTo = proto.maxTo;
			StaticData.tableBlind = proto.blind;
			StaticData.bacaychuongStatus = proto.speedType; 
			StaticData.blindOfFreeTurn = proto.chickenKoin;
			StaticData.lineOfFreeTurn = proto.turn; 
			Application.LoadLevel("SceneSlotMachine");
		}
		else if (currentGameCode.Equals("slotmachinepuzzle"))
		{		
			
			StaticData.maxTo = proto.maxTo;
			StaticData.tableBlind = proto.blind;
			StaticData.bacaychuongStatus = proto.speedType; 
			StaticData.blindOfFreeTurn = proto.chickenKoin;
			StaticData.lineOfFreeTurn = proto.turn; 
			Application.LoadLevel("SceneSlotMachineCandyCrush");
		}

	}
	
	
	/// <summary>
	/// This overload treats the join as a fresh one, which also sets StaticData.isResume to false.
	/// </summary>
	public static ArrayList ParseListPlayer(JoinTableResponse proto)
	{
		return ParseListPlayer(proto, false);
	}
		
	/// <summary>
	/// Turns the server's GambPlayer entries into the player class for the current game, keeping
	/// server order. Shared fields go through the constructor, with the integer flags isPlaying and
	/// isHost turned into bools by comparing with 1. Game codes not listed here, such as the slot
	/// machines, return null.
	/// </summary>
	public static ArrayList ParseListPlayer(JoinTableResponse proto, bool isResume)
	{
		StaticData.isResume = isResume;
		string currentGameCode = RallatorContext.GetInstance().mInfo.currentGameCode ;
		// On a resume, the first player in the list is taken to be the local user, and their
		// balance, names, avatar and gender overwrite mInfo before any list is built.
		if (isResume && proto.lstPlayer != null && proto.lstPlayer.Count > 0)
		{
			GambPlayer me = proto.lstPlayer[0];
			RallatorContext.GetInstance().mInfo.balance = me.balance;
			RallatorContext.GetInstance().mInfo.username = me.username;
			RallatorContext.GetInstance().mInfo.screenname = me.screenName;
			RallatorContext.GetInstance().mInfo.imageAvatarName = me.imgAvatar;
			RallatorContext.GetInstance().mInfo.gender = me.gender;
		}
		
		if (currentGameCode.Equals("tienlenmn") || currentGameCode.Equals("tienlenmndc") 
		    || currentGameCode.Equals("sam"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				
				TienlenPlayer tp = new TienlenPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                                     it.isPlaying == 1, it.isHost == 1, it.gender, it.imgAvatar, it.quiter);
				tp.numCardLeft = it.tlNumCardLeft;
				
				tp.desc = it.desc;
				
				lstPLayer.Add(tp);
			}
			return lstPLayer;
		}
		else if (currentGameCode.Equals("bacaychuong"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				BacayPlayer bp = new BacayPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                                 it.isPlaying == 1, it.isHost == 1, it.gender, it.imgAvatar, it.quiter);
				bp.privateBetStatus = it.pokerStatus;
				bp.privateBetMoney = it.pokerMoney;
				bp.blind = it.blind;
				// bacayLstShowCard is used differently by each game: the cards shown here, the
				// card list for bing, poker and xito, and the grouped melds for phom.
				bp.lstShowCardId = it.bacayLstShowCard; 
				
				bp.desc = it.desc;
				
				lstPLayer.Add(bp);
			}
			return lstPLayer;
		}
		else if (currentGameCode.Equals("lieng"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				LiengPlayer lp = new LiengPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                                 it.isPlaying == 1, it.isHost == 1, it.gender, it.imgAvatar, it.quiter);
				lp.mTo = it.blind;
				
				lp.desc = it.desc;
				
				lstPLayer.Add(lp);
			}
			return lstPLayer;
		}
		else if (currentGameCode.Equals("bing"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				
				BasePlayer lp = new BasePlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                               it.isPlaying == 1, it.isHost == 1, it.gender, it.imgAvatar, it.quiter);
				
				lp.desc = it.desc;
				lp.lstCard = it.bacayLstShowCard;
				lp.isUpBo = it.isUpBo ==1;
				lstPLayer.Add(lp);
			}
			return lstPLayer;
		}
		else if (currentGameCode.Equals("phom"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				PhomPlayer tp = new PhomPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                               it.isPlaying == 1, it.isHost == 1,  it.gender, it.imgAvatar, it.quiter);
				tp.lstCardIdDrop = it.phomLstPlayCard;
				tp.lstCardIdCatched = it.phomLstStealCard;
				tp.lstCardIdOnHand = it.phomLstShowCard;
				
				tp.desc = it.desc;
				
				// The flat list uses -1 as a separator between melds. For example,
				// 3,4,5,-1,10,11,12 becomes the groups [3,4,5] and [10,11,12]. A trailing -1
				// leaves no empty last group, but a leading or repeated -1 adds an empty group.
				List<int> lstPhomCard = it.bacayLstShowCard;
				List<List<int>> lstPhom = new List<List<int>>();
				List<int> phom = new List<int>();
				for (int j = 0; j < lstPhomCard.Count; j++) 
				{
					int cardId = lstPhomCard[j];
					if (cardId == -1)
					{
						lstPhom.Add(phom);
						phom = new List<int>();
					}
					else
					{
						phom.Add(cardId);
					}
					// The last group has no -1 after it, so it is added when the loop reaches the
					// final element, and only if it is not empty.
					if (j == lstPhomCard.Count - 1 && phom.Count > 0)
					{
						lstPhom.Add(phom);
					}
				}
				tp.lstPhom = lstPhom;
				
				lstPLayer.Add(tp);
			}
			return lstPLayer;
		}
		else if (currentGameCode.Equals("xocdia") || currentGameCode.Equals("roulette"))
		{
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				XocdiaPlayer xp = new XocdiaPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                                   it.isPlaying == 1, it.isHost == 1,  it.gender, it.imgAvatar, it.quiter);
				
				xp.desc = it.desc;
				lstPLayer.Add(xp);
			}
			return lstPLayer;
		}
		else if ((currentGameCode.Equals("xito") || currentGameCode.Equals("poker")))
		{
			StaticData.isResume = isResume;
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				PokerPlayer tp = new PokerPlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                                 it.isPlaying == 1, it.isHost == 1,  it.gender, it.imgAvatar, it.quiter);
				// serverPos keeps the raw seat number from the server alongside the seat position
				// passed to the constructor.
				tp.serverPos = it.seatPosition;
				tp.pokerMoney = it.pokerMoney;
				tp.currentBlind = it.pokerPotMoney;
				tp.pokerStatus = it.pokerStatus;
				tp.desc = it.desc;
				tp.lstCard = it.bacayLstShowCard;
				lstPLayer.Add(tp);
			}
			return lstPLayer;
		}
		else if ((currentGameCode.Equals("blackjack") || currentGameCode.Equals("spinblackjack")))
		{
			StaticData.isResume = isResume;
			ArrayList lstPLayer = new ArrayList();
			for (int i = 0; i < proto.lstPlayer.Count; i++)
			{
				GambPlayer it = proto.lstPlayer[i];
				BasePlayer tp = new BasePlayer(it.username, it.screenName, it.seatPosition, it.balance, it.balanceVip,
				                               it.isPlaying == 1, it.isHost == 1,  it.gender, it.imgAvatar, it.quiter);
				tp.serverPos = it.seatPosition;
				tp.desc = it.desc;
				lstPLayer.Add(tp);
			}
			return lstPLayer;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Sets the balance. 
	/// </summary>
	/// <param name="balance">Balance.</param>
	public override void SetBalance(long balance)
	{
		// The base class handles the balance first, then the label here shows it formatted with
		// FormatCurrency.
		base.SetBalance(balance);
		goLabelBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(balance);
	}
	public override void SetUnreadMsg(long msg)
	{
		// The count is cast to int and stored in mInfo, so the badge and any other reader of
		// unreadMsg see the same value.
		RallatorContext.GetInstance().mInfo.unreadMsg = (int)msg;
		if (RallatorContext.GetInstance().mInfo.unreadMsg > 0) {
			goInboxNotify.SetActive (true); 
			goInboxNotify.transform.Find ("Label").GetComponent<UILabel> ().text = "" + RallatorContext.GetInstance ().mInfo.unreadMsg; 
		} else {
			goInboxNotify.SetActive (false); 
		}
	}
	
	/// <summary>
	/// Returns true only when the context's disabled list holds an entry equal to the given code. A
	/// null list or no match returns false, and the check is case-sensitive.
	/// </summary>
	protected bool DisableGame(string game)
	{
		if (RallatorContext.GetInstance().lstDisableGame == null)
		{
			return false;
		} 
		for (int i=0;i<RallatorContext.GetInstance().lstDisableGame.Count;i++)
		{	
			if (RallatorContext.GetInstance().lstDisableGame[i].Equals(game))
			{
				return true;
			}
		}
		return false;
	}
	#endregion
	
	/// <summary>
	/// Only sends the request for the current game's help. The reply arrives through OnDispatch,
	/// which shows the help box.
	/// </summary>
	public virtual void ButtonHelpClick()
	{
		// request help
		RallatorContext.GetInstance().session.RequestHelp(RallatorContext.GetInstance().mInfo.currentGameCode);
	}
	
	/// <summary>
	/// Wraps the single text in a one-item list and sends it through AddPiorityMessage, not the
	/// AddMessage path that OnDispatch uses for slide messages.
	/// </summary>
	public override void ShowPanelMarqueeText(string text)
	{
		HomeMessageScript ls = goHomeMess.GetComponent<HomeMessageScript>();
		List<string> lstMsg;
		var lstTmp = new List<string>(); 
		lstTmp.Add(text);
		lstMsg = lstTmp;
		ls.AddPiorityMessage(lstMsg);
	}

	
	
	/// <summary>
	/// Loads every sprite for the top bar, the middle area, the six tables, the background and the
	/// bottom menu through AssetLoader. The child paths, such as "ButtonStore/Sprite", must exist
	/// under goBottomMenu and the other objects. The plain table sprites set here are replaced in
	/// Start when the current game is blackjack.
	/// </summary>
	void OnEnable(){
		base.OnEnable();
		//top
		AssetLoader.GetInstance().SetImage (goBtnInbox, "SlotMachineCommonAtlas", "bt_HopThu");
		AssetLoader.GetInstance().SetImage (goBtnInbox.transform.Find("SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
		AssetLoader.GetInstance().SetImage (goBtnRuler, "SlotMachineCommonAtlas", "bt_LuatChoi");
		AssetLoader.GetInstance().SetImage (goBtnSetting, "SlotMachineCommonAtlas", "bt_CaiDat");
		//mid
		AssetLoader.GetInstance().SetImage (goHomeMess, "SlotMachineCommonAtlas", "Bg_NguoiThang");
		AssetLoader.GetInstance().SetImage (goHomeMess.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "Icin_LoaNguoiThang");
		AssetLoader.GetInstance().SetImage (goBtnBalance, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
		AssetLoader.GetInstance().SetImage (goBtnBalance.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "bt_AddZota");

		AssetLoader.GetInstance().SetImage (goTopMenu, "SlotMachineCommonAtlas", "img_TopMenuBG");
		AssetLoader.GetInstance().SetImage (goBack, "SlotMachineCommonAtlas", "bt_BackSetting");

		AssetLoader.GetInstance().SetImage (goTable1, "TableRangeAtlas", "Ban_1");
		AssetLoader.GetInstance().SetImage (goTable2, "TableRangeAtlas", "Ban_2");
		AssetLoader.GetInstance().SetImage (goTable3, "TableRangeAtlas", "Ban_3");
		AssetLoader.GetInstance().SetImage (goTable4, "TableRangeAtlas", "Ban_4");
		AssetLoader.GetInstance().SetImage (goTable5, "TableRangeAtlas", "Ban_5");
		AssetLoader.GetInstance().SetImage (goTable6, "TableRangeAtlas", "Ban_6");

		AssetLoader.GetInstance().SetImage (goBgr, "BgrHomeAtlas", "BgHome1500x1000");
		//bottom
		AssetLoader.GetInstance().SetImage (goBottomMenu, "SlotMachineCommonAtlas", "img_BottomMenuBG");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonStore").gameObject, "SlotMachineCommonAtlas", "bt_CuaHang");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonStore/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonTicket").gameObject, "SlotMachineCommonAtlas", "bt_VeGiai");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonTicket/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonTicket/SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonLeague").gameObject, "SlotMachineCommonAtlas", "bt_GiaiDau");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonLeague/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonTop100").gameObject, "SlotMachineCommonAtlas", "bt_Top100");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonTop100/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonMission").gameObject, "SlotMachineCommonAtlas", "bt_NhiemVu");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonMission/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonPhone/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_HotLine");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonFb/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_FaceBook");
		AssetLoader.GetInstance().SetImage (goBottomMenu.transform.Find("ButtonFb/Sprite (1)").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
	}
	
}
