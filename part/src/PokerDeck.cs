using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The poker table's cards and chips: each seat's two hole cards beside its avatar (keyed by server
/// seat in htbListCard), the common cards in the middle, a bet pot (PotBlind) before each screen
/// slot and the common pot (XiToPot); chips fly from the common pot to a winner.
/// </summary>
public class PokerDeck : GambDeck
{
	public delegate Vector2 GetAvatarPokerScreenPositionDelegate (int srv6hPos, int srvPos);
	public GetAvatarPokerScreenPositionDelegate GetAvatarPokerScreenPos;

	private const float SCALE_CARD = 0.6f;
	private const float COMMON_CARD_SPACE = 90f;
	private const float COMMON_CARD_Y = 40f;

	public Hashtable htbListCard = new Hashtable ();
	// The local player's hole cards, dealt face up; the common cards to lay.
	public List<int> lstMyCardId = new List<int> ();
	public List<int> lstCommonCardId = new List<int> ();

	private List<GameObject> lstCommonCard = new List<GameObject> ();
	private GameObject commonPot;
	// Bet pots by screen slot.
	private Hashtable htbBlindPot = new Hashtable ();

	private int NumSeat ()
	{
		return StaticData.maxPlayer == 5 ? 5 : 9;
	}

	private int GetTblPs (int srv6hPos, int srvPos)
	{
		return (srvPos - srv6hPos + NumSeat ()) % NumSeat ();
	}

	private GameObject NewPot (string prefabName)
	{
		Object prefab = Resources.Load (prefabName, typeof(Object));
		GameObject go = NGUITools.AddChild (this.gameObject, (GameObject)prefab);
		go.SetActive (false);
		return go;
	}

	public void MatchInitCommonPot ()
	{
		if (commonPot != null) {
			Destroy (commonPot);
		}
		commonPot = NewPot ("XiToPot");
		commonPot.GetComponent<PokerPotBlind2> ().SetPostion (new Vector2 (0, COMMON_CARD_Y + 90));
	}

	public void SetupBlindPot ()
	{
		foreach (GameObject pot in htbBlindPot.Values) {
			Destroy (pot);
		}
		htbBlindPot = new Hashtable ();
		for (int i = 0; i < NumSeat (); i++) {
			htbBlindPot.Add (i, NewPot ("PotBlind"));
		}
	}

	/// <summary>
	/// Places the seat's bet pot between its avatar and the middle of the table.
	/// </summary>
	public void PlayerInitPot (int srv6hPos, int srvPos)
	{
		GameObject pot = (GameObject)htbBlindPot [GetTblPs (srv6hPos, srvPos)];
		Vector2 posAvt = GetAvatarPokerScreenPos (srv6hPos, srvPos);
		pot.GetComponent<PotBlind> ().SetPostion (new Vector2 (posAvt.x * 0.6f, posAvt.y * 0.6f));
	}

	public void SetBlindPot (int srv6hPos, int srvPos, long koin)
	{
		PlayerInitPot (srv6hPos, srvPos);
		GameObject pot = (GameObject)htbBlindPot [GetTblPs (srv6hPos, srvPos)];
		pot.GetComponent<PotBlind> ().SetKoin (koin);
		pot.SetActive (koin > 0);
	}

	public void HideAllBindPot ()
	{
		foreach (GameObject pot in htbBlindPot.Values) {
			pot.SetActive (false);
		}
	}

	public void ShowBlindPot (int clientPos)
	{
		GameObject pot = (GameObject)htbBlindPot [clientPos];
		if (pot != null) {
			pot.SetActive (true);
		}
	}

	/// <summary>
	/// The common pot with the amount, hidden at 0.
	/// </summary>
	public void SetCommonPot (long koin)
	{
		commonPot.SetActive (koin > 0);
		commonPot.GetComponent<PokerPotBlind2> ().SetKoin (koin);
	}

	/// <summary>
	/// Two cards for the seat, face down; when shown, face up as lstMyCardId.
	/// </summary>
	public void PlayerInitCards (int srv6hPos, int srvPos, bool isShow)
	{
		ClearCard (srvPos);
		List<GameObject> mListCard = new List<GameObject> ();
		htbListCard [srvPos] = mListCard;
		for (int i = 0; i < 2; i++) {
			Object resource = Resources.Load ("Card", typeof(Object));
			GameObject goCard = NGUITools.AddChild (this.gameObject, (GameObject)resource);
			CardScript cardScript = goCard.GetComponent<CardScript> ();
			cardScript.SetCardId (isShow && i < lstMyCardId.Count ? lstMyCardId [i] : -1);
			cardScript.SetDepth (10 + i);
			mListCard.Add (goCard);
		}
		layoutCard (srv6hPos, srvPos);
	}

	public void ShowCards (int srvPos, List<int> cards)
	{
		List<GameObject> mListCard = (List<GameObject>)htbListCard [srvPos];
		if (mListCard == null) {
			return;
		}
		for (int i = 0; i < mListCard.Count && i < cards.Count; i++) {
			CardScript card = mListCard [i].GetComponent<CardScript> ();
			if (card.cardId != cards [i]) {
				card.FlipToCardId (cards [i]);
			}
		}
	}

	public void xoayUser (int srv6hPos, int srvPos)
	{
		if (htbListCard [srvPos] != null) {
			layoutCard (srv6hPos, srvPos);
		}
	}

	/// <summary>
	/// The local player's cards (slot 0) lie beside his avatar at full size, the others' smaller over
	/// their avatars.
	/// </summary>
	private void layoutCard (int srv6hPos, int srvPos)
	{
		List<GameObject> mListCard = (List<GameObject>)htbListCard [srvPos];
		Vector2 posAvt = GetAvatarPokerScreenPos (srv6hPos, srvPos);
		bool isMe = GetTblPs (srv6hPos, srvPos) == 0 && srv6hPos != -1;
		float scale = isMe ? 1f : SCALE_CARD;
		Vector2 start = isMe ? posAvt + new Vector2 (110, 0) : posAvt + new Vector2 (-15, 20);
		for (int i = 0; i < mListCard.Count; i++) {
			CardScript card = mListCard [i].GetComponent<CardScript> ();
			card.SetScale (scale);
			card.MoveTo (start + new Vector2 (i * 60 * scale, 0));
		}
	}

	/// <summary>
	/// Lays the common cards not laid yet, one after another.
	/// </summary>
	public IEnumerator MatchInitCommonCards ()
	{
		while (lstCommonCard.Count < lstCommonCardId.Count) {
			int i = lstCommonCard.Count;
			Object resource = Resources.Load ("Card", typeof(Object));
			GameObject goCard = NGUITools.AddChild (this.gameObject, (GameObject)resource);
			CardScript cardScript = goCard.GetComponent<CardScript> ();
			cardScript.SetScale (SCALE_CARD);
			cardScript.SetPostion (new Vector2 (0, COMMON_CARD_Y));
			cardScript.SetCardId (-1);
			cardScript.SetDepth (10 + i);
			cardScript.MoveTo (new Vector2 ((i - 2) * COMMON_CARD_SPACE, COMMON_CARD_Y));
			cardScript.FlipToCardId (lstCommonCardId [i]);
			lstCommonCard.Add (goCard);
			yield return new WaitForSeconds (0.2f);
		}
	}

	public void ClearCard ()
	{
		foreach (int srvPos in new ArrayList (htbListCard.Keys)) {
			ClearCard (srvPos);
		}
		foreach (GameObject card in lstCommonCard) {
			Destroy (card);
		}
		lstCommonCard.Clear ();
		lstCommonCardId.Clear ();
	}

	public void ClearCard (int srvPos)
	{
		List<GameObject> mListCard = (List<GameObject>)htbListCard [srvPos];
		if (mListCard != null) {
			foreach (GameObject card in mListCard) {
				Destroy (card);
			}
			htbListCard.Remove (srvPos);
		}
	}

	public IEnumerator PlayerFlyChipFromCommonPot (int srv6hPos, int srvPos, float delay, long koin)
	{
		yield return new WaitForSeconds (delay);

		Vector2 posAvt = GetAvatarPokerScreenPos (srv6hPos, srvPos);

		Object prefab = Resources.Load ("XiToPot", typeof(Object));
		GameObject go = NGUITools.AddChild (this.gameObject, (GameObject)prefab);
		PokerPotBlind2 pcs = go.GetComponent<PokerPotBlind2> ();
		pcs.SetKoin (koin);
		pcs.SetPostion ((Vector2)commonPot.transform.localPosition);
		pcs.MoveTo (posAvt);
	}
}
