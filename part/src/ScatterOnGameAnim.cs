using UnityEngine;

public class ScatterOnGameAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The sprite is set at runtime from the shared atlas.
		AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineGambAtlas", "Scatter_anim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
