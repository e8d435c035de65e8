/*
 * Builds the rows of a scrolling game-history list from a flat server vector of longs. Each method
 * walks that vector in fixed-width records and turns the bet amounts and result codes of each
 * record into label text. For every record it adds a CellGameHistory prefab under goSroll,
 * stacking the rows downward from the top of the panel's view. The two methods differ only in
 * record layout: 13 longs in SetGameXocdiaHistory and 28 in SetGameRouletteHistory. Existing
 * children are not removed, so each call appends rows.
 */
using UnityEngine;

public class PanelGameHistory : PopupBase {
    public GameObject goSroll;

    public PanelGameHistory() {
    }

    void Start () {
    }
    void Update () {
    }
    public void SetGameXocdiaHistory(rallator.proto.CommonVectorValue proto){

        Debug.Log("SetGameXocdiaHistory =" + RallatorUtil.ListLongToString (proto.lstIntValue));
        // Record layout: 0 no, 1 ketQua, 2 lenh_ha, 3 tienThang, 4 loat, 5 thoatBan, 6 timestamp,
        // then 7–12 six bet amounts indexed by j.
        int NUMBER_COLLUMN = 13;

        int CELL_HEIGHT = 100;

		UIPanel panel = goSroll.GetComponent<UIPanel> ();
        Vector2 size = panel.GetViewSize();

        float hhalf = size.y/2f;

        float _deltaX = 0;
        // CELL_HEIGHT/2 is integer division (50), so the first row is centred half a cell below
        // the top edge: a view height of 600 gives hhalf 300, then rows at y 250, 150, 50 and so
        // on.
        float ystartPostition = hhalf - CELL_HEIGHT/2;
        float _indexY = ystartPostition;

		// Integer division drops a trailing partial record: 30 longs give 2 rows and the last 4
		// values are ignored.
		for (int i = 0; i < proto.lstIntValue.Count/NUMBER_COLLUMN; i++) {

			long no = proto.lstIntValue [i*NUMBER_COLLUMN + 0];
			long ketQua = proto.lstIntValue [i*NUMBER_COLLUMN + 1];
			long lenh_ha = proto.lstIntValue [i*NUMBER_COLLUMN + 2];
			long tienThang = proto.lstIntValue [i*NUMBER_COLLUMN + 3];
			long loat = proto.lstIntValue [i*NUMBER_COLLUMN + 4];
			long thoatBan = proto.lstIntValue [i*NUMBER_COLLUMN + 5];
			long timestamp = proto.lstIntValue [i*NUMBER_COLLUMN + 6];

			string tittleBet = string.Empty;
			// When loat is 1 the bet text comes from lenh_ha, and the six amount slots are not
			// read.
			if(loat != 1) // normal bet
			{
				for (int j = 0; j < 6; j++) 
				{
					long temp = proto.lstIntValue [i*NUMBER_COLLUMN + (7 + j)];

					// Only positive amounts are listed, so a row with no bets gets an empty bet
					// label.
					if(temp > 0)
					{
						switch(j)
						{
						case 0:
							tittleBet += "Cửa Chẵn: " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						case 1:
							tittleBet +=  "Cửa Lẻ: "  + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						case 2:
							tittleBet += "Tứ tử trắng: " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						case 3:
							tittleBet += "Tứ tử đỏ: " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						// Labels follow the slot index j, not the order of the cases, so slot 5
						// and slot 4 get the texts written under them.
						case 5:
							// 3 đỏ + 1 trắng
							tittleBet += "Một trắng ba đỏ: " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						case 4:
							// 1 đỏ + 3 trắng
							tittleBet += "Ba trắng một đỏ: " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
							break;
						}
					}
				}
			}
			else
			{
				tittleBet += "Nhà Cái hô ";
				// A lenh_ha outside 1–5 leaves only the prefix text.
				switch ((int)lenh_ha)
				{
				case 1:
					tittleBet += " : Cân cửa";
					break;
				case 2:
					tittleBet += " : Đuổi chẵn";
					break;
				case 3:
					tittleBet += " : Đuổi lẻ";
					break;
				case 4:
					tittleBet += " : Bán chẵn";
					break;
				case 5:
					tittleBet += " : Bán lẻ";
					break;
				}
			}

			string resultString = string.Empty;
			// thoatBan of 1 overrides ketQua, and a ketQua outside 0–4 leaves the result label
			// empty.
			if(thoatBan == 1)
			{
				resultString = "Thoát bàn bị thua";
			}
			else{

				switch((int)ketQua)
				{
				case 2:
					resultString = "4 trắng - 0 đỏ";
					break;
				case 3:
					resultString = "3 trắng - 1 đỏ";
					break;
				case 4:
					resultString = "2 trắng - 2 đỏ";
					break;
				case 1:
					resultString = "1 trắng - 3 đỏ";
					break;
				case 0:
					resultString = "0 trắng - 4 đỏ";
					break;
				}
			}

			// The prefab is loaded again for every row before it is cloned.
			Object itemPrefab = Resources.Load("CellGameHistory", typeof(Object));
			GameObject objitem = null;			
			objitem = (GameObject) NGUITools.AddChild(goSroll, (GameObject) itemPrefab);
			// _deltaX never changes, so every row shares x = 0 and only y steps down.
			objitem.transform.localPosition =  new Vector2(_deltaX, _indexY);
			_indexY -= CELL_HEIGHT;
			
            //  Set infomation
            objitem.transform.Find ("LabelIndex").gameObject.GetComponent<UILabel> ().text = no + string.Empty;

			objitem.transform.Find ("LabelTime").gameObject.GetComponent<UILabel> ().text = RallatorUtil.TimestampToTime(timestamp);
			objitem.transform.Find ("LabelBet").gameObject.GetComponent<UILabel> ().text = tittleBet;
			objitem.transform.Find ("LabelResult").gameObject.GetComponent<UILabel> ().text = resultString;
			objitem.transform.Find ("LabelReceive").gameObject.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency(tienThang);

		}
    }

