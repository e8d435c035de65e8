// Placeholder to be written for real by the Tien Len table work (issue 11).
using System.Collections.Generic;
public class TienlenDeck : GambDeck
{
	public List<int> mDropCard;
	public void ClearCardOnTable () { }
	public void ClearDropCard () { }
	public void PlayerDropCard (int clientPos, List<int> lstCardId) { }
	public void PlayerDropCard (int clientPos, List<int> lstCardId, List<CardInfo> lstCardInfo) { }
	public void PlayerShowCard (int clientPos, List<int> lstCardId) { }
	public void SetCardOnTable (List<int> lstCardId) { }
}
