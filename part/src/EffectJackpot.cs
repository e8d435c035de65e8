using UnityEngine;

public class EffectJackpot : MonoBehaviour {

    	// Use this for initialization
    	void Start() {
				// The animation sprite name here is the same one EffectBonus uses.
				AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineCommonAtlas", "icon_Jackpot");
				AssetLoader.GetInstance().SetImage(gameObject.transform.Find("SpriteAnim").gameObject, "SlotMachineCommonAtlas", "Effect_Bonus");
    	}

    	// Update is called once per frame
    	void Update() {
    	}
}
