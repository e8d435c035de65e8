using UnityEngine;

/// <summary>
/// The big/small dice box: a roll played frame by frame (sprites Thuong_00 to Thuong_37 of its
/// atlas), then the three dice XX1 to XX3 showing the result.
/// </summary>
public class TaixiuXucxacAnim : MonoBehaviour {
	private const int NUM_FRAME = 38;
	// 38 frames of 0.05 s: the roll ends before the side label zooms 3.5 s after the result.
	private const float TIME_FRAME = 0.05f;

	private int mFrame = -1;
	private float mTime;
	private long mPoint = -1;

	/// <summary>
	/// type 0 is the normal roll, the only one the callers play. The dice stay hidden until it ends.
	/// </summary>
	public void StartAnimation(int type) {
		mPoint = -1;
		mFrame = 0;
		mTime = 0;
		SetFrame(0);
		ShowDice(false);
	}

	/// <summary>
	/// The result shows when the roll ends, or at once if none is playing.
	/// </summary>
	public void SetResult(long point) {
		mPoint = point;
		if (mFrame < 0) {
			ShowPoint();
		}
	}

	public void SetResultWithoutAnim(long point) {
		mFrame = -1;
		mPoint = point;
		SetFrame(NUM_FRAME - 1);
		ShowPoint();
	}

	void Update() {
		if (mFrame < 0) {
			return;
		}
		mTime += Time.deltaTime;
		if (mTime >= TIME_FRAME) {
			mTime = 0;
			mFrame++;
			if (mFrame >= NUM_FRAME) {
				mFrame = -1;
				if (mPoint >= 0) {
					ShowPoint();
				}
			} else {
				SetFrame(mFrame);
			}
		}
	}

	void SetFrame(int frame) {
		GetComponent<UISprite>().spriteName = "Thuong_" + frame.ToString("00");
	}

	/// <summary>
	/// point packs the three dice as decimal digits, e.g. 356 shows 3, 5 and 6.
	/// </summary>
	void ShowPoint() {
		long[] dice = { mPoint / 100 % 10, mPoint / 10 % 10, mPoint % 10 };
		for (int i = 0; i < dice.Length; i++) {
			transform.Find("XX" + (i + 1)).GetComponent<UISprite>().spriteName = "taixiu_" + dice[i];
		}
		ShowDice(true);
	}

	void ShowDice(bool show) {
		for (int i = 1; i <= 3; i++) {
			transform.Find("XX" + i).gameObject.SetActive(show);
		}
	}
}
