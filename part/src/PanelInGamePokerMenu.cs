using UnityEngine;

/// <summary>
/// The poker tables' in-game menu (prefab PanelInGamePokerMenu): its buttons hand their id to the table
/// through callback.
/// </summary>
public class PanelInGamePokerMenu : PopupBase
{
	public delegate void MenuPokerClickDelegate (int btnId);
	public MenuPokerClickDelegate callback;
}
