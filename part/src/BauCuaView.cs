using UnityEngine;

/// <summary>
/// The bowl of the six-gate dice game and the three dice under it. Opening lifts the bowl off the
/// dice; closing puts it back on its place.
/// </summary>
public class BauCuaView : MonoBehaviour {
	private const float TIME_OPEN_OR_CLOSE = 0.5f;
	// How far the bowl lifts to show the dice.
	private const float OPEN_Y = 300f;
	// Dice faces by one-based symbol code, in the gate order Huou, Bau, Ga, Ca, Cua, Tom.
	static string[] arrSprite = { "x_huou", "x_bau", "x_ga", "x_ca", "x_cua", "x_tom" };

	/// <summary>
	/// The dice group, with the three dice XX1 to XX3 as children.
	/// </summary>
	public GameObject goXucxac;
	private Vector2 mClosePoint;

	void Awake() {
		mClosePoint = transform.localPosition;
	}

	public void setPosition(Vector2 pos) {
		mClosePoint = pos;
		transform.localPosition = pos;
	}

	/// <summary>
	/// Shows the dice of point and lifts the bowl off them.
	/// </summary>
	public void ShowViBC(int point) {
		ShowResult(point);
		Move(mClosePoint + new Vector2(0, OPEN_Y));
	}

	/// <summary>
	/// point packs three one-based symbol codes as decimal digits, e.g. 356 is Ga, Cua, Tom. The
	/// dice show at once; the bowl does not move.
	/// </summary>
	public void ShowResult(int point) {
		int[] items = { point / 100 % 10, point / 10 % 10, point % 10 };
		for (int i = 0; i < items.Length; i++) {
			if (items[i] >= 1 && items[i] <= arrSprite.Length) {
				AssetLoader.GetInstance().SetImage(goXucxac.transform.Find("XX" + (i + 1)).gameObject, "BaucuasvAtlas", arrSprite[items[i] - 1]);
			}
		}
		goXucxac.SetActive(true);
	}

	public void HideViBC() {
		goXucxac.SetActive(false);
	}

	/// <summary>
	/// Brings the revealed dice up from half to full size.
	/// </summary>
	public void setScale() {
		TweenScale tween = goXucxac.GetComponent<TweenScale>();
		tween.from = new Vector3(0.5f, 0.5f, 1f);
		tween.to = Vector3.one;
		tween.duration = TIME_OPEN_OR_CLOSE;
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	public void Close() {
		Move(mClosePoint);
	}

	private void Move(Vector2 to) {
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = transform.localPosition;
		tween.to = to;
		tween.duration = TIME_OPEN_OR_CLOSE;
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
