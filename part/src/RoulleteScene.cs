/*
 * Scene script for the roulette screen. On start it takes the WheelScript from goWheel, and it
 * forwards events to the base scene. It also offers a button back to "SceneGames" and builds two
 * result messages from four reward totals and the balance held in RallatorContext.
 */
using rallator.proto;
using UnityEngine;

public class RoulleteScene : BaseScene{
    public GameObject goWheel;
    private WheelScript wheelScript;

    //Tiền quay được
    private long moneyAdded;
    //Tiền đăng nhập
    private long moneyAddedByLogn;
    //Tiền bạn bè
    private long moneyAddedByFriend;
    //Tiền vòng quay
    private long moneyAddedByQuay;
	// Use this for initialization
	void Start () {
        wheelScript = goWheel.GetComponent<WheelScript>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void OnDispatch(KEvent kEvent) {
        base.OnDispatch(kEvent);
    }
    

    public void BtnQuayClick() {
        
    }

    public void BtnGoTpGame() {
        Application.LoadLevel("SceneGames");
    }

    public void ShowMessageConQuayTiep() {
        // The new balance shown is moneyAdded plus the stored balance. It is followed by one line
        // each for the wheel, friend-count and daily-login rewards, all passed through
        // RallatorUtil.FormatCurrency.
        ShowMessageBox("Bạn đã được cộng tổng số"
            + RallatorUtil.FormatCurrency(moneyAdded) + " vào tài khoản, tài khoản hiện tại của bạn là:"
            + RallatorUtil.FormatCurrency((moneyAdded + RallatorContext.GetInstance().mInfo.balance))
            + "\n-Tiền thưởng vòng quay: " + RallatorUtil.FormatCurrency(moneyAddedByQuay)
            + "\n-Tiền thưởng số lượng bạn: " + RallatorUtil.FormatCurrency(moneyAddedByFriend)
            + "\n-Tiền thưởng đăng nhập hàng ngày: " + RallatorUtil.FormatCurrency(moneyAddedByLogn));
    }

    public void ShowMessageQuayXong() {
        // Returns silently when no "UI Root" object exists, because the panel prefab has to be
        // added as its child.
        GameObject root = GameObject.Find("UI Root");
        if (root == null) return;
        Object prefab = (Object)Resources.Load("PanelQuayXong", typeof(Object));
        GameObject goPanelQuayXong = (GameObject)NGUITools.AddChild(root, (GameObject)prefab);
        // Same totals as ShowMessageConQuayTiep, but shown in a PanelQuayXong instance instead of
        // the base message box.
        goPanelQuayXong.GetComponent<PanelQuayXong>().SetMessage("Bạn đã thực hiện hết số lượt quay may mắn, bạn đã được cộng "
            + RallatorUtil.FormatCurrency(moneyAdded) + " vào tài khoản, tài khoản hiện tại của bạn là:"
            + RallatorUtil.FormatCurrency((moneyAdded + RallatorContext.GetInstance().mInfo.balance))
            + "\n-Tiền thưởng vòng quay: " + RallatorUtil.FormatCurrency(moneyAddedByQuay)
            + "\n-Tiền thưởng số lượng bạn: " + RallatorUtil.FormatCurrency(moneyAddedByFriend)
            + "\n-Tiền thưởng đăng nhập hàng ngày: " + RallatorUtil.FormatCurrency(moneyAddedByLogn));
    }
}
