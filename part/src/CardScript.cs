using System.Collections;
using UnityEngine;

/// <summary>
/// A playing card (prefab Card): its id (render id rank * 4 + suit, as CardSpinScript draws it; a
/// negative id shows the back), its place, scale and depth, and its moves. A card of the own hand
/// can be selected (raised) or marked as caught (taken from another player).
/// </summary>
public class CardScript : MonoBehaviour
{
	const float TIME_MOVE = 0.2f;
	const float CHECK_LIFT = 20f;

	public int cardId = -1;
	public bool selected;
	public bool isCatched;
	// A card dealt face down may be turned to flipTo when its move ends.
	public int flipTo = -1;
	public bool flipAfterMove;

	Vector2 mScaleTo = new Vector2 (1, 1);
	Vector2 mScaleFrom = new Vector2 (1, 1);
	bool mDestroyAtEnd;

	public void SetCardId (int id)
	{
		cardId = id;
		GetComponent<CardSpinScript> ().SetCardId (id);
	}

	public void FlipToCardId (int id)
	{
		SetCardId (id);
		TweenScale tween = GetComponent<TweenScale> ();
		float scale = transform.localScale.y;
		tween.from = new Vector3 (0, scale, 1);
		tween.to = new Vector3 (scale, scale, 1);
		tween.duration = TIME_MOVE;
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}

	public void SetScale (float scale)
	{
		SetScale (new Vector2 (scale, scale));
	}

	public void SetScale (Vector2 scale)
	{
		transform.localScale = new Vector3 (scale.x, scale.y, 1);
		mScaleTo = scale;
	}

	/// <summary>
	/// The scale the card is to have; MoveAndScale takes it there.
	/// </summary>
	public void SetScaleTo (Vector2 scale)
	{
		mScaleTo = scale;
	}

	public Vector2 GetScaleTo ()
	{
		return mScaleTo;
	}

	public Vector2 GetCurrentScale ()
	{
		return transform.localScale;
	}

	public void SetDepth (int depth)
	{
		GetComponent<UISprite> ().depth = depth;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public Vector2 GetPostion ()
	{
		return transform.localPosition;
	}

	/// <summary>
	/// The card's place and size in its parent, at its position.
	/// </summary>
	public Rect GetCardRect ()
	{
		UISprite sprite = GetComponent<UISprite> ();
		float scale = transform.localScale.x;
		return new Rect (transform.localPosition.x, transform.localPosition.y, sprite.width * scale, sprite.height * scale);
	}

	public void MoveTo (Vector2 to)
	{
		Move (GetPostion (), to, TIME_MOVE);
	}

	public void MoveTo (Vector2 to, float time, bool destroyAtEnd)
	{
		Move (GetPostion (), to, time);
		mDestroyAtEnd = destroyAtEnd;
	}

	public void Move (Vector2 from, Vector2 to, float time)
	{
		MoveAndScale (from, to, GetCurrentScale (), GetCurrentScale (), time);
	}

	public void MoveAndScale (Vector2 from, Vector2 to, Vector2 scaleFrom, Vector2 scaleTo, float time)
	{
		mDestroyAtEnd = false;
		mScaleFrom = scaleFrom;
		mScaleTo = scaleTo;
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.from = from;
		tween.to = to;
		tween.duration = time;
		EventDelegate.Set (tween.onFinished, OnMoveDone);
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}

	public IEnumerator MoveToAfterDelay (Vector2 to, float delay)
	{
		yield return new WaitForSeconds (delay);
		MoveTo (to);
	}

	void OnMoveDone ()
	{
		if (mScaleTo != mScaleFrom) {
			SetScale (mScaleTo);
		}
		if (flipAfterMove) {
			flipAfterMove = false;
			FlipToCardId (flipTo);
		}
		if (mDestroyAtEnd) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Marks the card as taken from another player's discards.
	/// </summary>
	public void SetCatched ()
	{
		isCatched = true;
		transform.Find ("SpriteCatched").gameObject.SetActive (true);
	}

	public void SetSelectedCard (float yUp)
	{
		selected = true;
		MoveTo (new Vector2 (transform.localPosition.x, yUp));
	}

	public void ToggleSelectCard (float yDown, float yUp)
	{
		selected = !selected;
		MoveTo (new Vector2 (transform.localPosition.x, selected ? yUp : yDown));
	}

	/// <summary>
	/// The dealer peeks at the hole card: it lifts a little and settles back.
	/// </summary>
	public IEnumerator BlackjackHostCheckCard ()
	{
		Vector2 pos = GetPostion ();
		Move (pos, pos + new Vector2 (0, CHECK_LIFT), TIME_MOVE);
		yield return new WaitForSeconds (TIME_MOVE * 3);
		Move (GetPostion (), pos, TIME_MOVE);
	}
}
