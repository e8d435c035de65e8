/*
 * Pairs a balance range with its fixed values; the list starts empty.
 */
using System.Collections.Generic;

public class BlindRange
{
	public long minBalance;
	public long maxBalance;
	public List<long> lstFixedValue = new List<long>();
}
