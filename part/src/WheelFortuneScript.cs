/*
 * Drives a 12-piece wheel that first speeds up to a top speed. Once a result index is set, it
 * coasts to a stop on that piece. Start finds the labels and builds the pieces 30 degrees apart,
 * and the wheel slides in from "PosHide" to "PosShow". Spin uses up a free spin and starts the
 * acceleration, and Update rotates the piece container while summing the total angle in mAngle.
 * When the top speed is passed with a result known, a constant deceleration is chosen from that
 * angle. Once the speed drops below zero, CheckResult blinks the piece covering the 45-degree
 * mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelFortuneScript : MonoBehaviour
{
		private const float DEGREE_ITEM_1 = 75f;
		GameObject mGoPieceContainer;
		List<GameObject> lstGoPiece = new List<GameObject> ();
		float spinSpeed = 0f;
		float accelerationUp;
		float accelerationDown;
		/// <summary>
		/// Total rotation applied since the wheel was built, in degrees; stop distances and piece
		/// positions are computed from it modulo 360.
		/// </summary>
		float mAngle = 0f;
		bool onSpeedUp = false;
		float spinSpeedTop;
		/// <summary>
		/// Piece index from SetResult; -1 keeps the wheel at top speed.
		/// </summary>
		int mIndexPieceResult = -1;
		public GamesScene mScene;

		GameObject goLblFreeSpin;
		GameObject goLblKoinPerShot;
		long mChipWon;
		long mNewBalance;
		int mNumSpinFree = 0;

		private const float TIME_INTERVAL_SOUND_WHEEL_MAX = 0.4f;
		private const float TIME_INTERVAL_SOUND_WHEEL_MIN = 0.1f;
		private float mTimeIntervalSoundWheel = 0.1f;
		private float mCountTimeSoundWheel = 0.0f;

		// Use this for initialization
		void Start ()
		{
				TransformScript ts = transform.Find ("SpriteDimBgr").GetComponent<TransformScript> ();
				ts.MakeAlpha2 (0f, 0.5f, 0.2f);
				mGoPieceContainer = transform.Find ("GroupWheel/PieceContainer").gameObject;
				goLblFreeSpin = transform.Find ("GroupWheel/LblFreeSpin/SpriteBoard/Label").gameObject;
				goLblKoinPerShot = transform.Find ("GroupWheel/LblKoinPerShot/SpriteBoard/Label").gameObject; 
				InitWheel ();
		}

		public void ButtonCloseClick ()
		{
				Destroy (gameObject);
		}

		void InitWheel ()
		{
				float angle = 0f;
				for (int i = 0; i < 12; i++) {
						Object obj = Resources.Load ("Prefabs/WheelPiece", typeof(Object));
						GameObject goPiece = NGUITools.AddChild (mGoPieceContainer, (GameObject)obj);
						WheelPieceScript pieceScript = goPiece.GetComponent<WheelPieceScript> ();
						pieceScript.SetPieceBackground (i % 2 != 0);
						pieceScript.SetItem ("Item " + (i + 1), string.Empty);
						goPiece.transform.Rotate (new Vector3 (0, 0, angle));
						angle += 30f;
						lstGoPiece.Add (goPiece);
				}
				GameObject goPosMove = transform.Find ("PosHide").gameObject;
				GameObject goPosShow = transform.Find ("PosShow").gameObject;
				GameObject goWheel = transform.Find ("GroupWheel").gameObject;
				goWheel.transform.localPosition = goPosMove.transform.localPosition;
				TransformScript ts = goWheel.GetComponent<TransformScript> ();
				ts.MoveTo (goPosShow.transform.localPosition, 0.3f);
		}

		public void SetStatus (int numFree, long koinPerShot)
		{
				mNumSpinFree = numFree;
				goLblFreeSpin.GetComponent<UILabel> ().text = mNumSpinFree + string.Empty;
				goLblKoinPerShot.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (koinPerShot);
		}

		public void SetResult (int indexPieceResult, long chipWon, long newBlc)
		{
				mNewBalance = newBlc;
				mIndexPieceResult = indexPieceResult;
				mChipWon = chipWon;
		}

		public void Spin ()
		{
				if (mNumSpinFree > 0) {
						mNumSpinFree--;
						goLblFreeSpin.GetComponent<UILabel> ().text = mNumSpinFree + string.Empty;
				}
				mIndexPieceResult = -1;
				// A start speed of 1 rather than 0 lets Update run, since it returns early on zero
				// speed.
				spinSpeed = 1f;
				accelerationUp = 600f;
				spinSpeedTop = 700f;
				onSpeedUp = true;
				mTimeIntervalSoundWheel = 0.05f;
		}

		float GetCurrentSoundWheelInteval (float currentSpeed)
		{
				if (currentSpeed < 0) {
						return int.MaxValue;
				}
				// Scales inversely with speed and is clamped to 0.1–0.4 seconds. At speed 350 with
				// top 700 this gives 0.2; at 100 it gives 0.7, clamped to 0.4.
				float timeInterval = TIME_INTERVAL_SOUND_WHEEL_MIN * (spinSpeedTop / currentSpeed);
				if (timeInterval < TIME_INTERVAL_SOUND_WHEEL_MIN) {
						timeInterval = TIME_INTERVAL_SOUND_WHEEL_MIN;
				}
				if (timeInterval > TIME_INTERVAL_SOUND_WHEEL_MAX) {
						timeInterval = TIME_INTERVAL_SOUND_WHEEL_MAX;
				}
				return timeInterval;
		}

		void Update ()
		{
				if (spinSpeed == 0f) {
						return;
				}
				if (onSpeedUp) {
						spinSpeed += accelerationUp * Time.deltaTime;
						float offset = spinSpeed * Time.deltaTime;
						mGoPieceContainer.transform.Rotate (new Vector3 (0, 0, offset));
						mAngle += offset;
						if (spinSpeed > spinSpeedTop) {
								if (mIndexPieceResult >= 0) {
										onSpeedUp = false;
										// The stop distance is the turn to the next full circle,
										// plus four turns, minus 45, minus 30 per result index,
										// plus a random 0–9 degrees. From v² = 2ad, the
										// deceleration is -v²/(2d). Example: mAngle%360 = 100,
										// index 2, random 0 gives d = 260 + 1440 - 45 - 60 = 1595.
										// At speed 700 that is about -153.6.
										float q1 = mAngle % 360;
										float q2 = 360 - q1;
										float q3 = mIndexPieceResult * 30;
										float q4 = q2 + (1440) - 45 - q3 + Random.Range (0, 10);
										float aaa = -Mathf.Pow (spinSpeed, 2) / (2 * q4);
										accelerationDown = aaa;
										Debug.Log ("----------- Will stop at item:" + (mIndexPieceResult + 1));
										Debug.Log ("----------- aaaa:" + accelerationDown);
								} else {
										spinSpeed = spinSpeedTop;
								}
						}
						mCountTimeSoundWheel += Time.deltaTime;
						if (mCountTimeSoundWheel > mTimeIntervalSoundWheel) {
								mCountTimeSoundWheel = 0.0f;
								mTimeIntervalSoundWheel = GetCurrentSoundWheelInteval (spinSpeed);
						}
				} else {
						spinSpeed += accelerationDown * Time.deltaTime;
						float offset = spinSpeed * Time.deltaTime;
						mGoPieceContainer.transform.Rotate (new Vector3 (0, 0, offset));
						mAngle += offset;
						// Going below zero ends the coast; the speed is set to exactly 0, so later
						// Updates return early.
						if (spinSpeed < 0) {
								spinSpeed = 0f;
								CheckResult ();
						} else {
								mCountTimeSoundWheel += Time.deltaTime;
								if (mCountTimeSoundWheel > mTimeIntervalSoundWheel) {
										mCountTimeSoundWheel = 0.0f;
										mTimeIntervalSoundWheel = GetCurrentSoundWheelInteval (spinSpeed);
										Debug.Log ("-------- Playsound wheel 2:" + mTimeIntervalSoundWheel);
								}
						}
				}
		}

		/// <summary>
		/// A piece covers 75 + 30i + mAngle to 30 degrees further, modulo 360. The piece whose
		/// range contains 45 blinks. With the planned stop, the result piece starts at 30 plus the
		/// random 0–9 degrees, which contains 45.
		/// </summary>
		void CheckResult ()
		{
				float itemPieceWidth = 30f;
				float halfOfItemPiece = 45f;
				for (int i = 0; i < lstGoPiece.Count; i++) {
						float start = (DEGREE_ITEM_1 + (itemPieceWidth * i) + mAngle) % 360;
						float end = (start + itemPieceWidth) % 360;
						if (start < halfOfItemPiece && halfOfItemPiece < end) {
								Debug.Log ("----------- Stop at item:" + (i + 1));
								lstGoPiece [i].GetComponent<WheelPieceScript> ().Blink ();
						}
				}
		}

		float RadianToDegree (float angle)
		{
				return angle * (180.0f / Mathf.PI);
		}
}
