/*
 * Base class for game table scenes: it keeps game state flags and a chat history, and opens or
 * closes NGUI popups (menus, bet sliders, chat, top-up, wait timers) by loading prefabs from
 * Resources under a scene object it finds by name. Every popup helper returns silently when its
 * anchor object is missing. Typed chat and quick chat both feed the virtual Player6hChat, while
 * incoming chat from OnDispatch goes through AddChatLog into mLstLogChat and any open chat panel.
 * Subclasses must supply ProcessRequestLeaveTable, which the back key reaches through the
 * GameScriptFactory component.
 */
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;

public abstract class GambCommon : BaseScene
{
	protected abstract void ProcessRequestLeaveTable();
	public const int STATE_BEFORE_START = 1;
	public const int STATE_PLAYING= 2;
	public const int STATE_END_WIN = 3;
	public const int STATE_END_LOOSE = 4;
	
	/// <summary>
	/// Holds one of the STATE_ constants above and is passed to the chat panel when it opens.
	/// </summary>
	public int mGameState = GambCommon.STATE_BEFORE_START;
	public bool regToLeaveTable = false;
	public bool gameLieng9IsPlaying = false;
	public bool reToLeave = false;
	public bool isRegExit = false;
	public GameObject mBoxDefaultChat;
	public GameObject goBoxBottomMenu;
	protected bool mOnBottomMenuShow;
	public List<ChatInfo> mLstLogChat = new List<ChatInfo>();
	public bool mGamePlaying = false;
	protected GambCommon () : base ()
	{
	}

	public override void Start(){
		base.Start ();
		// The quick chat bar's callback goes to Player6hChat, the same method typed chat uses, so
		// one override handles both.
		mBoxDefaultChat = GameObject.Find("GameBottomDefaultChat");
		if (mBoxDefaultChat != null){
			mBoxDefaultChat.GetComponent<GameDefaultChat>().callback = Player6hChat;
		}
		goBoxBottomMenu = GameObject.Find("GameBottomMenu");
	}
	
	public void ShowBottomMenu(bool show){
		if (goBoxBottomMenu != null){
			goBoxBottomMenu.GetComponent<GameBottomMenu>().ShowBottomMenu(show);
		}
	}
	
	public void ShowDefaultChat(bool show, bool win){
		if (mBoxDefaultChat != null){
			mBoxDefaultChat.GetComponent<GameDefaultChat>().ShowDefaultChat(show, win);
		}
	}
	public bool RegExit() {
		// Each call flips the flag, shows the toast for the new value and returns that value, so a
		// false flag becomes true and returns true.
		isRegExit = !isRegExit;
		ShowToastMessage (isRegExit ? "Bạn đã đăng ký rời bàn khi ván chơi kết thúc!" : "Bạn đã huỷ đăng ký rời bàn!");
		return isRegExit;
	}
	public void ShowInGameMenu(PanelInGameMenu.MenuClickDelegate callback){
		GameObject anchor = GameObject.Find ("PanelPopup/AnchorLeft");
		// The panel is renamed to "PanelInGameMenu" after it is created, so this lookup stops a
		// second menu from opening while one exists.
		GameObject instMenu = GameObject.Find ("PanelInGameMenu");
		if (instMenu != null) {
			return;
		}

		if (anchor == null) {
			return;
		}
		
		Object obj = Resources.Load("PanelInGameMenu", typeof(Object));
		GameObject newMenu = NGUITools.AddChild(anchor, (GameObject)obj);
		newMenu.name = "PanelInGameMenu";
		PanelInGameMenu menu = newMenu.GetComponent<PanelInGameMenu>();
		menu.callback = callback;
		// Passes regToLeaveTable so the menu's back button reflects whether leaving the table is
		// already registered.
		menu.SetButtonBackOnRegToLeave (regToLeaveTable);
	}

	public void ShowInGamePokerMenu(PanelInGamePokerMenu.MenuPokerClickDelegate callback){
		Debug.Log("------- Show in game menu 1");
		GameObject anchor = GameObject.Find ("PanelPopup/AnchorLeft");
		
		if (anchor == null) {
			return;
		}
		
		Object obj = Resources.Load("PanelInGamePokerMenu", typeof(Object));
		GameObject newMenu = NGUITools.AddChild(anchor, (GameObject)obj);
		PanelInGamePokerMenu menu = newMenu.GetComponent<PanelInGamePokerMenu>();
		menu.callback = callback;
		Debug.Log("------- Show in game menu 2");
	}

