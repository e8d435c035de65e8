using UnityEngine;

/// <summary>
/// Missions popup: asks for the mission status when it opens; GamesScene shows the reply (31).
/// </summary>
public class PanelMission : PopupBase
{
	void Start ()
	{
		RallatorContext.GetInstance ().session.RequestMissionStatus ();
	}

	public void ButtonCloseClick ()
	{
		ClosePopup ();
	}
}
