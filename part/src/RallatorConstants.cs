/*
 * Gathers the client's fixed values in one static holder: build and platform strings, resource
 * bundle naming, game-type string keys, analytics labels, numeric service codes and numeric event
 * codes. No logic runs here; the only computed value is RES_NAME_SM, which the static initializer
 * builds from RES_NAME and RES_VERSION before first use. Members marked const are copied into each
 * caller at compile time. The four static fields (REFERRER, RES_VERSION, RES_NAME_SM, CP_CODE) are
 * single shared slots that can be reassigned at run time. Service codes and event codes are
 * separate number sets whose values overlap, so an int means something only together with the set
 * it came from.
 */
using UnityEngine;

/// <summary>
/// Holds only const and static members, so everything is read through the type name; an instance
/// would carry no state of its own.
/// </summary>
public class RallatorConstants {
	
	/// <summary>
	/// As a const string this value is copied into every assembly that reads it, so changing it
	/// takes effect only after those callers are rebuilt.
	/// </summary>
	public const string RALLATOR_VERSION = "1.4.3";
	/// <summary>
	/// Const like the version, so callers keep the value they were compiled with until they are
	/// rebuilt.
	/// </summary>
	public const string DOMAIN = "http://dns1.cardgame.example";
	public const string PKN = "devuser";
		
	public const string PACKAGE_NAME = "org.example.cardapp";
	/// <summary>
	/// OS_TYPE is lower case and PLATFORM upper case; C# string equality is ordinal and
	/// case-sensitive, so the two cannot stand in for each other in comparisons.
	/// </summary>
	public const string OS_TYPE = "android";
	public const string PLATFORM = "ANDROID";

	/// <summary>
	/// Mutable static shared by the whole process; any assignment is seen by every later reader,
	/// and nothing in this class sets it.
	/// </summary>
	public static string REFERRER = string.Empty;

	/// <summary>
	/// Static rather than const, so it can change at run time, but RES_NAME_SM below is computed
	/// only once from the value held at initialization.
	/// </summary>
	public static int RES_VERSION = 5;

	public const string RES_NAME = "DzAndroid";
	/// <summary>
	/// Static initializers run in textual order, and RES_VERSION is declared above, so this gives
	/// "DzAndroid" + "_" + 5 = "DzAndroid_5"; assigning RES_VERSION later does not rebuild this
	/// string, so it must be reassigned too if the two are to stay in step.
	/// </summary>
	public static string RES_NAME_SM = RES_NAME + "_" + RES_VERSION;
	/// <summary>
	/// Carries its own leading dot, so it can be appended directly, for example RES_NAME_SM +
	/// RES_NAME_END gives "DzAndroid_5.unity3d".
	/// </summary>
	public const string RES_NAME_END = ".unity3d";

	/// <summary>
	/// Another reassignable shared static; a change is visible to every reader from then on.
	/// </summary>
	public static string CP_CODE = "hq";

	/// <summary>
	/// TYPE_XU is 0, so an int field left at its default value reads as TYPE_XU, not as "no type".
	/// </summary>
	public const int TYPE_XU = 0;
	public const int TYPE_GOLD = 1;

	public const string HELP_PARAM = "/";

	/// <summary>
	/// Analytics labels are mixed-case strings; ordinal comparison means a label differing only in
	/// case counts as a different label.
	/// </summary>
	public const string LOG_CLICKNAPTIEN = "Clicknaptien";
	public const string LOG_PURCHASE_CARD_SUCCESS = "PurchaseCardSuccess";
	public const string LOG_PURCHASE_IAP_SUCCESS = "PurchaseIAPSuccess";
	/// <summary>
	/// Holds the same text as LOG_CLICK_DOI_THUONG below, so the two names produce identical
	/// labels.
	/// </summary>
	public const string LOG_PURCHASE_CLICK_CASHOUT = "Clickdoithuong";
	public const string LOG_CLICK_DOI_THUONG = "Clickdoithuong";
	public const string LOG_CASHOUT_SUCCESS = "CashOutSucsess";
	public const string LOG_REGISTER_SUCCESS = "Register";
	public const string LOG_LOGIN_NORMAL = "Login_normal";
	public const string LOG_LOGIN_FACEBOOK = "Login_facebook";
	public const string LOG_FANPAGE_CLICK = "FanpageClick";
	public const string LOG_HOTLINE_CLICK = "HotlineClick";
	public const string LOG_EVENT_CLICK = "EventClick";

	public const string SUPPORT_PHONES = "";

	/// <summary>
	/// Per-game whole-number durations, one per game family; the class states no unit, and the
	/// values range from 15 for TIME_BACAY to 60 for TIME_MAUBINH.
	/// </summary>
	public const int TIME_TL = 30;
	public const int TIME_PHOM = 30;
	public const int TIME_BACAY = 15;
	public const int TIME_LIENG = 20;
	public const int TIME_MAUBINH = 60;
	public const int TIME_POKER = 30;
	
