/*
 * Drives a pop effect through the object's TweenScale: a scale-up to 1.5x or 2x, a three-second
 * hold, then a scale back down to 1. Scale stores each target in nextTo, and OnScaleDone reads
 * mState to decide whether to schedule the scale-down.
 */
using UnityEngine;
using System.Collections;

public class ScaleAnimationScript : MonoBehaviour {
	private const int SCALE_UP = 1;
	private const int SCALE_DOWN = 2;

	private int mState;
	private Vector2 nextTo = new Vector2(1, 1);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void StartAnim() {

	}

	public void ScaleUp15(){
		mState = SCALE_UP;
		Scale(new Vector2(1,1), new Vector2(1.5f,1.5f));
	}

	public void ScaleUp(){
		mState = SCALE_UP;
		Scale(new Vector2(1,1), new Vector2(2,2));
	}

	public void ScaleDown(){
		mState = SCALE_DOWN;
		Scale(nextTo, new Vector2(1,1));
	}

	/// <summary>
	/// Resets the tween and pins the scale to the last target. Only after a scale-up does it start
	/// Delay, which calls ScaleDown three seconds later, going from nextTo back to 1.
	/// </summary>
	public void OnScaleDone(){
		TweenScale tween = GetComponent<TweenScale>();
        tween.ResetToBeginning();
        transform.localScale = nextTo;

        switch (mState) {
            case SCALE_UP:

                StartCoroutine(Delay(3f));
                break;
            case SCALE_DOWN:
                break;
        }
		transform.localScale = new Vector3(nextTo.x,nextTo.y,0);
	}

	IEnumerator Delay(float time) {
		yield return new WaitForSeconds (time);
		ScaleDown ();
	}

	private void Scale(Vector2 from, Vector2 to){
		TweenScale tween = GetComponent<TweenScale>();
		tween.from = from;
		tween.to = to;
		tween.duration = 0.5f;
		nextTo = to;
		tween.PlayForward();
	}
}
