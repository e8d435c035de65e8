using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The phom table's cards beside the own hand, per seat (client position 0, 3, 6, 9): the pile of
/// dropped cards next to the avatar, then a row of the cards caught from the others and the laid
/// melds, and at the end the hand shown. Seat 6's dropped, laid and sent cards come out of the own
/// hand (CardDragDropScript) through Get6hCardPostion and DestroyListCard6h.
/// </summary>
public class PhomDeck : GambDeck
{
	public delegate Vector2 Get6hCardPostionDelegate (int cardId);
	public Get6hCardPostionDelegate Get6hCardPostion;
	public delegate void DestroyListCard6hDelegate (List<int> lstCardId);
	public DestroyListCard6hDelegate DestroyListCard6h;
	// The melds laid by the other seats, where the own cards may be sent.
	public List<List<int>> mLstPhomOfPartner = new List<List<int>> ();

	const float CARD_SCALE = 0.6f;
	// A card that the next player can take shows larger.
	const float CARD_SCALE_CAN_CATCH = 0.75f;
	const float CARD_SPACE = 30f;
	const float ROW_SPACE = 80f;
	const float SIDE_SPACE = 110f;
	const int DEPTH_START = 1;

	// Per seat: the pile, the caught cards, the melds (ids and cards) and the hand shown at the end.
	Dictionary<int, List<GameObject>> mDropCards = new Dictionary<int, List<GameObject>> ();
	Dictionary<int, List<GameObject>> mCatchedCards = new Dictionary<int, List<GameObject>> ();
	Dictionary<int, List<List<int>>> mPhoms = new Dictionary<int, List<List<int>>> ();
	Dictionary<int, List<GameObject>> mPhomCards = new Dictionary<int, List<GameObject>> ();
	Dictionary<int, List<GameObject>> mHandCards = new Dictionary<int, List<GameObject>> ();
	GameObject mCardCanCatch;

	public void SetPlayerOffHandCard (int clientPos, List<int> lstCardId)
	{
		Clear (Cards (mDropCards, clientPos));
		foreach (int cardId in lstCardId) {
			Cards (mDropCards, clientPos).Add (NewCard (cardId, GetAvatarScreenPos (clientPos)));
		}
		Layout (clientPos);
	}

	public void PlayerDropCard (int clientPos, int cardId, bool canCatch)
	{
		GameObject goCard = NewCard (cardId, From6h (clientPos, cardId));
		if (clientPos == 6) {
			DestroyListCard6h (new List<int> { cardId });
		}
		Cards (mDropCards, clientPos).Add (goCard);
		Layout (clientPos);
		HideCardCanCatch ();
		if (canCatch) {
			mCardCanCatch = goCard;
			goCard.GetComponent<CardScript> ().SetScale (CARD_SCALE_CAN_CATCH);
		}
	}

	public void HideCardCanCatch ()
	{
		if (mCardCanCatch != null) {
			mCardCanCatch.GetComponent<CardScript> ().SetScale (CARD_SCALE);
		}
		mCardCanCatch = null;
	}