	/// <summary>
	/// Login kinds are numbered 1 to 3, leaving 0, the default of an unset int, matching none of
	/// them.
	/// </summary>
	public const int LOGIN_FACEBOOK = 1;
	public const int LOGIN_QUICK = 2;
	public const int LOGIN_NORMAL = 3;
	

	/// <summary>
	/// TOPUP_UNDEFINED is 0, so an unset int field already reads as the undefined top-up kind.
	/// </summary>
	public const int TOPUP_UNDEFINED = 0;
	public const int TOPUP_NORMAL = 1;
	public const int TOPUP_INAPP_PURCHASE = 2;	
	
	/// <summary>
	/// The four positions use 0, 3, 6 and 9 in steps of three; GAME_POS_12H maps to 0, not 12.
	/// </summary>
	public const int GAME_POS_6H = 6;
	public const int GAME_POS_3H = 3;
	public const int GAME_POS_12H = 0;
	public const int GAME_POS_9H = 9;
	
	/// <summary>
	/// Game keys are lower-case strings compared ordinally, so case must match exactly; solo keys
	/// add the prefix "solo" to a base key, such as "solophom" from "phom".
	/// </summary>
	public const string GAME_DIEUKHOAN = "dieukhoan";
	public const string GAME_ROULETTE = "roulette";
	public const string GAME_BLACKJACK = "blackjack";
	public const string GAME_SPIN_BLACKJACK = "spinblackjack";
	public const string GAME_SLOT_MACHINE_1 = "slotmachine1";
	public const string GAME_SLOT_MACHINE_2 = "slotmachine2";
	public const string GAME_SLOT_MACHINE_3 = "slotmachine3";
	public const string GAME_SLOT_MACHINE_CANDY = "slotmachinepuzzle";
	public const string GAME_HELP = "fullhelp";
	public const string GAME_CHUYEN_XU = "chuyenxu";
	public const string GAME_PHOM = "phom";
	public const string GAME_PHOM_SOLO = "solophom";
	public const string GAME_3CAY = "bacay";
	public const string GAME_3CAY_CHUONG = "bacaychuong";
	public const string GAME_3CAY_GA = "bacaynew";
	public const string GAME_TIENLEN_MB = "tienlenmb";
	public const string GAME_TIENLEN_MN = "tienlenmn";
	public const string GAME_TIENLEN_MN_DC = "tienlenmndc";
	public const string GAME_TIENLEN_MN_SOLO = "solotienlenmn";
	public const string GAME_TIENLEN_MN_NHAT_AN_TAT = "tienlenmnnhatantat";
	public const string GAME_TIENLEN_MN_DC_SOLO = "solotienlenmndc";
	public const string GAME_SAM = "sam";
	public const string GAME_POKER = "poker";
	public const string GAME_SAM_SOLO = "solosam";
	public const string GAME_LIENG = "lieng";
	public const string GAME_LIENG_SOLO = "sololieng";
	/// <summary>
	/// The key text "bing" does not repeat the constant's name, so search by value as well as by
	/// name when tracing this game.
	/// </summary>
	public const string GAME_MAU_BINH = "bing";
	public const string GAME_LIENG_9P = "lieng9p";
	public const string GAME_XOCDIA = "xocdia";
	public const string GAME_XITO = "xito";
	public const string GAME_BAUCUA = "baucua";
	
	/// <summary>
	/// Each of the thirteen VIP keys is "vip" followed by the matching base key, for example "vip"
	/// + "bacaychuong" gives "vipbacaychuong", so a base key and its VIP key can be derived from
	/// one another.
	/// </summary>
	public const string GAME_PHOM_VIP = "vipphom";
	public const string GAME_3CAY_VIP = "vipbacay";
	public const string GAME_3CAY_CHUONG_VIP = "vipbacaychuong";
	public const string GAME_TIENLEN_MN_VIP = "viptienlenmn";
	public const string GAME_TIENLEN_MN_DC_VIP = "viptienlenmndc";
	public const string GAME_SAM_VIP = "vipsam";
	public const string GAME_POKER_VIP = "vippoker";
	public const string GAME_LIENG_VIP = "viplieng";
	public const string GAME_MAU_BINH_VIP = "vipbing";
	public const string GAME_LIENG_9P_VIP = "viplieng9p";
	public const string GAME_XOCDIA_VIP = "vipxocdia";
	public const string GAME_XITO_VIP = "vipxito";
	public const string GAME_BAUCUA_VIP = "vipbaucua";
	

	
	/// <summary>
	/// MINI_BAUCUA is "baucuasv", not the table key "baucua" in GAME_BAUCUA, so the mini game and
	/// the table game never share a key.
	/// </summary>
	public const string MINI_POKER_1 = "minipoker1";
	public const string MINI_POKER_2 = "minipoker2";
	public const string MINI_POKER_3 = "minipoker3";
	public const string MINI_BAUCUA = "baucuasv";
	public const string MINI_VQMM = "vqmm";
	public const string MINI_TAIXIU = "taixiusv";
	
