using UnityEngine;

/// <summary>
/// Base of the tables' card views (decks): where each seat's avatar stands on screen, so cards
/// and pots are laid out beside it.
/// </summary>
public class GambDeck : MonoBehaviour
{
	public delegate Vector2 GetAvatarScreenPositionDelegate (int clientPos);
	public GetAvatarScreenPositionDelegate GetAvatarScreenPos;
}
