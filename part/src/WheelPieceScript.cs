/*
 * A wheel piece shows its title on the "LblItem" label. Blink alternates the piece sprite between
 * the saved background and spriteBlink every 0.2 seconds for 3 seconds, then restores the
 * background. When a listener is set, a trigger from an object named "Ball" on a piece marked as
 * result asks the listener's CheckBallStop, and the mark clears when that returns true.
 */
using UnityEngine;

public class WheelPieceScript : MonoBehaviour
{
		private const float TIME_BLINK = 3f;
		private const float INTEVAL_BLINK = 0.2f;
		private UnityEngine.Sprite spriteBgr;
		private UnityEngine.Sprite spriteBlink;
		private WheelScript listener;
	
		public int index;
		public int value;
		public bool isResult = false;

		int count = 0;
		bool onBlink = false;
		float blinkElapsed = 0f;
		float intervalBlinkElapsed = 0f;
		bool colorChanged = false;
	
		public void SetListener (WheelScript script)
		{
				listener = script;
		}

		public void SetResult ()
		{
				isResult = true;
				count = 0;
		}

		void OnTriggerEnter (Collider colider)
		{
				if (!colider.gameObject.name.Equals ("Ball")) {
						return;
				}
				if (listener == null) {
						return;
				}
				if (isResult) {
						if (listener.CheckBallStop (gameObject)) {
								isResult = false;
						}
				}
		}

		public void SetPieceBackground (bool odd)
		{
		}

		public void SetItem (string title, string spriteItem)
		{
				UILabel lblItem = transform.Find ("LblItem").GetComponent<UILabel> ();
				lblItem.text = title;
		}
	
		public void Blink ()
		{
				// The background is saved only when not already blinking, so restarting a blink
				// mid-cycle does not save the blink sprite as the background.
				if (!onBlink) {
						spriteBgr = GetComponent<UI2DSprite> ().sprite2D;
				}
				onBlink = true;
				blinkElapsed = 0f;
				intervalBlinkElapsed = 0f;
		}

		void Update ()
		{
				if (onBlink) {
						blinkElapsed += Time.deltaTime;
						intervalBlinkElapsed += Time.deltaTime;
						// After 3 seconds the saved background is always restored, whichever
						// sprite was showing.
						if (blinkElapsed > TIME_BLINK) {
								onBlink = false;
								UI2DSprite sprite1 = GetComponent<UI2DSprite> ();
								sprite1.sprite2D = spriteBgr;
						} else {
								if (intervalBlinkElapsed > INTEVAL_BLINK) {
										colorChanged = !colorChanged;
										intervalBlinkElapsed = 0f;
										UI2DSprite sprite = GetComponent<UI2DSprite> ();
										if (colorChanged) {
												sprite.sprite2D = spriteBgr;
										} else {
												sprite.sprite2D = spriteBlink;
										}
								}
						}
				}
		}
}
