using UnityEngine;

/// <summary>
/// The floating mini game button; LabelTime counts down the seconds left in the tai xiu session.
/// </summary>
public class ButtonMiniGameScript : MonoBehaviour
{
	private float mRemaining = -1;

	/// <summary>
	/// The context holds the time in milliseconds, or -1 when no session runs, which hides the label.
	/// </summary>
	public void SetTaixiuReaminngTime ()
	{
		mRemaining = RallatorContext.GetInstance ().taixiuTimeRemaininng / 1000f;
		ShowTime ();
	}

	void Update ()
	{
		if (mRemaining > 0) {
			mRemaining -= Time.deltaTime;
			ShowTime ();
		}
	}

	private void ShowTime ()
	{
		GameObject goTime = transform.Find ("LabelTime").gameObject;
		goTime.SetActive (mRemaining >= 0);
		goTime.GetComponent<UILabel> ().text = Mathf.CeilToInt (mRemaining) + "";
	}
}
