using UnityEngine;

/// <summary>
/// A phone card on offer for cash-out; a click asks the top-up panel to confirm buying it.
/// </summary>
public class CellCardCashout : MonoBehaviour
{
	private CardCashout mCard;
	private PanelTopUp mListener;

	public void SetInfo (CardCashout card, PanelTopUp listener)
	{
		mCard = card;
		mListener = listener;
		transform.Find ("LabelName").GetComponent<UILabel> ().text = card.issuername + " " + RallatorUtil.FormatCurrency (card.card);
		transform.Find ("LabelXu").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (card.xu);
	}

	void OnClick ()
	{
		mListener.PlayerCardCashout (mCard.issuer, mCard.issuername, mCard.card, mCard.xu);
	}
}
