using UnityEngine;

/// <summary>
/// A notice title in the server message list; Focus marks the notice being read.
/// </summary>
public class CellServerMessageScript : MonoBehaviour
{
	public int id;

	public void SetFocus (bool focus)
	{
		transform.Find ("Focus").gameObject.SetActive (focus);
	}
}
