using UnityEngine;

/// <summary>
/// Chip button of the mini games: the focus sprite marks the chip that is selected.
/// </summary>
public class ButtonX : MonoBehaviour {
	public GameObject goFocus;

	public void Focus() {
		goFocus.SetActive(true);
	}

	public void UnFocus() {
		goFocus.SetActive(false);
	}
}
