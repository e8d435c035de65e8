// Placeholder to be written for real by the Mau Binh table work (issue 13).
using System.Collections.Generic;
public class MaubinhChiChecker
{
	public static int checkChi (List<int> lstCardId) { return 0; }
	public static string getBinhSpriteName (int type) { return ""; }
	public static string getBinhName (int type) { return ""; }
}