	/// <summary>
	/// The seat whose pile holds the card, or -1.
	/// </summary>
	public int FindPosOfPlayerHasDropCard (int cardId)
	{
		foreach (KeyValuePair<int, List<GameObject>> pair in mDropCards) {
			if (Find (pair.Value, cardId) != null) {
				return pair.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Takes the card off the seat's pile; returns where it lay, where the own hand's copy starts.
	/// </summary>
	public Vector2 RemoveOffHandCard (int clientPos, int cardId)
	{
		GameObject goCard = Take (Cards (mDropCards, clientPos), cardId);
		if (goCard == null) {
			return GetAvatarScreenPos (clientPos);
		}
		Vector2 pos = goCard.GetComponent<CardScript> ().GetPostion ();
		Destroy (goCard);
		Layout (clientPos);
		return pos;
	}

	/// <summary>
	/// Moves a dropped card from one seat's pile to another's.
	/// </summary>
	public void ChuyenCard (int cardId, int fromClientPos, int toClientPos)
	{
		GameObject goCard = Take (Cards (mDropCards, fromClientPos), cardId);
		if (goCard == null) {
			return;
		}
		Cards (mDropCards, toClientPos).Add (goCard);
		Layout (fromClientPos);
		Layout (toClientPos);
	}

	public bool IsPlayerAtPosHasHaPhom (int clientPos)
	{
		return mPhoms.ContainsKey (clientPos) && mPhoms [clientPos].Count > 0;
	}

	/// <summary>
	/// The own melds go from the hand to the table, taking in the own caught cards shown there (resume).
	/// </summary>
	public void Player6hHaPhom (List<List<int>> lstPhom)
	{
		List<int> lstCardId = new List<int> ();
		foreach (List<int> phom in lstPhom) {
			List<int> ids = new List<int> (phom);
			ids.Sort ();
			Cards (mPhoms, 6).Add (ids);
			foreach (int cardId in ids) {
				GameObject goCard = Take (Cards (mCatchedCards, 6), cardId);
				if (goCard == null) {
					goCard = NewCard (cardId, Get6hCardPostion (cardId));
				}
				Cards (mPhomCards, 6).Add (goCard);
			}
			lstCardId.AddRange (ids);
		}
		DestroyListCard6h (lstCardId);
		Layout (6);
	}

	/// <summary>
	/// A seat lays its melds; its caught cards go into them. Melds of the other seats can take
	/// the own cards sent.
	/// </summary>
	public void PlayerHaPhom (int clientPos, List<List<int>> lstPhom)
	{
		foreach (List<int> phom in lstPhom) {
			List<int> ids = new List<int> (phom);
			ids.Sort ();
			Cards (mPhoms, clientPos).Add (ids);
			if (clientPos != 6) {
				mLstPhomOfPartner.Add (ids);
			}
			foreach (int cardId in ids) {
				GameObject goCard = Take (Cards (mCatchedCards, clientPos), cardId);
				if (goCard == null) {
					goCard = NewCard (cardId, GetAvatarScreenPos (clientPos));
				}
				Cards (mPhomCards, clientPos).Add (goCard);
			}
		}
		Layout (clientPos);
	}

	/// <summary>
	/// Cards sent from one seat join the melds of another that they fit.
	/// </summary>
	public void PlayerGuiCard (int clientPos, int toClientPos, List<int> lstCardId)
	{
		List<List<int>> lstPhom = Cards (mPhoms, toClientPos);
		List<int> lstLeft = new List<int> (lstCardId);
		// A card may fit only after another sent with it (two cards on one end of a run); one that
		// fits none joins the first meld.
		while (lstLeft.Count > 0 && lstPhom.Count > 0) {
			int index = lstLeft.FindIndex (c => lstPhom.Exists (p => Fits (p, c)));
			int cardId = lstLeft [index < 0 ? 0 : index];
			List<int> phom = index < 0 ? lstPhom [0] : lstPhom.Find (p => Fits (p, cardId));
			lstLeft.Remove (cardId);
			phom.Add (cardId);
			phom.Sort ();
			Cards (mPhomCards, toClientPos).Add (NewCard (cardId, From6h (clientPos, cardId)));
		}
		if (clientPos == 6) {
			DestroyListCard6h (lstCardId);
		}
		Layout (toClientPos);
	}

	public void PlayerCatchedCard (int clientPos, int fromClientPos, int cardId)
	{
		GameObject goCard = Take (Cards (mDropCards, fromClientPos), cardId);
		if (goCard == null) {
			goCard = NewCard (cardId, GetAvatarScreenPos (fromClientPos));
		}
		goCard.GetComponent<CardScript> ().SetCatched ();
		Cards (mCatchedCards, clientPos).Add (goCard);
		HideCardCanCatch ();
		Layout (fromClientPos);
		Layout (clientPos);
	}

	public void SetPlayerCatchedCard (int clientPos, List<int> lstCardId)
	{
		Clear (Cards (mCatchedCards, clientPos));
		foreach (int cardId in lstCardId) {
			GameObject goCard = NewCard (cardId, GetAvatarScreenPos (clientPos));
			goCard.GetComponent<CardScript> ().SetCatched ();
			Cards (mCatchedCards, clientPos).Add (goCard);
		}
		Layout (clientPos);
	}

	/// <summary>
	/// Another seat drew: a card back flies from the table's middle to its avatar.
	/// </summary>
	public void PlayerDrawCard (int clientPos)
	{
		GameObject goCard = NewCard (-1, Vector2.zero);
		goCard.GetComponent<CardScript> ().MoveTo (GetAvatarScreenPos (clientPos), 0.3f, true);
	}

	/// <summary>
	/// The cards a seat holds, shown at the end of a hand.
	/// </summary>
	public void SetPlayerOnHandCard (int clientPos, List<int> lstCardId)
	{
		Clear (Cards (mHandCards, clientPos));
		foreach (int cardId in lstCardId) {
			Cards (mHandCards, clientPos).Add (NewCard (cardId, GetAvatarScreenPos (clientPos)));
		}
		Layout (clientPos);
	}

	public void Reset ()
	{
		foreach (Dictionary<int, List<GameObject>> cards in new [] { mDropCards, mCatchedCards, mPhomCards, mHandCards }) {
			foreach (List<GameObject> lstCard in cards.Values) {
				Clear (lstCard);
			}
			cards.Clear ();
		}
		mPhoms.Clear ();
		mLstPhomOfPartner.Clear ();
		mCardCanCatch = null;
	}

	// A card fits a meld (ids in order): one more of its rank, or the next of its suit at either end
	// of the run.
	static bool Fits (List<int> phom, int cardId)
	{
		int min = phom [0];
		int max = phom [phom.Count - 1];
		if (min / 4 == max / 4) {
			return cardId / 4 == min / 4;
		}
		return cardId == min - 4 || cardId == max + 4;
	}

	// Where a seat's card comes from: the own hand's card for seat 6, else the avatar.
	Vector2 From6h (int clientPos, int cardId)
	{
		return clientPos == 6 ? Get6hCardPostion (cardId) : GetAvatarScreenPos (clientPos);
	}

	GameObject NewCard (int cardId, Vector2 from)
	{
		GameObject goCard = NGUITools.AddChild (gameObject, Resources.Load ("Card") as GameObject);
		CardScript cardScript = goCard.GetComponent<CardScript> ();
		cardScript.SetCardId (cardId);
		cardScript.SetScale (CARD_SCALE);
		cardScript.SetPostion (from);
		return goCard;
	}

	// Lays a seat's cards out: the pile in the first row, caught cards and melds in the second,
	// the hand shown at the end in the third.
	void Layout (int clientPos)
	{
		int depth = DEPTH_START;
		List<GameObject>[] rows = { Cards (mDropCards, clientPos), new List<GameObject> (), Cards (mHandCards, clientPos) };
		rows [1].AddRange (Cards (mCatchedCards, clientPos));
		rows [1].AddRange (Cards (mPhomCards, clientPos));
		for (int row = 0; row < rows.Length; row++) {
			for (int i = 0; i < rows [row].Count; i++) {
				CardScript cardScript = rows [row] [i].GetComponent<CardScript> ();
				cardScript.MoveTo (CardPos (clientPos, row, i));
				cardScript.SetDepth (depth++);
			}
		}
	}

	// Rows start beside the avatar and go toward the table's middle.
	Vector2 CardPos (int clientPos, int row, int index)
	{
		Vector2 avatar = GetAvatarScreenPos (clientPos);
		switch (clientPos) {
		case 3:
			return avatar + new Vector2 (-SIDE_SPACE - index * CARD_SPACE, ROW_SPACE - row * ROW_SPACE);
		case 9:
			return avatar + new Vector2 (SIDE_SPACE + index * CARD_SPACE, ROW_SPACE - row * ROW_SPACE);
		case 0:
			return avatar + new Vector2 (index * CARD_SPACE, -(row + 1) * ROW_SPACE);
		default:
			return avatar + new Vector2 (SIDE_SPACE + index * CARD_SPACE, (row + 1) * ROW_SPACE);
		}
	}

	static List<T> Cards<T> (Dictionary<int, List<T>> cards, int clientPos)
	{
		if (!cards.ContainsKey (clientPos)) {
			cards [clientPos] = new List<T> ();
		}
		return cards [clientPos];
	}

	static GameObject Find (List<GameObject> lstCard, int cardId)
	{
		return lstCard.Find (go => go.GetComponent<CardScript> ().cardId == cardId);
	}

	static GameObject Take (List<GameObject> lstCard, int cardId)
	{
		GameObject goCard = Find (lstCard, cardId);
		lstCard.Remove (goCard);
		return goCard;
	}

	void Clear (List<GameObject> lstCard)
	{
		foreach (GameObject goCard in lstCard) {
			Destroy (goCard);
		}
		lstCard.Clear ();
	}
}
