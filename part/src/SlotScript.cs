/*
 * Runs one vertical card reel: three card objects under "PanelClip" scroll down through a shuffled
 * list of 52 symbol ids. A card that drops past the bottom limit moves above the top one and shows
 * the previous list entry. Spin resets the state, and FixedUpdate then moves the cards at a held
 * speed until SetResult gives a result and TIME plus the delay has passed. InitToStop then puts
 * the result card on top, and the reel slows. It reverses once that card passes below -100 and
 * halts when the card climbs back above 0, where SpinStop aligns it to y 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotScript : MonoBehaviour {
	private const float HEIGHT_SLOT = 150f;
	private const float HEIGHT_CARD = 140f;
	private const int NUM_CARD = 6;
	/// <summary>
	/// Card objects on screen; the sorts reorder this list from top to bottom by local y.
	/// </summary>
	private List<GameObject> lstGoCard = new List<GameObject>();
	/// <summary>
	/// Shuffled symbol ids; a position in this list is the index each card is given alongside its
	/// id.
	/// </summary>
	private List<long> mLstSymbolId = new List<long>();
	/// <summary>
	/// List position shown by the topmost card; each wrap moves it back by one, going from 0 to 51.
	/// </summary>
	private int mIndexLastCard = -1;
	/// <summary>
	/// Position of the result symbol in mLstSymbolId, or -1 while no result is known.
	/// </summary>
	private int mIndexResult = -1;
	private float mAcceleration = -1000f;
	private float mSpinSpeed;
	private int NUM_SYMBOL = 52;
	private int NUM_GO_SYMBOL = 3;
	private float TIME = 0.5f;
	private float TIME_NORMAL = 1f;
	private float TIME_QUICK = 0.5f;
	private int cardIdResult = -1;
	private float SPEED_TO_STOP = 700f;
	private float SPEED_QUICK_TO_STOP = 1200f;
	private float NORMAL_SPEED = 5000f;
	private float NORMAL_ACCELERATION = -5000f;
	private float QUICK_SPEED = 5000f;
	private float QUICK_ACCELERATION = -7000f;
	private float runtime;
	private bool bat_dau_chay_cham = false;
	private bool IsInitToStop = false;
	private bool hasFinalResult = false;
	private GameObject goCardResult = null;
	private bool onBounceBack = false;
	private float mDelay;

	void Start () {
		InitSymbols ();
	}

	public void InitSymbols ()
	{
		for (int i = 0; i < NUM_SYMBOL; i++) {
			mLstSymbolId.Add (i);
		}
		Shuffle (mLstSymbolId);
		float dx = 0f;
		float dy = 0f;
		GameObject panelClip = transform.Find ("PanelClip").gameObject;
		// With 52 symbols and 3 cards, this creates cards at y 0, 140 and 280 showing list
		// positions 49, 50 and 51, and the top card holds position 49.
		if (NUM_SYMBOL > NUM_GO_SYMBOL) {
			for (int i = 0; i < NUM_GO_SYMBOL; i++) {
				Object obj = Resources.Load ("MiniPoker/CardSpin", typeof(Object));
				GameObject go = NGUITools.AddChild (panelClip, (GameObject)obj);
				go.transform.localPosition = new Vector2 (dx, dy);
				go.GetComponent<CardSpinScript> ().SetCardId ((int)mLstSymbolId [NUM_SYMBOL - NUM_GO_SYMBOL + i], NUM_SYMBOL - NUM_GO_SYMBOL + i);
				dy += HEIGHT_CARD;
				lstGoCard.Add (go);
			}
		}
		mIndexLastCard = NUM_SYMBOL - NUM_GO_SYMBOL;
	}

	/// <summary>
	/// Fisher-Yates shuffle in place: each step swaps the last unfixed slot with a random slot at
	/// or before it.
	/// </summary>
	public void Shuffle<T> (IList<T> list)
	{  
		int n = list.Count;  
		while (n > 1) {  
			n--;  
			int k = Random.Range (0, n + 1);  
			T value = list [k];  
			list [k] = list [n];  
			list [n] = value;  
		}  
	}

	public void Spin ()
	{
		mIndexResult = -1;
		runtime = 0f;
		IsInitToStop = false;
		bat_dau_chay_cham = false;
		mSpinSpeed = 3000f;
		mAcceleration = NORMAL_ACCELERATION;
		mSpinSpeed = 50f;
		mAcceleration = -20f;
		hasFinalResult = false;
		onBounceBack = false;
		goCardResult = null;
	}

	public void InitToStop ()
	{
		// Sorting top to bottom and then laying the cards at y 140, 0 and -140 puts the result
		// symbol on the top card, followed by the next two list positions, wrapping past 51 to 0.
		lstGoCard.Sort (delegate(GameObject p1, GameObject p2) {
			return p2.transform.localPosition.y.CompareTo (p1.transform.localPosition.y);
		});

		float dy = HEIGHT_CARD;
		mIndexLastCard = mIndexResult;
		int index = mIndexLastCard;

		foreach (GameObject go in lstGoCard) {
			go.transform.localPosition = new Vector2 (go.transform.localPosition.x, dy);
			dy -= HEIGHT_CARD;

			go.GetComponent<CardSpinScript> ().SetCardId ((int)mLstSymbolId [index], index);
			index++;
			if (index >= NUM_SYMBOL) {
				index = 0;
			}
		}
		IsInitToStop = true;
	}

	private void CalculatePosition (float offset)
	{
		lstGoCard.Sort (delegate(GameObject p1, GameObject p2) {
			return p2.transform.localPosition.y.CompareTo (p1.transform.localPosition.y);
		});
		// A card whose moved y would fall below -145 is placed one card height above the top
		// card's moved y. Walking from the bottom card upward lets each later wrap stack above the
		// previous one.
		float lastY = lstGoCard [0].transform.localPosition.y;
		float LIMIT_Y = -145f;
		for (int i = lstGoCard.Count - 1; i >= 0; i--) {
			GameObject go = lstGoCard [i];
			if (go.transform.localPosition.y - offset < LIMIT_Y) {
				go.transform.localPosition = new Vector2 (go.transform.localPosition.x, lastY + HEIGHT_CARD - offset);
				lastY = go.transform.localPosition.y;
				mIndexLastCard--;
				if (mIndexLastCard < 0) {
					mIndexLastCard = NUM_SYMBOL - 1;
				}
				go.GetComponent<CardSpinScript> ().SetCardId ((int)mLstSymbolId [mIndexLastCard], mIndexLastCard);
			} else {
				go.transform.localPosition = new Vector2 (go.transform.localPosition.x, go.transform.localPosition.y - offset);
			}
		}
	}

	void FixedUpdate ()
	{
		// Counts time since Spin; a speed of 0 means idle or stopped, so nothing moves then.
		runtime += Time.deltaTime;
		if (mSpinSpeed == 0) {
			return;
		}

		// The stop sequence starts only once a result exists and TIME plus the SetResult delay has
		// passed since Spin.
		if (mIndexResult != -1 && runtime >= TIME + mDelay) {
			if (!IsInitToStop) {
				InitToStop ();
			}
			bat_dau_chay_cham = true;
		}
		if (bat_dau_chay_cham && !onBounceBack) {
			mSpinSpeed += Time.deltaTime * mAcceleration;
		}
		float offset = mSpinSpeed * Time.deltaTime;
		if (mSpinSpeed < 0f) {
			mSpinSpeed = 0f;
		}
		CalculatePosition (offset);
		// Before the stop sequence, the speed is held at 2000. With a result, its magnitude is
		// kept at 500 or more so the reel cannot stall short of the check positions.
		if (mSpinSpeed < 2000) {
			if (mIndexResult != -1) {
				int sign = mSpinSpeed > 0f ? 1 : -1;
				if (Mathf.Abs (mSpinSpeed) < 500f)
					mSpinSpeed = 500 * sign;
				if (onBounceBack) {
					if (CheckCardResultToStop ()) {
						mSpinSpeed = 0;
						SpinStop ();
					}
				} else {
					if (CheckCardResultToPrepareStop ()) {
						// Reversing the speed makes the offset negative, so the cards move back up
						// until the result card is above 0.
						mSpinSpeed *= -1f;
						onBounceBack = true;
					}
				}
			} else {
				mSpinSpeed = 2000f;
			}
		}
	}

	/// <summary>
	/// Shifts every card by the result card's y, so the result card ends exactly at 0 and the
	/// others keep their spacing.
	/// </summary>
	private void SpinStop ()
	{
		float y = 0f;
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<CardSpinScript> ().mIndex == mIndexResult) {
				y = go.transform.localPosition.y;
			}
		}
		foreach (GameObject go in lstGoCard) {
			Vector3 p = go.transform.localPosition;
			p.y -= y;
			go.transform.localPosition = p;
		}
	}

	private bool CheckCardResultToStop ()
	{
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<CardSpinScript> ().mIndex == mIndexResult) {
				if (go.transform.localPosition.y > 0f) {
					return true;
				}
			}
		}
		return false;
	}

	private bool CheckCardResultToPrepareStop ()
	{
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<CardSpinScript> ().mIndex == mIndexResult) {
				if (go.transform.localPosition.y < -100f) {
					return true;
				}
			}
		}
		return false;
	}

	public void PlayQuick (bool isQuick)
	{
		if (isQuick) {
			mAcceleration = QUICK_ACCELERATION;
			TIME = TIME_QUICK;
		} else {
			mAcceleration = NORMAL_ACCELERATION;
			TIME = TIME_NORMAL;
		}
	}

	public bool IsSpinning ()
	{
		return mSpinSpeed != 0;
	}

	/// <summary>
	/// Finds the list position holding cardId. If the id is absent, mIndexResult keeps its value,
	/// which is -1 after Spin.
	/// </summary>
	public void SetResult (int cardId, float delay)
	{
		mDelay = delay;
		cardIdResult = cardId;
		for (int i = 0; i < mLstSymbolId.Count; i++) {
			if (mLstSymbolId [i] == cardId) {
				mIndexResult = i;
			}
		}
	}
}
