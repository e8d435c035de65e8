// Placeholder to be written for real by the Ba Cay Chuong table work (issue 15).
using UnityEngine;
public class BoxPrivateBet : MonoBehaviour
{
	public delegate void ButtonPBetClickDelegate (long cPos);
	public delegate void ButtonPConfirmClickDelegate (long cPos);
	public int clientPos;
	public bool confirmed;
	public void SetPBetCallback (ButtonPBetClickDelegate callback) { }
	public void SetPBetConfirmCallback (ButtonPConfirmClickDelegate callback) { }
	public void ShowBoxBet () { }
	public void ShowBoxWait (long money) { }
	public void ShowBoxConfirm (long money) { }
	public void ShowBoxConfirmed (long money) { }
}
