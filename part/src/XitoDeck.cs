/*
 * Keeps each seat's card objects in a table keyed by server seat, positions them on screen and
 * animates chips between seats and a shared pot. SetupBlindPot must run first, because it creates
 * the per-seat lists that every card method casts and uses. GetTblPs gives each seat its offset
 * from srv6hPos, which is 0 for that seat itself. Offset 0 is laid out by layoutCard6h as a
 * centred hand; other offsets are laid out by layoutCard next to the point returned by the
 * GetAvatarPokerScreenPos delegate, which must be assigned before any such layout. Card-adding
 * methods create cards face down, flip those with known ids, then rerun the layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XitoDeck : GambDeck
{
	public delegate Vector2 GetAvatarPokerScreenPositionDelegate (int srv6hPos, int srvPos);
	public GetAvatarPokerScreenPositionDelegate GetAvatarPokerScreenPos;

	public GameObject xitoPot;
	/// <summary>
	/// Maps a server seat (boxed int) to the List&lt;GameObject&gt; of its cards; SetupBlindPot
	/// replaces it.
	/// </summary>
	public Hashtable htbListCard = new Hashtable ();

	public void SetupBlindPot(GameObject goRoot) {
		xitoPot.SetActive (false);

		// Creates six empty lists, for keys 0 to 5. Replacing the table drops the old lists
		// without destroying their cards.
		htbListCard = new Hashtable ();
		for (int i = 0; i <= 5; i++) {
			htbListCard.Add (i, new List<GameObject>());
		}
			
	}

	public void ClearCard() {
		for (int i = 0; i < 5; i++) {
			ClearCard (i);
		}
	}

	public void ClearCard(int srvPos) {
		// Seats with no list are skipped. Each card is removed before it is destroyed, so the list
		// ends up empty.
		List<GameObject> mListCard = (List<GameObject>)htbListCard[srvPos];
		if (mListCard != null) {
			while (mListCard.Count > 0) {
				GameObject card = mListCard [0];
				mListCard.Remove (card);
				Destroy (card);
			}
		}
	}

	public void xoayUser(int srv6hPos, int srvPos) {
		// The srv6hPos seat is skipped because layoutCard would give offset 0 its default case and
		// start the cards at 0,0.
		if (srv6hPos != srvPos) {
			layoutCard (srv6hPos, srvPos);
		}
	}

	public void PlayerInitCard(int srv6hPos, int srvPos, bool isHide, int cardId) {
		int vtPos = GetTblPs (srv6hPos, srvPos);
		float scaleCard = 62.3f;

		List<GameObject> mListCard = (List<GameObject>)htbListCard[srvPos];
		// A seat holds at most five cards; a sixth call returns without creating anything.
		if (mListCard.Count >= 5) {
			return;
		}

		int depth = 10;

		Object resource = Resources.Load ("Card", typeof(Object));
		GameObject goCard = NGUITools.AddChild (this.gameObject, (GameObject)resource);
		CardScript cardScript = goCard.GetComponent<CardScript> ();
		// 62.3/89 is 0.7 of the prefab size; layoutCard6h later sets cards at offset 0 to scale 1.
		cardScript.SetScale (scaleCard * 1f / 89f);//will chuan
		cardScript.SetPostion ( new Vector2(0, 0));
		cardScript.SetCardId (-1);
		cardScript.SetDepth (depth);
		// depth is local to this call, so the increment has no effect on later calls.
		depth += 3;

		mListCard.Add (goCard);


		// -1 means the face is unknown, so the card keeps the id -1 it was created with.
		if (cardId > -1) {
			cardScript.FlipToCardId (cardId);
		}

		if (isHide) {
			cardScript.SetCatched ();
		}

		if (vtPos == 0) {
			layoutCard6h (srvPos);
		} else {
			layoutCard (srv6hPos, srvPos);
		}
	}

	public void PlayerInitCards(int srv6hPos, int srvPos, int cardHide, List<int> cards) {
		int vtPos = GetTblPs (srv6hPos, srvPos);
		float scaleCard = 62.3f;

		List<GameObject> mListCard = (List<GameObject>)htbListCard[srvPos];
		if (mListCard.Count > 5) {
			return;
		}

		// Cards created in one call get depths 10, 13, 16, ...; layoutCard6h renumbers the cards
		// at offset 0 from 1.
		int depth = 10;

		for (int i = 0; i < cards.Count; i++) {

			Object resource = Resources.Load ("Card", typeof(Object));
			GameObject goCard = NGUITools.AddChild (this.gameObject, (GameObject)resource);
			CardScript cardScript = goCard.GetComponent<CardScript> ();
			cardScript.SetScale (scaleCard * 1f / 89f);
			cardScript.SetPostion ( new Vector2(0, 0));
			cardScript.SetCardId (-1);
			cardScript.SetDepth (depth);
			depth += 3;

			mListCard.Add (goCard);

			if (cards [i] > -1) {
				cardScript.FlipToCardId (cards [i]);
			}

			// cardHide is matched against card ids, not indexes, so every card in the list with
			// that id gets SetCatched.
			if (cardHide != -1 && cardHide == cards [i]) {
				cardScript.SetCatched ();
			}
		}

		if (vtPos == 0) {
			layoutCard6h (srvPos);
		} else {
			layoutCard (srv6hPos, srvPos);
		}
	}
		
	private void layoutCard6h(int srvPos) {
		List<GameObject> mListCard = (List<GameObject>)htbListCard [srvPos];
		if (mListCard == null) {
			return;
		}

		float SCALE = 1;//default cho ipad, iphone thi SCALE = 48f / 89f;

		float SIZE_WIDTH = 720;
		// With SCALE 1 and a 16:9 camera, SIZE_HEIGHT is 1280 and serves as the horizontal extent.
		// For 3 cards: posCardWidthX = 89 + 2*80.1 = 249.2 and handCardX = (1280 - 249.2)/2 + 44.5
		// = 559.9, so the cards land at X -80.1, 0 and 80.1, centred on 0.
		float SIZE_HEIGHT = 720 * UICamera.mainCamera.aspect;

		float HAND_CARD_LEFT = 80.1f * SCALE;//from app , khoang cach qdan
		int numCard = mListCard.Count;
		float posCardWidthX = 89f * SCALE + (numCard - 1) * HAND_CARD_LEFT;

		float cardX = 80 + 116 * SCALE / 2;
		float handCardX = (SIZE_HEIGHT - posCardWidthX) / 2 + 89 * SCALE / 2;

		// _x = 80 + 58 - 360 = -222 and is used as the vertical coordinate of the hand.
		float _x = cardX - SIZE_WIDTH / 2;
		float _y = handCardX - SIZE_HEIGHT / 2;
		float remoteX = _y;

		int depth = 1;

		float selectHight = 34.800003f;
		foreach (GameObject cardObj in mListCard) {
			CardScript card = cardObj.GetComponent<CardScript> ();
			card.SetScale(SCALE);
			float _cx = _x;
			if (card.selected) {
				// A selected card is raised 34.8 above the row, for example to -187.2.
				_cx += selectHight;
			}
			card.MoveTo (new Vector2(remoteX, _cx));
			remoteX += HAND_CARD_LEFT;
			// Depth rises from left to right, so each card draws over the one before it.
			card.SetDepth (depth);
			depth ++;
		}
	}

	private void layoutCard(int srv6hPos, int svPos) {
		int vtPos = GetTblPs (srv6hPos, svPos);
		List<GameObject> mListCard = (List<GameObject>)htbListCard [svPos];

		int numCard = mListCard.Count;

		float _x = 0f;
		float _y = 0f;
		float tmpWidthCard = 0f;

		float scaleCardW = 1 * 89f;
		float scaleCard = 0.8f;// la to so voi card to goc default cho 6h
		float scaleCardKeo = scaleCard * 0.7f;// de keo bai cua minh nho lai tiep

		float SIZE_WIDTH = 1280;
		float SIZE_HEIGHT = 720;

		float SIZE_WIDTH_NEW = SIZE_HEIGHT * UICamera.mainCamera.aspect;
		float SIZE_HEIGHT_NEW = SIZE_HEIGHT;// co dinh chieu cao: tu 720 ; loi t11
		float REMAIN_WIDTH = 0f;

		float Push_down = 4;//day card xuong de keo len hien thi sac similar 6h
		int CardRowMax = 5;
		int AVT1w = 60;
		int AVT1h = 60;
		int CARD_BLANKS = 5;
		Vector2 ToaDo = GetAvatarPokerScreenPos (srv6hPos, svPos);
		// Offsets 1 to 4 anchor at the avatar point; offset 0 falls to the default case and starts
		// at 0,0.
		switch (vtPos) {
		case 1:
			tmpWidthCard = numCard / CardRowMax + (numCard % CardRowMax > 0 ? 1 : 0);

			// Offset 1 starts to the right of the avatar: X + 4 + 5 + 89*0.8 = X + 80.2, at Y -
			// 20.
			_x = ToaDo.x + Push_down + CARD_BLANKS + 89 * scaleCard;
			_y = ToaDo.y - Push_down * CardRowMax;
			break;
		case 2:
			// Offsets 2 and 3 sit 116 below the avatar, with _x shifted left by half of
			// (n-1)*71.2; for 3 cards that shift is 71.2.
			tmpWidthCard = ((numCard - 1) * scaleCard) * scaleCardW;

			_x = ToaDo.x - tmpWidthCard / 2;
			_y = ToaDo.y - 116 - Push_down * 0;
			break;
		case 3:
			tmpWidthCard = ((numCard - 1) * scaleCard) * scaleCardW;

			_x = ToaDo.x - tmpWidthCard / 2;
			_y = ToaDo.y - 116 - Push_down * 0;
			break;
		case 4:
			tmpWidthCard = (numCard * scaleCard) * scaleCardW;

			// Offset 4 is placed to the left of the avatar: 3 cards start at X - 3*71.2 = X -
			// 213.6, at Y - 20.
			_x = ToaDo.x - (tmpWidthCard);
			_y = ToaDo.y - Push_down * CardRowMax;
			break;

		default:
			break;
		}

		float remoteX = _x;

		foreach (GameObject cardObj in mListCard) {
			CardScript card = cardObj.GetComponent<CardScript> ();
			card.MoveTo (new Vector2(remoteX, _y));
			// Every seat steps 55.625 to the right; scale and depth stay as they were set at
			// creation.
			remoteX += 55.625f;
		}
	}

	public void cardForSvpos(int svPos, List<int> arrCardId) {
		List<GameObject> mListCard = (List<GameObject>)htbListCard[svPos];

		CardScript _card = null;
		int svv = -1;
		List<int> cards = new List<int>();
		// Only the first min(new ids, shown cards) positions are compared.
		int len = arrCardId.Count >= mListCard.Count ? mListCard.Count : arrCardId.Count;
		foreach (GameObject cardObj in mListCard) {
			CardScript card = cardObj.GetComponent<CardScript> ();
			cards.Add (card.cardId);
		}
		// Keeps the last face-down card and the last id not already shown. For example, shown [5,
		// 12, -1] with ids [5, 12, 30] flips the third card to 30. At most one card changes per
		// call.
		for (int i = 0; i < len; i++) {
			GameObject cardObj = mListCard [i];
			CardScript card = cardObj.GetComponent<CardScript> ();
			if (card.cardId == -1) {
				_card = card;
			}
			if (!cards.Contains (arrCardId [i])) {
				svv = arrCardId [i];
			}
		}
		if (_card != null && svv > -1) {
			_card.FlipToCardId (svv);
		}
	}

	public IEnumerator PlayerFlyChipFromCommonPot(int srv6hPos, int srvPos, float delay, long koin) {
		// Coroutine: after delay seconds, a chip object holding koin is spawned at the pot's
		// position and moved to the seat's avatar point.
		yield return new WaitForSeconds(delay);

		Vector2 posAvt = GetAvatarPokerScreenPos (srv6hPos, srvPos);

		Object prefab = Resources.Load("XiToPot", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject)prefab);
		PokerPotBlind2 pcs = go.GetComponent<PokerPotBlind2> ();
		pcs.SetKoin (koin);
		pcs.SetPostion ((Vector2) xitoPot.transform.localPosition);
		pcs.MoveTo (new Vector2(posAvt.x, posAvt.y));
	}

	public void PlayerFlyChipToCommonPot(int srv6hPos, int srvPos, long koin) {
		// Shows the pot, then a chip object starts at the avatar point and moves to the pot.
		xitoPot.SetActive (true);

		Vector2 posAvt = GetAvatarPokerScreenPos (srv6hPos, srvPos);

		Object prefab = Resources.Load("XiToPot", typeof(Object));
		GameObject go = NGUITools.AddChild(this.gameObject, (GameObject)prefab);
		go.SetActive (true);
		PokerPotBlind2 pcs = go.GetComponent<PokerPotBlind2> ();
		pcs.SetKoin (koin);
		pcs.SetPostion (new Vector2(posAvt.x, posAvt.y));
		pcs.MoveTo ((Vector2) xitoPot.transform.localPosition);
	}

	private int GetTblPs(int srv6hPos, int srvPos) {
		int vtPos = 0;//posdefault 6h
		// Offset of srvPos from srv6hPos over five seats: srv6hPos 3 and srvPos 1 give (1 - 3 + 5)
		// % 5 = 3, and equal seats give 0. For seats 0 to 4 the result stays within 0 to 4.
		vtPos = (srvPos - srv6hPos + 5) % 5;//maxchair 5 svr 0-->4
		return vtPos;
	}

	//CUSTOM
	public IEnumerator setBoardKoin(long boardBlind) {
		// Coroutine: the pot's amount is set half a second after it starts.
		yield return new WaitForSeconds (0.5f);
		PokerPotBlind2 potScript = xitoPot.GetComponent<PokerPotBlind2>();
		potScript.SetKoin(boardBlind);
	}
}