	/// <summary>
	/// Help topic keys; HELP_PARAM above is a separate single-character value, and nothing here
	/// joins the two.
	/// </summary>
	public const string HELP_TRANSFER = "chuyentien";
	public const string HELP_CASHOUT = "doithuong";
	public const string HELP_TOPUP = "napthe";
	
	public const int CHAT_VOICE = 23910;
	

	public const int GOLD_TO_SILVER = 3553;
	
	/********************** SERVICE ID ************************/
	public const int SERVICE_UPDATE_NOTIFY_MESSAGE = 23;
	
	/****************** MINI GAME EVENT *********************/
	public const int SERVICE_TICKET_GET_NUMBER_BLIND = 3611;
	/// <summary>
	/// The BOOM codes form the contiguous run 3560 to 3562, with
	/// SERVICE_GAME_SLOTMACHINE_BOOM_GETUSER_AWARD at 3563 next to them.
	/// </summary>
	public const int BOOM_GETBALANCE_ALL = 3561;
	public const int BOOM_GETBALANCE = 3562;
	public const int BOOM_AWARD = 3560;
	public const int SERVICE_LIST_CARD_CASHOUT = 20007;
	
	/// <summary>
	/// The cash-out codes span 3021 to 3025, but 3023 in that span belongs to SERVICE_CHECK_INSTALL
	/// further down.
	/// </summary>
	public const int SERVICE_CASHOUT = 3021;	
	public const int SERVICE_ITEM_CASHOUT = 3024;
	public const int SERVICE_ITEM_CASHOUT_CANCEL = 3025;
	public const int SERVICE_CASHOUT_HISTORY = 3022;
	public const int SERVICE_RECOVER_PWD = 30006;
	public const int SERVICE_VERIFY_IAP = 3008;
	
	public const int SERVICE_MINI_GAME_EVENT = 3620;
	
	// slot xeng
	public const int SERVICE_SPIN_GET_AWARD = 10091;
	/// <summary>
	/// The two slot codes are adjacent numbers, with position at 10090 and award at 10091.
	/// </summary>
	public const int SERVICE_SPIN_GET_POSITION = 10090;
	
	// roulette
	public const int SERVICE_ROULETTE_JACKPOT = 64002;
	
	// blackjack
	public const int SERVICE_BLACKJACK_REQUEST = 10050;
	/// <summary>
	/// Blackjack codes lie between 10049 and 10076 but are declared out of numeric order and with
	/// gaps, so look a value up by number, not by position in this list.
	/// </summary>
	public const int SERVICE_BLACKJACK_BET = 10051;
	public const int SERVICE_BLACKJACK_CLEARBET = 10054;
	public const int SERVICE_BLACKJACK_REBET = 10053;
	public const int SERVICE_BLACKJACK_READY = 10052;
	public const int SERVICE_BLACKJACK_DEAL = 10055;
	public const int SERVICE_BLACKJACK_CHECKPAIR = 10056;
	public const int SERVICE_BLACKJACK_INSURANCE_HOSTBLACKJACK = 10057;
	public const int SERVICE_BLACKJACK_HOST_BLACKJACK = 10058;
	public const int SERVICE_BLACKJACK_NEXTTURN = 10067;
	public const int SERVICE_BLACKJACK_HIT = 10063;
	public const int SERVICE_BLACKJACK_STAND = 10064;
	public const int SERVICE_BLACKJACK_SURRENDER = 10060;
	public const int SERVICE_BLACKJACK_DOUBLE = 10062;
	public const int SERVICE_BLACKJACK_BET_X2 = 10049;
	public const int SERVICE_BLACKJACK_SPLIT = 10061;
	public const int SERVICE_BLACKJACK_HOTSHOW_SECRET = 10068;
	public const int SERVICE_BLACKJACK_HOT_HITCARDS = 10070;
	public const int SERVICE_BLACKJACK_STATE = 10076;
	
	// slotmachine
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_SPECIALRANKING = 10028;
	/// <summary>
	/// Slot machine codes mix the 100xx range with the 35xx, 36xx and 20008 ranges, so the range
	/// alone does not tell which feature a code belongs to.
	/// </summary>
	public const int SERVICE_GET_TOP_SLOT_MONEY = 3601;
	public const int SERVICE_GAME_SLOTMACHINE_GET_MAIN_CONFIG = 20008;
	public const int SERVICE_GAME_SLOTMACHINE_CANDY_PLAY = 10029;
	public const int SERVICE_GAME_SLOTMACHINE_CANDY_GETCONFIG = 10011;
	public const int SERVICE_GAME_SLOTMACHINE_GETCONFIG = 10010;
	public const int SERVICE_GAME_SLOTMACHINE_PLAY = 10014;
	public const int SERVICE_GAME_SLOTMACHINE_MINI_PLAY = 10015;
	public const int SERVICE_GAME_SLOTMACHINE_MINI_RESULT = 10016;	
	public const int SERVICE_GAME_SLOTMACHINE_GETEVENT = 3600;
	public const int SERVICE_GAME_SLOTMACHINE_RECEIVE_EVENT_AWARD = 3525;
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_REQUEST = 10017;
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_JOIN = 10018;
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_LIST = 10019;
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_RANKING = 10020;
	public const int SERVICE_GAME_SLOTMACHINE_EVENT_DETAIL = 10021;
	public const int SERVICE_GAME_SLOTMACHINE_HISTORY = 10022;
	public const int SERVICE_GAME_SLOTMACHINE_BIGWIN = 10023;
	public const int SERVICE_GAME_SLOTMACHINE_BOOM_GETUSER_AWARD = 3563;
	public const int SERVICE_GAME_TICKET_GET_ALL = 3610;
	public const int SERVICE_GAME_SLOTMACHINE_USEDTICKET = 10024;
	public const int SERVICE_GAME_SLOTMACHINE_TOTALMONEY_FREEQUAY = 10025;
	public const int SERVICE_GAME_SLOTMACHINE_LISTAWARD = 10026;
	public const int SERVICE_GAME_SLOTMACHINE_AWARD_DETAIL = 10027;
	
