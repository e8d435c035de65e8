/*
 * Announces a bonus round. When OK is pressed, it closes and opens the mini game panel under the
 * UI root, passing on the game listener given to SetListener.
 */
using UnityEngine;


public class PanelSlotMachineBonus : PopupBase
{

    private GameSlotMachine listener;
    public GameObject goOk;


    void Start()
    {
        Init();
    }

    void Init()
    {
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Small");
        AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_slot_3_2");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "SlotMachineGambAtlas", "Text_MiniGame");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteAnim").gameObject, "SlotMachineGambAtlas", "Winbg_01");
    }

    void Update()
    {

    }

    public void SetListener(GameSlotMachine listener)
    {
        this.listener = listener;
    }

    public void ButtonOkClick()
    {
        // If no object named UI Root exists, the popup still closes, but no mini game is opened.
        ClosePopup();
        var prefab = Resources.Load("SlotMachine/PanelSlotMiniGame", typeof(UnityEngine.Object));
        GameObject parent = GameObject.Find("UI Root");
        if (parent != null)
        {
            GameObject box = NGUITools.AddChild(parent, (GameObject)prefab);
            // The mini game gets a listener only if SetListener was called first.
            if (listener != null)
                box.GetComponent<MiniSlotScene>().SetListener(listener);
            box.name = "PanelSlotMiniGame";

        }
    }
}
