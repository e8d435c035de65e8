/*
 * Shows a result title and closes itself after about three seconds without waiting for input. Init
 * picks sprites by game code, and SetTitle sets the text.
 */
using UnityEngine;

public class PanelSlotMachineResult : PopupBase
{
    public GameObject goLabelTitle;

    private float countTime;

    public GameObject goOk;

    private float runtime = 3;

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "CandyCommonAtlas", "popup_bgr");
            AssetLoader.GetInstance().SetImage(goOk, "CandyCommonAtlas", "btn_yeallow");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
            AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_slot_3_2");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
        }
    }

    void Update()
    {
        // The timer runs from the first frame, not from SetTitle, and each step needs more than a
        // second to build up.
        countTime += Time.deltaTime;
        if (countTime > 1)
        {
            runtime--;
            countTime = 0;
            // runtime starts at 3, so the close happens on the third step, a little over three
            // seconds in.
            if (runtime <= 0)
            {
                ClosePopup();

            }
        }
    }

    public void SetTitle(string msg)
    {
        goLabelTitle.GetComponent<UILabel>().text = msg;
    }
}
