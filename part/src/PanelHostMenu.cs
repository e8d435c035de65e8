using UnityEngine;

/// <summary>
/// The table host's menu (prefabs PanelHostMenu, PanelHostMenuForSolo, PanelHostMenuFor3Cay,
/// PanelHostMenuWithVoice). Each button hands its id to the table and closes the menu: 1 set the
/// blind, 2 kick a player, 3 set a password, 4 set the number of players, 5 quick play.
/// </summary>
public class PanelHostMenu : PopupBase
{
	public delegate void HostMenuClickDelegate (int btnId);
	public HostMenuClickDelegate callback;
	public GameObject goQuickPlayTick;

	public void ChangeQuickPlayState (bool quickPlay)
	{
		goQuickPlayTick.GetComponent<UISprite> ().spriteName = quickPlay ? "img_check" : "img_uncheck";
	}

	public void ButtonSetBlindClick () { MenuClick (1); }
	public void ButtonKickClick () { MenuClick (2); }
	public void ButtonPasswordClick () { MenuClick (3); }
	public void ButtonNumPlayerClick () { MenuClick (4); }
	public void ButtonQuickPlayClick () { MenuClick (5); }

	void MenuClick (int btnId)
	{
		if (callback != null) {
			callback (btnId);
		}
		ClosePopup ();
	}
}
