/*
 * Grades five card ids into a poker hand label plus the cards that form it, or null when no
 * category matches. A card's rank is id / 4, with rank 0 treated as ace and 12 as king, and its
 * suit is id % 4. Check runs every detector first, then picks the strongest match in fixed
 * priority order. Most detectors sort the list they receive in place, so the caller's list ends up
 * reordered.
 */
using UnityEngine;
using System.Collections.Generic;

public class PokerHandChecker
{
	public const string POKER_ROYAL_FLUSH = "Sảnh rồng (Nổ hũ)";
	public const string POKER_FLUSH_STRAIGHT = "Thùng phá sảnh";
	public const string POKER_FOUR_OF_A_KIND = "Tứ quý";
	public const string POKER_FULL_HOUSE = "Cù lũ";
	public const string POKER_FLUSH = "Thùng";
	public const string POKER_STRAIGHT = "Sảnh";
	public const string POKER_THREE_OF_A_KIND = "Sám cô";
	public const string POKER_TWO_PAIR = "Hai đôi";
	public const string POKER_ONE_PAIR = "Đôi J +";

	/// <summary>
	/// lstCardId may be the very list passed to Check, not a copy.
	/// </summary>
	public class PokerHand
	{
		public List<int> lstCardId;
		public string strState = string.Empty;

		public PokerHand (string state, List<int> cardIds)
		{
			this.lstCardId = cardIds;
			strState = state;
		}
	}

	/// <summary>
	/// Straight is tried with the ace high first, then low. Priority runs straight flush, four,
	/// full house, flush, straight, three, two pair, jacks-or-better pair.
	/// </summary>
	public static PokerHand Check (List<int> arrCardId)
	{
		var straight = isStraight (arrCardId);
		if (straight == null) {
			straight = isStraight2 (arrCardId);
		}
		var flush = isFlush (arrCardId);
		var fourOfAKind = isFourOfAKind (arrCardId);
		var fullHouse = isFullHouse (arrCardId);
		var threeOfAKind = isThreeOfAKind (arrCardId);
		var twoPair = isTwoPair (arrCardId);
		var onePair= isOnePair (arrCardId);

		// An ace together with a king can occur only in the ace-high straight 10-J-Q-K-A (ranks 9,
		// 10, 11, 12, 0). The ace-low straight A-5 has no king, so it becomes a plain straight
		// flush.
		if (straight != null && flush != null) {
			//check royal flush
			bool hasAce = false;
			bool hasKing = false;
			for (int i = 0; i < arrCardId.Count; i++) {
				if (arrCardId [i] / 4 == 0) {
					hasAce = true;
				}
				if (arrCardId [i] / 4 == 12) {
					hasKing = true;
				}
			}
			if (hasAce && hasKing) {
				return new PokerHand (POKER_ROYAL_FLUSH, straight);
			} else {
				return new PokerHand (POKER_FLUSH_STRAIGHT, straight);
			}

		} else if (fourOfAKind != null) {
			return new PokerHand (POKER_FOUR_OF_A_KIND, fourOfAKind);

		} else if (fullHouse != null) {
			return new PokerHand (POKER_FULL_HOUSE, fullHouse);

		} else if (flush != null) {
			return new PokerHand (POKER_FLUSH, flush);

		} else if (straight != null) {
			return new PokerHand (POKER_STRAIGHT, straight);

		} else if (threeOfAKind != null) {
			return new PokerHand (POKER_THREE_OF_A_KIND, threeOfAKind);

		} else if (twoPair != null) {
			return new PokerHand (POKER_TWO_PAIR, twoPair);

		} else if (onePair != null) {
			return new PokerHand(POKER_ONE_PAIR, onePair);
		}

		return null;
	}

