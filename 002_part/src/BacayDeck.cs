// Placeholder to be written for real by the Lieng table work (issue 14).
using System.Collections.Generic;
public class BacayDeck : GambDeck
{
	public void ClearCard () { }
	public void HideBlindPot (int clientPos) { }
	public void PlayerAddBlind (int clientPos, long koin) { }
	public void PlayerFlipCards (int clientPos, List<int> lstCardId) { }
	public void PlayerInitCards (int clientPos) { }
	public void PlayerSetBlind (int clientPos, long koin) { }
	public void SetupBlindPot () { }
	public void ShowBlindPot (int clientPos) { }
}
