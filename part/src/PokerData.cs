using System.Collections.Generic;

/// <summary>
/// Poker hands over card ids (rank * 4 + suit, ace = rank 0).
/// </summary>
public class PokerData
{
	// PokerHandChecker's kinds, strongest first; a hand it does not name comes after them.
	private static readonly string[] KINDS = {
		PokerHandChecker.POKER_ROYAL_FLUSH,
		PokerHandChecker.POKER_FLUSH_STRAIGHT,
		PokerHandChecker.POKER_FOUR_OF_A_KIND,
		PokerHandChecker.POKER_FULL_HOUSE,
		PokerHandChecker.POKER_FLUSH,
		PokerHandChecker.POKER_STRAIGHT,
		PokerHandChecker.POKER_THREE_OF_A_KIND,
		PokerHandChecker.POKER_TWO_PAIR,
		PokerHandChecker.POKER_ONE_PAIR
	};

	/// <summary>
	/// The five of the cards that make the best hand: by PokerHandChecker's kind, then by ranks (ace
	/// high, low in a five-high straight), the most frequent first. Five or fewer come back as they
	/// are.
	/// </summary>
	public static List<int> findMaxType (List<int> lstCardId)
	{
		List<int> best = new List<int> (lstCardId);
		if (lstCardId.Count <= 5) {
			return best;
		}
		best = null;
		for (int mask = 0; mask < (1 << lstCardId.Count); mask++) {
			List<int> five = new List<int> ();
			for (int i = 0; i < lstCardId.Count; i++) {
				if ((mask & (1 << i)) != 0) {
					five.Add (lstCardId [i]);
				}
			}
			if (five.Count == 5 && (best == null || Compare (five, best) > 0)) {
				best = five;
			}
		}
		return best;
	}

	private static int Compare (List<int> a, List<int> b)
	{
		int kind = Kind (b) - Kind (a);
		if (kind != 0) {
			return kind;
		}
		List<int> ranksA = Ranks (a);
		List<int> ranksB = Ranks (b);
		for (int i = 0; i < ranksA.Count; i++) {
			if (ranksA [i] != ranksB [i]) {
				return ranksA [i] - ranksB [i];
			}
		}
		return 0;
	}

	private static int Kind (List<int> five)
	{
		PokerHandChecker.PokerHand hand = PokerHandChecker.Check (new List<int> (five));
		return hand == null ? KINDS.Length : System.Array.IndexOf (KINDS, hand.strState);
	}

	private static List<int> Ranks (List<int> five)
	{
		List<int> ranks = new List<int> ();
		foreach (int cardId in five) {
			ranks.Add (cardId / 4 == 0 ? 14 : cardId / 4 + 1);
		}
		ranks.Sort ();
		if (ranks [0] == 2 && ranks [1] == 3 && ranks [2] == 4 && ranks [3] == 5 && ranks [4] == 14) {
			ranks [4] = 1;
		}
		// The most frequent rank first, then the higher.
		List<int> all = new List<int> (ranks);
		ranks.Sort ((x, y) => {
			int count = all.FindAll (r => r == y).Count - all.FindAll (r => r == x).Count;
			return count != 0 ? count : y - x;
		});
		return ranks;
	}
}
