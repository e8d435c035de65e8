using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The insurance offer of the Blackjack table (prefab Blackjack/PanelBlackjackInsurance), opened
/// when the dealer shows an ace: the own cards of each gate the player staked on (Box/Gate0..2, by
/// server gate). The buy button insures those gates (10057) and closes the popup.
/// </summary>
public class PanelInsurance : PopupBase
{
	const float CARD_SPACE = 35f;

	List<int> mLstGate = new List<int> ();

	public void ShowGate (List<int>[] lstCardPerGate)
	{
		for (int i = 0; i < lstCardPerGate.Length; i++) {
			GameObject goGate = transform.Find ("Box/Gate" + i).gameObject;
			goGate.SetActive (lstCardPerGate [i].Count > 0);
			if (lstCardPerGate [i].Count == 0) {
				continue;
			}
			mLstGate.Add (i);
			for (int j = 0; j < lstCardPerGate [i].Count; j++) {
				GameObject goCard = NGUITools.AddChild (goGate, (GameObject)Resources.Load ("Card_BJ", typeof(Object)));
				CardScript script = goCard.GetComponent<CardScript> ();
				script.SetCardId (lstCardPerGate [i] [j]);
				script.SetPostion (new Vector2 (j * CARD_SPACE, 0));
			}
		}
	}

	public void ButtonBuyClick ()
	{
		RallatorContext.GetInstance ().session.BlackjackInsurance (mLstGate);
		ClosePopup ();
	}
}
