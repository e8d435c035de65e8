using UnityEngine;

/// <summary>
/// Base of the slot machine scenes.
/// </summary>
public abstract class GameSlotMachine : BaseScene
{
	/// <summary>
	/// Asks before a ticket is spent: type 0 spins with the chosen ticket, type 1 joins league id
	/// with it. PanelAskTicket sends the request on OK.
	/// </summary>
	public void CheckUseTicket (long type, long id)
	{
		GameObject goRoot = GameObject.Find ("UI Root");
		if (goRoot == null) {
			return;
		}
		Object prefab = Resources.Load ("SlotMachine/PanelAskTicket", typeof(Object));
		PanelAskTicket panel = NGUITools.AddChild (goRoot, (GameObject)prefab).GetComponent<PanelAskTicket> ();
		panel.SetType (type, id);
		panel.SetMessage (type == 0 ? "Bạn có muốn sử dụng vé quay không?" : "Bạn có muốn dùng vé để tham gia giải đấu không?");
	}
}