	// baucua sieu vip
	public const int SERVICE_BAUCUASV_BET = 23350;
	/// <summary>
	/// Together with the bet code above, this group fills the contiguous run 23350 to 23359, one
	/// code per number.
	/// </summary>
	public const int SERVICE_BAUCUASV_REQ_BET = 23351;
	public const int SERVICE_BAUCUASV_WAIT = 23352;
	public const int SERVICE_BAUCUASV_GET_RESULT = 23353;
	public const int SERVICE_BAUCUASV_GET_STATE = 23354;
	public const int SERVICE_BAUCUASV_JOIN = 23355;
	public const int SERVICE_BAUCUASV_LEAVE = 23356;
	public const int SERVICE_BAUCUASV_HISTORY = 23357;
	public const int SERVICE_BAUCUASV_LAST_BET = 23358;
	public const int SERVICE_BAUCUASV_TOP = 23359;
	
	// MINI POKER
	public const int SERVICE_MINIPOKER_STATUS = 4000;
	/// <summary>
	/// Spin and status sit at 4000 and 4001 with history at 4002, while the top list uses 3602
	/// beside the other 360x codes.
	/// </summary>
	public const int SERVICE_MINIPOKER_SPIN = 4001;
	public const int SERVICE_MINIPOKER_TOP = 3602;
	public const int SERVICE_MINIPOKER_HISTORY = 4002;	
	
	//Tai xiu all
	public const int TAIXIU_TOP_EVENT = 326;
	/// <summary>
	/// Tai xiu codes are split between 246 to 249 and 319 to 334, plus 23802, so they do not form
	/// one block.
	/// </summary>
	public const int TAIXIU_TOP_EVENT_THELE = 334;
	public const int TAIXIU_GETSTATE = 248;
	public const int GET_PERSION_HISTORY_TAIXIUALL = 23802;
	public const int TAIXIU_HISTORY_DETAIL = 323;
	public const int TAIXIU_ALL_JOIN = 322;
	public const int TAIXIU_ALL_LEAVE = 321;
	public const int TAIXIU_DAT_CUA = 246;	
	public const int GET_TAIXIU_RESULT = 247;
	public const int TAIXIU_DAT_CUA_REQ = 320;
	
	public const int TAIXIU_START = 249;
	public const int TAIXIU_HISTORY = 319;
	public const int TAIXIU_THONGKE = 325;
	
	/// <summary>
	/// The tour and VIP tour balance codes are adjacent, 3551 and 3552.
	/// </summary>
	public const int PUT_BALANCE_TOUR = 3551;
	public const int PUT_BALANCE_TOUR_VIP = 3552;
	public const int GET_TOP_TAIXIU_MONEY = 3524;
	public const int GET_ALL_NOTIFY_INGAME = 23804;
	
	// chuyen xu
	public const int SERVICE_TRANSFER_XU = 3515;
	/// <summary>
	/// Transfer codes run from 3515 to 3520 without 3518.
	/// </summary>
	public const int SERVICE_RECEIVE_XU = 3516;
	public const int SERVICE_LIST_TRANSFER_XU = 3517;
	public const int SERVICE_LIST_USER = 3519;
	public const int SERVICE_LIST_MERCHANT = 3520;
	
	public const int GET_EVENT_MYINFOR = 3523;

	/****** roi chu ********/
	public const int SERVICE_FALL_TEXT = 64001;

	// xoc dia
	
	public const int XOCDIA_REQ_DAT_CUA_1 = 201;
	/// <summary>
	/// Xoc dia codes cover 197 to 211; KETQUA is 209 and CANCEL_LAMCAI 210 although they are
	/// declared the other way round.
	/// </summary>
	public const int XOCDIA_DAT_CUA_1 = 202;
	public const int XOCDIA_REQ_BAN_CUA = 203;
	public const int XOCDIA_DAT_CUA_2 = 204;
	public const int XOCDIA_REQ_CAI_HO = 205;
	public const int XOCDIA_CAI_HO = 206;
	public const int XOCDIA_LANG_THUA_THIEU = 207;
	public const int XOCDIA_LAMCAI = 208;
	public const int XOCDIA_CANCEL_LAMCAI = 210;
	public const int XOCDIA_KETQUA = 209;
	public const int XOCDIA_HUYCUOC = 199;
	public const int XOCDIA_DATLAI = 198;
	public const int XOCDIA_GAPDOI = 197;
	public const int XOCDIA_USERHISTORY = 211;
	
