/*
 * Shows a jackpot win with its amount and message, and reports the end of the jackpot to the game
 * when it closes. SetMoney fills the labels, SetListener stores the game, and Init picks sprites
 * by game code.
 */
using UnityEngine;


public class PanelSlotMachineJackpot : PopupBase
{
    private float countTime;

    private GameSlotMachine gameplay;
    public GameObject goOk;

    private float runtime = 3;
    private int RUN_TIME = 3;
    private bool onRun = true;

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "CandyCommonAtlas", "popup_bgr");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "huwin");
            AssetLoader.GetInstance().SetImage(goOk, "CandyCommonAtlas", "btn_close");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteTitle").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "SlotMachineGambAtlas", "Win_NoHu");
            AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_Close");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
        }
    }

    /// <summary>
    /// The money goes through the shared currency formatter; msg is shown as given.
    /// </summary>
    public void SetMoney(long money, string msg)
    {
        gameObject.transform.Find("Box/LabelMoney").gameObject.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(money);
        gameObject.transform.Find("Box/LabelMsg").gameObject.GetComponent<UILabel>().text = msg;
    }


    public void SetListener(GameSlotMachine listener)
    {
        gameplay = listener;
    }

    /// <summary>
    /// Every close through this method notifies the stored game with OnReceiveJackpotEnd before the
    /// base close runs. With no listener set, it just closes.
    /// </summary>
    public override void ClosePopup()
    {
        if (gameplay != null)
        {
            gameplay.OnReceiveJackpotEnd();
        }
        base.ClosePopup();
    }


}
