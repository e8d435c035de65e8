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

	/// <summary>
	/// Shows the choice panel of the mini games, PanelSelectMiniGame of the same prefab, or hides it
	/// when it is shown.
	/// </summary>
	public void ShowGame ()
	{
		GameObject goSelect = SelectPanel ();
		goSelect.SetActive (!goSelect.activeSelf);
	}

	/// <summary>
	/// The choice buttons hide the panel and send the join of their game; its reply opens the game.
	/// </summary>
	public void ButtonTaixiuClick ()
	{
		SelectPanel ().SetActive (false);
		RallatorContext.GetInstance ().session.TaixiuJoin ();
	}

	public void ButtonBaucuaClick ()
	{
		SelectPanel ().SetActive (false);
		RallatorContext.GetInstance ().session.BaucuasvJoin ();
	}

	public void ButtonMiniPokerClick ()
	{
		SelectPanel ().SetActive (false);
		RallatorContext.GetInstance ().session.MiniPokerJoin ();
	}

	public void ButtonVQMMClick ()
	{
		SelectPanel ().SetActive (false);
		RallatorContext.GetInstance ().session.VQMMJoin ();
	}

	private GameObject SelectPanel ()
	{
		return transform.parent.Find ("PanelSelectMiniGame").gameObject;
	}

	private void ShowTime ()
	{
		GameObject goTime = transform.Find ("LabelTime").gameObject;
		goTime.SetActive (mRemaining >= 0);
		goTime.GetComponent<UILabel> ().text = Mathf.CeilToInt (mRemaining) + "";
	}
}