	public void ShowInGameBaucuaMenu1(PanelInGameBaucuaMenu.MenuBaucuaClickDelegate callback, bool checkLeaveTable){
		Debug.Log("------- Show in game menu 1");
		GameObject anchor = GameObject.Find ("PanelPopup/AnchorLeft");
		
		if (anchor == null) {
			return;
		}
		
		Object obj = Resources.Load("PanelInGameBaucuaMenu", typeof(Object));
		GameObject newMenu = NGUITools.AddChild(anchor, (GameObject)obj);
		PanelInGameBaucuaMenu menu = newMenu.GetComponent<PanelInGameBaucuaMenu>();
		menu.callback = callback;
		// Here the leave state comes from the caller's checkLeaveTable argument, not from
		// regToLeaveTable.
		menu.SetButtonBackOnRegToLeaves (checkLeaveTable);
	}

	protected void SetTableInfo(string tableInfo){
		//get table object
		GameObject tableObj = GameObject.Find("LabelTableInfo");
		
		if (tableObj == null){
			return;
		}
		tableObj.GetComponent<UILabel>().text = tableInfo;
	}

	protected void ShowPanelSetBlind(long min, long max, PanelKoinSlider.KoinSelectDelegate callback){
		// Overloads without a title use the default title string and then forward the call.
		ShowPanelSetBlind ("Đặt cược", min, max, callback);
	}
	protected void ShowPanelSetBlind(string strTitle, long min, long max, PanelKoinSlider.KoinSelectDelegate callback){
		GameObject objUiRoot = GameObject.Find("UI Root");
		
		if (objUiRoot == null){
			return;
		}
		Object obj = Resources.Load ("PanelSetBlind", typeof(Object));
		GameObject panel = NGUITools.AddChild(objUiRoot, (GameObject)obj);
		PanelKoinSlider script = panel.GetComponent<PanelKoinSlider>();
		// This variant gives the slider a continuous min..max range, while the overload below
		// gives it a list of fixed values.
		script.SetSliderMinMax (strTitle, min, max, callback);
	}
	protected void ShowPanelSetBlind(string strTitle, List<long> lstFixedValue, PanelKoinSlider.KoinSelectDelegate callback){
		GameObject objUiRoot = GameObject.Find("UI Root");
		
		if (objUiRoot == null){
			return;
		}
		Object obj = Resources.Load ("PanelSetBlind", typeof(Object));
		GameObject panel = NGUITools.AddChild(objUiRoot, (GameObject)obj);
		PanelKoinSlider script = panel.GetComponent<PanelKoinSlider>();
		script.SetSliderFixedValue (strTitle, lstFixedValue, callback);
	}
	
	protected void ShowPanelSetBlind(List<long> lstFixedValue, PanelKoinSlider.KoinSelectDelegate callback){
		ShowPanelSetBlind ("Đặt cược", lstFixedValue, callback);
	}

	//chat
	public void ShowChatInput(int type){
		GameObject objUiRoot = GameObject.Find("UI Root");

		if (objUiRoot == null){
			return;
		}
		Object obj = Resources.Load ("PanelChat", typeof(Object));
		GameObject newPanelChat = NGUITools.AddChild(objUiRoot, (GameObject)obj);
		// AddChatLog later finds the open panel by this name, so renaming it would stop live chat
		// updates.
		newPanelChat.name = "PanelChat";
		PanelChat script = newPanelChat.GetComponent<PanelChat>();
		script.callback = Player6hChat;
		script.SetChatType (type, mGameState);
		// A new panel gets the whole stored history, and later messages arrive one at a time
		// through AddChatLog.
		script.AddLogChat (mLstLogChat);
	}
	/// <summary>
	/// Empty here; subclasses override it to act on chat text from both the chat panel and the
	/// quick chat bar.
	/// </summary>
	public virtual void Player6hChat(string msg){
		
	}
	
	//topup
	public void ShowTopUpPanel(){
		GameObject objUiRoot = GameObject.Find("UI Root");
		
		if (objUiRoot == null){
			return;
		}
		Object obj = Resources.Load ("PanelTopUp", typeof(Object));
		NGUITools.AddChild(objUiRoot, (GameObject)obj);
	}
	
	public void LoadInviteList(){
		RallatorContext.GetInstance().session.RequestListInvite();
	}

	//send request leave game to server
	public void ButtonMenuClick () {
		// goHome is cleared before the subclass's leave handling runs, so that handling sees it as
		// false.
		StaticData.goHome = false;
		ProcessRequestLeaveTable();
	}
    
	public override void OnKeyBack(){
		// Back key handling needs a GameScriptFactory on the same GameObject; without one the key
		// does nothing.
		GameScriptFactory factory = this.gameObject.GetComponent<GameScriptFactory>();
		if (factory!= null) {
			factory.ButtonMenuClick();
		}
	}
	/**
	 * nhan request rep user ngoi bo
	 */
	public void ProcessRequestStandup() {
		RallatorContext.GetInstance ().session.PokerStandUp ();
	}
	
	public bool IsMe(string username){
		if (username == null) {
			return((false));
		}
		// string.Equals is an ordinal, case-sensitive match against the logged-in user's name.
		return (RallatorContext.GetInstance().mInfo.username.Equals(username));
	}
	
