/// <summary>
/// A merchant the player can transfer money to: its account id and name.
/// </summary>
public class MerchanrInfo
{
	public long id;
	public string name;
}
