/*
 * Shows another player's profile, either from an in-room BasePlayer or from a User proto. The
 * action buttons send "Action_N_start@username" through the session chat, and also to the callback
 * when one is set. Actions 2, 4, 6 and 7 require the local player's VIP level to be above Thuong.
 * Every button closes the popup.
 */
using UnityEngine;

public class PanelPlayerInfo : PopupBase {

    private BasePlayer mPlayer;
    private rallator.proto.User mUserProto;
	public GameObject goMakeFriend ;
	public GameObject btnKick;
    public GameObject goVip;
    private string username = string.Empty;
    private bool isMute = false;
    public delegate void PanelChatDelegate(string msg);
    public PanelChatDelegate callback;
    private static float mLastTimeSendMakeFriend = 0;

    public void SetPlayerInfo(BasePlayer player, bool amIHost, Texture2D textureAvt)
    {
        UILabel labelUsername = transform.Find("Box/LabelName").GetComponent<UILabel>();
        UILabel labelMoney = transform.Find("Box/LabelKoin").GetComponent<UILabel>();
        UILabel labelMoneyChip = transform.Find("Box/LabelChip").GetComponent<UILabel>();
        UILabel labelMessage = transform.Find("Box/LabelPlaying").GetComponent<UILabel>();

       
        // Kick is hidden for non-hosts. It is never activated here, so for hosts its visibility
        // comes from the prefab.
        if (!amIHost)
        {
            btnKick.SetActive(false);
        }
        mPlayer = player;
        username = mPlayer.username;

		// The username is shown when the screen name is null or empty.
		string screenname = player.screenName;
		if(screenname ==null || screenname == string.Empty){
			screenname = player.username;
		}
		
		labelUsername.text = screenname;

        Debug.Log("Balance Chip =" + player.balanceChip);
        labelMoney.text = RallatorUtil.FormatCurrency(player.balance);
        labelMoneyChip.text = RallatorUtil.FormatCurrency(player.balanceChip);
        labelMessage.text = "Đang chơi: "+RallatorUtil.GetGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode);

        // A null texture keeps the prefab's image. Otherwise a rounded version from RallatorUtil
        // is shown.
        if (textureAvt != null)
        {
			UITexture textureAvatar = transform.Find("Box/TextureAvt").GetComponent<UITexture>();
			textureAvatar.mainTexture = RallatorUtil.CalculateRoundTexture(textureAvt);
        }

		RallatorUtil.SetVip(goVip, player.vipLevel);
        SetAvatar(player.gender);

