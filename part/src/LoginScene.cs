/*
 * Drives the login screen: it restores saved credentials and the server, sends the normal, quick
 * (device id) and Facebook logins, and handles the server replies. Start loads the saved config
 * and the default server, then requests init config if the server list is already loaded.
 * OnConnectSuccess sends the same request once a connection exists. Event 1 marks config as
 * loaded, and Facebook logins are only sent after that. Event 2 copies the logged-in user into the
 * shared RallatorContext, saves credentials by login type, and checks the app version. It then
 * either shows an update popup or moves to the next scene. Other events fill recovery, wheel and
 * server-message data in the shared context.
 */
using System;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;


public class LoginScene : BaseScene
{
    /// <summary>
    /// Maximum gap, in seconds of Time.time, between two back presses for the second press to quit.
    /// </summary>
    private const float INTERVAL_BACK_TO_QUIT = 1.5f;
    /// <summary>
    /// Starts at -100 so that the first back press is always more than INTERVAL_BACK_TO_QUIT after
    /// it and only shows the toast.
    /// </summary>
    private float mTimeQuit = -100;
    private bool mFbInit;
    public VersionUpdate vsUpdate;
    public GameObject goUsername;
    public GameObject goPassword;
    public GameObject goForgetPassword;
    public GameObject goLogin;
    public GameObject goSplash;
    public GameObject goLabelSupport;
    public GameObject goLabelVersion;
    bool onShow;
    float mTimeLoadConfig = 0;
    /// <summary>
    /// mShowConnectionError makes sure the connection-error box in Update is shown only once.
    /// </summary>
    bool loadedConfig = false;
    bool mShowConnectionError = false;
    int dem = 0;
    /// <summary>
    /// Login type codes set by the buttons and read in event 2: 1 is Facebook, 2 is quick login by
    /// device id, and 3 is normal username/password.
    /// </summary>
    bool mustUpdatePhone = false;
    public GameObject goBgr;

    public LoginScene()
    {
    }

    public override void Start()
    {
        base.Start();
        // SetupSavedConfig runs before LoadConfig, so the default server and CP code are in place
        // before any request is sent.
        SetupSavedConfig();
        if (ServerManager.GetInstance().mConfigLoaded)
        {
            LoadConfig();
        }
        RallatorContext.GetInstance().isShowNews = false;
        CheckReconnect();
        AssetLoader.GetInstance();
    }

    /// <summary>
    /// Clearing isReConnect before adding the panel means the "PanelReConnected" popup appears once
    /// per reconnect. If there is no "UI Root", the flag is still cleared but no panel is shown.
    /// </summary>
    public void CheckReconnect()
    {
        if (RallatorContext.GetInstance().isReConnect)
        {
            if (goSplash != null)
            {
                goSplash.GetComponent<PanelSplash>().CheckResource();
            }
            RallatorContext.GetInstance().isReConnect = false;
            GameObject goRoot = GameObject.Find("UI Root");
            if (goRoot == null)
            {
                return;
            }
            UnityEngine.Object prefab = Resources.Load("PanelReConnected", typeof(UnityEngine.Object));
            GameObject goUpdate = NGUITools.AddChild(goRoot, (GameObject)prefab);
            PanelReConnected pnReconnect = goUpdate.GetComponent<PanelReConnected>();
        }
    }

    public override void IosLoggedByPhone()
    {
        string loggedPhone = PlayerPrefs.GetString("LoggedPhone");
        if (loggedPhone.Equals(string.Empty))
        {
            return;
        }
        string part1 = loggedPhone.Substring(0, loggedPhone.IndexOf("@@@"));
        string part2 = loggedPhone.Substring(loggedPhone.IndexOf("@@@") + 3, loggedPhone.Length - loggedPhone.IndexOf("@@@") - 3);
        PlayerPrefs.SetString("LoggedPhone", string.Empty);
        RallatorContext.GetInstance().session.RecoverPwd(int.Parse(part1), RallatorContext.GetInstance().mInfo.username, part2);
    }

