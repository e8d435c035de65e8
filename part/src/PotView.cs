using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pot of chips on the Blackjack table (prefab PotView): one player's stake on a gate's hand
/// (mType 0 the hand, 1 the pair), an insurance, or what a player or the dealer (999) collects at
/// the end. Its chips (PotKoin) stack on it and go where it goes; its board shows the amount.
/// </summary>
public class PotView : MonoBehaviour
{
	const float CHIP_MOVE = 0.2f;
	const float CHIP_STEP = 3f;

	public int mFromPlayerIndex;
	public int mGate;
	public int mHand;
	public int mType;
	public long money;
	public GameObject goBoard;

	List<GameObject> mLstValue = new List<GameObject> ();
	bool mDestroyAtEnd;

	public void SetPosition (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void Move (Vector2 to, float time)
	{
		Move (to, time, false);
	}

	/// <summary>
	/// Slides the pot with its chips to the place; destroyAtEnd removes it there.
	/// </summary>
	public void Move (Vector2 to, float time, bool destroyAtEnd)
	{
		mDestroyAtEnd = destroyAtEnd;
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = time;
		EventDelegate.Set (tween.onFinished, OnMoveDone);
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}

	void OnMoveDone ()
	{
		if (mDestroyAtEnd) {
			Destroy (gameObject);
		}
	}

	public void SetMoney (long money)
	{
		this.money = money;
		goBoard.transform.Find ("Label").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (money);
	}

	public void AddMoney (long money)
	{
		SetMoney (this.money + money);
	}

	/// <summary>
	/// A chip joins the pot: it flies from where it is to the top of the stack.
	/// </summary>
	public void AddValue (GameObject chip)
	{
		chip.transform.parent = transform;
		TweenPosition tween = chip.GetComponent<TweenPosition> ();
		tween.from = chip.transform.localPosition;
		tween.to = new Vector3 (0, mLstValue.Count * CHIP_STEP, 0);
		tween.duration = CHIP_MOVE;
		tween.ResetToBeginning ();
		tween.PlayForward ();
		mLstValue.Add (chip);
	}

	public List<GameObject> GetListValue ()
	{
		return mLstValue;
	}

	/// <summary>
	/// A split hand's pot shows no amount board.
	/// </summary>
	public void HideBoard ()
	{
		goBoard.SetActive (false);
	}
}
