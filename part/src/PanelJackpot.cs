using UnityEngine;

/// <summary>
/// Jackpot popup: the amount, the game and the winner. It closes itself after LIVE seconds; a new
/// jackpot shown while it is open starts the time again.
/// </summary>
public class PanelJackpot : PopupBase {
	const float LIVE = 3f;
	public GameObject goLabelMoney;
	public GameObject goLabelGame;
	public GameObject goLabelName;
	private float liveTime = 0;

	void Update() {
		liveTime += Time.deltaTime;
		if (liveTime >= LIVE && !mDestroy) {
			ClosePopup();
		}
	}

	public void SetMoney(long money, string game, string player) {
		liveTime = 0;
		goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(money);
		goLabelGame.GetComponent<UILabel>().text = game;
		goLabelName.GetComponent<UILabel>().text = player;
	}
}
