/*
 * A shared base for nine-seat table game scenes: it keeps avatar objects keyed by client seat
 * 0..8, maps server seats to client seats, and routes server events to avatar updates. Start runs
 * the base reset and then SetupLayout, which fills the avatar map that nearly every other method
 * reads. Subclasses supply GetPlayer and GetClientPositionFromUsername, and seat lookups go
 * through them. Host actions, player-info, kick and password panels are spawned from Resources
 * prefabs under "UI Root" and report back through delegates. OnDispatch calls the base handler
 * first, then handles coin, ready-status, play-time and chat events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using rallator.proto;
using Object = UnityEngine.Object;

public abstract class Gamb9Scene : GambCommon{
	//------------MessageConfirm boxId-------
	private const int BOX_CONFIRM_QUIT = 1;
	/// <summary>
	/// Depth for the action-button panel made in SetupLayout.
	/// </summary>
	public const int DEPTH_ACTION_PANEL = 20;
	/// <summary>
	/// Client seat of the local player; chat, balance and click handling treat this seat specially.
	/// </summary>
	public const int POS_6H = 0;

	protected bool mGamePlaying;
	/// <summary>
	/// Guards leaving the table: while true, ProcessRequestLeaveTable asks for confirmation first.
	/// </summary>
	protected bool mMePlaying; //this player clientPos=0 is playing
	/// <summary>
	/// Toggled by host button 5 and set by the play-time event, so it follows the last action from
	/// either source.
	/// </summary>
	protected bool mQuickPlay;
	
	protected EffectPanel mEffect;
	protected ActionButtonGroup mActionBtnGroup;

	protected abstract BasePlayer GetPlayer(int clientPos);

	protected abstract int GetClientPositionFromUsername (string username);//lieng9p: return pos_6h. tienlen: always return 0

	//***************************
	//game position on server is different from client
	//so need mapping table, to convert positions
	protected Hashtable mapServerPosToClientPos = new Hashtable ();

	/// <summary>
	/// Keys are boxed ints 0..8 and values are the "Avatar"+i objects, or null when Find failed.
	/// The Hashtable indexer returns null for a missing key, so seats outside 0..8 make the
	/// null-checking methods return early.
	/// </summary>
	protected Hashtable mapClientPosToAvatar = new Hashtable ();

	/// <summary>
	/// Empty until a subclass sets it; AmIHost and CheckShowHostIcon compare against it.
	/// </summary>
	protected string mHostName = string.Empty;

	protected Gamb9Scene () : base()
	{
	}
	
	public override void Start (){
		base.Start ();//to reset each game scene
		SetupLayout ();
	}

	/// <summary>
	/// Hashtable.Add rejects duplicate keys, so calling this twice on the same map would throw on
	/// key 0.
	/// </summary>
	protected virtual void SetupLayout() {
		//lisst all avatares
		for (int i=0; i<=8; i++) {
			GameObject avatar = GameObject.Find ("Avatar"+i);
			mapClientPosToAvatar.Add (i, avatar);
		}

		if (goBoxBottomMenu != null) {
			// The action panel is built only when the bottom menu exists; otherwise
			// mActionBtnGroup stays null.
			GameObject goPanel = NGUITools.AddChild(goBoxBottomMenu);
			goPanel.name = "PanelGameAction";
			UIPanel panel = goPanel.AddComponent<UIPanel>();
			panel.depth = DEPTH_ACTION_PANEL;
			mActionBtnGroup = goPanel.AddComponent<ActionButtonGroup>();
		}

		// Turn time is 15 seconds by default and 20 for the "lieng9p" game code. The play-time
		// event can replace it later.
		float time = 15.0f;
		if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("lieng9p")) {
			time = 20.0f;
		}
		SetAvatarRunTime (time);

		//refresh event to show time play
		if(StaticData.kEventTimePlay != null) {
			// Replays the stored play-time event so a scene built after that event still applies
			// the mode and turn time.
			OnDispatch(StaticData.kEventTimePlay);
		}
	}

	//update mapping for all positions
	//pos 6h is always 0
	protected virtual void CalculateGamePostionMapping(int serverPosOf6h){
		//declare game position ordinal circle
		int[] lstPos = {0, 1, 2, 3, 4 ,5, 6, 7, 8};
		// Server seat serverPosOf6h becomes client seat 0, and the following server seats become
		// client seats 1..8 in circular order. Example with 3: 3→0, 4→1, … 8→5, 0→6, 1→7, 2→8. A
		// value outside 0..8 leaves the index at 0, which gives the identity mapping.
		int lengPos = lstPos.Length;//lengh won't change
		//from pos 6h, clockwise setup client position table
		int real6hPos = 0;
		int index6hPos = 0;
		for (int i = 0; i<lengPos; i++) {
			int serverPos = lstPos[i];
			if(serverPos==serverPosOf6h){
				real6hPos = serverPos;
				index6hPos = i;
			}
		}

		// Cleared first because the Adds below would throw on keys left over from an earlier call.
		mapServerPosToClientPos.Clear ();
		mapServerPosToClientPos.Add (real6hPos, POS_6H);
		for (int i = 1; i <= lengPos-1; i++) {
			int next6hIndex = index6hPos+i;
			// index6hPos and i are each at most 8, so one subtraction always brings the index back
			// into 0..8.
			if(next6hIndex > lengPos-1){
				next6hIndex -= lengPos;
			}
			int next6hPos = lstPos[next6hIndex];
			
			int clientPos = lstPos[i];
			mapServerPosToClientPos.Add(next6hPos, clientPos);				
		}
	}

	//show player info dialog when click on other player's avatar
	protected void ClickOnAvatar(int clientPos) {
		// Clicking your own avatar opens nothing.
		if (clientPos == POS_6H)
			return;

		BasePlayer bp = GetPlayer(clientPos);
		if (bp != null) {
			GameObject goRootPanel = GameObject.Find("UI Root");
			if (goRootPanel == null) {
				return;
			}

			Object prefabPanel = Resources.Load ("PanelPlayerInfo", typeof(Object));
			GameObject goPanel = NGUITools.AddChild (goRootPanel, (GameObject)prefabPanel);
			GameObject goAvatar = (GameObject) mapClientPosToAvatar [clientPos];
			AvatarScript avat = goAvatar.GetComponent<AvatarScript>();
			Texture2D texture = avat.textureAvt;
			PanelPlayerInfo panelInfo = goPanel.GetComponent<PanelPlayerInfo>();
			// The host flag is passed so the panel can reflect host rights, and chat sent from it
			// goes through Player6hChat.
			panelInfo.SetPlayerInfo(bp, AmIHost(), texture);
			panelInfo.callback = new PanelPlayerInfo.PanelChatDelegate(Player6hChat);
		}
	}
	
	protected virtual void HideAllAvatar() {
		Debug.Log ("--------hide all avatar");
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if(go!=null){	
				go.SetActive(false);
			}
		}
	}

	//count down time when avatar's font displayed.
	protected void SetAvatarRunTime(float time) {
		// Sets the countdown length on every found avatar but does not start it;
		// StartAvatarRunTime does that for one seat.
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if(go!=null){
				AvatarScript avat = go.GetComponent<AvatarScript>();
				avat.SetTotalTimeRun(time);
			}
		}
	}

	//count down time when avatar's font displayed.
	protected void StopAllAvatarRunTime() {
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if(go!=null){
				AvatarScript avat = go.GetComponent<AvatarScript>();
				avat.StopTimeCircle();
			}
		}
	}
	
	//count down time
	protected void StartAvatarRunTime(int clientPos) {
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if(go!=null){
				AvatarScript avat = go.GetComponent<AvatarScript>();
				// Matches on the gamePos stored in the avatar, set by SetAvatarInfo, and not on
				// the map key.
				if(avat.gamePos==clientPos)
				{
					avat.RunTimeCicle();
				}
			}
		}
	}
	
	protected void StopAvatarRunTime(int clientPos) {
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if(go!=null){
				AvatarScript avat = go.GetComponent<AvatarScript>();
				if(avat.gamePos==clientPos)
				{
					avat.StopTimeCircle();
				}
			}
		}
	}

	//override
	protected override void ProcessRequestLeaveTable(){
		// Mid-round, leaving needs a yes in the confirm box, which is handled by ConfirmBoxClose.
		// Otherwise the client leaves at once.
		if (mMePlaying) {
			ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?", "Rời bàn");
		} else {
			//log out m_table
			RallatorContext.GetInstance().session.LeaveTable();//-->receive server RS_CLIENT_OUT
			ShowLoadingBox();

			// Loads the table list right after sending the leave request, without waiting for the
			// server reply.
			Application.LoadLevel("SceneTables");
		}
	}
	
	public void ConfirmBoxClose(int boxId, bool yesClick) 
	{
		// Only the quit box with a yes answer leaves; no, or any other box id, is ignored.
		if(boxId == BOX_CONFIRM_QUIT) {
			if(yesClick) {
				//log out m_table
				RallatorContext.GetInstance().session.LeaveTable();//-->receive server RS_CLIENT_OUT
				ShowLoadingBox();

				Application.LoadLevel("SceneTables");
			}
		}
	}
	//****************************************
	//player's information
	//can consider different submit info form class
	protected void ShowInfoOnAvatar(BasePlayer bp) {
		// Shows the avatar again, since HideAllAvatar and PlayerLeaveTable deactivate it.
		GameObject go = (GameObject) mapClientPosToAvatar [bp.clientPos];
		if (go != null) {
			go.SetActive(true);
			AvatarScript avat = go.GetComponent<AvatarScript>();
			avat.SetAvatarInfo(bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance, bp.vipLevel, bp.gender);
			avat.CheckShowHostIcon(string.Empty);
		}
	}

	//phien ban 3.x: update gia tiền
	protected void setMoneyAvatar(int mapClientPosToAvatars, long money)
	{
		// The parameter is a seat key, not the map itself; a missing seat leaves go null and
		// nothing happens.
		GameObject go = (GameObject) mapClientPosToAvatar [mapClientPosToAvatars];
		if (go != null) {
			go.SetActive(true);
			AvatarScript avat = go.GetComponent<AvatarScript>();
			avat.SetKoin(money);
		}
	}
	//player info phien ban 3x vao day
	public virtual Vector2 GetAvatarScreenPosition(int clientPos) {
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go == null) {
			return new Vector2 (0, 0);
		}
		
		// Returns the avatar's local position in UI units, which AddKoinEffectToPos and
		// AddStateEffectToPos use as a spawn point. A missing avatar gives (0,0).
		return (Vector2) go.transform.localPosition;
	}

	protected virtual void ButtonActionHostClick(int btnId) {
		// Button 4 opens a player-count picker, 3 the password panel, and 5 toggles quick play;
		// other ids do nothing.
		if (btnId == 4) {
			GameObject goRootPanel = GameObject.Find("UI Root");
			if (goRootPanel == null) {
				return;
			}
			
			List<ActionItem> lstActions = new List<ActionItem> ();			
			for (int i=2; i<=4; i++) {
				// The tag is the boxed int count 2, 3 or 4, which SelectionSetPlayerClick unboxes.
				ActionItem actionItem = new ActionItem (-1, i+" người chơi", i);
				lstActions.Add (actionItem);
			}
			
			Object prefabBoxAction = Resources.Load ("PanelSelection", typeof(Object));
			GameObject goBoxAction = NGUITools.AddChild (goRootPanel, (GameObject)prefabBoxAction);
			PanelSelection panelSelection = goBoxAction.GetComponent<PanelSelection>();
			panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionSetPlayerClick);
			panelSelection.SetListActionItem ("Số người chơi", lstActions);
		} else {
			if(btnId == 3) {
				GameObject goRootPanel = GameObject.Find("UI Root");
				if (goRootPanel == null) {
					return;
				}
				
				Object prefabPanel = Resources.Load ("PanelPassword", typeof(Object));
				GameObject goPanel = NGUITools.AddChild (goRootPanel, (GameObject)prefabPanel);
				PanelPassword panelPassword = goPanel.GetComponent<PanelPassword>();
				panelPassword.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordSet);
				panelPassword.SetTitle("Mật khẩu");
			}
			else if (btnId == 5) {
				// Flipped locally before it is sent, so the flag reflects the request rather than
				// a server answer.
				mQuickPlay = !mQuickPlay;
				RallatorContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
			}
		}
	}
	
	protected void ShowHostActionMenu() {
		GameObject goAncor = GameObject.Find("PanelPopup/AnchorRight");
		if (goAncor == null) {
			return;
		}
		
		Object prefabBoxMenu = Resources.Load ("PanelHostMenu", typeof(Object));
		GameObject goBoxMenu = NGUITools.AddChild (goAncor, (GameObject)prefabBoxMenu);
		PanelHostMenu panelMenu = goBoxMenu.GetComponent<PanelHostMenu>();
		panelMenu.callback = new PanelHostMenu.HostMenuClickDelegate(ButtonActionHostClick);
	}

	//client player leave table
	public virtual void PlayerLeaveTable(int clientPos) {
		// The countdown is stopped before the avatar is cleared and hidden.
		StopAvatarRunTime (clientPos);
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go != null) {
			AvatarScript avat = go.GetComponent<AvatarScript>();
			avat.ClearAvatar();
			go.SetActive(false);
		}
	}

	//host player display
	protected virtual void CheckShowHostIcon() {
		foreach (GameObject go in mapClientPosToAvatar.Values) {
			if (go == null)
				continue;
			AvatarScript avat = go.GetComponent<AvatarScript>();
			avat.CheckShowHostIcon(mHostName);
		}
	}

	//player ready display
	protected bool AmIHost() {
		if (RallatorContext.GetInstance().mInfo.username == mHostName)
			return true;
		return false;
	}

	protected virtual void PlayerChangeReadyStatus(string username, bool ready) {
		// Ready marks change only between rounds; updates during play are dropped.
		if (mGamePlaying)
			return;

		int clientPos = GetClientPositionFromUsername(username);
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go == null)
			return;
		AvatarScript avat = go.GetComponent<AvatarScript>();
		avat.SetReady(ready);
	}

	protected void SetNameOnAvatar(string username) {
		int clientPos = GetClientPositionFromUsername(username);
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go == null)
			return;
		AvatarScript avat = go.GetComponent<AvatarScript>();
		avat.SetNameOnAvatar();
	}

	protected void SetStatusOnAvatar(string username, string strStt) {
		int clientPos = GetClientPositionFromUsername(username);
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go == null)
			return;
		AvatarScript avat = go.GetComponent<AvatarScript>();
		avat.SetStatus(strStt);
	}
	
	public virtual void UpdatePlayerBalance(int clientPos, long balance) {
		GameObject go = (GameObject) mapClientPosToAvatar [clientPos];
		if (go == null)
			return;
		AvatarScript avat = go.GetComponent<AvatarScript>();
		avat.SetKoin(balance);

		// Keeps the player model's balance in step with the label.
		BasePlayer chaythu = GetPlayer (clientPos);
		if(chaythu!=null)
			chaythu.balance = balance;
		// Only seat 0 also updates the account balance kept in RallatorContext.
		if(clientPos==POS_6H)
			RallatorContext.GetInstance().mInfo.balance = balance;
	}
	
	//START set password
	protected void TablePasswordSet(string pwd) {
		RallatorContext.GetInstance().session.SetTablePwd(pwd);
	}
	
	protected void SelectionSetPlayerClick(object tag) {
		// The cast assumes a boxed int tag, which is what ButtonActionHostClick supplies.
		int numPlayer = (int) tag;
		RallatorContext.GetInstance().session.SetNumPlayer(numPlayer);
	}
	
	//invite play
	protected void SelectionKickPlayerClick(object tag) {
		string userName = (string) tag;
		RallatorContext.GetInstance().session.KickPlayer(userName);
	}
	
	protected void ShowKickDialog(ArrayList lstPlayer) {
		if (lstPlayer == null || lstPlayer.Count == 0)
			return;
		
		GameObject goRootPanel = GameObject.Find("UI Root");
		if (goRootPanel == null) {
			return;
		}
			
		List<ActionItem> lstActions = new List<ActionItem> ();
		// Each element is cast to BasePlayer, so a list holding other types would throw here.
		foreach (BasePlayer bp in lstPlayer) {
			string strname = bp.screenName;
			// The local user is left out, and an empty or null screen name falls back to the
			// username.
			if(bp.username == RallatorContext.GetInstance().mInfo.username) {
				continue;
			}

			if(strname == null || strname == string.Empty){
				strname = bp.username;
			}
			// The username is the tag, and SelectionKickPlayerClick sends it to the session.
			ActionItem actionItem = new ActionItem (-1, strname, bp.username);
			lstActions.Add (actionItem);
		}

		// No panel opens when only the local user was in the list.
		if (lstActions.Count == 0) {
			return;
		}

		Object prefabBoxAction = Resources.Load ("PanelSelection", typeof(Object));
		GameObject goBoxAction = NGUITools.AddChild (goRootPanel, (GameObject)prefabBoxAction);
		PanelSelection panelSelection = goBoxAction.GetComponent<PanelSelection>();
		panelSelection.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionKickPlayerClick);
		panelSelection.SetListActionItem ("Mời chơi", lstActions);
	}
	//END set password
	//****************************

	public override void Player6hChat(string msg) {
		base.Player6hChat(msg);

		if (mEffect != null) {
			// The local player's chat bubble is drawn here, which is why the cmd_chat handler
			// skips POS_6H.
			mEffect.AddChatToPos(POS_6H, msg);
		}
	}

	public override void OnDispatch (KEvent kEvent)
	{
		// Base handling runs first so shared events are processed before the cases below.
		base.OnDispatch (kEvent);
		
		switch (kEvent.eventId) {
			//messages related to GUI
			
			case EventId.cmd_update_koins:		{				
				CommonVectorValue gdr = (CommonVectorValue) kEvent.dataObject;			
				List<long> netLstIntValue = gdr.lstIntValue;
				// Expects at least two values: index 0 is the balance and index 1 the VIP balance.
				// Both are stored in the context before seat 0 is refreshed.
				long _gold = netLstIntValue[0];
				long _goldVip = netLstIntValue[1];
				
				RallatorContext.GetInstance().mInfo.balance = _gold;
				RallatorContext.GetInstance().mInfo.balanceVip = _goldVip;
				
				UpdatePlayerBalance(POS_6H, RallatorContext.GetInstance().mInfo.GetBalance());
			}break;
			
			case EventId.cmd_update_koins_fail:
			case EventId.cmd_join_table_fail: {
				CommonString csString = (CommonString)kEvent.dataObject;
				ShowToastMessage(csString.value);
				break;
			}
				
			//GmHostChangeReadySrvReceiver.cs
			case EventId.cmd_host_change_ready_status:		{
				CommonVectorValue gdr = (CommonVectorValue) kEvent.dataObject;
				List<long> netLstIntValue = gdr.lstIntValue;
				List<string> netLstStringValue = gdr.lstStringValue;
				
				// The loop count comes from the int list, so the string list must be at least as
				// long. A value of 1 means ready and anything else means not ready.
				long count = netLstIntValue.Count;
				for (int i = 0; i < count; i++) {
					string uName = netLstStringValue[i];
					int isready = (int)netLstIntValue[i];
					PlayerChangeReadyStatus(uName, isready == 1);
				}
			}
				break;
			//PlayerSetTimeToPlayWithSrvReceiver
			case EventId.cmd_time_request_play_congfirm:{
				CommonVectorValue gdr = (CommonVectorValue) kEvent.dataObject;
				List<long> netLstIntValue = gdr.lstIntValue;
				
				long mode = netLstIntValue[0];
				long playTime = netLstIntValue[1];
				// Mode 1 means quick play and any other mode means normal play. playTime becomes
				// the new countdown length for every avatar.
				if (mode == 1) {
					ShowToastMessage("Chế độ chơi nhanh, " + playTime + "s/lượt");
					mQuickPlay = true;
				}
				else {
					ShowToastMessage("Chế độ chơi thường, " + playTime + "s/lượt");
					mQuickPlay = false;
				}
				
				SetAvatarRunTime(playTime);
			}
				break;
				//GmChatTextWsRcv.cs
			case EventId.cmd_chat:		{
				CommonVectorValue gdr = (CommonVectorValue) kEvent.dataObject;
				List<string> netLstStringValue = gdr.lstStringValue;
				
				string username = netLstStringValue[0];
				string msg = netLstStringValue[1];
				
				int clientPos = GetClientPositionFromUsername(username);
				
				//chat action to others
				if(msg.StartsWith("Action_") && msg.Contains("@")){
					// The message is split at the first "@": "Action_x@bob" gives the action
					// "Action_x" and the target "bob", whose seat comes from the subclass lookup.
					int idx = msg.IndexOf("@");
					string strAction = msg.Substring(0, idx);
					string strOtherUser = msg.Substring(idx+1, msg.Length-idx-1);
					Debug.Log("chat action = " + strAction + " " + strOtherUser);
					
					//process action
					int otherClientPos = GetClientPositionFromUsername(strOtherUser);
					if (mEffect != null)
						mEffect.AddChatAction(clientPos, otherClientPos, strAction);
				}
				//chat normal
				else{
					// Plain chat from the local seat is skipped here because Player6hChat already
					// showed it.
					if (mEffect != null && clientPos != POS_6H) {
						mEffect.AddChatToPos (clientPos, msg);
					}
				}
			}break;
		}
	}

	public void AddKoinEffectToPos(int clientPos, long koin, float yOffset) {
		// Zero amounts show no label; positive amounts use the yellow prefab and negative ones the
		// grey prefab.
		if (koin == 0)
			return;

		string chatFx = (koin >= 0) ? "LabelKoinYellow2" : "LabelKoinGrey";
		Object prefabKoin = Resources.Load(chatFx, typeof(Object));
		GameObject goKoin = NGUITools.AddChild (gameObject, (GameObject) prefabKoin);
		LabelKoinScript labScript = goKoin.GetComponent<LabelKoinScript>();
		
		labScript.SetKoin (koin);
		
		Vector2 dPosition = GetAvatarScreenPosition (clientPos);
		
		float xFrom = dPosition.x;
		float xTo = xFrom;
		// The label floats from 80 units below the avatar to 80 above, with x fixed.
		float yFrom = dPosition.y - 80;
		float yTo = dPosition.y + 80;
		
		float minBorder = 10;
		Vector2 size = labScript.GetLabelSize ();
		float width = size.x;
		float height = size.y;
		// The UI is treated as 720 units tall, with width 720 × aspect. At 16:9 that is 1280 wide,
		// so x must lie within ±640 less half the label width and the 10-unit border.
		float screenH = 720f;
		float screenW = 720f * UICamera.mainCamera.aspect;
		
		// Example at 16:9 with a label 100 wide: an avatar at x = -600 gives -600-50-10 < -640, so
		// xFrom and xTo are moved to -580.
		if (xFrom - width/2 - minBorder < -screenW/2) {
			xFrom = -screenW/2 + width/2 + minBorder;
			xTo = xFrom;
		}
		if (xFrom + width/2 + minBorder > screenW/2) {
			xFrom =  screenW/2 - width/2 - minBorder;
			xTo = xFrom;
		}
		// Example with a label 40 tall: an avatar at y = -300 gives yFrom = -380 and yTo = -220.
		// The lowest allowed value is -360+20+10 = -330, so yFrom becomes -330 and yTo stays -220.
		if (yFrom - height/2 - minBorder < -screenH/2)
			yFrom = -screenH/2 + height/2 + minBorder;
		if (yFrom + height/2 + minBorder > screenH/2)
			yFrom =  screenH/2 - height/2 - minBorder;
		
		if (yTo - height/2 - minBorder < -screenH/2)
			yTo = -screenH/2 + height/2 + minBorder;
		if (yTo + height/2 + minBorder > screenH/2)
			yTo =  screenH/2 - height/2 - minBorder;
		
		// The offset is added after clamping, so a large yOffset can push the label past the
		// border.
		yFrom += yOffset;
		yTo += yOffset;
		
		labScript.Move (new Vector2 (xFrom, yFrom), new Vector2 (xTo, yTo));
	}

	//小
	public virtual void AddStateEffectToPos(int clientPos, string state)
	{		
		//add small bom on avatar
		Object prefabKoin = Resources.Load("SpriteEffectSmall", typeof(Object));
		// Parented to this scene object and placed 50 units above the avatar. The sprite name
		// comes from the state string, and 6 is passed as the effect's count time.
		GameObject goBom = NGUITools.AddChild (gameObject, (GameObject) prefabKoin);

		Vector2 dPosition = GetAvatarScreenPosition (clientPos);
		float xpos = dPosition.x;
		float ypos = dPosition.y + 50;
		EffectSpriteScript boomScript = goBom.GetComponent<EffectSpriteScript>();
		boomScript.SetPostion (new Vector2 (xpos, ypos));
		boomScript.SetSpriteName(state);
		boomScript.BigBoomCountTime (6);
	}

}
