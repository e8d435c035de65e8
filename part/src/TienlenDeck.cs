using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Tien Len table's cards: the plays of the round in the middle (the last one, mDropCard, is
/// the play to beat) and, at the end of a hand, the cards each player still held beside the avatar.
/// Card ids are render ids.
/// </summary>
public class TienlenDeck : GambDeck
{
	const float CARD_SCALE = 0.7f;
	const float CARD_SEPARATE = 40f;
	const float TABLE_Y = 40f;
	// Each play of a round lies a little right of the one before, over it.
	const float PLAY_SHIFT = 20f;

	public List<int> mDropCard = new List<int> ();

	List<GameObject> mLstCardOnTable = new List<GameObject> ();
	List<GameObject> mLstCardShow = new List<GameObject> ();
	int mNumPlay;
	int mDepth = 1;

	/// <summary>
	/// The play to beat, as it lies on the table when the player comes back.
	/// </summary>
	public void SetCardOnTable (List<int> lstCardId)
	{
		ClearDropCard ();
		if (lstCardId.Count > 0) {
			PlayerDropCard (-1, lstCardId);
		}
	}

	public void PlayerDropCard (int clientPos, List<int> lstCardId)
	{
		PlayerDropCard (clientPos, lstCardId, null);
	}

	/// <summary>
	/// A play flies to the middle from the player's avatar or, for the own hand, from where each
	/// card was in it.
	/// </summary>
	public void PlayerDropCard (int clientPos, List<int> lstCardId, List<CardInfo> lstCardInfo)
	{
		mDropCard = new List<int> (lstCardId);
		Vector2 from = clientPos < 0 ? new Vector2 (0, TABLE_Y) : GetAvatarScreenPos (clientPos);
		float x = -(lstCardId.Count - 1) * CARD_SEPARATE / 2 + mNumPlay * PLAY_SHIFT;
		foreach (int cardId in lstCardId) {
			Vector2 start = from;
			if (lstCardInfo != null) {
				foreach (CardInfo info in lstCardInfo) {
					if (info.cardId == cardId) {
						start = info.position;
					}
				}
			}
			CardScript cardScript = AddCard (cardId, start, mLstCardOnTable);
			cardScript.MoveTo (new Vector2 (x, TABLE_Y));
			x += CARD_SEPARATE;
		}
		mNumPlay++;
	}

	/// <summary>
	/// The round is over: the table is cleared.
	/// </summary>
	public void ClearDropCard ()
	{
		DestroyCards (mLstCardOnTable);
		mDropCard = new List<int> ();
		mNumPlay = 0;
	}

	/// <summary>
	/// The hand is over: every card on the table goes.
	/// </summary>
	public void ClearCardOnTable ()
	{
		ClearDropCard ();
		DestroyCards (mLstCardShow);
		mDepth = 1;
	}

	/// <summary>
	/// The cards a player still held at the end, in a row beside the avatar, toward the middle.
	/// </summary>
	public void PlayerShowCard (int clientPos, List<int> lstCardId)
	{
		Vector2 pos = GetAvatarScreenPos (clientPos);
		float width = (lstCardId.Count - 1) * CARD_SEPARATE;
		float x = pos.x - width / 2;
		float y = pos.y;
		switch (clientPos) {
		case 0:
			y -= 120;
			break;
		case 3:
			x = pos.x - 120 - width;
			break;
		case 9:
			x = pos.x + 120;
			break;
		}
		foreach (int cardId in lstCardId) {
			AddCard (cardId, new Vector2 (x, y), mLstCardShow);
			x += CARD_SEPARATE;
		}
	}

	CardScript AddCard (int cardId, Vector2 pos, List<GameObject> lstCard)
	{
		Object resource = Resources.Load ("Card", typeof(Object));
		GameObject goCard = NGUITools.AddChild (gameObject, (GameObject)resource);
		CardScript cardScript = goCard.GetComponent<CardScript> ();
		cardScript.SetCardId (cardId);
		cardScript.SetScale (CARD_SCALE);
		cardScript.SetPostion (pos);
		cardScript.SetDepth (mDepth++);
		lstCard.Add (goCard);
		return cardScript;
	}

	void DestroyCards (List<GameObject> lstCard)
	{
		foreach (GameObject goCard in lstCard) {
			Destroy (goCard);
		}
		lstCard.Clear ();
	}
}
