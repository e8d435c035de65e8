using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Table layout for Lieng, the four-seat twin of BacayChuongDeck. It places a blind pot beside
/// each clock seat (clientPos 0, 3, 6 and 9) and the dealt cards of the other players; the own
/// seat 6 shows its cards in PanelCard6h, so it gets no cards here.
/// </summary>
public class BacayDeck : GambDeck {
	const float BOARD_WIDTH = 5 * 24;
	const float BOARD_HEIGHT = 160;

	Hashtable htbBlindPot = new Hashtable();
	Hashtable htbListCard = new Hashtable();

	/// <summary>
	/// One pot per seat, on the avatar's side toward the table's centre. Card lists exist only
	/// for seats 0, 3 and 9.
	/// </summary>
	public void SetupBlindPot() {
		foreach (int clientPos in new int[] { 0, 3, 6, 9 }) {
			Object x = Resources.Load("PotBlind", typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)x);
			PotBlind pot = go.GetComponent<PotBlind>();
			Vector2 size = pot.GetSize();
			pot.SetPostion(InFront(clientPos, BOARD_WIDTH / 2 + size.x / 2, BOARD_HEIGHT / 2 + size.y / 2));
			htbBlindPot.Add(clientPos, go);
			if (clientPos != 6) {
				htbListCard.Add(clientPos, new List<GameObject>());
			}
		}
	}

	/// <summary>
	/// The point beside the seat's avatar toward the centre: dx across for the side seats (3, 9),
	/// dy up or down for the top (0) and bottom (6) seats.
	/// </summary>
	Vector2 InFront(int clientPos, float dx, float dy) {
		Vector2 avtPos = GetAvatarScreenPos(clientPos);
		switch (clientPos) {
			case 0:
				return new Vector2(avtPos.x, avtPos.y - dy);
			case 3:
				return new Vector2(avtPos.x - dx, avtPos.y);
			case 9:
				return new Vector2(avtPos.x + dx, avtPos.y);
			default:
				return new Vector2(avtPos.x, avtPos.y + dy);
		}
	}

	public void ShowBlindPot(int clientPos) {
		GameObject go = (GameObject)htbBlindPot[clientPos];
		go.SetActive(true);
	}

	public void HideBlindPot(int clientPos) {
		GameObject go = (GameObject)htbBlindPot[clientPos];
		go.SetActive(false);
	}

	public void PlayerSetBlind(int clientPos, long koin) {
		GameObject go = (GameObject)htbBlindPot[clientPos];
		go.GetComponent<PotBlind>().SetKoin(koin);
	}

	public void PlayerAddBlind(int clientPos, long koin) {
		GameObject go = (GameObject)htbBlindPot[clientPos];
		go.GetComponent<PotBlind>().AddKoin(koin);
	}

	/// <summary>
	/// Three face-down cards fly from the avatar to their place beyond the pot. Seat 6 has no
	/// list and is skipped.
	/// </summary>
	public void PlayerInitCards(int clientPos) {
		List<GameObject> lstGo = (List<GameObject>)htbListCard[clientPos];
		if (lstGo == null) {
			return;
		}
		float cardWidth = 89 * .65f;
		float subWidth = cardWidth * .8f;
		float totalWidth = cardWidth + 2 * subWidth;
		Vector2 avtPos = GetAvatarScreenPos(clientPos);
		Vector2 center = InFront(clientPos, BOARD_WIDTH + totalWidth / 2, BOARD_HEIGHT);
		float toX = center.x - totalWidth / 2 + cardWidth / 2;

		int depth = 10;
		for (int i = 0; i < 3; i++) {
			Object prefab = Resources.Load("Card", typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			CardScript cardScript = go.GetComponent<CardScript>();
			cardScript.SetScale(cardWidth / 89.0f);
			cardScript.SetPostion(avtPos);
			cardScript.SetCardId(-1);
			cardScript.MoveTo(new Vector2(toX, center.y));
			toX += subWidth;
			cardScript.SetDepth(depth);
			depth++;
			lstGo.Add(go);
		}
	}

	/// <summary>
	/// Ids already shown at the seat are dropped first; the rest turn the face-down cards in
	/// order. This edits the caller's list.
	/// </summary>
	public void PlayerFlipCards(int clientPos, List<int> lstCardId) {
		List<GameObject> lstGo = (List<GameObject>)htbListCard[clientPos];
		if (lstGo == null) {
			return;
		}
		for (int i = lstCardId.Count - 1; i >= 0; i--) {
			foreach (GameObject go in lstGo) {
				if (go.GetComponent<CardScript>().cardId == lstCardId[i]) {
					lstCardId.RemoveAt(i);
					break;
				}
			}
		}
		foreach (int cardId in lstCardId) {
			foreach (GameObject go in lstGo) {
				CardScript cardScript = go.GetComponent<CardScript>();
				if (cardScript.cardId < 0) {
					cardScript.FlipToCardId(cardId);
					break;
				}
			}
		}
	}

	public void ClearCard() {
		foreach (List<GameObject> lstGo in htbListCard.Values) {
			foreach (GameObject go in lstGo) {
				Destroy(go);
			}
			lstGo.Clear();
		}
	}
}
