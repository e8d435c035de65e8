/*
 * Shows a popup listing the top VIP players, with a detail area for one chosen player. Start waits
 * briefly and then requests the VIP list. The reply comes back through Dispatch and goes to
 * SetDataForTopLevel. That method shows the first player's details once and appends one clickable
 * cell per player under the cells already shown. Clicking a cell shows that player's details.
 * RequestListTopLevel destroys the cells, clears both lists and resets onFirst before asking for
 * another list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PanelTopVipScript : PopupBase{

	#region
	/// <summary>
	/// Vertical spacing between consecutive cells, in panel units.
	/// </summary>
	private const float H_CELL = 106f;
	public GameObject goScrollTopLevel;
	public GameObject goName;
	public GameObject goId;
	public GameObject goXu;
	public GameObject goGold;
	public GameObject goTextuteAvt;
	public GameObject goAvatar;

	/// <summary>
	/// Users already placed, kept in step with mLstGoUserLevel; its count sets where the next batch
	/// of cells begins.
	/// </summary>
	private List<rallator.proto.User> mListUserLevel = new List<rallator.proto.User>();
	private List<GameObject> mLstGoUserLevel = new List<GameObject>();

	List<string> mLstGame = new List<string>();
	List<GameObject> mLstBtnGame = new List<GameObject>();
	/// <summary>
	/// Stays true until a reply with at least one user has filled the detail area.
	/// </summary>
	bool onFirst = true;
	#endregion

	public PanelTopVipScript(){
		
	}

	void Start(){
		StartCoroutine( GetData() );
	}

	IEnumerator GetData(){
		// The request is sent only after this delay, and its reply arrives later as a
		// GAME_TOP_USER event through Dispatch.
		yield return new WaitForSeconds(0.3f);
		RallatorContext.GetInstance().session.RequestTopVip();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Dispatch(KEvent kEvent){
		// Only GAME_TOP_USER is handled; every other event id is ignored.
		switch(kEvent.eventId){
			case NetworkKEvent.GAME_TOP_USER:
			{
				rallator.proto.GameTopUser gameTopUser = (rallator.proto.GameTopUser) kEvent.dataObject;
				SetDataForTopLevel(gameTopUser);
			}
				break;
		}
	}

	protected void ShowPlayerInfo(rallator.proto.User user)
	{
		goId.GetComponent<UILabel>().text = user.screenName;
		// Clears the previous avatar so it is not shown while the new image loads.
		goTextuteAvt.GetComponent<UITexture>().mainTexture = null;
		StartCoroutine( RallatorUtil.LoadImage(goTextuteAvt, user.imgAvatar) );
		if(goAvatar != null)
		{
		    // Only genders 0, 1 and 2 change the sprite; any other value leaves the previous
		    // player's sprite in place.
		    if(user.gender == 0)
		    {
		        goAvatar.GetComponent<UISprite>().spriteName = "avatar_none";

		    }else if (user.gender == 1)
		    {
		        goAvatar.GetComponent<UISprite>().spriteName = "avatar_boy";
   
		    }else if (user.gender == 2)
		    {
		        goAvatar.GetComponent<UISprite>().spriteName = "avatar_girl";
   
		    }
		}

		goName.GetComponent<UILabel>().text = user.screenName;
		goId.GetComponent<UILabel>().text = "ID: " + user.username;
		goXu.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(user.balance);
		goGold.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(user.balancevip);
	}

	protected void SetDataForTopLevel(rallator.proto.GameTopUser gameTopUser)
	{
		// Replies for any game name other than "vip" are dropped without changing the list.
		if(!gameTopUser.gameName.Equals("vip"))
		{
			return;
		}

		// An empty list leaves onFirst true, so the next non-empty reply still fills the detail
		// area.
		if(onFirst && gameTopUser.lstUser.Count > 0)
		{
			ShowPlayerInfo(gameTopUser.lstUser[0]);
			onFirst = false;
		}

		UIPanel panel = goScrollTopLevel.GetComponent<UIPanel>();
		var hView = panel.GetViewSize().y;
		// Y is measured from the panel centre. For a 600-unit view, topY = 300 - 53 = 247. With 2
		// cells already shown, startY = 247 - 2*106 = 35, so the new batch continues right below
		// them.
		float topY = hView/2 - H_CELL/2;
		float startY = topY - mListUserLevel.Count*H_CELL;
		float startX = 0.0f;
		
		foreach(rallator.proto.User user in gameTopUser.lstUser)
		{
			
			
			var prefabReg = Resources.Load("CellPlayerTopRich",typeof(UnityEngine.Object));
			GameObject tableCell = null;
			tableCell = (NGUITools.AddChild(goScrollTopLevel, (GameObject)prefabReg ));
			CellTopRich cellScript = tableCell.GetComponent<CellTopRich>();
			// Rank is the number of cells created so far, so ranks start at 0 and carry on across
			// batches.
			int rank = mLstGoUserLevel.Count;
			cellScript.SetUserGameInfo(user, rank);
			cellScript.SetPosition(new Vector2(startX,startY));
			
			ButtonBaseScript btn = tableCell.GetComponent<ButtonBaseScript>();
			// Every cell reports clicks to TableCellPlayerLevelClick, which reads the user back
			// from the cell.
			btn.callback =  new ButtonBaseCallback(TableCellPlayerLevelClick);
			
			startY -= H_CELL;
			
			mLstGoUserLevel.Add(tableCell);
			
		}
		// Added after the loop so mListUserLevel.Count matches the cell count for the next batch's
		// startY.
		mListUserLevel.AddRange(gameTopUser.lstUser);
		
		// Each batch starts its own delayed pass, and that pass goes over all cells, not just the
		// new ones.
		StartCoroutine(DelayFirstLoadAvatarLevel());
	}
	
	/// <summary>
	/// After half a second, loads avatars for active cells only; the mIsLoadAvtImage check stops
	/// repeat loads when several passes overlap.
	/// </summary>
	IEnumerator DelayFirstLoadAvatarLevel()
	{
 		yield return new WaitForSeconds(0.5f);
 		foreach(GameObject go in mLstGoUserLevel)
		{		
			if(go.activeSelf)
			{
                CellTopRich script = go.GetComponent<CellTopRich>();
                if(!script.mIsLoadAvtImage)
                    script.LoadAvatarImage();
			}
		}
	}
	
	public void TableCellPlayerLevelClick(GameObject go)
	{
		CellTopRich script = go.GetComponent(typeof(CellTopRich)) as CellTopRich;
		rallator.proto.User user = script.protoUser;
		Debug.Log("------- Click on player "+user.username);
		
		ShowPlayerInfo(user);
	}


	private void ButtonGameClick(System.Object tag)
	{
		// The tag must be a string game code. The matching toggle is switched on and all others
		// off before the new list is requested.
		string gameCode = (string)tag;
		Debug.Log("---- Click on: "+gameCode);
		foreach(GameObject g in mLstBtnGame)
		{
			ButtonToggle script = g.GetComponent<ButtonToggle>();
			string tmp = (string)script.mTag;
			Debug.Log("gamecode = "+gameCode+" tmp ="+tmp);
			if(gameCode.Equals(tmp))
			{
				script.SetOn();
			}
			else
			{
				script.SetOff();
			}
		}
		RequestListTopLevel(gameCode);
	}
	
	public void RequestListTopLevel(string gameCode)
	{
		// Destroy takes effect at the end of the frame, so the children are still present while
		// this loop runs.
		foreach (Transform child in goScrollTopLevel.transform) {
			GameObject.Destroy(child.gameObject);
		}
		
		mListUserLevel.Clear();
		mLstGoUserLevel.Clear();
		
		RallatorContext.GetInstance().session.RequestTopLevel(gameCode);
		// Reset so the next accepted reply shows its first player in the detail area.
		onFirst = true;
	}
	
}
