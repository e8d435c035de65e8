/*
 * Scrolls text messages one at a time across a clipped panel. RunText picks the next message,
 * taking priority messages first until that list is used up. SetText places the label at the right
 * edge, and Move tweens it past the left edge. OnMoveDone resets the tween and calls RunText
 * again, so the messages keep looping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeMessageScript : MonoBehaviour
{
		private float scrollSpeed = 160f;
		private float endX = 0;
		private float startX = 420f;
		public GameObject goText; 
		public List<string> mLstDefaultMessage = new List<string>();
		private float mWidthScroll = 0f; 
		public List<string> mLstPiorityMessage = new List<string>();
		private int indexDefault = 0;
		private int indexPiority = 0;
		private bool onpiority = false;
		private int countpiority = 0;

		public void Start ()
		{
				Debug.Log ("HomeMessageScript Start");
				mLstDefaultMessage = new List<string> ();
				mLstDefaultMessage.Add ("Chào mừng bạn đến với GAME");
				// Start replaces the list, so any messages added through AddMessage before Start
				// runs are lost.
				mLstDefaultMessage.Add ("Chơi lớn trúng lớn, kết bạn thêm vui, nhận quà liền tay!");
		}
		
		public void AddMessage (List<string> lstMess)
		{
				mLstDefaultMessage.AddRange (lstMess);
		}
		
		public void AddPiorityMessage (List<string> lstMess)
		{				
				// Turns on priority mode; indexPiority is not reset here, so it goes back to 0
				// only after the list runs out and is cleared.
				mLstPiorityMessage.AddRange (lstMess);
				countpiority = 0;
				onpiority = true;
		}
		
		IEnumerator RunText (float delay)
		{
				yield return new WaitForSeconds (delay);
				
				if (onpiority && mLstPiorityMessage.Count > 0) {
						if (indexPiority >= mLstPiorityMessage.Count) {
								indexPiority = 0;
								onpiority = false;
								mLstPiorityMessage.Clear ();
								// Once the priority list is used up, the default messages start
								// again at once, with no delay.
								StartCoroutine (RunText (0));
						} else {
								SetText (mLstPiorityMessage [indexPiority]);
								indexPiority++;
						}
				} else {
						if (indexDefault >= mLstDefaultMessage.Count) {
								indexDefault = 0;
								// Wrapping past the last default message also gives
								// RallatorContext's lstHomeMsg a new empty list.
								RallatorContext.GetInstance ().lstHomeMsg = new List<string> ();
						} 
						SetText (mLstDefaultMessage [indexDefault]);
						indexDefault++;
				}
		}
	
		public void SetText (string text)
		{
				goText.transform.localPosition = new Vector2 (startX, goText.transform.localPosition.y);
				
				UILabel lb = transform.Find ("PanelClip/LabelText").GetComponent<UILabel> ();
				lb.text = text;
				
				// endX sets the label's end point startX to the left of centre, less its width. A
				// 300-wide label gives endX = -720, and Move turns the 1140-unit span at 160 units
				// per second into 7.125 seconds.
				endX = -startX - goText.GetComponent<UIWidget> ().localSize.x;
				UIPanel panelClip = transform.Find ("PanelClip").GetComponent<UIPanel> ();
				
				Move ();
		}

		public void Move ()
		{
				float duration = -(endX - startX) / scrollSpeed;
				TweenPosition tween = goText.GetComponent<TweenPosition> ();
				tween.from = new Vector2 (startX, goText.transform.localPosition.y);
				tween.to = new Vector2 (endX, goText.transform.localPosition.y);
				tween.duration = duration;
				tween.PlayForward ();
		}

		public void Update ()
		{
		}

		public void OnMoveDone ()
		{
				TweenPosition tween = goText.GetComponent<TweenPosition> ();
				tween.ResetToBeginning ();
				goText.GetComponent<UILabel>().text = string.Empty;
				StartCoroutine(RunText(0));
		}
}
