/*
 * Runs the slot-machine lobby scene. OnEnable assigns atlas sprites to the background, menus and
 * buttons. Start resets the slot choice in StaticData, fills the header from the shared
 * RallatorContext and binds three SlotRoom objects, found by name, to their game codes; one second
 * later it asks the session for events and the main config. Server replies arrive through
 * OnDispatch, which parses flat CommonVectorValue lists into per-room blinds, a ticket count,
 * HuInfo amounts and SlotEvent records. The room handlers update rooms only when lstRoom, filled
 * in Init, holds three rooms.
 */
using System.Collections;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

public class SlotRoomSene : BaseScene
{
    public GameObject goMainEvent;
    public GameObject goGirl;
    public GameObject goLabelName;
    public GameObject goLabelBlance;
    public GameObject goBtnBalance;
    public GameObject goLabelPhone;
    public GameObject goLabelFacebook;
    public GameObject goLabelevel;
    public GameObject goProcessLevel;
    public GameObject goBtnExchange;
    public GameObject goDefaultAvatar;
    public GameObject goTexttureAvatar;
    /// <summary>
    /// When true, Start and OnDispatch skip their BaseScene calls.
    /// </summary>
    bool test;
    public GameObject goInboxNotify;
    public GameObject goTicketNotify;

    public GameObject goBottomMenu;
    public GameObject goTopMenu;


    public GameObject goBgr;
    public GameObject goBtnBack;
    public GameObject goBtnInbox;
    public GameObject goBtnRuler;
    public GameObject goBtnSetting;

    /// <summary>
    /// Holds the most recent event reply passed to SlotMachineGetEvents.
    /// </summary>
    CommonVectorValue protoEvent;

    public GameObject goHomeMess;

    /// <summary>
    /// Events from every event reply; the list is not cleared between replies, so each new reply
    /// appends to it.
    /// </summary>
    List<SlotEvent> mLstEvent = new List<SlotEvent>();

    /// <summary>
    /// Room objects in SlotMachine1..3 order; index i matches the i-th triple in the config reply
    /// and the slotmachine(i+1) list in the event split.
    /// </summary>
    List<GameObject> lstRoom = new List<GameObject>();

    float WIDTH_EVENT = 230f;
	float SPACING = 10f;


    /// <summary>
    /// Filled by ListTicket, which clears it before parsing.
    /// </summary>
    List<TicketInfo> mLstTicket = new List<TicketInfo>();

    /// <summary>
    /// Runs before Start each time the scene is enabled; each call pairs an object, or a child
    /// found by transform path, with an atlas and a sprite name. Every child path named here must
    /// exist in the hierarchy, because Find returns null for a missing one and the .gameObject
    /// access then throws.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();

        AssetLoader.GetInstance().SetImage(goBgr, "BgrHomeAtlas", "BgHome1500x1000");