	public const int SERVICE_GET_MESSAGE = 3550;
	public const int SERVICE_INVITE_FB = 40000;	
	
	/// <summary>
	/// Holds 3605, the same value as EVENT_MISSON_FACEBOOK below; a C# switch cannot list two case
	/// labels with one constant value, so only one of these names can appear as a case in the same
	/// switch.
	/// </summary>
	public const int SERVICE_MISSON_FACEBOOK = 3605;
	
	public const int CHANGE_SERVER = 3510;
	
	public const int SERVICE_MISSON_DONE = 3504; 
	public const int SERVICE_UPDATE_VERIFY_PHONE = 30005; 
	
	/** LOBBY SERVICE **/
	public const int LIST_BLINDS = 152;
	/// <summary>
	/// Lobby service codes start here; together with codes from other groups they form a number set
	/// separate from the event codes further down, and several numbers appear in both sets.
	/// </summary>
	public const int SERVICE_PONG = 253;	
	/// <summary>
	/// SERVICE_ERROR at 64000 sits in a high cluster with 63994, 63995, 63998, 63999, 64001 and
	/// 64002 used by messages, requests, falling text and the roulette jackpot.
	/// </summary>
	public const int SERVICE_ERROR = 64000;
	public const int SERVICE_MSG_SLIDER = 63995;
	public const int SERVICE_MSG_POPUP = 63994;
	public const int SERVICE_ERROR_SILENT = 252;
	public const int SERVICE_DISCONNECT = 254;
	/// <summary>
	/// Login is 1, while SERVICE_REGISTER further down is 0, the default of an unset int.
	/// </summary>
	public const int SERVICE_LOGIN = 1;
	public const int SERVICE_LIST_ROOM = 2;
	public const int SERVICE_JOIN_ROOM = 3;
	public const int SERVICE_LEAVE_ROOM = 4;
	public const int SERVICE_LIST_TABLE = 5;

	public const int SERVICE_GET_TABLE_PART_BY_PART = 354;
	public const int SERVICE_GET_LIST_TABLE_BLIND = 23900;
	public const int SERVICE_GET_RANDOM_TABLE = 68;
	public const int SERVICE_JOIN_RANDOM_TABLE = 351;
	public const int SERVICE_DUPLICATE_LOGIN = 8;
	public const int SERVICE_JOIN_TABLE = 51;
	public const int SERVICE_LEAVE_TABLE = 52;
	public const int SERVICE_LOGOUT = 7;
	public const int SERVICE_REQUEST_EVENTS = 22;
	public const int SERVICE_SET_NUM_PLAYER = 74;
	public const int SERVICE_KICK = 60;
	public const int SERVICE_SET_TBL_PWD = 73;
	public const int SERVICE_SET_BLIND = 70;
	public const int SERVICE_TOGGLE_READY = 53;

	public const int SERVICE_START_GAME = 54;
	public const int SERVICE_RESUME_GAME = 222;	
	
	public const int SERVICE_CHECK_INSTALL = 3023;	
	public const int SERVICE_GET_INIT_CONFIG = 150;
	
	public const int SERVICE_CHANGE_PWD = 33;
	public const int SERVICE_NAP_THE_CAO = 38;
	
	public const int SERVICE_REQUEST_GAMB_PLAYER = 87;
	public const int SERVICE_INVITE_PLAYER = 67;	
	public const int SERVICE_INVITE_RECEIVED = 69;	
	public const int SERVICE_SEND_MSG = 11;
	public const int SERVICE_DELETE_MSG = 13;
	public const int SERVICE_GET_TOP_PLAYER = 9;
	public const int SERVICE_GET_TOP_PLAYER_2 = 45;
	public const int SERVICE_GET_LIST_FRIEND = 14;
	public const int SERVICE_GET_LIST_FRIEND_FB = 26;
	public const int SERVICE_GET_LIST_FRIEND_2 = 30;
	
