/*
 * Fills a league event popup from plain values and keeps a live countdown to the event's end.
 * SetData writes the labels and the progress bar, turns the end time into milliseconds remaining,
 * and then builds top-player avatars and award rows from prefabs in the SlotMachine resources
 * folder. Update takes a second off the shared timeremaining value at a time and redraws it
 * through ShowTime. Init, run from Start, only reskins the popup for the current game code, and
 * the join button sends the stored event id before closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelSlotLeague : PopupBase
{
    public GameObject goTitle;
    public GameObject goNumPlayer;
    public GameObject goBoxTop;
    public GameObject goVip;
    public GameObject goTicket;
    public GameObject goTime;
    public GameObject goTexture;
    public GameObject goScrollGift;
    public GameObject goProgress;

    List<GameObject> mLstTop = new List<GameObject>();

    private long id;

    private int W = 200, H = 150;

    private float second = 0;

    /// <summary>
    /// Milliseconds left until the event ends. The first Update tick clamps the starting -1 to 0,
    /// so the label reads 00:00 until SetTime supplies a future end time.
    /// </summary>
    private long timeremaining =  -1;
    void Start()
    {
        Init();
    }

    void Init()
    {
        // The puzzle game code gets the candy atlas frames and also skins Box/Sprite; every other
        // game code gets the slot machine frames.
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "CandyCommonAtlas", "popup_bgr");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonJoin").gameObject, "CandyCommonAtlas", "btn_yeallow");
            AssetLoader.GetInstance().SetImage(goProgress.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
            AssetLoader.GetInstance().SetImage(goProgress, "SlotMachineGambAtlas", "GiaiDau_TimeBG");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "CandyCommonAtlas", "btn_red");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonJoin").gameObject, "SlotMachineGambAtlas", "bt_slot_2_2");
            AssetLoader.GetInstance().SetImage(goProgress.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
            AssetLoader.GetInstance().SetImage(goProgress, "SlotMachineGambAtlas", "GiaiDau_TimeBG");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "SlotMachineGambAtlas", "bt_slot_3_2");
        }
    }

    void Update()
    {
        second += Time.deltaTime;
        if (second >= 1)
        {
            // Once a second or more has built up, one second is removed, never going below 0.
            timeremaining = Math.Max(0, timeremaining - 1000);
            ShowTime();
            second = 0;
        }
    }

    /// <summary>
    /// Expects timeend as Unix milliseconds and percent on a 0–100 scale. The top list and the
    /// award list each spawn new child objects under their containers.
    /// </summary>
    public void SetData(long id, long ticket, long vip, long maxp, long currentp, long timeend, long percent, string title, string image, List<long> awards, List<SlotMachineTopPlayer> lstTop)
    {
        this.id = id;
        goTitle.GetComponent<UILabel>().text = title;
        goNumPlayer.GetComponent<UILabel>().text = currentp + "/" + maxp;
        goVip.GetComponent<UILabel>().text = vip + "";
        goTicket.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(ticket);




        // Maps the 0–100 percent to the bar's 0–1 range; for example, 40 becomes 0.4.
        goProgress.GetComponent<UIProgressBar>().value = percent / 100f;

        SetTime(timeend);

        SetLstTop(lstTop);

        SetLstGift(awards);
    }
    void ShowTime()
    {
        // For 3,725,000 ms, s is 3725 and m is 62, then s becomes 5, h 1 and m 2, giving 1:02:05.
        // For 65,000 ms the result is 01:05, because the hour part is left out when it is 0.
        long s = timeremaining / 1000;
        long m = s / 60;
        s = s % 60;
        long h = m / 60;
        m = m % 60;
        string strTimer = "";
        if (h > 0)
        {
            strTimer += h + ":";
        }
        if (m > 9)
        {
            strTimer += m + ":";
        }
        else
        {
            strTimer += "0" + m + ":";
        }
        if (s > 9)
        {
            strTimer += s;
        }
        else
        {
            strTimer += "0" + s;
        }
        goTime.GetComponent<UILabel>().text = strTimer;
    }

    void SetTime(long time)
    {
        DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        long cur_time = (long)(DateTime.UtcNow - epochStart).TotalMilliseconds;
        // Only a future end time replaces the countdown; a past or equal one leaves timeremaining
        // as it is.
        if (time > cur_time)
        {
            timeremaining = time - cur_time;
        }


    }

    void SetLstGift(List<long> awards)
    {
        float H = 50;

        UIPanel panel = goScrollGift.GetComponent<UIPanel>();
        float pH = panel.GetViewSize().y;

        float _x = 0;

        // The first row is centred half a row below the top edge of the panel's view, and each
        // later row sits 50 units lower.
        float _y = pH / 2 - H / 2;

        for (int i = 0; i < awards.Count; i++)
        {
            // Awards of 0 or less get no row and take no space, but the rank still comes from the
            // list position. For example, [100, 0, 50] shows ranks 1 and 3 in consecutive rows.
            if (awards[i] > 0)
            {
                var prefab = Resources.Load("SlotMachine/CellRank", typeof(UnityEngine.Object));
                GameObject obj = null;
                obj = NGUITools.AddChild(goScrollGift, (GameObject)prefab);
                obj.transform.localPosition = new Vector2(_x, _y);
                obj.GetComponent<CellRank>().SetInfo(i + 1, awards[i]);

                _y -= H;
            }
        }

    }

    public void JoinCloick()
    {
        RallatorContext.GetInstance().session.SlotMachineJoinEvent(id);
        ClosePopup();
    }

    public void SetLstTop(List<SlotMachineTopPlayer> lstTop)
    {
        foreach (var player in lstTop)
        {
            var prefab = Resources.Load("SlotMachine/AvatarSlotTop", typeof(UnityEngine.Object));
            GameObject avatarObj = NGUITools.AddChild(goBoxTop, (GameObject)prefab);
            avatarObj.GetComponent<AvatarSlotTop>().SetPlayerInfo(player);
            // New avatars start well below the box, so the Move in LayoutTop animates them up into
            // their slots.
            avatarObj.transform.localPosition = new Vector2(0, -600);
            mLstTop.Add(avatarObj);
        }
        LayoutTop();
    }

    public void LayoutTop()
    {
        // Reorders mLstTop by ascending stt: it sorts the numbers, then picks the matching object
        // for each one.
        List<long> lstStt = new List<long>();
        foreach (var obj in mLstTop)
        {
            AvatarSlotTop script = obj.GetComponent<AvatarSlotTop>();
            lstStt.Add(script.player.stt);
        }
        lstStt.Sort();

        List<GameObject> lstObj = new List<GameObject>();
        foreach (var stt in lstStt)
        {
            foreach (var obj in mLstTop)
            {
                AvatarSlotTop script = obj.GetComponent<AvatarSlotTop>();
                if (stt == script.player.stt)
                {
                    lstObj.Add(obj);
                }
            }
        }

        mLstTop = lstObj;

        float H = 65;
        float _x = 0;

        // Rows are 65 units apart starting at 92.5, so the ranks sit at 92.5, 27.5, -37.5 and so
        // on.
        float _y = 125 - H / 2;
        int D = 200;

        foreach (var obj in mLstTop)
        {
            AvatarSlotTop script = obj.GetComponent<AvatarSlotTop>();
            script.Move(obj.transform.localPosition, new Vector2(_x, _y));
            // Depth drops by 10 per row (200, 190, 180…), so higher-ranked avatars draw above the
            // rows below them.
            script.SetDepth(D);
            _y -= H;
            D -= 10;
        }

    }


}
