/*
 * Runs two concentric wheels from data cached in RallatorContext.mQuayInfo: an inner wheel of
 * currency amounts and an outer ring of VIP ranges with multipliers. At start the inner pieces are
 * built and the outer ring is turned to the sector matching the player's VIP level. Each wheel has
 * its own angle, speed, acceleration and time, accelerates, coasts above a speed threshold, and
 * then decelerates onto its own result index once that index is set. StartQuay requests a result
 * and starts the inner wheel only.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelScriptOlder : MonoBehaviour {
	
	float    mCurrentAngle;
    bool     mOnQuay;
    float    x0;      // initial angle
    float    w0;   // initial angular velocity
    float    a = 200;  // angular acceleration
    private float DEFAULT_A = 200;
    float    w;   // angular velocity
    float    t;                // time
    float    mSToStop;
    bool     mOnStop;

    /// <summary>
    /// The fields from here on mirror the inner wheel's state for the outer ring.
    /// </summary>
    float    mOutsideCurrentAngle;
    bool     mOutsideOnQuay;
    float    xOutside0;      // initial angle
    float    wOutside0;   // initial angular velocity
    float    aOutside = 200;  // angular acceleration
    private float DEFAULT_OUTSIDE_A = 20;
    float    wOutside;   // angular velocity
    float    tOutside;                // time
    float    mOutsideSToStop;
    bool     mOutsideOnStop;
    public GameObject goWheel;
    public GameObject goOutsideWheel;
    public int result = -1;
    public int resultOutside = -1;

    
    void Start () {
        InitWheelPiece();
        InitWheelOutside();
    }

    private void InitWheelOutside() {
        // lstValueOutside is read in groups of three: minimum VIP, maximum VIP and multiplier. A
        // list of 15 values therefore gives 5 sectors, each labelled "X" plus the multiplier and
        // "(Vip min - max)".
        for (int i = 0; i < RallatorContext.GetInstance().mQuayInfo.lstValueOutside.Count / 3; i++) {
            GameObject.Find("OutsideWheel/Sprite_" + i +  "/LabelX")
            .GetComponent<UILabel>().text = "X" + RallatorContext.GetInstance().mQuayInfo.lstValueOutside[3 * i + 2];
                GameObject.Find("OutsideWheel/Sprite_" + i + "/LabelR")
            .GetComponent<UILabel>().text = "(Vip "+ RallatorContext.GetInstance().mQuayInfo.lstValueOutside[3 * i]
                                        + " - " + RallatorContext.GetInstance().mQuayInfo.lstValueOutside[3 * i + 1] + ")" ;
        }

        // Picks the first range that contains the player's VIP level; if none matches, sector 0 is
        // used.
        int vip = RallatorContext.GetInstance().mInfo.vipLevel;
        int currentIndex = 0;
        for (int i = 0; i < RallatorContext.GetInstance().mQuayInfo.lstValueOutside.Count / 3; i++) {
            if (vip >= RallatorContext.GetInstance().mQuayInfo.lstValueOutside[3 * i] && 
                vip <= RallatorContext.GetInstance().mQuayInfo.lstValueOutside[3 * i + 1]) {
                    currentIndex = i;
                    break;
                }
        }

        // Sector width is fixed at 72 degrees here, so index 2 turns the ring to 144 degrees.
        float degree = currentIndex * 360 / 5f;
        goOutsideWheel.transform.rotation = Quaternion.Euler(0,0, degree);
        Debug.Log("---------current vip =" + currentIndex);
    }

    private void InitWheelPiece() {
        List<string> list = new List<string>();
        // Each inner amount is formatted as currency before it becomes a piece label.
        for (int i = 0; i < RallatorContext.GetInstance().mQuayInfo.lstValueInside.Count; i++) {
            list.Add(RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mQuayInfo.lstValueInside[i]));
        }

        float degree = 360f / list.Count;
        float nextStartDegree = 0;
        Debug.Log("default degree = " + degree);
        for (int i = 0; i < list.Count; i++) {
            UnityEngine.Object obj = (UnityEngine.Object)Resources.Load("Roulette/WheelPiece", typeof(UnityEngine.Object));
            GameObject goPiece = NGUITools.AddChild(goWheel, (GameObject)obj);
            goPiece.transform.Find("Label").gameObject.GetComponent<UILabel>().text = list[i];
            if ((i) % 2 == 1) {
                goPiece.GetComponent<UISprite>().spriteName = "quay_layer_01";
            }
            goPiece.transform.rotation = Quaternion.Euler(0, 0, nextStartDegree);
            nextStartDegree -= degree;
        }
    }

    
	
	void Update () {
    
        if (mOnQuay) {
            quay(Time.deltaTime);
        }

        if (mOutsideOnQuay) {
            quayOutside(Time.deltaTime);
        }
    }

	void quay(float deltaTime)
    {   
        t += deltaTime;

        w = w0 + a*t;
        if(w > 300 && !mOnStop && result != -1) {
            // Sector size follows the number of inner values; for example, 12 values give 30
            // degrees per sector.
            float goal = 360f / RallatorContext.GetInstance().mQuayInfo.lstValueInside.Count;        

            CalculateToStopByTarget(result * goal); 
        } else if (mOnStop && w <= 0) {
            Debug.Log("T = " + t + "   " + mCurrentAngle);
            mOnQuay = false;
            t = 0;
            x0 = mCurrentAngle;
        } else {
            // Above 300 degrees per second with no result yet, the wheel coasts: acceleration is
            // zeroed and the motion is re-based at the current angle and speed.
            if (w > 300 && !mOnStop) {
                a = 0;
                w0 = w;
                x0 = mCurrentAngle;
                t = deltaTime;
            }
            mCurrentAngle = x0 + w0 * t + a*t*t/2;
            goWheel.transform.rotation = Quaternion.Euler(0,0,mCurrentAngle);
        }
        
    }

	void CalculateToStopByTarget(float degree)
    {   
        mOnStop = true;
        w0 = w;
        int numberCircle = (int)mCurrentAngle / 360;
        // Three full turns before the target. At 500 degrees with a 90-degree target this is 4 ×
        // 360 - 500 + 90 = 1030, ending at 1530, which is 90 modulo 360.
        mSToStop = (numberCircle + 3) * 360 - mCurrentAngle + degree;
        x0 = mCurrentAngle;
        float t = 2 * mSToStop /w0;
        // Equals -w0² / (2s), the constant deceleration that brings the wheel to rest exactly on
        // the target.
        a = 2 * (mSToStop - w0 * t)/(t*t);
        this.t = 0;
    }

    void quayOutside(float deltaTime)
    {   
        tOutside += deltaTime;

        wOutside = wOutside0 + aOutside*tOutside;
        // The outer ring starts stopping once it is above 100 degrees per second and its result is
        // set.
        if(wOutside > 100 && !mOutsideOnStop && resultOutside != -1) {
            // One sector per triple in lstValueOutside.
            float goal = 360f / (RallatorContext.GetInstance().mQuayInfo.lstValueOutside.Count / 3);
            
            CalculateOutsideToStopByTarget(resultOutside * goal); 
        } else if (mOutsideOnStop && wOutside <= 0) {
            
            mOutsideOnQuay = false;
            tOutside = 0;
            xOutside0 = mOutsideCurrentAngle;
        } else {
            if (wOutside > 100 && !mOutsideOnStop) {
                aOutside = 0;
            }
            mOutsideCurrentAngle = xOutside0 + wOutside0 * tOutside + aOutside*tOutside*tOutside/2;
            goOutsideWheel.transform.rotation = Quaternion.Euler(0,0,mOutsideCurrentAngle);
        }
    }

    void CalculateOutsideToStopByTarget(float degree)
    {   
        mOutsideOnStop = true;
        wOutside0 = wOutside;
        int numberCircle = (int)mOutsideCurrentAngle / 360;
        // Two full turns for the outer ring, against three for the inner wheel.
        mOutsideSToStop = (numberCircle + 2) * 360 - mOutsideCurrentAngle + degree;
        xOutside0 = mOutsideCurrentAngle;
        float t = 2 * mOutsideSToStop / wOutside0;
        aOutside = 2 * (mOutsideSToStop - wOutside0 * t)/(t*t);
        this.tOutside = 0;
    }

	public void StartQuay()
    {
        // Both wheels must be at rest before a new spin can start.
        if (mOnQuay || mOutsideOnQuay) return;

        // Both results are cleared, so neither wheel stops until new values are written.
        result = -1;
        resultOutside = -1;
        RallatorContext.GetInstance().session.GetQuay();
        // Only the inner wheel's motion is reset and started here.
        w0 = 0;
        w = 0;
        t = 0;
        a = DEFAULT_A;
        mSToStop = 0;
        mOnStop = false;
        mOnQuay = !mOnQuay;
    }
}
