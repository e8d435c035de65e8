/// <summary>
/// The Bau Cua table ("baucua"): the table framework of Gamb9Scene with no players of its own (Bau
/// Cua is played in the lobby's popup, BaucuasvScript). No table join loads it (the README says so).
/// </summary>
public class GameBaucua : Gamb9Scene
{
	protected override BasePlayer GetPlayer (int clientPos)
	{
		return null;
	}

	protected override int GetClientPositionFromUsername (string username)
	{
		return -1;
	}
}
