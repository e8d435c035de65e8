/*
 * Scene for the item wheel. On start it requests the wheel's labels and spin count, and OnDispatch
 * handles the two replies. The info reply fills the wheel pieces and the remaining-spin counter.
 * The result reply spends one spin and hands the winning index to WheelForItemScript, whose stop
 * then calls ShowMessageGift with the stored message. The spin button only forwards to the wheel,
 * which refuses to start while spinning or with no spins left.
 */
using rallator.proto;
using System.Collections.Generic;
using UnityEngine;

public class WheelGameForItemScript : BaseScene
{
    public GameObject goWheel;
    public GameObject goNumberQuay;

    private WheelForItemScript wheelScript;

    //Tiền quay được
    private long moneyAdded;
    //Tiền đăng nhập
    private long moneyAddedByLogn;
    //Tiền bạn bè
    private long moneyAddedByFriend;
    //Tiền vòng quay
    private long moneyAddedByQuay;
    /// <summary>
    /// Remaining spins. It is copied into wheelScript.numberQuay and the goNumberQuay label
    /// whenever it changes.
    /// </summary>
    private int numberQuay;
    List<string> mLstItem = new List<string>();

    string message = string.Empty;
    // Use this for initialization
    void Start()
    {
        base.Start();
        wheelScript = goWheel.GetComponent<WheelForItemScript>();
        //Get thông tin vòng quay
        RallatorContext.GetInstance().session.GetNapQuayInfo();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case (int)BmCommand.GET_NAP_QUAY_INFO:
                {
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    // Labels are appended to mLstItem without clearing it first, and the whole
                    // list is then handed to InitWheelPiece.
                    for (int i = 0; i < value.lstStringValue.Count; i++)
                    {
                        mLstItem.Add(value.lstStringValue[i]);
                    }
                    // The first int of the info reply is the spin count.
                    numberQuay = (int)value.lstIntValue[0];
                    goNumberQuay.GetComponent<UILabel>().text = numberQuay + string.Empty;
                    wheelScript.InitWheelPiece(mLstItem);
                    wheelScript.numberQuay = numberQuay;
                }
                break;
            case (int)BmCommand.GET_NAP_QUAY_RESULT:
                {
                    // The count drops when the result arrives, not when the button is pressed.
                    numberQuay--;
                    wheelScript.numberQuay = numberQuay;
                    goNumberQuay.GetComponent<UILabel>().text = numberQuay + string.Empty;
                    CommonVectorValue value = (CommonVectorValue)kEvent.dataObject;
                    for (int i = 0; i < value.lstIntValue.Count; i++)
                    {
                        Debug.Log("GET_QUAY " + value.lstIntValue[i]);
                    }
                    // Setting result lets the spinning wheel start its stop on this index. message
                    // is kept until the wheel has stopped and asks for it.
                    wheelScript.result = (int)value.lstIntValue[0];
                    message = value.lstStringValue[0];
                }
                break;
        }
    }

    public void BtnQuayClick()
    {
        wheelScript.StartQuay();
    }

    public void BtnGoTpGame()
    {
        Application.LoadLevel("SceneEvent");
    }

    /// <summary>
    /// Called by WheelForItemScript once its speed reaches zero.
    /// </summary>
    public void ShowMessageGift()
    {
        ShowMessageBox(message);
    }

    public void ShowMessageQuayXong()
    {
        GameObject root = GameObject.Find("UI Root");
        if (root == null) return;
        Object prefab = (Object)Resources.Load("PanelQuayXong", typeof(Object));
        GameObject goPanelQuayXong = (GameObject)NGUITools.AddChild(root, (GameObject)prefab);
        goPanelQuayXong.GetComponent<PanelQuayXong>().SetMessage("Bạn đã thực hiện hết số lượt quay may mắn, bạn đã được cộng "
                + RallatorUtil.FormatCurrency(moneyAdded) + " vào tài khoản, tài khoản hiện tại của bạn là:"
                + RallatorUtil.FormatCurrency((moneyAdded + RallatorContext.GetInstance().mInfo.balance))
                + "\n-Tiền thưởng vòng quay: " + RallatorUtil.FormatCurrency(moneyAddedByQuay)
                + "\n-Tiền thưởng số lượng bạn: " + RallatorUtil.FormatCurrency(moneyAddedByFriend)
                + "\n-Tiền thưởng đăng nhập hàng ngày: " + RallatorUtil.FormatCurrency(moneyAddedByLogn));
    }
}
