using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using rallator.proto;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class BaseScene : MonoBehaviour
{
    private List<KEvent> lstQueuedEvent = new List<KEvent>();

    private object objectLockEvent = new object();

    private bool onActive;

    protected bool runCheckConnection = true;

    public bool mReconnected;

    public bool mShouldShowLoadingWhenReconnect = true;

    private bool mShowLoadingReconnect;

    private List<GameObject> lstLoadingBox = new List<GameObject>();

    public bool checkInvite = true;

    public List<string> lstMarqueeText = new List<string>();

    private UILabel lblFps;

    private int connectState;

    private int STATE_NOT_CONNECT;

    private int STATE_TRY_CONNECT = 1;

    private int STATE_CONNECTED = 2;

    private int STATE_GET_SERVER = 3;

    public float updateInterval = 1f;

    private float accum;

    private int frames;

    private float timeleft;

    private int REACHABLE_NO;

    private int REACHABLE_WIFI = 1;

    private int REACHABLE_PHONE = 2;

    private int lastReacheable = -1;

    protected int countConnect;

    private GameObject goSetting;

    private string tmpFriendUsn = string.Empty;

    public virtual void Start()
    {
        Screen.sleepTimeout = -1;
        onActive = true;
        Application.runInBackground = true;
        Application.targetFrameRate = 45;
        if (!ServerManager.GetInstance().mConfigLoaded)
        {
            ShowLoadingBox();
            ServerManager.GetInstance().LoadConfig1(this);
        }
        if (runCheckConnection)
        {
            Thread thread = new Thread(CheckConnection);
            thread.Start();
        }
        RallatorContext.GetInstance().mCurrentScence = this;
        AddButtonMiniGame();
    }

    protected void ReLogin(float timeDelay)
    {
        StartCoroutine(DelayLogin(timeDelay));
    }

    private IEnumerator DelayLogin(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        ShowDelayLoadingBox();
        int loginType = RallatorContext.GetInstance().mInfo.mLastLoginType;
        if (loginType == 3) {
            string usn = RallatorContext.GetInstance().mInfo.username;
            string pwd = RallatorContext.GetInstance().mInfo.password;
            RallatorContext.GetInstance().session.LoginNormal(usn, pwd);
        }else if(loginType == 2){
            string deviceId = RallatorContext.GetInstance().mInfo.deviceId;
            RallatorContext.GetInstance().session.LoginQuick(deviceId);
        }
    }

    public string GetMD5PassFb()
    {
        string pass = CommonPreference.GetInstance().GetPassFb();
        if (pass.Equals(string.Empty))
        {
            return string.Empty;
        }
        byte[] buffer = MD5.GetMd5Bytes(pass);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < buffer.Length; i++)
        {
            sb.Append(buffer[i].ToString("x2"));
        }
        string ret = sb.ToString();
        return ret;
    }

    public virtual void OnKeyBack()
    {
        ButtonBackClick();
    }

    public virtual void ButtonBackClick()
    {
        RallatorContext.GetInstance().session.LeaveRoom();
        Application.LoadLevel("SceneGames");
    }
    public virtual void Update()
    {
        lock (objectLockEvent)
        {
            if (lstQueuedEvent.Count >0)
            {
                OnDispatch(lstQueuedEvent[0]);
                lstQueuedEvent.RemoveAt(0);
            }
        }
        if (mReconnected)
        {
            mReconnected = false;
            OnConnectSuccess();
        }
        if (connectState == STATE_TRY_CONNECT)
        {
            if (!mShowLoadingReconnect)
            {
                mShowLoadingReconnect = true;
#if UNITY_IPHONE || UNITY_ANDROID
                ClearAllLoadingBox();
                ShowLoadingBox("Kết nối mạng kém, vui lòng kiểm tra lại ...",false);
#endif
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnKeyBack();
        }
        this.RunMarqueeText();
    }
    private int GetReachableType()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return REACHABLE_NO;
        }
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return REACHABLE_PHONE;
        }
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return REACHABLE_WIFI;
        }
        return -1;
    }

    private void IapIosVerify()
    {
        string iapReceipt = PlayerPrefs.GetString("IapReceipt");
        if (!iapReceipt.Equals(string.Empty))
        {
            PlayerPrefs.SetString("IapReceipt", string.Empty);
            RallatorContext.GetInstance().session.IapIosVerify(iapReceipt);
            Debug.Log("verify iap ios = " + iapReceipt);
        }
    }

    private void InitAndroidReferrer(string referrer)
    {
        
        RallatorConstants.REFERRER = referrer;
        RallatorConstants.CP_CODE = referrer;
        CommonPreference.GetInstance().SaveCPCode(referrer);
    }
    private void IapAndroidVerify(string data)
    {
        if (!data.Equals(string.Empty))
        {
            List<string> lstIapUsed = new List<string>();
            string[] iapUsed = data.Split('@');
            for (int i = 0; i < iapUsed.Length; i++)
            {
                lstIapUsed.Add(iapUsed[i]);
            }
            if (lstIapUsed.Count == 3)
            {
                RallatorContext.GetInstance().session.IapAndroidVerify(lstIapUsed[0], lstIapUsed[1], lstIapUsed[2]);
            }
            Debug.Log("verify iap ios = " + data);
        }
    }

    public void InitAndroidIapData(string data)
    {
        if (!data.Equals(string.Empty))
        {
            // Update List Iap Legend
            RallatorContext.GetInstance().lstIapLegend = new List<IapInfo>();
            List<string> lstIapInfo = new List<string>();
            if (data.EndsWith(","))
            {
                data = data.Substring(0, data.Length - 1);
            }
            data = data.Replace("(", string.Empty);
            data = data.Replace(")", string.Empty);
            Debug.Log("final data = " + data);
            string[] iapItems = data.Split('@');
            for (int i = 0; i < iapItems.Length; i++)
            {
                lstIapInfo.Add(iapItems[i]);
            }
            for (int i = 0; i < lstIapInfo.Count / 3; i++)
            {
                RallatorContext.GetInstance().lstIapLegend.Add(new IapInfo(lstIapInfo[i * 3], lstIapInfo[i * 3 + 1], lstIapInfo[i * 3 + 2], 0));
            }
        }
    }
    private void InitIosIapData()
    {
        string iapLegend = PlayerPrefs.GetString("Iap");
        if (!iapLegend.Equals(string.Empty))
        {
            PlayerPrefs.SetString("Iap", string.Empty);
            // Update List Iap Legend
            RallatorContext.GetInstance().lstIapLegend = new List<IapInfo>();
            List<string> lstIapInfo = new List<string>();
            if (iapLegend.EndsWith(","))
            {
                iapLegend = iapLegend.Substring(0, iapLegend.Length - 1);
            }
            iapLegend = iapLegend.Replace("(", string.Empty);
            iapLegend = iapLegend.Replace(")", string.Empty);
            Debug.Log("final data = " + iapLegend);
            string[] iapItems = iapLegend.Split('@');
            for (int i = 0; i < iapItems.Length; i++)
            {
                lstIapInfo.Add(iapItems[i]);
            }
            for (int i = 0; i < lstIapInfo.Count / 3; i++)
            {
                RallatorContext.GetInstance().lstIapLegend.Add(new IapInfo(lstIapInfo[i * 3], lstIapInfo[i * 3 + 1], lstIapInfo[i * 3 + 2], 0));
            }
        }
    }
    public void QueueKEvent(KEvent kEvent)
    {
        lock (objectLockEvent)
        {
            this.lstQueuedEvent.Add(kEvent);
        }
    }

    public void OnDisable()
    {
        onActive = false;
    }

    public void OnEnable()
    {
        onActive = true;
        RallatorContext.GetInstance().SetNetEventCallback(new NetEventCallback(QueueKEvent));
    }

    protected void ShowGameHelpBox(string help)
    {
        Object prefab = Resources.Load("Popup/PanelWebview");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            PanelWebviewScript script = messageBox.GetComponent<PanelWebviewScript>();
            StartCoroutine(script.SetUrl(help));
        }
    }

    public virtual void ShowMessageBox(string message)
    {
        Object prefab = Resources.Load("PanelMessageBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        MsgBoxScript msgScript = messageBox.GetComponent<MsgBoxScript>();
        msgScript.SetMessage(message);
    }

    public void ShowMessageBox(string message,EventDelegate callback)
    {
        Object prefab = Resources.Load("PanelMessageBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        MsgBoxScript msgScript = messageBox.GetComponent<MsgBoxScript>();
        msgScript.SetMessage(message,callback);
    }

    public bool checkScene(string sceneName) {
        if (Application.loadedLevelName == sceneName) {
            return true;
        }
        return false;
    }

    protected void ShowDuplicateLoginBox(string msg)
    {
        Object prefab = Resources.Load("PanelMessageBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        MsgBoxScript msgScript = messageBox.GetComponent<MsgBoxScript>();

        msgScript.SetMessage(msg, new EventDelegate(delegate() {
            if (!checkScene("SceneLogin"))
            {
                this.LogoutSdk();
                Application.LoadLevel("SceneLogin");
            }
        }));
    }

    protected void ShowConfirmBox(int boxId, ConfirmBoxCallback callback, string message)
    {
        ShowConfirmBox(boxId, callback, message, "Bạn muốn rời bàn?");
    }

    protected void ShowConfirmBox(int boxId, ConfirmBoxCallback callback, string message, string title)
    {
        Object prefab = Resources.Load("PanelConfirmBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject confirmBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        ConfirmBoxScript confirmScript = confirmBox.GetComponent<ConfirmBoxScript>();
        confirmScript.SetBoxContent(boxId, callback, message, title);
    }
    protected void ShowConfirmInviteBox(int boxId, ConfirmBoxCallback callback, string message, string title)
    {
        Object prefab = Resources.Load("PanelConfirmInviteBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject confirmBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        ConfirmInviteBoxScript confirmScript = confirmBox.GetComponent<ConfirmInviteBoxScript>();
        confirmScript.SetBoxContent(boxId, callback, message, title);
    }

    public void ShowFallText(string message)
    {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        Object prefab = Resources.Load("SpriteEffect");
        GameObject goLabel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        EffectSpriteScript script = goLabel.GetComponent<EffectSpriteScript>();
        script.SetText(message,true);

        float dx = 0;
        float dy = 0;

        Vector2 sizeObj = script.GetSpriteSize();
        float widthObj = sizeObj.x;
        float heightObj = sizeObj.y;
        float margin = 10;

        float maxHeight = 480 * 1.5f;
        float curMaxWidth = 480 * 1.5f * UICamera.mainCamera.aspect;

        if (dx - widthObj / 2 - margin < -curMaxWidth / 2) {
            dx = -curMaxWidth / 2 + widthObj / 2 + margin;
        }

        if (dx + widthObj / 2 + margin > curMaxWidth / 2) {
            dx = curMaxWidth / 2 - widthObj / 2 - margin;
        }

        if (dy - heightObj / 2 - margin < -maxHeight / 2) {
            dy = -maxHeight / 2 + heightObj / 2 + margin;
        }

        if (dy + heightObj / 2 + margin > maxHeight / 2) {
            dy = maxHeight / 2 - heightObj / 2 - margin;
        }
        script.SetPostion(new Vector2(dx, dy));
        script.BigBoom();
    }

    public void ShowToastMessage(string message)
    {
        StartCoroutine(DelayToastMessage(message, 0f));
    }

    public void ShowToastMessage(string message, float delay)
    {
        StartCoroutine(DelayToastMessage(message, delay));
    }
    private IEnumerator DelayToastMessage(string message, float delay)
    {
        yield return new WaitForSeconds(delay);

        GameObject[] listToast = GameObject.FindGameObjectsWithTag("TOAST");
        if (listToast != null && listToast.Length > 0) {

            foreach (GameObject go in listToast) {

                ToastBoxScript msgScript1 = go.GetComponent<ToastBoxScript>();
                msgScript1.MoveNext();
            }
        }
        Object prefab = Resources.Load("PanelToast");

        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            GameObject messageBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            ToastBoxScript msgScript = messageBox.GetComponent<ToastBoxScript>();
            msgScript.SetMessage(message);
        }
    }

    public void CloseLoadingBox()
    {
        GameObject obj = GameObject.Find("PanelLoadingBox");
        if (obj == null)
        {
            return;
        }
        LoadingBoxScript loadingBox = obj.GetComponent<LoadingBoxScript>();
        loadingBox.ClosePopup();
    }

    protected void ShowLoadingBox(string message)
    {
        ShowLoadingBox(message,true);
    }
    protected void ShowLoadingBox(string message,bool auto)
    {
        GameObject obj = GameObject.Find("PanelLoadingBox");
        if (obj != null)
        {
            return;
        }
        Object prefab = Resources.Load("PanelLoadingBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject loadingBox1 = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        loadingBox1.name = "PanelLoadingBox";
        LoadingBoxScript loadingScript = loadingBox1.GetComponent<LoadingBoxScript>();
        loadingScript.SetAutoClose(auto);
        if (message!=null)
        {
            loadingScript.SetMessage(message);
        }
        loadingScript.Start();
        lstLoadingBox.Add(loadingBox1);
    }
    public void ShowLoadingBox()
    {
        ShowLoadingBox(null,true);
    }
    protected void ShowDelayLoadingBox()
    {
        GameObject obj = GameObject.Find("PanelLoadingBox");
        if (obj != null)
        {
            return;
        }
        Object prefab = Resources.Load("PanelLoadingBox");
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject loadingBox = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        LoadingBoxScript loadingScript = loadingBox.GetComponent<LoadingBoxScript>();
        loadingScript.StartDelayShowLoading(1.0f);
        lstLoadingBox.Add(loadingBox);
    }
    protected void ClearAllLoadingBox()
    {
        foreach (GameObject loadingBox in lstLoadingBox)
        {
            Destroy(loadingBox);
        }
        lstLoadingBox.Clear();
    }

    public void  RunMarqueeText()
    {
       GameObject obj = GameObject.Find("PanelMarqueeText");

       if (obj != null)
       {
            return;
       }
        if (this.lstMarqueeText.Count > 0) {
            string textMarq = lstMarqueeText[0];
            lstMarqueeText.RemoveAt(0);
            Object prefab = Resources.Load("PanelMarqueeText");
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop == null)
            {
                return;
            }
            GameObject marqueeText = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            PanelMarqueeText script = marqueeText.GetComponent<PanelMarqueeText>();
            marqueeText.name = "PanelMarqueeText";
            script.SetText(textMarq);
        }
    }

    public virtual void ShowPanelMarqueeText(string text)
    {
        this.lstMarqueeText.Add(text);
    }
    private void CheckConnection()
    {
        while (onActive)
        {
            Thread.Sleep(1000);
            if (!RallatorContext.GetInstance().IsSocketConnected()
                && ServerManager.GetInstance().mConfigLoaded)
            {
                connectState = STATE_TRY_CONNECT;
                Debug.Log("----------------disconect, try...");
                RallatorContext.GetInstance().ConnectSocket();
                countConnect++;
            }else if (RallatorContext.GetInstance().IsSocketConnected()
                && ServerManager.GetInstance().mConfigLoaded)
            {
                connectState = STATE_CONNECTED;
                mShowLoadingReconnect = false;
            }
        }
    }

    public virtual void OnConnectSuccess()
    {
        Debug.Log("----- Connect to server success");
        RallatorContext.GetInstance().isReConnect = true;
        CloseLoadingBox();
        Application.LoadLevel("SceneLogin");
    }

    public void CashoutDispatch(KEvent kEvent) {
        GameObject obj = GameObject.Find("PanelTopup");
        if (obj != null)
        {
            PanelTopUp topup = obj.GetComponent<PanelTopUp>();
            topup.Dispatch(kEvent);
        }
    }
    
    public void MessageDispatch(KEvent kEvent) {
        GameObject obj = GameObject.Find("PanelMessage");
        if (obj != null)
        {
            PanelMessageScript topup = obj.GetComponent<PanelMessageScript>();
            topup.Dispatch(kEvent);
        }
    }

    
    public virtual void OnDispatch(KEvent kEvent)
    {
        switch (kEvent.eventId)
        {
            case 3610:
                GameObject panelListTicket = GameObject.Find("PanelListTicket");
                if (panelListTicket != null)
                {
                    PanelListTicket script = panelListTicket.GetComponent<PanelListTicket>();
                    script.OnDispatch(kEvent);
                }
            break;


            case 23:
                SetUnreadMsg(((CommonVectorValue)kEvent.dataObject).lstIntValue[0]);
                break;
            case 3517:
                MessageDispatch(kEvent);
                CashoutDispatch(kEvent);
                break;
            case 3516:
            case 1322:
                MessageDispatch(kEvent);
                break;
            case 3519:
            case 3022:
            case 20007:
                CashoutDispatch(kEvent);
                break;

            case 3021:
            case 3024:
                ShowMessageBox(((CommonString)kEvent.dataObject).value);
                break;

            case 3620:
                MiniPokerDispatch(kEvent, false);
                BaucuasvDispatch(kEvent, false);
                break;
            case 3561:
                MiniPokerDispatch(kEvent, false);
                ButtonMiniGameSetTime();
                break;
            case 345:
                ShowGameHelpBox(((CommonString)kEvent.dataObject).value);
                break;
            case 136:
                ShowToastMessage("Đổi mật khẩu thành công");
                break;
            case 4000:
                MiniPokerDispatch(kEvent, true);
                break;

            case 4001:
            case 4002:
            case 3602:
                MiniPokerDispatch(kEvent, false);
                break;
            
            case 23350:
            case 23351:
            case 23353:
            case 23354:
            case 23356:
            case 23357:
            case 23358:
            case 23359:
                BaucuasvDispatch(kEvent, false);
                break;
            case 23355:
                BaucuasvDispatch(kEvent, true);
                break;

            case 326:
            case 334:
                GameObject panelTopEvent = GameObject.Find("PanelTaixiuTopEvent");
                if (panelTopEvent != null)
                {
                    PanelTaixiuTopEvent script = panelTopEvent.GetComponent<PanelTaixiuTopEvent>();
                    script.Dispatch(kEvent);
                }
                break;

            case 319:
            case 320:
            case 323:
            case 325:
            case 246:
            case 249:
            case 3524:
            case 3552:
            case 23802:
                TaiXiuDispatch(kEvent, false);
                break;
            case 247:
                TaiXiuDispatch(kEvent, false);
                break;
            case 248:
                TaiXiuDispatch(kEvent, true);
                break;
            case 322:
                break;
            case 3510:
                
                CommonVectorValue cmd = (CommonVectorValue)kEvent.dataObject;

                List<string> lstValueString = cmd.lstStringValue;
                List<Int64> lstValueInt = cmd.lstIntValue;

                string serverIp1 = lstValueString[0];
                string mess2 = lstValueString[1];

                Int64 portSv = lstValueInt[0];
                Int64 idSv = lstValueInt[1];
                
                ServerInfo newest = new ServerInfo(serverIp1, (int)portSv, (int)idSv, string.Empty, 0);
                ShowToastMessage(mess2);
                ServerManager.GetInstance().ChangeServer(newest);
                
                StaticData.changeServerMsg = mess2;
                RallatorContext.GetInstance().session.DisconnectSocket();
                Application.LoadLevel("SceneLogin");
            break;
            case 64001:
                CommonVectorValue cd = (CommonVectorValue)kEvent.dataObject;
                List<string> lstString = cd.lstStringValue;
                ShowToastMessage(lstString[0]);
                ShowFallText(lstString[1]);
                break;

            case 901:
                ClearAllLoadingBox();
                CommonString mess1 = (CommonString)kEvent.dataObject;
                ShowToastMessage(mess1.value);
                Debug.Log("---- show toast msg: " + mess1.value);
                break;

            case 149:
                CommonInt topType = (CommonInt)kEvent.dataObject;
                Int64 typeNap = topType.value;
                if (typeNap == 1)
                {
                    RallatorContext.GetInstance().mTopUpType = 1;
                }
                else
                {
                    RallatorContext.GetInstance().mTopUpType = 2;
                }
                CommonPreference.GetInstance().SaveTopupType(RallatorContext.GetInstance().mTopUpType);
                break;

            case 902:
                CommonString blockMess = (CommonString)kEvent.dataObject;
                ShowDuplicateLoginBox(blockMess.value);
                break;
            case 32:

                CommonVectorValue zMoneyUnread = (CommonVectorValue)kEvent.dataObject;
                SetBalance(zMoneyUnread.lstIntValue[0]);
                GameObject obj1 = GameObject.Find("PanelTopup");
                if (obj1 != null)
                {
                    PanelTopUp topup = obj1.GetComponent<PanelTopUp>();
                    topup.Dispatch(kEvent);
                }
                break;
            case 905:
                CommonString panelMessageBox = (CommonString)kEvent.dataObject;
                ShowMessageBox(panelMessageBox.value);
                break;
            case 904:
                CommonString panelMarqueeText = (CommonString)kEvent.dataObject;
                ShowPanelMarqueeText(panelMarqueeText.value);
                break;
            case 903:

                CommonVectorValue comMon = (CommonVectorValue)kEvent.dataObject;
                int t = (int)comMon.lstIntValue[0];
                string mess = comMon.lstStringValue[0];
                SHowPanelNotEnoughMoney(mess, t);

                break;

            case 1441:
                CommonVectorValue cmdMakeFriend = (CommonVectorValue)kEvent.dataObject;

                List<string> lstValueStringMakeFriend = cmdMakeFriend.lstStringValue;

                string messFriend = lstValueStringMakeFriend[0];
                string usnMakeFriend = lstValueStringMakeFriend[1];
                this.tmpFriendUsn = usnMakeFriend;

                string messPopup = string.Format("{0}. Bạn có đồng ý không?",messFriend);
                this.ShowConfirmBox(-1, new ConfirmBoxCallback(ConfirmMakeFriendBoxClose), messPopup);
                break;
            
            case 30005:
                ClearAllLoadingBox();
                CommonVectorValue cmdAccept = (CommonVectorValue)kEvent.dataObject;
                List<string> lstValueAccept = cmdAccept.lstStringValue;

                RallatorContext.GetInstance().mInfo.user.mobile = lstValueAccept[0];
                string messagePhone = "Bạn đã kích hoạt thành công số điện thoại. Số điện thoại của bạn là: " + lstValueAccept[0];

                ShowToastMessage(messagePhone);
                break;
            case 137:
                CommonVectorValue comValue = (CommonVectorValue)kEvent.dataObject;

                List<string> lstValueString1 = comValue.lstStringValue;
                List<long> lstValueInt1 = comValue.lstIntValue;

                long zMoney = lstValueInt1[0];
                string messBuy = lstValueString1[0];

                SimpleJSON.JSONNode jsonObj = SimpleJSON.JSON.Parse(messBuy);
                string messResult = messBuy;
                if (jsonObj != null)
                {
                    messResult = jsonObj["message"].Value;
                }

                string message1 = messResult + "\n -Số Za hiện tại:" +RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
                ShowMessageBox(message1);
                Logger.GetInstance().Log("PurchaseCardSuccess");
                break;
            case 133:
            case 1331:
                MyInfoDispatch(kEvent);
                break;

            case 3511:
                ShowPopupInfo("VQMM/PanelVQMM");
                VQMMDispatch(kEvent);
                break;

            case 3512:
                VQMMDispatch(kEvent);
                break;
            
            case 10019:
                GameObject panelListSlot = GameObject.Find("PanelListLeague");
                if (panelListSlot != null) {
                    PanelListAllLeague script = panelListSlot.GetComponent<PanelListAllLeague>();
                    script.OnDispatch(kEvent);
                }
            break;
            case 10021:
                SlotMachineEventInfo(kEvent);
            break;
            case 10026:
                GameObject panelResultSlotLeague = GameObject.Find("PanelListLeagueResult");
                if (panelResultSlotLeague != null) {
                    PanelListLeagueResult script = panelResultSlotLeague.GetComponent<PanelListLeagueResult>();
                    script.OnDispatch(kEvent);
                }
            break;
            case 10027:
                SlotMachineAwardDetail(kEvent);
                break;
            case 3560:
                BoomAward((CommonVectorValue)kEvent.dataObject);
                break;
			case 3601:
				GameObject panelTop100 = GameObject.Find("PanelTop100");
                if (panelTop100 != null) {
					PanelTop100 script = panelTop100.GetComponent<PanelTop100>();
                    script.OnDispatch(kEvent);
                }
                break;
        }
    }
    
    public void ButtonPhoneClick()
    {
        string mobile1 = RallatorContext.GetInstance().systemphone;
        mobile1 = mobile1.Replace("Mobile: ", String.Empty);
        mobile1 = mobile1.Replace(" ", String.Empty);
        Application.OpenURL("tel://" + mobile1);
        Logger.GetInstance().Log("HotlineClick");
    }

    public void ButtonFbClick()
    {
        string linkFb = RallatorContext.GetInstance().systemfacebook;
        Application.OpenURL(linkFb);
        Logger.GetInstance().Log("FanpageClick");
    }

    public void ShowGameTopup()
    {
        ShowTopup(1);
    }

    public void ButtonExchangeClick()
    {
        this.ShowTopup(2);
        Logger.GetInstance().Log("Clickdoithuong");
    }

    public virtual void ButtonLeagueClick()
    {
        Object prefab = Resources.Load("SlotMachine/PanelListLeague");
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot != null)
        {
            GameObject panelLeagueList= NGUITools.AddChild(goUIRoot, (GameObject)prefab);
            panelLeagueList.name = "PanelListLeague";
        }
    }


    public void ButtonTicketClick()
    {
        Object prefab = Resources.Load("SlotMachine/PanelListTicket");
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot != null)
        {
            GameObject panelLeagueList = NGUITools.AddChild(goUIRoot, (GameObject)prefab);
            panelLeagueList.name = "PanelListTicket";
        }
    }

    public void ButtonMissionClick()
    {
        ShowToastMessage("Coming soon...");
    }

    public void ButtonInfoClick()
    {
        ShowPopupInfo("PanelMyInfo");
    }

    public virtual void ButtonHelpClick()
    {        
        RallatorContext.GetInstance().session.RequestHelp("dieukhoan");
    }
    
    public void ButtonMessageClick()
    {
        ShowPopupInfo("PanelMessage");
    }
	
	public void ButtonTop100Click()
    {
        ShowPopupInfo("Popup/PanelTop100");
    }

    public virtual void BoomAward(CommonVectorValue proto) {
        string type = proto.lstStringValue[0];

        if (type.Equals("minipoker1") || type.Equals("minipoker2") || type.Equals("minipoker3")) {
            GameObject panelMP = GameObject.Find("PanelMiniPoker");
            if (panelMP != null) {
                panelMP.GetComponent<PanelMiniPokerScript>().BoomAward(proto);
                return;
            }
        }

        GameObject root = GameObject.Find("UI Root");
        if (root == null) {
            return;
        }

        GameObject panelJackpot = GameObject.Find("PanelJackpot");
        if (panelJackpot == null) {
            Object prefab = Resources.Load("Popup/PanelJackpot");
            panelJackpot = NGUITools.AddChild(root, (GameObject)prefab);
            panelJackpot.name = "PanelJackpot";
        }

        PanelJackpot panel = panelJackpot.GetComponent<PanelJackpot>();

        string textFooter = "Nổ hũ " + RallatorUtil.GetShortGameTitleFromCode(proto.lstStringValue[0]);

        string gameResult = string.Empty;
        if (proto.lstStringValue.Count > 1) {
            gameResult = proto.lstStringValue[1];
        }

        long gameJackpot = proto.lstIntValue[0];
        
        long playerZME = proto.lstIntValue[2];

        RallatorContext.GetInstance().mInfo.balance = playerZME;
        panel.SetMoney(gameJackpot, textFooter, gameResult);

        this.SetBalance(playerZME);
    }

    protected void ButtonMiniGameSetTime()
    {
        GameObject panelMiniGame = GameObject.Find("PanelButtonMiniGame");
        if (panelMiniGame == null) {
            return;
        }
        Transform tranform = panelMiniGame.transform.Find("ButtonMiniGame");
        ButtonMiniGameScript script = tranform.GetComponent<ButtonMiniGameScript>();
        script.SetTaixiuReaminngTime();
    }

    public void SlotMachineAwardDetail(KEvent kEvent) {

        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null) {
            return;
        }

        GameObject panelAward = GameObject.Find("PanelGetAward");
        if (panelAward == null) {
            string panelpath = "SlotMachine/PanelGetAward";
            if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")) {
                panelpath = "Candy/PanelGetCandyAward";
            }
            Object prefab = Resources.Load(panelpath);
            panelAward = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            panelAward.name = "PanelGetAward";
        }
        PanelGetAward panel = panelAward.GetComponent<PanelGetAward>();
        panel.Dispatch(kEvent);
    }

    public void SlotMachineEventInfo(KEvent kEvent) {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        GameObject panelInfo = GameObject.Find("PanelSlotLeagueInfo");
        if (panelInfo == null)
        {
            string panelpath = "SlotMachine/PanelSlotLeagueInfo";
            if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")) {
                panelpath = "Candy/PanelSlotLeagueCandyInfo";
            }
            Object prefab = Resources.Load(panelpath);
            panelInfo = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
            panelInfo.name = "PanelSlotLeagueInfo";
        }
        PanelSlotLeagueInfo panel = panelInfo.GetComponent<PanelSlotLeagueInfo>();
        panel.Dispatch(kEvent);
    }

    public void VQMMDispatch(KEvent kEvent) {
        GameObject obj = GameObject.Find("PanelVQMM");
        if (obj != null)
        {
            VQMMScript script = obj.GetComponent<VQMMScript>();
            script.Dispatch(kEvent);
        }
    }

    public void MyInfoDispatch(KEvent kEvent)
    {
        GameObject obj = GameObject.Find("PanelMyInfo");
        if (obj != null)
        {
            PanelMyInfoScript script = obj.GetComponent<PanelMyInfoScript>();
            script.Dispatch(kEvent);
        }
    }

    public void ConfirmMakeFriendBoxClose(int boxId, bool yesClick)
    {
        if (yesClick)
        {
            RallatorContext.GetInstance().session.AcceptFriend(this.tmpFriendUsn);
        }
        else
        {
            RallatorContext.GetInstance().session.DenyFriend(this.tmpFriendUsn);
        }
    }
    public void AddTopMessage(string message)
    {
        ShowPanelMarqueeText(message);
    }

    public void SHowPanelNotEnoughMoney(string mess, int type)
    {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }

        GameObject panel1 = GameObject.Find("PanelNotEnoughMoney");
        if (panel1 != null)
        {
            return;
        }

        panel1 = GameObject.Find("PanelTaixiuBuyIn");
        if (panel1 != null)
        {
            return;
        }

        Object prefab = Resources.Load("PanelNotEnoughMoney");
        GameObject panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        panel.name = "PanelNotEnoughMoney";
        PanelNotEnoughMoney script = panel.GetComponent<PanelNotEnoughMoney>();
        script.SetMessage(mess, type);
    }

    public void SHowPanelServerSelection()
    {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        List<ActionItem> lstItem = new List<ActionItem>();
        List<ServerInfo> lstServerInfo = ServerManager.GetInstance().GetListServerInfo();
        if (lstServerInfo != null)
        {
            for (int i = 0; i < lstServerInfo.Count; i++)
            {
                lstItem.Add(new ActionItem( lstServerInfo[i].mServerId,lstServerInfo[i].mServerName, i));
            }
        }
        
        Object prefab = Resources.Load("PanelSelection");
        GameObject panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        PanelSelection script = panel.GetComponent<PanelSelection>();
        script.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionServerClick);
        script.SetListActionItem("Chọn máy chủ",lstItem);
    }

    protected void SelectionServerClick(System.Object tag)
    {
        int t = (int)tag;
        ServerManager.GetInstance().ChoosenServer(t);
    }

    public void ShowSetting()
    {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }

        Object prefab = Resources.Load("PanelSetting");
        goSetting = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
        goSetting.name = "PanelSetting";
        PanelSetting script = (PanelSetting)goSetting.GetComponent(typeof(PanelSetting));
        script.listener = this;
    }
    
    public void CheckToSaveServer(ServerInfo si)
    {
        ServerInfo svUsed = CommonPreference.GetInstance().GetServerDefault_1();
        if (svUsed != null)
        {
            if (!svUsed.mHost.Equals(si.mHost) || svUsed.mPort != si.mPort)
            {
                CommonPreference.GetInstance().SaveServerDefault_1(si);
                CommonPreference.GetInstance().SaveServerDefault_2(svUsed);
            }
        }
        else
        {
            CommonPreference.GetInstance().SaveServerDefault_1(si);
        }
    }
    
    public void LogoutSdk()
    {
        
#if UNITY_ANDROID || UNITY_EDITOR

        if (RallatorContext.GetInstance().mInfo.mLastLoginType != 1)
        {
            return;
        }

#elif UNITY_IPHONE
        this.IosLogout();
#endif    
    }
    

    private int IosLogout()
    {
        return 0;
    }
    
    private void AndroidUdid(string data)
    {
        RallatorContext.GetInstance().mInfo.deviceId = data;
    }

    public void AndroidGetUdid()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiUdidThread));
    }
    
    private void runOnUiUdidThread()
    {
        using (AndroidJavaObject currentActivity = new AndroidJavaObject("com.game.selsalin.daiza.UnityPlayerActivity"))
        {

            if (currentActivity != null)
            {
                currentActivity.Call("getUdid", "hi");
            }
        }
    }


    public void ChipPayment()
    {
        if (RallatorContext.GetInstance().isChipClose) {
            ShowMessageBox("Chức năng đang được cập nhật!");
            return;
        }
#if UNITY_ANDROID || UNITY_EDITOR
            this.AndroidPayChip();
#elif UNITY_IPHONE
        this.IosPayChip();
#endif  
    }

    public void XuPayment()
    {
#if UNITY_ANDROID || UNITY_EDITOR     
    	this.AndroidPayXu();
#elif UNITY_IPHONE
        this.IosPayXu();
#endif             
    }

	private int IosPayXu()
    {
        return 0;
    }

	private int IosPayChip()
    {
        return 0;
    }

    protected void AndroidPayXu()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadPayXu));
    }
    private void runOnUiThreadPayXu()
    {
        using (AndroidJavaObject currentActivity = new AndroidJavaObject("com.game.ralvevio.UnityPlayerActivity"))
        {

            if (currentActivity != null)
            {
                currentActivity.Call("payment", "hi");
            }
        }
    }


    protected void AndroidPayChip()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadPayChip));
    }

    private void runOnUiThreadPayChip()
    {
        using (AndroidJavaObject currentActivity = new AndroidJavaObject("com.game.ralvevio.UnityPlayerActivity"))
        {
            if (currentActivity != null)
            {
                currentActivity.Call("paymentchip", "hi");
            }
        }
    }
    public virtual void AddButtonMiniGame()
    {
        if (RallatorContext.GetInstance().isOnSvTestOrSm) {
            return;
        }
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop != null)
        {
            Object prefab = Resources.Load("MiniGame/PanelButtonMiniGame");
            GameObject goButtonMiniGame = GameObject.Find("UI Root");
            if (goButtonMiniGame != null) {
                GameObject buttonMiniGame = NGUITools.AddChild(goButtonMiniGame, (GameObject)prefab);
                buttonMiniGame.name = "PanelButtonMiniGame";
            }
        }
    }

    public void MiniPokerDispatch(KEvent kEvent, bool createnew) {
        GameObject panel = GameObject.Find("PanelMiniPoker");

        if (panel == null && createnew) {
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {   
                Object prefab = Resources.Load("PanelMiniPoker");
                if (goPanelTop == null)
                {
                    return;
                }
                panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
                panel.name = "PanelMiniPoker";
                PanelMiniPokerScript script = panel.GetComponent<PanelMiniPokerScript>();
                script.SetListener(this);
            }
        }
        if (panel != null) {
            PanelMiniPokerScript script = panel.GetComponent<PanelMiniPokerScript>();
            script.Dispatch(kEvent);
        }
    }

    public void BaucuasvDispatch(KEvent kEvent, bool create) {
        GameObject panel = GameObject.Find("PanelBaucua");

        if (panel == null && create) {
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {   
                Object prefab = Resources.Load("PanelBaucua");
                if (goPanelTop == null)
                {
                    return;
                }
                panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
                panel.GetComponent<BaucuasvScript>().SetListener(this);
                panel.name = "PanelBaucua";
            }
        }
        if (panel != null) {
            BaucuasvScript script = panel.GetComponent<BaucuasvScript>();
            script.Dispatch(kEvent);
        }
    }

    public void TaiXiuDispatch(KEvent kevent, bool create) {
        GameObject panel = GameObject.Find("PanelTaiXiu");
        
        if (panel == null && create) {
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {   
                Object prefab = Resources.Load("PanelTaiXiu");
                if (goPanelTop == null)
                {
                    return;
                }
                panel = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
                panel.name = "PanelTaiXiu";
                panel.GetComponent<PanelTaiXiu>().SetListener(this);

            }
        }

        if (panel == null && !create && kevent.eventId == 247) {
            //Update Balance
            long result = ((GambPlayerResult)kevent.dataObject).balance;
            SetBalance(result);
        }

        if (panel != null) {
            PanelTaiXiu script = panel.GetComponent<PanelTaiXiu>();
            script.Dispatch(kevent);
        }
    }

    public void ShowPopupInfo(string name)
    {
        // The popup is named by the prefab path's last part, the name its replies find it by.
        string popupName = name.Substring(name.LastIndexOf('/') + 1);
        GameObject panelInfo = GameObject.Find(popupName);
        if (panelInfo == null)
        {
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {   
                Object prefab = Resources.Load(name);
                if (goPanelTop == null)
                {
                    return;
                }
                panelInfo = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
                panelInfo.name = popupName;
                
                PopupBase scriptInfo = panelInfo.GetComponent<PopupBase>();
                scriptInfo.SetListener(this);
            }
        }
    }

    public void ShowTopupOnGame()
    {
        ShowTopup(1,true);
    }

    public void ShowTopup()
    {
        ShowTopup(1,false);
    }

    public void ShowTopup(int type)
    {
        
        ShowTopup(type,false);
    }

    public void ShowTopup(int type,bool isOnGame)
    {
        
        GameObject panelPopUp = GameObject.Find("PanelTopup");
        if (panelPopUp == null)
        {
            GameObject goPanelTop = GameObject.Find("UI Root");
            if (goPanelTop != null)
            {
                Object prefab = Resources.Load("PanelTopup");
                if (goPanelTop == null)
                {
                    return;
                }
                panelPopUp = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
                panelPopUp.name = "PanelTopup";
                PanelTopUp script = panelPopUp.GetComponent<PanelTopUp>();
                script.SelectBox(type);
                if (isOnGame) {
                    script.SetOnGame();
                }
            }
        }
        Logger.GetInstance().Log("Clicknaptien");
    }

    public void TransferToMerchant(MerchanrInfo merchant)
    {
        ShowPopupInfo("PanelFriend");
        GameObject panelFriend = GameObject.Find("PanelFriend");
        if (panelFriend != null)
        {
            PanelFriendScript script = panelFriend.GetComponent<PanelFriendScript>();
            script.TransferToMerchant(merchant);
        }
    }

    public virtual void SetUnreadMsg(Int64 msg)
    {
        RallatorContext.GetInstance().mInfo.unreadMsg = (int)msg;
    }
    
    public virtual void SetBalance(long balance)
    {
        RallatorContext.GetInstance().mInfo.balance = balance;
    }
    
    public virtual void SetGender()
    {

    }
    
    public virtual void SetPlayerInfoHasChange(bool change)
    {

    }

    public virtual void AndroidLoggedByPhone(string message)
    {
        this.ShowLoadingBox();
        Debug.Log("android receive phone login =" + message);
        
        string type = message.Substring(0,message.IndexOf("@@@"));
        string phone = message.Substring(message.IndexOf("@@@")+3,message.Length - message.IndexOf("@@@")-3);
        RallatorContext.GetInstance().session.UpdatePhone(int.Parse(type), phone);
    }

    public virtual void IosLoggedByPhone()
    {
        string data = PlayerPrefs.GetString("LoggedPhone");
        
        if (data.Equals(string.Empty))
        {
            return;
        }
        Debug.Log("message receive avatar =" + data);

        string type = data.Substring(0,data.IndexOf("@@@"));
        string phone = data.Substring(data.IndexOf("@@@")+3,data.Length - data.IndexOf("@@@")-3);
        
        PlayerPrefs.SetString("LoggedPhone", string.Empty);

        //send to server
        RallatorContext.GetInstance().session.UpdatePhone(int.Parse(type), phone);
    }
    
    public void ButtonEmailClick()
    {
        GameObject goPanelTop = GameObject.Find("UI Root");
        if (goPanelTop == null)
        {
            return;
        }
        Object prefab = Resources.Load("PanelFeedback");

        GameObject goUIRoot = NGUITools.AddChild(goPanelTop, (GameObject)prefab);
    }
}
