/*
 * Draws the blackjack table: the cards of the host and of three gates, each gate with a main hand
 * and a split hand, plus the chip pots that bets, payouts and losses move between. Card and pot
 * state lives in per-gate lists of GameObjects that every operation looks up, changes and lays out
 * again. Seat and gate numbers arrive in server form and are mapped to screen slots through the
 * GameBlackjack listener, so SetListener must run before any method that takes a position or gate.
 * The value 999 marks the host/banker throughout, both for card lists and for finished pots.
 * DestroyCard ends a round by clearing nearly all of this state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackjackDeck : MonoBehaviour {

	/// <summary>
	/// Card pixel sizes feed the layout offsets; with integer division CARD_WIDTH / 4 is 17 and
	/// CARD_HEIGHT / 4 is 23.
	/// </summary>
	private int BOX_WIDTH = 150;
	private int BOX_HEIGHT = 120;
	private int CARD_WIDTH = 70;
	private int CARD_HEIGHT = 94;
	/// <summary>
	/// Scene anchors assigned in the Inspector: gate anchors place cards and main pots, the P gate
	/// anchors place side-bet pots, player anchors are seats that chips fly from and back to, and
	/// goDealer and goDestroy are where dealt cards start and discarded cards end.
	/// </summary>
	public GameObject goGate0;
	public GameObject goGate1;
	public GameObject goGate2;
	public GameObject goDealer;
	public GameObject goHost;
	public GameObject goDestroy;
	public GameObject goGateP0;
	public GameObject goGateP1;
	public GameObject goGateP2;
	public GameObject goPlayer0;
	public GameObject goPlayer1;
	public GameObject goPlayer2;
    public GameObject goCheckBlackjack;

    /// <summary>
    /// Set in Start; OFFSET_X is the horizontal step between normal-size cards and OFFSET_X_SMALL
    /// the step for half-size cards.
    /// </summary>
    float SCREEN_WIDTH;
	float SCREEN_HEIGHT;
	float OFFSET_X;
	float OFFSET_X_SMALL;

	/// <summary>
	/// Offset from a gate anchor to the first card of the focused hand.
	/// </summary>
	float OFFSET_START_X = -50;
	float OFFSET_START_Y = 50;

	/// <summary>
	/// Host cards; picked when the listener maps a position to 999.
	/// </summary>
	List<GameObject> mLstCardHost = new List<GameObject>();

	/// <summary>
	/// One list per gate and hand: hand 0 is the main hand and hand 1 holds the card moved out by
	/// Split.
	/// </summary>
	List<GameObject> mLstCardGate0Hand0 = new List<GameObject>();
	List<GameObject> mLstCardGate0Hand1 = new List<GameObject>();

	List<GameObject> mLstCardGate1Hand0 = new List<GameObject>();
	List<GameObject> mLstCardGate1Hand1 = new List<GameObject>();

	List<GameObject> mLstCardGate2Hand0 = new List<GameObject>();
	List<GameObject> mLstCardGate2Hand1 = new List<GameObject>();

	/// <summary>
	/// Live UI objects by role: point boards, main-bet pots, side-bet pots, finished pots per
	/// player or banker, insurance pots, and focus markers; lookups scan these lists by gate, hand
	/// and player index.
	/// </summary>
	List<GameObject> mLstBoardPoint = new List<GameObject>();
	List<GameObject> mLstBet = new List<GameObject>();
	List<GameObject> mLstPotBet = new List<GameObject>();
	List<GameObject> mLstPotBetP = new List<GameObject>();
	List<GameObject> mLstPotDone = new List<GameObject>();
	List<GameObject> mLstPotInsurance = new List<GameObject>();
	List<GameObject> mLstFocus = new List<GameObject>();

	/// <summary>
	/// Seconds for a card move; a move combined with a scale change takes half of it.
	/// </summary>
	float CARD_MOVE = 0.3f;

	/// <summary>
	/// Hand 1, and whichever hand is not focused, shows at half size; LayoutCard compares the
	/// target scale with CARD_SCALE_SMALL to choose the x step.
	/// </summary>
	Vector2 CARD_SCALE_SMALL = new Vector2(0.5f, 0.5f);
	Vector2 CARD_SCALE_NORMAL = new Vector2(1f, 1f);

    /// <summary>
    /// Chip unit used by ConvertMoneyToChip; it must not be zero, since the conversion divides by
    /// it.
    /// </summary>
    public long mTableBlind = 1;
	/// <summary>
	/// Needed by every position mapping, so it must be set before cards or bets arrive.
	/// </summary>
	private GameBlackjack listener;

	// Use this for initialization
	void Start () {
		SCREEN_WIDTH = 1280f;
		SCREEN_HEIGHT = ((SCREEN_WIDTH) / UICamera.mainCamera.aspect);
		OFFSET_X = 35.6f;
		OFFSET_X_SMALL = OFFSET_X / 2f;
	}

	public void ShowCheckBlackjack (bool show) {
		goCheckBlackjack.SetActive (show);
	}

	public void SetListener(GameBlackjack listener) {
		this.listener = listener;
	}

	/// <summary>
	/// Splits a two-card main hand: the second card moves into hand 1, shrinks and slides to the
	/// unfocused spot (hand 1 against focus 0). Any other card count leaves everything unchanged.
	/// </summary>
	public void Split(int gate) {
		List<GameObject> lstCard = GetListCard(gate, 0);
		List<GameObject> newList = GetListCard(gate, 1);
		if(lstCard.Count != 2) {
			return;
		}
		newList.Add(lstCard[1]);
		lstCard.RemoveAt(1);
		Vector2 pos = GetGatePosOfCard(gate , 1, 0);
		foreach(GameObject go in newList) {
			CardScript script = go.GetComponent<CardScript>();
			script.SetScaleTo(CARD_SCALE_SMALL);
		}
		LayoutCard(newList, pos, true, false, true);
		// The gate's point board no longer fits either hand, so the first one found for this gate
		// is destroyed; the break ends the loop right after removal so the list is not iterated
		// again after it changed.
		foreach(GameObject go in mLstBoardPoint) {
			if(go.GetComponent<BoardPointView>().mGate == gate) {
				mLstBoardPoint.Remove(go);
				Destroy(go);
				break;
			}
		}
	}

	/// <summary>
	/// Pays a blackjack after a 0.1 s delay: chips worth money appear at the banker's finished-pot
	/// spot and join the bet pot, then after 0.5 s all chips and the total move into the player's
	/// finished pot and the bet pot is destroyed. With no matching bet pot nothing happens.
	/// </summary>
	public IEnumerator HandGetBlackjack(int position, int gate, int hand, long money) {
		yield return new WaitForSeconds (0.1f);
		GameObject playerPotDone = GetPotDone (position, true);
		Vector2 from = GetPotDonePostion (999);
		GameObject potB = GetPotBet (position, gate, hand, false);
		if (potB != null && playerPotDone != null) {

			long[] bets = ConvertMoneyToChip (money);
			PotView ps = potB.GetComponent<PotView> ();
			for (int i = 0; i < bets.Length; i++) {
				for (int j = 0; j < bets [i]; j++) {
					Object koin = Resources.Load ("PotKoin", typeof(Object));
					GameObject to = NGUITools.AddChild (gameObject, (GameObject)koin);
					to.GetComponent<UISprite> ().spriteName = GetKoinType (i);
					to.transform.localPosition = from;
					ps.AddValue (to);
				}
			}
			ps.AddMoney (money);
			yield return new WaitForSeconds (0.5f);
			foreach (GameObject go in potB.GetComponent<PotView>().GetListValue()) {
				playerPotDone.GetComponent<PotView> ().AddValue (go);
			}
			playerPotDone.GetComponent<PotView> ().AddMoney (potB.GetComponent<PotView> ().money);
			mLstPotBet.Remove (potB);
			Destroy (potB);
		}
    }

	/// <summary>
	/// Settles the side bet of one seat on one gate. Positive money is a win: payout chips come
	/// from the banker's spot into the side pot, then after 0.5 s everything moves to the player's
	/// finished pot. Negative money sends the side pot to the banker's finished pot, and zero does
	/// nothing.
	/// </summary>
	public IEnumerator CheckPair(int position, int gate, long money) {
		if (money != 0) {
			Vector2 from = Vector2.zero;
			Vector2 to = Vector2.zero;
			if (money > 0) {
				from = GetPotDonePostion (999);

				GameObject pPot = null;
				foreach (GameObject pot in mLstPotBetP) {
					PotView ps = pot.GetComponent<PotView> ();
					if (ps.mFromPlayerIndex == position && ps.mGate == gate) {
						pPot = pot;

						long[] bets = ConvertMoneyToChip (money);
						for (int i = 0; i < bets.Length; i++) {
							for (int j = 0; j < bets [i]; j++) {
								Object koin = Resources.Load ("PotKoin", typeof(Object));
								GameObject value = NGUITools.AddChild (gameObject, (GameObject)koin);
								value.GetComponent<UISprite> ().spriteName = GetKoinType (i);
								value.transform.localPosition = from;
								ps.AddValue (value);
							}
						}
						ps.AddMoney (money);
					}
				}

				yield return new WaitForSeconds (0.5f);

				if (pPot != null) {
					to = GetPotDonePostion (position);
					GameObject potDone = GetPotDone (position, true);

					foreach (GameObject go in pPot.GetComponent<PotView>().GetListValue()) {

						PotView ps = potDone.GetComponent<PotView>();
						ps.AddValue (go);

					}
					potDone.GetComponent<PotView>().AddMoney (pPot.GetComponent<PotView>().money);
					mLstPotBetP.Remove (pPot);
					Destroy (pPot);
				}

			} else {
				// A losing side pot is found here with no chips added, and its full amount goes to
				// the banker.
				GameObject pPot = null;
				foreach (GameObject pot in mLstPotBetP) {
					PotView ps = pot.GetComponent<PotView> ();
					if (ps.mFromPlayerIndex == position && ps.mGate == gate) {
						pPot = pot;
					}
				}
				if (pPot != null) {
					to = GetPotDonePostion (999);
					GameObject potDone = GetPotDone (999, true);

					foreach (GameObject go in pPot.GetComponent<PotView>().GetListValue()) {

						PotView ps = potDone.GetComponent<PotView>();
						ps.AddValue (go);

					}
					potDone.GetComponent<PotView>().AddMoney (pPot.GetComponent<PotView>().money);
					mLstPotBetP.Remove (pPot);
					Destroy (pPot);
				}
			}

		}
	}

	/// <summary>
	/// Sends every insurance pot to the host anchor and starts an empty list; the pots are only
	/// handed to Move here, not destroyed directly.
	/// </summary>
	public void HostGetInsurance() {
		Vector2 pos = new Vector2(goHost.transform.localPosition.x, goHost.transform.localPosition.y);
		foreach(GameObject go in mLstPotInsurance) {
			PotView script = go.GetComponent<PotView>();
			script.Move(pos, 0.2f, true);
		}
		mLstPotInsurance = new List<GameObject>();
	}

	/// <summary>
	/// lstLong is read in pairs of gate and amount, e.g. [1, 50, 2, 30] makes two pots, 50 on gate
	/// 1 and 30 on gate 2; a trailing odd element is ignored by the integer division. Each pot
	/// starts at the seat, shows its amount and moves 180 above the seat's hand-0 pot slot for that
	/// gate.
	/// </summary>
	public void Insurance(int position, List<long>lstLong) {
		string prefabPath = "PotView";
		Vector2 playerPos = GetPlayerPostion(position);
		int step = 2;
		float OFFSET_Y_INS = 180;
		for(int i = 0; i < lstLong.Count / step; i++) {
			Object prefab = Resources.Load(prefabPath, typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			PotView script = go.GetComponent<PotView>();
			script.SetPosition(playerPos);
			script.mFromPlayerIndex = position;
			script.mGate = (int)lstLong[i * step];
			mLstPotInsurance.Add(go);
			script.SetMoney(lstLong[i * step + 1]);
			Vector2 to = GetPotPos(position, (int)lstLong[i * step], 0, 0) + new Vector2(0, OFFSET_Y_INS);
			script.Move(to, 0.2f);
			long money = lstLong[i * step + 1];
			// Chips are only created for a positive amount; a zero insurance still gets a pot
			// showing 0.
			if (money > 0) {
				long[] bets = ConvertMoneyToChip (money);
				for (int k = 0; k < bets.Length; k++) {
					for (int j = 0; j < bets [k]; j++) {
						Object koin = Resources.Load ("PotKoin", typeof(Object));
						GameObject value = NGUITools.AddChild (gameObject, (GameObject)koin);
						value.GetComponent<UISprite> ().spriteName = GetKoinType (k);
						value.transform.localPosition = playerPos;
						script.AddValue (value);
					}
				}
			}
		}
	}

	//type: 0: bet, 1: bet p
	public void Bet(int position, int gate, int hand, int type, long money, long total) {
		// Main bets (type 0) are keyed by seat, gate and hand, side bets (type 1) by seat and gate
		// only. A missing pot is created at the seat and slid to its slot, with its board hidden
		// for hand 1; total becomes the shown amount, while money only decides which new chips fly
		// in from the seat.
		string prefabPath = "PotView";
		Vector2 playerPos = GetPlayerPostion(position);
		GameObject pPot = null;
		if(type == 0) {
			foreach (GameObject pot in mLstPotBet) {
				PotView ps = pot.GetComponent<PotView>();
				if(ps.mFromPlayerIndex == position && ps.mGate == gate && ps.mHand == hand) {
					pPot = pot;
				}
			}
		} else if(type == 1) {
			foreach (GameObject pot in mLstPotBetP) {
				PotView ps = pot.GetComponent<PotView>();
				if(ps.mFromPlayerIndex == position && ps.mGate == gate) {
					pPot = pot;
				}
			}
		}
		if(pPot == null) {
			Object prefab = Resources.Load(prefabPath, typeof(Object));
			pPot = NGUITools.AddChild(gameObject, (GameObject)prefab);
			PotView script = pPot.GetComponent<PotView>();
			script.SetPosition(playerPos);
			script.mFromPlayerIndex = position;
			script.mGate = gate;
			script.mHand = hand;
			script.mType = type;
			if(hand == 1) {
				script.HideBoard();
			}
			if(type == 0) {
				mLstPotBet.Add(pPot);
			} else if(type == 1) {
				mLstPotBetP.Add(pPot);
			}
			script.Move(GetPotPos(position, gate, hand, type), 0.2f);
		}
		PotView potScript = pPot.GetComponent<PotView>();
		potScript.SetMoney(total);

		Vector2 gatePos = GetGatePos (gate, type);
		if (money > 0) {
			long[] bets = ConvertMoneyToChip (money);
			for (int i = 0; i < bets.Length; i++) {
				for (int j = 0; j < bets [i]; j++) {
					Object koin = Resources.Load ("PotKoin", typeof(Object));
					GameObject to = NGUITools.AddChild (gameObject, (GameObject)koin);
					to.GetComponent<UISprite> ().spriteName = GetKoinType (i);
					to.transform.localPosition = playerPos;
					potScript.AddValue (to);
				}
			}
		}
	}

	/// <summary>
	/// Ends a round: cards slide to goDestroy and every card list is emptied, while bet, finished,
	/// board and focus objects are destroyed at once. Insurance pots are not touched here; they
	/// leave through HostGetInsurance or CalculateInsuranceMoney. Focus is reset to -1 so the next
	/// FocusHand treats any gate as new.
	/// </summary>
	public void DestroyCard() {

		Vector2 pos = new Vector2(goDestroy.transform.localPosition.x, goDestroy.transform.localPosition.y);

		foreach (GameObject go in mLstCardHost) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardHost.Clear();

		foreach (GameObject go in mLstCardGate0Hand0) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate0Hand0.Clear();
		foreach (GameObject go in mLstCardGate0Hand1) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate0Hand1.Clear();

		foreach (GameObject go in mLstCardGate1Hand0) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate1Hand0.Clear();
		foreach (GameObject go in mLstCardGate1Hand1) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate1Hand1.Clear();

		foreach (GameObject go in mLstCardGate2Hand0) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate2Hand0.Clear();
		foreach (GameObject go in mLstCardGate2Hand1) {
			CardScript script = go.GetComponent<CardScript>();
			script.MoveTo(pos, 0.2f, true);
		}
		mLstCardGate2Hand1.Clear();

		foreach(GameObject go in mLstPotBet) {
			Destroy (go);
		}
		mLstPotBet.Clear();
		foreach(GameObject go in mLstPotBetP) {
			Destroy (go);
		}
		mLstPotBetP.Clear();

		foreach(GameObject go in mLstBet) {
			Destroy (go);
		}
		mLstBet.Clear();
		foreach(GameObject go in mLstPotDone) {
			Destroy (go);
		}
		mLstPotDone.Clear();
		foreach(GameObject go in mLstBoardPoint) {
			Destroy (go);
		}
		mLstBoardPoint.Clear();
		foreach(GameObject go in mLstFocus) {
			Destroy (go);
		}
		mLstFocus.Clear();

		mCurrentGate = -1;
		mCurrentHand = -1;
	}

	/// <summary>
	/// Moves each finished pot to the seat of its mFromPlayerIndex and empties the list.
	/// </summary>
	public void MoneyBackToPlayer() {
		foreach(GameObject go in mLstPotDone) {
			PotView script = go.GetComponent<PotView>();
			Vector2 pos = GetPlayerPostion(script.mFromPlayerIndex);
			script.Move(pos, 0.15f, true);
		}
		mLstPotDone.Clear();
	}

	/// <summary>
	/// Returns three card-id lists indexed by server gate, filled for gates where this seat has a
	/// bet pot with that gate's hand-0 cards. Gate numbers must lie in 0..2 to index the array; a
	/// seat with bets on both hands of a gate writes the same entry twice with the same cards.
	/// </summary>
	public List<int>[] GetCardsToInsurance(int position) {
		List<int>[] cardsByGate = new List<int>[]{ new List<int>(), new List<int>(), new List<int>()};
		foreach(GameObject go in mLstPotBet) {
			PotView script = go.GetComponent<PotView>();
			if(script.mFromPlayerIndex == position) {
				int gate = script.mGate;
				List<int> cards = new List<int>();
				// The hand list is picked through GetGatePositionFromServerPos, the mapping
				// GetGatePos also uses.
				int type = listener.GetGatePositionFromServerPos(gate);
				switch (type) {
				case 0:
					foreach(GameObject goCard in mLstCardGate0Hand0) {
						cards.Add(goCard.GetComponent<CardScript>().cardId);
					}
					break;
				case 1:
					foreach(GameObject goCard in mLstCardGate1Hand0) {
						cards.Add(goCard.GetComponent<CardScript>().cardId);
					}
					break;
				case 2:
					foreach(GameObject goCard in mLstCardGate2Hand0) {
						cards.Add(goCard.GetComponent<CardScript>().cardId);
					}
					break;
				}
				cardsByGate [gate] = cards;
			}
		}
		return cardsByGate;
	}

	/// <summary>
	/// Moves a finished hand's bet pot into a finished pot: the seat's own when moneyX is zero or
	/// positive, the banker's (999) when negative. Only the sign of moneyX is used here.
	/// </summary>
	public void CalculateMoney(int position, int gate, int hand, int moneyX) {
		Vector2 pos = Vector2.zero;
		GameObject playerPotDone = null;
		int player = position;
		if(moneyX < 0) {
			player = 999;
		}
		pos = GetPotDonePostion (player);
		playerPotDone = GetPotDone(player, true);

		// The index only advances when nothing is removed, because Remove shifts later pots down
		// into slot i.
		for(int i = 0; i < mLstPotBet.Count; ) {
			GameObject pot = mLstPotBet[i];
			PotView script = pot.GetComponent<PotView>();
			if(script.mGate == gate && script.mHand == hand && script.mFromPlayerIndex == position) {
				foreach(GameObject go in script.GetListValue()) {
					playerPotDone.GetComponent<PotView>().AddValue(go);
				}
				playerPotDone.GetComponent<PotView>().AddMoney(script.money);
				mLstPotBet.Remove(pot);
				Destroy(pot);
			} else {
				i++;
			}
		}
	}

	/// <summary>
	/// Returns this seat's insurance pots on the gate to the seat, with the same index-only-on-skip
	/// loop as CalculateMoney.
	/// </summary>
	public void CalculateInsuranceMoney(int position, int gate) {
		Vector2 playerPos = GetPlayerPostion (position);
		for(int i = 0; i < mLstPotInsurance.Count; ) {
			GameObject pot = mLstPotInsurance [i];
			PotView script = pot.GetComponent<PotView> ();
			if (script.mGate == gate && script.mFromPlayerIndex == position) {
				script.Move(playerPos, 0.2f, true);
				mLstPotInsurance.Remove (pot);
			} else {
				i++;
			}
		}
	}

	/// <summary>
	/// Adds winnings to a matching bet pot as a percentage: moneyX 150 on a pot of 100 gives 1.5 ×
	/// 100 = 150 new, shown as 250, with chips for 150 coming from the host. The cast truncates, so
	/// 150% of 3 adds 4, not 4.5.
	/// </summary>
	public void CalculateGateWin(int postion, int gate, int hand, int moneyX) {
		float moneyWin = (float)moneyX/ (float)100;
		Vector2 pos = new Vector2(goHost.transform.localPosition.x, goHost.transform.localPosition.y);
		foreach(GameObject go in mLstPotBet) {
			PotView script = go.GetComponent<PotView>();
			if(script.mGate == gate && script.mHand == hand && script.mFromPlayerIndex == postion) {
				long newMoney = (long)(script.money * moneyWin);
				script.SetMoney(newMoney + script.money);
				if (newMoney > 0) {
					long[] bets = ConvertMoneyToChip (newMoney);
					for (int i = 0; i < bets.Length; i++) {
						for (int j = 0; j < bets [i]; j++) {
							Object koin = Resources.Load ("PotKoin", typeof(Object));
							GameObject to = NGUITools.AddChild (gameObject, (GameObject)koin);
							to.GetComponent<UISprite> ().spriteName = GetKoinType (i);
							to.transform.localPosition = pos;
							script.AddValue (to);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same percentage rule as CalculateGateWin applied to insurance pots; here the new chips are
	/// added before the shown amount is updated.
	/// </summary>
	public void CalculateInsuranceWin(int postion, int gate, int insuranceX) {
		float insuranceWin = (float)insuranceX/ (float)100;
		Vector2 pos = new Vector2(goHost.transform.localPosition.x, goHost.transform.localPosition.y);
		foreach(GameObject go in mLstPotInsurance) {
			PotView script = go.GetComponent<PotView>();
			if(script.mGate == gate && script.mFromPlayerIndex == postion) {
				long newMoney = (long)(script.money * insuranceWin);
				if (newMoney > 0) {
					long[] bets = ConvertMoneyToChip (newMoney);
					for (int i = 0; i < bets.Length; i++) {
						for (int j = 0; j < bets [i]; j++) {
							Object koin = Resources.Load ("PotKoin", typeof(Object));
							GameObject to = NGUITools.AddChild (gameObject, (GameObject)koin);
							to.GetComponent<UISprite> ().spriteName = GetKoinType (i);
							to.transform.localPosition = pos;
							script.AddValue (to);
						}
					}
				}
				script.SetMoney(newMoney + script.money);
			}
		}
	}

	/// <summary>
	/// Doubles every matching bet pot: chips worth the current amount fly in from the seat and the
	/// shown total becomes twice the old value.
	/// </summary>
	public void PlayerDoubleBet(int position, int gate, int hand) {
		Vector2 pos = GetPlayerPostion (position);
		foreach(GameObject go in mLstPotBet) {
			PotView script = go.GetComponent<PotView>();
			if(script.mFromPlayerIndex == position && script.mGate == gate && script.mHand == hand) {
				long money = script.money;
				script.SetMoney(money * 2);
				if (money > 0) {
					long[] bets = ConvertMoneyToChip (money);
					for (int i = 0; i < bets.Length; i++) {
						for (int j = 0; j < bets [i]; j++) {
							Object koin = Resources.Load ("PotKoin", typeof(Object));
							GameObject to = NGUITools.AddChild (gameObject, (GameObject)koin);
							to.GetComponent<UISprite> ().spriteName = GetKoinType (i);
							to.transform.localPosition = pos;
							script.AddValue (to);
						}
					}
				}
				script.SetMoney(money * 2);
			}
		}
	}

	/// <summary>
	/// Takes back all main and side pots of a seat and drops them from their lists, unlike ClearBet
	/// which moves pots but keeps them listed.
	/// </summary>
	public void PlayerClearBet(int position) {
		Vector2 pos = GetPlayerPostion (position);
		for(int i = 0; i < mLstPotBet.Count; ) {
			GameObject go = mLstPotBet [i];
			PotView script = go.GetComponent<PotView> ();
			if (script.mFromPlayerIndex == position) {
				script.Move(pos, 0.2f, true);
				mLstPotBet.Remove (go);
			} else {
				i++;
			}
		}
		for(int i = 0; i < mLstPotBetP.Count; ) {
			GameObject go = mLstPotBetP[i];
			PotView script = go.GetComponent<PotView>();
			if(script.mFromPlayerIndex == position) {
				script.Move(pos, 0.2f, true);
				mLstPotBetP.Remove(go);
			} else {
				i++;
			}
		}
	}

	/// <summary>
	/// Turns the first face-down host card (id -1) into the given card and scores the host hand
	/// after 1 s; only one card is flipped per call.
	/// </summary>
	public void HostSecretCard(int card) {
		List<GameObject> lstCard = GetListCard(999, 0);
		if(lstCard == null) {
			return;
		}
		foreach(GameObject go in lstCard) {
			CardScript script = go.GetComponent<CardScript>();
			if(script.cardId == -1) {
				script.FlipToCardId(card);
				StartCoroutine(CalculatePoint(999, 0, 1f));
				break;
			}
		}
	}

	/// <summary>
	/// Remember which gate and hand last had focus; -1 means none, and both are reset by
	/// DestroyCard.
	/// </summary>
	public int mCurrentGate = -1;
	public int mCurrentHand = -1;
	/// <summary>
	/// Swaps which hand of a split gate is large: the focused hand gets normal scale at the main
	/// spot, the other shrinks to the offset spot, and both are laid out again with scaling
	/// animation. The hand-0 point board follows its cards at offset (5, 38).
	/// </summary>
	public void ChangePosHand(int gate, int focusHand) {
		mCurrentGate = gate;
		mCurrentHand = focusHand;
		List<GameObject> lstCardHand0 = GetListCard (gate, 0);
		Vector2 newPos = GetGatePosOfCard (gate, 0, focusHand);
		foreach (GameObject go in lstCardHand0) {
			if(focusHand == 0) {
				go.GetComponent<CardScript> ().SetScaleTo (CARD_SCALE_NORMAL);
			} else {
				go.GetComponent<CardScript> ().SetScaleTo (CARD_SCALE_SMALL);
			}
		}
		LayoutCard (lstCardHand0, newPos, true, false, true);
		foreach(GameObject go in mLstBoardPoint) {
			BoardPointView script = go.GetComponent<BoardPointView>();
			if(script.mGate == gate && script.mHand == 0) {
				go.transform.localPosition = GetGatePosOfCard(gate, 0, focusHand) + new Vector2(5, CARD_HEIGHT / 4 + 15);
			}
		}

		List<GameObject> lstCardHand1 = GetListCard (gate, 1);
		Vector2 newPosHand1 = GetGatePosOfCard (gate, 1, focusHand);
		foreach (GameObject go in lstCardHand1) {
			if(focusHand == 1) {
				go.GetComponent<CardScript> ().SetScaleTo (CARD_SCALE_NORMAL);
			} else {
				go.GetComponent<CardScript> ().SetScaleTo (CARD_SCALE_SMALL);
			}
		}
		LayoutCard (lstCardHand1, newPosHand1, true, false, true);
	}

	//type 0: hand 1,type 2: hand 2
	public void FocusHand (int gate, int hand) {
		if (mCurrentGate != gate) {
			mCurrentGate = gate;
			mCurrentHand = hand;
		} else {
			if (mCurrentHand != hand) {
				ChangePosHand (gate, hand);
				mCurrentHand = hand;
			}
		}
		List<GameObject> lstCard = GetListCard (gate, hand);
		if (lstCard != null) {
			float yOffset = 0;
			Vector2 pos = GetGatePosOfCard(gate, hand, hand);
			// The marker sits just right of the last card: for 3 cards the offset is 2 × 35.6 + 5
			// = 76.2, using the normal step even when cards are small.
			float xOffset =  (lstCard.Count - 1) * OFFSET_X + 5;
			GameObject posFocus = null;
			// Every marker is hidden and only the one for this gate and hand is shown again, so at
			// most one stays visible; a missing one is created and kept for reuse.
			foreach(GameObject go in mLstFocus) {
				go.SetActive(false);
				BlackjackFocus script = go.GetComponent<BlackjackFocus>();
				if(script.mGate == gate && script.mHand == hand) {
					posFocus = go;
					go.SetActive(true);
				}
			}
			if(posFocus == null) {
				Object prefab = Resources.Load("Blackjack/BlackjackFocus", typeof(Object));
				posFocus = NGUITools.AddChild(gameObject, (GameObject)prefab);
				BlackjackFocus script = posFocus.GetComponent<BlackjackFocus>();
				script.mGate = gate;
				script.mHand = hand;
				mLstFocus.Add(posFocus);
			}
			posFocus.SetActive(true);
			posFocus.transform.localPosition = pos + new Vector2(xOffset, yOffset);
		}
	}

	/// <summary>
	/// Hides all focus markers without destroying them, so FocusHand can reuse them later.
	/// </summary>
	public void UnFocusAllHand() {
		foreach(GameObject go in mLstFocus) {
			go.SetActive(false);
		}
	}

	public void UnFocusHand (int gate, int hand) {
		foreach(GameObject go in mLstFocus) {
			BlackjackFocus script = go.GetComponent<BlackjackFocus>();
			if(script.mGate == gate && script.mHand == hand) {
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sends the seat's main-bet pots to the seat but leaves them in mLstPotBet.
	/// </summary>
	public void ClearBet(int position) {
		Vector2 pos = GetPlayerPostion(position);
		foreach(GameObject go in mLstPotBet) {
			PotView script = go.GetComponent<PotView>();
			if(script.mFromPlayerIndex == position) {
				script.Move(pos, 0.2f, true);
			}
		}
	}

	/// <summary>
	/// Finds the finished pot of a player or of the banker (999); with addIfNot it creates one at
	/// the finished-pot spot, otherwise returns null. The very short Move sets its move target to
	/// where it already is.
	/// </summary>
	GameObject GetPotDone(int position, bool addIfNot) {
		foreach(GameObject go in mLstPotDone) {
			if(go.GetComponent<PotView>().mFromPlayerIndex == position) {
				return go;
			}
		}
		if(addIfNot) {
			string prefabStr = "PotView";
			Object prefab = Resources.Load(prefabStr, typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			PotView script = go.GetComponent<PotView>();
			script.mFromPlayerIndex = position;
			Vector2 pos = GetPotDonePostion(position);
			script.SetPosition(pos);
			script.Move(pos, 0.01f);
			mLstPotDone.Add(go);
			return go;
		}
		return null;
	}

	/// <summary>
	/// Same find-or-create pattern as GetPotDone for main-bet pots keyed by seat, gate and hand.
	/// </summary>
	GameObject GetPotBet(int position, int gate, int hand, bool addIfNot) {
		foreach(GameObject go in mLstPotBet) {
			if(go.GetComponent<PotView>().mFromPlayerIndex == position && go.GetComponent<PotView>().mGate == gate && go.GetComponent<PotView>().mHand == hand) {
				return go;
			}
		}
		if(addIfNot) {
			string prefabStr = "PotView";
			Object prefab = Resources.Load(prefabStr, typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			PotView script = go.GetComponent<PotView>();
			script.mFromPlayerIndex = position;
			script.mGate = gate;
			script.mHand = hand;
			Vector2 pos = GetPotPos(position, gate, hand, 0);
			script.SetPosition(pos);
			script.Move(pos, 0.01f);
			mLstPotBet.Add(go);
			return go;
		}
		return null;
	}

	/// <summary>
	/// Splits a surrendered bet evenly: each side gets its own chip set for money / 2, both
	/// starting at the bet pot. Integer division drops an odd unit, e.g. 25 pays 12 and 12, and a
	/// bet of 1 moves no chips, but the bet pot is destroyed and its focus marker hidden either
	/// way.
	/// </summary>
	public void BlackjackSurrender(int gate, int hand, int position) {
		GameObject potBet = null;
		foreach(GameObject go in mLstPotBet) {
			PotView script = go.GetComponent<PotView>();
			if(script.mFromPlayerIndex == position && script.mGate == gate && script.mHand == hand) {
				potBet = go;
			}
		}
		if(potBet == null) {
			return;
		}

		GameObject banker = GetPotDone(999, true);
		GameObject player = GetPotDone(position, true);
		if(banker == null || player == null) {
			return;
		}

		PotView potScript = potBet.GetComponent<PotView>();
		Vector2 from = potBet.transform.localPosition;
		long money = potScript.money;
		if(money / 2 > 0) {
			long[] bets = ConvertMoneyToChip (money / 2);
			Object koin = Resources.Load ("PotKoin", typeof(Object));
			for (int i = 0; i < bets.Length; i++) {
				for (int j = 0; j < bets [i]; j++) {
					GameObject toBanker = NGUITools.AddChild (gameObject, (GameObject)koin);
					toBanker.GetComponent<UISprite> ().spriteName = GetKoinType (i);
					toBanker.transform.localPosition = from;

					GameObject toPlayer = NGUITools.AddChild (gameObject, (GameObject)koin);
					toPlayer.GetComponent<UISprite> ().spriteName = GetKoinType (i);
					toPlayer.transform.localPosition = from;
					banker.GetComponent<PotView> ().AddValue (toBanker);
					player.GetComponent<PotView> ().AddValue (toPlayer);
				}
			}
			banker.GetComponent<PotView>().AddMoney(money / 2);
			player.GetComponent<PotView>().AddMoney(money / 2);
		}
		mLstPotBet.Remove(potBet);
		Destroy(potBet);
		UnFocusHand(gate, hand);
	}


	/// <summary>
	/// After the delay, scores the face-up cards of one hand (ids of 0 or more) and shows the
	/// result on the hand's point board, created on first use below the cards at offset (-10, 62).
	/// Nothing is shown for fewer than two face-up cards.
	/// </summary>
	IEnumerator CalculatePoint(int gate, int hand, float delay) {
		yield return new WaitForSeconds (delay);

		List<GameObject> lstCard = GetListCard (gate, hand);
		List<int> cards = new List<int> ();
		foreach (GameObject go in lstCard) {
			CardScript script = go.GetComponent<CardScript> ();
			if (script.cardId >= 0) {
				cards.Add (script.cardId);
			}
		}
		if (cards.Count > 1) {
			GameObject board = null;
			foreach (GameObject go in mLstBoardPoint) {
				BoardPointView script = go.GetComponent<BoardPointView> ();
				if (script.mGate == gate && script.mHand == hand) {
					board = go;
				}
			}
			if (board == null) {
				Object prefab = Resources.Load ("Blackjack/BoardPointView", typeof(Object));
				board = NGUITools.AddChild (gameObject, (GameObject)prefab);
				BoardPointView script = board.GetComponent<BoardPointView> ();
				script.mGate = gate;
				script.mHand = hand;
				board.transform.localPosition = GetGatePosOfCard (gate, hand, hand) + new Vector2 (-10, CARD_HEIGHT / 2 + 15);
				mLstBoardPoint.Add (board);
			}
			BoardPointView bScript = board.GetComponent<BoardPointView> ();
			// A positive result is shown as it is; above 21 it shows the bust label. A negative -n
			// is shown as two totals n/n+10, e.g. -7 gives "7/17" and -10 gives "1" + "0" + "/20"
			// = "10/20"; -11 or -21 on exactly two cards of an unsplit gate shows the blackjack
			// sprite instead of text.
			int point = GameBlackjack.GetPoint (cards);
			string name = string.Empty;
			bool isBust = false;
			bool isStop = false;
			bool isBJ = false;
			if (point > 0) {
				if (point > 21) {
					name = "QUẮC";
					isBust = true;
					isStop = true;
				} else if (point == 21 || point == 11) {
					isStop = true;
					name = point + string.Empty;
				} else {
					name = point + string.Empty;
				}
			} else {
				if ((point == -11 || point == -21) && cards.Count == 2 && !IsSplit (gate)) {
					name = "BlackJack";
					isStop = true;
					isBJ = true;
				} else {
					if (point == -11 || point == -21) {
						name = "21";
					} else if (point < -21) {
						name = "QUẮC";
						isBust = true;
						isStop = true;
					} else {
						name = ((-point) == 10 ? "1" : string.Empty) + (-point) % 10 + "/" + (point > 10 ? -point : 10 - point);
					}
				}

			}
			if (isBJ) {
				board.transform.Find ("SpriteBlackjack").gameObject.SetActive (true);
				board.transform.localPosition += new Vector3 (25, 0, 0);
			} else {
				bScript.SetPoint (name);
			}

			// A bust, 21, positive 11 or blackjack ends play on the hand, so its focus marker is
			// hidden.
			if (isStop) {
				foreach (GameObject go in mLstFocus) {
					BlackjackFocus script = go.GetComponent<BlackjackFocus> ();
					if (script.mGate == gate && script.mHand == hand) {
						go.SetActive (false);
					}
				}
			}

			// For a player gate, a bust sends every bet pot on this gate and hand to the banker's
			// finished pot after 0.5 s; the host hand never loses pots here.
			if (isBust && gate != 999) {
				yield return new WaitForSeconds (0.5f);
				GameObject playerPotDone = GetPotDone (999, true);
				Vector2 pos = GetPotDonePostion (999);
				for (int i = 0; i < mLstPotBet.Count; ) {
					GameObject pot = mLstPotBet [i];
					PotView script = pot.GetComponent<PotView> ();
					if (script.mGate == gate && script.mHand == hand) {
						foreach (GameObject go in script.GetListValue()) {
							playerPotDone.GetComponent<PotView> ().AddValue (go);
						}
						playerPotDone.GetComponent<PotView> ().AddMoney (script.money);
						mLstPotBet.Remove (pot);
						Destroy (pot);
					} else {
						i++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds a hand after resuming: cards appear face up in place with no animation, small for
	/// hand 1, laid out from the spot used when hand 0 has focus. Scoring waits 1 s for two or more
	/// cards, otherwise 0.3 s.
	/// </summary>
	public void InitCardOnResume(int gate, int hand, List<int> cards) {
		Vector2 pos = GetGatePosOfCard (gate, hand, 0);
		Vector2 posDealer = new Vector2(goDealer.transform.localPosition.x, goDealer.transform.localPosition.y);
		List<GameObject> lstGateCard = GetListCard (gate, hand);
		if(lstGateCard == null) {
			return;
		}

		foreach (int card in cards) {
			Object prefab = Resources.Load("Card_BJ", typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			CardScript script = go.GetComponent<CardScript>();
			script.SetCardId(card);
			if (hand == 1) {
				script.SetScale(CARD_SCALE_SMALL);
			}
			lstGateCard.Add(go);
		}
		LayoutCard(lstGateCard, pos, false, false, false);
		foreach(GameObject go in mLstFocus) {
			BlackjackFocus script = go.GetComponent<BlackjackFocus>();
			if(script.mGate == gate && script.mHand == hand) {
				go.SetActive(false);
			}
		}
		if(cards.Count >= 2) {
			StartCoroutine (CalculatePoint (gate, hand, 1.0f));
		} else {
			StartCoroutine (CalculatePoint (gate, hand, 0.3f));
		}
	}

	/// <summary>
	/// Deals cards: each starts face down at the dealer with its real id stored in flipTo, then the
	/// hand is laid out with animation and flipAfterMove set. Scoring waits 1 s for two or more
	/// cards, otherwise 0.5 s.
	/// </summary>
	public void HitCard(int gate, int hand, List<int> cards) {
		Vector2 pos = GetGatePosOfCard (gate, hand, hand);
		Vector2 posDealer = new Vector2(goDealer.transform.localPosition.x, goDealer.transform.localPosition.y);
		List<GameObject> lstGateCard = GetListCard (gate, hand);
		if(lstGateCard == null) {
			return;
		}

		foreach (int card in cards) {
			Object prefab = Resources.Load("Card_BJ", typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			CardScript script = go.GetComponent<CardScript>();
			script.SetCardId(-1);
			script.flipTo = card;

			script.flipAfterMove = true;
			script.SetPostion(posDealer);
			lstGateCard.Add(go);
		}
		LayoutCard(lstGateCard, pos, true, true, false);
		foreach(GameObject go in mLstFocus) {
			BlackjackFocus script = go.GetComponent<BlackjackFocus>();
			if(script.mGate == gate && script.mHand == hand) {
				go.SetActive(false);
			}
		}
		if(cards.Count >= 2) {
			StartCoroutine (CalculatePoint (gate, hand, 1.0f));
		} else {
			StartCoroutine (CalculatePoint (gate, hand, 0.5f));
		}
	}

	/// <summary>
	/// Waits 2 s and then checks the host's face-down cards.
	/// </summary>
	IEnumerator TestCheckHostCard() {
		yield return new WaitForSeconds (2f);
		HostCheckBlackjack ();
	}

	/// <summary>
	/// Shorthand for a layout without flip or scale animation.
	/// </summary>
	public void LayoutCard(List<GameObject> lstCard, Vector2 start, bool animated) {
		LayoutCard(lstCard, start, animated, false, false);
	}

	/// <summary>
	/// Places cards left to right from start, each step 35.6 for normal or 17.8 for small target
	/// scale, and gives each a depth equal to its index so later cards sit above earlier ones.
	/// Without animation cards jump into place, flipping to flipTo when flipped is set; with
	/// animation they move, also scaling when scale is set.
	/// </summary>
	public void LayoutCard(List<GameObject> lstCard, Vector2 start, bool animated, bool flipped, bool scale){
		float xStart = start.x;
		float yStart = start.y;
		int depth = 0;
		foreach (GameObject go in lstCard) {
			CardScript script = go.GetComponent<CardScript>();
			if(!animated) {
				if(!flipped) {
					script.SetPostion(new Vector2(xStart, yStart));
				} else {
					script.SetPostion(new Vector2(xStart, yStart));
					script.FlipToCardId(script.flipTo);
				}
			} else {
				if(!scale) {
					script.Move(script.GetPostion(), new Vector2(xStart, yStart), CARD_MOVE);
				} else {
					script.MoveAndScale(script.GetPostion(), new Vector2(xStart, yStart), script.GetCurrentScale(), script.GetScaleTo(), CARD_MOVE / 2);
				}
			}
			script.SetDepth(depth);
			if(script.GetScaleTo() == CARD_SCALE_SMALL) {
				xStart += OFFSET_X_SMALL;
			} else {
				xStart += OFFSET_X;
			}
			depth++;
		}
	}

	/// <summary>
	/// Starts the host-check routine on each host card still face down (id -1).
	/// </summary>
	public void HostCheckBlackjack() {
		foreach(GameObject go in mLstCardHost) {
			CardScript script = go.GetComponent<CardScript>();
			if(script.cardId == -1) {
                StartCoroutine(script.BlackjackHostCheckCard());
			}
		}
    }

	/// <summary>
	/// Maps a server position to the list for that gate and hand; 999 gives the host list whatever
	/// the hand. An unknown position or a hand other than 0 or 1 returns null, which callers test
	/// for.
	/// </summary>
	List<GameObject> GetListCard(int position, int hand) {
		int pos = listener.GetClientPositionFromServerPos(position);
		switch (pos) {
		case 0:
			if(hand == 0) {
				return mLstCardGate0Hand0;
			} else if(hand == 1) {
				return mLstCardGate0Hand1;
			}
			break;
		case 1:
			if(hand == 0) {
				return mLstCardGate1Hand0;
			} else if(hand == 1) {
				return mLstCardGate1Hand1;
			}
			break;
		case 2:
			if(hand == 0) {
				return mLstCardGate2Hand0;
			} else if(hand == 1) {
				return mLstCardGate2Hand1;
			}
			break;

		case 999:
			return mLstCardHost;

		}

		return null;
	}

	/// <summary>
	/// The focused hand starts at the gate anchor plus (-50, 50); the other hand starts 17 further
	/// left and 94 higher so the two rows do not overlap. The host uses its anchor directly and an
	/// unknown position gives the origin.
	/// </summary>
	Vector2 GetGatePosOfCard(int position, int hand, int handFocus) {
		int pos = listener.GetClientPositionFromServerPos(position);
		switch (pos) {
		case 0:
			if(hand == handFocus) {
				return goGate0.transform.localPosition + new Vector3(OFFSET_START_X, OFFSET_START_Y, 0);
			} else {
				return goGate0.transform.localPosition + new Vector3(OFFSET_START_X - CARD_WIDTH / 4, OFFSET_START_Y + CARD_HEIGHT, 0);
			}
		case 1:
			if(hand == handFocus) {
				return goGate1.transform.localPosition + new Vector3(OFFSET_START_X, OFFSET_START_Y, 0);
			} else {
				return goGate1.transform.localPosition + new Vector3(OFFSET_START_X - CARD_WIDTH / 4, OFFSET_START_Y + CARD_HEIGHT, 0);
			}
		case 2:
			if(hand == handFocus) {
				return goGate2.transform.localPosition + new Vector3(OFFSET_START_X, OFFSET_START_Y, 0);
			} else {
				return goGate2.transform.localPosition + new Vector3(OFFSET_START_X - CARD_WIDTH / 4, OFFSET_START_Y + CARD_HEIGHT, 0);
			}
		case 999:
			return goHost.transform.localPosition;
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Picks one of three pot slots around a gate from the seat's distance to the gate: main pots
	/// sit 30 below the anchor, side pots 20 above it, or 10 below for the seat owning that gate,
	/// with left and right slots 50 (or 40) apart. Hand-1 pots use fixed slots 130 above and to the
	/// left.
	/// </summary>
	Vector2 GetPotPos(int position, int gate, int hand, int type) {
		Vector2 gatePos = GetGatePos (gate, type);
		float xOffset = 50;
		float yOffset = 30;
		float yOffsetHand1 = CARD_HEIGHT;
		if(type == 1) {
			xOffset = 40;
			yOffset = -20;
			if (position == gate) {
				yOffset = 10;
			}
		}
		Vector2[] slotsHand0 = new Vector2[3] {gatePos - new Vector2 (0, yOffset), gatePos - new Vector2 (xOffset, yOffset), gatePos - new Vector2 (-xOffset, yOffset)};
		Vector2[] slotsHand1 = new Vector2[3] {gatePos - new Vector2 (65, -130), gatePos - new Vector2 (95, -130), gatePos - new Vector2 (35, -130)};
		// The difference, plus 3 when negative, must land in 0..2: e.g. seat 0 on gate 2 gives -2
		// + 3 = 1, the left slot.
		int pos = position - gate;
		//0-0, 1-1, 2-2, 3-0, -1-2, -2-1
		if (pos < 0) {
			pos = pos + 3;
		}
		if (hand == 0) {
			return slotsHand0 [pos];
		} else {
			return slotsHand1 [pos];
		}
	}

	/// <summary>
	/// Anchor of a gate for main bets (type 0) or its P anchor for any other type; an unmapped gate
	/// gives the origin.
	/// </summary>
	Vector2 GetGatePos(int gate, int type) {
		int pos = listener.GetGatePositionFromServerPos(gate);
		switch (pos) {
		case 0:
			if(type == 0) {
				return goGate0.transform.localPosition;
			} else {
				return goGateP0.transform.localPosition;
			}
		case 1:
			if(type == 0) {
				return goGate1.transform.localPosition;
			} else {
				return goGateP1.transform.localPosition;
			}
		case 2:
			if(type == 0) {
				return goGate2.transform.localPosition;
			} else {
				return goGateP2.transform.localPosition;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Seat anchor of a player, or the host anchor for 999; unmapped positions give the origin.
	/// </summary>
	protected Vector2 GetPlayerPostion(int pos) {
		int clientPos = listener.GetClientPositionFromServerPos (pos);
		switch (clientPos) {
		case 0:
			return goPlayer0.transform.localPosition;
		case 1:
			return goPlayer1.transform.localPosition;
		case 2:
			return goPlayer2.transform.localPosition;
		case 999:
			return goHost.transform.localPosition;
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Finished pots sit 80 to one side of a seat: to the left for seat 0 and the host, to the
	/// right for seats 1 and 2.
	/// </summary>
	protected Vector2 GetPotDonePostion(int pos) {
		Vector2 offsetPos = new Vector2 (80, 0);
		int clientPos = listener.GetClientPositionFromServerPos (pos);
		switch (clientPos) {
		case 0:
			return new Vector2(goPlayer0.transform.localPosition.x, goPlayer0.transform.localPosition.y) - offsetPos;
		case 1:
			return new Vector2(goPlayer1.transform.localPosition.x, goPlayer0.transform.localPosition.y) + offsetPos;
		case 2:
			return new Vector2(goPlayer2.transform.localPosition.x, goPlayer0.transform.localPosition.y) + offsetPos;
		case 999:
			return new Vector2(goHost.transform.localPosition.x, goHost.transform.localPosition.y) - offsetPos;
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Index 0..3 from ConvertMoneyToChip picks chip_x1..chip_x4; any other index keeps the chip_5
	/// sprite.
	/// </summary>
	protected string GetKoinType(int type) {
		string spriteName = "chip_5";
		switch(type) 
		{
		case 0:
			spriteName = "chip_x1";
			break;
		case 1:
			spriteName = "chip_x2";
			break;
		case 2:
			spriteName = "chip_x3";
			break;
		case 3:
			spriteName = "chip_x4";
			break;
		}
		return spriteName;
	}

    /// <summary>
    /// Breaks money into chip counts of 10, 5, 2 and 1 blinds, largest first, and rounds a leftover
    /// below one blind up to an extra 1-blind chip. With blind 10 and 37: no 100 or 50 chip, one 20
    /// chip leaving 17, one 10 chip leaving 7, plus one more for the 7, giving [2, 1, 0, 0].
    /// </summary>
    private long[] ConvertMoneyToChip(long money) {
        long[] chips = new long[4];
		chips[3] = money / (10 * mTableBlind);
		money = money % (10 * mTableBlind);
		chips[2] = money / (5 * mTableBlind);
		money = money % (5 * mTableBlind);
		chips[1] = money / (2 * mTableBlind);
		money = money % (2 * mTableBlind);
		chips[0] = money / mTableBlind;
		money = money % mTableBlind;
		if(money > 0) chips[0]++;
        return chips;
    }

    /// <summary>
    /// A gate counts as split while its hand-1 list holds at least one card; CalculatePoint uses
    /// this to refuse blackjack.
    /// </summary>
    private bool IsSplit(int gate) {
		List<GameObject> lstCard = GetListCard (gate, 1);
        if(lstCard == null || lstCard.Count <= 0) {
            return false;
        }
		return true;
	}

    /// <summary>
    /// Loads the image of the check-blackjack object each time this component is enabled.
    /// </summary>
    private void OnEnable() {
        AssetLoader.GetInstance().SetImage(goCheckBlackjack, "BlackjackCommonAtlas", "baodiem");
    }
}
