/// <summary>
/// One past round of the big/small game: its number and its result, three dice packed as digits.
/// </summary>
public class TaixiuHistory {
	public long countvan;
	public long result;
}
