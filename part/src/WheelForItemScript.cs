/*
 * Spins an item wheel whose pieces are built from a list of labels. StartQuay asks the session for
 * a result and starts the wheel accelerating, and Update advances the angle every frame. Above 500
 * degrees per second the wheel coasts until another script writes result. A deceleration is then
 * computed so the wheel comes to rest on that piece, and on stopping it calls ShowMessageGift on
 * the WheelGameForItemScript attached to "UI Root".
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelForItemScript : MonoBehaviour {
	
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
    public GameObject goWheel;
    public int result = -1;
    public int numberQuay;

    void Start () {
    }

    public void InitWheelPiece(List<string> list) {
        // Pieces are spaced evenly, piece i rotated to -i × 360 / Count degrees; odd pieces use an
        // alternate sprite.
        float degree = 360f / list.Count;
        float nextStartDegree = 0;
        for (int i = 0; i < list.Count; i++) {
            UnityEngine.Object obj = (UnityEngine.Object)Resources.Load("MiniGame/WheelPiece", typeof(UnityEngine.Object));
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
    }

	void quay(float deltaTime)
    {   
        t += deltaTime;

        w = w0 + a*t;
        if(w > 500 && !mOnStop && result != -1) {
            // Sector size is fixed at 22.5 degrees, which matches 16 pieces.
            float goal = 360f / 16;        

            CalculateToStopByTarget(result * goal); 
        } else if (mOnStop && w <= 0) {
            mOnQuay = false;
            t = 0;
            x0 = mCurrentAngle;
            GameObject.Find("UI Root").GetComponent<WheelGameForItemScript>().ShowMessageGift();
        } else {
            // Coasting re-bases the motion at the current angle and speed, so the formula below
            // continues without a jump.
            if (w > 500 && !mOnStop) {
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
        Debug.Log("CalculateToStopByTarget " +  degree + " " + mCurrentAngle);
        // Distance to travel: back to the start of the current turn, then ten full turns, then the
        // target offset. At 1000 degrees with result 3 (67.5) this is 12 × 360 - 1000 + 67.5 =
        // 3387.5, ending at 4387.5, which is 67.5 modulo 360.
        mSToStop = (numberCircle + 10) * 360 - mCurrentAngle + degree;
        Debug.Log("CalculateToStopByTarget " +  degree + " " + mCurrentAngle + "   " + mSToStop);
        x0 = mCurrentAngle;
        float t = 2 * mSToStop /w0;
        // With t = 2s / w0 this equals -w0² / (2s), the constant deceleration that reaches zero
        // speed exactly after s degrees. With w0 = 600 and the numbers above it is about -53.1,
        // over roughly 11.3 s.
        a = 2 * (mSToStop - w0 * t)/(t*t);
        this.t = 0;
    }

	public void StartQuay()
    {
        if (mOnQuay || numberQuay <= 0) return;
        // Cleared so the wheel keeps coasting until the result event sets it again.
        result = -1;
        RallatorContext.GetInstance().session.GetNapQuayResult();
        w0 = 0;
        w = 0;
        t = 0;
        a = DEFAULT_A;
        mSToStop = 0;
        mOnStop = false;
        mOnQuay = !mOnQuay;
    }
}
