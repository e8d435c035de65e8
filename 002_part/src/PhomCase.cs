// Placeholder to be written for real by the Phom table work (issue 12).
using System.Collections.Generic;
public class PhomCase
{
	public List<List<int>> arrPhom;
	public int point;
	public PhomCase (List<List<int>> arrPhom, List<int> lstCardLeft) { this.arrPhom = arrPhom; }
	public bool isValid () { return true; }
}
