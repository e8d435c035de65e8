// Placeholder to be written for real by the Mau Binh table work (issue 13).
using System.Collections.Generic;
public class MaubinhChiResult
{
	public string mUsername;
	public int mTypeChi;
	public long mDiffKoin;
	public List<int> mLstCardId;
	public MaubinhChiResult (string username, int typeChi, long diffKoin) { }
}
