/*
 * Controls one dot in a result history strip. A dot shows a tai or xiu sprite chosen from a
 * three-digit point or from a flag. While onRun is set it bounces 20 units up and down with a
 * looping TweenPosition. On click it opens a short-lived TaixiuHistoryBoard that spells out the
 * digit sum. SetPosition must run before RunAnim or ClickMe, because both use the stored rest and
 * raised positions.
 */
using UnityEngine;

public class TaiuxiuHistoryScript : MonoBehaviour {
	private const int TYPE_BET_TAI = 1;
	private const int TYPE_BET_XIU = 0;

	public GameObject goFocus;
	public GameObject goLabel;
    private bool onRun;
    private Vector2 mLocation;
    private Vector2 mLocationRun;
	private Vector2 nextTo;
    private long point;

	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Focus(){
		goFocus.SetActive (true);
	}

	public void RunAnim() {
        onRun = true;
		MoveTo (mLocation, mLocationRun);
	}

    public void StopAnim() {
        onRun = false;
    }

	public void MoveTo(Vector2 from, Vector2 to){
		TweenPosition Tween = this.gameObject.GetComponent<TweenPosition>();
		Tween.from = from;
		Tween.to = to;
		nextTo = to;
		Tween.duration = 0.25f;
		Tween.PlayForward ();
	}

	public void SetPosition(Vector2 postion){
		mLocation = postion;
        // The raised point is the bounce target and also the spot where ClickMe places the board.
        mLocationRun = new Vector2(mLocation.x, mLocation.y + 20);
	}

    public void SetPoint(int point) {
        // The label shows the digit sum, not the raw point: white marks tai and black marks xiu.
        transform.gameObject.transform.Find("Label").GetComponent<UILabel>().text = GetPoint(point) + string.Empty;
        if (IsTai(point))
            transform.gameObject.transform.Find("Label").GetComponent<UILabel>().color = Color.white;
        else
            transform.gameObject.transform.Find("Label").GetComponent<UILabel>().color = Color.black;
    }

    public void SetTai(int point) {
        // Stored so ClickMe can pass it to the board. The overload that takes a bool does not set
        // it.
        this.point = point;
		bool tai = IsTai (point);
		if (!tai) {
            AssetLoader.GetInstance().SetImage(gameObject, "TaixiuAtlas", "DotXiu");
            gameObject.GetComponent<UISprite>().spriteName = "DotXiu";
			gameObject.GetComponent<UIButton>().normalSprite = "DotXiu";
	
		} else {
            AssetLoader.GetInstance().SetImage(gameObject, "TaixiuAtlas", "DotTai");
			gameObject.GetComponent<UIButton>().normalSprite = "DotTai";
		    gameObject.GetComponent<UISprite>().spriteName = "DotTai";
		}
	}

    /// <summary>
    /// Splits the number into units digit A, tens digit B and everything above as C, then adds
    /// them: 356 gives 6 + 5 + 3 = 14.
    /// </summary>
    protected long GetPoint(long point) {
        long moveCcolor = point;
        long A = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long B = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long C = moveCcolor;

        return A + B + C;
    }

    /// <summary>
    /// Same split as GetPoint. A sum of 11 or more counts as tai, so 356 (sum 14) is tai and 123
    /// (sum 6) is xiu.
    /// </summary>
    protected bool IsTai(long point) {
        long moveCcolor = point;
        long A = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long B = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long C = moveCcolor;

        return A + B + C >= 11;
    }

    /// <summary>
    /// Here the caller decides tai or xiu, and the label shows val exactly as given.
    /// </summary>
    public void SetTai(bool tai, long val) {
        goLabel.GetComponent<UILabel>().text = val + string.Empty;
        goLabel.SetActive(true);
        if (!tai) {
            AssetLoader.GetInstance().SetImage(gameObject, "TaixiuAtlas", "DotXiu");
            gameObject.GetComponent<UIButton>().normalSprite = "DotXiu";
            gameObject.GetComponent<UISprite>().spriteName = "DotXiu";
            goLabel.GetComponent<UILabel>().color = Color.black;
        } else {
            AssetLoader.GetInstance().SetImage(gameObject, "TaixiuAtlas", "DotTai");
            gameObject.GetComponent<UISprite>().spriteName = "DotTai";
            gameObject.GetComponent<UIButton>().normalSprite = "DotTai";
            goLabel.GetComponent<UILabel>().color = Color.white;
        }
    }

	public void UnFocus(){
		goFocus.SetActive (false);
	}

	/// <summary>
	/// While onRun is true, each finished 0.25 s leg starts the opposite leg, using nextTo to tell
	/// which end was reached. Once StopAnim clears onRun, the dot snaps back to its rest position.
	/// </summary>
	public void onTranslateDone(){
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.ResetToBeginning ();
        if (!onRun) {
            transform.localPosition = mLocation;
        } else {
            if (nextTo == mLocationRun) {
                MoveTo(mLocationRun, mLocation);
            } else if (nextTo == mLocation) {
                MoveTo(mLocation, mLocationRun);
            }
        }
	}

	public void ClickMe() {
        // Keeps only one board open. An earlier one, found by the name this method assigns at its
        // end, is faded out first.
        GameObject historyBoard = GameObject.Find("TaixiuHistoryBoard");
        if (historyBoard != null) {
            historyBoard.GetComponent<TaixiuHistoryBoard>().ClosePopup();
        }

        UnityEngine.Object p = (UnityEngine.Object)Resources.Load("Taixiu/TaixiuHistoryBoard", typeof(UnityEngine.Object));
		// The board is added to this dot's parent, so it shares the strip's coordinates and can be
		// placed at mLocationRun.
		GameObject item = (GameObject)NGUITools.AddChild(this.gameObject.transform.parent.transform.gameObject, (GameObject)p);
        item.transform.localPosition = mLocationRun;
        item.GetComponent<TaixiuHistoryBoard>().SetContent(point);
        // Renaming lets the next click find this board through GameObject.Find.
        item.name = "TaixiuHistoryBoard";
	}
}
