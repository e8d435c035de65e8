// Placeholder to be written for real by the Blackjack table work (issue 18).
using System.Collections.Generic;
public class PanelInsurance : PopupBase
{
	public void ShowGate (List<int>[] lstCardPerGate) { }
}
