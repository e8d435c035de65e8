using UnityEngine;

/// <summary>
/// The side-bet box beside another player's seat on the Ba Cay Chuong table (scene objects
/// BoxPrivateBet1 to 8, by client seat). It shows nothing until a Show call: the offer button, the
/// amount waiting for the other's answer, the amount offered with the confirm button, or the agreed
/// amount. Its buttons hand clientPos to the table's callbacks.
/// </summary>
public class BoxPrivateBet : MonoBehaviour
{
	public delegate void ButtonPBetClickDelegate (long cPos);
	public delegate void ButtonPConfirmClickDelegate (long cPos);

	public GameObject goButtonBet;
	public GameObject goButtonConfirm;
	public GameObject goLabelMoney;
	public int clientPos;
	public bool confirmed;

	ButtonPBetClickDelegate mPBetCallback;
	ButtonPConfirmClickDelegate mPConfirmCallback;

	void Awake ()
	{
		UIEventListener.Get (goButtonBet).onClick = ButtonPBetClick;
		UIEventListener.Get (goButtonConfirm).onClick = ButtonPConfirmClick;
		Show (false, false, null);
	}

	public void SetPBetCallback (ButtonPBetClickDelegate callback)
	{
		mPBetCallback = callback;
	}

	public void SetPBetConfirmCallback (ButtonPConfirmClickDelegate callback)
	{
		mPConfirmCallback = callback;
	}

	public void ShowBoxBet ()
	{
		Show (true, false, null);
	}

	public void ShowBoxWait (long money)
	{
		Show (false, false, RallatorUtil.FormatCurrency (money));
	}

	public void ShowBoxConfirm (long money)
	{
		Show (false, true, RallatorUtil.FormatCurrency (money));
	}

	public void ShowBoxConfirmed (long money)
	{
		Show (false, false, RallatorUtil.FormatCurrency (money));
	}

	// The amount label shows when there is an amount.
	void Show (bool bet, bool confirm, string money)
	{
		goButtonBet.SetActive (bet);
		goButtonConfirm.SetActive (confirm);
		goLabelMoney.SetActive (money != null);
		if (money != null) {
			goLabelMoney.GetComponent<UILabel> ().text = money;
		}
	}

	void ButtonPBetClick (GameObject go)
	{
		if (mPBetCallback != null) {
			mPBetCallback (clientPos);
		}
	}

	void ButtonPConfirmClick (GameObject go)
	{
		if (mPConfirmCallback != null) {
			mPConfirmCallback (clientPos);
		}
	}
}
