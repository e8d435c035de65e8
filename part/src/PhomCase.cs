using System.Collections.Generic;

/// <summary>
/// One way to lay a phom hand out: its melds (arrPhom) and the points of the cards left over, each
/// card counting its rank plus one (card id / 4 + 1: A = 1 up to K = 13). The fewest points wins.
/// </summary>
public class PhomCase
{
	public List<List<int>> arrPhom;
	public int point;

	public PhomCase (List<List<int>> arrPhom, List<int> lstCardLeft)
	{
		this.arrPhom = arrPhom;
		foreach (int cardId in lstCardLeft) {
			point += cardId / 4 + 1;
		}
	}

	/// <summary>
	/// Every meld is a real one: three or more cards of one rank, or three or more cards of one
	/// suit with ranks in a row (A low).
	/// </summary>
	public bool isValid ()
	{
		foreach (List<int> phom in arrPhom) {
			if (phom.Count < 3) {
				return false;
			}
			List<int> sorted = new List<int> (phom);
			sorted.Sort ();
			bool sameRank = true;
			bool run = true;
			for (int i = 1; i < sorted.Count; i++) {
				sameRank = sameRank && sorted [i] / 4 == sorted [0] / 4;
				run = run && sorted [i] == sorted [i - 1] + 4;
			}
			if (!sameRank && !run) {
				return false;
			}
		}
		return true;
	}
}
