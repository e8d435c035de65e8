using UnityEngine;

/// <summary>
/// A card of the own hand: its id and where it lies in the hand.
/// </summary>
public class CardInfo
{
	public int cardId;
	public Vector2 position;

	public CardInfo (int cardId, Vector2 position)
	{
		this.cardId = cardId;
		this.position = position;
	}
}
