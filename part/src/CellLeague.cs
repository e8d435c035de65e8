/*
 * A row in the tournament list showing rank, ticket fee, fill progress, player count, title, a
 * join or continue button and a countdown to the event end. SetInfo stores the event and turns its
 * end time into remaining milliseconds, which Update lowers by 1000 for each accumulated second.
 * BtnActionClick uses that remaining time to decide whether the event can still be entered. It
 * then uses the listener to choose between using a ticket, rejoining, or requesting tables for the
 * event's game.
 */
using UnityEngine;

public class CellLeague : MonoBehaviour {
    public GameObject goLabelTime;
    public GameObject goLabelName;
    public GameObject goLabelMoney;
    public GameObject goLabelRank;
    public GameObject goBtnJoin;
    public GameObject goLabelJoin;
    public GameObject goLabelPlayer;
    public GameObject goProgressBar;

    /// <summary>
    /// Seconds accumulated since the countdown last ticked.
    /// </summary>
    float second;
    /// <summary>
    /// Milliseconds until the event ends; it starts at -1 and is overwritten only when the end time
    /// is still in the future.
    /// </summary>
    long timeremaining = -1;
    /// <summary>
    /// Mirrors info.joined == 1 and decides whether the action button rejoins or goes through
    /// ticket use.
    /// </summary>
    bool isJoined = false;
    SlotMachineEventInfo info;
    PanelListAllLeague listener;
    void OnEnable() {

        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_DanhSachGiai");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("ButtonInfo").gameObject, "SlotMachineGambAtlas", "bt_ThongTin");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Button").gameObject, "SlotMachineGambAtlas", "bt_ThongTin");
        AssetLoader.GetInstance().SetImage(goProgressBar, "SlotMachineGambAtlas", "GiaiDau_TimeBG");
        AssetLoader.GetInstance().SetImage(goProgressBar.transform.Find("SpriteForeground").gameObject, "SlotMachineGambAtlas", "GiaiDau_TimeRun");
    }

    public void SetInfo(SlotMachineEventInfo info) {
        this.info = info;
        // A rank of zero or less shows an empty label.
        if (info.rank > 0) {
            goLabelRank.GetComponent<UILabel>().text = info.rank + "";
        }
        else {
            goLabelRank.GetComponent<UILabel>().text = string.Empty;
        }
        goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.feeticket);

        // Dividing by 100 maps a percent onto the bar's 0 to 1 range, so 75 becomes 0.75.
        goProgressBar.GetComponent<UIProgressBar>().value = info.percent / 100f;
        goLabelPlayer.GetComponent<UILabel>().text = info.nump + "/" + info.maxp;

        goLabelName.GetComponent<UILabel>().text = info.title;
        // Joined events get the continue-style sprite and label, and all others get the join
        // style; the sprite is set on the atlas image, the button's normal state and the current
        // sprite alike.
        if (info.joined == 1) {
            AssetLoader.GetInstance().SetImage(goBtnJoin, "SlotMachineGambAtlas", "bt_slot_2");
            goBtnJoin.GetComponent<UIButton>().normalSprite = "bt_slot_2";
            goBtnJoin.GetComponent<UISprite>().spriteName = "bt_slot_2";
            goLabelJoin.GetComponent<UILabel>().text = "Chơi tiếp";
            isJoined = true;
        }
        else {
            AssetLoader.GetInstance().SetImage(goBtnJoin, "SlotMachineGambAtlas", "bt_slot_3");
            goBtnJoin.GetComponent<UIButton>().normalSprite = "bt_slot_3";
            goBtnJoin.GetComponent<UISprite>().spriteName = "bt_slot_3";
            goLabelJoin.GetComponent<UILabel>().text = "Tham gia";
            isJoined = false;
        }

        SetTime(info.timeend);
    }

    /// <summary>
    /// Compares the end time with the current Unix time in milliseconds; an end 5000 ms after now
    /// gives timeremaining 5000, which is shown and then counted down by Update.
    /// </summary>
    private void SetTime(long time) {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        long currentml = (long)(System.DateTime.UtcNow - epochStart).TotalMilliseconds;

        if (time > currentml) {
            timeremaining = time - currentml;
        }
        goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTimeRemaining(timeremaining);
        second = 0;
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        second += Time.deltaTime;
        // Each full accumulated second takes 1000 ms off the remainder; the counter resets to
        // zero, so frame time beyond the second is dropped.
        if (second >= 1 && timeremaining > 0) {
            timeremaining -= 1000;
            goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTimeRemaining(timeremaining);
            second = 0;
        }
    }

    public void SetListener(PanelListAllLeague listener) {
        this.listener = listener;
    }

    public void BtnInfoClick() {
        RallatorContext.GetInstance().session.SlotMachineGetEventDetail(info.id);
    }

    public void BtnActionClick() {
        // Acting requires more than one second left; otherwise a toast message reports that the
        // event has ended.
        if (timeremaining > 1000) {
            // With a game available, new entrants go through CheckUseTicket, already-joined
            // players rejoin directly, and the popup closes. Without one, the event's game code
            // and id are stored before tables for that game are requested.
            if (listener != null && listener.GetGameSlot() != null) {
                if (!isJoined) {
                    listener.GetGameSlot().CheckUseTicket(1, info.id);
                }
                else {
                    RallatorContext.GetInstance().session.SlotMachineJoinEvent(info.id);
                }
                listener.ClosePopup();
            }
            else if (listener != null && listener.GetGameSlot() == null) {
                RallatorContext.GetInstance().mInfo.currentGameCode = info.gamecode;
                StaticData.slotEventId = info.id;
                RallatorContext.GetInstance().session.RequestTablePartByPart(info.gamecode);
            }
        }
        else {
            listener.ShowToastMessage("Giải đấu đã kết thúc!");
        }
    }
}
