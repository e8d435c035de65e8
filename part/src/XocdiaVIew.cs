/*
 * Moves this object with a TweenPosition between fixed points and shows four piece sprites when it
 * opens. Shake, Open and Close set state and start a leg only when no tween is running.
 * onTranslateDone runs at the end of each leg, snaps to the target and picks the next leg from
 * state and the point just reached. So shaking loops left and right until Open or Close changes
 * state, and Open first returns to the closed point before rising.
 */
using UnityEngine;

public class XocdiaVIew : MonoBehaviour {

	public GameObject chanle_1;
	public GameObject chanle_2;
	public GameObject chanle_3;
	public GameObject chanle_4;

	public const int STATE_IDLE = 0;
	public const int STATE_SHAKE = 1;
	public const int STATE_OPEN = 2;
	public const int STATE_CLOSE = 3;
	/// <summary>
	/// Holds one of the four STATE constants; onTranslateDone reads it to choose the next leg.
	/// </summary>
	public int state;
	/// <summary>
	/// Target of the last leg started. The transitions compare it with the four points, so it must
	/// only ever hold one of them.
	/// </summary>
	private Vector2 nextTo;
	/// <summary>
	/// True from Move until onTranslateDone. While it is set, Shake, Open and Close only change
	/// state, and the end of the running leg picks up the change.
	/// </summary>
	public bool mOnMove;

	private Vector2 mShakeLeftPoint = new Vector2(-30, -5);
	private Vector2 mShakeRightPoint = new Vector2(30, -5);
	private Vector2 mOpenPoint = new Vector2(0, 300);
	private Vector2 mClosePoint = new Vector2(0, -5);
	private float TIME_SHAKE = 0.2f;
	private float TIME_OPEN_OR_CLOSE = 0.5f;

	// Use this for initialization
	void Start () {
		// Starting at the closed point makes the first Shake go left in 0.1 s.
		nextTo = mClosePoint;
	}

	public void HideChanle() {
		chanle_1.SetActive (false);
		chanle_2.SetActive (false);
		chanle_3.SetActive (false);
		chanle_4.SetActive (false);
	}
	/// <summary>
	/// point is the count of white pieces, 0 to 4. Any other value keeps the previous sprites but
	/// still shows and opens.
	/// </summary>
	public void ShowChanle(int point) {
		// Pieces are made visible before the sprite switch. Point n turns the last n pieces white,
		// so 2 whitens pieces 3 and 4.
		chanle_1.SetActive (true);
		chanle_2.SetActive (true);
		chanle_3.SetActive (true);
		chanle_4.SetActive (true);

		switch (point) {
		case 0:
			chanle_1.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_4.GetComponent<UISprite> ().spriteName = "xd_red";
			break;

		case 1:
			chanle_1.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_4.GetComponent<UISprite> ().spriteName = "xd_white";
			break;

		case 2:
			chanle_1.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_3.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite> ().spriteName = "xd_white";
			break;

		case 3:
			chanle_1.GetComponent<UISprite> ().spriteName = "xd_red";
			chanle_2.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_3.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite> ().spriteName = "xd_white";
			break;

		case 4:
			chanle_1.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_2.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_3.GetComponent<UISprite> ().spriteName = "xd_white";
			chanle_4.GetComponent<UISprite> ().spriteName = "xd_white";
			break;
		
		default:
			break;
		}

		// Open raises the object, or first returns it to the closed point if it is mid-shake.
		Open ();
	}
	// Update is called once per frame
	void Update () {
	}

	public void Move(Vector2 to, float duration) {
		Vector2 from2 = gameObject.transform.localPosition;
		// Starts from the current local position and drops Z.
		Vector2 from = new Vector2 (from2.x, from2.y);
		Move (from, to, duration);
	}

	public void Move(Vector2 from, Vector2 to, float duration) {
		mOnMove = true;
		TweenPosition tween = GetComponent<TweenPosition> ();

		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		// Stored before the tween plays so that onTranslateDone knows where the leg ends.
		nextTo = to;

		tween.PlayForward ();

	}

	public void onTranslateDone() {

		mOnMove = false;
		TweenPosition tween = GetComponent<TweenPosition> ();
		// ResetToBeginning rewinds the tween to its start, so the position is set to nextTo right
		// after to keep the object at the end of the leg.
		tween.ResetToBeginning ();
		transform.localPosition = new Vector3 (nextTo.x, nextTo.y, 0);
			
		switch (state) {
		case STATE_IDLE:
			break;
		case STATE_SHAKE:
			// Shake cycle: from closed it goes left in 0.1 s, then left and right alternate every
			// 0.2 s. From the open point it first closes in 0.5 s.
			if (nextTo == mShakeLeftPoint) {
				Move (mShakeRightPoint, TIME_SHAKE);
			} else if (nextTo == mShakeRightPoint) {
				Move (mShakeLeftPoint, TIME_SHAKE);
			} else if (nextTo == mClosePoint) {
				Move (mShakeLeftPoint, TIME_SHAKE/2);
			} else if (nextTo == mOpenPoint) {
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}
			break;
		case STATE_OPEN:
			// From a shake point it closes in 0.1 s; from closed it rises to 0,300 in 0.5 s. At
			// the open point it stops.
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint) {
				Move(mClosePoint, TIME_SHAKE/2);
			} else if (nextTo == mClosePoint) {
				Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
			}
			break;
		case STATE_CLOSE:
			// A Close made during a leg takes effect here, at the end of that leg, with no
			// animation.
			transform.localPosition = mClosePoint;
			nextTo = mClosePoint;
			break;
		}
	}

	public void Shake() {
		state = STATE_SHAKE;
		if (!mOnMove) {
			if (nextTo == mShakeLeftPoint) {
				Move (mShakeRightPoint, TIME_SHAKE);
			} else if (nextTo == mShakeRightPoint) {
				Move (mShakeLeftPoint, TIME_SHAKE);
			} else if (nextTo == mClosePoint) {
				Move (mShakeLeftPoint, TIME_SHAKE/2);
			} else if (nextTo == mOpenPoint) {
				Move(mClosePoint, TIME_OPEN_OR_CLOSE);
			}

		}
		// Pieces are hidden at once, even when the call only changes state.
		HideChanle ();
	}

	public void Open() {
		state = STATE_OPEN;
		if (!mOnMove) {
			if (nextTo == mShakeLeftPoint || nextTo == mShakeRightPoint) {
				Move (mClosePoint, TIME_SHAKE/2);
			} else if (nextTo == mClosePoint) {
				Move(mOpenPoint, TIME_OPEN_OR_CLOSE);
			}

		}
	}

	public void Close() {
		state = STATE_CLOSE;

		if (!mOnMove) {
			// Snaps without a tween; if a leg is running, onTranslateDone snaps once that leg
			// ends.
			transform.localPosition = mClosePoint;
			nextTo = mClosePoint;
		}
	}
}