	public const int SERVICE_REQUEST_MAKE_FRIEND = 15;
	public const int SERVICE_REPLY_MAKE_FRIEND_REQUEST = 16;	
	public const int SERVICE_DELETE_FRIEND = 17;
	public const int SERVICE_GET_LIST_MESSAGE = 12;
	public const int SERVICE_REQUEST_USER_INFO = 10;
	public const int SERVICE_FEED_BACK = 151;
	public const int SERVICE_CHECK_USERNAME_EXISTED = 36;
	/// <summary>
	/// Zero is a real code here, so an int that was never assigned matches SERVICE_REGISTER rather
	/// than no service.
	/// </summary>
	public const int SERVICE_REGISTER = 0;
	public const int SERVICE_CREATE_TABLE = 350;
	public const int SERVICE_REQUEST_CAPCHA = 20000;
	public const int SERVICE_REQUEST_CARD_LEGEND = 20005;
	public const int SERVICE_REQUEST_SMS_LEGEND = 20003;
	public const int SERVICE_MONEY_CONFIG = 20001;
	public const int SERVICE_INAPP_ADD_KOIN = 3004;
	public const int SERVICE_INAPP_CHECK = 3005;
	
	public const int SERVICE_CHOI_THU = 90;
	public const int SERVICE_REQUEST_REG = 63998;
	public const int SERVICE_REQUEST_PURCHASE = 63999;	
	public const int SERVICE_GAME_CHAT = 50;
	public const int SERVICE_TINH_DIEM = 62;	
	public const int SERVICE_SHOW_STICKER = 96;
	
	public const int SERVICE_TL_SKIP_TURN = 72;
	public const int SERVICE_DROP_CARD = 57;
	
	public const int SERVICE_BACAY_FLIP_CARD = 200;
	
	public const int SERVICE_LIENG_TO = 76;
	public const int SERVICE_LIENG_UP_BO = 78;
	
	public const int SERVICE_GOI_SAM = 85;
	
	public const int SERVICE_PHOM_DRAW_CARD = 55;
	public const int SERVICE_PHOM_CATCH_CARD = 56;
	public const int SERVICE_PHOM_HA_PHOM = 58;
	public const int SERVICE_PHOM_REQUEST_HA_PHOM = 59;
	public const int SERVICE_PHOM_U = 63;
	public const int SERVICE_PHOM_GUI = 61;
	public const int SERVICE_PHOM_REQUEST_GUI = 64;
	
	public const int SERVICE_BINH_ARRANGE_DONE = 98;
	public const int SERVICE_BINH_COMPARE_CHI = 99;
	public const int SERVICE_BINH_SUPER_WIN = 97;
	public const int SERVICE_BINH_RESULT = 95;
	
	public const int SERVICE_CHUONG_START_BLIND = 88;
	public const int SERVICE_CHUONG_REQUEST_PRIVATE_BET = 86;
	public const int SERVICE_CHUONG_CONFIRM_PRIVATE_BET = 89;
	
	public const int LEVEL_NORMAL = 0;
	/// <summary>
	/// The level names are declared out of order, but the values cover 0 to 11 with none missing,
	/// so any level lies in that closed range.
	/// </summary>
	public const int LEVEL_3 = 3;
	public const int LEVEL_2 = 2;
	public const int LEVEL_1 = 1;
	public const int LEVEL_4 = 4;
	public const int LEVEL_5 = 5;
	public const int LEVEL_6 = 6;
	public const int LEVEL_7 = 7;
	public const int LEVEL_8 = 8;
	public const int LEVEL_9 = 9;
	public const int LEVEL_10 = 10;
	public const int LEVEL_11 = 11;

	/// <summary>
	/// Poker codes occupy 500 to 517, and SERVICE_XITO_CHOOSE_CARD takes the next number, 518.
	/// </summary>
	public const int SERVICE_POKER_CHECK = 506;
	public const int SERVICE_POKER_CALL = 507;
	public const int SERVICE_POKER_BET = 508;
	public const int SERVICE_POKER_RAISE = 509;
	public const int SERVICE_POKER_FOLD = 510;
	public const int SERVICE_POKER_DEALER = 515;
	public const int SERVICE_POKER_RE_BUYIN = 516;
	public const int SERVICE_POKER_BUYIN = 500;
	public const int SERVICE_POKER_STAND_UP = 501;
	public const int SERVICE_POKER_SMALL_BLIND = 502;
	public const int SERVICE_POKER_BIG_BLIND = 503;
	public const int SERVICE_POKER_DEAL = 504;
	public const int SERVICE_POKER_TURN = 511;
	public const int SERVICE_POKER_DEAL_COMMON_CARDS = 512;
	public const int SERVICE_POKER_END_GAME = 513;
	public const int SERVICE_POKER_DO_SHOW_DOWN = 514;
	public const int POKER_PING_TOSTART = 517;
	/// <summary>
	/// Has the same value, 152, as LIST_BLINDS, so the two names are interchangeable and only one
	/// can serve as a case label in a switch.
	/// </summary>
	public const int SERVICE_GET_BLIND_RANGE = 152;

	public const int SERVICE_UPLOAD_AVATAR = 3003;
	public const int SERVICE_SET_AVATAR = 251;
	public const int SERVICE_LOGIN_FACEBOOK = 100;
	public const int SERVICE_LOGIN_BY_SDK = 101;
	
	public const int SERVICE_LOGIN_QUICK = 357;
	public const int SERVICE_SET_QUICK_PLAY = 91;
	public const int SERVICE_SET_CHAT_VOICE = 92;
	
