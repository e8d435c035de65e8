using UnityEngine;

/// <summary>
/// The table's in-game menu (prefab PanelInGameMenu): its buttons hand their id to the table
/// through callback.
/// </summary>
public class PanelInGameMenu : PopupBase
{
	public delegate void MenuClickDelegate (int btnId);
	public MenuClickDelegate callback;
	public GameObject goSpriteTick;

	/// <summary>
	/// The back button's tick shows whether leaving at the end of the hand is registered.
	/// </summary>
	public void SetButtonBackOnRegToLeave (bool regToLeave)
	{
		goSpriteTick.GetComponent<UISprite> ().spriteName = regToLeave ? "img_check" : "img_uncheck";
	}
}
