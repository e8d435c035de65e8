/*
 * Animates a roulette wheel and ball. Start builds one labelled piece per number in a fixed order,
 * each rotated by an equal share of 360 degrees, and registers this script as each piece's
 * listener. StartQuay marks the winning piece and starts both motions. Each frame, quay and
 * ballquay advance their angles under constant deceleration until speed falls below a threshold,
 * while the ball's radius also shrinks. CheckBallStop and BallStop halt the ball and reparent it
 * to a given object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelScript : MonoBehaviour {
    private float mCurrentAngle;
    private bool mOnQuay;
    private float x0;
    private float w;
    private float t;
    private float mSToStop;
    private bool mOnStop;

    /// <summary>
    /// quay computes speed as w = w0 + a·t and angle as x0 − (w0·t + a·t²/2); with w0 10000 and the
    /// DEFAULT_A of -1000 set by StartQuay, speed drops to 700 after (10000−700)/1000 = 9.3 s.
    /// </summary>
    private float w0 = 10000;
    private float a = 50;
    private float DEFAULT_A = -1000;

    public GameObject goWheel;
    public GameObject goBall;

    //////////////BALL
    private float mBallCurrentAngle;
    private bool mOnBallQuay;
    private float xBall0;
    private float wBall;
    private float tBall;
    int countCham;
    public int result = 5;

    /// <summary>
    /// ballquay uses the same constant-acceleration form; with 300 and the DEFAULT_A_BALL of -20,
    /// ball speed reaches 10 after (300−10)/20 = 14.5 s.
    /// </summary>
    private float wBall0 = 300;
    private float aBall = -50;
    private float DEFAULT_A_BALL = -20;
    private float r_ball_run;
    /// <summary>
    /// The ball starts at this radius, and ballquay shrinks it by 15 units per second.
    /// </summary>
    private float R_BALL = 146;
    bool mOnBallStop = true;

    private List<GameObject> lstPieces = new List<GameObject>();

    void Start() {
        InitWheelPiece();
    }

    public bool CheckBallStop(GameObject go) {
        Debug.Log("CheckBallStop =" + goBall.transform.localPosition.y);
        // Stops only once the radius is 95 or less, which is (146−95)/15 = 3.4 s after a start. It
        // then reparents the ball to go and centres it horizontally, keeping its local y.
        if (r_ball_run <= 95) {
            mOnBallStop = true;
            mOnBallQuay = false;
            tBall = 0;
            xBall0 = mBallCurrentAngle;
            goBall.transform.parent = go.transform;
            goBall.transform.localPosition = new Vector2(0, goBall.transform.localPosition.y);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Performs the same stop and reparenting as CheckBallStop, but without the radius check.
    /// </summary>
    public void BallStop(GameObject go) {
        mOnBallStop = true;
        mOnBallQuay = false;
        tBall = 0;
        xBall0 = mBallCurrentAngle;
        goBall.transform.parent = go.transform;
        goBall.transform.localPosition = new Vector2(0, goBall.transform.localPosition.y);
    }

    private void InitWheelPiece() {
        // Numbers in the order they appear around the wheel; 13 entries give 360/13, about 27.7
        // degrees, per piece, and each piece is rotated that much further in the negative
        // direction.
        List<int> types = new List<int>();
        types.Add(0);
        types.Add(5);
        types.Add(11);
        types.Add(3);
        types.Add(10);
        types.Add(1);
        types.Add(8);
        types.Add(9);
        types.Add(2);
        types.Add(7);
        types.Add(6);
        types.Add(12);
        types.Add(4);

        float degree = 360f / types.Count;
        float y0 = 0;
        for (int i = 0; i < types.Count; i++) {
            Object prefab = Resources.Load("Roulette/WheelPiece", typeof(Object));
            GameObject piece = NGUITools.AddChild(goWheel, (GameObject)prefab);

            piece.transform.Find("Label").gameObject.GetComponent<UILabel>().text = types[i] + "";
            piece.GetComponent<WheelPieceScript>().SetListener(this);
            // StartQuay matches this stored value to find the winning piece.
            piece.GetComponent<WheelPieceScript>().value = types[i];

            piece.transform.rotation = Quaternion.Euler(0, 0, y0);
            y0 -= degree;
            lstPieces.Add(piece);
        }
    }

    // Update is called once per frame
    void Update() {
        if (mOnQuay) {
            quay(Time.deltaTime);
        }
        if (mOnBallQuay) {
            ballquay(Time.deltaTime);
        }
    }

    private void quay(float deltaTime) {
        t += deltaTime;
        // Speed falls linearly; while it is above 700, the angle follows the closed form,
        // subtracted from x0 so the wheel turns negatively. At 700 or below, the wheel halts and
        // x0 keeps the final angle for the next spin.
        w = w0 + a * t;
        if (w > 700) {
            mCurrentAngle = x0 - (w0 * t + a * t * t / 2);
            goWheel.transform.rotation = Quaternion.Euler(0, 0, mCurrentAngle * Mathf.Deg2Rad);

        }
        else {
            mOnStop = true;
            mOnQuay = false;
            t = 0;
            x0 = mCurrentAngle;
        }
        
    }

    /// <summary>
    /// Offsets the wheel angle by result pieces and compares it with the ball angle, both scaled
    /// the same way, returning true when they are within 5. Integer division gives 27 per piece for
    /// 13 pieces, so result 5 offsets by -135.
    /// </summary>
    public bool CheckCham() {
        int nPieces = lstPieces.Count;
        float piece_angle_rad = 360 / nPieces;
        float angle_rad = mCurrentAngle * Mathf.Deg2Rad / 360 + (-piece_angle_rad *result);
        float ball_angle_rad = mBallCurrentAngle * Mathf.Deg2Rad / 360;
        if (Mathf.Abs(angle_rad - ball_angle_rad) < 5) {
            return true;
        }
        return false;
    }

    private void ballquay(float deltaTime) {
        tBall += deltaTime;
        wBall = wBall0 + aBall * tBall;
        r_ball_run -= deltaTime * 15f;
        if (wBall > 10) {
            // The ball angle grows from xBall0 and is placed on a circle of the current radius: at
            // the starting angle 90 and radius 146 this gives (0, 146), matching the start
            // position set in StartQuay.
            mBallCurrentAngle = xBall0 + (wBall0 * tBall + aBall * tBall * tBall / 2);
            float xxx = r_ball_run * Mathf.Cos(mBallCurrentAngle * Mathf.Deg2Rad);
            float yyy = r_ball_run * Mathf.Sin(mBallCurrentAngle * Mathf.Deg2Rad);
            goBall.transform.localPosition = new Vector2(xxx, yyy);

        }
        else {
            mOnBallStop = true;
            mOnBallQuay = false;
            tBall = 0;
            xBall0 = mBallCurrentAngle;
            goBall.transform.parent = goWheel.transform;
        }
    }

    /// <summary>
    /// Plans a stop at a target angle: the distance covers three turns past the current whole-turn
    /// count, minus the current angle, plus degree. For example, angle 100 and degree 30 give
    /// 1080−100+30 = 1010. At speed 500, t1 = 4.04 s and a = 2(1010−2020)/4.04² ≈ -123.8.
    /// </summary>
    private void CalculateToStopByTarget(float degree) {
        mOnStop = true;
        w0 = w;
        int cham = (int)mCurrentAngle / 360;
        mSToStop = (cham + 3) * 360 - mCurrentAngle + degree;
        x0 = mCurrentAngle;
        float t1 = 2 * mSToStop / (w0);
        a = 2 * (mSToStop - w0 * t1) / (t1 * t1);
        t = 0;
    }

    /// <summary>
    /// Reset puts the ball back at the top before the winning piece is marked.
    /// </summary>
    public void StartQuay(int point) {
        Reset();
        for (int i = 0; i < lstPieces.Count; i++) {
            if (lstPieces[i].GetComponent<WheelPieceScript>().value == point) {
                lstPieces[i].GetComponent<WheelPieceScript>().SetResult();
            }
        }
        // The winning piece is marked even when a spin is already running; only the restart of
        // motion is skipped.
        if (mOnQuay) {
            return;
        }
        //--------------WHEEL
        w = 0;
        t = 0;
        a = DEFAULT_A;
        mSToStop = 0;
        mOnStop = false;
        // mOnQuay is false at this point, so toggling it starts the wheel.
        mOnQuay = !mOnQuay;

        //---------------------BALL
        xBall0 = 90;
        mBallCurrentAngle = 90;
        wBall = 0;
        tBall = 0;
        aBall = DEFAULT_A_BALL;
        r_ball_run = R_BALL;
        mOnBallStop = false;
        mOnBallQuay = !mOnBallQuay;
        goBall.transform.parent = gameObject.transform;
        goBall.transform.localPosition = new Vector2(0, R_BALL);
    }

    public void Reset() {
        goBall.transform.localPosition = new Vector2(0, R_BALL);
    }

    void OnEnable() {
        AssetLoader.GetInstance().SetImage(goWheel, "RouletteCommonAtlas", "bg_Rolette");
        AssetLoader.GetInstance().SetImage(goBall, "RouletteCommonAtlas", "BiLan");
        AssetLoader.GetInstance().SetImage(goWheel.transform.Find("SpriteXoay").gameObject, "RouletteCommonAtlas", "XoayTron");
        AssetLoader.GetInstance().SetImage(goWheel.transform.Find("SpriteChan").gameObject, "RouletteCommonAtlas", "ChanGiua");
    }
}
