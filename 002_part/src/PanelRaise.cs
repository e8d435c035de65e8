// Placeholder to be written for real by the Poker table work (issue 17).
public class PanelRaise : PopupBase
{
	public delegate void HidePanelCallBack ();
}
