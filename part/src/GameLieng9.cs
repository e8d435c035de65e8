/// <summary>
/// The nine-seat Lieng table ("lieng9p"): the table framework of Gamb9Scene with no players of its
/// own. No table join loads it (the README says so).
/// </summary>
public class GameLieng9 : Gamb9Scene
{
	protected override BasePlayer GetPlayer (int clientPos)
	{
		return null;
	}

	// As Gamb9Scene says of lieng9p: the own seat.
	protected override int GetClientPositionFromUsername (string username)
	{
		return POS_6H;
	}
}
