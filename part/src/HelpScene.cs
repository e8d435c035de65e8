/*
 * Shows a help screen with a row of toggle buttons, one per game code, and the help text for the
 * selected one. InitScrollTab builds the buttons inside the "ScrollViewGame" scroll view and then
 * selects "dieukhoan". Each button click goes to ButtonGameClick, which switches that button on
 * and all others off, then asks the session for help on that code. The reply arrives as event 345
 * in OnDispatch, which puts the text into the content label, resizes its collider and scrolls the
 * content back to the start.
 */
using System;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

public class HelpScene : BaseScene
{
    GameObject goScrollUser;
    UIScrollView uiScroll;
    private List<GameObject> mLstBtnGame = new List<GameObject>();

    public HelpScene()
    {
    }

    public override void Start()
    {
        base.Start();
        InitScrollTab();
    }

    /// <summary>
    /// Clears the button list first so that a second call does not leave stale entries that
    /// ButtonGameClick would still toggle.
    /// </summary>
    public void InitScrollTab()
    {
        mLstBtnGame.Clear();
        GameObject goScrollBt = GameObject.Find("ScrollViewGame");
        UIScrollView uiScroll = goScrollBt.GetComponent<UIScrollView>();
        UIPanel pn = uiScroll.GetComponent<UIPanel>();
        float w = pn.width;
        float ySc = 157;

        float y = ySc;
        Debug.Log("--- width scroll :" + w);
        Debug.Log("--- y scroll :" + ySc);
        // Buttons start 45 units right of the panel's left edge and step right by 85. For a
        // 800-wide panel the first x is -355 and the thirteenth is -355 + 12*85 = 665. The row's y
        // stays at 157.
        float x = -w/2 + 40f +5;
        AddGameButton("icon_monaco", "icon_monaco", x, y, "dieukhoan");
		x += 85;
		AddGameButton("game_phom", "game_phom", x, y, "phom");
		x += 85;
		AddGameButton("game_poker", "game_poker", x, y, "poker");
		x += 85;
		AddGameButton("game_tlmn", "game_tlmn", x, y, "tienlenmn");
		x += 85;
		AddGameButton("game_tlmn_dl", "game_tlmn_dl", x, y, "tienlenmndc");
		x += 85;
		AddGameButton("game_3cay", "game_3cay", x, y, "bacay");
		x += 85;
		AddGameButton("game_3cay_chuong", "game_3cay_chuong", x, y, "bacaychuong");
		x += 85;
		AddGameButton("game_maubinh", "game_maubinh", x, y, "bing");
		x += 85;
		AddGameButton("game_lieng", "game_lieng", x, y, "lieng");
		x += 85;
		AddGameButton("game_sam", "game_sam", x, y, "sam");
		x += 85;
		AddGameButton("game_xocdia", "game_xocdia", x, y, "xocdia");
		x += 85;
		AddGameButton("game_baucua", "game_baucua", x, y, "baucua");
		x += 85;
		AddGameButton("game_xito", "game_xito", x, y, "xito");
		x += 85;
        
        // Selecting the first button here also sends the first help request, so the screen opens
        // with content already requested.
        ButtonGameClick("dieukhoan");
    }

    /// <summary>
    /// Each call loads the "ButtonToggle" prefab and adds it as a child of "ScrollViewGame". The
    /// game code is passed as the button's tag, and ButtonGameClick is passed as its click
    /// callback. The button is recorded in mLstBtnGame so that clicks can later toggle it.
    /// </summary>
    private void AddGameButton(string spriteOn, string spriteOff, float xBtn , float yBtn, string gameCode)
    {
        UnityEngine.Object prefab = Resources.Load("ButtonToggle", typeof(UnityEngine.Object));
        GameObject goBtn = null;
        ButtonToggle btCompn = null;
        GameObject goScroll = GameObject.Find("ScrollViewGame");
        goBtn = NGUITools.AddChild(goScroll, (GameObject)prefab);
        btCompn = goBtn.GetComponent<ButtonToggle>();
        btCompn.SetSprite(spriteOn, spriteOff, ButtonGameClick, gameCode);
        btCompn.SetPostion(new Vector2(xBtn, yBtn));
        mLstBtnGame.Add(goBtn);
    }

    /// <summary>
    /// The tag is cast to string and compared with each button's mTag. Only the exact match is
    /// switched on. A code that matches no button switches every button off, but the help request
    /// is still sent.
    /// </summary>
    private void ButtonGameClick(object tag)
    {
        string gameCode = (string)tag;
        Debug.Log("---- Click on: " + gameCode);
        foreach (GameObject goBt in mLstBtnGame)
        {
            ButtonToggle btCompt = goBt.GetComponent<ButtonToggle>();
            string code = (string) btCompt.mTag;
            if (gameCode == code)
            {
                btCompt.SetOn();
            }
            else
            {
                btCompt.SetOff();
            }
        }
        RequestListTopLevel(gameCode);
    }

    public void RequestListTopLevel(string gameCode)
    {
        // The loading box is shown before the request. The reply handler in OnDispatch does not
        // close it itself.
        ShowDelayLoadingBox();
        RallatorContext.GetInstance().session.RequestHelp(gameCode);
    }

    public override void OnKeyBack()
    {
        ButtonBackClick();
    }

    public void ButtonBackClick()
    {
        ShowLoadingBox();
        Application.LoadLevel("SceneGames");
    }

    #region Network
    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case 345:
            {
                CommonString commonString = (CommonString) kEvent.dataObject;
                string helpString = (string) commonString.value;

                // Assigning the text updates the label's height. That height then sizes the
                // BoxCollider. Setting the centre to -height/2 makes the box run from the label's
                // origin down by its full height, so the whole text can be dragged.
                GameObject goLabel = GameObject.Find("ScrollViewContent/LabelContent");
                UILabel label = goLabel.GetComponent<UILabel>();
                label.text = helpString;
                float labelHeight = label.height;
                Debug.Log("------ h label: " + labelHeight);
                BoxCollider box = goLabel.GetComponent<BoxCollider>();
                box.size = new Vector3(box.size.x, labelHeight);
                box.center = new Vector3(box.center.x, -labelHeight/2);
                GameObject goScroll = GameObject.Find("ScrollViewContent");
                UIScrollView uiScroll = goScroll.GetComponent<UIScrollView>();
                // Returns the scroll view to its start, so a new game's help is not shown at the
                // previous game's scroll offset.
                uiScroll.ResetPosition();
                break;
            }
        }
    }

    #endregion
}
