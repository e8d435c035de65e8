/*
 * Runs the shared scene logic for card tables with up to four seats. It maps the server's seat
 * numbers onto four clock-face client positions (6, 3, 0 for twelve o'clock, and 9) and keeps
 * per-position tables of the avatar, cards-left and point objects found in the scene. It routes
 * server events and host-menu clicks to those objects. SetupLayout, run from Start, fills the
 * lookup tables before anything indexes them, and subclasses must override GetPlayer and
 * GetClientPositionFromUsername, which return null and -1 here. Update animates a jackpot counter
 * toward the target that SetHuInfo sets, and position 6 is handled as the local player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// abstract class cho cac game cam4 (max 4 nguoi)
abstract public class Gamb4Scene : GambCommon {
    /// <summary>
    /// Box id passed to ShowConfirmBox, so that ConfirmBoxClose reacts only to the leave-table
    /// confirmation.
    /// </summary>
    const int BOX_CONFIRM_QUIT = 1;

    /// <summary>
    /// NGUI depth of the action panel that SetupLayout creates under the bottom menu.
    /// </summary>
    protected const int DEPTH_ACTION_PANEL = 20;
    /// <summary>
    /// While true, ProcessRequestLeaveTable warns about a penalty before leaving instead of leaving
    /// at once.
    /// </summary>
    protected bool mMePlaying = false;
    /// <summary>
    /// Flipped by host button 5, overwritten by server event 29, and passed to the host menu so its
    /// toggle matches.
    /// </summary>
    protected bool mQuickPlay = false;
    protected EffectPanel mEffect;
    public GameObject goPhomCardLeft;
    public GameObject goJackpot;
    protected ActionButtonGroup mActionBtnGroup;
    /// <summary>
    /// Gap between the shown jackpot and its target when SetHuInfo ran; Update animates only while
    /// it is above zero.
    /// </summary>
    private long mHuMoneyRun;
    /// <summary>
    /// Jackpot amount currently shown on the label; it grows by mDeltaMoney each tick.
    /// </summary>
    private long mLastHu;
    private long mDeltaMoney;
    private long mMoneyHu;
    /// <summary>
    /// Accumulates frame time until it passes TIME_DELTA, which is 0 until SetHuInfo sets it.
    /// </summary>
    private float countTime = 0.0f;
    private float TIME_DELTA = 0.0f;
    /// <summary>
    /// Server seat to client clock position; CalculateGamePostionMapping rebuilds it.
    /// </summary>
    protected Hashtable mapServerPosToClientPos = new Hashtable();
    /// <summary>
    /// Keyed by client position 0, 3, 6 or 9. A Hashtable indexer returns null for a missing key,
    /// so lookups with -1 give null.
    /// </summary>
    protected Hashtable mapClientPosToAvatar = new Hashtable();
    /// <summary>
    /// Has no entry for position 6, so the card-left helpers do nothing for the local seat.
    /// </summary>
    protected Hashtable mapClientPosToCardLeft = new Hashtable();
    protected Hashtable mapClientPosToPoint = new Hashtable();
    /// <summary>
    /// Compared with the logged-in username by AmIHost and passed to each avatar for its host icon.
    /// </summary>
    protected string mHostName = string.Empty;

    // Use this for initialization
    public override void Start () {
        // Base setup runs first, and then the seat tables are built.
        base.Start();
        
        SetupLayout();
	}

    /// <summary>
    /// Looks up scene objects by exact name. GameObject.Find sees only active objects, so these
    /// must be active when this runs.
    /// </summary>
    protected virtual void SetupLayout() {
        GameObject goAvatar6h = GameObject.Find("Avatar6h");
        GameObject goAvatar3h = GameObject.Find("Avatar3h");
        GameObject goAvatar12h = GameObject.Find("Avatar12h");
        GameObject goAvatar9h = GameObject.Find("Avatar9h");

        mapClientPosToAvatar.Add(6, goAvatar6h);
        mapClientPosToAvatar.Add(3, goAvatar3h);
        // Twelve o'clock is stored as position 0.
        mapClientPosToAvatar.Add(0, goAvatar12h); // clientpos 12h = 0
        mapClientPosToAvatar.Add(9, goAvatar9h);

        GameObject goCardLeft3h = GameObject.Find("CardLeft3h");
        GameObject goCardLeft12h = GameObject.Find("CardLeft12h");
        GameObject goCardLeft9h = GameObject.Find("CardLeft9h");

        // Only three seats get a cards-left counter.
        mapClientPosToCardLeft.Add(3, goCardLeft3h);
        mapClientPosToCardLeft.Add(0, goCardLeft12h);
        mapClientPosToCardLeft.Add(9, goCardLeft9h);

        // xoa bo hien thi so la bai != 0
        goCardLeft3h.SetActive(false);
        goCardLeft9h.SetActive(false);
        goCardLeft12h.SetActive(false);

        GameObject goPoint3h = GameObject.Find("Point3H");
        GameObject goPoint12h = GameObject.Find("Point12H");
        GameObject goPoint9h = GameObject.Find("Point9H");
        GameObject goPoint6h = GameObject.Find("Point6H");

        // Point labels cover all four positions and start hidden.
        mapClientPosToPoint.Add(3, goPoint3h);
        mapClientPosToPoint.Add(0, goPoint12h);
        mapClientPosToPoint.Add(9, goPoint9h);
        mapClientPosToPoint.Add(6, goPoint6h);

        goPoint3h.SetActive(false);
        goPoint9h.SetActive(false);
        goPoint12h.SetActive(false);
        goPoint6h.SetActive(false);

        goPhomCardLeft = GameObject.Find("CardPhomLeft");
        goPhomCardLeft.SetActive(false);

        // Without a bottom menu no action panel is built, and mActionBtnGroup stays null.
        if (goBoxBottomMenu != null) {
            GameObject goActionPanel = NGUITools.AddChild(goBoxBottomMenu);
            goActionPanel.name = "PanelGameAction";
            UIPanel panel = goActionPanel.AddComponent<UIPanel>();
            panel.depth = DEPTH_ACTION_PANEL;
            mActionBtnGroup = goActionPanel.AddComponent<ActionButtonGroup>();
        }
        // Default of 15 seconds for codes not listed. For example, "bing" gets 60 and "lieng" gets
        // 20.
        float timeDuration = 15f;
        switch(RallatorContext.GetInstance().mInfo.currentGameCode)
        {
        case "solophom":
        case "phom":
        case "vipphom":
            timeDuration = 30f;
            break;
        case "solotienlenmn":
        case "solotienlenmndc":
        case "tienlenmnnhatantat":
        case "tienlenmn":
        case "tienlenmndc":
        case "viptienlenmn":
        case "viptienlenmndc":
            timeDuration = 30f;
            break;
        case "lieng":
        case "viplieng":
            timeDuration = 20f;
            break;
        case "solosam":
        case "sam":
        case "vipsam":
            timeDuration = 30f;
            break;
        case "bacay":
        case "vipbacay":
            timeDuration = 15f;
            break;
        case "bing":
        case "vipbing":
            timeDuration = 60f;
            break;
        }
        Debug.Log("------ set time:" + timeDuration);
        // Applies the per-game turn time to every avatar's timer.
        SetAvatarRunTime(timeDuration);
        
        // Replays the stored event through OnDispatch, so whatever it carries is applied after the
        // per-game default.
        if (StaticData.kEventTimePlay != null) OnDispatch(StaticData.kEventTimePlay);

        // The jackpot starts hidden, and SetHuInfo shows it only when the current game has jackpot
        // info.
        goJackpot = GameObject.Find("Hu");
        goJackpot.SetActive(false);
        SetHuInfo();
    }

    /// <summary>
    /// Rotates the seat order 6, 3, 0, 9 so the given server seat lands on 6. For an input of 0,
    /// index 2 is found, giving 0→6, 9→3, 6→0 and 3→9. If the input matches no seat, it falls back
    /// to seat 6 at index 0, which is the identity mapping.
    /// </summary>
    protected void CalculateGamePostionMapping(int serverPosOf6h) {
        int[] arrPos = new int[]{6, 3, 0, 9};
        int countPos = arrPos.Length;
        int minPos = 6;
        int minPosIndex = 0;

        for (int i = 0; i < countPos; ++i) {
            int pos = arrPos[i];
            if (pos == serverPosOf6h) {
                minPos = pos;
                minPosIndex = i;
            }
        }

        // Hashtable.Add throws on a duplicate key, so the old mapping is cleared first.
        mapServerPosToClientPos.Clear();
        mapServerPosToClientPos.Add(minPos, 6);
        for (int tempI = 1; tempI <= countPos - 1; ++tempI) {
            int index = minPosIndex + tempI;

            // Wraps past the end of the array, so for start index 2 the steps visit indices 3, 0
            // and 1.
            if (index > (countPos - 1)) {
                index -= countPos;
            }
            int gamePos = arrPos[index];
            int clientPos = arrPos[tempI];
            mapServerPosToClientPos.Add(gamePos, clientPos);
        }
    }

    /// <summary>
    /// Opens the player-info popup only when the subclass returns a player for the seat. It passes
    /// the avatar texture and the host flag, and routes chat from the popup to Player6hChat.
    /// </summary>
    protected void ClickOnAvatar(int clientPos) {
        BasePlayer bp = GetPlayer(clientPos);
        if (bp == null) {
            return;
        }
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) {
            return;
        }
        UnityEngine.Object objPpi = Resources.Load("PanelPlayerInfo", typeof(UnityEngine.Object));
        GameObject goPanelPlayerInfo = NGUITools.AddChild(goUIRoot, (GameObject)objPpi);
        goPanelPlayerInfo.name = "PanelPlayerInfo";

        GameObject goAvatar = (GameObject)mapClientPosToAvatar[clientPos];
        AvatarScript avatarScript = goAvatar.GetComponent<AvatarScript>();
        Texture2D textureAvt = avatarScript.textureAvt;

        PanelPlayerInfo script = goPanelPlayerInfo.GetComponent<PanelPlayerInfo>();
        script.SetPlayerInfo(bp, AmIHost(), textureAvt);
        script.callback = new PanelPlayerInfo.PanelChatDelegate(Player6hChat);
    }

    /// <summary>
    /// Base version has no player list, so ClickOnAvatar returns immediately and
    /// UpdatePlayerBalance needs an override.
    /// </summary>
    virtual protected BasePlayer GetPlayer(int clientPos) {
        return null;
    }

    protected void HideAllAvatar() {
        foreach (GameObject goAvatar in mapClientPosToAvatar.Values) {
            if (goAvatar != null) {
                goAvatar.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Only sets each timer's duration; StartAvatarRunTime starts a seat's circle.
    /// </summary>
    protected void SetAvatarRunTime(float time) {
        foreach (GameObject goAvatar in mapClientPosToAvatar.Values) {
            if (goAvatar != null) {
                AvatarScript script = goAvatar.GetComponent<AvatarScript>();
                script.SetTotalTimeRun(time);
            }
        }
    }

    protected void StopAllAvatarRunTime() {
        foreach (GameObject goAvatar in mapClientPosToAvatar.Values) {
            if (goAvatar != null) {
                AvatarScript script = goAvatar.GetComponent<AvatarScript>();
                script.StopTimeCircle();
            }
        }
    }
    
    /// <summary>
    /// Compares each avatar's gamePos field with the given client position and starts every match.
    /// </summary>
    protected void StartAvatarRunTime(int clientPos) {
        foreach (GameObject goAvatar in mapClientPosToAvatar.Values) {
            if (goAvatar != null) {
                AvatarScript script = goAvatar.GetComponent<AvatarScript>();
                if (script.gamePos == clientPos) {
                    script.RunTimeCicle();
                }
            }
        }
    }
    
    public void StopAvatarRunTime(int clientPos) {
        foreach (GameObject goAvatar in mapClientPosToAvatar.Values) {
            if (goAvatar != null) {
                AvatarScript script = goAvatar.GetComponent<AvatarScript>();
                if (script.gamePos == clientPos) {
                    script.StopTimeCircle();
                }
            }
        }
    }

    /// <summary>
    /// During a game the player must confirm the penalty warning. Otherwise the client leaves the
    /// table, shows loading and returns to the table list.
    /// </summary>
    override protected void ProcessRequestLeaveTable() {
        
        if (mMePlaying) {
            ShowConfirmBox(BOX_CONFIRM_QUIT, new ConfirmBoxCallback(ConfirmBoxClose), "Bạn sẽ bị phạt nếu rời bàn lúc ván chơi chưa kết thúc?");
        } else {
            RallatorContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Ignores other box ids and a "no" answer.
    /// </summary>
    public void ConfirmBoxClose(int boxId, bool yesClick) {
        if (boxId == BOX_CONFIRM_QUIT && yesClick) {
            RallatorContext.GetInstance().session.LeaveTable();
            ShowLoadingBox();
            Application.LoadLevel("SceneTables");
        }
    }

    /// <summary>
    /// Uses bp.clientPos as the key, so the player's client position must already be assigned.
    /// </summary>
    protected void ShowInfoOnAvatar(BasePlayer bp) {
        GameObject goAvatar = (GameObject)mapClientPosToAvatar[bp.clientPos];
        if (goAvatar != null) {
            goAvatar.SetActive(true);
            AvatarScript avatarScript = goAvatar.GetComponent<AvatarScript>();
            avatarScript.SetAvatarInfo(bp.clientPos, bp.screenName, bp.username, bp.avatarName, bp.balance, bp.vipLevel, bp.gender);
        }
    }

    /// <summary>
    /// Returns the avatar's local transform position, not pixels, or zero for an empty seat.
    /// AddKoinEffectToPos treats it as UI coordinates centred on the screen.
    /// </summary>
    public virtual Vector2 GetAvatarScreenPosition(int clientPos) {
        GameObject goAvatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (goAvatar == null) {
            return new Vector2(0, 0);
        }
        return goAvatar.transform.localPosition;
    }

    /// <summary>
    /// Button 4 opens a 2-to-4 player-count picker, 3 opens the password entry, and 5 toggles quick
    /// play and sends it to the server. Other ids only log.
    /// </summary>
    virtual protected void ButtonActionHostClick(int btnId) {
        Debug.Log("----------- Button Action Host Gamb4 Click: " + btnId);
        switch (btnId) {
            case 4:
                GameObject goUIRoot = GameObject.Find("UI Root");
                if (goUIRoot == null) {
                    return;
                }
                List<ActionItem> listSetNumPlayer = new List<ActionItem>();
                // Each item's tag is the boxed int count, which SelectionSetPlayerClick unboxes.
                for (int i = 2; i <= 4; ++i) {
                    listSetNumPlayer.Add(new ActionItem(
                        -1, i + " người chơi", i));
                }
                UnityEngine.Object objSelection = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
                GameObject goPanelSelection = NGUITools.AddChild(goUIRoot, (GameObject)objSelection);
                PanelSelection ps = goPanelSelection.GetComponent<PanelSelection>();
                ps.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionSetPlayerClick);
                ps.SetListActionItem("Số người chơi", listSetNumPlayer);
            break;
            case 3:
                goUIRoot = GameObject.Find("UI Root");
                if (goUIRoot == null) {
                    return;
                }
                UnityEngine.Object objPassword = Resources.Load("PanelPassword", typeof(UnityEngine.Object));
                GameObject goPanelPassword = NGUITools.AddChild(goUIRoot, (GameObject)objPassword);
                PanelPassword pnp = goPanelPassword.GetComponent<PanelPassword>();
                pnp.mPasswordInputDone = new PanelPassword.PasswordInputDoneDelegate(TablePasswordSet);
                pnp.SetTitle("Đặt mật khẩu");
            break;
        case 5:
            mQuickPlay = !mQuickPlay;
            RallatorContext.GetInstance().session.SetQuickPlayMode(mQuickPlay);
            break;
        }
    }
    
    virtual public void ChatVoiceChange() {
        
    }

    /// <summary>
    /// Later checks override earlier ones. For example, "solophom" with voice on first picks the
    /// solo menu, then the voice menu. Only the exact code "bacay" gets the three-card menu, so
    /// "vipbacay" keeps the default.
    /// </summary>
    protected void ShowHostActionMenu() {
        GameObject goAnchorRight = GameObject.Find("PanelPopup/AnchorRight");
        if (goAnchorRight == null) {
            return;
        }
        string panel = "PanelHostMenu";
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Contains("solo")) {
            panel = "PanelHostMenuForSolo";
        }
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("bacay")) {
            panel = "PanelHostMenuFor3Cay";
        }
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Contains("phom")
            || RallatorContext.GetInstance().mInfo.currentGameCode.Contains("sam")
            || RallatorContext.GetInstance().mInfo.currentGameCode.Contains("tienlenmn")
            || RallatorContext.GetInstance().mInfo.currentGameCode.Contains("tienlenmndc")) {
            if (RallatorContext.GetInstance().voiceon) {
                panel = "PanelHostMenuWithVoice";
            }
        }

        UnityEngine.Object objHostMenu = Resources.Load(panel, typeof(UnityEngine.Object));
        GameObject goHostMenu = NGUITools.AddChild(goAnchorRight, (GameObject)objHostMenu);
        PanelHostMenu script = goHostMenu.GetComponent<PanelHostMenu>();
        script.ChangeQuickPlayState(mQuickPlay);
        script.callback = new PanelHostMenu.HostMenuClickDelegate(ButtonActionHostClick);
    }
    
    /// <summary>
    /// Clears the avatar data and stops its timer before hiding it.
    /// </summary>
    protected void PlayerLeaveTable(int clientPos) {
        GameObject goAvatar = (GameObject)mapClientPosToAvatar[clientPos];
        if (goAvatar != null) {
            AvatarScript avatarScript = goAvatar.GetComponent<AvatarScript>();
            avatarScript.ClearAvatar();
            StopAvatarRunTime(clientPos);
            goAvatar.SetActive(false);
        }
    }

    protected void HideCardLeft(int clientPos) {
        GameObject goCardLeft = (GameObject)mapClientPosToCardLeft[clientPos];
        if (goCardLeft != null) {
            goCardLeft.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the counter and writes the number into its child "Label".
    /// </summary>
    protected void ShowCardLeft(int clientPos, int number) {
        GameObject goCardLeft = (GameObject)mapClientPosToCardLeft[clientPos];
        if (goCardLeft == null) {
            return;
        }
        goCardLeft.SetActive(true);
        GameObject goLabel = goCardLeft.transform.Find("Label").gameObject;
        goLabel.GetComponent<UILabel>().text = number + string.Empty;
    }

    /// <summary>
    /// Lets every avatar decide whether it belongs to mHostName.
    /// </summary>
    protected void CheckShowHostIcon() {
        foreach (GameObject go in mapClientPosToAvatar.Values) {
            AvatarScript script = go.GetComponent<AvatarScript>();
            script.CheckShowHostIcon(mHostName);
        }
    }

    protected bool AmIHost() {
        if (RallatorContext.GetInstance().mInfo.username == mHostName) {
            return true;
        }
        return false;
    }

    virtual protected int GetClientPositionFromUsername(string username) {
        return -1;
    }

    /// <summary>
    /// Ready changes are ignored while a game is in progress.
    /// </summary>
    virtual protected void PlayerChangeReadyStatus(string username, bool ready) {
        if (mGamePlaying) {
            return;
        }
        int clientPos = GetClientPositionFromUsername(username);
        GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
        AvatarScript script = go.GetComponent<AvatarScript>();
        script.SetReady(ready);
    }

    protected void SetNameOnAvatar(string username) {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
        if (go == null) {
            return;
        }
        AvatarScript script = go.GetComponent<AvatarScript>();
        script.SetNameOnAvatar();
    }
    
    protected void SetStatusOnAvatar(string username, string strStt) {
        int clientPos = GetClientPositionFromUsername(username);
        GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
        if (go == null) {
            return;
        }
        AvatarScript script = go.GetComponent<AvatarScript>();
        script.SetStatus(strStt);
    }
    
    /// <summary>
    /// Updates the avatar label and the player model. For seat 6 it also updates the account
    /// balance and the scene and menu balance displays.
    /// </summary>
    protected void UpdatePlayerBalance(int clientPos, long balance) {
        GameObject go = (GameObject)mapClientPosToAvatar[clientPos];
        if (go == null) {
            return;
        }
        AvatarScript script = go.GetComponent<AvatarScript>();
        script.SetKoin(balance);
        GetPlayer(clientPos).balance = balance;
        if (clientPos == 6) {
            RallatorContext.GetInstance().mInfo.SetBalance(balance);

            GameScriptFactory gameScritFactory = base.gameObject.GetComponent<GameScriptFactory>();
            SetBalance(balance);
            if(gameScritFactory != null) {
                gameScritFactory.SetMenuBalance();
            }
        }
    }

    protected void TablePasswordSet(string pwd) {
        RallatorContext.GetInstance().session.SetTablePwd(pwd);
    }

    protected void SelectionSetPlayerClick(object tag) {
        int numPlayer = (int)tag;
        RallatorContext.GetInstance().session.SetNumPlayer(numPlayer);
    }

    protected void SelectionKickPlayerClick(object tag) {
        string username = (string)tag;
        RallatorContext.GetInstance().session.KickPlayer(username);
    }

    /// <summary>
    /// Builds kick choices from everyone except the local user, using the username when the screen
    /// name is empty. It opens nothing if no one else is left, and each tag is the username string,
    /// which SelectionKickPlayerClick casts back.
    /// </summary>
    protected void ShowKickDialog(ArrayList lstPlayer) {
        if (lstPlayer == null || lstPlayer.Count == 0) {
            return;
        }
        GameObject goUIRoot = GameObject.Find("UI Root");
        if (goUIRoot == null) {
            return;
        }
        List<ActionItem> listKickUsername = new List<ActionItem>();
        foreach(BasePlayer bp in lstPlayer) {
            string screenName = bp.screenName;
            if (bp.username == RallatorContext.GetInstance().mInfo.username) {
                continue;
            }
            if (screenName == null || screenName == string.Empty) {
                screenName = bp.username;
            }
            listKickUsername.Add(new ActionItem(
                -1, screenName, bp.username));
        }
        if (listKickUsername.Count == 0) {
            return;
        }
        UnityEngine.Object objSelection = Resources.Load("PanelSelection", typeof(UnityEngine.Object));
        GameObject goPanelSelection = NGUITools.AddChild(goUIRoot, (GameObject)objSelection);
        PanelSelection ps = goPanelSelection.GetComponent<PanelSelection>();
        ps.mSelectionItemClick = new PanelSelection.SelectionItemClickDelegate(SelectionKickPlayerClick);
        ps.SetListActionItem("Kick người chơi", listKickUsername);
    }
    
    /// <summary>
    /// Shows the local player's own bubble at seat 6. Event 16 skips seat 6, so the bubble is not
    /// shown twice.
    /// </summary>
    public override void Player6hChat(string msg) {
        base.Player6hChat(msg);
        if (mEffect != null) {
            mEffect.AddChatToPos(6, msg);
        }
    }
    
    /// <summary>
    /// Every TIME_DELTA seconds, about a sixth of a second, adds mDeltaMoney to the shown jackpot
    /// until it reaches mMoneyHu.
    /// </summary>
    public override void Update() {
        base.Update();
        if (mHuMoneyRun > 0 && mLastHu < mMoneyHu) {
            if (goJackpot != null) {
                countTime += Time.deltaTime;

                if(countTime > TIME_DELTA) {
                    countTime = 0;
                    mLastHu += mDeltaMoney;
                    GameObject HuColabel = goJackpot.transform.Find("Label").gameObject;
                    HuColabel.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(mLastHu);
                }
            }
        }
    }

    /// <summary>
    /// With a jackpot of 20000 and nothing shown yet, the display starts at 15000 with a gap of
    /// 5000, and each step adds 5000/90 = 55 by integer division. The climb therefore takes about
    /// 90 steps, roughly fifteen seconds.
    /// </summary>
    public void SetHuInfo() {
        TIME_DELTA = 0.166666666666f;
        HuInfo huInfo = RallatorUtil.GetHuByGamecode(RallatorContext.GetInstance().mInfo.currentGameCode);

        if(huInfo != null && goJackpot != null) {
            goJackpot.SetActive(true);
            mMoneyHu = huInfo.money;
            // Restarts the count only when nothing has been shown yet or the jackpot fell below
            // the shown value; otherwise a later call continues from the current display.
            if (mLastHu == 0 || mLastHu > huInfo.money) {
                mLastHu = huInfo.money > 5000 ? huInfo.money-5000 : 0;
            }
            // For jackpots of 5000 or less the count starts from 0, so the gap equals the whole
            // amount.
            mHuMoneyRun = huInfo.money - mLastHu;

            mDeltaMoney = mHuMoneyRun / 90;
        }
        
    }

    /// <summary>
    /// The base handler runs first. Event 32 carries balances, 9 and 10 carry toasts, 11 ready
    /// flags, 29 play mode and 16 chat.
    /// </summary>
    override public void OnDispatch(KEvent kEvent) {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId) {
            case 32:
                rallator.proto.CommonVectorValue balanceProto = (rallator.proto.CommonVectorValue)kEvent.dataObject;
                // Index 0 holds the normal balance and index 1 the VIP balance. Seat 6 is then
                // refreshed from the account's GetBalance.
                long bala = balanceProto.lstIntValue[0];
                long balavip = balanceProto.lstIntValue[1];
                Debug.Log("Balance = " + bala + "  " + balavip);
                RallatorContext.GetInstance().mInfo.balance = bala;
                RallatorContext.GetInstance().mInfo.balanceVip = balavip;

                UpdatePlayerBalance(6, RallatorContext.GetInstance().mInfo.GetBalance());
            break;
            case 9:
            case 10:
                rallator.proto.CommonString msgString = (rallator.proto.CommonString)kEvent.dataObject;
                ShowToastMessage(msgString.value);
            break;
            case 11:
                rallator.proto.CommonVectorValue readyProto = (rallator.proto.CommonVectorValue) kEvent.dataObject;
                List<long> listReady = readyProto.lstIntValue;
                List<string> listUsername = readyProto.lstStringValue;
                long countReady = listReady.Count;
                // The username and flag lists are parallel by index, and a flag of 1 means ready.
                for (int i = 0; i < countReady; ++i) {
                    string username = listUsername[i];
                    int ready = (int)listReady[i];
                    PlayerChangeReadyStatus(username, ready == 1 ? true : false);
                }
            break;
            case 29:
                rallator.proto.CommonVectorValue modeProto = (rallator.proto.CommonVectorValue) kEvent.dataObject;
                List<long> listMode = modeProto.lstIntValue;
                long turnPos = listMode[0];
                long numTime = listMode[1];
                // A first value of 1 means quick mode, and the second value is the turn time in
                // seconds, which is applied to every avatar.
                if (turnPos == 1) {
                    ShowToastMessage("Chế độ chơi nhanh, " + numTime + "s/lượt");
                    mQuickPlay = true;
                } else {
                    ShowToastMessage("Chế độ chơi thường, " + numTime + "s/lượt");
                    mQuickPlay = false;
                }
                SetAvatarRunTime(numTime);
            break;
            case 16:
                rallator.proto.CommonVectorValue chatProto = (rallator.proto.CommonVectorValue) kEvent.dataObject;
                List<string> listChat = chatProto.lstStringValue;
                string chatter = listChat[0];
                string strMsg = listChat[1];
                int chatterClientPos = GetClientPositionFromUsername(chatter);

                // Action chats look like "Action_x@bob", which splits into type "Action_x" and
                // target "bob". The animation runs between the chatter's and the target's seats.
                if (strMsg.StartsWith("Action_") && strMsg.Contains("@")) {
                    int actionIndex = strMsg.IndexOf("@");
                    string typeChat = strMsg.Substring(0, actionIndex);
                    string targetUsername = strMsg.Substring(actionIndex + 1, strMsg.Length - actionIndex - 1);
                    Debug.Log("chat action = " + typeChat + " " + targetUsername);
                    int targetClientPos = GetClientPositionFromUsername(targetUsername);

                    if (mEffect != null) {
                        mEffect.AddChatAction(chatterClientPos, targetClientPos, typeChat);
                    }

                } else if (mEffect != null && chatterClientPos != 6) {
                    mEffect.AddChatToPos(chatterClientPos, strMsg);
                }
            break;
        }
    }

    /// <summary>
    /// Skips zero, and uses a yellow label for gains and a grey one for losses. The label floats
    /// from 80 below to 80 above the avatar, clamped to stay 10 units inside a virtual screen 720
    /// high whose width is 720 times the camera aspect.
    /// </summary>
    virtual public void AddKoinEffectToPos(int clientPos, long koin, float yOffset) {
        if (koin == 0) {
            return;
        }
        string prefebName = koin >= 0 ? "LabelKoinYellow" : "LabelKoinGrey";
        UnityEngine.Object objKoinLabel = Resources.Load(prefebName, typeof(UnityEngine.Object));
        GameObject goKoinLabel = NGUITools.AddChild(base.gameObject, (GameObject)objKoinLabel);
        LabelKoinScript script = goKoinLabel.GetComponent<LabelKoinScript>();
        script.SetKoin(koin);

        Vector2 avatarPos = GetAvatarScreenPosition(clientPos);
        float initX = avatarPos.x;
        float finalX = initX;
        float initY = avatarPos.y - 80;
        float finalY = avatarPos.y + 80;
        float minSpace = 10f;
        
        Vector2 labelSize = script.GetLabelSize();
        float labelWidth = labelSize.x;
        float labelHeight = labelSize.y;
        
        const float screenHeight = 720f;
        float screenWidth = screenHeight * UICamera.mainCamera.aspect;
        
        // At a 16:9 aspect the half-width is 640. A 100-wide label at x = -620 gives -620 - 50 -
        // 10 = -680, below -640, so x becomes -640 + 50 + 10 = -580.
        if (initX - labelWidth / 2 - minSpace < -screenWidth / 2) {
            initX = -screenWidth / 2 + labelWidth / 2 + minSpace;
            finalX = initX;
        }
        if (initX + labelWidth / 2 + minSpace > screenWidth / 2) {
            initX = screenWidth / 2 - labelWidth / 2 - minSpace;
            finalX = initX;
        }
        
        if (initY - labelHeight / 2 - minSpace < -screenHeight / 2) {
            initY = -screenHeight / 2 + labelHeight / 2 + minSpace;
        }
        if (initY + labelHeight / 2 + minSpace > screenHeight / 2) {
            initY = screenHeight / 2 - labelHeight / 2 - minSpace;
        }
        if (finalY - labelHeight / 2 - minSpace < -screenHeight / 2) {
            finalY = -screenHeight / 2 + labelHeight / 2 + minSpace;
        }
        if (finalY + labelHeight / 2 + minSpace > screenHeight / 2) {
            finalY = screenHeight / 2 - labelHeight / 2 - minSpace;
        }
        // The offset is added after clamping, so it shifts both ends of the path by the same
        // amount.
        initY += yOffset;
        finalY += yOffset;
        script.Move(new Vector2(initX, initY), new Vector2(finalX, finalY));
    }
}
