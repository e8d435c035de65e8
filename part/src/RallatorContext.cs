/*
 * Process-wide client state reached through GetInstance: one eagerly built object holds the socket
 * session, user info, current scene and the server's config flags and lists. Network events go to
 * the single callback set through SetNetEventCallback. ProcessKEvent drops them while none is set.
 * Connection calls pass straight to the session.
 */
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

public class RallatorContext
{
	/// <summary>
	/// Built when the class is first used, so every GetInstance call returns this same object.
	/// </summary>
	private static readonly RallatorContext mInstance = new RallatorContext();

	public static RallatorContext GetInstance()
	{
		return mInstance;
	}

	public K2Socket1 session = new K2Socket1();
	public UserInfo mInfo = new UserInfo();
	public QuayInfo mQuayInfo = new QuayInfo();
	public BaseScene mCurrentScence;
	public Texture2D mAvatar;
	private NetEventCallback mNetEventCallback;

	public string clientIp = string.Empty;
	public string phone = "Mobile: 0900 000 000";
	public string systemphone = "Mobile: 0900 000 000";
	public string systemfacebook = string.Empty;
	public string lastHelp;
	public int seedCode;
	public int paymentSetting;
	public int mTopUpType;
	public int totalTransfer;
	public long receiveTranferRate;
	public long taixiuTimeRemaininng = -1;
	public SmsSyntax mSmsDK;
	public SmsSyntax mSyntaxRecoverPwd;

	public bool isLoadedConfig;
	public bool isReConnect;
	public bool isOnSvTestOrSm;
	public bool isShowNews;
	public bool isKoinOnSale;
	public bool isOnTaixiu;
	public bool isChipClose;
	public bool onRecover;
	public bool updatePhone;
	public bool cashouton;
	public bool transferon;
	public bool voiceon;
	public bool IsMissionSeen;

	public List<string> lstDisableGame = new List<string>();
	public List<long> lstMoreConfig = new List<long>();
	public List<string> lstStringMoreConfig = new List<string>();
	public List<long> lstCardLegend = new List<long>();
	public List<long> lstSmsLegend = new List<long>();
	public List<string> lstSmsSyntaxLegend = new List<string>();
	public List<CardCashout> lstCardCashout = new List<CardCashout>();
	public List<ItemCashout> lstItemCashout = new List<ItemCashout>();
	public List<HuInfo> lstGameHasHu = new List<HuInfo>();
	public List<BlindRange> mLstBlindRange = new List<BlindRange>();
	public List<string> lstHomeMsg = new List<string>();
	public List<IapInfo> lstIapLegend = new List<IapInfo>();
	public List<ServerMessage> lstServerMsg = new List<ServerMessage>();

	/// <summary>
	/// Replaces any earlier callback; passing null makes ProcessKEvent drop events.
	/// </summary>
	public void SetNetEventCallback(NetEventCallback callback)
	{
		mNetEventCallback = callback;
	}

	public void ProcessKEvent(KEvent kEvent)
	{
		// Read into a local so the null check and the call use the same delegate even if another
		// thread replaces the field in between.
		NetEventCallback callback = mNetEventCallback;
		if (callback != null)
		{
			callback(kEvent);
		}
	}

	public bool IsSocketConnected()
	{
		return session.IsSocketConnected();
	}

	public void ConnectSocket()
	{
		session.Connect();
	}
}
