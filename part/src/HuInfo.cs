/// <summary>
/// Pairs a game code with an amount of money, both plain public fields.
/// </summary>
public class HuInfo
{
	public string gamecode;
	public long money;
}