	public void AddChatLog(string sender, string message){
		ChatInfo info = new ChatInfo(sender, message);
		// The message is stored even when no chat panel is open, so a panel opened later still
		// shows it.
		mLstLogChat.Add(info);
		
		GameObject panelchat = GameObject.Find ("PanelChat");
		if (panelchat != null) {
			// Only the new entry is sent, because the open panel already holds the earlier
			// history.
			List<ChatInfo> lst = new List<ChatInfo>();
			lst.Add(info);
			panelchat.GetComponent<PanelChat>().AddLogChat(lst);
		}
	}
	
	public override void OnDispatch (KEvent kEvent)
	{
		// The base class handles the event first, and this switch adds handling for two event ids;
		// any other id is ignored here.
		base.OnDispatch (kEvent);
		switch (kEvent.eventId) {
		case 3560:
			// The payload needs at least one integer, shown as formatted currency, and the second
			// string, if present, becomes the info text; a list with one string leaves it empty.
			CommonVectorValue dataResult = (CommonVectorValue)kEvent.dataObject;
			
			List<long> arrAwardsInt = dataResult.lstIntValue;
			List<string> arrAwardsStr = dataResult.lstStringValue;
			string strInfo = string.Empty;
			if (arrAwardsStr.Count > 1){
				strInfo = arrAwardsStr[1];
			}
			
			GameObject objUiRoot = GameObject.Find("UI Root");
			
			if (objUiRoot != null){
				Object obj = Resources.Load ("PanelNoHu", typeof(Object));
				GameObject panel = NGUITools.AddChild(objUiRoot, (GameObject)obj);
				PanelNoHuScript panelScript = panel.GetComponent<PanelNoHuScript>();
				if (panelScript != null){
					panelScript.SetGift(RallatorUtil.FormatCurrency(arrAwardsInt[0]), strInfo);
				}
			}
			//after no hu, update balance
			RallatorContext.GetInstance().session.BoomEventBalance(RallatorContext.GetInstance().mInfo.currentGameCode);
			break;
		case 16:
			CommonVectorValue cmm7 = (CommonVectorValue) kEvent.dataObject;
			
			List<string> lstChatCmd7 = cmm7.lstStringValue;
			// The payload needs at least two strings, sender first and message second.
			string username7 = lstChatCmd7[0];
			string message = lstChatCmd7[1];
			AddChatLog(username7, message);
			
			break;
		}
		
	}

	public void ShowPanelWait(bool show, long timetotal, string title){
		// Remaining time starts equal to the total, so ShowPanelWait(true, 15, "x") calls
		// SetInfo(15, 15, "x").
		ShowPanelWait (show, timetotal, timetotal, title);
	}

	public void ShowPanelWait(bool show, long timetotal, long timeremain, string title){
		if (show) {
			GameObject objUiRoot = GameObject.Find("UI Root");
			
			if (objUiRoot != null){
				Object obj = Resources.Load ("PanelWait", typeof(Object));
				GameObject panel = NGUITools.AddChild(objUiRoot, (GameObject)obj);
				// The name set here is what the hide branch looks up to close the panel.
				panel.name = "PanelWait";
				PanelWait panelScript = panel.GetComponent<PanelWait>();
				if (panelScript != null){
					panelScript.SetInfo(timetotal, timeremain, title);
				}
			}
		} else {
			GameObject temp = GameObject.Find("PanelWait");
			if (temp != null) {
				PanelWait nn = temp.GetComponent<PanelWait>();
				nn.ClosePopup();
			}
		}
	}

	public void ShowPanelWaitNormal(bool show, long timetotal, string title){
		ShowPanelWaitNormal (show, timetotal, timetotal, title);
	}
	
	public void ShowPanelWaitNormal(bool show, long timetotal, long timeremain, string title){
		if (show) {
			GameObject objUiRoot = GameObject.Find("UI Root");
			
			if (objUiRoot != null){
				Object obj = Resources.Load ("PanelWaitNormal", typeof(Object));
				GameObject panel = NGUITools.AddChild(objUiRoot, (GameObject)obj);
				// The normal variant loads a different prefab but also names it "PanelWait", so
				// the hide branch of either method closes a panel opened by the other.
				panel.name = "PanelWait";
				PanelWait panelScript = panel.GetComponent<PanelWait>();
				if (panelScript != null){
					panelScript.SetInfo(timetotal, timeremain, title);
				}
			}
		} else {
			GameObject temp = GameObject.Find("PanelWait");
			if (temp != null) {
				PanelWait nn = temp.GetComponent<PanelWait>();
				nn.ClosePopup();
			}
		}
	}

	/// <summary>
	/// Empty hook that subclasses override to handle the id of a selected card.
	/// </summary>
	public virtual void OnCardSelect(int cardId){
	}
}
