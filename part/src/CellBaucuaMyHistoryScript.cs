/*
 * Fills one row of a history list from a BaucuasvMyHistory record. The count, time and money
 * change go into labels, and the three-digit result is split into three symbol sprites. A
 * multiplier label goes on the result slot that matches the bonus gate, and the six bets are shown
 * beside fixed symbol sprites. GetSpriteName maps symbol codes 1 to 6 to sprite names, and every
 * image is set through AssetLoader with the "BaucuasvAtlas" atlas.
 */
using UnityEngine;

public class CellBaucuaMyHistoryScript : MonoBehaviour {

	/// <summary>
	/// These are the symbol codes held in each digit of the result. The bet slots History1 to
	/// History6 follow the same order.
	/// </summary>
	private const int ACTION_HUOU = 1;
	private const int ACTION_BAU = 2;
	private const int ACTION_GA = 3;
	private const int ACTION_CA = 4;
	private const int ACTION_CUA = 5;
	private const int ACTION_TOM = 6;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Needs the named child objects under this cell. h.bets must hold at least six entries, or the
	/// indexing below throws.
	/// </summary>
	public void SetData(BaucuasvMyHistory h) {
		Transform labelIndex = transform.Find ("LabelIndex");
		Transform labelTime = transform.Find ("LabelTime");
		Transform labelReceive = transform.Find ("LabelReceive");

		labelIndex.GetComponent<UILabel> ().text = h.count + "";
		labelTime.GetComponent<UILabel> ().text = RallatorUtil.TimestampToTime(h.time);
		labelReceive.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp(h.diffmoney);

		// The result packs three symbol codes as decimal digits. For example, 352 gives item1 =
		// 352 / 100 = 3, item2 = 52 / 10 = 5 and item3 = 52 % 10 = 2.
		long result = h.result;
		int item1 = (int)result / 100;
		int item2 = (int)(result % 100) / 10;
		int item3 = (int)(result % 100) % 10;

		// A digit outside 1 to 6 gets an empty sprite name from GetSpriteName.
		AssetLoader.GetInstance ().SetImage(gameObject.transform.Find ("BoxResult/Result1/SpritePoint").gameObject, "BaucuasvAtlas", GetSpriteName(item1));
		AssetLoader.GetInstance ().SetImage(gameObject.transform.Find ("BoxResult/Result2/SpritePoint").gameObject, "BaucuasvAtlas", GetSpriteName(item2));
		AssetLoader.GetInstance ().SetImage(gameObject.transform.Find ("BoxResult/Result3/SpritePoint").gameObject, "BaucuasvAtlas", GetSpriteName(item3));

		// Each result slot gets the same frame image behind its symbol.
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxResult/Result1").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxResult/Result2").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxResult/Result3").gameObject, "BaucuasvAtlas", "KhungSoiCau");

		// The multiplier is shown only for a rate of at least 2. gatebonus is zero-based, so
		// gatebonus 2 marks symbol code 3. Only the first result slot holding that code gets the
		// "X rate" label, even if the code appears more than once.
		if (h.rate >= 2) {
			if (h.gatebonus + 1 == item1) {
				transform.Find ("BoxResult/Result1/LabelBet").GetComponent<UILabel> ().text = "X " + h.rate;
			} else if (h.gatebonus + 1 == item2) {
				transform.Find ("BoxResult/Result2/LabelBet").GetComponent<UILabel> ().text = "X " + h.rate;
			} else if (h.gatebonus + 1 == item3) {
				transform.Find ("BoxResult/Result3/LabelBet").GetComponent<UILabel> ().text = "X " + h.rate;
			}
		}

		// Bets are shown in symbol-code order, from bets[0] for code 1 to bets[5] for code 6,
		// which matches the fixed sprites set below.
		transform.Find ("BoxBet/History1/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[0]);
		transform.Find ("BoxBet/History2/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[1]);
		transform.Find ("BoxBet/History3/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[2]);
		transform.Find ("BoxBet/History4/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[3]);
		transform.Find ("BoxBet/History5/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[4]);
		transform.Find ("BoxBet/History6/LabelBet").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency (h.bets[5]);

		// Bet slots get fixed symbol sprites, while the result slots above get sprites that depend
		// on the result digits.
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History1").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History1/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauHuou");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History2").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History2/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauBau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History3").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History3/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauGa");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History4").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History4/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauCa");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History5").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History5/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauCua");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History6").gameObject, "BaucuasvAtlas", "KhungSoiCau");
		AssetLoader.GetInstance ().SetImage (gameObject.transform.Find ("BoxBet/History6/SpritePoint").gameObject, "BaucuasvAtlas", "SoiCauTom");
	}

	/// <summary>
	/// Unknown codes, including 0, return an empty string.
	/// </summary>
	private string GetSpriteName(int point) {
		switch (point) {
		case ACTION_HUOU: return "SoiCauHuou";
		case ACTION_BAU: return "SoiCauBau";
		case ACTION_GA: return "SoiCauGa";
		case ACTION_CA: return "SoiCauCa";
		case ACTION_CUA: return "SoiCauCua";
		case ACTION_TOM: return "SoiCauTom";
		default: return string.Empty;
		}
	}

	/// <summary>
	/// Adds the milliseconds to the Unix epoch. A DateTime built without a kind is treated as UTC
	/// by ToLocalTime, so the sum is shifted by the local offset.
	/// </summary>
	System.DateTime FromMS(long milliSec) {
		var dt = new System.DateTime (1970, 1, 1);
		var ts = System.TimeSpan.FromMilliseconds (milliSec);

		return dt.Add (ts).ToLocalTime ();
	}
}
