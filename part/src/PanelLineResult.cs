/*
 * Draws slot pay lines over the reels, either as a short one-line preview or as the winning lines
 * of a spin with their payouts. Both SetLineDemo and SetPayLine look up Box/Line1 to Box/Line20
 * and give each one the line sprite of the current game. Update counts down a preview and then
 * calls ClosePopup, which fades the Box out and sets the inherited mDestroy flag.
 */
using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

public class PanelLineResult : PopupBase
{
		/// <summary>
		/// True only between a valid SetLineDemo call and the moment the timer passes DEMO_TIME
		/// (1.2 seconds).
		/// </summary>
		private bool onDemo;
		private float DEMO_TIME = 1.2f;
		private float runTime;
		private List<GameObject> mLstPayLines = new List<GameObject> ();

		// Use this for initialization
		void Start ()
		{
	
		}

		// Update is called once per frame
		void Update ()
		{
				if (onDemo) {
						runTime += Time.deltaTime;
						// Uses a strict greater-than, so the popup closes on the first frame after
						// 1.2 seconds have passed.
						if (runTime > DEMO_TIME) {
								onDemo = false;
								ClosePopup ();
						}
				}
		}

		public void SetLineDemo (int index)
		{
				// Line objects are looked up and skinned only once, and later previews reuse them.
				if (mLstPayLines.Count == 0) {
						for (int i=0; i<20; i++) {
				
								GameObject tran = gameObject.transform.Find ("Box/Line" + (i + 1)).gameObject;
								mLstPayLines.Add (tran);
								
								if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
								{
									AssetLoader.GetInstance().SetImage(tran, "CandyLinesAtlas", "wl"+ (i +1));
								}
								else
								{
									AssetLoader.GetInstance().SetImage(tran, "SlotMachineLinesAtlas", "Line" + ((i+1) > 9 ? ((i+1)+"") : "0"+ (i+1) ));
								}
						}
				}
				
				// Every line and money label is hidden first, so one preview never leaves the
				// previous line visible.
				foreach(GameObject item in mLstPayLines) {
						item.SetActive (false);
						item.transform.Find ("LabelMoney").gameObject.SetActive (false);
				}

				// An out-of-range index leaves all lines hidden and starts no timer, so the panel
				// stays open until something else closes it.
				if (index >= 0 && index < mLstPayLines.Count) {
						onDemo = true;
						mLstPayLines [index].SetActive (true);
						runTime = 0;
				}
		}

		public void SetPayLine (List<PayWin> mPays)
		{

				// Appends the twenty lines on each call without clearing the list. The first
				// twenty entries are the Box lines in order, so pay.index still selects the right
				// line.
				for (int i=0; i<20; i++) {
			
						GameObject tran = gameObject.transform.Find ("Box/Line" + (i + 1)).gameObject;
						mLstPayLines.Add (tran);
						
						if(RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle"))
						{
							AssetLoader.GetInstance().SetImage(tran, "CandyLinesAtlas", "wl"+ (i +1));
						}
						else
						{
							AssetLoader.GetInstance().SetImage(tran, "SlotMachineLinesAtlas", "Line" + ((i+1) > 9 ? ((i+1)+"") : "0"+ (i+1) ));
						}
				}

				// Each PayWin index is zero-based and must be under 20. The matching line shows
				// its LabelMoney as "+" and the formatted amount.
				foreach(PayWin pay in mPays) {

						mLstPayLines [pay.index].SetActive (true);
                        mLstPayLines[pay.index].transform.Find("LabelMoney").gameObject.SetActive(true); 
                        mLstPayLines [pay.index].transform.Find ("LabelMoney").GetComponent<UILabel> ().text = "+"+ RallatorUtil.FormatCurrency (pay.money);
				}

		}

		public override void ClosePopup ()
		{
				// Fades the Box from full to zero alpha in 0.03 seconds, after setting the
				// inherited mDestroy flag.
				mDestroy = true;
				TweenAlpha tw = gameObject.transform.Find ("Box").GetComponent<TweenAlpha> ();
				tw.from = 1;
				tw.to = 0;
				tw.duration = 0.03f;
				tw.PlayForward ();
		}
}