	public const int SERVICE_UPDATE_GENDER = 41;
	
	public const int SERVICE_GET_MISSION_STATUS = 3500;
	public const int SERVICE_UPDATE_BALANCE = 25;
	
	public const int SERVICE_MESSAGE_KM = 3006;
	public const int SERVICE_HELP_GAME = 332;
	/// <summary>
	/// 3507 is also the value of FORUM_CONTENT among the event codes, so both names stand for one
	/// number.
	/// </summary>
	public const int SERVICE_FORUM_CONTENT = 3507;
	public const int SERVICE_GET_RESUME_INFO = 3007;	
	public const int SERVICE_MAIL_RECEIVED = 37;
	public const int SERVICE_MARK_MAIL_READ = 21;
	
	public const int SERVICE_FACEBOOK_MONEY = 3009;
	public const int SERVICE_CHECK_SERVER_STATUS = 3502;
	
	public const int SERVICE_MISSION_NEW_STYLE = 3505;
	
	public const int SERVICE_MORE_GAME = 3508;
	public const int SERVICE_MORE_GAME_MONEY = 3509;
	
	public const int SERVICE_UPDATE_FRIEND_INFO = 29;
	
	public const int SERVICE_XITO_CHOOSE_CARD = 518;
	
	// event nap quay
	public const int EVENT_NAPQUAY_INFOR = 3541;
	public const int EVENT_NAPQUAY_QUAY = 3542;
	
	public const int GET_MORE_CONFIG = 20006;
	public const int GET_GIFT = 3531;
	public const int GET_QUAYINFOR = 3511;
	public const int GET_QUAY = 3512;
	/// <summary>
	/// Equal to SERVICE_MISSON_FACEBOOK, so code handling either name receives the same int.
	/// </summary>
	public const int EVENT_MISSON_FACEBOOK = 3605;
	
	
	/****************** EVENT ID *********************/
	public const int EVENT_ERROR_64K = 901;
	/// <summary>
	/// The 901 to 905 codes are declared out of order, with 902 after 903.
	/// </summary>
	public const int EVENT_REQUEST_PURCHASE = 903;	
	public const int EVENT_DUPLICATE_LOGIN = 902;
	public const int EVENT_MESSAGE_SLIDER = 904;
	public const int EVENT_MESSAGE_POPUP = 905;
	/// <summary>
	/// Event codes from 1 upward reuse numbers that service codes also use, such as 2,
	/// SERVICE_LIST_ROOM and EVENT_LOGIN_OK, so a handler must know which set an int came from
	/// before matching it.
	/// </summary>
	public const int EVENT_INIT_INFO_COME = 1;
	public const int EVENT_LOGIN_OK = 2;
	public const int EVENT_LOGOUT_OK = 3;
	public const int EVENT_LIST_ROOM_RECEIVED = 4;
	public const int EVENT_JOIN_ROOM_DONE = 5;
	
	/// <summary>
	/// 51 is also SERVICE_JOIN_TABLE, another overlap between the event and service sets.
	/// </summary>
	public const int EVENT_LIST_ROOM_TABLE_RECEIVED = 51;
	
	public const int EVENT_LEAVE_ROOM_DONE = 6;
	public const int EVENT_JOIN_TABLE_DONE = 7;
	public const int EVENT_LEAVE_TABLE_DONE = 8;
	public const int EVENT_SET_NUM_PLAYER_DONE = 9;
	public const int EVENT_SET_TBL_PWD_DONE= 10;
	public const int EVENT_TOGGLE_READY_DONE = 11;
	public const int EVENT_SET_BLIND_DONE = 12;
	public const int EVENT_GAME_STARTED = 13;
	
	/// <summary>
	/// Variant events append a digit to a base number, so 131 gives 1311 and 1312, 132 gives 1321,
	/// 133 gives 1331 and 144 gives 1441.
	/// </summary>
	public const int EVENT_LIST_FRIEND_RECEIVED = 131;
	public const int EVENT_LIST_FRIEND_RECEIVED_2 = 1311;
	public const int EVENT_LIST_FRIEND_RECEIVED_FB = 1312;
	public const int EVENT_TOP_PLAYER_RECEIVED = 132;
	public const int EVENT_TOP_PLAYER_RECEIVED_2 = 1321;
	
	public const int EVENT_LIST_MESSAGE_RECEIVED = 1322;
	public const int EVENT_USER_INFO_RECEIVED = 133;	
	public const int EVENT_AVATAR_UPLOAD_DONE = 1331;	
	public const int EVENT_CHECK_USERNAME_EXISTED_DONE = 134;
	public const int EVENT_REGISTER_DONE = 135;
	public const int EVENT_CHANGE_PWD_DONE = 136;
	public const int EVENT_NAP_THE_CAO_DONE = 137;
	public const int EVENT_RANDOM_TABLE_RECIEVED = 138;
	
	public const int EVENT_EVENTS_RECEIVED = 139;
	public const int EVENT_TINH_DIEM = 14;
	
