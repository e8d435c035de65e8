using UnityEngine;

public class Xucxac : MonoBehaviour {
    private TaixiuView listener;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void StartXucxac(){
        // The object is activated first, since an Animator on an inactive object does not play.
        gameObject.SetActive(true);
		gameObject.GetComponent<Animator>().Play("Xucxac Animation");
	}

	public void OnAnimationEnd() {
		// Destroy takes effect at the end of the frame, so the listener call below still runs.
		Destroy (gameObject);
		if (listener != null) {
			listener.OnXucXacEnd();
		}
	}

    public void SetListener(TaixiuView listener) {
        this.listener = listener;
    }
}
