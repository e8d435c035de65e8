using UnityEngine;

public class EffectBigWin : MonoBehaviour {

    	// Use this for initialization
    	void Start() {
				// Sets the icon and the animated sprite; a "SpriteAnim" child is required.
				AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineCommonAtlas", "icon_ThangLon");
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("SpriteAnim").gameObject, "SlotMachineCommonAtlas", "Effect_ThangLon");
    	}

    	// Update is called once per frame
    	void Update() {
    	}
}