		// During VIP play the coin balance label and its icon are hidden.
		if (RallatorUtil.IsPlayingVip ()) {
			
			transform.Find("Box/LabelKoin").gameObject.SetActive(false);
			transform.Find("Box/SpriteKoin").gameObject.SetActive(false);
		} 
    }

	public void HideBtnMakeFriend(){
		goMakeFriend.SetActive (false);

	}

    /// <summary>
    /// Shows the game being played when gameName is non-empty. Otherwise online == 1 shows the
    /// online text and any other value shows offline. Kick is always hidden in this overload.
    /// </summary>
    public void SetPlayerInfo(rallator.proto.User proto, Texture2D textureAvt)
    {

        UILabel labelUsername = transform.Find("Box/LabelName").GetComponent<UILabel>();
        UILabel labelMoney = transform.Find("Box/LabelKoin").GetComponent<UILabel>();
        UILabel labelMoneyVip = transform.Find("Box/LabelVip").GetComponent<UILabel>();
        UILabel labelMoneyChip = transform.Find("Box/LabelChip").GetComponent<UILabel>();
        UILabel labelMessage = transform.Find("Box/LabelPlaying").GetComponent<UILabel>();
		if (!proto.gameName.Equals (string.Empty)) {

			labelMessage.text = "Đang chơi: " + RallatorUtil.GetGameTitleFromCode (proto.gameName);
		} else {
			if(proto.online == 1){
				labelMessage.text = "Đang online";
			}else{
				labelMessage.text = "Đang offline";
			}

		}

		RallatorUtil.SetVip(goVip, proto.god);
        SetAvatar(proto.gender);
        btnKick.SetActive(false);

        mUserProto = proto;
        username = mUserProto.username;

		string screenname = proto.screenName;
		if(screenname ==null || screenname == string.Empty){
			screenname = proto.username;
		}

		labelUsername.text = screenname;
        labelMoney.text = RallatorUtil.FormatCurrency(proto.balance);
        // The chip label shows balancevip here, while the BasePlayer overload shows balanceChip.
        labelMoneyChip.text = RallatorUtil.FormatCurrency(proto.balancevip);
        if (textureAvt != null)
        {
            UITexture textureAvatar = transform.Find("Box/TextureAvt").GetComponent<UITexture>();
            textureAvatar.mainTexture = RallatorUtil.CalculateRoundTexture(textureAvt);
        }
    }

	/// <summary>
	/// Returns silently if the avatar sprite child is missing. A gender of 0 selects the "none"
	/// sprite, and any other value that is not Male or Female leaves the sprite unchanged.
	/// </summary>
	void SetAvatar(int gender){
		Transform trans = transform.Find("Box/SpriteAvatar");
		if(trans == null)
			return;

		if(gender == 0){
			trans.GetComponent<UISprite>().spriteName = "avatar_none";
		}else if(gender == (int)RallatorDefine.Gender.Male){
			trans.GetComponent<UISprite>().spriteName = "avatar_boy";
		}else if(gender == (int)RallatorDefine.Gender.Female){
			trans.GetComponent<UISprite>().spriteName = "avatar_girl";
			Debug.Log("gender girl");
		}

	}

	/// <summary>
	/// Same as the three-argument overload with no avatar texture.
	/// </summary>
	public void SetPlayerInfo(BasePlayer player,bool amIHost )	{
        SetPlayerInfo(player, amIHost, null);
	}
    
	public void ButtonCloseClick()
	{
		ClosePopup();
	}
    
	/// <summary>
	/// Uses the BasePlayer when one was set and falls back to the proto, so whichever SetPlayerInfo
	/// overload ran decides the target.
	/// </summary>
	public void ButtonMakeFriendClick() {
		if(mPlayer != null) {
			RallatorContext.GetInstance().session.MakeFriend(mPlayer.username);
		}
		else if(mUserProto != null) {
			RallatorContext.GetInstance().session.MakeFriend(mUserProto.username);
		}
		ClosePopup ();
	}
	
	public void ButtonKickClick() {
		if(mPlayer != null) {
			RallatorContext.GetInstance().session.KickPlayer(mPlayer.username);
		}
		ClosePopup();
	}

	/// <summary>
	/// For a username "abc" the message is "Action_1_start@abc". The local callback runs before the
	/// session sends it.
	/// </summary>
	public void ButtonAction_1_Click(){
		string msg = "Action_1_start@"+username;

		if(callback != null )
			callback(msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}

	/// <summary>
	/// Without VIP a toast is shown, the popup closes and nothing is sent.
	/// </summary>
	public void ButtonAction_2_Click(){
		if(!checkvip())
		{
			ShowToastMessage("Lên VIP để sử dụng bạn nhé!");
			ClosePopup();
			return;
		}
		string msg = "Action_2_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}

	public void ButtonAction_3_Click(){
		string msg = "Action_3_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}

	public void ButtonAction_4_Click(){
		if(!checkvip())
		{
			ShowToastMessage("Lên VIP để sử dụng bạn nhé!");
			ClosePopup();
			return;
		}
		string msg = "Action_4_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}

	public void ButtonAction_5_Click(){
		string msg = "Action_5_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}
	public void ButtonAction_6_Click(){
		if(!checkvip())
		{
			ShowToastMessage("Lên VIP để sử dụng bạn nhé!");
			ClosePopup();
			return;
		}
		string msg = "Action_6_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}
	public void ButtonAction_7_Click(){
		if(!checkvip())
		{
			ShowToastMessage("Lên VIP để sử dụng bạn nhé!");
			ClosePopup();
			return;
		}
		string msg = "Action_7_start@"+username;
		Debug.Log ("chat = "+ ((callback==null)?"null":"not null"));
		if(callback != null )
			callback( msg);
		RallatorContext.GetInstance().session.SendChatMessage(msg);
		ClosePopup ();
	}
	/// <summary>
	/// Checks the local player's VIP level from the context, not the viewed player's. It must be
	/// strictly greater than Thuong.
	/// </summary>
	private bool checkvip()
	{
		if(RallatorContext.GetInstance().mInfo.vipLevel>(int)RallatorDefine.VipLevel.Thuong)
			return true;
		return false;
	}
}