        AssetLoader.GetInstance().SetImage(goBtnBack, "SlotMachineCommonAtlas", "bt_BackSetting");
        AssetLoader.GetInstance().SetImage(goBtnInbox, "SlotMachineCommonAtlas", "bt_HopThu");
        AssetLoader.GetInstance().SetImage(goBtnInbox.transform.Find("SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
        AssetLoader.GetInstance().SetImage(goBtnRuler, "SlotMachineCommonAtlas", "bt_LuatChoi");
        AssetLoader.GetInstance().SetImage(goBtnSetting, "SlotMachineCommonAtlas", "bt_CaiDat");

        AssetLoader.GetInstance().SetImage(goHomeMess, "SlotMachineCommonAtlas", "Bg_NguoiThang");
        AssetLoader.GetInstance().SetImage(goHomeMess.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "Icin_LoaNguoiThang");
        
        AssetLoader.GetInstance().SetImage(goBtnBalance, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
        AssetLoader.GetInstance().SetImage(goBtnBalance.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "bt_AddZota");

        AssetLoader.GetInstance().SetImage(goGirl, "SlotMachineCommonAtlas", "girl");

        AssetLoader.GetInstance().SetImage(goTopMenu, "SlotMachineCommonAtlas", "img_TopMenuBG");
        AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/SpriteAvatarBorder").gameObject, "SlotMachineCommonAtlas", "AvatarKhung");
        AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/ProgressBar").gameObject, "SlotMachineCommonAtlas", "LevelTo_BG");
        AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/ProgressBar/SpriteForeground").gameObject, "SlotMachineCommonAtlas", "LevelTo_Running");
        

        AssetLoader.GetInstance().SetImage(goBottomMenu, "SlotMachineCommonAtlas", "img_BottomMenuBG");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonStore").gameObject, "SlotMachineCommonAtlas", "bt_CuaHang");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonStore/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");

        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket").gameObject, "SlotMachineCommonAtlas", "bt_VeGiai");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket/SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
        

        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonLeague").gameObject, "SlotMachineCommonAtlas", "bt_GiaiDau");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonLeague/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");

        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTop100").gameObject, "SlotMachineCommonAtlas", "bt_Top100");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTop100/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
     
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonMission").gameObject, "SlotMachineCommonAtlas", "bt_NhiemVu");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonMission/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");

        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonPhone/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_HotLine");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonFb/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_FaceBook");
        AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonFb/Sprite (1)").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
    

    }

    // Use this for initialization
    void Start()
    {  
        // With test false the BaseScene start-up runs before anything below.
        if(!test)
            base.Start();

        // Clears any slot event and ticket choice left from an earlier visit; -1 is also the value
        // StaticData starts with.
        StaticData.slotEventId = -1;
        StaticData.slotTicketId = -1;
        StaticData.slotTicketType = -1;

        // The coroutine yields on a one-second wait before sending anything, so Init below
        // finishes and lstRoom is filled before the requests go out.
        StartCoroutine(GetEvents());
        Init();
    }

    void Init()
    {
        RallatorContext.GetInstance().mInfo.currentGameCode = "slotmachine";

        // The extra config is requested only while the cached list is empty; both logout paths in
        // this scene reset it to an empty list, so it is fetched again after the next login.
        if (RallatorContext.GetInstance().lstMoreConfig.Count == 0)
        {
            RallatorContext.GetInstance().session.GetMoreConfig();
        }

        // Shows or hides the inbox badge from the cached unread count.
        SetUnreadMsg((long)RallatorContext.GetInstance().mInfo.unreadMsg);

        RallatorContext.GetInstance().session.GameGetTicket();

        SetBalance(RallatorContext.GetInstance().mInfo.balance);

        // Level 30 stays in place if experience is null or not a number, and also above 32767,
        // where short.Parse overflows and the catch swallows it. The bar takes level/100; for
        // example, experience "45" gives 0.45.
        int level = 30;
        try
        {
            level = short.Parse(RallatorContext.GetInstance().mInfo.experience);
        }
        catch (System.Exception)
        {

        }
        goProcessLevel.GetComponent<UIProgressBar>().value = level / 100f;

        // Looks up SlotMachine1..SlotMachine3 by object name and binds each to game code
        // slotmachine1..3, so the order of lstRoom follows i.
        for (int i = 1; i <= 3; i++)
        {
            GameObject instanceObject = GameObject.Find("SlotMachine" + i);
            SlotRoom slotRoom = instanceObject.GetComponent<SlotRoom>();
            switch (i)
            {
                case 1:
                    slotRoom.Init("slotmachine1");
                    break;
                case 2:
                    slotRoom.Init("slotmachine2");
                    break;
                case 3:
                    slotRoom.Init("slotmachine3");
                    break;
            }

           

            if (instanceObject != null)
            {
                lstRoom.Add(instanceObject);
            }
        }

        // With the rooms bound, each one gets its cached HuInfo amount.
        SetHuInfo();

        goLabelPhone.GetComponent<UILabel>().text = RallatorContext.GetInstance().systemphone;




        // Seeds the home marquee with two fixed lines.
        HomeMessageScript hs = goHomeMess.GetComponent<HomeMessageScript>();
        List<string> lstJustForShowing = new List<string>()
		{
			"Chào mừng bạn đến với Solleno",
			"Chúc mừng ABC đã ABC",
		};
        hs.AddMessage(lstJustForShowing);



        // On the test or SM server the bottom menu and the girl artwork are hidden.
        if (RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            goBottomMenu.SetActive(false);

            goGirl.SetActive(false);
        }


        // After a recovery, opens the change-password panel once and clears the flag so it does
        // not open again.
        if (RallatorContext.GetInstance().onRecover)
        {
            ShowPopupInfo("PanelChangePwd");
            RallatorContext.GetInstance().onRecover = false;
        }

        // Gender 0 on a live connection opens the gender picker with this scene as its listener.
        // Otherwise, off the test server, a null or empty mobile opens the phone update panel
        // instead. Only one of the two panels can open here.
        if (RallatorContext.GetInstance().mInfo.gender == 0 && RallatorContext.GetInstance().session.mConnected)
        {

            // Without a UI Root no panel can be parented, so Init stops here; every earlier step
            // has already run.
            GameObject mapNode = GameObject.Find("UI Root");
            if (mapNode == null)
            {
                return;
            }

            Object obj = Resources.Load("PanelGender", typeof(Object));
            GameObject instanceObject = NGUITools.AddChild(mapNode, (GameObject)obj);
            instanceObject.name = "PanelGender";

            instanceObject.GetComponent<PanelSelectGender>().SetListener(this);
        }
        else if (!RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            if (null == RallatorContext.GetInstance().mInfo.user.mobile || RallatorContext.GetInstance().mInfo.user.mobile.Equals(string.Empty))
            {
                GameObject mapNode = GameObject.Find("UI Root");
                if (mapNode == null)
                {
                    return;
                }
                Object obj = Resources.Load("PanelUpdatePhone", typeof(Object));
                GameObject instanceObject = NGUITools.AddChild(mapNode, (GameObject)obj);
            }



        }


    }

    IEnumerator GetEvents()
    {
        // Waits one second, then sends both requests back to back.
        yield return new WaitForSeconds(1.0f);

        RallatorContext.GetInstance().session.SlotMachineGetEvent();
        RallatorContext.GetInstance().session.SlotMachineGetMainConfig();

    }



    void Test()
    {
        GameObject IndicatorView = GameObject.Find("IndicatorView");
        IndicatorView.GetComponent<IndicatorView>().AddItem(5, 4);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Every event first clears all loading boxes and is then routed by eventId; ids not listed get
    /// no further handling. Each case casts dataObject to the type its handler expects, so a
    /// payload of another type throws InvalidCastException.
    /// </summary>
    public override void OnDispatch(KEvent kEvent)
    {
        if(!test)
            base.OnDispatch(kEvent);

        ClearAllLoadingBox();

        switch (kEvent.eventId)
        {
            // Re-reads every bound room's HuInfo amount from the cache.
            case (int)KEventID.NEW_MINIGAME_JACKPOT:
            {
                SetHuInfo();

                break;
            }


            case (int)KEventID.SLOT_MACHINE_GET_EVENTS:
                {
                    CloseLoadingBox();
                    SlotMachineGetEvents((CommonVectorValue)kEvent.dataObject);
                    break;
                }
            case (int)KEventID.JOIN_TABLE_REP:
                {
                    SlotMachineJoin((JoinTableResponse)kEvent.dataObject);
                    break;
                }

            case (int)KEventID.SLOT_MACHINE_GET_CONFIG:
                {
                    SlotMachineGetConfig((CommonVectorValue)kEvent.dataObject);
                    break;
                }

            case (int)KEventID.GET_GIFT:
                {
                    GetGift((CommonVectorValue)kEvent.dataObject);
                    break;
                }

            // The payload is not read; SetMoreConfigData uses the config lists already stored in
            // the context.
            case (int)KEventID.MORE_CONFIG:
                {
                    CommonVectorValue cv = (CommonVectorValue)kEvent.dataObject;
                    SetMoreConfigData();
                    break;
                }

            // The label is refreshed from mInfo.balance in the context.
            case (int)KEventID.UPDATE_BALANCE:
                {
                    CommonVectorValue arrVal = (CommonVectorValue)kEvent.dataObject;

                    long newBlance = arrVal.lstIntValue[0];

                    SetBalance(RallatorContext.GetInstance().mInfo.balance);

                    break;
                }

            // Server marquee lines are kept in the context's lstHomeMsg and also queued on the
            // home marquee.
            case (int)KEventID.SYSTEM_MARQUEE_IN_GAME:
                {
                    List<string> arrayGetMessageShow = RallatorUtil.GetSlideMessageFromCode((CommonVectorValue)kEvent.dataObject);

                    RallatorContext.GetInstance().lstHomeMsg.AddRange(arrayGetMessageShow);

                    HomeMessageScript hs = goHomeMess.GetComponent<HomeMessageScript>();
					hs.AddMessage(arrayGetMessageShow);

                    break;
                }
        }
    }



    /// <summary>
    /// Each ticket takes 4 longs (id, blind, number, type) and 3 strings (gamecode, title,
    /// content), and total is set to 1. The count comes from the long list alone, so the string
    /// list needs at least 3 entries per ticket. A trailing partial group of longs is ignored.
    /// Example: 8 longs and 6 strings give two tickets, the second reading longs 4-7 and strings
    /// 3-5.
    /// </summary>
    void ListTicket(CommonVectorValue proto)
    {

        List<long> arrIntValue = proto.lstIntValue;
        List<string> arrStrValue = proto.lstStringValue;


        mLstTicket.Clear();

        int NUMBER_ELEMENT_INT = 4;
        int NUMBER_ELEMENT_STR = 3;

        int sizeArrInt = arrIntValue.Count;
        int sizeLoop = sizeArrInt/NUMBER_ELEMENT_INT;
        for (int i = 0; i < sizeLoop; i++)
        {
            TicketInfo item = new TicketInfo();
            item.id = arrIntValue[i * NUMBER_ELEMENT_INT];
            item.blind = arrIntValue[i * NUMBER_ELEMENT_INT + 1];
            item.total = 1;
            item.number = arrIntValue[i * NUMBER_ELEMENT_INT + 2];
            item.type = arrIntValue[i * NUMBER_ELEMENT_INT + 3];

            item.gamecode = arrStrValue[i * NUMBER_ELEMENT_STR];
            item.title = arrStrValue[i * NUMBER_ELEMENT_STR + 1];
            item.content = arrStrValue[i * NUMBER_ELEMENT_STR + 2];

            mLstTicket.Add(item);
           
        }

    }




    /// <summary>
    /// Wraps the text in a one-item list and queues it through AddPiorityMessage instead of
    /// AddMessage.
    /// </summary>
    public override void ShowPanelMarqueeText(string text)
    {
        HomeMessageScript hs = goHomeMess.GetComponent<HomeMessageScript>();

		List<string> lstJustForShowing = new List<string>()
		{
			text,
		};

		hs.AddPiorityMessage(lstJustForShowing);
        
    }



    /// <summary>
    /// The first string is the notice text, and the first long is passed to SetBalance. The box
    /// then quotes mInfo.balance through FormatCurrency. Both lists must be non-empty, or the
    /// indexing throws. Afterwards a GET_GIFT event carrying the same proto is dispatched.
    /// </summary>
    public void GetGift(CommonVectorValue proto)
    {
        List<long> arrIntValue = proto.lstIntValue;
        List<string> arrStrValue = proto.lstStringValue;
        string cntentNoti = arrStrValue[0];
        long add = arrIntValue[0];

        SetBalance(add);


        ShowMessageBox(cntentNoti + " Tài khoản hiện tại của bạn là: "+ RallatorUtil.FormatCurrency( RallatorContext.GetInstance().mInfo.balance));


        MessageDispatch(new KEvent((int)KEventID.GET_GIFT, proto));

    }



    /// <summary>
    /// Reads three longs per room: minLevel, ticketID and blind. Room i gets SetBlind(minLevel,
    /// ticketID) and SetTicketInfo(blind). Nothing happens unless lstRoom holds three rooms and at
    /// least 9 values arrived. Example: [1,10,500, 5,11,1000, 10,12,5000, 2] configures rooms 1-3
    /// from the first nine values and uses the tenth as the ticket count.
    /// </summary>
    void SlotMachineGetConfig(CommonVectorValue proto)
    {

        List<long> arrSumValue = proto.lstIntValue;

        int NUMBER_ELEMENT = 3;

        int NUMBER_ROOM = 3;

        if(lstRoom.Count != NUMBER_ROOM || arrSumValue.Count < NUMBER_ROOM*NUMBER_ELEMENT)
			return;

        int storeCount = NUMBER_ROOM;
        
        for (int i = 0; i<storeCount; i++)
        {
            long minLevel = arrSumValue[i*NUMBER_ELEMENT];
            long ticketID = arrSumValue[i*NUMBER_ELEMENT + 1];
            long blind = arrSumValue[i * NUMBER_ELEMENT + 2];

            lstRoom[i].GetComponent<SlotRoom>().SetBlind(minLevel, ticketID);
            lstRoom[i].GetComponent<SlotRoom>().SetTicketInfo(blind);


        }

        // A tenth value, at index 9, is the ticket count. A positive count shows the ticket badge
        // with that number; zero or a negative count leaves the badge as it was.
        if (arrSumValue.Count >= NUMBER_ROOM * NUMBER_ELEMENT + 1)
        {
            long ticketcount = arrSumValue[9];

            if (ticketcount > 0)
            {
                goTicketNotify.SetActive(true);

                goTicketNotify.transform.Find("Label").GetComponent<UILabel>().text = ticketcount + "";
            }

        }

        



    }


    /// <summary>
    /// For each bound room, looks up the HuInfo for its gamecode and shows its money, or 0 when
    /// none is cached. Before Init fills lstRoom this updates nothing.
    /// </summary>
    void SetHuInfo()
    {
        foreach (GameObject item in lstRoom)
        {
            SlotRoom minigame = item.GetComponent<SlotRoom>();
            string gamecode = minigame.gamecode;

            HuInfo huInfo = RallatorUtil.GetHuByGamecode(gamecode);

            if (huInfo != null)
            {
                minigame.SetHuInfo(huInfo.money);
            }
            else
            {
                minigame.SetHuInfo(0);
            }
        }
    }

    void SlotMachineJoin(JoinTableResponse proto)
    {
        TablesScene.DoJoinTable(proto, true);
    }



    /// <summary>
    /// Each event takes 3 strings (gamecode, image, web) and 4 longs (type, id, dateend, percent);
    /// the count is longs/4. remaintime is dateend minus the current epoch milliseconds when the
    /// end is still ahead, and stays 0 otherwise. Example: dateend 1,000,060,000 with now at
    /// 1,000,000,000 gives 60,000.
    /// </summary>
    void SlotMachineGetEvents(CommonVectorValue proto)
    {

        protoEvent = proto;

        List<long> arrIntValue = proto.lstIntValue;
        List<string> arrStrValue = proto.lstStringValue;



        Debug.Log("SlotMachineGetEvents = " +  RallatorUtil.ListStringToString(arrStrValue));
        Debug.Log("SlotMachineGetEvents = " + RallatorUtil.ListLongToString(arrIntValue));

        // Unix epoch in UTC; the next line measures milliseconds since it, the same scale dateend
        // is compared on.
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        long currenttimeinmili = (long)(System.DateTime.UtcNow - epochStart).TotalMilliseconds;

        int NUMBER_ELEMENT_INT = 4;
        int NUMBER_ELEMENT_STR = 3;

        int sizeArrInt = arrIntValue.Count;
        int sizeLoop = sizeArrInt / NUMBER_ELEMENT_INT;
        for (int i = 0; i < sizeLoop; i++)
        {
            SlotEvent slotEvent = new SlotEvent();
            slotEvent.gamecode = arrStrValue[i * NUMBER_ELEMENT_STR];
            slotEvent.image = arrStrValue[i * NUMBER_ELEMENT_STR+1];
            slotEvent.web = arrStrValue[i * NUMBER_ELEMENT_STR + 2];

            slotEvent.type = arrIntValue[i * NUMBER_ELEMENT_INT];
            slotEvent.id = arrIntValue[i * NUMBER_ELEMENT_INT + 1];
            slotEvent.dateend = arrIntValue[i * NUMBER_ELEMENT_INT + 2];
            slotEvent.percent = arrIntValue[i * NUMBER_ELEMENT_INT + 3];


            if (slotEvent.dateend > currenttimeinmili)
            {
                slotEvent.remaintime = slotEvent.dateend - currenttimeinmili;
            }

            mLstEvent.Add(slotEvent);

        }


        // Any event hides the girl artwork and shows the event box; with no events both keep their
        // current state.
        if (mLstEvent.Count > 0)
        {
            goGirl.SetActive(false);
            goMainEvent.SetActive(true);
        }

        

        // The full list goes to the event box even when it is empty.
        goMainEvent.GetComponent<BoxEventScript>().SetListEvent(mLstEvent);









        // Splits events by exact gamecode match; other codes appear only in the main event box.
        List<SlotEvent> lstSlotMachine1Evt = new List<SlotEvent>();
        List<SlotEvent> lstSlotMachine2Evt = new List<SlotEvent>();
        List<SlotEvent> lstSlotMachine3Evt = new List<SlotEvent>();

        foreach (SlotEvent item in mLstEvent)
        {
            if (item.gamecode.Equals("slotmachine1"))
            {
                lstSlotMachine1Evt.Add(item);
            }

            if (item.gamecode.Equals("slotmachine2"))
            {
                lstSlotMachine2Evt.Add(item);
            }

            if (item.gamecode.Equals("slotmachine3"))
            {
                lstSlotMachine3Evt.Add(item);
            }
        }


        // The per-room lists are handed over only when all three rooms were bound, in Init's
        // order.
        if (lstRoom.Count == 3)
        {
            lstRoom[0].GetComponent<SlotRoom>().SetLstEvent(lstSlotMachine1Evt);
            lstRoom[1].GetComponent<SlotRoom>().SetLstEvent(lstSlotMachine2Evt);
            lstRoom[2].GetComponent<SlotRoom>().SetLstEvent(lstSlotMachine3Evt);
        }

       

    }

    /// <summary>
    /// On the test or SM server, back logs out to SceneLogin and empties the extra config so Init
    /// fetches it again. Elsewhere it loads SceneGames.
    /// </summary>
    public override void OnKeyBack()
    {
        if (RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            RallatorContext.GetInstance().lstMoreConfig = new List<long>();
            RallatorContext.GetInstance().isShowNews = false;
            RallatorContext.GetInstance().session.Logout();
            Application.LoadLevel("SceneLogin");
        }
        else
        {
            Application.LoadLevel("SceneGames");
        }
    }

    /// <summary>
    /// Expects at least three longs and one string in the cached config. Index 0 sets cashouton,
    /// index 1 sets receiveTranferRate and index 2 sets transferon; any non-zero value counts as
    /// on. Example: [1, 90, 0] gives cashout on, rate 90 and transfer off. The first string becomes
    /// systemfacebook.
    /// </summary>
    public void SetMoreConfigData()
    {
        List<long> arrLong = RallatorContext.GetInstance().lstMoreConfig;

        RallatorContext.GetInstance().transferon = (arrLong[2] == 0) ? false : true;
        RallatorContext.GetInstance().receiveTranferRate = arrLong[1];
        RallatorContext.GetInstance().cashouton = (arrLong[0] == 0) ? false : true;

        RallatorContext.GetInstance().systemfacebook = RallatorContext.GetInstance().lstStringMoreConfig[0];

        Debug.Log("fb ="+ RallatorContext.GetInstance().systemfacebook);

    }

    /// <summary>
    /// Same reset and logout as the test-server back path. LoadLevel does not stop this method, so
    /// LogoutSdk still runs afterwards.
    /// </summary>
    public void ButtonBackClick()
    {
        RallatorContext.GetInstance().lstMoreConfig = new List<long>();
        RallatorContext.GetInstance().isShowNews = false;
        RallatorContext.GetInstance().session.Logout();
        Application.LoadLevel("SceneLogin");

        LogoutSdk();
    }

    // display account info
    public override void SetGender()
    {
        int gender = RallatorContext.GetInstance().mInfo.gender;
        // Gender 1 and 2 pick the boy and girl default avatars; any other value leaves the sprite
        // unchanged.
        if (gender == 1)
        {
            goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
        }
        else if (gender == 2)
        {
            goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
        }

        // Then, off the test server, a null or empty mobile opens the phone update panel under UI
        // Root, the same check Init makes.
        if(!RallatorContext.GetInstance().isOnSvTestOrSm)
        {
            if (null == RallatorContext.GetInstance().mInfo.user.mobile || RallatorContext.GetInstance().mInfo.user.mobile.Equals(string.Empty))
            {
                GameObject mapNode = GameObject.Find("UI Root");
                if (mapNode == null)
                {
                    return;
                }
                Object obj = Resources.Load("PanelUpdatePhone", typeof(Object));
                GameObject instanceObject = NGUITools.AddChild(mapNode, (GameObject)obj);
            }
        }

        
    }


    public override void SetBalance(long balance)
    {
        // base.SetBalance runs first; the label then formats mInfo.balance from the context rather
        // than the argument itself.
        base.SetBalance(balance);

        goLabelBlance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
    }


    public override void SetUnreadMsg(long msg)
    {
        // Stores the count into the context cast to int. The badge shows that number when it is
        // positive and is hidden at zero or below.
        RallatorContext.GetInstance().mInfo.unreadMsg = (int)msg;

        if (RallatorContext.GetInstance().mInfo.unreadMsg > 0)
        {
            goInboxNotify.SetActive(true);
            goInboxNotify.transform.Find("Label").GetComponent<UILabel>().text = RallatorContext.GetInstance().mInfo.unreadMsg + "";
        }
        else
        {
            goInboxNotify.SetActive(false);
        }
    }


    public override void SetPlayerInfoHasChange(bool change)
    {
        // Only a reported change starts loading the avatar image named in the context into the
        // texture object; false does nothing.
        if (change)
        {
            string imageAvatarUrl = RallatorContext.GetInstance().mInfo.imageAvatarName;
            StartCoroutine(RallatorUtil.LoadImage(goTexttureAvatar, imageAvatarUrl));
        }
    }

}


/// <summary>
/// One event parsed by SlotMachineGetEvents; dateend is compared in epoch milliseconds, and
/// remaintime is the milliseconds left, or 0 once the end has passed.
/// </summary>
public class SlotEvent
{
    public long id;
    public long dateend;
    public long percent;
    public long remaintime;
    public long type;
    public string gamecode;
    public string image;
    public string web;

}

/// <summary>
/// One ticket parsed by ListTicket from 4 longs and 3 strings; total is always set to 1 there.
/// </summary>
public class TicketInfo
{
    public long id;
    public long blind;
    public long number;
    public long type;

    public long total;

    public string gamecode;
    public string title;
    public string content;
}
