// Placeholder to be written for real by the Tien Len table work (issue 11).
using System.Collections.Generic;
public class TienlenChecker
{
	public static bool isSam;
	public static List<int> getCardIdCanBeatListCard (List<int> lstOnHand, List<int> lstOnTable, int cardId) { return new List<int> (); }
}
