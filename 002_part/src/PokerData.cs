// Placeholder to be written for real by the Poker table work (issue 17).
using System.Collections.Generic;
public class PokerData
{
	public static List<int> findMaxType (List<int> lstCardId) { return lstCardId; }
}
