using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The other players' Mau Binh hands: 13 small cards (prefab Card) beside each avatar, toward the
/// table's centre, in three rows as the own hand (chi 1 at the bottom, chi 3 of three on top).
/// The own seat (ClientPos.Bottom) has its hand in CardMaubinh6h.
/// </summary>
public class MaubinhDeck : GambDeck
{
	const float CARD_SCALE = 0.4f;
	const float X_SEPARATE = 24f;
	const float Y_SEPARATE = 34f;
	// How far the cards stand from the avatar.
	const float AVATAR_SPACE = 140f;
	const int DEPTH_START = 10;

	Dictionary<int, List<GameObject>> mDicCard = new Dictionary<int, List<GameObject>> ();

	/// <summary>
	/// 13 backs at the seat, in place of any cards it had.
	/// </summary>
	public void InitCardView (int clientPos)
	{
		if (clientPos == (int)ClientPos.Bottom) {
			return;
		}
		ClearCard (clientPos);
		List<GameObject> lstGo = new List<GameObject> ();
		for (int i = 0; i < 13; i++) {
			GameObject goCard = NGUITools.AddChild (gameObject, (GameObject)Resources.Load ("Card"));
			CardScript cardScript = goCard.GetComponent<CardScript> ();
			cardScript.SetCardId (-1);
			cardScript.SetScale (CARD_SCALE);
			cardScript.SetDepth (DEPTH_START + i);
			cardScript.SetPostion (GetCardPosition (clientPos, i));
			lstGo.Add (goCard);
		}
		mDicCard [clientPos] = lstGo;
	}

	/// <summary>
	/// Place 0 to 4 is chi 1, 5 to 9 chi 2, 10 to 12 chi 3, beside the seat's avatar.
	/// </summary>
	Vector2 GetCardPosition (int clientPos, int index)
	{
		Vector2 center = GetAvatarScreenPos (clientPos);
		switch (clientPos) {
		case 3:
			center.x -= AVATAR_SPACE;
			break;
		case 9:
			center.x += AVATAR_SPACE;
			break;
		default:
			center.y -= AVATAR_SPACE;
			break;
		}
		int row = index / 5;
		int col = index % 5;
		int numInRow = row < 2 ? 5 : 3;
		return new Vector2 (center.x + (col - (numInRow - 1) / 2f) * X_SEPARATE, center.y + (row - 1) * Y_SEPARATE);
	}

	/// <summary>
	/// Turns the seat's chi 1, 2 or 3 up as the server lists it; the seat's other cards are
	/// darkened.
	/// </summary>
	public void ShowCard (List<int> lstCardId, int chi, int clientPos)
	{
		List<GameObject> lstGo;
		if (!mDicCard.TryGetValue (clientPos, out lstGo)) {
			return;
		}
		int start = (chi - 1) * 5;
		for (int i = 0; i < lstGo.Count; i++) {
			CardScript cardScript = lstGo [i].GetComponent<CardScript> ();
			bool inChi = i >= start && i < start + lstCardId.Count;
			if (inChi) {
				cardScript.FlipToCardId (lstCardId [i - start]);
			}
			SetBlackLayout (cardScript, !inChi);
		}
	}

	/// <summary>
	/// Turns the seat's whole hand up in the given order (a special hand), making its cards first
	/// if it has none.
	/// </summary>
	public void ShowCard (List<long> lstCardId, int clientPos)
	{
		if (!mDicCard.ContainsKey (clientPos)) {
			InitCardView (clientPos);
		}
		List<GameObject> lstGo = mDicCard [clientPos];
		for (int i = 0; i < lstGo.Count && i < lstCardId.Count; i++) {
			CardScript cardScript = lstGo [i].GetComponent<CardScript> ();
			cardScript.FlipToCardId ((int)lstCardId [i]);
			SetBlackLayout (cardScript, false);
		}
	}

	public void ClearBlackLayoutForCards ()
	{
		foreach (List<GameObject> lstGo in mDicCard.Values) {
			foreach (GameObject goCard in lstGo) {
				SetBlackLayout (goCard.GetComponent<CardScript> (), false);
			}
		}
	}

	void SetBlackLayout (CardScript cardScript, bool black)
	{
		cardScript.GetComponent<UISprite> ().color = black ? new Color (0.5f, 0.5f, 0.5f) : Color.white;
	}

	void ClearCard (int clientPos)
	{
		List<GameObject> lstGo;
		if (mDicCard.TryGetValue (clientPos, out lstGo)) {
			foreach (GameObject goCard in lstGo) {
				Destroy (goCard);
			}
			mDicCard.Remove (clientPos);
		}
	}

	public void Reset ()
	{
		foreach (int clientPos in new List<int> (mDicCard.Keys)) {
			ClearCard (clientPos);
		}
	}
}
