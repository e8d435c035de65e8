/*
 * A row in a jackpot history list: Start loads the row background, and SetInfo fills the time,
 * blind, winnings, account and game labels from a JackpotInfo.
 */
using UnityEngine;

public class CellJackpot : MonoBehaviour
{
    public GameObject goLabelBlind;
    public GameObject goLabelTime;
    public GameObject goLabelJackpot;
    public GameObject goLabelAccount;
    public GameObject goLabelMoney;
    // Use this for initialization
    void Start()
    {
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Bgr").gameObject, "SlotMachineBackgroundAtlas", "Text_DanhSachGiai");

    }

    public void SetInfo(JackpotInfo info)
    {
        goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(info.time);
        goLabelBlind.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.blind);
        goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.money);
        goLabelAccount.GetComponent<UILabel>().text = info.screenname;
        // The jackpot label shows the game title derived from the game code, not an amount.
        goLabelJackpot.GetComponent<UILabel>().text = RallatorUtil.GetGameTitleFromCode(info.gamecode);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
