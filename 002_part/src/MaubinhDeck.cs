// Placeholder to be written for real by the Mau Binh table work (issue 13).
using System.Collections.Generic;
public class MaubinhDeck : GambDeck
{
	public void InitCardView (int clientPos) { }
	public void Reset () { }
	public void ShowCard (List<int> lstCardId, int chi, int clientPos) { }
	public void ShowCard (List<long> lstCardId, int clientPos) { }
	public void ClearBlackLayoutForCards () { }
}
