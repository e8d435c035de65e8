/*
 * Formats values for display in a Unity game client and reads shared state from the
 * RallatorContext singleton and StaticData. The time helpers turn epoch milliseconds into local
 * date strings or countdowns. The currency helpers group digits with dots or shorten large amounts
 * with K, M or B, and the shortening helpers call FormatCurrency(string) for the digit grouping.
 * The VIP helpers map integer levels to titles, sprite names and the next level, and GetListBlind
 * parses a flat list of -1-separated groups into the bet values that fit the player's balance. The
 * image coroutines download bytes with WWW and decode them into a texture; LoadImage also passes
 * that texture through CalculateRoundTexture before assigning it to a UITexture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Random = UnityEngine.Random;

using rallator.proto;

/// <summary>
/// Every method is static and the class keeps no fields beyond its constants, so results depend on
/// RallatorContext.GetInstance(), StaticData and Unity's runtime state at the moment of the call.
/// </summary>
public class RallatorUtil{
	
	//const variables
	const int VIP_JEWEL_RED_2 = 8;
	/// <summary>
	/// These are the VIP level ids, 0 to 10, used as case labels by the VIP switches below, where
	/// duplicate values would not compile. FormatUsername also reuses VIP_JEWEL_RED_4 for its value
	/// of 10.
	/// </summary>
	const int VIP_JEWEL_RED_3 = 9;
	const int VIP_JEWEL_RED_4 = 10;
	const int VIP_JEWEL_RED = 7;
	const int VIP_RUBY = 6;
	const int VIP_SAPHIA = 5;
	const int VIP_BLACK_DIAMOND = 4;
	const int VIP_DIAMOND = 3;
	const int VIP_GOLD = 2;
	const int VIP_SILVER = 1;
	const int VIP_NORMAL = 0;
	/// <summary>
	/// Unity's Caching.CleanCache returns false while the cache is in use. The method only logs
	/// which case happened and gives the caller no result.
	/// </summary>
	public static void CleanCache()
	{
		if(Caching.CleanCache())
		{
			Debug.Log("Successfully cleaned the cache.");
		}
		else
		{
			Debug.Log("Cache is being used.");
		}
	}

	/// <summary>
	/// A linear scan that returns the first HuInfo whose gamecode equals the argument, compared
	/// exactly and case-sensitively. It returns null when the context list is unset or nothing
	/// matches, so callers must handle null.
	/// </summary>
	public static HuInfo GetHuByGamecode(string gamecode)
	{
		if(RallatorContext.GetInstance().lstGameHasHu == null)
		{
			return null;
		}
		foreach (HuInfo huInfo in RallatorContext.GetInstance().lstGameHasHu)
		{
			if(huInfo.gamecode.Equals(gamecode))
			{
				return huInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Treats ms as milliseconds since the Unix epoch. The start value has unspecified kind, which
	/// ToLocalTime treats as UTC, so the result is shifted into the device's time zone. The '/' in
	/// the pattern is the culture's date separator, so the text can differ by locale.
	/// </summary>
	public static string TimestampToTime(long ms){
		string ret = string.Empty;
		DateTime start = new DateTime(1970, 1, 1);
		TimeSpan time = TimeSpan.FromMilliseconds(ms);
		DateTime date = start.Add(time).ToLocalTime();
		ret = date.ToString("HH:mm dd/MM/yyyy");
		return ret;
	}
	/// <summary>
	/// Uses the same conversion as TimestampToTime but prints only the day part in local time. A
	/// timestamp close to midnight UTC can therefore show a different day on devices in other time
	/// zones.
	/// </summary>
	public static string TimestampToDate(long ms){
		string ret = string.Empty;
		DateTime start = new DateTime(1970, 1, 1);
		TimeSpan time = TimeSpan.FromMilliseconds(ms);
		DateTime date = start.Add(time).ToLocalTime();
		ret = date.ToString("dd/MM/yyyy");
		return ret;
	}
	/// <summary>
	/// Returns whole seconds since the Unix epoch in UTC, not milliseconds. TotalSeconds is
	/// truncated by the int cast, and the value is kept only while it fits in an int.
	/// </summary>
	public static int CurrentMilliseconds()
	{
		DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		int millis = (int)(DateTime.UtcNow - start).TotalSeconds;
		
		return millis;
	}
	
	/// <summary>
	/// Formats a millisecond duration as [h:]mm:ss. Hours appear only when nonzero and are not
	/// padded, while minutes and seconds are padded to two digits. For 3,725,000 ms: 3725 s gives
	/// minute 62 and second 5, then hour 1 and minute 2, so the result is "1:02:05". 65,000 ms
	/// gives "01:05", and sub-second remainders are dropped by the integer division.
	/// </summary>
	public static string TimestampToTimeRemaining(long timeremaining){
		long totalSeconds = (long)(timeremaining / 1000);
		string ret = string.Empty;
		long minute = (long)(totalSeconds / 60);
		totalSeconds %= 60;
		long hour = (long)(minute / 60);
		minute %= 60;
		if (hour > 0)
		{
			ret += hour + ":";
		}
		 
		if (minute > 9)
		{
			ret += minute + ":";
		}
		else
		{
			ret += "0" + minute + ":";
		}
		if (totalSeconds > 9)
		{
			ret += totalSeconds;
		}
		else
		{
			ret += "0" + totalSeconds;
		}

		
		return ret;
	}

	/// <summary>
	/// Puts two spaces after every value, including the last. An empty list gives an empty string
	/// and a null list throws.
	/// </summary>
	public static string ListLongToString(List<long> lst){
		string ret = string.Empty;
		
		foreach(long l in lst){
			ret += l + "  ";
		}
		return ret;
	}

	/// <summary>
	/// Same layout as ListLongToString, with each int followed by two spaces.
	/// </summary>
	public static string ListIntToString(List<int> lst){
		string ret = string.Empty;
		
		foreach(int l in lst){
			ret += l + "  ";
		}
		return ret;
	}

	/// <summary>
	/// Same layout as ListLongToString; a null element adds only the two spaces.
	/// </summary>
	public static string ListStringToString(List<string> lst){
		string ret = string.Empty;
		
		foreach(string s in lst){
			ret += s + "  ";
		}
		return ret;
	}
	
	/// <summary>
	/// A coroutine, so it runs only when driven by StartCoroutine; it waits until the WWW download
	/// from the given URL finishes. The 200x200 size is only a starting size, because
	/// Texture2D.LoadImage resizes the texture to the decoded image. When the download yields no
	/// bytes nothing is assigned and the previous texture stays visible.
	/// </summary>
	public static IEnumerator LoadImage(GameObject texture, string image){
		WWW www = new WWW(image);
		yield return www;
		byte[] arr = www.bytes;
		if(arr != null && arr.Length > 0){
			Texture2D tex = new Texture2D(200,200);
			tex.LoadImage(arr);
			UITexture tempTex = texture.GetComponent<UITexture>();
			// The GameObject must carry a UITexture. What gets displayed is the circular copy from
			// CalculateRoundTexture, a new square texture whose side is the shorter image side.
			tempTex.mainTexture = CalculateRoundTexture(tex);
		}
	}

	/// <summary>
	/// Follows the same download path as LoadImage but assigns the decoded texture unchanged. w and
	/// h only size the texture until LoadImage replaces its dimensions with the image's.
	/// </summary>
	public static IEnumerator LoadImageNoRounded(GameObject texture, string image, int w, int h){
		WWW www = new WWW(image);
		yield return www;
		byte[] arr = www.bytes;
		if(arr != null && arr.Length > 0){
			Texture2D tex = new Texture2D(w,h);
			tex.LoadImage(arr);
			UITexture tempTex = texture.GetComponent<UITexture>();
			tempTex.mainTexture = tex;
		}
	}

	/// <summary>
	/// A null object returns before any change. Level 0 hides the badge; any other level shows it
	/// and picks the sprite named "vip_" plus the level, so 3 gives "vip_3" and the atlas needs a
	/// sprite for each level used. The child named Vip is hidden in both cases.
	/// </summary>
	public static void SetVip(GameObject goVip, int god){
		if(goVip == null){
			return;
		}
		if(god == 0){

			goVip.SetActive(false);
		}else{
			goVip.SetActive(true);
			goVip.GetComponent<UISprite>().spriteName = "vip_"+god;
		}

		Transform vip = goVip.transform.Find("Vip");
		if(vip != null){
			vip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Levels 1 to 10 each have their own title. Level 0, negative values and values above 10 get
	/// the default title, which is set both at the start and in the default case.
	/// </summary>
	public static string GetVipTittleFromLevel(int vipLevel){
		string vipTitle = "Người chơi phổ thông";
		switch (vipLevel) {
		case 1:
			vipTitle = "Vip Bạc";
			break;
		case 2:
			vipTitle = "Vip Vàng";
			break;
		case 3:
			vipTitle = "Vip Kim cương";
			break;
		case 4:
			vipTitle = "Vip Bạch kim";
			break;
		case 5:
			vipTitle = "Vip Saphia";
			break;
		case 6:
			vipTitle = "Vip Ruby";
			break;
		case 7:
			vipTitle = "Vip Ngọc bích";
			break;
		case 8:
			vipTitle = "Vip Ngọc bích 2";
			break;
		case 9:
			vipTitle = "Vip Ngọc bích 3";
			break;
		case 10:
			vipTitle = "Vip Ngọc bích 4";
			break;
		default:
			vipTitle = "Người chơi phổ thông";
			break;
		}
		return vipTitle;
	}

	/// <summary>
	/// On Android the id comes from the context's mInfo.deviceId, which must be filled before this
	/// call. On other platforms Unity's SystemInfo.deviceUniqueIdentifier is used.
	/// </summary>
	public static string GetDeviceId(){

			if(Application.platform == RuntimePlatform.Android){
				return RallatorContext.GetInstance().mInfo.deviceId;
			}
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// Maps a level to a star sprite name. Level 0 returns an empty string. Levels 5 and 8 to 10
	/// have no case, so they fall back to the initial "star3", as do values outside 0 to 10.
	/// </summary>
	public static string GetVipImageNameFromLevel(int vipLevel){
		string ret = "star3";
		switch (vipLevel) {
		case VIP_NORMAL:
			ret = string.Empty;
		break;
		case VIP_SILVER:
			ret = "star1";
		break;
		case VIP_GOLD:
			ret = "star2";
		break;
		case VIP_DIAMOND:
			ret = "star3";
			break;
		case VIP_BLACK_DIAMOND:
			ret = "star4";
			break;
		
		case VIP_RUBY:
			ret = "star5";
			break;
		case VIP_JEWEL_RED:
			ret = "star6";
			break;
		}
		return ret;
	}

	/// <summary>
	/// Returns the tier shown as the next one. Levels 0 to 3 step up by one, 4 jumps to 6 and 6
	/// goes to 7. Levels 5 and 7, higher values and negatives have no case and return the starting
	/// value 1.
	/// </summary>
	public static int GetNextVipLevel(int vipLevel){
		int nextVip = 1;
		switch (vipLevel) {
		case VIP_NORMAL:
			nextVip = VIP_SILVER;
			break;
		case VIP_SILVER:
			nextVip = VIP_GOLD;
			break;
		case VIP_GOLD:
			nextVip = VIP_DIAMOND;
			break;
		case VIP_DIAMOND:
			nextVip = VIP_BLACK_DIAMOND;
			break;
		case VIP_BLACK_DIAMOND:
			nextVip = VIP_RUBY;
			break;
		case VIP_RUBY:
			nextVip = VIP_JEWEL_RED;
			break;
		}
		return nextVip;
	}


	/// <summary>
	/// For levels 0 to 4 and 6 the result equals GetVipImageNameFromLevel(GetNextVipLevel(level));
	/// for example 4 gives next level 6 and "star5". Level 7 stays on "star6", and levels without a
	/// case return "star0".
	/// </summary>
	public static string GetNextVipImageNameFromLevel(int vipLevel){
		string ret = "star0";
		switch (vipLevel) {
		case VIP_NORMAL:
			ret = "star1";
			break;
		case VIP_SILVER:
			ret = "star2";
			break;
		case VIP_GOLD:
			ret = "star3";
			break;
		case VIP_DIAMOND:
			ret = "star4";
			break;
		case VIP_BLACK_DIAMOND:
			ret = "star5";
			break;

		case VIP_RUBY:
			ret = "star6";
			break;
		case VIP_JEWEL_RED:
			ret = "star6";
			break;
		}
		return ret;
	}

	/// <summary>
	/// Like ListIntToString but separates values with ", ", which also follows the last value: {1,
	/// 2} gives "1, 2, ".
	/// </summary>
	public static string StretchListInt(List<int> lstInt){
		string tmp = string.Empty;
		foreach (int num in lstInt) {
			tmp += num +", ";
		}
		return tmp;
	}

	//  game code containing "vip" --> is playing vip

	public static bool IsPlayingVip(){
		// A null game code counts as not VIP. Contains is ordinal and case-sensitive, so only a
		// lowercase "vip" matches, at any position in the code.
		if(RallatorContext.GetInstance().mInfo.currentGameCode == null){
			return false;
		}
		if(RallatorContext.GetInstance().mInfo.currentGameCode.Contains("vip")){
			return true;
		}
		return false;
	}

	/// <summary>
	/// StaticData stores the blind table as one flat list of groups, each ended by -1. A group
	/// holds a minimum balance, a maximum balance and then the blind values offered for that range.
	/// A -1 that comes right after a group's first value does not end the group; it stores -2 in
	/// slot 1, which makes the group match any balance. Groups are tested in order and the first
	/// match wins.
	/// </summary>
	public static List<long> GetListBlind(){
		List<long> lstBlind = null;
		if(IsPlayingVip())
		{
			lstBlind = StaticData.lstblindvip;
		}
		else{
			lstBlind = StaticData.lstblind;
		}

		// Only the non-VIP table has built-in defaults. A missing VIP table returns null, so
		// callers must handle null.
		if(lstBlind == null && !IsPlayingVip())
		{
			//default value
			List<long> lstDefault = new List<long>(new long[]{500,2000,5000,10000,30000,50000,100000,150000,200000});
			return lstDefault;
		}
		if(lstBlind == null)
		{
			return null;
		}

		List<long> ret = null;
		List<List<long>> lstListInt = new List<List<long>>();
		List<long> tmp = new List<long>();
		// Trace: {0,10000,100,200,-1,5,-1,300,400,-1} becomes [0,10000,100,200] and
		// [5,-2,300,400]. Values after the last -1 are never added to lstListInt, so the list must
		// end with -1. A -1 on an empty group adds an empty list, and any group with fewer than
		// two entries makes the [1] lookup below throw.
		for(int i=0; i< lstBlind.Count; i++){
			if(lstBlind[i] == -1){
				if(tmp.Count == 1){
					tmp.Add(-2);
					continue;
				}
				lstListInt.Add(tmp);
				tmp = new List<long>();
				continue;
			}else{
				tmp.Add(lstBlind[i]);

			}

		}
		
		// With the table above, a balance of 5000 falls inside 0 to 10000, both ends inclusive,
		// and gets {100,200}. A balance of 20000 misses the first group, and the second group,
		// marked -2, returns {300,400} for any balance. If no group matches, ret stays null.
		for (int i=0; i< lstListInt.Count ; i++) {

			if(lstListInt[i][1] == -2){
				ret = new List<long>();
				for(int j=2; j< lstListInt[i].Count; j++){
					ret.Add(lstListInt[i][j]);
				}
				return ret;
			}else if(RallatorContext.GetInstance().mInfo.GetBalance() >= lstListInt[i][0] && RallatorContext.GetInstance().mInfo.GetBalance() <= lstListInt[i][1]){
				ret = new List<long>();
				for(int j=2; j< lstListInt[i].Count; j++){
					ret.Add(lstListInt[i][j]);
				}
				return ret;
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns the GetListBlind result. The balance compared there is read from RallatorContext's
	/// mInfo, not from myBalance.
	/// </summary>
	public static List<long> GetBlindFixedValue(long myBalance)
	{
		return GetListBlind();
	}

	/// <summary>
	/// Groups the digits of the absolute value and puts the sign back in front, so -1234567 gives
	/// "-1.234.567". Math.Abs throws OverflowException for long.MinValue.
	/// </summary>
	public static string FormatCurrency(long value){
		string valueString = Math.Abs(value) + ""; 
		string signal = value >= 0? "" : "-";
		return signal + FormatCurrency(valueString);
	}	
	
	/// <summary>
	/// Walks the string from the right and cuts a slice each time three characters are counted or
	/// the first character is reached, prepending it with a dot. For "1234567" the slices are
	/// "567", then "234" giving "234.567", then "1" giving "1.234.567". An empty string returns
	/// empty, and characters are not checked, so any text is grouped the same way.
	/// </summary>
	public static string FormatCurrency(string input){
		string ret = string.Empty;

		int count = 0;
		for (int i= input.Length-1 ; i >= 0; i--) {
			count ++;
			if(count == 3 || i == 0){
				string sub = input.Substring(i, count);
				if(ret == string.Empty){
					ret = sub;
				}else{
					ret = string.Format("{0}.{1}", sub, ret);
				}
				count = 0;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Puts a dot before the last two characters, so "1234" becomes "12.34". The input needs at
	/// least two characters or Substring throws, and no thousands grouping is applied.
	/// </summary>
	public static string FormatCurrencyForBillion(string input){
		string ret = input.Substring(0 , input.Length -2) + "." + input.Substring(input.Length-2, 2);
		return ret;
	}
	//min : return value < minroundup --> return value
	//max: return value > 100m ---> round to number de rounding
	public static string FormatCurrencyAndRoundUp(long value, long minRoundUp){

		// Values below minRoundUp are printed in full with dot grouping. At or above it, the digit
		// count picks the unit. More than 9 digits keep all but the last 7 and show them with B
		// and two decimals. 7 to 9 digits keep the millions plus one more digit with M, and 4 to 6
		// digits keep the thousands plus one more digit with K. Digits are cut off, not rounded.
		string signal = string.Empty;
		if(value < 0){
			signal = "-";
		}
		string unit = string.Empty;
		long absoluteValue = Math.Abs(value);
		string divisible = "0";
		string valueString = string.Empty;
		if(absoluteValue >= minRoundUp){
			//min => roundup
			//max => convert to string
			valueString = absoluteValue + "";
			string valueStringTmp = absoluteValue +  ""; 
			int valueLength = valueString.Length;
			// 12,345,678,901 has 11 digits, and its first 4, "1234", become "12.34B".
			// 1,234,567,890 keeps "123" and gives "1.23B". This branch returns at once, so the
			// lines after the if/else are not reached.
			if(valueLength > 9){
				valueString = valueString.Substring(0, valueLength - 7);
				divisible = valueStringTmp.Substring(valueLength-7, 1);
				unit = "B";
				return string.Format("{0}{1}{2}", signal, FormatCurrencyForBillion(valueString), unit);

			}else if(valueLength > 6){

				// 123,456,789 keeps "123" and the next digit "4", which prints "123.4M". 1,999,999
				// gives "1.9M" because the remaining digits are cut off.
				valueString = valueString.Substring(0, valueLength-6);
				divisible = valueStringTmp.Substring(valueLength-6, 1);
				unit = "M";
			}
			else if(valueLength > 3)
			{
				// With a minRoundUp of 1000, 45,600 keeps "45" and the digit "6" and prints
				// "45.6K". A value of at most 3 digits at or above minRoundUp skips every branch
				// and is printed plainly.
				valueString = valueString.Substring(0, valueLength-3);
				divisible = valueStringTmp.Substring(valueLength-3, 1);
				unit = "K";
			}

		}else{
			valueString = absoluteValue +"";
			unit = string.Empty;
		}

		// When the first dropped digit is 0 the decimal is left out, so 5,000,000 with a low
		// minRoundUp prints "5M" rather than "5.0M".
		if(divisible.Equals("0")){
			return string.Format("{0}{1}{2}", signal, FormatCurrency(valueString), unit);
		}else{
			return string.Format("{0}{1}.{2}{3}", signal, FormatCurrency(valueString), divisible, unit);
		}
	}	

	/// <summary>
	/// Uses the same thresholds and units as FormatCurrencyAndRoundUp but shows no decimal digit
	/// for K and M. When minRoundUp allows, 1,999,999 gives "1M" and 45,600 gives "45K"; the B
	/// branch still shows two decimals through FormatCurrencyForBillion.
	/// </summary>
	public static string FormatCurrencyAndRoundUp2(long value, long minRoundUp){
		
		string signal = string.Empty;
		if(value < 0){
			signal = "-";
		}
		string unit = string.Empty;
		long absoluteValue = Math.Abs(value);
		string valueString = string.Empty;
		if(absoluteValue >= minRoundUp){
			//min => roundup
			//max => convert to string
			valueString = absoluteValue + "";
			int valueLength = valueString.Length;
			if(valueLength > 9){
				valueString = valueString.Substring(0, valueLength - 7);
				unit = "B";
				return string.Format("{0}{1}{2}", signal, FormatCurrencyForBillion(valueString), unit);
				
			}else if(valueLength > 6){
				
				valueString = valueString.Substring(0, valueLength-6);
				unit = "M";
			}
			else if(valueLength > 3)
			{
				valueString = valueString.Substring(0, valueLength-3);
				unit = "K";
			}
			
		}else{
			valueString = absoluteValue +"";
			unit = string.Empty;
		}
		
		
		return string.Format("{0}{1}{2}", signal, FormatCurrency(valueString), unit);
	}
	
	
	/// <summary>
	/// The default threshold of 100,000,000 means only values with at least 9 digits are shortened.
	/// 99,999,999 prints "99.999.999" and 123,456,789 prints "123.4M".
	/// </summary>
	public static string FormatCurrencyAndRoundUp(long value){
		return FormatCurrencyAndRoundUp(value, 100000000);
	}

	
	/// <summary>
	/// The cast to int is unchecked by default, so a value outside int's range keeps only its low
	/// 32 bits. A null list throws.
	/// </summary>
	public static List<int> ConvertListLongToInt(List<long> lstInput){
		List<int> ret = new List<int> ();
		foreach (long l in lstInput) {
			ret.Add((int)l);
		}
		return ret;
	}

	/// <summary>
	/// Widening each int to long never changes its value. A null list throws.
	/// </summary>
	public static List<long> ConvertListIntToLong(List<int> lstInput){
		List<long> ret = new List<long> ();
		foreach (int l in lstInput) {
			ret.Add((long)l);
		}
		return ret;
	}
	
	/// <summary>
	/// Compares with string ==, so matching is exact and case-sensitive, and a null code fails
	/// every test and falls through to "Unknown game". The first equal code returns its label, and
	/// the VIP codes return labels ending in "VIP".
	/// </summary>
	public static string GetGameTitleFromCode(string gameCode)
	{
		if (gameCode == "bacay")
		{
			return "BA CÂY THƯỜNG";
		}
		else 
		{
			if (gameCode == "phom")
			{
				return "PHỎM";
			}
			else 
			{
				if (gameCode == "tienlenmb")
				{
					return "Tiến lên miền Bắc";
				}
				else 
				{
					if (gameCode == "tienlenmn")
					{
						return "TLMN";
					}
					else 
					{
						if (gameCode == "tienlenmnnhatantat")
						{
							return "TLMN NHẤT ĂN TẤT";
						}
						else 
						{
							if (gameCode == "solotienlenmn")
							{
								return "TLMN SOLO";
							}
							else 
							{
								if (gameCode == "tienlenmndc")
								{
									return "TLMN ĐẾM LÁ";
								}
								else 
								{
									if (gameCode == "lieng")
									{
										return "LIÊNG";
									}
									else 
									{
										if (gameCode == "lieng9p")
										{
											return "LIÊNG 9 NGƯỜI";
										}
										else 
										{
											if (gameCode == "bing")
											{
												return "MẬU BINH";
											}
											else 
											{
												if (gameCode == "sam")
												{
													return "SÂM";
												}
												else 
												{
													if (gameCode == "bacaychuong")
													{
														return "BA CÂY CHƯƠNG";
													}
													else 
													{
														if (gameCode == "solotienlenmndc")
														{
															return "TLMN ĐẾM LÁ SOLO";
														}
														else 
														{
															if (gameCode == "sololieng")
															{
																return "LIÊNG SOLO";
															}
															else 
															{
																if (gameCode == "solophom")
																{
																	return "PHỎM SOLO";
																}
																else 
																{
																	if (gameCode == "solosam")
																	{
																		return "XÂM SOLO";
																	}
																	else 
																	{
																		if (gameCode == "poker")
																		{
																			return "POKER";
																		}
																		else 
																		{
																			if (gameCode == "xocdia")
																			{
																				return "XÓC ĐĨA";
																			}
																			else 
																			{
																				if (gameCode == "xito")
																				{
																					return "XÌ TỐ";
																				}
																				else 
																				{
																					if (gameCode == "baucua")
																					{
																						return "BẦU CUA";
																					}
																					else 
																					{
																						if (gameCode == "vipbacay")
																						{
																							return "BA CÂY THƯỜNG VIP";
																						}
																						else 
																						{
																							if (gameCode == "vipphom")
																							{
																								return "PHỎM VIP";
																							}
																							else 
																							{
																								if (gameCode == "tienlenmb")
																								{
																									return "Tiến lên miền Bắc";
																								}
																								else 
																								{
																									if (gameCode == "viptienlenmn")
																									{
																										return "TLMN VIP";
																									}
																									else 
																									{
																										if (gameCode == "tienlenmnnhatantat")
																										{
																											return "TLMN NHẤT ĂN TẤT";
																										}
																										else 
																										{
																											if (gameCode == "solotienlenmn")
																											{
																												return "TLMN SOLO";
																											}
																											else 
																											{
																												if (gameCode == "viptienlenmndc")
																												{
																													return "TLMN ĐẾM LÁ VIP";
																												}
																												else 
																												{
																													if (gameCode == "viplieng")
																													{
																														return "LIÊNG VIP";
																													}
																													else 
																													{
																														if (gameCode == "viplieng9p")
																														{
																															return "LIÊNG 9 NGƯỜI VIP";
																														}
																														else 
																														{
																															if (gameCode == "vipbing")
																															{
																																return "MẬU BINH VIP";
																															}
																															else 
																															{
																																if (gameCode == "vipsam")
																																{
																																	return "SÂM VIP";
																																}
																																else 
																																{
																																	if (gameCode == "vipbacaychuong")
																																	{
																																		return "BA CÂY CHƯƠNG VIP";
																																	}
																																	else 
																																	{
																																		if (gameCode == "solotienlenmndc")
																																		{
																																			return "TLMN ĐẾM LÁ SOLO";
																																		}
																																		else 
																																		{
																																			if (gameCode == "sololieng")
																																			{
																																				return "LIÊNG SOLO";
																																			}
																																			else 
																																			{
																																				if (gameCode == "solophom")
																																				{
																																					return "PHỎM SOLO";
																																				}
																																				else 
																																				{
																																					if (gameCode == "solosam")
																																					{
																																						return "XÂM SOLO";
																																					}
																																					else 
																																					{
																																						if (gameCode == "vippoker")
																																						{
																																							return "POKER VIP";
																																						}
																																						else 
																																						{
																																							if (gameCode == "vipxocdia")
																																							{
																																								return "XÓC ĐĨA VIP";
																																							}
																																							else 
																																							{
																																								if (gameCode == "vipxito")
																																								{
																																									return "XÌ TỐ VIP";
																																								}
																																								else 
																																								{
																																									if (gameCode == "vipbaucua")
																																									{
																																										return "BẦU CUA VIP";
																																									}
																																									else 
																																									{
																																										if (gameCode == "roulette")
																																										{
																																											return "Roulette";
																																										}
																																										else 
																																										{
																																											if (gameCode == "blackjack")
																																											{
																																												return "Blackjack";
																																											}
																																											else 
																																											{
																																												if (gameCode == "slotmachine1")
																																												{
																																													return "Phu vàng";
																																												}
																																												else 
																																												{
																																													if (gameCode == "slotmachine2")
																																													{
																																														return "Cowboy";
																																													}
																																													else 
																																													{
																																														if (gameCode == "slotmachine3")
																																														{
																																															return "Police";
																																														}
																																														else 
																																														{
																																															if (gameCode == "slotmachinepuzzle")
																																															{
																																																return "Kẹo Ngọt";
																																															}
																																															else 
																																															{
																																																return "Unknown game";
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works like GetGameTitleFromCode but returns short labels, and VIP codes get the same label
	/// as their plain codes. It also recognises minipoker1 to minipoker3, baucuasv and taixiusv,
	/// which GetGameTitleFromCode reports as "Unknown game".
	/// </summary>
	public static string GetShortGameTitleFromCode(string gameCode)
	{
		if (gameCode == "bacay")
		{
			return "Ba cây";
		}
		else 
		{
			if (gameCode == "phom")
			{
				return "Phỏm";
			}
			else 
			{
				if (gameCode == "tienlenmb")
				{
					return "TLMB";
				}
				else 
				{
					if (gameCode == "tienlenmn")
					{
						return "TLMN";
					}
					else 
					{
						if (gameCode == "tienlenmnnhatantat")
						{
							return "TLMN Nhất ăn tất";
						}
						else 
						{
							if (gameCode == "solotienlenmn")
							{
								return "TLMN Solo";
							}
							else 
							{
								if (gameCode == "tienlenmndc")
								{
									return "TLMN DL";
								}
								else 
								{
									if (gameCode == "lieng")
									{
										return "Liêng";
									}
									else 
									{
										if (gameCode == "lieng9p")
										{
											return "Liêng 9 người";
										}
										else 
										{
											if (gameCode == "bing")
											{
												return "Mậu binh";
											}
											else 
											{
												if (gameCode == "sam")
												{
													return "Xâm";
												}
												else 
												{
													if (gameCode == "bacaychuong")
													{
														return "Ba cây chương";
													}
													else 
													{
														if (gameCode == "solotienlenmndc")
														{
															return "TLMN DL Solo";
														}
														else 
														{
															if (gameCode == "sololieng")
															{
																return "Liêng Solo";
															}
															else 
															{
																if (gameCode == "solophom")
																{
																	return "Phỏm Solo";
																}
																else 
																{
																	if (gameCode == "solosam")
																	{
																		return "Xâm Solo";
																	}
																	else 
																	{
																		if (gameCode == "poker")
																		{
																			return "Poker";
																		}
																		else 
																		{
																			if (gameCode == "xito")
																			{
																				return "Xì tố";
																			}
																			else 
																			{
																				if (gameCode == "xocdia")
																				{
																					return "Xóc đĩa";
																				}
																				else 
																				{
																					if (gameCode == "baucua")
																					{
																						return "Bầu cua";
																					}
																					else 
																					{
																						if (gameCode == "vipbacay")
																						{
																							return "Ba cây";
																						}
																						else 
																						{
																							if (gameCode == "vipphom")
																							{
																								return "Phỏm";
																							}
																							else 
																							{
																								if (gameCode == "tienlenmb")
																								{
																									return "TLMB";
																								}
																								else 
																								{
																									if (gameCode == "viptienlenmn")
																									{
																										return "TLMN";
																									}
																									else 
																									{
																										if (gameCode == "tienlenmnnhatantat")
																										{
																											return "TLMN Nhất ăn tất";
																										}
																										else 
																										{
																											if (gameCode == "solotienlenmn")
																											{
																												return "TLMN Solo";
																											}
																											else 
																											{
																												if (gameCode == "viptienlenmndc")
																												{
																													return "TLMN DL";
																												}
																												else 
																												{
																													if (gameCode == "viplieng")
																													{
																														return "Liêng";
																													}
																													else 
																													{
																														if (gameCode == "viplieng9p")
																														{
																															return "Liêng 9 người";
																														}
																														else 
																														{
																															if (gameCode == "vipbing")
																															{
																																return "Mậu binh";
																															}
																															else 
																															{
																																if (gameCode == "vipsam")
																																{
																																	return "Xâm";
																																}
																																else 
																																{
																																	if (gameCode == "vipbacaychuong")
																																	{
																																		return "Ba cây chương";
																																	}
																																	else 
																																	{
																																		if (gameCode == "solotienlenmndc")
																																		{
																																			return "TLMN DL Solo";
																																		}
																																		else 
																																		{
																																			if (gameCode == "sololieng")
																																			{
																																				return "Liêng Solo";
																																			}
																																			else 
																																			{
																																				if (gameCode == "solophom")
																																				{
																																					return "Phỏm Solo";
																																				}
																																				else 
																																				{
																																					if (gameCode == "solosam")
																																					{
																																						return "Xâm Solo";
																																					}
																																					else 
																																					{
																																						if (gameCode == "vippoker")
																																						{
																																							return "Poker";
																																						}
																																						else 
																																						{
																																							if (gameCode == "vipxito")
																																							{
																																								return "Xì tố";
																																							}
																																							else 
																																							{
																																								if (gameCode == "vipxocdia")
																																								{
																																									return "Xóc đĩa";
																																								}
																																								else 
																																								{
																																									if (gameCode == "vipbaucua")
																																									{
																																										return "Bầu cua";
																																									}
																																									else 
																																									{
																																										if (gameCode == "roulette")
																																										{
																																											return "Roulette";
																																										}
																																										else 
																																										{
																																											if (gameCode == "blackjack")
																																											{
																																												return "BlackJack";
																																											}
																																											else 
																																											{
																																												if (gameCode == "minipoker1" || gameCode == "minipoker2" || gameCode == "minipoker3")
																																												{
																																													return "MIni Poker";
																																												}
																																												else 
																																												{
																																													if (gameCode == "slotmachine1")
																																													{
																																														return "Phu vàng";
																																													}
																																													else 
																																													{
																																														if (gameCode == "slotmachine2")
																																														{
																																															return "Cowboy";
																																														}
																																														else 
																																														{
																																															if (gameCode == "slotmachine3")
																																															{
																																																return "Police";
																																															}
																																															else 
																																															{
																																																if (gameCode == "slotmachinepuzzle")
																																																{
																																																	return "Kẹo Ngọt";
																																																}
																																																else 
																																																{
																																																	if (gameCode == "baucuasv")
																																																	{
																																																		return "Bầu cua";
																																																	}
																																																	else 
																																																	{
																																																		if (gameCode == "taixiusv")
																																																		{
																																																			return "Tài xỉu";
																																																		}
																																																		else 
																																																		{
																																																			return "Unknown game";
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the first character of the seed's decimal form as a shift count, so seed 73 gives 7 and
	/// seeds 7 and 789 give the same result. The password is rotated with TransBase64String,
	/// Base64-encoded from its UTF-8 bytes, and the encoded text is rotated again by the same
	/// count. A negative seed puts '-' first, and int.Parse throws FormatException.
	/// </summary>
	public static string EncryptNew(string password, int seedCode)
	{
		string seedCodeString = seedCode + string.Empty;
		int transNum = int.Parse(seedCodeString[0] + string.Empty);
		
		string base64String = password;
		base64String = TransBase64String(base64String, transNum);
		string encryptString = Base64Encode(base64String);
		encryptString = TransBase64String(encryptString, transNum);
		return encryptString;
	}
	
	
	
	/// <summary>
	/// Moves each of the first Length-2 characters from index i to (i + trans) modulo that count,
	/// which rotates them right, and then appends the last two characters unchanged. For "ABCDEF"
	/// with trans 1, A, B, C and D move to 1, 2, 3 and 0, giving "DABC" + "EF". Inputs of exactly 4
	/// characters are returned unchanged, and inputs shorter than 2 characters give a negative
	/// array size and throw.
	/// </summary>
	public static string TransBase64String(string input, int trans)
	{
		string result = input;
		if (input.Length != 4) //4 la ky tu base64 cua so 0 --> ky tu ngan nhat
		{
			int base64Length = input.Length - 2;
			char[] arrChar = new char[base64Length];
			for (int i = 0; i < base64Length; i++)
			{
				char originChar = result[i];
				// C#'s % keeps the sign of the left side, so a negative trans can produce a
				// negative index. Adding base64Length once always brings it back into range,
				// because the remainder's magnitude is below that count.
				int newIndex = (i + trans) % base64Length;
				
				if (newIndex < 0)
					newIndex += base64Length;
				
				arrChar[newIndex] = originChar;
			}
			result = new string(arrChar) + input.Substring(base64Length);
		}
		
		return result;
	}
	
	/// <summary>
	/// Encodes the text's UTF-8 bytes as standard padded Base64. A null string throws from
	/// GetBytes.
	/// </summary>
	public static string Base64Encode(string plainText)
	{
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		return System.Convert.ToBase64String(plainTextBytes);
	}

	/// <summary>
	/// Copies h*w source pixels into a new texture, keeping those inside the circle of radius r
	/// centred at (cx, cy) and making the rest transparent. The texture is created as Texture2D(h,
	/// w), so its width is h and its height is w. Each index is split into row ctPix / w and column
	/// ctPix - row * w. The same index reads the source array, which is laid out row by row at the
	/// source width, so the source must hold at least h*w pixels.
	/// </summary>
	public static Texture2D CalculateTexture(int h, int w, float r, float cx, float cy,Texture2D sourceTex)
		{
			Color [] ectPix = sourceTex.GetPixels(0,0,sourceTex.width,sourceTex.height);
			     Texture2D destTex = new Texture2D(h,w);
			     for (int ctPix = 0; ctPix < h*w; ctPix++){
			     	int ctPix_y = Mathf.FloorToInt(ctPix / w);
			     	int ctPix_x = Mathf.FloorToInt(ctPix - ctPix_y * w);
			     	if (r*r >= (ctPix_x - cx)*(ctPix_x - cx) + (ctPix_y - cy)*(ctPix_y -cy))
				 	{
					 	destTex.SetPixel(ctPix_x, ctPix_y, ectPix[ctPix]);
					}
					else {
						destTex.SetPixel(ctPix_x,ctPix_y,Color.clear);
					}
				}
				destTex.Apply();
			return destTex;
	}

	/// <summary>
	/// Crops the bottom-left square whose side is the shorter source side to a circle centred at
	/// size/2, and returns null for a null source. Inside the circle, the outer four pixels of
	/// radius get a fixed alpha that replaces the source alpha. For size 100 the radius is 50 and
	/// r_square is 2500, with ring limits 48² = 2304, 47² = 2209 and 46² = 2116. A squared distance
	/// of 2400 gets alpha 0.8, 2250 gets 0.85, 2150 gets 0.9, and 2000 keeps its own alpha.
	/// </summary>
	public static Texture2D CalculateRoundTexture(Texture2D sourceTex){
		if(sourceTex == null)
			return null;
		int oldw = sourceTex.width;
		int oldh = sourceTex.height;
		int size = oldw;
		if(size > oldh)
			size = oldh;
		int radius = size/2;
		Texture2D destTex = new Texture2D(size,size,TextureFormat.ARGB32, false); // false -> no Mipmaps
		float r_square = radius * radius;
		float dcx = size/2;
		float dcy = size/2;

		float outline_thickness_2 	= 2f;
		float outline_thickness_3 	= 3f;
		float outline_thickness_4 	= 4f;
	
		float out_square_2			= (radius-outline_thickness_2)*(radius-outline_thickness_2);
		float out_square_3			= (radius-outline_thickness_3)*(radius-outline_thickness_3);
		float out_square_4			= (radius-outline_thickness_4)*(radius-outline_thickness_4);
		float norm					= 0.0f;


		for(int i = 0; i < size; i++){
			for(int j = 0; j < size; j++){
				// norm is the squared distance from the centre. It is compared with squared radii,
				// so no square root is needed, and points exactly on the radius are kept because
				// the test uses >=.
				norm = (i-dcx) * (i-dcx) + (j-dcy) * (j-dcy);
				if(r_square >= norm){
					Color tempColor = sourceTex.GetPixel(i,j);
					if(norm > out_square_2){
						tempColor.a = 0.8f;
					}else if(norm > out_square_3){
						tempColor.a = 0.85f;
					}else if(norm > out_square_4){
						tempColor.a = 0.9f;
					}
					destTex.SetPixel(i,j,tempColor);
				}
				else
					destTex.SetPixel(i,j,Color.clear);
			}
		}
		// Apply uploads the SetPixel changes; without it the texture would not show the cropped
		// pixels.
		destTex.Apply();
		return destTex;
	}

	/// <summary>
	/// Returns true when the code equals an entry of the context's disabled-game list, compared
	/// case-sensitively. An unset list means no game is disabled.
	/// </summary>
	public static bool DisableGame(string game){
		if (RallatorContext.GetInstance().lstDisableGame == null) 
		{
			return false;
		}
		int lstLength = RallatorContext.GetInstance().lstDisableGame.Count;
		for(int i=0; i<lstLength; i++){
			if (RallatorContext.GetInstance().lstDisableGame[i].Equals(game)) 
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Cuts names longer than VIP_JEWEL_RED_4, whose value is 10, to their first 10 characters plus
	/// "...". For example "abcdefghijkl" gives "abcdefghij...", and a null name throws.
	/// </summary>
	public static string FormatUsername(string username)
	{
		if(username.Length > VIP_JEWEL_RED_4){
			return username.Substring(0, VIP_JEWEL_RED_4) + "...";
		}
		return username;
	}

	/// <summary>
	/// Returns true only for names of at least 5 characters that start with "fb" and whose third
	/// character is an ASCII digit. "fb123" passes, while "fbx12" and "fb12" fail. The loop
	/// compares that character with each digit in turn.
	/// </summary>
	public static bool IsFacebookUser(string username)
	{
		if(username.Length < 5) return false;
		if(!username.StartsWith("fb")) return false;
		char[] pass = username.ToCharArray();
		char[] numb = "0123456789".ToCharArray();
		char m = pass[2];
		foreach (char n in numb)
		{
			if(n.Equals(m)) return true;
		}
		return false;
	}
		
	/// <summary>
	/// Pairs the i-th string with two longs: lstIntValue[2i] is the message type and
	/// lstIntValue[2i+1] the amount formatted by FormatCurrency. The long list needs at least twice
	/// as many entries as the string list, or the indexing throws. Types without a case, such as 10
	/// or any value above 22, add nothing, so the result can be shorter than the input. For
	/// example, strings {A} with longs {2, 50000} give the type-2 message for A with "50.000".
	/// </summary>
	public static List<string> GetSlideMessageFromCode(CommonVectorValue proto)
	{
		List<long> lstInt = proto.lstIntValue;
		List<string> lstString = proto.lstStringValue;
		
		List<string> lstResult = new List<string> ();
		for (int i=0; i<lstString.Count; i++) {
			long messType = lstInt [i * 2];
			switch (messType) {
			case 0:
				lstResult.Add ("" + lstString [i] + " vừa nạp " + FormatCurrency (lstInt [i * 2 + 1]) + " Za vào tài khoản!");
				break;
			case 1:
				lstResult.Add ("" + lstString [i] + " vừa nạp " + FormatCurrency (lstInt [i * 2 + 1]) + " Za vào tài khoản!");
				break;
			case 2:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa đổi thưởng thành công thẻ  " + FormatCurrency (lstInt [i * 2 + 1]) + "!");
				break;
			case 3:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa Ù TRÒN trong bàn Phỏm, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 4:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa Ù TRÒN trong bàn Phỏm, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 5:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa Ù KHAN trong bàn Phỏm, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 6:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa Ù trong bàn Phỏm, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 7:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa Ù trong bàn Phỏm, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 8:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa tới 3 Bích trong Tiến Lên Miền Nam, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 9:
				lstResult.Add ("Chúc mừng " + lstString [i] + " vừa tới 3 Bích trong Tiến Lên Miền Nam, và thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za!");
				break;
			case 11:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za game SlotMachine!");
				break;
			case 12:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za game Tài Xỉu!");
				break;
			case 13:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za game MiniPoker!");
				break;
			case 14:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za game Bầu Cua Cá!");
				break;
			case 15:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Phu Vàng!");
				break;
			case 16:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Cowboy!");
				break;
			case 17:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Police!");
				break;
			case 18:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Slot Minigame!");
				break;
			case 19:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Xi dzach!");
				break;
			case 20:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Roulette!");
				break;
			case 21:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Xóc đĩa!");
				break;
			case 22:
				lstResult.Add ("Chúc mừng " + lstString [i] + " thắng " + FormatCurrency (lstInt [i * 2 + 1]) + " Za  Kẹo Ngọt!");
				break;
			}
		}
		return lstResult;
	}

	/// <summary>
	/// Returns a Vietnamese label for a state key; the keys are grouped by the prefixes mb_, stt_
	/// and xd_. Matching is exact and case-sensitive, and an unknown or null key returns an empty
	/// string.
	/// </summary>
	public static string GetTextFromState(string name)
	{
		string text = string.Empty;
		switch (name)
		{
		case "mb_ansap":
			text="Ăn sập cả làng";
			break;
		case "mb_basanh":
			text="Ba sảnh";
			break;
		case "mb_bathung":
			text="Ba thùng";
			break;
		case "mb_binhlung":
			text="Binh lủng";
			break;
		case "mb_culu":
			text="Cù lũ"; 
			break;
		case "mb_culuchigiua":
			text="Cửu lục chi giữa";
			break;
		case "mb_doi":
			text="Đôi";
			break;
		case "mb_lucphebon":
			text = "Lục phế bôn"; 
			break;
		case "mb_mauthau":
			text="Mậu thầu";
			break;
		case "mb_rongcuon":
			text="Rồng cuốn";
			break;
		case "mb_samco":
			text="Sám cô";
			break;
		case "mb_samcochicuoi":
			text="Sám cô chi cuối";
			break;
		case "mb_sanh":
			text="Sảnh"; 
			break;
		case "mb_sanhrong":
			text="Sảnh rồng";
			break;
		case "mb_sapbachi":
			text="Sập ba chi";
			break;
		case "mb_thu":
			text="Thú";
			break;
		case "mb_thung":
			text="Thùng"; 
			break;
		case "mb_thungphasanh":
			text = "Thùng phá sảnh"; 
			break;
		case "mb_thungphasanhchidau":
			text = "Thùng phá sảnh chi đầu"; 
			break;
		case "mb_thungphasanhchigiua":
			text = "Thùng phá sảnh chi giữa"; 
			break;
		case "mb_tuquy":
			text="Tứ quý";
			break;
		case "mb_tuquychidau":
			text = "Tứ quý chi đầu"; 
			break;
		case "mb_tuquychigiua":
			text = "Tứ quý chi giữa"; 
			break;
		case "stt_2_tuquy":
			text = " Hai tứ quý"; 
			break;
		case "stt_an":
			text="Ăn cây";
			break;
		case "stt_bao_xam_thanh_cong":
			text = "Báo Xâm thành công"; 
			break;
		case "stt_bao_xam_xit":
			text = "Báo Xâm thất bại"; 
			break;
		case "stt_chay":
			text="Cháy";
			break;
		case "stt_den":
			text = "Ù đền"; 
			break;
		case "stt_thang":
			text="Thắng";
			break;
		case "stt_thoi_3_doithong":
			text = "Thối 3 đôi thông"; 
			break;
		case "stt_thoi_4_doithong":
			text = "Thối 4 đôi thông"; 
			break;
		case "stt_thoi_tuquy":
			text = "Thối tứ quý"; 
			break;
		case "stt_thoi2":
			text = "Thối 2"; 
			break;
		case "stt_thua_cong":
			text = "Thua cóng"; 
			break;
		case "stt_thua":
			text="Thua"; 
			break;
		case "stt_tl_4_samco":
			text = "4 Sám cô"; 
			break;
		case "stt_tl_5doi_thong":
			text = "5 đôi thông"; 
			break;
		case "stt_tl_6doi":
			text = "6 đôi"; 
			break;
		case "stt_tl_den_3bich":
			text = "Đền 3 bích"; 
			break;
		case "stt_tl_dongchat_12":
			text = "Đồng chất 12 lá"; 
			break;
		case "stt_tl_sanh_rong":
			text = "Sảnh rồng"; 
			break;
		case "stt_tl_thang_3bich":
			text = "Tới 3 bích"; 
			break;
		case "stt_tu_quy_2":
			text = "Tứ quý 2"; 
			break;
		case "stt_u_3k":
			text = "Ù 3K"; 
			break;
		case "stt_u_4k":
			text = "Ù 4K"; 
			break;
		case "stt_u_khan":
			text = "Ù khan"; 
			break;
		case "stt_u":
			text="Ù";
			break;
		case "stt_u_tron":
			text = "Ù tròn"; 
			break;
		case "stt_xam_3_samco":
			text = "3 Sám cô"; 
			break;
		case "stt_xam_5doi":
			text = "5 đôi"; 
			break;
		case "stt_xam_dongchat_10":
			text = "Đồng chất 10 lá"; 
			break;
		case "stt_xam_phat_bao1":
			text = "Phạt báo 1"; 
			break;
		case "stt_xam_sanh_10":
			text = "Sảnh 10"; 
			break;
			
		case "xd_banchan":
			text="Bán cửa chẵn";
			break;
		case "xd_muachan":
			text = "Mua cửa chẵn";
			break;
		case "xd_muale":
			text="Mua cửa lẻ";
			break;
		case "xd_banle":
			text="Bán cửa lẻ";
			break;
		case "xd_duoichan":
			text = "Đuổi hết cửa chẵn";
			break;
		case "xd_duoile":
			text="Đuổi hết cửa lẻ";
			break;
		case "xd_batham_le":
			text = "Ba đỏ - Lẻ";
			break;
		case "xd_batrang_le":
			text = "Ba trắng - Lẻ";
			break;
		case "xd_caican":
			text = "Cái cân"; 
			break;
		case "xd_caiho":
			text="Đợi nhà cái hô";
			break;
		case "xd_choncua":
			text="Chọn cửa đặt";
			break;
		case "xd_chovanmoi":
			text="Chờ ván mới...";
			break;
		case "xd_datcuoc":
			text="Chẵn trái, Lẻ phải, cả làng đặt cược!!!";
			break;
		case "xd_langthuathieu":
			text = "Làng thừa thiếu";
			break;
		case "xd_tutudenchan":
			text = "Tứ tử đỏ - Chẵn";
			break;
		case "xd_tututrangchan":
			text = "Tứ tử trắng - Chẵn";
			break;
		case "xd_xapdoi_chan":
			text = "Xấp đôi - Chẵn";
			break;
		}
		return text;
	}
}
