using UnityEngine;

/// <summary>
/// The table's bottom bar (scene object GameBottomMenu): its Footer shows or hides with the menu.
/// </summary>
public class GameBottomMenu : MonoBehaviour
{
	public GameObject goFooter;

	public void ShowBottomMenu (bool show)
	{
		goFooter.SetActive (show);
	}
}
