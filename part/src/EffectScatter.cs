using UnityEngine;

public class EffectScatter : MonoBehaviour {

    	// Use this for initialization
    	void Start() {
				// Sets the icon and the animated sprite; a "SpriteAnim" child is required.
				AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineCommonAtlas", "icon_Scatter");
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("SpriteAnim").gameObject, "SlotMachineCommonAtlas", "Effect_Scatter");
    	}

    	// Update is called once per frame
    	void Update() {
    	}


}