    /// <summary>
    /// Same "@@@" split as IosLoggedByPhone, but the string comes from the message argument and
    /// nothing is cleared from PlayerPrefs.
    /// </summary>
    public override void AndroidLoggedByPhone(string message)
    {
        ShowLoadingBox();
        string part1 = message.Substring(0, message.IndexOf("@@@"));
        string part2 = message.Substring(message.IndexOf("@@@") + 3, message.Length - message.IndexOf("@@@") - 3);
        RallatorContext.GetInstance().session.RecoverPwd(int.Parse(part1), RallatorContext.GetInstance().mInfo.username, part2);
    }
    private void SetupSavedConfig()
    {
        RallatorConstants.CP_CODE = CommonPreference.GetInstance().GetCPCode();
        RallatorContext.GetInstance().mInfo.deviceId = RallatorUtil.GetDeviceId();
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidGetUdid();
        }
        // Resets the config timer so any timing based on mTimeLoadConfig starts from zero on each
        // scene start.
        mTimeLoadConfig = 0;

        ServerManager.GetInstance().LoadDefaultServer();

        UILabel lblVersion = goLabelVersion.GetComponent<UILabel>();
        lblVersion.text = "Phiên bản 1.4.3";
        UIInput inputUsername = goUsername.GetComponent<UIInput>();
        UIInput inputPassword = goPassword.GetComponent<UIInput>();
        string username = CommonPreference.GetInstance().GetUsername();
        string password = CommonPreference.GetInstance().GetPassword();
        inputUsername.value = username;
        inputPassword.value = password;
        // The placeholder texts are set only when both saved fields are empty. If either one is
        // saved, the inputs keep their own labels.
        if (username.Equals(string.Empty) && password.Equals(string.Empty))
        {
            goUsername.transform.Find("Label").GetComponent<UILabel>().text = "Tên đăng nhập";
            goPassword.transform.Find("Label").GetComponent<UILabel>().text = "Mật khẩu";
        }
        // The support phone label and the forgot-password link stay hidden while isOnSvTestOrSm is
        // set. OnConnectSuccess repeats this check after connecting.
        if (!RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            goLabelSupport.SetActive(true);
            goLabelSupport.GetComponent<UILabel>().text = RallatorContext.GetInstance().phone;
            goForgetPassword.SetActive(true);
        }
    }

    /// <summary>
    /// Rewinds the login tween. If ShowButtonLogin has run, it snaps the panel to the tween's end
    /// point (0, -140, 0) so the rewind does not leave it off screen.
    /// </summary>
    public void OnButtonSdkMoveDone()
    {
        TweenPosition tween = goLogin.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        if (onShow)
        {
            goLogin.transform.localPosition = new Vector3(0, -140, 0);
        }
    }

    private void ShowButtonLogin()
    {
        onShow = true;
        TweenPosition tween = goLogin.GetComponent<TweenPosition>();
        tween.from = goLogin.transform.localPosition;
        tween.to = new Vector3(0, -140, 0);
        tween.duration = 0.3f;
        tween.PlayForward();
    }

    /// <summary>
    /// When config is already loaded, it skips the request and goes straight to the splash's
    /// resource check, which event 1 would otherwise trigger.
    /// </summary>
    private void LoadConfig()
    {
        if (!RallatorContext.GetInstance().isLoadedConfig)
        {
            RallatorContext.GetInstance().session.RequestInitConfig();
        }
        else if (goSplash != null)
        {
            goSplash.GetComponent<PanelSplash>().CheckResource();
        }
    }
    /// <summary>
    /// Quits whichever button is pressed, because this box is only used for the connection-error
    /// message.
    /// </summary>
    public void ConfirmErrorConnectionCallback(int boxId, bool yesClick)
    {
        Application.Quit();
    }
    public override void Update()
    {
        // countConnect comes from the base class. When it equals 15, all loading boxes are cleared
        // and the error box (id 1231) is shown. Its callback is ConfirmErrorConnectionCallback,
        // which quits the app.
        if(countConnect == 15)
        {
            if (!mShowConnectionError)
            {
                ClearAllLoadingBox();
                ConfirmBoxCallback delegateConfirm = new ConfirmBoxCallback(ConfirmErrorConnectionCallback);
                ShowConfirmBox(1231, delegateConfirm, "Lỗi kết nối!", "Thông báo");
                mShowConnectionError = true;
            }
        }
        base.Update();

    }

    #region ButtonClick

    public void ButtonLoginFacebookClick()
    {
        RallatorContext.GetInstance().mInfo.mLastLoginType = 1;
        Debug.Log("ButtonLoginFacebookClick");
        AndroidLoginFacebook();
    }

    /// <summary>
    /// Same "@@@" split and one-time PlayerPrefs clearing as IosLoggedByPhone, for the "LoggedFb"
    /// key. The login is only sent when isLoadedConfig is set. Otherwise the stored value is
    /// consumed and the loading box stays open.
    /// </summary>
    private void FacebookIosLogin()
    {
        string loggedFb = PlayerPrefs.GetString("LoggedFb");
        if (loggedFb.Equals(string.Empty)) {
            return;
        }
        ShowLoadingBox();
        string part1 = loggedFb.Substring(0, loggedFb.IndexOf("@@@"));
        string part2 = loggedFb.Substring(loggedFb.IndexOf("@@@") + 3, loggedFb.Length - loggedFb.IndexOf("@@@") - 3);
        PlayerPrefs.SetString("LoggedFb", string.Empty);
        if (RallatorContext.GetInstance().isLoadedConfig)
        {
            RallatorContext.GetInstance().session.LoginByFaceBook(part1, part2, 0, GetMD5PassFb());
        }
    }
    public void ButtonLoginClick()
    {
        UIInput inputUsername = GameObject.Find("TextFieldUsername").GetComponent<UIInput>();
        UIInput inputPassword = GameObject.Find("TextFieldPassword").GetComponent<UIInput>();
        string username = inputUsername.value;
        string password = inputPassword.value;
        // Empty username or password shows a toast and sends nothing.
        if (username.Equals(string.Empty) || password.Equals(string.Empty))
        {
            ShowToastMessage("Hãy nhập tên tài khoản và mật khẩu");
            return;
        }
        // This fixed input pair shows the CP code in a toast instead of logging in.
        if(username.Equals("aa") && password.Equals("dd"))
        {
            ShowToastMessage("Mã ứng dụng: " + RallatorConstants.CP_CODE);
            return;
        }

        // The credentials are saved and copied into the shared context before the request. Event 2
        // and the password-recovery flows read mInfo.username later.
        CommonPreference.GetInstance().SaveUsername(username);
        CommonPreference.GetInstance().SavePassword(password);
        RallatorContext.GetInstance().mInfo.username = username;
        RallatorContext.GetInstance().mInfo.password = password;
        RallatorContext.GetInstance().mInfo.mLastLoginType = 3;
        ShowLoadingBox();
        RallatorContext.GetInstance().session.LoginNormal(username, password);
    }
    #endregion

    #region AndroidPackage
    /// <summary>
    /// Runs on the Android UI thread through AndroidLoginFacebook. It creates an activity object by
    /// class name and calls its "loginFacebook" method. The result is expected back through
    /// AndroidLoggedFacebook.
    /// </summary>
    private void runLoginFacebookOnUiThread()
    {
        using (AndroidJavaObject activity = new AndroidJavaObject("com.game.selsalin.solleno.UnityPlayerActivity"))
        {
            if (activity != null)
            {
                activity.Call("loginFacebook", "hi");
            }
        }
    }

    private void AndroidLoggedPhone(string message)
    {
        ShowLoadingBox();
        string part1 = message.Substring(0, message.IndexOf("@@@"));
        string part2 = message.Substring(message.IndexOf("@@@") + 3, message.Length - message.IndexOf("@@@") - 3);
        RallatorContext.GetInstance().session.RecoverPwd(int.Parse(part1), RallatorContext.GetInstance().mInfo.username, part2);
    }
    /// <summary>
    /// Same "@@@" split as AndroidLoggedByPhone, but it sends a Facebook login only when config has
    /// been loaded.
    /// </summary>
    private void AndroidLoggedFacebook(string message)
    {
        ShowLoadingBox();
        string part1 = message.Substring(0, message.IndexOf("@@@"));
        string part2 = message.Substring(message.IndexOf("@@@") + 3, message.Length - message.IndexOf("@@@") - 3);
        if (RallatorContext.GetInstance().isLoadedConfig)
        {
            RallatorContext.GetInstance().session.LoginByFaceBook(part1, part2, 0, GetMD5PassFb());
        }
    }

    /// <summary>
    /// Posts runLoginFacebookOnUiThread to the current Unity activity's UI thread, because the Java
    /// side's login call is made from there.
    /// </summary>
    protected void AndroidLoginFacebook()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(runLoginFacebookOnUiThread));
    }
    #endregion

    public void ButtonRegisterClick()
    {
        Application.LoadLevel("SceneRegister");
    }

    public void ButtonLoginQuickClick()
    {
        RallatorContext.GetInstance().mInfo.mLastLoginType = 2;
        ShowLoadingBox();
        string deviceId = RallatorContext.GetInstance().mInfo.deviceId;

        #region TEST
        Debug.Log("deviceid =" + deviceId);
        #endregion

        RallatorContext.GetInstance().session.LoginQuick(deviceId);
    }

    public void ButtonForgetPwdClick()
    {
        GameObject goRoot = GameObject.Find("UI Root");
        if (goRoot == null)
        {
            return;
        }
        UnityEngine.Object prefab = Resources.Load("PanelRecoverPwd", typeof(UnityEngine.Object));
        GameObject goUpdate = NGUITools.AddChild(goRoot, (GameObject)prefab);
    }

    public void ButtonErrorLoginFbClick()
    {
        Application.OpenURL(CommonPreference.GetInstance().GetUrlFbError());
    }

    #region InternalControl

    /// <summary>
    /// Worked timing: a press at 10.0 s shows the toast and stores 10.0. A second press at 11.0 s
    /// is 1.0 s later, within 1.5 s, so the app quits. A press at 12.0 s instead would be 2.0 s
    /// later and would only restart the window.
    /// </summary>
    public override void OnKeyBack()
    {
        float timeClick = Time.time;
        if (timeClick - mTimeQuit > INTERVAL_BACK_TO_QUIT)
        {
            mTimeQuit = timeClick;
            ShowToastMessage("Ấn quay lại lần nữa để thoát");
        }
        else
        {
            Debug.Log("-- QUIT BEME");
            Application.Quit();
        }
    }

    public void ConfirmBoxTest(int boxId, bool yesClick)
    {
        print("--------- YES CLICK : " + yesClick);
    }

    #endregion

    /// <summary>
    /// isForce is passed through to PanelUpdate.initData. If there is no "UI Root", nothing is
    /// shown.
    /// </summary>
    public void showPopupUpdate(string message, string url, bool isForce)
    {
        GameObject goRoot = GameObject.Find("UI Root");
        if (goRoot == null)
        {
            return;
        }
        UnityEngine.Object prefab = Resources.Load("PanelUpdate", typeof(UnityEngine.Object));
        GameObject goUpdate = NGUITools.AddChild(goRoot, (GameObject)prefab);
        PanelUpdate pnUpdate = goUpdate.GetComponent<PanelUpdate>();
        pnUpdate.initData(message, url, isForce);
    }

    #region Network

    public override void OnConnectSuccess()
    {
        ClearAllLoadingBox();
        if (!RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            goLabelSupport.SetActive(true);
            goLabelSupport.GetComponent<UILabel>().text = RallatorContext.GetInstance().phone;
            goForgetPassword.SetActive(true);
            if (goSplash != null)
            {
                goSplash.GetComponent<PanelSplash>().ShowPhone();
            }
        }
        // CheckInstall is sent once per install: the saved flag stops it on later connections.
        if (!CommonPreference.GetInstance().GetCheckInstall())
        {
            string deviceId = RallatorContext.GetInstance().mInfo.deviceId;
            RallatorContext.GetInstance().session.CheckInstall(deviceId);
            CommonPreference.GetInstance().SaveCheckInstall(1);
        }
        RallatorContext.GetInstance().session.RequestInitConfig();
        ServerInfo server = ServerManager.GetInstance().GetServerInfo();
        // Passes the entry at index choosenServer from the server list, so that index must be
        // within that list.
        CheckToSaveServer(ServerManager.GetInstance().GetListServerInfo()[ServerManager.GetInstance().choosenServer]);
    }

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            // Recovery reply: the first string is the new password. It is used at once to log in
            // with the stored username, and onRecover is set so later code can tell this login
            // came from recovery.
            case 30006:
                {
                    CommonVectorValue commonString = (CommonVectorValue)kEvent.dataObject;
                    string newPass = (string)commonString.lstStringValue[0];
                    ShowLoadingBox();
                    RallatorContext.GetInstance().session.LoginNormal(RallatorContext.GetInstance().mInfo.username, newPass);
                    RallatorContext.GetInstance().onRecover = true;
                    break;
                }
            case 1:
                {
                    InitInfoResponse initResponse = (InitInfoResponse)kEvent.dataObject;
                    RallatorContext.GetInstance().mSyntaxRecoverPwd = initResponse.smsRecoverPwd;
                    RallatorContext.GetInstance().mSmsDK = initResponse.smsDK;
                    // Marks config as loaded. FacebookIosLogin and AndroidLoggedFacebook check
                    // this flag before sending a Facebook login.
                    RallatorContext.GetInstance().isLoadedConfig = true;
                    if (goSplash != null)
                    {
                        goSplash.GetComponent<PanelSplash>().CheckResource();
                    }
                    runCheckConnection = true;
                    break;
                }
            case 2:
                {
                    ClearAllLoadingBox();
                    LoginResponse loginRes = (LoginResponse)kEvent.dataObject;
                    User userRes = loginRes.user;
                    RallatorContext.GetInstance().mInfo.user = userRes;
                    RallatorContext.GetInstance().mInfo.username = userRes.username;
                    RallatorContext.GetInstance().mInfo.balance = userRes.balance;
                    RallatorContext.GetInstance().mInfo.balanceVip = userRes.balancevip;
                    RallatorContext.GetInstance().mInfo.gender = userRes.gender;
                    RallatorContext.GetInstance().mInfo.imageAvatarName = userRes.imgAvatar;
                    RallatorContext.GetInstance().mAvatar = null;
                    RallatorContext.GetInstance().mInfo.screenname = userRes.screenName;
                    RallatorContext.GetInstance().mInfo.userSessionId = userRes.session;
                    RallatorContext.GetInstance().mInfo.vipLevel = userRes.god;
                    RallatorContext.GetInstance().mInfo.level = userRes.level;
                    RallatorContext.GetInstance().mInfo.experience = userRes.experience;
                    RallatorContext.GetInstance().isKoinOnSale = loginRes.hasKM;
                    RallatorContext.GetInstance().paymentSetting = loginRes.payment;
                    // A fresh empty list makes event 7 request GetMoreConfig again after each
                    // login.
                    RallatorContext.GetInstance().lstMoreConfig = new List<long>();
                    RallatorContext.GetInstance().mInfo.unreadMsg = loginRes.unreadMsg;
                    // The username is saved under quick login or Facebook depending on which
                    // button started the login. Normal login already saved its credentials in
                    // ButtonLoginClick.
                    int loginTypeLast = RallatorContext.GetInstance().mInfo.mLastLoginType;
                    if (loginTypeLast == 2)
                    {
                        CommonPreference.GetInstance().SaveUserIdQuick(userRes.username);
                    }
                    else if (loginTypeLast == 1)
                    {
                        CommonPreference.GetInstance().SaveUserIdFb(userRes.username);
                        CommonPreference.GetInstance().SavePassFb(userRes.userStatus);
                        Logger.GetInstance().Log("Login_facebook");
                    }
                    else
                    {
                        Logger.GetInstance().Log("Login_normal");
                    }
                    vsUpdate = new VersionUpdate();
                    rallator.proto.Version version = loginRes.version;
                    if (version != null)
                    {
                        // Versions are compared as integers with the dots removed. "1.4.3" becomes
                        // 143. If the server's force version is "1.5.0" (150), 143 < 150 gives
                        // action 2, a forced update. If only the recommended version is higher,
                        // action 1 is chosen. Equal or higher gives action 0.
                        int versionRcm = int.Parse(version.versionRcmUpdate.Replace(".", string.Empty).Trim());
                        int versionForce = int.Parse(version.versionForceUpdate.Replace(".", string.Empty).Trim());
                        int myVersion = int.Parse("1.4.3".Replace(".", string.Empty).Trim());
                        vsUpdate.action = 0;
                        if (myVersion < versionForce)
                        {
                            vsUpdate.action = 2;
                            vsUpdate.message = version.msgForceUpdate;
                            vsUpdate.wap = version.wap;
                        }
                        else if (myVersion < versionRcm)
                        {
                            vsUpdate.action = 1;
                            vsUpdate.message = version.msgRcmUpdate;
                            vsUpdate.wap = version.wap;
                        }
                    }
                    // When an update popup is shown, the method returns here. The scene stays on
                    // the login screen, the loading box is left alone and lstGameHasHu is not
                    // cleared.
                    if (vsUpdate.action == 1)
                    {
                        showPopupUpdate(vsUpdate.message, vsUpdate.wap, false);
                        return;
                    }
                    else if (vsUpdate.action == 2)
                    {
                        showPopupUpdate(vsUpdate.message, vsUpdate.wap, true);
                        return;
                    }
                    else
                    {
                        ClearAllLoadingBox();
                        RallatorContext.GetInstance().session.GetLstBlind();
                        // With isOnSvTestOrSm set, login goes to "SceneSlotRoom" instead of
                        // "SceneGames".
                        if (RallatorContext.GetInstance().isOnSvTestOrSm)
                        {
                            Application.LoadLevel("SceneSlotRoom");
                        }
                        else
                        {
                            Application.LoadLevel("SceneGames");
                        }
                    }
                    RallatorContext.GetInstance().lstGameHasHu.Clear();
                    break;
                }
            // Expects at least five vectors, read by position. Vectors 0 to 3 are copied into
            // fresh lists in mQuayInfo, replacing any earlier values. The first value of vector 4
            // becomes mQuayTotal. The scene then moves to "SceneGames".
            case 3511:
                {
                    LstCommonVectorValue lstCommonVect = (LstCommonVectorValue)kEvent.dataObject;
                    CommonVectorValue commonVectInside = lstCommonVect.lstCommonVector[0];
                    string textVal = string.Empty + commonVectInside.lstIntValue.Count + "    ";
                    RallatorContext.GetInstance().mQuayInfo.lstValueInside = new List<long>();
                    for (int i = 0; i < commonVectInside.lstIntValue.Count; i++)
                    {
                        textVal += commonVectInside.lstIntValue[i] + " ";
                        RallatorContext.GetInstance().mQuayInfo.lstValueInside.Add(commonVectInside.lstIntValue[i]);
                    }

                    CommonVectorValue commonVectOutside = lstCommonVect.lstCommonVector[1];
                    string textVal1 = string.Empty + commonVectOutside.lstIntValue.Count + "    ";
                    RallatorContext.GetInstance().mQuayInfo.lstValueOutside = new List<long>();
                    for (int i = 0; i < commonVectOutside.lstIntValue.Count; i++)
                    {
                        textVal1 += commonVectOutside.lstIntValue[i] + " ";
                        RallatorContext.GetInstance().mQuayInfo.lstValueOutside.Add(commonVectOutside.lstIntValue[i]);
                    }

                    CommonVectorValue commonVectDateLogin = lstCommonVect.lstCommonVector[2];
                    string textVal2 = string.Empty + commonVectDateLogin.lstIntValue.Count + "    ";
                    RallatorContext.GetInstance().mQuayInfo.lstValueByDateLogin = new List<long>();
                    for (int i = 0; i < commonVectDateLogin.lstIntValue.Count; i++)
                    {
                        textVal2 += commonVectDateLogin.lstIntValue[i] + " ";
                        RallatorContext.GetInstance().mQuayInfo.lstValueByDateLogin.Add(commonVectDateLogin.lstIntValue[i]);
                    }

                    CommonVectorValue commonVectFriendList = lstCommonVect.lstCommonVector[3];
                    string textVal3 = string.Empty + commonVectFriendList.lstIntValue.Count + "    ";
                    RallatorContext.GetInstance().mQuayInfo.lstValueByFriendList = new List<long>();
                    for (int i = 0; i < commonVectFriendList.lstIntValue.Count; i++)
                    {
                        textVal3 += commonVectFriendList.lstIntValue[i] + " ";
                        RallatorContext.GetInstance().mQuayInfo.lstValueByFriendList.Add(commonVectFriendList.lstIntValue[i]);
                    }

                    CommonVectorValue commonVectTotal = lstCommonVect.lstCommonVector[4];
                    RallatorContext.GetInstance().mQuayInfo.mQuayTotal = commonVectTotal.lstIntValue[0];

                    Application.LoadLevel("SceneGames");
                    break;
                }
            // Joining a table from this screen hands the response to TablesScene.DoJoinTable. It
            // then requests the follow-up data. The more-config request is skipped when
            // lstMoreConfig already holds values.
            case 7: //bat dau vao game de bat dau gameplay
                {
                    JoinTableResponse joinTableRes = (JoinTableResponse)kEvent.dataObject;
                    RallatorContext.GetInstance().mInfo.currentGameCode = joinTableRes.turn;
                    TablesScene.DoJoinTable(joinTableRes, true);
                    RallatorContext.GetInstance().session.RequestKmMessage();
                    RallatorContext.GetInstance().session.RequestResumeInfo();
                    RallatorContext.GetInstance().session.GetLstBlind();
                    if (RallatorContext.GetInstance().lstMoreConfig.Count == 0)
                    {
                        RallatorContext.GetInstance().session.GetMoreConfig();
                    }
                    break;
                }
            // Strings come in title/content pairs, and the i-th number goes with the i-th pair.
            // For five strings, count is 2 and the last string is ignored. lstIntValue needs at
            // least count entries.
            case 139:
                {
                    CommonVectorValue lst = (CommonVectorValue)kEvent.dataObject;
                    RallatorContext.GetInstance().lstServerMsg = new List<ServerMessage>();
                    List<string> lstString = lst.lstStringValue;
                    List<long> lstInt = lst.lstIntValue;
                    int count = lstString.Count / 2;
                    for (int i = 0; i < count; i++)
                    {
                        string title = lstString[i * 2];
                        string content = lstString[i * 2 + 1];
                        RallatorContext.GetInstance().lstServerMsg.Add(new ServerMessage(lstInt[i], title, content));
                    }
                    break;
                }
        }
    }
    #endregion
    #region UIButtonClick

    public override void AddButtonMiniGame()
    {
        //Nothing to do
    }

    public void ButtonPhoneClick()
    {
        string phoneNumber = RallatorContext.GetInstance().phone;
        phoneNumber = phoneNumber.Replace("Mobile: ", string.Empty);
        phoneNumber = phoneNumber.Replace(" ", string.Empty);
        #region IN_LOG_PHONE_CLICK
        Debug.Log("ButtonPhoneClick =" + phoneNumber);
        #endregion
        Application.OpenURL("tel://" + phoneNumber);
    }

    public void ButtonRecoverClick()
    {
        ShowPopupInfo("PanelRecoverPwd");
    }

    /// <summary>
    /// Sets the background each time the object is enabled, not only on Start.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();
        AssetLoader.GetInstance().SetImage(goBgr, "BgrHomeAtlas", "BgLogin1500x1000");
    }

    public void SetBgr()
    {
        AssetLoader.GetInstance().SetImage(goBgr, "BgrHomeAtlas", "BgLogin1500x1000");
    }
    #endregion
}
