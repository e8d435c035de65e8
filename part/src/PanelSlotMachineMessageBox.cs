/*
 * A general message popup with a title, a message and an optional callback that runs once it is
 * closed; Init picks sprites by game code.
 */
using UnityEngine;

public class PanelSlotMachineMessageBox : PopupBase
{
    public GameObject goOk;
    private EventDelegate mBoxCloseCallback;

    /// <summary>
    /// Skinning runs on every enable, not once, so a reused box picks up the current game's sprites
    /// each time it is shown.
    /// </summary>
    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "CandyCommonAtlas", "popup_bgr");
            AssetLoader.GetInstance().SetImage(goOk, "CandyCommonAtlas", "btn_close");
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "CandyCommonAtlas", "popup_title");
        }
        else
        {
            AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteBody").gameObject, "SlotMachineBackgroundAtlas", "Popup_Win");
            AssetLoader.GetInstance().SetImage(goOk, "SlotMachineGambAtlas", "bt_Close");
        }
    }

    void Update()
    {
    }

    public void CloseMessageBox()
    {
        Debug.Log("---CloseMessageBox");
        // The popup is closed before the callback runs, so the callback fires after the close
        // request.
        ClosePopup();

        if (mBoxCloseCallback != null)
        {
            mBoxCloseCallback.Execute();
        }
    }

    public void SetTitle(string title)
    {
        UILabel titleLabel = transform.Find("Box/LabelTitle").gameObject.GetComponent<UILabel>();
        titleLabel.text = title;
    }

    public void SetMessage(string content)
    {
        // The one-argument form clears any callback set earlier.
        SetMessage(content, null);
    }

    public void SetMessage(string content, EventDelegate callback)
    {
        UILabel messageLabel = gameObject.transform.Find("Box/LabelContent").gameObject.GetComponent<UILabel>();
        messageLabel.text = content;

        // Each call replaces the stored callback, so only the last one given runs.
        mBoxCloseCallback = callback;
    }
}
