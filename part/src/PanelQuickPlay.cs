using UnityEngine;

/// <summary>
/// Auto-play popup: its buttons pick how many spins the machine makes on its own.
/// </summary>
public class PanelQuickPlay : PopupBase
{
	private GameSlotMachine gameplay;

	public void SetGamePlay (GameSlotMachine gameplay)
	{
		this.gameplay = gameplay;
	}

	/// <summary>
	/// Starts n auto spins and closes the popup.
	/// </summary>
	public void SetAutoPlay (int n)
	{
		gameplay.mNumAutoPlay = n;
		gameplay.AutoPlay ();
		ClosePopup ();
	}
}
