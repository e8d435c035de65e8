using UnityEngine;

/// <summary>
/// A game button of the lobby lists: its game code, and the Focus frame shown while it is chosen.
/// </summary>
public class ButtonGameScript : MonoBehaviour
{
	public string gamecode;

	public void SetFocus (bool focus)
	{
		transform.Find ("Focus").gameObject.SetActive (focus);
	}
}
