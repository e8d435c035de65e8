/*
 * Popup that explains one history result. SetContent writes the digit breakdown, and Start
 * schedules ClosePopup after 1.5 seconds. Closing fades alpha from 1 to 0 over 0.2 s, and
 * OnAlphaDone destroys the object once mDestroy is set.
 */
using UnityEngine;
using System.Collections;

public class TaixiuHistoryBoard : PopupBase {
	// Use this for initialization
	void Start () {
        StartCoroutine(WaitToDestroy());
	}

    IEnumerator WaitToDestroy() {
        yield return new WaitForSeconds(1.5f);
        ClosePopup();
    }

	// Update is called once per frame
	void Update () {
	
	}

    protected long GetPoint(long point) {
        long moveCcolor = point;
        long A = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long B = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long C = moveCcolor;

        return A + B + C;
    }
    protected bool IsTai(long point) {
        long moveCcolor = point;
        long A = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long B = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long C = moveCcolor;

        return A + B + C >= 11;
    }
    public void SetContent(long point) {
        long moveCcolor = point;
        long A = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long B = moveCcolor % 10;
        moveCcolor = moveCcolor / 10;
        long C = moveCcolor;       
         // For 356 the text reads "6 + 5 + 3 = 14 (TÀI)"; the digits appear units first.
         transform.gameObject.transform.Find("LabelMessage").GetComponent<UILabel>().text = 
            A + " + " + B + " + " + C + " = " + ( A + B + C ) + " (" + ( IsTai(point) ? "TÀI)" : "XỈU)" );
    }

	public override void OnAlphaDone(){
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
        // After the reset, alpha is put back to 1, so a finished fade only removes the popup when
        // it is also destroyed.
        tween.value = 1;
		if (mDestroy){
			Destroy(gameObject);
		}
	}

	public override void ClosePopup(){
		// Flags the popup so the next OnAlphaDone destroys it instead of only resetting the tween.
		mDestroy = true;
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		tween.from = 1;
		tween.to = 0;
		tween.duration = 0.2f;
        tween.PlayForward();
	}
}
