/*
 * Drives a prize-wheel popup: it builds wheel slices from a server message, spins the wheel with
 * constant acceleration, and once a result is known computes a deceleration that stops the wheel
 * on that result's slice. Dispatch sends event 3511 to slice setup and 3512 to a coroutine that
 * stores the result. StartQuay requests a spin and resets the motion state, and Update advances
 * quay each frame while spinning. The fields x0, w0, a and t describe the current motion segment,
 * which quay and CalculateToStopByTarget share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;
using System;

/// <summary>
/// Popup Vong quay may man
/// </summary>

public class VQMMScript : PopupBase {
	private float DEFAULT_A = 200f;
	private float mCurrentAngle;
	private bool mOnQuay;
	private float x0;
	private float w0;
	private float w;
	private float t;
	private float mSToStop;
	private bool mOnStop;
	public int result = -1;
	public GameObject goLabelTurn;
	public GameObject goWheel;
	private int COUNT;
	private int turn;
	private long balance;
	private float a = 200f;
	private float MAX_SPEED = 700;
	private string msg = string.Empty;

    void Start()
    {
    }

	private void OnEnable ()
	{
		AssetLoader.GetInstance ().SetImage (this.gameObject.transform.Find ("Box/Bgr2").gameObject, "VQMMAtlas", "BGXanh_mini");
		AssetLoader.GetInstance ().SetImage (this.gameObject.transform.Find ("Box/BtnClose").gameObject, "TaixiuAtlas", "bt_Close");
		AssetLoader.GetInstance ().SetImage (this.gameObject.transform.Find ("Box/VQMMControl").gameObject, "VQMMAtlas", "VongQuay");
		AssetLoader.GetInstance ().SetImage (this.gameObject.transform.Find ("Box/VQMMControl/ButtonQuay").gameObject, "MiniPokerAtlas", "bt_TuQuayNot");
	}
	/// <summary>
	/// Dispatch the specified kEvent.
	/// </summary>
	/// <param name="kEvent">K event.</param>
	public void Dispatch (KEvent kEvent)
	{
		switch (kEvent.eventId) {
		case 3511:
			InitWheelPiece ((CommonVectorValue)kEvent.dataObject);
			break;
		case 3512:
				StartCoroutine(Result((CommonVectorValue)kEvent.dataObject));
			break;
		}
	}
	/// <summary>
	/// Inits the wheel pieces.
	/// </summary>
	/// <param name="proto">Values.</param>
	private void InitWheelPiece (CommonVectorValue proto)
	{
		List<string> Piece = new List<string>();
		turn = (int)proto.lstIntValue[0];
		goLabelTurn.GetComponent<UILabel>().text = turn + string.Empty;
		foreach (var value in proto.lstStringValue)
		{
			Piece.Add(value);
		}
		COUNT = Piece.Count;
		// Each slice spans 360/count degrees, so 8 slices give 45 degrees, placed at 0, -45, -90
		// and so on.
		float degeee = 360f / Piece.Count;
		float angle = 0;
		Debug.Log ("default degree = " + degeee);
		for (int i = 0; i<Piece.Count; i++) {
			UnityEngine.Object wheel = Resources.Load ("VQMM/WheelPiece", typeof(UnityEngine.Object));
			
			GameObject ins = NGUITools.AddChild(goWheel, (GameObject) wheel);
			ins.transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = Piece[i];

			
			// Alternating slices use a second image and red text so neighbouring slices differ.
			if (i%2==1) {				
				AssetLoader.GetInstance().SetImage(ins, "VQMMAtlas", "Cam30");
				ins.transform.Find ("Label").gameObject.GetComponent<UILabel> ().color = Color.red;

			} 
			else{
				AssetLoader.GetInstance().SetImage(ins, "VQMMAtlas", "Xanh30");

			}
			
			ins.transform.rotation = Quaternion.Euler(0, 0, angle);
			angle -= degeee;

		}
		
		
	}
	void Update() {
		if (mOnQuay) {
			quay(Time.deltaTime);
		}
	}
	private void quay(float deltaTime) {
		t += deltaTime;
		w = w0 + a * t;

		// Stopping begins only after the speed passes MAX_SPEED and the Result coroutine has set
		// result.
		if (w > MAX_SPEED && !mOnStop && result != -1) {
			float degree = 360f / COUNT;
			CalculateToStopByTarget(result * degree);
		}
		else if (mOnStop && w <= 0f) {
			//reset xung quanh
			mOnQuay = false;
			t = 0;
			x0 = mCurrentAngle;
            if (msg != null && !msg.Equals(string.Empty))
            {
                this.SetBalance(balance);
                this.ShowMessage(msg);
            }
		} else {
			// Above MAX_SPEED with no result yet, acceleration is dropped and a new segment starts
			// from the current angle and speed, so the wheel keeps turning at constant speed with
			// no jump.
			if (w > MAX_SPEED && !mOnStop) {
				a = 0;
				w0 = w;
				x0 = mCurrentAngle;
				t = deltaTime;
			}

			mCurrentAngle = x0 + w0 * t + a * t * t /2;

			goWheel.transform.rotation = Quaternion.Euler(0, 0, mCurrentAngle);
		}
	}

	private void CalculateToStopByTarget(float degree) {
		mOnStop = true;

		w0 = w;

		int mod = (int) mCurrentAngle /360;

		// The stop distance runs to the end of the current turn, adds two more turns, then the
		// target angle. For example, an angle of 1000 with target 90 gives 5*360-1000+90 = 890,
		// ending at 1890, which is 90 mod 360.
		mSToStop = (mod + 3) * 360  - mCurrentAngle + degree;
		x0 = mCurrentAngle;

		// Under uniform deceleration, the time to stop is 2s/w0, so a works out to -w0²/(2s),
		// which brings the speed to zero after exactly s degrees.
		float t = 2 * mSToStop / w0;
		a = 2 * (mSToStop - w0 * t) / (t * t);
		this.t = 0;
	}
	/// <summary>
	/// Bat dau quay
	/// </summary>
	public void StartQuay() {
		if (mOnQuay) {
			return;
		}
        if (turn <= 0)
        {
            this.ShowMessage("Bạn đã hết lượt quay!");
            return;
        }
		// A result of -1 keeps the wheel from stopping until the server reply arrives.
		result = -1;
		RallatorContext.GetInstance().session.GetQuay ();
		w0 = 0;
		w = 0;
		t = 0;
		a = DEFAULT_A;
		mSToStop = 0;
		mOnStop = false;
		mOnQuay = !mOnQuay;

	}
    IEnumerator Result(CommonVectorValue proto)
    {
		// The balance is stored at once, while result, turn and msg are applied only after the
		// three-second wait.
		balance = proto. lstIntValue[2];
		yield return new WaitForSeconds(3);
		result = (int)proto.lstIntValue[0];
		turn = (int)proto.lstIntValue[1];
        goLabelTurn.GetComponent<UILabel>().text = turn + string.Empty;
		msg = proto.lstStringValue[0];
    }
}