    public void SetGameRouletteHistory(rallator.proto.CommonVectorValue proto){
        Debug.Log("SetGameRouletteHistory =" + RallatorUtil.ListLongToString (proto.lstIntValue));
        // Record layout: 5 header fields (no, ketQua, tienThang, thoatBan, timestamp) followed by
        // 23 gate amounts, 5 + 23 = 28.
        int NUMBER_COLLUMN = 12 + 16;

        int CELL_HEIGHT = 100;

		UIPanel panel = goSroll.GetComponent<UIPanel> ();
		Vector2 size = panel.GetViewSize();

		float hhalf = size.y/2f;

        float _deltaX = 0;
        float ystartPostition = hhalf - CELL_HEIGHT/2;
        float _indexY = ystartPostition;

		for (int i = 0; i < proto.lstIntValue.Count/NUMBER_COLLUMN; i++) {

			long no = proto.lstIntValue [i*NUMBER_COLLUMN + 0];
			long ketQua = proto.lstIntValue [i*NUMBER_COLLUMN + 1];
			long tienThang = proto.lstIntValue [i*NUMBER_COLLUMN + 2];
			long thoatBan = proto.lstIntValue [i*NUMBER_COLLUMN + 3];
			long timestamp = proto.lstIntValue [i*NUMBER_COLLUMN + 4];

			string tittleBet = string.Empty;
			// j doubles as the gate index passed to BetActionScript.GetGateName.
			for (int j = 0; j < 23; j++)
			{
				long temp = proto.lstIntValue [i*NUMBER_COLLUMN + (5+j)];

				if(temp > 0)
				{
					tittleBet += BetActionScript.GetGateName(j) + " : " + RallatorUtil.FormatCurrencyAndRoundUp(temp) + "; ";
				}
			}
			
			string resultString = string.Empty;
			if(thoatBan == 1)
			{
				resultString = "Thoát bàn bị thua";
			}
			else{
				// Unlike the other game, ketQua is shown as its raw number.
				resultString = ketQua + string.Empty;
			}

			Object itemPrefab = Resources.Load("CellGameHistory", typeof(Object));
			GameObject objitem = null;			
			objitem = (GameObject) NGUITools.AddChild(goSroll, (GameObject) itemPrefab);
			objitem.transform.localPosition =  new Vector2(_deltaX, _indexY);
			_indexY -= CELL_HEIGHT;
			
			//  Set infomation
			objitem.transform.Find ("LabelIndex").gameObject.GetComponent<UILabel> ().text = no + string.Empty;

			objitem.transform.Find ("LabelTime").gameObject.GetComponent<UILabel> ().text = RallatorUtil.TimestampToTime(timestamp);
			objitem.transform.Find ("LabelBet").gameObject.GetComponent<UILabel> ().text = tittleBet;
			objitem.transform.Find ("LabelResult").gameObject.GetComponent<UILabel> ().text = resultString;
			objitem.transform.Find ("LabelReceive").gameObject.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency(tienThang);
		}
    }

}
