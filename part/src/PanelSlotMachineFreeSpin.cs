/*
 * Counts down to an automatic free spin. SetContent sets the message and starts the countdown;
 * when it reaches zero, the game given to SetGamePlay is told to play the free spin and the popup
 * closes. The spin-now button does the same at once.
 */
using UnityEngine;

public class PanelSlotMachineFreeSpin : PopupBase
{

    public GameObject goLabelContent;
    public GameObject goLabelTime;
    private float countTime = 0;

    /// <summary>
    /// Stays false until SetContent runs, so the countdown never starts on its own.
    /// </summary>
    private bool onRun = false;

    private GameSlotMachine gameplay;
    public GameObject goOk;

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
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteTitle").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
            AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_slot_3_2");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
        }
    }

    public void SetGamePlay(GameSlotMachine play)
    {
        gameplay = play;
    }


    private float runtime = 3;
    private int RUN_TIME = 3;
    void Update()
    {
        if (onRun)
        {
            countTime += Time.deltaTime;
            if (countTime > 1)
            {
                runtime--;
                // With runtime starting at 3, the label shows 2, 1 and then 0, a little over a
                // second apart.
                goLabelTime.GetComponent<UILabel>().text = runtime + "";
                countTime = 0;
                if (runtime <= 0)
                {
                    if (gameplay != null)
                    {
                        gameplay.PlayFreeSpin();
                    }
                    ClosePopup();
                }
            }
        }
    }


    public void SetContent(string msg)
    {
        goLabelContent.GetComponent<UILabel>().text = msg;
        onRun = true;
    }

    public void ButotnSpinNow()
    {
        // Relies on SetGamePlay having been called before the button is pressed.
        gameplay.PlayFreeSpin();
        ClosePopup();
    }
}
