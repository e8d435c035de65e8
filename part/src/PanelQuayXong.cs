using UnityEngine;

/// <summary>
/// The panel shown once the lucky spins are used up: what they won and the balance now.
/// </summary>
public class PanelQuayXong : MonoBehaviour
{
	public void SetMessage (string message)
	{
		transform.Find ("Box/LabelMessage").GetComponent<UILabel> ().text = message;
	}
}
