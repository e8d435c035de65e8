/*
 * Shows a timed popup whose progress bar fills with the elapsed share of a total time and closes
 * itself once that time is reached. SetInfo starts the countdown, and Update advances it only
 * while onRun is set.
 */
using UnityEngine;

public class PanelWait : PopupBase {

    public GameObject goProress;
    public GameObject goTitle;
    
    float mTotalTime;
    float mRemainTime;
    float mCountTime;
    bool onRun;

    public PanelWait()
    {
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	    if(onRun)
        {
            mCountTime += Time.deltaTime;
            // After closing, onRun is cleared so Update stops counting.
            if(mCountTime >= mTotalTime)
            {
                this.ClosePopup();
                onRun = false;

            }else{
                float value = mCountTime/mTotalTime;
                goProress.GetComponent<UIProgressBar>().value = value;
            }
            
        }
	}

    public void SetInfo(long timetotal, long timereamin, string title)
    {
        goTitle.GetComponent<UILabel>().text = title;
        mTotalTime = timetotal;
        mRemainTime = timereamin;
        // Starting from elapsed time lets the bar resume mid-way: total 10 and remaining 4 start
        // the count at 6, so the bar shows 0.6.
        mCountTime = mTotalTime - mRemainTime;
        if(mTotalTime <= 0 || timereamin <= 0)
        {
            this.ClosePopup();
        }else
        {
            onRun = true;
        }
    }
}
