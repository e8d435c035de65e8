/*
 * Represents one of the nine clickable options in the minigame. A click is passed to the
 * MiniSlotScene listener as this option's id, and the scene later calls ShowResult, which fades in
 * either the gift with its amount or the bomb plus a timed effect. Reset hides both and clears the
 * open flag for the next level.
 */
using UnityEngine;
using System.Collections;

public class OptionMiniSlotScript : MonoBehaviour {

	public int id;
	public GameObject goBomb;
	public GameObject goGift;

	public MiniSlotScene listener;

	private bool isOpen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public bool IsOpen() {
		return isOpen;
	}

	/// <summary>
	/// Any r above 0 counts as a win and shows money after an "x"; zero or less shows the bomb.
	/// </summary>
	public void ShowResult(int r, long money) {
		isOpen = true;
		if (r > 0) {
			Show(goGift);
			goGift.transform.Find("Label").GetComponent<UILabel>().text = "x" + RallatorUtil.FormatCurrency(money);
		}else {
			Show(goBomb);
			StartCoroutine(AddBombAnim());
		}
	}

	/// <summary>
	/// Waits one second, spawns the effect prefab as a child at the centre and removes it one
	/// second later. If the resource does not load, nothing is spawned.
	/// </summary>
	private IEnumerator AddBombAnim() {
		yield return new WaitForSeconds(1);
		Object prefab = Resources.Load("SlotMachine/Effect/MiniGameAnim", typeof(Object));
		if (prefab != null) {
			GameObject go = NGUITools.AddChild(gameObject, prefab as GameObject);
			go.transform.localPosition = new Vector2(0, 0);
			yield return new WaitForSeconds(1);
			Destroy(go);
		}
	}

	/// <summary>
	/// Puts the option back to its closed state, with the gift label reset to "0".
	/// </summary>
	public void Reset() {
		isOpen = false;
		goBomb.SetActive(false);
		goGift.transform.Find("Label").GetComponent<UILabel>().text = "0";
		goGift.SetActive(false);
	}

	public void SetListener(MiniSlotScene listener) {
		this.listener = listener;
	}

	/// <summary>
	/// Activates the object and fades it from transparent to opaque over 0.3 seconds.
	/// </summary>
	private void Show(GameObject go) {
		go.SetActive(true);
		go.GetComponent<TweenAlpha>().from = 0;
		go.GetComponent<TweenAlpha>().to = 1;
		go.GetComponent<TweenAlpha>().duration = 0.3f;
		go.GetComponent<TweenAlpha>().PlayForward();
	}

	public void OnMeClick() {
		if (listener != null) {
			listener.OptionSelect(id);
		}		
	}

	/// <summary>
	/// Rewinds the fade and keeps the sprite opaque, so it stays visible after the tween ends.
	/// </summary>
	public void BombOnAlphaDone() {
		goBomb.GetComponent<TweenAlpha>().ResetToBeginning();
		goBomb.GetComponent<UISprite>().alpha = 1;
	}

	public void GiftOnAlphaDone() {
		goGift.GetComponent<TweenAlpha>().ResetToBeginning();
		goGift.GetComponent<UISprite>().alpha = 1;
	}
}
