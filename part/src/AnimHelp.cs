/*
 * Cycles a highlight through five child sprites, Sprite0 to Sprite4: every DELAY seconds the lit
 * sprite gets the "GiatI" sprite name and the next one, wrapping back to the first, gets "GiatA".
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimHelp : MonoBehaviour {

	private float runTime;
	private int current;
	private List<GameObject> lstGo = new List<GameObject>();
	private float DELAY = 0.1f;

	// Use this for initialization
	void Start () {
		for ( int i = 0; i < 5; i++ ) {
			GameObject go = transform.Find ("Sprite" + i).gameObject;
			lstGo.Add (go);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (lstGo.Count > 0) {
			runTime += Time.deltaTime;
			// The timer resets to zero rather than subtracting DELAY, so any leftover frame time
			// is dropped.
			if (runTime > DELAY) { 
				runTime = 0;
				lstGo [current].GetComponent<UISprite> ().spriteName = "GiatI";
				current++;
				if (current >= lstGo.Count) {
					current = 0;
				}
				lstGo [current].GetComponent<UISprite> ().spriteName = "GiatA";
			}
		}
	}
}
