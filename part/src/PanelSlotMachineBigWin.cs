/*
 * Shows a big-win popup with the amount won and closes it by itself after about two seconds. Init
 * picks sprites by game code, SetMoney writes the amount, and Update drives the auto-close.
 */
using UnityEngine;


public class PanelSlotMachineBigWin : PopupBase
{
    private float countTime;
    public GameObject goOk;
    public GameObject goMoneyWin;

    /// <summary>
    /// Seconds left before the popup closes itself; Update takes one off each time more than a
    /// second has built up.
    /// </summary>
    private float runtime = 2;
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
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonOk").gameObject, "CandyCommonAtlas", "btn_close");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteTitle").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
            AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_slot_3_2");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "SlotMachineGambAtlas", "Win_ThangLon");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
        }
    }


    public void SetMoney(long moneywin)
    {
        // The formatted amount is wrapped in fixed text with a currency suffix.
        goMoneyWin.GetComponent<UILabel>().text = " và giành được " + RallatorUtil.FormatCurrency(moneywin) + " Za";
    }

    void Update()
    {
        if (onRun)
        {
            countTime += Time.deltaTime;
            // Each step needs strictly more than one second, so with runtime at 2 the popup closes
            // on the second step.
            if (countTime > 1)
            {
                runtime--;
                countTime = 0;
                if (runtime <= 0)
                {
                    ClosePopup();
                }
            }
        }
    }
}
