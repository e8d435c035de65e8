using System.Collections.Generic;

/// <summary>
/// One player's part of a compared chi: its kind (MaubinhChiChecker), the koin it won or lost and
/// its cards.
/// </summary>
public class MaubinhChiResult
{
	public string mUsername;
	public int mTypeChi;
	public long mDiffKoin;
	public List<int> mLstCardId;

	public MaubinhChiResult (string username, int typeChi, long diffKoin)
	{
		mUsername = username;
		mTypeChi = typeChi;
		mDiffKoin = diffKoin;
	}
}
