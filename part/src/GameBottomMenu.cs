using UnityEngine;

/// <summary>
/// The table's bottom bar (scene object GameBottomMenu): its Footer (the chips, BtnX1…) shows or
/// hides with the menu.
/// </summary>
public class GameBottomMenu : MonoBehaviour
{
	public void ShowBottomMenu (bool show)
	{
		transform.Find ("Footer").gameObject.SetActive (show);
	}
}
