using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The own Mau Binh hand (on PanelCard6h): 13 cards (prefab Card) in three rows, chi 1 and chi 2 of
/// five cards at the bottom and middle, chi 3 of three on top. Card N of the panel stands in
/// place N of the hand, chi 1 first. In arrange mode a card dragged onto another swaps with it;
/// done mode locks the hand.
/// </summary>
public class CardMaubinh6h : MonoBehaviour
{
	const float CARD_SCALE = 0.8f;
	// The Card prefab's size at scale 1.
	const float CARD_WIDTH = 89f;
	const float CARD_HEIGHT = 116f;
	const float X_SEPARATE = 76f;
	const float Y_SEPARATE = 100f;
	const float Y_CHI_1 = -170f;
	const float TIME_DEAL = 0.05f;
	const int DEPTH_START = 14;
	const int DEPTH_DRAG = 100;

	List<GameObject> mLstCardGo = new List<GameObject> ();
	bool mArrangeMode = true;
	bool mOnDrag;

	/// <summary>
	/// Lays the cards one after another from the table's centre when deal is set, else in place.
	/// </summary>
	public IEnumerator InitCard (List<int> lstCardId, bool deal)
	{
		Reset ();
		for (int i = 0; i < lstCardId.Count; i++) {
			CardScript cardScript = AddCard (lstCardId [i], i);
			if (deal) {
				cardScript.SetPostion (Vector2.zero);
				cardScript.MoveTo (GetCardPosition (i));
				yield return new WaitForSeconds (TIME_DEAL);
			}
		}
	}

	public void InitCard (List<int> lstCardId)
	{
		Reset ();
		for (int i = 0; i < lstCardId.Count; i++) {
			AddCard (lstCardId [i], i);
		}
	}

	CardScript AddCard (int cardId, int index)
	{
		GameObject goCard = NGUITools.AddChild (gameObject, (GameObject)Resources.Load ("Card"));
		CardScript cardScript = goCard.GetComponent<CardScript> ();
		cardScript.SetCardId (cardId);
		cardScript.SetScale (CARD_SCALE);
		cardScript.SetDepth (DEPTH_START + index);
		cardScript.SetPostion (GetCardPosition (index));
		UIEventListener.Get (goCard).onPress = OnPressCard;
		UIEventListener.Get (goCard).onDrag = OnDragCard;
		mLstCardGo.Add (goCard);
		return cardScript;
	}

	/// <summary>
	/// Place 0 to 4 is chi 1 (bottom row), 5 to 9 chi 2, 10 to 12 chi 3 (top row), each row centred.
	/// </summary>
	Vector2 GetCardPosition (int index)
	{
		int row = index / 5;
		int col = index % 5;
		int numInRow = row < 2 ? 5 : 3;
		return new Vector2 ((col - (numInRow - 1) / 2f) * X_SEPARATE, Y_CHI_1 + row * Y_SEPARATE);
	}

	void OnPressCard (GameObject go, bool press)
	{
		if (!mArrangeMode) {
			return;
		}
		CardScript cardScript = go.GetComponent<CardScript> ();
		int index = mLstCardGo.IndexOf (go);
		if (press) {
			mOnDrag = false;
			cardScript.SetDepth (DEPTH_DRAG);
			return;
		}
		// Released over another card: the two swap, so the dragged card's face stays where it was
		// dropped and the other goes back in its place.
		if (mOnDrag) {
			mOnDrag = false;
			CardScript target = FindCardAt (go);
			if (target != null) {
				int cardId = cardScript.cardId;
				cardScript.SetCardId (target.cardId);
				target.SetCardId (cardId);
			}
		}
		cardScript.SetDepth (DEPTH_START + index);
		cardScript.MoveTo (GetCardPosition (index));
	}

	void OnDragCard (GameObject go, Vector2 delta)
	{
		if (!mArrangeMode) {
			return;
		}
		mOnDrag = true;
		// The drag comes in screen pixels; the cards stand on a screen 720 high.
		float scale = 720f / Screen.height;
		go.transform.localPosition += new Vector3 (delta.x * scale, delta.y * scale, 0);
	}

	/// <summary>
	/// The other card whose place the dragged card covers by more than half, or null.
	/// </summary>
	CardScript FindCardAt (GameObject goDrag)
	{
		Vector2 pos = goDrag.transform.localPosition;
		for (int i = 0; i < mLstCardGo.Count; i++) {
			Vector2 place = GetCardPosition (i);
			if (mLstCardGo [i] != goDrag && Mathf.Abs (pos.x - place.x) < CARD_WIDTH * CARD_SCALE / 2
			    && Mathf.Abs (pos.y - place.y) < CARD_HEIGHT * CARD_SCALE / 2) {
				return mLstCardGo [i].GetComponent<CardScript> ();
			}
		}
		return null;
	}

	/// <summary>
	/// The 13 card ids in the hand's order, chi 1 first.
	/// </summary>
	public List<int> GetListCardIdBinh ()
	{
		List<int> lstCardId = new List<int> ();
		foreach (GameObject goCard in mLstCardGo) {
			lstCardId.Add (goCard.GetComponent<CardScript> ().cardId);
		}
		return lstCardId;
	}

	public void Reset ()
	{
		foreach (GameObject goCard in mLstCardGo) {
			Destroy (goCard);
		}
		mLstCardGo.Clear ();
		mArrangeMode = true;
		mOnDrag = false;
	}

	public void SetDoneMode ()
	{
		mArrangeMode = false;
	}

	public void SetArrangeMode ()
	{
		mArrangeMode = true;
	}

	/// <summary>
	/// The hand turns face down and stays locked while the chis are compared.
	/// </summary>
	public void FlipDownToCompareChi ()
	{
		mArrangeMode = false;
		foreach (GameObject goCard in mLstCardGo) {
			goCard.GetComponent<CardScript> ().FlipToCardId (-1);
		}
	}

	/// <summary>
	/// Turns the cards of chi 1, 2 or 3 up as the server lists them; the rest of the hand is
	/// darkened.
	/// </summary>
	public void ShowCard (List<int> lstCardId, int chi)
	{
		int start = (chi - 1) * 5;
		for (int i = 0; i < mLstCardGo.Count; i++) {
			CardScript cardScript = mLstCardGo [i].GetComponent<CardScript> ();
			bool inChi = i >= start && i < start + lstCardId.Count;
			if (inChi) {
				cardScript.FlipToCardId (lstCardId [i - start]);
			}
			SetBlackLayout (cardScript, !inChi);
		}
	}

	/// <summary>
	/// Turns the whole hand up in the given order (a special hand).
	/// </summary>
	public void ShowCard (List<long> lstCardId)
	{
		for (int i = 0; i < mLstCardGo.Count && i < lstCardId.Count; i++) {
			CardScript cardScript = mLstCardGo [i].GetComponent<CardScript> ();
			cardScript.FlipToCardId ((int)lstCardId [i]);
			SetBlackLayout (cardScript, false);
		}
	}

	public void ClearBlackLayoutForCards ()
	{
		foreach (GameObject goCard in mLstCardGo) {
			SetBlackLayout (goCard.GetComponent<CardScript> (), false);
		}
	}

	void SetBlackLayout (CardScript cardScript, bool black)
	{
		cardScript.GetComponent<UISprite> ().color = black ? new Color (0.5f, 0.5f, 0.5f) : Color.white;
	}
}
