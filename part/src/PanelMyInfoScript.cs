/*
 * Shows the logged-in player's own profile. Start asks the session for the user's data, and the
 * reply comes back through Dispatch, which fills the labels, the VIP progress bar and a column of
 * per-game cells. An avatar upload is handed to the Android activity. Its JSON result returns
 * through AndroidReceiveUploadedAvatar, or through IosReceiveUploadedAvatar via PlayerPrefs, and
 * both go to ParseDataUpload. ParseDataUpload sets hasChange, and ClosePopup reports that flag to
 * the listener. The password and phone buttons close this popup after acting.
 */
using UnityEngine;
using SimpleJSON;

public class PanelMyInfoScript : PopupBase {
	public GameObject goTextuteAvt;
	public GameObject goBtnChangeAvatar;
	public GameObject goBtnChangePwd;
	public GameObject goDefaultAvatar;
	public GameObject goNextVip;
    public GameObject goScreenName;
    public GameObject goId;
    public GameObject goBalance;
    public GameObject goRank;
    public GameObject goNextVipTitle;
    public GameObject goNextVipDesc;
    public GameObject goVip;
    public GameObject goPercent;
    public GameObject goProgress;
    public GameObject goLabelPhone;
    public GameObject goBtnPhone;

    public GameObject goArchiScroll;
    private rallator.proto.User mUserProto;
	/// <summary>
	/// Becomes true whenever ParseDataUpload runs, whatever the status. ClosePopup passes it to the
	/// listener so the caller knows whether to refresh.
	/// </summary>
	private bool hasChange = false;

	// Use this for initialization
	void Start () {
		// The request only sends. The panel fills in later, when Dispatch receives event 133 for
		// this username from the shared context.
		RallatorContext.GetInstance().session.RequestUserInfo(RallatorContext.GetInstance().mInfo.username);
		// Runs after the request is sent, so the buttons are hidden before any reply arrives.
		checkHideChange();
	}

