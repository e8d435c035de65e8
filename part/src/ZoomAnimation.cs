/*
 * Pulses the object's scale between 1 and 1.5 through a TweenScale on the same object, with
 * OnScaleDone turning each finished tween into the opposite one. After TIME_STOP seconds, or
 * StopAnim, the chain ends on a shrink so the object rests at scale 1.
 */
using UnityEngine;

public class ZoomAnimation : MonoBehaviour
{
    const int SCALE_UP = 1;
    const int SCALE_DOWN = 2;

    private int mState = 0;
    private Vector2 nextTo = new Vector2(1.0f, 1.0f);

    private bool mStop = false;
    private float TIME_STOP = 8.0f;
    private float countTimeToStop = 0.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!mStop)
        {
            countTimeToStop += Time.deltaTime;
            // Only sets the flag; the running tween finishes and OnScaleDone picks the last step.
            if (countTimeToStop > TIME_STOP)
            {
                mStop = true;
            }
        }
    }

    public void StopAnim()
    {
        mStop = true;
    }

    public void StartAnim()
    {
        countTimeToStop = 0.0f;
        mStop = false;
        ScaleUp();
    }

    public void ScaleUp()
    {
        mState = SCALE_UP;
        Scale(new Vector2(1.0f, 1.0f), new Vector2(1.5f, 1.5f));
    }

    public void ScaleDown()
    {
        mState = SCALE_DOWN;
        // Starts from nextTo, 1.5 after a grow, so the shrink continues from where the grow ended.
        Scale(nextTo, new Vector2(1.0f, 1.0f));
    }

    public void OnScaleDone()
    {
        TweenScale mTweenScale = this.GetComponent<TweenScale>();
        mTweenScale.ResetToBeginning();
        // Snaps to the finished tween's target so each swing starts from an exact value.
        transform.localScale = nextTo;
        if (!mStop)
        {
            switch (mState)
            {
                case SCALE_UP:
                    ScaleDown();
                    break;
                case SCALE_DOWN:
                    ScaleUp();
                    break;
            }
        }
        else
        {
            switch (mState)
            {
                case SCALE_UP:
                    ScaleDown();
                    break;
                case SCALE_DOWN:
                    mStop = true;
                    break;
            }
        }
    }

    void Scale(Vector2 from, Vector2 to)
    {
        TweenScale mTweenScale = this.GetComponent<TweenScale>();
        mTweenScale.from = from;
        mTweenScale.to = to;
        mTweenScale.duration = 0.3f;
        // Kept so OnScaleDone and ScaleDown know where this tween ends.
        nextTo = to;
        mTweenScale.PlayForward();
    }
}