	/// <summary>
	/// Adds 52 to aces so they rank 13. For example, 10-J-Q-K-A ranks 9, 10, 11, 12, 0 become 9..13
	/// and pass the consecutive-rank check. It returns the caller's sorted list, not the adjusted
	/// copy.
	/// </summary>
	private static List<int> isStraight (List<int> arrCardId)
	{
		if (arrCardId.Count < 5) {
			return null;
		}
		arrCardId.Sort ();

		List<int> arrCardClone = new List<int> ();

		foreach (int cardId in arrCardId) {
			int id = cardId;
			if (id < 4) //he thong coi A = 13
				id += 52;
			arrCardClone.Add (id);
		}
		arrCardClone.Sort ();

		bool isStraight = true;
		int first = arrCardClone [0];

		for (int i = 1; i < arrCardClone.Count; i++) {
			int id = arrCardClone [i];
			if (id / 4 - first / 4 != 1) {
				isStraight = false;
				break;
			}
			first = id;
		}

		if (isStraight) {
			return arrCardId;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Keeps the ace at rank 0, so A-2-3-4-5 (ranks 0..4) passes here after failing isStraight.
	/// </summary>
	private static List<int> isStraight2 (List<int> arrCardId)
	{
		if (arrCardId.Count < 5) {
			return null;
		}
		arrCardId.Sort ();

		bool isStraight = true;
		int first = arrCardId [0];

		for (int i = 1; i < arrCardId.Count; i++) {
			int id = arrCardId [i];
			if (id / 4 - first / 4 != 1) {
				isStraight = false;
				break;
			}
			first = id;
		}

		if (isStraight) {
			return arrCardId;
		} else {
			return null;
		}
	}

	/// <summary>
	/// After sorting, four equal ranks can only fill the first four or the last four positions.
	/// </summary>
	private static List<int> isFourOfAKind (List<int> arrCardId)
	{
		if (arrCardId.Count < 5) {
			return null;
		}
		arrCardId.Sort ();
		int id1 = arrCardId [0];
		int id4 = arrCardId [3];

		int id2 = arrCardId [1];
		int id5 = arrCardId [4];
		if (id1 / 4 == id4 / 4) {
			return arrCardId.GetRange (0, 4);
		}
		if (id2 / 4 == id5 / 4) {
			return arrCardId.GetRange (1, 4);
		}
		return null;
	}

	/// <summary>
	/// After sorting, a full house is either ranks 0–2 equal with 3–4 equal, or 2–4 equal with 0–1
	/// equal.
	/// </summary>
	private static List<int> isFullHouse (List<int> arrCardId)
	{
		if (arrCardId.Count < 5) {
			return null;
		}
		arrCardId.Sort ();
		int id1 = arrCardId [0];
		int id2 = arrCardId [1];
		int id3 = arrCardId [2];
		int id4 = arrCardId [3];
		int id5 = arrCardId [4];
		
		bool result = false;
		if ((id1 / 4 == id3 / 4) && (id4 / 4 == id5 / 4))
			result = true;
		if ((id3 / 4 == id5 / 4) && (id1 / 4 == id2 / 4))
			result = true;

		if (result == false) {
			return null;
		} else {
			return arrCardId;
		}
	}

	/// <summary>
	/// Does not sort. Comparing each suit with the previous card's suit is enough to require all
	/// five to share one suit.
	/// </summary>
	private static List<int> isFlush (List<int> arrCardId)
	{
		if (arrCardId.Count < 5) {
			return null;
		}
		bool isFlush = true;
		int first = arrCardId [0];
		for (int i = 1; i < arrCardId.Count; i++) {
			int id = arrCardId [i];
			if (id % 4 != first % 4) {
				isFlush = false;
				break;
			}
			first = id;
		}
		if (isFlush) {
			return arrCardId;
		} else {
			return null;
		}
	}

	/// <summary>
	/// After sorting, three equal ranks fill positions 0–2, 2–4 or 1–3.
	/// </summary>
	private static List<int> isThreeOfAKind (List<int> arrCardId)
	{
		arrCardId.Sort ();
		int id1 = arrCardId [0];
		int id2 = arrCardId [1];
		int id3 = arrCardId [2];
		int id4 = arrCardId [3];
		int id5 = arrCardId [4];
		if (id1 / 4 == id3 / 4) {
			return arrCardId.GetRange (0, 3);
		}
		if (id3 / 4 == id5 / 4) {
			return arrCardId.GetRange (2, 3);
		}
		if (id2 / 4 == id4 / 4) {
			return arrCardId.GetRange (1, 3);
		}
		return null;
	}

	/// <summary>
	/// Counts adjacent equal-rank pairs before and after the first rank change that follows a pair.
	/// For example, ranks 2, 2, 5, 7, 7 give firstTime 1 and secondTime 1 and return four cards,
	/// while 2, 2, 2, 5, 7 gives firstTime 2 and returns null.
	/// </summary>
	private static List<int> isTwoPair (List<int> arrCardId)
	{
		int firstTime = 0;
		int secondTime = 0;
		arrCardId.Sort ();
		bool isSecondTime = false;
		List<int> lstRs = new List<int> ();
		for (int i = 0; i < arrCardId.Count - 1; i++) {
			int id1 = arrCardId [i];
			int id2 = arrCardId [i + 1];
			if (id1 / 4 == id2 / 4) {
				if (isSecondTime == false) {
					firstTime++;
					lstRs.Add (id1);
					lstRs.Add (id2);
				} else {
					secondTime++;
					lstRs.Add (id1);
					lstRs.Add (id2);
				}
			} else {
				if (firstTime > 0) {
					isSecondTime = true;	
				}
			}
		}
		if (firstTime == 1 && secondTime == 1) {
			return lstRs;
		}
		return null;
	}

	/// <summary>
	/// With no pair lstRs stays empty, but the firstTime == 1 test fails first, so lstRs[0] is
	/// never read.
	/// </summary>
	private static List<int> isOnePair (List<int> arrCardId)
	{
		int firstTime = 0;
		int secondTime = 0;
		arrCardId.Sort ();
		bool isSecondTime = false;
		List<int> lstRs = new List<int> ();
		for (int i = 0; i < arrCardId.Count - 1; i++) {
			int id1 = arrCardId [i];
			int id2 = arrCardId [i + 1];
			if (id1 / 4 == id2 / 4) {
				if (isSecondTime == false) {
					firstTime++;
					lstRs.Add (id1);
					lstRs.Add (id2);
				} else {
					secondTime++;
				}
			} else {
				if (firstTime > 0) {
					isSecondTime = true;	
				}
			}
		}
		// A single adjacent pair counts only if it is jacks or better (jack, queen, king or ace);
		// Check only reaches this after the stronger hands fail.
		if (firstTime == 1 && (lstRs [0] / 4 == 0 || lstRs [0] / 4 >= 10)) {
			return lstRs;
		}
		return null;
	}
}
