using UnityEngine;

/// <summary>
/// The splash cover of the login screen. Once the init config is in, the login background is set and
/// the cover is taken away.
/// </summary>
public class PanelSplash : MonoBehaviour
{
	public GameObject goLabelPhone;

	public void CheckResource ()
	{
		GameObject.Find ("UI Root").GetComponent<LoginScene> ().SetBgr ();
		gameObject.SetActive (false);
	}

	public void ShowPhone ()
	{
		goLabelPhone.GetComponent<UILabel> ().text = RallatorContext.GetInstance ().phone;
	}
}