	void OnEnable()	{
		// Runs every time the panel becomes active and re-assigns each sprite. Every path is
		// relative to this object and must exist, because Transform.Find returns null for a
		// missing child and the following .gameObject access would throw.
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject,"BgrHomeAtlas","BgHome1500x1000");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopRight/ButtonInbox").gameObject,"SlotMachineCommonAtlas","bt_HopThu");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopRight/ButtonRuler").gameObject,"SlotMachineCommonAtlas","bt_LuatChoi");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopRight/ButtonSetting").gameObject,"SlotMachineCommonAtlas","bt_CaiDat");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopRight/ButtonRuler/Sprite").gameObject,"SlotMachineCommonAtlas","LinePhanCach");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopRight/ButtonSetting/Sprite").gameObject,"SlotMachineCommonAtlas","LinePhanCach");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTopLeft/ButtonBack").gameObject,"SlotMachineCommonAtlas","bt_BackSetting");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header/ButtonBalance").gameObject,"SlotMachineCommonAtlas","img_TienNguoiChoi");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header").gameObject,"SlotMachineCommonAtlas","img_TopMenuBG");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Avatar/SpriteAvtBgr").gameObject,"SlotMachineCommonAtlas","AvatarKhung");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Avatar/ProgressLevel").gameObject,"SlotMachineCommonAtlas","LevelTo_BG");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Avatar/ProgressLevel/SpriteForeground").gameObject,"SlotMachineCommonAtlas","LevelTo_Running");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Avatar/SpritePhone/Label/Sprite").gameObject,"SlotMachineCommonAtlas","icon_HotLine");
    }

	/// <summary>
	/// Login type 1 hides both the avatar and password buttons, and type 2 hides only the password
	/// button. Any other value leaves both as the scene set them, and nothing here re-activates
	/// them.
	/// </summary>
	public void checkHideChange() {
		if (RallatorContext.GetInstance().mInfo.mLastLoginType == 1) {
			goBtnChangeAvatar.SetActive(false);
			goBtnChangePwd.SetActive(false);
		}

		if (RallatorContext.GetInstance().mInfo.mLastLoginType == 2) {
			goBtnChangePwd.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {

    }
	
	/// <summary>
	/// Event 133 carries a rallator.proto.User. Event 1331 carries a CommonString whose value goes to
	/// SetAvatar. Other ids are ignored.
	/// </summary>
	public void Dispatch (KEvent kEvent)
	{
       
        switch (kEvent.eventId) {
			case 133:
                // The cast throws if dataObject is not a User. The proto is kept in mUserProto.
                mUserProto = (rallator.proto.User)kEvent.dataObject;
				// Loads the avatar only when the proto has a non-empty URL. ShowPersonalInfo also
				// starts a load into the same goTextuteAvt from the context avatar name.
				if (mUserProto.imgAvatar != null && mUserProto.imgAvatar != string.Empty ) {
					StartCoroutine (RallatorUtil.LoadImage(goTextuteAvt, mUserProto.imgAvatar));
				}
                ShowPersonalInfo(mUserProto);
                ShowArchiInfo(mUserProto);
			break;
			case 1331:
			rallator.proto.CommonString mCommonStringMassage = (rallator.proto.CommonString)kEvent.dataObject;
			// The toast appears before the session call, and the string value is passed to
			// SetAvatar unchanged.
			ShowToastMessage("Tải avatar thành công");
				RallatorContext.GetInstance().session.SetAvatar(mCommonStringMassage.value);
			break;
		}
	}

    private void ShowPersonalInfo(rallator.proto.User proto)
    {

        // A gender that is neither Male nor Female leaves the default avatar sprite as it was.
        int gender = proto.gender;
        if (gender == (int)RallatorDefine.Gender.Male)
        {
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
        }
        else if (gender == (int)RallatorDefine.Gender.Female)
        {
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
        }

        // The username is shown when screenName is null or empty.
        string strScreenname = proto.username;
        if (proto.screenName != null && proto.screenName != string.Empty) {
            strScreenname = proto.screenName;
        }
        // The session string is what the rank label shows, after its prefix.
        string strSession = proto.session;

        string strBalance = RallatorUtil.FormatCurrencyAndRoundUp(proto.balance);
        string strBalanceVip = RallatorUtil.FormatCurrencyAndRoundUp(proto.balancevip);
        int vipLevel = proto.god;
        
		goScreenName.GetComponent<UILabel>().text = strScreenname;
        goId.GetComponent<UILabel>().text = "Id: " + proto.id;
        goBalance.GetComponent<UILabel>().text = strBalance;


		// On the test-server flag both phone widgets are hidden. Otherwise the button is activated
		// only when mobile is null or empty, and a present number goes into the label. Neither
		// branch deactivates the other widget, so its initial state comes from the scene.
		if (RallatorContext.GetInstance().isOnSvTestOrSm) {
			goBtnPhone.SetActive(false);
			goLabelPhone.SetActive(false);
		} else {
			if (proto.mobile == null || proto.mobile.Equals(string.Empty)) {
				goBtnPhone.SetActive(true);
			} else {
				goLabelPhone.GetComponent<UILabel>().text = "Số điện thoại: " + proto.mobile;
			}
		}

		goRank.GetComponent<UILabel>().text = "Xếp hạng "+strSession;

		int vipNextLevel = RallatorUtil.GetNextVipLevel(vipLevel);
		string vipImagePath = RallatorUtil.GetVipImageNameFromLevel(vipNextLevel);

		// Falls back to 30 when parsing fails, whether the string is null, non-numeric or out of
		// range, because the catch swallows every exception.
		int experience = 30;
		try {
			experience = int.Parse(proto.experience);
		} catch (System.Exception ) {

		}

		// Experience is read as a percentage. For example, "45" gives the label "45%" and a bar
		// value of 0.45. No clamping is done here.
		float floatPercent = (experience * 1.0f) / 100f;

		// The title uses vipLevel + 1 directly rather than the vipNextLevel computed above.
		string vipNextTitle = RallatorUtil.GetVipTittleFromLevel(vipLevel+1);
		goPercent.GetComponent<UILabel>().text=experience+"%";
		goProgress.GetComponent<UIProgressBar>().value =floatPercent ;

		// Uses the avatar name held in the shared context, which ParseDataUpload overwrites after
		// a successful upload.
		string strAvatarName = RallatorContext.GetInstance().mInfo.imageAvatarName;
		StartCoroutine (RallatorUtil.LoadImage(goTextuteAvt, strAvatarName));
    }

    /// <summary>
    /// Stacks one cell per ExperienceInfo downward from the top of the scroll panel's view, 85
    /// units apart. With a view height of 500, the first cell sits at y = 250 − 42.5 = 207.5, the
    /// next at 122.5, and so on. Each call adds new children and does not remove existing ones.
    /// </summary>
    private void ShowArchiInfo(rallator.proto.User proto)
    {
		UIPanel panelInf =goArchiScroll.GetComponent<UIPanel>();
		float height = panelInf.GetViewSize().y;
		float deltaY = 85;
		float y = height/2-deltaY/2;
		float startY = y;
		float x = 0;
		
		int index = 0;
		
		foreach(rallator.proto.ExperienceInfo  expInfo in  proto.exp) {
			

			// The prefab is loaded by name from Resources on each iteration.
			Object prefabCell = Resources.Load("CellPlayerGameInfo", typeof(Object));
			GameObject goCell = NGUITools.AddChild(goArchiScroll, (GameObject)prefabCell);
			CellPlayerGameInfo cell = goCell.GetComponent<CellPlayerGameInfo>();
			// The running index is passed with the info, so each cell knows its position in the
			// list.
			cell.SetGameInfo(expInfo,index);
			cell.SetPosition(new Vector2(x, y));
			y -= deltaY;
			
			index++;
		}
		
    }


	/// <summary>
	/// Always takes the Android upload path.
	/// </summary>
	public void ChangeAvatar() {
		AndroidUploadAvatar();
    }

	public void IOSUploadAvatar()	{
	}

	/// <summary>
	/// Expects JSON with status, message and link fields. The message is toasted in every case.
	/// Only status 1 stores the link as the new avatar name, clears the cached mAvatar texture in
	/// the context and loads the link into the avatar texture.
	/// </summary>
	void ParseDataUpload(string strJson)	{

		JSONNode jsonData = JSON.Parse(strJson);



		int status = jsonData["status"].AsInt;
		string msg = jsonData["message"].Value;
		string link = jsonData["link"].Value;
		hasChange = true;

		ShowToastMessage (msg);

		if(status==1) {
			RallatorContext.GetInstance().mInfo.imageAvatarName = link;
			RallatorContext.GetInstance().mAvatar =null;
			StartCoroutine (RallatorUtil.LoadImage(goTextuteAvt, link));
		}
	}

	/// <summary>
	/// Reads the pending upload result from PlayerPrefs, where an empty string means nothing is
	/// pending. The key is cleared before parsing so the same result is not handled twice.
	/// </summary>
	void IosReceiveUploadedAvatar(){
		string message = PlayerPrefs.GetString("UploadedAvatar");
		if(message.Equals(string.Empty))
			return;

		Debug.Log("message receive avatar ="+message);
		PlayerPrefs.SetString("UploadedAvatar", string.Empty);
		ParseDataUpload (message);
	}

	/// <summary>
	/// Receives the raw JSON string from the Android side and parses it like the iOS path.
	/// </summary>
	public void AndroidReceiveUploadedAvatar(string message){
		ParseDataUpload (message);
	}

	/// <summary>
	/// Runs on the Android UI thread. It creates an activity object and asks it to upload an avatar
	/// for the current username.
	/// </summary>
	void runOnUiThread(){
		using(AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))	{
			if(activity != null){
				activity.Call("uploadAvatar", RallatorContext.GetInstance().mInfo.username);
			}
		}
	}

	/// <summary>
	/// Gets the current activity from UnityPlayer and posts runOnUiThread to its UI thread.
	/// </summary>
	public void AndroidUploadAvatar()	{

		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
	}

	/// <summary>
	/// Does nothing if "UI Root" is missing. Otherwise this popup closes before the change-password
	/// popup is shown on the scene.
	/// </summary>
	public void ButtonChangePwdClick(){
		GameObject goMainScene = GameObject.Find("UI Root");
		if (goMainScene != null) {
	        ClosePopup();
	        goMainScene.GetComponent<BaseScene>().ShowPopupInfo("PanelChangePwd");
		}
	}

	
	/// <summary>
	/// Reports hasChange to the listener, if one is set, before the base class closes the popup.
	/// </summary>
	public override void ClosePopup ()
	{
		if(listener!=null)
		listener.SetPlayerInfoHasChange(hasChange);
		base.ClosePopup ();
	}

	/// <summary>
	/// Holds the SMS URI for runOnUiThreadSms, whose runnable takes no arguments. It must be set
	/// before AndroidSendSms is called.
	/// </summary>
	string urlSms = string.Empty;
	public void ButtonActiveClick(){
		// With no SMS syntax in the context, falls back to phone login. Otherwise it builds the
		// URI: serviceNumber "123", serviceCode "ABC" and username "u" give "sms:123&body=ABC u".
		// The popup closes in both cases.
		rallator.proto.SmsSyntax mSyntax = RallatorContext.GetInstance().mSmsDK;
		if(mSyntax == null){
			AndroidLoginPhone();
		}else{
			urlSms = "sms:"+mSyntax.serviceNumber+"&body="+mSyntax.serviceCode+" "+RallatorContext.GetInstance().mInfo.username;
			Debug.Log(urlSms);
			AndroidSendSms();
		}
		ClosePopup();
	}

	/// <summary>
	/// Posts runOnUiThreadSms to the current activity's UI thread, as AndroidUploadAvatar does.
	/// </summary>
	protected void AndroidSendSms()	{
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadSms));
	}
	
	/// <summary>
	/// Reads urlSms when it runs on the UI thread, so the value is the one set before the post.
	/// </summary>
	void runOnUiThreadSms(){
		using(AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))	{
			if(activity != null){
				activity.Call("sendSms", urlSms);
			}
		}
	}
	public void IosLoginPhone()	{
	}
	
	/// <summary>
	/// Posts the phone-login runnable to the activity's UI thread.
	/// </summary>
	protected void AndroidLoginPhone()	{
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("runOnUiThread", new AndroidJavaRunnable(runLoginPhoneOnUiThread));
	}
	
	void runLoginPhoneOnUiThread(){
		using(AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))	{
			if(activity != null){
				activity.Call("loginByPhone", "hi");
			}
		}
	}
}
