using UnityEngine;

public class Xucxacbc : MonoBehaviour {
	BauCuaView listener;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Activates the object before playing so the Animator runs even if the object starts hidden.
	/// </summary>
	public void StartXucxac() {
        this.gameObject.SetActive (true);
		this.gameObject.GetComponent<Animator> ().Play ("Xucxacbc Animation");
	}

	/// <summary>
	/// Destroys the whole object, so each instance plays the roll only once.
	/// </summary>
	public void OnAnimationEnd() {
		Destroy (this.gameObject);
	}

	public void SetListener(BauCuaView listener) {
		this.listener = listener;
	}
}
