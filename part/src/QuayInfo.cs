/*
 * Plain data holder: four lists of long values, each starting empty, and the total mQuayTotal.
 */
using System.Collections.Generic;

public class QuayInfo
{
	public List<long> lstValueInside = new List<long>();
	public List<long> lstValueOutside = new List<long>();
	public List<long> lstValueByDateLogin = new List<long>();
	public List<long> lstValueByFriendList = new List<long>();
	public long mQuayTotal;
}
