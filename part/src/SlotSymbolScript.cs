/*
 * Scrolls one slot-machine reel built from four reused card objects in a clipped panel, driven
 * each physics step by FixedUpdate. InitSymbols creates the cards, Spin starts constant scrolling,
 * and SetResult supplies the stopping index. Once runtime passes TIME plus the delay, InitToStop
 * lines the result up at the top and the reel slows, overshoots and bounces back. When the result
 * card rises above zero, it is snapped to y = 0 and the listener gets SlotStop(id).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotSymbolScript : MonoBehaviour
{
	
	private const float HEIGHT_SLOT = 467;
	private const float HEIGHT_CARD = 156;
	
	public int id = -1;
	
	private int NUM_SYMBOL;
	/// <summary>
	/// Number of card objects reused for the whole reel; InitSymbols creates cards only when the
	/// list has more symbols than this.
	/// </summary>
	private int NUM_GO_SYMBOL = 4;
	/// <summary>
	/// Scroll speed in local units per second; zero means stopped, and negative values move the
	/// cards back up during the bounce.
	/// </summary>
	private float mSpinSpeed;
	private List<GameObject> lstGoCard = new List<GameObject> ();
	/// <summary>
	/// Index of the symbol last given to a card recycled to the top; each recycle steps it back by
	/// one, wrapping to the end of the list.
	/// </summary>
	private int mIndexLastCard = -1;
	private List<long> mLstSymbolId = new List<long> ();
	private float mAcceleration = -1000;
	private int mIndexResult = -1;
	private float TIME = 0.8f;
	
	private GameSlotMachine listener;
	
	void Start ()
	{
		
	}
	
	public void SetListener (GameSlotMachine listener)
	{
		this.listener = listener;
	}
	
	public void InitSymbols (List<long> symbols)
	{
		mLstSymbolId = symbols;
		if (mLstSymbolId == null) {
			return;
		}
		NUM_SYMBOL = symbols.Count;
		
		float x = 0;
		// Cards are laid out bottom to top at -156, 0, 156 and 312 and show the last four symbols
		// in order; for ten symbols these are indices 6 to 9.
		float y = -HEIGHT_CARD;
		GameObject parent = transform.Find ("BgrSlot/PanelClip").gameObject;
		if (NUM_SYMBOL > NUM_GO_SYMBOL) {
			for (int i = 0; i < NUM_GO_SYMBOL; i++) {
				UnityEngine.Object obj = Resources.Load ("SlotMachine/SymbolSpin", typeof(UnityEngine.Object));
				GameObject go = NGUITools.AddChild (parent, (GameObject)obj);
				go.transform.localPosition = new Vector2 (x, y);
				SymbolSpinScript ss = go.GetComponent<SymbolSpinScript> ();
				ss.SetSymbold ((int)mLstSymbolId [mLstSymbolId.Count - NUM_GO_SYMBOL + i], mLstSymbolId.Count - NUM_GO_SYMBOL + i);
				y += HEIGHT_CARD;
				lstGoCard.Add (go);
			}
		}
		
		// For ten symbols this is 6, so the first card recycled to the top shows index 5.
		mIndexLastCard = mLstSymbolId.Count - NUM_GO_SYMBOL;
	}
	
	public  void Spin (float delay)
	{
		mIndexResult = -1;
		runtime = 0;
		IsInitToStop = false;
		bat_dau_chay_cham = false;
		mSpinSpeed = 5000;
		mAcceleration = -5000;
		// The first FixedUpdate raises this speed to 2000, because no result is set yet.
		mSpinSpeed = 50;
		mAcceleration = -20;
		hasFinalResult = false;
		onBounceBack = false;
		goCardResult = null;
		
		foreach (GameObject go in lstGoCard) {
			go.GetComponent<SymbolSpinScript> ().SetState (SymbolSpinScript.STATE_ON_SPIN);
		}
	}
	
	public bool IsSpinning ()
	{
		return mSpinSpeed != 0;
	}
	
	/// <summary>
	/// Must be started as a coroutine; after one frame it records the index, and FixedUpdate begins
	/// stopping once runtime reaches TIME plus delay.
	/// </summary>
	public IEnumerator SetResult (int index, float delay)
	{
		yield return new WaitForSeconds(0) ;
		
		mDelay = delay;
		mIndexResult = index;
	}
	#region attribute
	private float runtime;
	private bool bat_dau_chay_cham = false;
	private bool IsInitToStop = false;
	private bool hasFinalResult = false;
	private GameObject goCardResult = null;
	private bool onBounceBack = false;
	#endregion attribute
	
	#region InitToStop
	/// <summary>
	/// Places the cards top to bottom at 156, 0, -156 and -312 and gives them the result index and
	/// the indices after it; for ten symbols and result 8 they show 8, 9, 0 and 1.
	/// </summary>
	public void InitToStop ()
	{
		lstGoCard.Sort (delegate(GameObject p1, GameObject p2) {
			return p2.transform.localPosition.y.CompareTo (p1.transform.localPosition.y);
		});
		float y = HEIGHT_CARD;
		mIndexLastCard = mIndexResult;
		int index = mIndexLastCard;
		foreach (GameObject go in lstGoCard) {
			go.transform.localPosition = new Vector2 (go.transform.localPosition.x, y);
			y -= HEIGHT_CARD;
			SymbolSpinScript ss = go.GetComponent<SymbolSpinScript> ();
			ss.SetSymbold ((int)mLstSymbolId [index], index);
			index++;
			if (index >= mLstSymbolId.Count) {
				index = 0;
			}
		}
		IsInitToStop = true;
	}
	#endregion InitToStop
	
	void CalculatePosition (float offset)
	{
		lstGoCard.Sort (delegate(GameObject p1, GameObject p2) {
			return p2.transform.localPosition.y.CompareTo (p1.transform.localPosition.y);
		});
		float lastY = lstGoCard [0].transform.localPosition.y;
		float yBoard = -311.5f;
		// From the bottom card up, a card that would fall below yBoard moves one card height above
		// the current top instead; with the top at 312 and offset 10, a card at -305 goes to 458.
		for (int i = lstGoCard.Count - 1; i >= 0; i--) {
			GameObject go = lstGoCard [i];
			if (go.transform.localPosition.y - offset < yBoard) {
				go.transform.localPosition = new Vector2 (go.transform.localPosition.x, lastY + HEIGHT_CARD - offset);
				lastY = go.transform.localPosition.y;
				mIndexLastCard--;
				if (mIndexLastCard < 0) {
					mIndexLastCard = mLstSymbolId.Count - 1;
				}
				go.GetComponent<SymbolSpinScript> ().SetSymbold ((int)mLstSymbolId [mIndexLastCard], mIndexLastCard);
			} else {
				go.transform.localPosition = new Vector2 (go.transform.localPosition.x, go.transform.localPosition.y - offset);
			}
		}
	}



	void FixedUpdate ()
	{
		runtime += Time.deltaTime;
		if (mSpinSpeed == 0) {
			return;
		}
		if (mIndexResult != -1 && runtime >= TIME + mDelay) {
			if (!IsInitToStop) {
				InitToStop ();
			}
			bat_dau_chay_cham = true;
		}
		if (bat_dau_chay_cham && !onBounceBack) {
			mSpinSpeed += Time.deltaTime * mAcceleration;
		}
		// The offset is taken before a negative speed is clamped to zero, so the bounce still
		// moves the cards this step; the minimum-speed rule below then resets the speed to -500.
		float offset = mSpinSpeed * Time.deltaTime;
		if (mSpinSpeed < 0) {
			mSpinSpeed = 0;
		}
		CalculatePosition (offset);
		
		// With no result yet, the speed is held at 2000; otherwise its magnitude stays at least
		// 500 with its sign kept, so the reel cannot stall.
		if (mSpinSpeed < 2000) {
			if (mIndexResult != -1) {
				int dau = mSpinSpeed > 0 ? 1 : -1;
				if (Mathf.Abs (mSpinSpeed) < 500) {
					mSpinSpeed = 500 * dau;
				}
				if (onBounceBack) {
					if (CheckCardResultToStop ()) {
						mSpinSpeed = 0;
						listener.SlotStop (id);
						SpinStop ();
					}
				} else {
					// Once the result card is below -100, the direction flips and deceleration
					// stops.
					if (CheckCardResultToPrepareStop ()) {
						mSpinSpeed *= -1;
						onBounceBack = true;
					}
				}
			} else {
				mSpinSpeed = 2000;
			}
		}
	}
	
	/// <summary>
	/// Shifts every card by the y of the result card so that this card lands exactly at 0, then
	/// shows the still sprites.
	/// </summary>
	private void SpinStop ()
	{
		float offset = 0;
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<SymbolSpinScript> ().mIndex == mIndexResult) {
				offset = go.transform.localPosition.y;
			}
		}
		foreach (GameObject go in lstGoCard) {
			Vector3 pos = go.transform.localPosition;
			pos.y = pos.y - (offset);
			go.transform.localPosition = pos;
			go.GetComponent<SymbolSpinScript> ().SetState (SymbolSpinScript.STATE_NO_SPIN);
		}
	}
	
	private bool CheckCardResultToStop ()
	{
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<SymbolSpinScript> ().mIndex == mIndexResult) {
				Vector3 pos = go.transform.localPosition;
				if (pos.y > 0) {
					return true;
				}
			}
		}
		return false;
	}
	
	private bool CheckCardResultToPrepareStop ()
	{
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<SymbolSpinScript> ().mIndex == mIndexResult) {
				Vector3 pos = go.transform.localPosition;
				if (pos.y < -100) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Wraps out-of-range positions to one end: with ten symbols, -1 or any other negative gives 9,
	/// and 10 or more gives 0.
	/// </summary>
	public int GetIdOfSymbolByPosition (int pos)
	{
		int index;
		if (pos < 0) {
			index = mLstSymbolId.Count - 1;
		} else if (pos >= mLstSymbolId.Count) {
			index = 0;
		} else {
			index = pos;
		}
		return (int)mLstSymbolId [index];
	}
	
	/// <summary>
	/// Returns the visible card showing the wrapped index, or null if none of the four cards shows
	/// it.
	/// </summary>
	public GameObject GetSymbolByPosition (int pos)
	{
		int index;
		if (pos < 0) {
			index = mLstSymbolId.Count - 1;
		} else if (pos >= mLstSymbolId.Count) {
			index = 0;
		} else {
			index = pos;
		}
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<SymbolSpinScript> ().mIndex == index) {
				return go;
			}
		}
		return null;
	}
	
	/// <summary>
	/// direct is an offset from the result index, such as -1 for the symbol above it.
	/// </summary>
	public void ShowSymbolOnLine (int direct)
	{
		int index = mIndexResult + direct;
		if (index < 0) {
			index = mLstSymbolId.Count - 1;
		} else if (index >= mLstSymbolId.Count) {
			index = 0;
		}
		foreach (GameObject go in lstGoCard) {
			if (go.GetComponent<SymbolSpinScript> ().mIndex == index) {
				go.GetComponent<SymbolSpinScript> ().SetOnLine ();
			}
		}
	}
	
	public void AddColAnim ()
	{
		GameObject panel = transform.Find ("BgrSlot/PanelClip").gameObject;
		UnityEngine.Object obj = Resources.Load ("SlotMachine/Effect/CollAnim", typeof(UnityEngine.Object));
		GameObject go = NGUITools.AddChild (panel, (GameObject)obj);
		go.transform.localPosition = new Vector2 (0, 0);
	}
	
	#region delay
	private float mDelay;
	#endregion delay
	
}
