/// <summary>
/// One round of a candy spin's result: the scatters on the reels, the free turns they gave and the
/// money the round won.
/// </summary>
public class CandyResult
{
	public int scatter;
	public int freeturn;
	public long moneywin;
}
