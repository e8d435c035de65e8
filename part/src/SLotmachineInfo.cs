using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class SlotMachineAwardDetail{
	public long id;
	public long time_end;
	public long rank;
	public long award;
	public long state;
	public List<long> user_ids;
	public List<long> awards;
	public string title;
 	public List<string> screen_names;
}

public class SlotMachineEventInfo{
	public long id;
	public long feeticket;
	public long vip;
	public long maxp;
	public long nump;
	public long timeend;
	public long percent;
	public long joined;
	public long rank;
	public string title;
	public string image;
	public string gamecode;
}

public class SlotMachineTopPlayer{
	public long point;
	public long stt;
	public long userid;
	public long gender;
	public string screename;
	public string avatar;
}

public class JackpotInfo{
	/// <summary>
	/// Milliseconds since the Unix epoch, from nanoseconds divided by one millisecond, e.g.
	/// 1,500,000,000 ns gives 1500.
	/// </summary>
	public long time; //(int64)time.Now().UnixNano() / int64(time.Millisecond)
	public long money;
	public long blind;
	public string username;
	public string screenname;
	public string gamecode;
}

public class SlotMachineAwardInfo{
	public long id;
	public long time_end;
	public long rank;
	public long award;
	public long sate;
	public string name;
}

/// <summary>
/// One entry of the player's own spin history; type 0 means a normal win and 1 a big win.
/// </summary>
public class SlotMachinePersonalInfo{
	// thời gian
	public long time;
	// slot quay
	public long line;
	// slot thắng
	public long linewin;
	// giá trị cược của slot win
	public long blind;
	// kiểu slot thắng
	// 0 là  thường NORMAL
	// 1 là thưởng BIG
	public long type;
	// số tiền thắng
	public long money;
} //end class SlotMachinePersonalInfo

/// <summary>
/// Same fields as the personal history plus who won and in which game, for the shared big-win list.
/// </summary>
public class SlotMachineBigwinInfo{
	// thời gian
	public long time;
	// slot quay
	public long line;
	// slot thắng
	public long linewin;
	// giá trị cược của slot win
	public long blind;
	// kiểu slot thắng
	// 0 là  thường NORMAL
	// 1 là thưởng BIG
	public long type;
	// số tiền thắng
	public long money;
	// tên đăng nhập
	public string username;
	public string screenname;
	public string gamecode;
}

public class PayWin{
	public int index;
	public int option;
	public int numberoption;
	public long money;
	/// <summary>
	/// Parameter order differs from field order: money comes second, before option and
	/// numberoption.
	/// </summary>
	public PayWin(int index, long money, int option, int numberoption){
		this.index = index;
		this.money = money;
		this.option = option;
		this.numberoption = numberoption;
	}
}

/// <summary>
/// Payout row for one symbol, holding the amounts X1 to X5.
/// </summary>
public class SymbolRuler{
	public int symbolIndex;
	public long X1;
	public long X2;
	public long X3;
	public long X4;
	public long X5;
	public SymbolRuler(int index, long x1, long x2, long x3, long x4, long x5){
		symbolIndex = index;
		X1 = x1;
		X2 = x2;
		X3 = x3;
		X4 = x4;
		X5 = x5;
	}
	/// <summary>
	/// A row whose five amounts are all zero pays nothing and counts as invalid; any single
	/// non-zero amount makes it valid.
	/// </summary>
	public bool isValid(){
		if (X1 == 0 && X2 == 0 && X3 == 0 && X4 == 0 && X5 == 0){
			return false;
		}
		return true;
	}
}
