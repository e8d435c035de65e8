/*
 * Shows one inbox message. SetMsg fills the labels through SetInfo and switches between the reply
 * and recharge buttons. Reply opens a feedback popup for system messages or a send-message popup
 * addressed to the sender, and delete asks the owning PanelMessageScript to remove its current
 * message.
 */
using UnityEngine;

public class PanelReadMessage : PopupBase {
    private PanelMessageScript mDelgMsgCb;
    private bool isSystem = false;
	public GameObject goBtnReCharge;
	public GameObject goBtnReply;
	private Msg msg;
    private string mToUser = string.Empty;
    public void SetInfo(string title, string content, string username, string screenname, bool isSystem, PanelMessageScript delMsgCallback)
    {
        UILabel labelTitle = transform.Find("Box/LabelDlgTitle").GetComponent<UILabel>();
        labelTitle.text = screenname;
        UILabel titleName = transform.Find("Box/SpriteTitle/LabelTitle").GetComponent<UILabel>();
        titleName.text = title;
        UILabel labelContent = transform.Find("Box/SpriteContent/LabelContent").GetComponent<UILabel>();
        labelContent.text = content;
        mToUser = username;
        mDelgMsgCb = delMsgCallback;
        this.isSystem = isSystem;
    }

	public void SetMsg(Msg msg,PanelMessageScript delMsgCallback) {
		this.msg = msg;
		// isSystem is true for every type except TYPE_RECEIVE_GIFT, so only gift messages are
		// answered with a direct message to the sender.
		this.SetInfo(msg.title,msg.message,msg.senderusername,msg.senderscreenname,!(msg.type==PanelMessageScript.TYPE_RECEIVE_GIFT),delMsgCallback);
		// Cash-out confirmations offer recharge instead of reply.
		if(msg.type == PanelMessageScript.TYPE_OK_CASHOUT){
			goBtnReply.SetActive(false);
			goBtnReCharge.SetActive(true);
		} else {
			goBtnReply.SetActive(true);
			goBtnReCharge.SetActive(false);
		}
	}

    public void SetMessage()
    {

    }
    public void ButtonCloseClick()
    {
        ClosePopup();
    }

	public void ButtonReChargeClick(){
		if(msg != null){
			// Does nothing without a message set through SetMsg. It passes the stored issuer, code
			// and serial with 0 as the last argument.
			RallatorContext.GetInstance().session.NapTheCao(msg.issuer,msg.code,msg.seri,0);
		}
		ClosePopup();
	}

	

    /// <summary>
    /// Adds the new popup under "UI Root" but leaves this one open. If the root is missing, nothing
    /// happens.
    /// </summary>
    public void ButtonReplyClick()
    {
        GameObject goUiRoot = GameObject.Find("UI Root");
        if (goUiRoot == null)
        {
            return;
        }
        if (isSystem)
        {
            Object prefabPanel = Resources.Load("PanelFeedback", typeof(Object));
            NGUITools.AddChild(goUiRoot, (GameObject)prefabPanel);
        }
        else
        {
            Object prefabPanel = Resources.Load("PanelSendMessage", typeof(Object));
            GameObject goPopup = NGUITools.AddChild(goUiRoot, (GameObject)prefabPanel);
            PanelSendMessage panel = goPopup.GetComponent<PanelSendMessage>();
            panel.SetInfo("Trả lời:" + mToUser, mToUser);
        }
    }
    public void ButtonDeleteMsgClick()
    {
        if (mDelgMsgCb != null)
        {
            // Removes the message PanelMessageScript treats as current, not the msg field held
            // here.
            mDelgMsgCb.DeleteCurrentSystemMessage();
        }
        ClosePopup();
    }
}
