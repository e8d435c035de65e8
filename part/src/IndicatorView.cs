/*
 * Shows a row of dot indicators: AddItem creates dots from a prefab, SetFocus marks one as active
 * by swapping its sprite, and Layout centres the row on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class IndicatorView : MonoBehaviour
{
		
		List<GameObject> mLstItem = new List<GameObject> ();
		
		float WITH_ITEM = 24;
		float HEIGHT_ITEM = 24;
		
		float SPACING = 5;
		
		/// <summary>
		/// -1 means no dot has focus.
		/// </summary>
		public int mCurrent = -1;

		void Start ()
		{
				if (mLstItem.Count == 0) {
						mCurrent = -1;
				}
		}

		/// <summary>
		/// Appends to any existing dots rather than replacing them, then focuses and lays out the
		/// whole row.
		/// </summary>
		public void AddItem (int number, int focus)
		{
				for (int i = 0; i < number; i++) {
						Object obj = Resources.Load ("Common/IndicatorItem", typeof(Object));
						GameObject gameObject = NGUITools.AddChild (this.gameObject, (GameObject)obj);
						AssetLoader.GetInstance ().SetImage (gameObject, "SlotMachine Common Atlas", "Dot_D");
						gameObject.transform.localPosition = new Vector2 (0, 0);
						mLstItem.Add (gameObject);
				}
				SetFocus (focus);
				Layout ();
		}

		public void SetFocus (int p)
		{
				// Indices that are out of range or already focused are ignored; the dot that had
				// focus goes back to the inactive sprite.
				if (p < 0 || p >= mLstItem.Count || p == mCurrent) {
						return;
				}
				if (mCurrent >= 0 && p < mLstItem.Count) {
						mLstItem [mCurrent].GetComponent<UISprite> ().spriteName = "Dot_D";
				}
				mLstItem [p].GetComponent<UISprite> ().spriteName = "Dot_A";
				mCurrent = p;
		}

		void Layout ()
		{
				if (mLstItem.Count <= 1) {
						return;
				}

				// With 3 dots the total width is 3*24 + 2*5 = 82 and startX is -38.5, which gives
				// x = -38.5, -9.5 and 19.5; a single dot stays at 0.
				float totalWidth = mLstItem.Count * WITH_ITEM + (mLstItem.Count - 1) * SPACING;
				float startX = -totalWidth / 2 + SPACING / 2;

				foreach (GameObject item in mLstItem) {
						item.transform.localPosition = new Vector2 (startX, 0);
						startX += WITH_ITEM + SPACING;
				}
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
