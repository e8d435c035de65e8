// Stands in for NGUI's UIPanel, UIScrollView and SpringPanel: a panel's view, and content moved by drags and springs.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public int depth;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	// The panels do not clip, so the view is the screen.
	public Vector2 GetViewSize() { return new Vector2(Screen.width, Screen.height); }
	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragStarted, onDragFinished;
	UIPanel mPanel;
	Vector3 mStartPos;
	bool mDragging;

	public UIPanel panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel>();
				mStartPos = transform.localPosition;
			}
			return mPanel;
		}
	}

	void Awake() { UIPanel p = panel; }

	// Puts the content back where it started (its top).
	public void ResetPosition()
	{
		UIPanel p = panel;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPos;
	}

	void OnDrag(Vector2 delta)
	{
		if (!mDragging) {
			mDragging = true;
			if (onDragStarted != null) onDragStarted();
		}
		UIPanel p = panel;
		transform.localPosition = transform.localPosition + (Vector3)delta;
	}

	void OnPress(bool pressed)
	{
		if (pressed || !mDragging) return;
		mDragging = false;
		if (onDragFinished != null) onDragFinished();
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		// Only a SpringPanel already on the object is used here, whereas NGUI's Begin adds one
		// when the object has none.
		SpringPanel sp = go.GetComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		Vector3 next = Vector3.Lerp(pos, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
		if (Vector3.Distance(next, target) < 0.1f) {
			next = target;
			enabled = false;
		}
		GetComponent<UIPanel>();
		transform.localPosition = next;
	}
}
