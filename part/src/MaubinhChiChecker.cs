using System.Collections.Generic;

/// <summary>
/// The kinds of a Mau Binh chi and of a whole hand, numbered as the server numbers them, one for
/// each mb_* sprite. The kinds of a chi grow in strength with their number, from MAU_THAU to
/// THUNG_PHA_SANH. Card ids are rank * 4 + suit with ranks A, 2 .. K (CardSpinScript).
/// </summary>
public class MaubinhChiChecker
{
	public const int MAU_THAU = 1;
	public const int DOI = 2;
	public const int THU = 3;
	public const int SAM_CO = 4;
	public const int SANH = 5;
	public const int THUNG = 6;
	public const int CU_LU = 7;
	public const int TU_QUY = 8;
	public const int THUNG_PHA_SANH = 9;
	public const int SAM_CO_CHI_CUOI = 10;
	public const int CU_LU_CHI_GIUA = 11;
	public const int TU_QUY_CHI_DAU = 12;
	public const int TU_QUY_CHI_GIUA = 13;
	public const int THUNG_PHA_SANH_CHI_DAU = 14;
	public const int THUNG_PHA_SANH_CHI_GIUA = 15;
	public const int LUC_PHE_BON = 16;
	public const int BA_THUNG = 17;
	public const int BA_SANH = 18;
	public const int SANH_RONG = 19;
	public const int RONG_CUON = 20;
	public const int BINH_LUNG = 21;
	public const int SAP_BA_CHI = 22;
	public const int AN_SAP = 23;

	static string[] arrSpriteName = new string[] {
		string.Empty,
		"mb_mauthau",
		"mb_doi",
		"mb_thu",
		"mb_samco",
		"mb_sanh",
		"mb_thung",
		"mb_culu",
		"mb_tuquy",
		"mb_thungphasanh",
		"mb_samcochicuoi",
		"mb_culuchigiua",
		"mb_tuquychidau",
		"mb_tuquychigiua",
		"mb_thungphasanhchidau",
		"mb_thungphasanhchigiua",
		"mb_lucphebon",
		"mb_bathung",
		"mb_basanh",
		"mb_sanhrong",
		"mb_rongcuon",
		"mb_binhlung",
		"mb_sapbachi",
		"mb_ansap"
	};

	/// <summary>
	/// The kind of a chi of 5 cards, or of 3 cards (then only MAU_THAU, DOI or SAM_CO). A straight
	/// takes the ace high (10-J-Q-K-A) or low (A-2-3-4-5).
	/// </summary>
	public static int checkChi (List<int> lstCardId)
	{
		int[] arrCount = new int[13];
		foreach (int cardId in lstCardId) {
			arrCount [cardId / 4]++;
		}
		int maxCount = 0;
		int numPair = 0;
		foreach (int count in arrCount) {
			if (count > maxCount) {
				maxCount = count;
			}
			if (count == 2) {
				numPair++;
			}
		}
		if (maxCount == 4) {
			return TU_QUY;
		}
		if (maxCount == 3) {
			return numPair == 1 ? CU_LU : SAM_CO;
		}
		if (numPair == 2) {
			return THU;
		}
		if (numPair == 1) {
			return DOI;
		}
		if (lstCardId.Count < 5) {
			return MAU_THAU;
		}
		bool flush = true;
		foreach (int cardId in lstCardId) {
			if (cardId % 4 != lstCardId [0] % 4) {
				flush = false;
			}
		}
		// Five ranks in a row, the ace (rank 0) also standing after the king.
		bool straight = false;
		for (int start = 0; start <= 9; start++) {
			int inRow = 0;
			for (int i = start; i < start + 5; i++) {
				if (arrCount [i % 13] > 0) {
					inRow++;
				}
			}
			if (inRow == 5) {
				straight = true;
			}
		}
		if (straight && flush) {
			return THUNG_PHA_SANH;
		}
		if (flush) {
			return THUNG;
		}
		if (straight) {
			return SANH;
		}
		return MAU_THAU;
	}

	public static string getBinhSpriteName (int type)
	{
		if (type < 0 || type >= arrSpriteName.Length) {
			return string.Empty;
		}
		return arrSpriteName [type];
	}

	public static string getBinhName (int type)
	{
		return RallatorUtil.GetTextFromState (getBinhSpriteName (type));
	}
}
