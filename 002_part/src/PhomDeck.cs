// Placeholder to be written for real by the Phom table work (issue 12).
using System.Collections.Generic;
using UnityEngine;
public class PhomDeck : GambDeck
{
	public delegate Vector2 Get6hCardPostionDelegate (int cardId);
	public Get6hCardPostionDelegate Get6hCardPostion;
	public delegate void DestroyListCard6hDelegate (List<int> lstCardId);
	public DestroyListCard6hDelegate DestroyListCard6h;
	public List<List<int>> mLstPhomOfPartner = new List<List<int>> ();
	public void ChuyenCard (int pos, int fromClientPos, int toClientPos) { }
	public int FindPosOfPlayerHasDropCard (int cardId) { return -1; }
	public void HideCardCanCatch () { }
	public bool IsPlayerAtPosHasHaPhom (int clientPos) { return false; }
	public void Player6hHaPhom (List<List<int>> lstPhom) { }
	public void PlayerCatchedCard (int clientPos, int fromClientPos, int cardId) { }
	public void PlayerDrawCard (int clientPos) { }
	public void PlayerDropCard (int clientPos, int cardId, bool canCatch) { }
	public void PlayerGuiCard (int clientPos, int toClientPos, List<int> lstCardId) { }
	public void PlayerHaPhom (int clientPos, List<List<int>> lstPhom) { }
	public Vector2 RemoveOffHandCard (int clientPos, int cardId) { return Vector2.zero; }
	public void Reset () { }
	public void SetPlayerCatchedCard (int clientPos, List<int> lstCardId) { }
	public void SetPlayerOffHandCard (int clientPos, List<int> lstCardId) { }
	public void SetPlayerOnHandCard (int clientPos, List<int> lstCardId) { }
}
