using UnityEngine;

/// <summary>
/// A chip button of the betting tables' bottom bar (Footer/BtnX1…): its bet value shown on it, its
/// index in the bar, and a focus mark on the chosen one. A click hands the button to mButtonClick;
/// the chip marked runOnFirst is chosen when the table starts.
/// </summary>
public class ButtonChip : MonoBehaviour
{
	public long bet;
	public int index;
	public bool runOnFirst;
	public UIEventListener.VoidDelegate mButtonClick;
	public GameObject goFocus;
	public GameObject goLabelBet;

	void Start ()
	{
		if (runOnFirst) {
			OnClick ();
		}
	}

	void OnClick ()
	{
		if (mButtonClick != null) {
			mButtonClick (gameObject);
		}
	}

	public void SetBetValue (long bet)
	{
		this.bet = bet;
		goLabelBet.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp (bet);
	}

	public void Focus (bool focus)
	{
		goFocus.SetActive (focus);
	}
}
