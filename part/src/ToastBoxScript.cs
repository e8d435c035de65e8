using UnityEngine;

/// <summary>
/// A toast: shows a line of text for TIME_LIVE seconds, then removes itself. Tagged TOAST so a newer
/// toast can push the open ones up.
/// </summary>
public class ToastBoxScript : MonoBehaviour
{
	private const float TIME_LIVE = 2.5f;
	private const float HEIGHT = 60;

	public void SetMessage (string message)
	{
		gameObject.tag = "TOAST";
		transform.Find ("LabelMessage").GetComponent<UILabel> ().text = message;
		Destroy (gameObject, TIME_LIVE);
	}

	public void MoveNext ()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3 (pos.x, pos.y + HEIGHT, pos.z);
	}
}
