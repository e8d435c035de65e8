// Placeholder to be written for real by the Xoc dia table work (issue 20).
public class GameXocdia : Gamb9Scene
{
	protected override BasePlayer GetPlayer (int clientPos) { return null; }
	protected override int GetClientPositionFromUsername (string username) { return -1; }
}
