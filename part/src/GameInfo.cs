/// <summary>
/// A game offered in a lobby list: its code, icon sprite and button id.
/// </summary>
public class GameInfo
{
	public string gamecode;
	public string spritename;
	public int id;

	public GameInfo (string gamecode, string spritename, int id)
	{
		this.gamecode = gamecode;
		this.spritename = spritename;
		this.id = id;
	}
}
