using System.Collections.Generic;

/// <summary>
/// Tien Len (and Sam) plays on render card ids (rank * 4 + suit, A..K, ♠♣♥♦): what beats the play
/// on the table. Cards rank 3 .. K, A, 2 and, in Tien Len, suits ♠ ♣ ♦ ♥ decide between equal
/// ranks; under isSam suits never decide.
/// </summary>
public class TienlenChecker
{
	public static bool isSam;

	const int KIND_NONE = 0;
	const int KIND_SINGLE = 1;
	const int KIND_PAIR = 2;
	const int KIND_TRIPLE = 3;
	const int KIND_FOUR = 4;
	const int KIND_STRAIGHT = 5;
	const int KIND_PAIRS = 6;
	const int RANK_TWO = 12;

	/// <summary>
	/// The weakest set of lstOnHand with cardId that beats lstOnTable, or an empty list.
	/// </summary>
	public static List<int> getCardIdCanBeatListCard (List<int> lstOnHand, List<int> lstOnTable, int cardId)
	{
		List<int> lstBest = new List<int> ();
		if (lstOnTable == null || lstOnTable.Count == 0 || !lstOnHand.Contains (cardId))
			return lstBest;
		List<int> lstOther = new List<int> (lstOnHand);
		lstOther.Remove (cardId);
		// Every set of the hand with the tapped card (a hand holds at most 13 cards).
		for (int mask = 0; mask < (1 << lstOther.Count); mask++) {
			List<int> lstSet = new List<int> ();
			lstSet.Add (cardId);
			for (int i = 0; i < lstOther.Count; i++) {
				if ((mask & (1 << i)) != 0)
					lstSet.Add (lstOther [i]);
			}
			if (IsBeat (lstSet, lstOnTable) && (lstBest.Count == 0 || IsWeaker (lstSet, lstBest)))
				lstBest = lstSet;
		}
		return lstBest;
	}

	// Rank 0 (3) .. 12 (2) and suit ♠ ♣ ♦ ♥ as one value; the server's card id.
	static int GetValue (int cardId)
	{
		int rank = (cardId / 4 + 11) % 13;
		int suit = cardId % 4;
		if (suit >= 2)
			suit = 5 - suit;
		return rank * 4 + suit;
	}

	static int GetRank (int cardId)
	{
		return GetValue (cardId) / 4;
	}

	// The highest card, the one compared between sets of a kind.
	static int GetTop (List<int> lstCard)
	{
		int top = -1;
		foreach (int cardId in lstCard) {
			if (GetValue (cardId) > top)
				top = GetValue (cardId);
		}
		return isSam ? top / 4 : top;
	}

	static int GetKind (List<int> lstCard)
	{
		List<int> lstRank = new List<int> ();
		foreach (int cardId in lstCard)
			lstRank.Add (GetRank (cardId));
		lstRank.Sort ();
		int count = lstRank.Count;
		bool sameRank = lstRank [0] == lstRank [count - 1];
		if (sameRank && count <= 4)
			return count;
		if (lstRank [count - 1] == RANK_TWO)
			return KIND_NONE;
		bool straight = count >= 3;
		bool pairs = count >= 6 && count % 2 == 0;
		for (int i = 0; i < count; i++) {
			straight = straight && lstRank [i] == lstRank [0] + i;
			pairs = pairs && lstRank [i] == lstRank [0] + i / 2;
		}
		if (straight)
			return KIND_STRAIGHT;
		if (pairs)
			return KIND_PAIRS;
		return KIND_NONE;
	}

	// The chops: 1 three consecutive pairs, 2 four of a kind, 3 four consecutive pairs; in Sam
	// only four of a kind.
	static int GetBombLevel (List<int> lstCard)
	{
		int kind = GetKind (lstCard);
		if (kind == KIND_FOUR)
			return 2;
		if (isSam || kind != KIND_PAIRS)
			return 0;
		if (lstCard.Count == 6)
			return 1;
		if (lstCard.Count == 8)
			return 3;
		return 0;
	}

	static bool IsBeat (List<int> lstCard, List<int> lstOnTable)
	{
		int kind = GetKind (lstCard);
		int kindTable = GetKind (lstOnTable);
		if (kind == KIND_NONE)
			return false;
		if (kind == kindTable && lstCard.Count == lstOnTable.Count && GetTop (lstCard) > GetTop (lstOnTable))
			return true;
		int level = GetBombLevel (lstCard);
		if (level == 0)
			return false;
		// 2s: a single by any chop, a pair by four of a kind or four pairs; in Sam a single only.
		if ((kindTable == KIND_SINGLE || kindTable == KIND_PAIR) && GetRank (lstOnTable [0]) == RANK_TWO)
			return isSam ? kindTable == KIND_SINGLE : level >= lstOnTable.Count;
		// A chop is chopped by a higher one.
		int levelTable = GetBombLevel (lstOnTable);
		return levelTable > 0 && level > levelTable;
	}

	// Plain sets before chops, then the lower top, then the lower cards.
	static bool IsWeaker (List<int> lstCard, List<int> lstOther)
	{
		int level = GetBombLevel (lstCard) - GetBombLevel (lstOther);
		if (level != 0)
			return level < 0;
		int top = GetTop (lstCard) - GetTop (lstOther);
		if (top != 0)
			return top < 0;
		return GetSum (lstCard) < GetSum (lstOther);
	}

	static int GetSum (List<int> lstCard)
	{
		int sum = 0;
		foreach (int cardId in lstCard)
			sum += GetValue (cardId);
		return sum;
	}
}