	public const int EVENT_LIST_INVIED_PLAYER_RECEIVED = 141;
	public const int EVENT_INVITE_RECEIVED = 142;
	
	public const int EVENT_DELETE_FRIEND_DONE = 143;
	public const int EVENT_REPLY_FRIEND_REQUEST_DONE = 144;
	
	public const int EVENT_MAKE_FRIEND_REQUEST_RECEIVED = 1441;
	public const int EVENT_FEED_BACK_DONE = 146;
	public const int EVENT_CAPCHA_RECEIVED = 147;
	public const int EVENT_INAPP_ADD_KOIN_DONE= 148;
	public const int EVENT_INAPP_CHECK_DONE = 149;
	
	public const int EVENT_BACAY_FLIP_CARD = 15;
	
	public const int EVENT_GAME_CHAT = 16;
	
	public const int EVENT_TL_SKIP_TURN = 17;
	public const int EVENT_DROP_CARD = 18;
	
	public const int EVENT_PHOM_CARD_DRAWED = 19;
	public const int EVENT_PHOM_CARD_CATCHED = 20;
	public const int EVENT_PHOM_HA_PHOM_REQUESTED = 21;
	public const int EVENT_PHOM_HA_PHOM_DONE = 22;
	public const int EVENT_PHOM_GUI_REQUESTED = 23;
	public const int EVENT_PHOM_GUI_DONE = 24;
	
	public const int EVENT_LIENG_TO_DONE = 25;
	public const int EVENT_LIENG_UP_BO_DONE = 26;
	
	public const int EVENT_BINH_ARRANGE_DONE = 261;
	public const int EVENT_BINH_COMPARE_CHI_DONE = 262;
	public const int EVENT_BINH_SUPER_WIN = 263;
	
	public const int EVENT_GOI_SAM_DONE = 263;
	
	public const int EVENT_CHUONG_START_BLIND = 264;
	public const int EVENT_CHUONG_PRIVATE_BET_REQUESTED = 265;
	public const int EVENT_CHUONG_PRIVATE_BET_CONFIRMED = 266;
	
	/// <summary>
	/// Poker events fill the contiguous run 267 to 278, one per action or phase.
	/// </summary>
	public const int EVENT_POKER_STAND_UP = 267;
	public const int EVENT_POKER_BUYIN = 268;
	public const int EVENT_POKER_DEAL = 269;
	public const int EVENT_POKER_TURN = 270;
	public const int EVENT_DEAL_COMMON_CARDS = 271;
	public const int EVENT_POKER_SHOWN_DOWN = 272;
	public const int EVENT_POKER_END_GAME = 273;
	public const int EVENT_POKER_RE_BUYIN = 274;
	public const int EVENT_POKER_CALL = 275;
	public const int EVENT_POKER_FOLD = 276;
	public const int EVENT_POKER_CHECK = 277;
	public const int EVENT_POKER_BET = 278;
	
	/// <summary>
	/// These sit among the event codes, but their values 3521, 3507 and 3522 lie in the range used
	/// by service codes.
	/// </summary>
	public const int GET_EVENT = 3521;
	public const int FORUM_CONTENT = 3507;
	public const int GET_EVENT_TOP = 3522;
	
	
	/// <summary>
	/// Events 28 to 34 follow on after the earlier run that ends at 26.
	/// </summary>
	public const int EVENT_SEND_MSG_DONE = 28;
	public const int EVENT_SET_QUICK_PLAY = 29;
	public const int EVENT_UPDATE_GENDER_DONE = 30;
	public const int EVENT_MISSION_STATUS_RECEIVED = 31;
	public const int EVENT_UPDATE_BALANCE_DONE = 32;
	
	public const int EVENT_RESUME_GAME = 33;
	public const int EVENT_SHOW_STICKER = 34;
	
	/// <summary>
	/// This run continues from 345 to 353, and the xoc dia events below take 354 to 357.
	/// </summary>
	public const int EVENT_HELP_GAME1 = 345;
	public const int EVENT_FORUM_CONTENT = 346;
	public const int EVENT_FACEBOOK_MONEY = 347;
	public const int EVENT_CHECK_SERVER_STATUS = 348;
	
	public const int EVENT_MISSION_NEW_STYLE = 349;
	
	public const int EVENT_MORE_GAME = 350;
	public const int EVENT_MORE_GAME_MONEY = 351;
	
	public const int EVENT_UPDATE_FRIEND_INFO = 352;
	
	public const int EVENT_XITO_CHOOSE_CARD = 353;
	
	/* xoc dia */
	public const int EVENT_XOCDIA_LAMCAI = 354;
	/// <summary>
	/// 354 is shared with SERVICE_GET_TABLE_PART_BY_PART and 357 with SERVICE_LOGIN_QUICK, more
	/// numbers reused across the two sets.
	/// </summary>
	public const int EVENT_XOCDIA_KETQUA = 355;
	public const int EVENT_XOCDIA_REQ_CAIHO = 356;
	public const int EVENT_XOCDIA_CAIHO = 357;
}
