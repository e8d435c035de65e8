/*
 * Shows a horizontal carousel of slot events, one prefab per event placed WIDTH_EVENT apart, with
 * a page indicator. Start caches the scroll view, its starting position and the panel's view
 * width, and the page math relies on all three. While no drag is in progress, Update moves one
 * page every TIME_DELAY seconds, bouncing between the two ends. A drag pauses this timer, and on
 * release GoPage snaps to a page using a quarter-width threshold.
 */
using System.Collections.Generic;
using UnityEngine;
public class BoxEventScript : MonoBehaviour {
	private float WIDTH_EVENT = 230;

	public GameObject goIndicator;
	public GameObject goScroll;
	private UIScrollView mScroll;
	private float SPACING = 0;

	Vector3 startingScrollPosition;
	float wScroll;
	private List<SlotEvent> mLstEvent = new List<SlotEvent>();
	float mXStarted;
	int numberPage;
	bool onDrag;
	/// <summary>
	/// Direction of automatic paging: true steps to higher pages, false to lower ones.
	/// </summary>
	bool onNext = true;

	int TIME_DELAY = 3;
	float runTime;
	// Use this for initialization
	void Start () {
		mScroll = goScroll.GetComponent<UIScrollView>();
		mScroll.onDragStarted = ScrollOnDragStarted;
		mScroll.onDragFinished = ScrollOnDragEnded;

		startingScrollPosition = mScroll.panel.cachedTransform.localPosition;
		UIPanel panel = goScroll.GetComponent<UIPanel>();
		wScroll = panel.GetViewSize().x;
	}

	public void SetListEvent(List<SlotEvent> lst) {
		if (lst == null) {
			return;
		}
		mLstEvent = lst;
		// numberPage caps how far GoPage may advance after a drag.
		numberPage = mLstEvent.Count;
		InitEvent();
	}

	private void InitEvent() {
		UIScrollView scroll = goScroll.GetComponent<UIScrollView>();
		float XpadddingLeft = 0;
		float YTop = 0;
		// Events are laid out left to right; with WIDTH_EVENT 230 and SPACING 0, the third event
		// sits at x = 460.
		foreach (SlotEvent info in mLstEvent) {
			Object prefab = Resources.Load("SlotMachine/SlotEventView", typeof(Object));
			GameObject go = NGUITools.AddChild(goScroll, (GameObject)prefab);
			go.transform.localPosition = new Vector2(XpadddingLeft, YTop);
			XpadddingLeft += WIDTH_EVENT + SPACING;
			go.GetComponent<SlotEventView>().SetSlotEvent(info);
		}
		// The indicator is filled only when there is more than one page.
		if (mLstEvent.Count > 1) {
			goIndicator.GetComponent<IndicatorView>().AddItem(mLstEvent.Count, 0);
		}
	}

	void Update() {
		if (onDrag) {
			return;
		}

		// runTime adds up frame time; once it reaches TIME_DELAY it resets and the carousel moves
		// one page.
		if (runTime < TIME_DELAY) {
			runTime += Time.deltaTime;
		}
		else {
			runTime = 0;
			AutoNextPage();
		}
	}

	void ScrollOnDragEnded() {
		GoPage();
		onDrag = false;
	}

	void ScrollOnDragStarted() {
		mXStarted = mScroll.transform.localPosition.x;
		runTime = 0;
		onDrag = true;
	}

	void AutoNextPage() {
		if (mLstEvent == null || mLstEvent.Count <= 1) {
			return;
		}
		float XX = mScroll.transform.localPosition.x;
		// The current page is the panel offset divided by the view width, truncated; for example,
		// x = -500 with a width of 230 gives page 2.
		int page = Mathf.Abs((int)(mScroll.transform.localPosition.x / (int)wScroll));
		// Ping-pong paging: at the last page the direction flips and it steps back, and at page 0
		// it flips and steps forward, so three events cycle 0,1,2,1,0,1.
		if (onNext) {
			if (page < mLstEvent.Count - 1) {
				page++;
			}
			else {
				onNext = false;
				page--;
			}
		}
		else {
			if (page >= 1) {
				page--;
			}
			else {
				onNext = true;
				page++;
			}
		}

		int XPad = Mathf.Abs((int)(mScroll.transform.localPosition.x % (int)wScroll));
		// The target offset is the page number times the negative width, measured from the
		// starting position; SpringPanel eases the panel there.
		Vector3 aDict = new Vector3(page * -wScroll - SPACING, 0, 0);
		SpringPanel.Begin(mScroll.panel.cachedGameObject, startingScrollPosition + aDict, 10);
		goIndicator.GetComponent<IndicatorView>().SetFocus(page);

	}

	void GoPage() {
		float XX = mScroll.transform.localPosition.x;
		int page = Mathf.Abs((int)(mScroll.transform.localPosition.x / (int)wScroll));
		int XPad = Mathf.Abs((int)(mScroll.transform.localPosition.x % (int)wScroll));

		// XPad is how far the panel sits past the current page boundary. A leftward drag advances
		// only past a quarter width and never beyond the last page; any other drag advances when
		// less than a quarter width remains to the next boundary.
		if (XX < mXStarted) {//scroll next
			if (XPad > wScroll / 4 && page < numberPage - 1) {
				page++;
			}
		}
		else {
			if ((wScroll - XPad) < wScroll / 4) {
				page++;
			}
		}
		Vector3 aDict = new Vector3(page * -wScroll - SPACING, 0, 0);
		SpringPanel.Begin(mScroll.panel.cachedGameObject, startingScrollPosition + aDict, 10);
		goIndicator.GetComponent<IndicatorView>().SetFocus(page);

	}
}
