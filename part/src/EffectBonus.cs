using UnityEngine;

public class EffectBonus : MonoBehaviour {

    	// Use this for initialization
    	void Start() {
				// Sets the icon and the animated sprite; a "SpriteAnim" child is required.
				AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineCommonAtlas", "icon_Bonus");
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("SpriteAnim").gameObject, "SlotMachineCommonAtlas", "Effect_Bonus");
    	}

    	// Update is called once per frame
    	void Update() {
    	}
}
