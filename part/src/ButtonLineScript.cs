/*
 * A toggle button for one pay line that reports its state to a PanelSelectLine listener. Clicks
 * are ignored when there is no listener or no gameplay, and are refused with a toast message
 * during a free turn.
 */
using UnityEngine;

public class ButtonLineScript : MonoBehaviour {
	public int index;
	public PanelSelectLine listener;
	public bool mIsSelected = true;

	// Use this for initialization
	void Start () {
		Init();
	}

	private void Init() {

	}

	public void SetListener(PanelSelectLine script) {
		this.listener = script;
	}

	public void LineClick() {
		if (listener == null) {
			return;
		}

		if (listener.gameplay == null) {
			return;
		}

		if (listener.gameplay.IsOnFreeTurn()) {
			listener.ShowToastMessage("Đang trong lượt quay miễn phí, không được thay đổi line");
			return;
		}

		// Flips the selection, updates the sprite, then passes the line index and new state to the
		// listener.
		mIsSelected = !mIsSelected;
		Select(mIsSelected);
		listener.SelectLineChange(index, mIsSelected);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Select(bool isSelect) {
		mIsSelected = isSelect;
		// The sprite name is built from the 1-based line number plus a state suffix: index 2 gives
		// "line_3_a" when selected and "line_3_i" when not. normalSprite is set too, so the
		// button's normal state shows the same sprite.
		string spriteName = "line_" + (index + 1) + "_";
		if (isSelect) {
			spriteName = spriteName + "a";
		}
		else {
			spriteName = spriteName + "i";
		}

		this.GetComponent<UISprite>().spriteName = spriteName;
		this.GetComponent<UIButton>().normalSprite = spriteName;
	}
}
