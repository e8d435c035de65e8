/*
 * A row in a big-win list: Start loads the row background sprite, and SetInfo writes the entry's
 * time, blind, winnings, line counts, room title and account name into its labels.
 */
using UnityEngine;

public class CellBigwin : MonoBehaviour {
    public GameObject goLabelBlind;
    public GameObject goLabelTime;
    public GameObject goLabelLine;
    public GameObject goLabelLineWin;
    public GameObject goLabelType;
    public GameObject goLabelMoney;
    public GameObject goLabelRoom;
    public GameObject goLabelAccount;

    public CellBigwin() {

    }

    void Start() {
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_DanhSachGiai");
    }
    public void SetInfo(SlotMachineBigwinInfo info) {
        // Time and money values go through the RallatorUtil formatters, line counts are shown as
        // plain numbers, and the game code is turned into a room title.
        goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(info.time);
        goLabelBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.blind);
        goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.money);
        goLabelLine.GetComponent<UILabel>().text = info.line + "";
        goLabelLineWin.GetComponent<UILabel>().text = info.linewin + "";
        goLabelRoom.GetComponent<UILabel>().text = RallatorUtil.GetGameTitleFromCode(info.gamecode);
        goLabelAccount.GetComponent<UILabel>().text = info.screenname;
    }
}
