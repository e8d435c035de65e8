/*
 * Runs the client side of a six-gate dice betting popup, driven by server messages that Dispatch
 * routes by event id and by button handlers wired to the public methods. Each message handler
 * unpacks a flat list of longs at fixed offsets into shared state: per-gate totals in betOnGate,
 * pending stakes in myBet, chip values and tickets per chip level, balance and timers. Stakes
 * build up locally in myBet through the gate buttons and reach the server only through
 * BaucuaBetConfirm. FillBetData and SetBetAndTiketInfo redraw the labels from that state. Update
 * counts runTime down in milliseconds, and the join, bet-request and result handlers reload it.
 */
using rallator.proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BaucuasvScript : PopupBase
{
	/// <summary>
	/// Amounts the server sends for one gate: the gate total and the player's own stake.
	/// </summary>
	public class BetOnGate
	{
		public long totalBet;

		public long myBet;
	}

	/// <summary>
	/// Gate indices used by betOnGate, myBet and mLstGate; the order Huou, Bau, Ga, Ca, Cua, Tom
	/// must match the list built in Start.
	/// </summary>
	private const int BET_HUOU = 0;

	private const int BET_BAU = 1;

	private const int BET_GA = 2;

	private const int BET_CA = 3;

	private const int BET_CUA = 4;

	private const int BET_TOM = 5;

	/// <summary>
	/// Chip level indices into betX, ticketX, ticketXUsed and mLstBtnBet, as set by SelectBetType.
	/// </summary>
	private const int DEFAULT_X1 = 0;

	private const int DEFAULT_X5 = 1;

	private const int DEFAULT_X10 = 2;

	private const int DEFAULT_X50 = 3;

	public GameObject goGrpAction;

	public GameObject goGrpBet;

	public GameObject goGrpFunc;

	public GameObject goBtnReBet;

	public GameObject goBtnConfirm;

	public GameObject goBtnCancel;

	public GameObject mPotX1;

	public GameObject mPotX5;

	public GameObject mPotX10;

	public GameObject mPotX50;

	public GameObject boardKoin;

	public GameObject goSession;

	public GameObject goTime;

	public GameObject betHuou;

	public GameObject betBau;

	public GameObject betGa;

	public GameObject betCa;

	public GameObject betCua;

	public GameObject betTom;

	public GameObject labelTotalHuou;

	public GameObject labelTotalBau;

	public GameObject labelTotalGa;

	public GameObject labelTotalTom;

	public GameObject labelTotalCua;

	public GameObject labelTotalCa;

	public GameObject labelMyHuou;

	public GameObject labelMyBau;

	public GameObject labelMyGa;

	public GameObject labelMyTom;

	public GameObject labelMyCua;

	public GameObject labelMyCa;

	public GameObject labelMyTmpHuou;

	public GameObject labelMyTmpBau;

	public GameObject labelMyTmpGa;

	public GameObject labelMyTmpTom;

	public GameObject labelMyTmpCua;

	public GameObject labelMyTmpCa;

	public GameObject winBau;

	public GameObject winHuou;

	public GameObject winGa;

	public GameObject winTom;

	public GameObject winCua;

	public GameObject winCa;

	public GameObject goBat;

	public GameObject goDia;

	public GameObject goBatDia;

	public GameObject goScrollHistory;

	/// <summary>
	/// Seconds per phase, unpacked from one packed value in BaucuaJoin and multiplied by 1000 when
	/// loaded into runTime.
	/// </summary>
	private int bettime;

	private int waittime;

	private int countVan;

	private int lastAction;

	private int deltaTime;

	private int result;

	/// <summary>
	/// Holds null entries until a state, join or bet message fills them, so every reader skips
	/// nulls.
	/// </summary>
	private BaucuasvScript.BetOnGate[] betOnGate = new BaucuasvScript.BetOnGate[6];

	/// <summary>
	/// Pending stakes per gate, not yet sent; gate buttons and BaucuaLastBet add to them, and
	/// BaucuaBet, cancel and round changes reset them.
	/// </summary>
	private long[] myBet = new long[6];

	/// <summary>
	/// Stake added per gate click at each chip level.
	/// </summary>
	private long[] betX = new long[4];

	/// <summary>
	/// Tickets held per chip level, and how many of them the pending stakes have used; one is
	/// consumed per click while any remain.
	/// </summary>
	private long[] ticketX = new long[4];

	private long[] ticketXUsed = new long[4];

	private List<long> history = new List<long>();

	private List<GameObject> goHistory = new List<GameObject>();

	private List<GameObject> mLstBtnBet = new List<GameObject>();

	private List<GameObject> mLstGate = new List<GameObject>();

	private int mCurrentDefaultKoin;

	private long blind;

	private long miniBalance;

	/// <summary>
	/// Countdown in milliseconds shown by Update as whole seconds.
	/// </summary>
	private float runTime;

	/// <summary>
	/// Flat pairs of (multiplier, gate index) taken from a result message and read by SetBonus.
	/// </summary>
	private List<int> lstBonus = new List<int>();

	private void Start()
	{
		// Order must follow the gate index constants, because SetBonus looks gates up by the index
		// sent from the server.
		List<GameObject> gates = new List<GameObject>();
		gates.Add(this.betHuou);
		gates.Add(this.betBau);
		gates.Add(this.betGa);
		gates.Add(this.betCa);
		gates.Add(this.betCua);
		gates.Add(this.betTom);

		this.mLstGate = gates;
	}

	private void OnEnable()
	{

		// Reapplies every sprite from its atlas each time the popup is enabled.
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box").gameObject, "BaucuasvAtlas", "BauCuaCaBG");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/ButtonClose").gameObject, "TaixiuAtlas", "bt_Close");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/ButtonReBet").gameObject, "BaucuasvAtlas", "bt_Dat");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/ButtonAccept").gameObject, "BaucuasvAtlas", "bt_XacNhan");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/ButtonCancel").gameObject, "BaucuasvAtlas", "bt_Dat");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/ButtonReBetX2").gameObject, "BaucuasvAtlas", "bt_Dat");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxTime").gameObject, "MiniGameAtlas", "taixiu_dia");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupFunction/ButtonTop").gameObject, "TaixiuAtlas", "bt_Top");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupFunction/ButtonHelp").gameObject, "TaixiuAtlas", "bt_HuongDan");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupFunction/ButtonMyHistory").gameObject, "TaixiuAtlas", "bt_LichSu");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia").gameObject, "BaucuasvAtlas", "dia");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia/Bat").gameObject, "BaucuasvAtlas", "bat");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia/BaucuaXucxac").gameObject, "BaucuaXucxacAtlas", "BauCua_00");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia/BaucuaXucxac/XX1").gameObject, "BaucuasvAtlas", "x_bau");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia/BaucuaXucxac/XX2").gameObject, "BaucuasvAtlas", "x_bau");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteBatDia/Dia/BaucuaXucxac/XX3").gameObject, "BaucuasvAtlas", "x_bau");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btncua").gameObject, "BaucuasvAtlas", "Item_Cua");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btnga").gameObject, "BaucuasvAtlas", "Item_Ga");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btntom").gameObject, "BaucuasvAtlas", "Item_Tom");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btnca").gameObject, "BaucuasvAtlas", "Item_Ca");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btnhuou").gameObject, "BaucuasvAtlas", "Item_Huou");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/BoxAnimal/Btnbau").gameObject, "BaucuasvAtlas", "Item_Bau");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/SpriteTitle").gameObject, "BaucuasvAtlas", "Name_BauCua");

		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/Sprite1").gameObject, "BaucuasvAtlas", "small_Shadown");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/Sprite2").gameObject, "BaucuasvAtlas", "small_Shadown");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/Sprite3").gameObject, "BaucuasvAtlas", "small_Shadown");
		AssetLoader.GetInstance().SetImage(this.gameObject.transform.Find("Box/GroupBet/Sprite4").gameObject, "BaucuasvAtlas", "small_Shadown");
	}

	private void Update()
	{
		float deltaTime = Time.deltaTime;
		// Subtracts the frame time in whole milliseconds; for example 16.7 ms becomes 16.
		this.runTime -= (long)(deltaTime * 1000f);

		if (this.runTime > 0f)
		{
			// Shows truncated seconds, so 5400 ms displays as "5"; once runTime reaches zero the
			// label keeps its last value.
			this.goTime.GetComponent<UILabel>().text = string.Empty + (int)(this.runTime / 1000f);

			if (this.runTime / 1000f <= 5f)
			{
				this.goTime.GetComponent<UILabel>().color = Color.red;
			}
			else
			{
				this.goTime.GetComponent<UILabel>().color = Color.red;
			}
		}
	}

	public override void ClosePopup()
	{
		// Tells the session the player is leaving before the base class closes the popup.
		RallatorContext.GetInstance().session.BaucuasvLeave();
		base.ClosePopup();
	}

	/// <summary>
	/// Routes server events to their handlers by id; END_BET and ADDVIEWER are received but do
	/// nothing.
	/// </summary>
	public void Dispatch(KEvent kEvent)
	{
		switch (kEvent.eventId)
		{
			case EventID.CLIENT_BAUCUA_TOP:
				this.BaucuaTop((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_HISTORY:
				CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
				GameObject goRoot = GameObject.Find("UI Root");

				// Without a "UI Root" object there is nowhere to attach the panel, so the history
				// reply is dropped.
				if (goRoot == null)
				{
					return;
				}

				UnityEngine.Object prefab = Resources.Load("PanelBaucuasvMyHistory", typeof(UnityEngine.Object));
				GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
				BaucuasvMyHistoryScript myHistoryScript = goPanel.GetComponent<BaucuasvMyHistoryScript>();
				myHistoryScript.SetBaucuaData(proto.lstIntValue);
				break;

			case EventID.CLIENT_BAU_CUA_LAST_BET:
				this.BaucuaLastBet((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_BET:
				this.BaucuaBet((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_REQ_BET:
				this.BaucuaReqBet((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_END_BET:
				break;

			case EventID.CLIENT_BAUCUA_RESULT:
				base.StartCoroutine(this.BaucuaGetResult((GambPlayerResult)kEvent.dataObject));
				break;

			case EventID.CLIENT_BAUCUA_STATE:
				this.BaucuaState((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_INFO:
				this.BaucuaJoin((CommonVectorValue)kEvent.dataObject);
				break;

			case EventID.CLIENT_BAUCUA_ADDVIEWER:
				break;
		}
	}

	/// <summary>
	/// Layout: indices 0..11 hold six (total, own) pairs in gate order. With fewer than 12 values
	/// the old gate data is kept and only redrawn.
	/// </summary>
	private void BaucuaState(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		this.SetBalance(this.miniBalance);

		if (lstIntValue.Count >= 12)
		{
			for (int i = 0; i < 6; i++)
			{
				BaucuasvScript.BetOnGate betOnGate = new BaucuasvScript.BetOnGate();
				betOnGate.totalBet = lstIntValue[i * 2];
				betOnGate.myBet = lstIntValue[i * 2 + 1];
				this.betOnGate[i] = betOnGate;
			}
		}

		this.FillBetData();
	}

	/// <summary>
	/// With reset true, clears every gate's multiplier label; otherwise writes "X n" on each gate
	/// from lstBonus whose multiplier is above 1. For example lstBonus [3, 2, 1, 4] labels gate 2
	/// "X 3" and leaves gate 4 unchanged.
	/// </summary>
	private void SetBonus(bool reset)
	{
		if (reset)
		{
			foreach (GameObject goGate in this.mLstGate)
			{
				goGate.transform.Find("LabelX").gameObject.GetComponent<UILabel>().text = string.Empty;
			}
		}
		else

		{
			for (int i = 0; i < this.lstBonus.Count / 2; i++)
			{
				GameObject goGate = this.mLstGate[this.lstBonus[i * 2 + 1]];

				if (this.lstBonus[i * 2] > 1)
				{
					goGate.transform.Find("LabelX").gameObject.GetComponent<UILabel>().text = "X " + this.lstBonus[i * 2];
				}
			}
		}
	}

	/// <summary>
	/// Opens the leaderboard panel under "UI Root" and fills it with the numbers and strings from
	/// the reply.
	/// </summary>
	private void BaucuaTop(CommonVectorValue proto)
	{
		GameObject goRoot = GameObject.Find("UI Root");

		if (goRoot == null)
		{
			return;
		}

		UnityEngine.Object prefab = Resources.Load("PanelTaixiuTop", typeof(UnityEngine.Object));
		GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
		PanelTaixiuTopScript topScript = goPanel.GetComponent<PanelTaixiuTopScript>();
		topScript.SetData(proto.lstIntValue, proto.lstStringValue);
	}

	/// <summary>
	/// Moves existing cells left to make room, then lays the new points along a 240-wide strip in
	/// 50-wide cells. The list is placed in reverse, so points[0] ends up rightmost. Tracing one
	/// point: shift is 50, x starts at -50 + 120 - 25 = 45, and the single cell lands at 95.
	/// </summary>
	private void AddHistory(List<long> points)
	{
		List<long> reversedPoints = new List<long>();

		if (points != null && points.Count > 0)
		{
			for (int i = points.Count - 1; i >= 0; i--)
			{
				reversedPoints.Add(points[i]);
			}
		}

		int stripWidth = 240;
		int cellWidth = 50;
		// Reads points.Count without the null check used above.
		int shift = points.Count * cellWidth;
		
		foreach (GameObject goCell in this.goHistory)
		{
			goCell.transform.localPosition = new Vector3(goCell.transform.localPosition.x - shift, goCell.transform.localPosition.y, 0f);
		}

		int x = -shift + stripWidth / 2 - cellWidth / 2;
		int y = 0;
		// Cell numbers continue from the existing cells, so the second batch starts after the
		// first.
		int cellNumber = this.goHistory.Count + 1;
		
		foreach (long point in reversedPoints)
		{
			x += cellWidth;
			UnityEngine.Object prefab = Resources.Load("RowlHistorySicbo", typeof(UnityEngine.Object));
			GameObject goCell = NGUITools.AddChild(this.goScrollHistory, (GameObject)prefab);
			CellHistoryScript cellScript = goCell.GetComponent<CellHistoryScript>();
			cellScript.setPointSicbo((int)point, cellNumber);
			goCell.transform.localPosition = new Vector3(x, y, 0f);
			this.goHistory.Add(goCell);
			cellNumber++;
		}
	}

	/// <summary>
	/// Plays one result: it applies the multipliers, shakes, reveals the dice after 2 s, updates
	/// the balance, clears all stakes, and after another 3.5 s adds the history cell and floats the
	/// won or lost amount.
	/// </summary>
	private IEnumerator BaucuaGetResult(GambPlayerResult result)
	{
		// A zero-second wait still hands the remaining steps to a later frame.
		yield return new WaitForSeconds(0f);
		this.lstBonus = new List<int>();
		this.lstBonus.AddRange(result.lstCardId);
		this.SetBonus(false);
		// The countdown now runs over the wait phase instead of the betting phase.
		this.runTime = this.waittime * 1000L;
		DiaView dscript = this.goDia.GetComponent<DiaView>();
		dscript.mOnMove = false;
		dscript.ShakeBaucua();
		yield return new WaitForSeconds(2f);
		int point = result.point;
		this.goBat.GetComponent<BauCuaView>().ShowViBC(point);
		this.goBat.GetComponent<BauCuaView>().setScale();
		this.miniBalance = result.balance;
		// Also copies the balance into the shared player info so other screens see it.
		RallatorContext.GetInstance().mInfo.balance = this.miniBalance;
		long diffMoney = result.money;

		for (int i = 0; i < this.betOnGate.Length; i++)
		{
			if (this.betOnGate[i] != null)
			{
				this.betOnGate[i].myBet = 0L;
				this.betOnGate[i].totalBet = 0L;
				this.myBet[i] = 0L;
			}
		}

		this.FillBetData();
		yield return new WaitForSeconds(3.5f);
		this.SetBalance(this.miniBalance);
		List<long> points = new List<long>();
		points.Add(point);
		this.AddHistory(points);
		this.AddKoinEffectToPos(diffMoney);
	}

	/// <summary>
	/// Uses the yellow label for a positive amount and the grey one for zero or a loss, then moves
	/// it up from (70, -50) to (70, 120) inside Box/PanelMoney.
	/// </summary>
	public void AddKoinEffectToPos(long koin)
	{
		string prefabName = (koin > 0L) ? "LabelKoinYellow2" : "LabelKoinGrey";
		GameObject goPanelMoney = GameObject.Find("Box/PanelMoney").gameObject;
		UnityEngine.Object prefab = UnityEngine.Resources.Load(prefabName, typeof(UnityEngine.Object));
		GameObject goKoin = NGUITools.AddChild(goPanelMoney, (GameObject)prefab);
		LabelKoinScript koinScript = goKoin.GetComponent<LabelKoinScript>();
		koinScript.SetKoin(koin);
		float fromX = 70f;
		float toX = 70f;
		float fromY = -50f;
		float toY = 120f;
		koinScript.Move(new Vector2(fromX, fromY), new Vector2(toX, toY));
	}

	/// <summary>
	/// Sends stakes as interleaved (gate index, amount) pairs, zeros included, plus the ticket
	/// counts used. For example stakes {0, 100, 0, 0, 0, 0} go as [0,0, 1,100, 2,0, 3,0, 4,0, 5,0].
	/// </summary>
	public void BaucuaBetConfirm()
	{
		List<long> bets = new List<long>();

		for (int i = 0; i < this.myBet.Length; i++)
		{
			bets.Add(i);
			bets.Add(this.myBet[i]);
		}

		RallatorContext.GetInstance().session.BaucuasvBet(this.ticketXUsed, bets);
	}

	/// <summary>
	/// Starts a betting round. Index 0 is the blind and index 1 the session number. It restarts the
	/// countdown at bettime, closes the bowl, clears all stakes and clears the multiplier labels.
	/// </summary>
	private void BaucuaReqBet(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		this.blind = lstIntValue[0];
		long sessionNumber = lstIntValue[1];
		this.goSession.GetComponent<UILabel>().text = "# " + sessionNumber;
		this.runTime = this.bettime * 1000L;
		this.goBat.SetActive(true);
		this.goBat.GetComponent<BauCuaView>().HideViBC();
		this.goBat.GetComponent<BauCuaView>().Close();

		for (int i = 0; i < this.betOnGate.Length; i++)
		{
			// Only gates that have received data are cleared, so their pending stakes are reset
			// too; a gate with null data keeps its pending stake.
			if (this.betOnGate[i] != null)
			{
				this.betOnGate[i].myBet = 0L;
				this.betOnGate[i].totalBet = 0L;
				this.myBet[i] = 0L;
			}
		}

		this.FillBetData();
		this.lstBonus = new List<int>();
		this.SetBonus(true);
	}

	/// <summary>
	/// Handles the full snapshot sent on join. Index 0 packs both phase lengths, 1 is the session
	/// count, 2..13 are six gate pairs, 14 the last action, 15 the milliseconds left, 16 the
	/// balance, 17 the blind, 18 the result, 19..26 are (chip value, tickets) for four levels, and
	/// 27 onward is history.
	/// </summary>
	private void BaucuaJoin(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		// The value is split by 1000: for example 30005 gives bettime 30 and waittime 5.
		this.bettime = (int)lstIntValue[0] / 1000;
		this.waittime = (int)(lstIntValue[0] % 1000L);
		this.countVan = (int)lstIntValue[1];

		if (lstIntValue.Count > 14)
		{
			for (int i = 0; i < 6; i++)
			{
				BaucuasvScript.BetOnGate betOnGate = new BaucuasvScript.BetOnGate();
				betOnGate.totalBet = lstIntValue[2 + i * 2];
				betOnGate.myBet = lstIntValue[2 + i * 2 + 1];
				this.betOnGate[i] = betOnGate;
			}
		}

		// These fixed indices are read whatever the count check above decided, so the list must
		// hold at least 27 values.
		this.lastAction = (int)lstIntValue[14];
		Debug.Log("--------- last action =" + this.lastAction);
		this.deltaTime = (int)lstIntValue[15];
		this.runTime = (long)this.deltaTime;
		this.miniBalance = lstIntValue[16];
		this.blind = lstIntValue[17];
		this.result = (int)lstIntValue[18];

		for (int j = 0; j < 4; j++)
		{
			this.betX[j] = lstIntValue[19 + j * 2];
			this.ticketX[j] = lstIntValue[19 + j * 2 + 1];
		}

		// History values are appended to the existing list and all of it goes to AddHistory.
		for (int k = 27; k < lstIntValue.Count; k++)
		{
			this.history.Add(lstIntValue[k]);
		}

		this.AddHistory(this.history);
		this.goSession.GetComponent<UILabel>().text = "# " + this.countVan;
		this.SetBalance(this.miniBalance);

		// For 23351 only the bet labels are redrawn. For 23352 with more than 2000 ms left, the
		// stored result is shown and the bowl object is hidden.
		if (this.lastAction == 23351)
		{
			this.FillBetData();
		}
		else if (this.lastAction == 23352 && this.deltaTime > 2000)
		{
			Vector2 pos = this.goBat.transform.localPosition;
			this.goBat.GetComponent<BauCuaView>().setPosition(pos);
			this.goBat.GetComponent<BauCuaView>().ShowResult(this.result);
			this.goBat.SetActive(false);
		}

		this.SetBetAndTiketInfo();
	}

	/// <summary>
	/// Builds the chip button list on first use in X1, X5, X10, X50 order to match the chip level
	/// indices. It then shows each level's chip value and a ticket badge with the number held,
	/// hiding the badge when there are none.
	/// </summary>
	private void SetBetAndTiketInfo()
	{
		if (this.mLstBtnBet.Count == 0)
		{
			List<GameObject> betButtons = new List<GameObject>();
			betButtons.Add(this.mPotX1);
			betButtons.Add(this.mPotX5);
			betButtons.Add(this.mPotX10);
			betButtons.Add(this.mPotX50);
			this.mLstBtnBet = betButtons;
		}

		for (int i = 0; i < this.mLstBtnBet.Count; i++)
		{
			this.mLstBtnBet[i].transform.Find("Label").GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(this.betX[i], 1000L);

			if (this.ticketX[i] > 0L)
			{
				this.mLstBtnBet[i].transform.Find("SpriteTicket").gameObject.SetActive(true);
				this.mLstBtnBet[i].transform.Find("SpriteTicket/Sprite/Label").GetComponent<UILabel>().text = this.ticketX[i] + string.Empty;
			}
			else
			{
				this.mLstBtnBet[i].transform.Find("SpriteTicket").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Handles the bet reply. Index 0 is the new balance, 1..12 are six gate pairs, and 13..16 are
	/// ticket counts per chip level. Pending stakes are always dropped; ticket usage resets only
	/// when the ticket values are present.
	/// </summary>
	private void BaucuaBet(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		this.miniBalance = lstIntValue[0];
		this.SetBalance(this.miniBalance);

		if (lstIntValue.Count >= 13)
		{
			for (int i = 0; i < 6; i++)
			{
				BaucuasvScript.BetOnGate betOnGate = new BaucuasvScript.BetOnGate();
				betOnGate.totalBet = lstIntValue[1 + i * 2];
				betOnGate.myBet = lstIntValue[1 + i * 2 + 1];
				this.betOnGate[i] = betOnGate;
			}
		}

		this.myBet = new long[6];

		if (lstIntValue.Count >= 17)
		{
			for (int j = 13; j < 17; j++)
			{
				this.ticketX[j - 13] = lstIntValue[j];
				this.ticketXUsed[j - 13] = 0L;
			}
		}

		this.SetBetAndTiketInfo();
		this.FillBetData();
	}

	/// <summary>
	/// Adds the server's last-round stakes at indices 1..6, multiplied by index 0, onto any pending
	/// stakes instead of replacing them.
	/// </summary>
	private void BaucuaLastBet(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		long multiplier = lstIntValue[0];

		if (lstIntValue.Count >= 7)
		{
			for (int i = 1; i < 7; i++)
			{
				this.myBet[i - 1] += lstIntValue[i] * multiplier;
			}
		}

		this.FillBetData();
	}

	/// <summary>
	/// Redraws the balance, the total and own labels for each gate that has data, and all six
	/// pending-stake labels from myBet.
	/// </summary>
	private void FillBetData()
	{
		this.SetBalance(this.miniBalance);

		for (int i = 0; i < this.betOnGate.Length; i++)
		{
			if (this.betOnGate[i] != null)
			{
				switch (i)
				{
					case 0:
						this.labelTotalHuou.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyHuou.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;

					case 1:
						this.labelTotalBau.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyBau.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;

					case 2:
						this.labelTotalGa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyGa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;

					case 3:
						this.labelTotalCa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyCa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;

					case 4:
						this.labelTotalCua.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyCua.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;

					case 5:
						this.labelTotalTom.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].totalBet);
						this.labelMyTom.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.betOnGate[i].myBet);
						break;
				}
			}
		}

		this.labelMyTmpHuou.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[0]);
		this.labelMyTmpBau.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[1]);
		this.labelMyTmpCa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[3]);
		this.labelMyTmpCua.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[4]);
		this.labelMyTmpGa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[2]);
		this.labelMyTmpTom.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[5]);
	}

	/// <summary>
	/// Adds the selected chip value to this gate. A ticket is counted as used only while unused
	/// ones remain, and the stake is added either way. The other five gate handlers follow the same
	/// steps.
	/// </summary>
	public void BetHuou()
	{
		this.myBet[0] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpHuou.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[0]);
	}

	public void BetBau()
	{
		this.myBet[1] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpBau.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[1]);
	}

	public void BetGa()
	{
		this.myBet[2] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpGa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[2]);
	}

	public void BetCa()
	{
		this.myBet[3] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpCa.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[3]);
	}

	public void BetCua()
	{
		this.myBet[4] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpCua.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[4]);
	}

	public void BetTom()
	{
		this.myBet[5] += this.betX[this.mCurrentDefaultKoin];

		if (this.ticketX[this.mCurrentDefaultKoin] - this.ticketXUsed[this.mCurrentDefaultKoin] > 0L)
		{
			this.ticketXUsed[this.mCurrentDefaultKoin]++;
			this.SetBetAndTiketInfo();
		}

		this.labelMyTmpTom.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(this.myBet[5]);
	}

	public void X1()
	{
		this.SelectBetType(0);
	}

	public void X5()
	{
		this.SelectBetType(1);
	}

	public void X10()
	{
		this.SelectBetType(2);
	}

	public void X50()
	{
		this.SelectBetType(3);
	}

	/// <summary>
	/// Choosing the level that is already current returns at once without changing any focus.
	/// Otherwise all four buttons lose focus and only the chosen one regains it.
	/// </summary>
	private void SelectBetType(int type)
	{
		if (this.mCurrentDefaultKoin == type)
		{
			return;
		}

		this.mCurrentDefaultKoin = type;
		this.mPotX1.GetComponent<ButtonX>().UnFocus();
		this.mPotX5.GetComponent<ButtonX>().UnFocus();
		this.mPotX10.GetComponent<ButtonX>().UnFocus();
		this.mPotX50.GetComponent<ButtonX>().UnFocus();

		switch (type)
		{
			case 0:
				this.mPotX1.GetComponent<ButtonX>().Focus();
				break;

			case 1:
				this.mPotX5.GetComponent<ButtonX>().Focus();
				break;

			case 2:
				this.mPotX10.GetComponent<ButtonX>().Focus();
				break;

			case 3:
				this.mPotX50.GetComponent<ButtonX>().Focus();
				break;
		}
	}

	/// <summary>
	/// Discards all pending stakes and the tickets they used, then refreshes the chip buttons; gate
	/// totals and own amounts are left alone.
	/// </summary>
	public void ButtonCancelClick()
	{
		for (int i = 0; i < this.myBet.Length; i++)
		{
			this.myBet[i] = 0L;
		}

		this.labelMyTmpHuou.GetComponent<UILabel>().text = "0";
		this.labelMyTmpBau.GetComponent<UILabel>().text = "0";
		this.labelMyTmpCa.GetComponent<UILabel>().text = "0";
		this.labelMyTmpCua.GetComponent<UILabel>().text = "0";
		this.labelMyTmpGa.GetComponent<UILabel>().text = "0";
		this.labelMyTmpTom.GetComponent<UILabel>().text = "0";
		this.ticketXUsed = new long[4];
		this.SetBetAndTiketInfo();
	}

	public void ButtonReBetClick()
	{
		// Asks the session for the last bet with multiplier 1; the X2 button asks with 2.
		RallatorContext.GetInstance().session.BaucuasvLastBet(1);
	}

	public void ButtonReBetX2Click()
	{
		RallatorContext.GetInstance().session.BaucuasvLastBet(2);
	}

	public void ButtonHelpClick()
	{
		RallatorContext.GetInstance().session.RequestHelp("baucuasv");
	}

	public void ButtonMyHistoryClick()
	{
		RallatorContext.GetInstance().session.BaucuasvHistory();
	}

	public void ButtonTopClick()
	{
		RallatorContext.GetInstance().session.BaucuasvTop();
	}
}
