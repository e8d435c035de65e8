// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale): run frame by frame in Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void PlayForward()
	{
		enabled = true;
		Sample(tweenFactor);
	}

	public void ResetToBeginning()
	{
		tweenFactor = 0f;
		Sample(tweenFactor);
	}

	public void Sample(float factor) { OnUpdate(factor); }

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0f ? Time.deltaTime / duration : 1f));
		Sample(tweenFactor);
		if (tweenFactor != 1f) return;
		// Disabled first, so an onFinished handler may play the tween again.
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	// The alpha of the object's widget or panel.
	public float value {
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float f) { value = from + (to - from) * f; }

	// Fades the object's widget or panel from its current alpha to the given one.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = go.GetComponent<TweenAlpha>();
		t.from = t.value;
		t.to = alpha;
		t.duration = duration;
		t.tweenFactor = 0f;
		t.PlayForward();
		return t;
	}
}
