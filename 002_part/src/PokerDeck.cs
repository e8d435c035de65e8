// Placeholder to be written for real by the Poker table work (issue 17).
using System.Collections;
using UnityEngine;
public class PokerDeck : GambDeck
{
	public delegate Vector2 GetAvatarPokerScreenPositionDelegate (int srv6hPos, int srvPos);
	public GetAvatarPokerScreenPositionDelegate GetAvatarPokerScreenPos;
	public void SetupBlindPot () { }
	public void MatchInitCommonPot () { }
	public void PlayerInitCards (int srv6hPos, int srvPos, bool show) { }
	public void PlayerInitPot (int srv6hPos, int srvPos) { }
	public IEnumerator MatchInitCommonCards () { yield break; }
	public void HideAllBindPot () { }
	public void ShowBlindPot (int clientPos) { }
}
