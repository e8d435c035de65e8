/*
 * Assigns atlas icons to the minigame selection buttons and a divider line when the panel starts.
 */
using UnityEngine;
using rallator.proto;

public class PanelSelectMiniGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Init();
	}

	/// <summary>
	/// Each child path under Box must exist, because the lookup result is used directly.
	/// </summary>
	public void Init() {
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonBaucua").gameObject, "MiniGameAtlas", "Icon_BauCua");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonTaixiu").gameObject, "MiniGameAtlas", "Icon_TaiXiu");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonMiniPoker").gameObject, "MiniGameAtlas", "Icon_MiniPoker");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonVQMM").gameObject, "MiniGameAtlas", "Icon_VQMM");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/Sprite").gameObject, "MiniGameAtlas", "Line");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
