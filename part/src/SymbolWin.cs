using UnityEngine;

public class SymbolWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Called from an animation event, so the win effect removes itself when it finishes.
	/// </summary>
	public void OnAnimEnd(){
		GameObject.Destroy (gameObject);
	}
}
