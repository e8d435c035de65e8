/*
 * Shows league event details in a panel that refreshes from the server. Dispatch receives the sync
 * event, SlotMachineEventInfo unpacks its flat integer and string lists, and SetData fills the
 * labels, the progress bar, the countdown, the top players and the award rows. SetLstGift and
 * SetLstTop first destroy the objects they made on the previous call, which are tracked in
 * mLstGift and mLstTop, so each sync replaces the lists instead of adding to them. Update counts
 * timeremaining down a second at a time and redraws it with ShowTime, and Init reskins the panel
 * for the game code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelSlotLeagueInfo : PopupBase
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
    List<GameObject> mLstGift = new List<GameObject>();
    

    private long id;

    private int W = 200, H = 150;

    private float second = 0;

    /// <summary>
    /// Milliseconds to the event end; the first tick clamps the starting -1 to 0.
    /// </summary>
    private long timeremaining =  -1;
    void Start()
    {
        Init();
    }

    void Init()
    {
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "CandyCommonAtlas", "popup_bgr");
            AssetLoader.GetInstance().SetImage(goProgress.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
            AssetLoader.GetInstance().SetImage(goProgress, "SlotMachineGambAtlas", "GiaiDau_TimeBG");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "CandyCommonAtlas", "btn_red");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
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
            timeremaining = Math.Max(0, timeremaining - 1000);
            ShowTime();
            second = 0;
        }
    }

    /// <summary>
    /// Handles only the slot machine sync event and ignores every other event id. Its data object
    /// must be a CommonVectorValue, or the cast throws.
    /// </summary>
    public void Dispatch(KEvent kEvent)
    {
        int eventId = kEvent.eventId;
        switch (eventId)
        {
            case (int)BMGame.RECEVIED_SLOT_MACHINE_SYNC_INFO:
                rallator.proto.CommonVectorValue protoInfoId = (rallator.proto.CommonVectorValue)kEvent.dataObject;
                SlotMachineEventInfo(protoInfoId);
                break;
        }
    }

    /// <summary>
    /// The integer layout is id, ticket, vip, max players, current players, end time and percent,
    /// then award amounts up to a -1 marker, then one point value per top player. The string layout
    /// is title and image, then a name and avatar pair per player. For [5, 1000, 2, 50, 10, T, 40,
    /// 300, 200, -1, 900, 700], the awards are [300, 200], and the players get stt 1 with 900
    /// points and stt 2 with 700.
    /// </summary>
    private void SlotMachineEventInfo(rallator.proto.CommonVectorValue proto)
    {
        List<long> lstv = proto.lstIntValue;
        List<string> lstsV = proto.lstStringValue;
        // At least seven integers are required; with fewer, the list indexing throws.
        long id = lstv[0];
        long ticket = lstv[1];
        long vip = lstv[2];
        long maxp = lstv[3];
        long currentp = lstv[4];
        long timeend = lstv[5];
        long percent = lstv[6];
        List<long> awards = new List<long>();
        int index = 7;
        for (; index < lstv.Count; index++)
        {
            if (lstv[index] == -1)
                break;
            awards.Add(lstv[index]);
        }
        // Steps past the -1 marker. If there was no marker, the index ends beyond the list and no
        // top players are read.
        index++;

        List<SlotMachineTopPlayer> lstTop = new List<SlotMachineTopPlayer>();
        for (int i = index; i < lstv.Count; i++)
        {
            var text = new SlotMachineTopPlayer();
            // The 1-based rank is the position after the marker, and LayoutTop later sorts by this
            // value.
            text.stt = i - index + 1;
            text.point = lstv[i];
            lstTop.Add(text);
        }

        string title = lstsV[0];
        string img = lstsV[1];
        for (int i = 0; i < lstTop.Count; i++)
        {
            // Needs a name and an avatar after the title and image for each player, so n players
            // need 2 + 2n strings.
            lstTop[i].screename = lstsV[2 + i * 2];
            lstTop[i].avatar = lstsV[2 + i * 2 + 1];
        }
        SetData(id, ticket, vip, maxp, currentp, timeend, percent, title, img, awards, lstTop);
    }
    public void SetData(long id, long ticket, long vip, long maxp, long currentp, long timeend, long percent, string title, string image, List<long> awards, List<SlotMachineTopPlayer> lstTop)
    {
        this.id = id;
        goTitle.GetComponent<UILabel>().text = title;
        goNumPlayer.GetComponent<UILabel>().text = currentp + "/" + maxp;
        goVip.GetComponent<UILabel>().text = vip + "";
        goTicket.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(ticket);

        // Percent arrives as 0–100 and is scaled to the bar's 0–1 value.
        goProgress.GetComponent<UIProgressBar>().value = percent / 100f;

        SetTime(timeend);

        SetLstTop(lstTop);

        SetLstGift(awards);
    }
    void ShowTime()
    {
        // 3,725,000 ms yields 1:02:05. Under an hour the hour part is omitted, so 65,000 ms shows
        // 01:05.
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
        // A past end time leaves the countdown unchanged.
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

        float _y = pH / 2 - H / 2;

        // Destroying the previous rows keeps repeated syncs from stacking new rows over the old
        // ones.
        foreach (var old in mLstGift)
        {
            Destroy(old);
        }
        mLstGift.Clear();

        for (int i = 0; i < awards.Count; i++)
        {
            // Non-positive awards are skipped without leaving a gap, yet their list position is
            // still used as the rank number.
            if (awards[i] > 0)
            {
                var prefab = Resources.Load("SlotMachine/CellRank", typeof(UnityEngine.Object));
                GameObject obj = null;
                obj = NGUITools.AddChild(goScrollGift, (GameObject)prefab);
                obj.transform.localPosition = new Vector2(_x, _y);
                obj.GetComponent<CellRank>().SetInfo(i + 1, awards[i]);
                mLstGift.Add(obj);

                _y -= H;
            }
        }

    }


    public void SetLstTop(List<SlotMachineTopPlayer> lstTop)
    {
        // Earlier avatars are destroyed here for the same reason, so each sync shows only the
        // latest top list.
        foreach (var old in mLstTop)
        {
            Destroy(old);
        }
        mLstTop.Clear();
        foreach (var player in lstTop)
        {
            var prefab = Resources.Load("SlotMachine/AvatarSlotTop", typeof(UnityEngine.Object));
            GameObject avatarObj = NGUITools.AddChild(goBoxTop, (GameObject)prefab);
            avatarObj.GetComponent<AvatarSlotTop>().SetPlayerInfo(player);
            // Avatars spawn below the box so that the Move in LayoutTop animates them into place.
            avatarObj.transform.localPosition = new Vector2(0, -600);
            mLstTop.Add(avatarObj);
        }
        LayoutTop();
    }

    public void LayoutTop()
    {
        // Orders the avatars by ascending stt, matching each sorted value back to its object.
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

        float H = 70;
        float _x = 0;

        // Rows are 70 apart, from 115 downward (115, 45, -25…), and depth falls by 10 per row so
        // upper ranks draw on top.
        float _y = 150 - H / 2;
        int D = 200;

        foreach (var obj in mLstTop)
        {
            AvatarSlotTop script = obj.GetComponent<AvatarSlotTop>();
            script.Move(obj.transform.localPosition, new Vector2(_x, _y));
            script.SetDepth(D);
            _y -= H;
            D -= 10;
        }

    }

}
