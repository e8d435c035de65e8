using UnityEngine;

/// <summary>
/// One cell of the six-gate dice history strip: the cell number and the three dice of the round.
/// </summary>
public class CellHistoryScript : MonoBehaviour {
	// One-based symbol codes 1 to 6, in the gate order Huou, Bau, Ga, Ca, Cua, Tom.
	static string[] arrSprite = { "SoiCauHuou", "SoiCauBau", "SoiCauGa", "SoiCauCa", "SoiCauCua", "SoiCauTom" };

	/// <summary>
	/// point packs three one-based symbol codes as decimal digits, e.g. 356 is Ga, Cua, Tom.
	/// </summary>
	public void setPointSicbo(int point, int index) {
		transform.Find("LabelIndex").GetComponent<UILabel>().text = index + string.Empty;
		int[] items = { point / 100 % 10, point / 10 % 10, point % 10 };
		for (int i = 0; i < items.Length; i++) {
			if (items[i] >= 1 && items[i] <= arrSprite.Length) {
				AssetLoader.GetInstance().SetImage(transform.Find("Point" + (i + 1)).gameObject, "BaucuasvAtlas", arrSprite[items[i] - 1]);
			}
		}
	}
}
