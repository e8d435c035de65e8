/*
 * Holds process-wide static values that scenes set and read across scene loads, such as table
 * details, blind limits, free-turn data and the chosen slot event and ticket.
 */
using System.Collections;
using UnityEngine;

public class StaticData
{
    public static string eventTime = string.Empty;
    public static bool isBackFromReg = false;

    public static bool mGoToMerchant = false;
    public static bool mTaixiuOnNan = false;

    public static NewsInfo selectedNews;

    public static bool isKicked = false;
    public static int eventId = -1;

    public static bool isResume = false;

    public static string tableName;
    public static ArrayList listPlayer;
    public static KEvent kEventTimePlay;
    public static long tableBlind;

    public static long minBlind;
    public static long maxBlind;

    public static long maxTo;

    public static long host;

    public static long time;

    public static int chuongBetTime;
    public static int chuongFlipTime;
    public static int chuongRemainingTime;
    public static long minChuong;
    public static long maxChuong;
    public static long maxPrivateBet;
    /// <summary>
    /// Defaults to 9 until a scene assigns it.
    /// </summary>
    public static long maxPlayer = 9;

    public static long bacaychuongStatus;
    public static string turn;

    public static long commonPot;

    public static System.Collections.Generic.List<long> lstblind;
    public static System.Collections.Generic.List<long> lstblindvip;

    public static bool goHome;

    public static int freeTurn;

    public static long blindOfFreeTurn;

    public static string changeServerMsg = string.Empty;

    public static string lineOfFreeTurn = string.Empty;

    /// <summary>
    /// -1 means no slot event is chosen. SlotRoomSene.Start resets this and both slot ticket fields
    /// to -1 on each visit.
    /// </summary>
    public static long slotEventId = -1;

    public static long slotTicketId = -1;

    public static long slotTicketType = -1;

    public static string rouletteJackpotRuler;
}
