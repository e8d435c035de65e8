/*
 * Shows a banner that slides into view, scrolls its label sideways if the text is wider than its
 * clipping panel, then slides out and destroys itself. SetText sets up the scroll state and both Y
 * positions and then calls Show, so it must run first. Update steps through wait, scroll and wait
 * before calling Hide. Text that fits is hidden after TIME_LIVE instead.
 */
using UnityEngine;

public class PanelMarqueeText : MonoBehaviour
{
	private const float TIME_DELAY_START = 2.0f;
	private const float TIME_DELAY_END = 2.0f;
	private const int STATE_DELAY_START = 1;
	private const int STATE_SCROLL = 2;
	private const int STATE_DELAY_END = 3;

	/// <summary>
	/// The live-time count also runs before SetText is called, because mNeedScroll starts out
	/// false.
	/// </summary>
	private const float TIME_LIVE = 6.0f;
	private float mWidthScroll;
	private bool mNeedScroll = false;
	private float scrollSpeed = 80;
	private float mTmpTime;
	private float mLiveTime;
	private int mState = -1;

	private GameObject goText;

	private bool mOnShow = true;

	private float startY;
	private float endY;

	public void SetText (string text)
	{
		UILabel label = transform.Find ("PanelClip/LabelText").GetComponent<UILabel> ();
		label.text = text;
		UIPanel panel = transform.Find ("PanelClip").GetComponent<UIPanel> ();

		float widthPanel = panel.width;
		float widthText = label.width;

		if (widthPanel >= widthText) {
			mNeedScroll = false;
		} else {
			mNeedScroll = true;
			mWidthScroll = widthText - widthPanel;

			goText = transform.Find ("PanelClip/LabelText").gameObject;
			// The label starts at x = mWidthScroll / 2. For example, a 400-wide panel with
			// 600-wide text gives mWidthScroll 200 and a start x of 100.
			goText.transform.localPosition = new Vector2 (mWidthScroll / 2, goText.transform.localPosition.y);
			mState = STATE_DELAY_START;
			mTmpTime = 0.0f;
		}

		// Y positions assume a screen 1280 units wide. At a 16:9 aspect the height is 720, so
		// startY is 410 and endY is 332.
		float ScreenSizeY = 1280f / UICamera.mainCamera.aspect;
		Debug.Log ("RunMarqueeText =" + ScreenSizeY);
		startY = ScreenSizeY / 2 + 50;
		endY = ScreenSizeY / 2 - 28;

		Show ();
	}

	public void ButtonCloseClick ()
	{
		Hide ();
	}

	public void Update ()
	{
		if (mNeedScroll) {
			switch (mState) {
			case STATE_DELAY_START:
				mTmpTime = mTmpTime + Time.deltaTime;
				if (mTmpTime > TIME_DELAY_START) {
					mState = STATE_SCROLL;
					mTmpTime = 0.0f;
				}
				break;

			case STATE_SCROLL:
				Vector3 currentPos = goText.transform.localPosition;
				float posX = currentPos.x - Time.deltaTime * scrollSpeed;
				Vector3 moveTo = new Vector3 (posX, currentPos.y, currentPos.z);
				goText.transform.localPosition = moveTo;
				// Scrolling ends once x is 10 units past -mWidthScroll / 2. From x = 100 that is a
				// 210-unit trip, about 2.6 seconds at 80 units per second.
				if (posX < -(mWidthScroll / 2 + 10)) {
					mState = STATE_DELAY_END;
					mTmpTime = 0.0f;
				}
				break;

			case STATE_DELAY_END:
				mTmpTime = mTmpTime + Time.deltaTime;
				if (mTmpTime > TIME_DELAY_END) {
					mState = -1;
					Hide ();
				}
				break;
			}
		} else {
			mLiveTime = mLiveTime + Time.deltaTime;
			if (mLiveTime > TIME_LIVE) {
				Hide ();
			}
		}
	}

	public void Show ()
	{
		mOnShow = true;
		// Show and Hide replay the same tween with from and to swapped, so mOnShow is what tells
		// OnMoveDone which slide has just ended.
		TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition> ();
		tweenPosition.from = new Vector2 (0, startY);
		tweenPosition.to = new Vector2 (0, endY);
		tweenPosition.duration = 0.3f;
		tweenPosition.PlayForward ();
	}

	public void Hide ()
	{
		mOnShow = false;
		TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition> ();
		tweenPosition.from = new Vector2 (0, endY);
		tweenPosition.to = new Vector2 (0, startY);
		tweenPosition.duration = 0.3f;
		tweenPosition.PlayForward ();
	}

	public void OnMoveDone ()
	{
		// The tween is reset for reuse. A hidden banner is then destroyed, and a shown one is
		// placed at endY.
		TweenPosition tweenPosition = gameObject.GetComponent<TweenPosition> ();
		tweenPosition.ResetToBeginning ();

		if (!mOnShow) {
			Destroy (gameObject);
		} else {
			gameObject.transform.localPosition = new Vector2 (0, endY);
		}
	}
}
