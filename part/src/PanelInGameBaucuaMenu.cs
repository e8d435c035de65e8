using UnityEngine;

/// <summary>
/// The Bau Cua table's in-game menu (prefab PanelInGameBaucuaMenu): its buttons hand their id to the table
/// through callback.
/// </summary>
public class PanelInGameBaucuaMenu : PopupBase
{
	public delegate void MenuBaucuaClickDelegate (int btnId);
	public MenuBaucuaClickDelegate callback;
	public GameObject goSpriteTick;

	/// <summary>
	/// The back button's tick shows whether leaving at the end of the hand is registered.
	/// </summary>
	public void SetButtonBackOnRegToLeaves (bool regToLeave)
	{
		goSpriteTick.GetComponent<UISprite> ().spriteName = regToLeave ? "img_check" : "img_uncheck";
	}
}
