/*
 * Makes an object pulse: each time OnScaleDone runs, it flips direction and replays the TweenScale
 * between 1.0 and 1.2 over half a second.
 */
using UnityEngine;

public class PlusAnim : MonoBehaviour {
	private bool onScale = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnScaleDone()
	{
		onScale = !onScale;
		TweenScale tween = gameObject.GetComponent<TweenScale>();
		// Reset so the new endpoints play from the start.
		tween.ResetToBeginning();
		Vector2 start, end;
		if(onScale)
		{
			start = new Vector2(1.2f,1.2f);
			end = new Vector2(1.0f,1.0f);
		}
		else
		{
			start = new Vector2(1.0f,1.0f);
			end = new Vector2(1.2f,1.2f);
		}
		tween.from = start;
		tween.to = end;
		tween.duration = 0.5f;
		tween.PlayForward();
	}
}
