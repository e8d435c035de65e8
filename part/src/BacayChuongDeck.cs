/*
 * Lays out per-seat table pieces for a three-card game: a blind pot for each seat, a star moved
 * next to a chosen seat, a round timer, and three card objects per seat. SetupBlindPot must run
 * first, because it fills htbBlindPot for seats 0–8 and htbListCard for seats 1–8 and creates the
 * star and the timer; the other methods index those tables directly. All positions derive from
 * GetAvatarScreenPos around a board of 120×160 units. Cards start face down with id -1 until
 * PlayerFlipCards gives them ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BacayChuongDeck : GambDeck {
	/// <summary>
	/// Bit flags combined with |. The side flags put the pot outside the board around the avatar,
	/// and the ALIGN flags centre or edge-align it; in AddBoardBlind the later checks overwrite the
	/// earlier ones.
	/// </summary>
	public const int BOARD_TOP = 2;
	public const int BOARD_BOTTOM = 4;
	public const int BOARD_ALIGN_X_CENTER = 8;
	public const int BOARD_ALIGN_V_RIGHT = 16;
	public const int BOARD_ALIGN_V_LEFT = 32;
	public const int BOARD_ALIGN_H_TOP = 64;
	public const int BOARD_ALIGN_H_BOTTOM = 128;
	public const int BOARD_ALIGN_Y_CENTER = 256;
	public const int BOARD_RIGHT = 512;
	public const int BOARD_LEFT  = 1024;
	
	private GameObject goChuongStar;
	
	public RoundTimeScript mRoundTime;
	
	/// <summary>
	/// Seat → PotBlind object, and seat → List of card objects. Hashtable.Add throws on a repeated
	/// seat, so SetupBlindPot can run only once per instance.
	/// </summary>
	System.Collections.Hashtable htbBlindPot = new System.Collections.Hashtable();
  System.Collections.Hashtable htbListCard = new System.Collections.Hashtable();
	
	public void SetupBlindPot() {
		AddBoardBlind(0,	(BOARD_TOP | BOARD_ALIGN_X_CENTER));
		AddBoardBlind(1, 	(BOARD_RIGHT | BOARD_ALIGN_Y_CENTER));
		AddBoardBlind(2, 	(BOARD_RIGHT | BOARD_ALIGN_Y_CENTER));
		AddBoardBlind(3, 	(BOARD_RIGHT | BOARD_ALIGN_H_BOTTOM));
		AddBoardBlind(4, 	(BOARD_BOTTOM | BOARD_ALIGN_X_CENTER));
		AddBoardBlind(5, 	(BOARD_BOTTOM | BOARD_ALIGN_X_CENTER));
		AddBoardBlind(6, 	(BOARD_LEFT | BOARD_ALIGN_H_BOTTOM));
		AddBoardBlind(7, 	(BOARD_LEFT | BOARD_ALIGN_Y_CENTER));
		AddBoardBlind(8, 	(BOARD_LEFT | BOARD_ALIGN_Y_CENTER));
	
		
		
		
		// Seat 0 gets no card list; PlayerInitCards also returns early for seat 0.
		htbListCard = new System.Collections.Hashtable();
    for(int i = 1; i <= 8; i++) {
      htbListCard.Add(i, new List<GameObject>());
    }
    
    {
			Object x = Resources.Load("Star", typeof(Object));
			
			goChuongStar = NGUITools.AddChild(gameObject, (GameObject)x);
		}
    
    {
			Object x1 = Resources.Load("RoundRunTime", typeof(Object));
			GameObject go1 = NGUITools.AddChild(gameObject, (GameObject)x1);
			
			mRoundTime = go1.GetComponent<RoundTimeScript>();
		}
		
	}
	
	/// <summary>
	/// Seats 0, 4, 6 and 7 get the star to the right (x = avatar + 30 + 4 + 45 = +79), and all
	/// others to the left (−79). y is always avatar + 80 − 15 = +65.
	/// </summary>
	public void SetChuongPlayer(int clientPos) {
		Vector2 avtPos = GetAvatarScreenPos(clientPos);
		float x, y;
		float bWidth = 5 * 24;
		float bHeight = 160;
		float margin = 4;
		float offset = 45;
		switch (clientPos) {
			case 0:
			case 4:
			case 6:
			case 7:
				x = avtPos.x + bWidth  /  4 + margin + offset ; y = avtPos.y + bHeight / 2 - offset / 3;
				break;
			default:
				x = avtPos.x - bWidth / 4 - margin - offset ; y = avtPos.y + bHeight / 2 - offset / 3;
				break;
		}
		
		goChuongStar.GetComponent<CommonGo>().MoveTo(new Vector2(x, y), 0.5f);
	}
	
	/// <summary>
	/// The pot centre is worked out from the flags in a fixed order: sides, then centring, then
	/// edge alignment. Seat 0 (TOP|X_CENTER) gives x = avatar x and y = avatar y + 85 + h/2. Seat 3
	/// (RIGHT|H_BOTTOM) gives x = avatar x + 60 + w/2 and y = avatar y − 80 + h/2.
	/// </summary>
	public void AddBoardBlind(int clientPos, int lp) {
		Vector2 avtPos = GetAvatarScreenPos(clientPos);
		Object x = Resources.Load("PotBlind", typeof(Object));
		GameObject go = NGUITools.AddChild(gameObject, (GameObject)x);
		PotBlind pot = go.GetComponent<PotBlind>();
		
		float x_p = 0;
		float y_p = 0;
		float spacing = 0;
		float blindPotWidth = pot.GetSize().x;
		float blindPotHeight = pot.GetSize().y;
		float boardWidth = 5 * 24;
		float boardHeight = 160;
		bool isBottom = (lp & BOARD_BOTTOM) == BOARD_BOTTOM;
		bool isTop = (lp & BOARD_TOP) == BOARD_TOP;
		
		bool isRight = (lp & BOARD_RIGHT) == BOARD_RIGHT;
		bool isLeft = (lp & BOARD_LEFT) == BOARD_LEFT;
			
		bool isXCenter = (lp & BOARD_ALIGN_X_CENTER) == BOARD_ALIGN_X_CENTER;
		bool isVLeft = (lp & BOARD_ALIGN_V_LEFT) == BOARD_ALIGN_V_LEFT;
		bool isVRight = (lp & BOARD_ALIGN_V_RIGHT) == BOARD_ALIGN_V_RIGHT;
		bool isHTop = (lp & BOARD_ALIGN_H_TOP) == BOARD_ALIGN_H_TOP;
		bool isHBottom = (lp & BOARD_ALIGN_H_BOTTOM) == BOARD_ALIGN_H_BOTTOM;
		bool isYCenter = (lp & BOARD_ALIGN_Y_CENTER) == BOARD_ALIGN_Y_CENTER;
		
		if (isTop)
			y_p = avtPos.y + boardHeight / 2 + 5 + blindPotHeight / 2;
			
		if (isBottom)
			y_p = avtPos.y - boardHeight / 2 - 25 - blindPotHeight / 2;
			
		if (isLeft)
			x_p = avtPos.x - boardWidth / 2 - spacing - blindPotWidth / 2;
			
		if (isRight)
			x_p = avtPos.x + boardWidth / 2 + spacing + blindPotWidth / 2;
			
		if (isXCenter)
			x_p = avtPos.x;
			
		if (isYCenter)
			y_p = avtPos.y + 20;
		
		//so sanh alignment tren 1 board
		if (isVLeft)
			x_p = avtPos.x - boardWidth / 2 + blindPotWidth / 2;
			
		if (isVRight)
			x_p = avtPos.x + boardWidth / 2 - blindPotWidth / 2;
			
		if (isHTop)
			y_p = avtPos.y + boardHeight / 2 - blindPotHeight / 2;
			
		if (isHBottom)
			y_p = avtPos.y - boardHeight / 2 + blindPotHeight / 2;
		
    	
    	pot.SetPostion(new Vector2(x_p, y_p));
		
		//add to dict
		htbBlindPot.Add(clientPos, go);
		go.SetActive(true);
	}
	
	
	
	public void ClearCard() {
		// Walks each list back to front so removing items does not skip any. The lists stay in the
		// table, emptied, for reuse.
		for(int i = 1; i <= 8; i++) { 
  			List<GameObject> lstGo = (List<GameObject>) htbListCard[i];
  			for(int j = lstGo.Count - 1; j >= 0; j--) {
         	GameObject go = lstGo[j];
         	lstGo.Remove(go);
         	Destroy(go);
      }
  		}
	}
	
	public void HideAllBindPot() {
		foreach (GameObject go in htbBlindPot.Values) {
			go.SetActive(false);
		}
	}
	
    
    
    /// <summary>
    /// Seats above 8 are ignored.
    /// </summary>
    public void ShowBlindPot(int clientPos) {
    	if (clientPos > 8)
    		return ;
    	GameObject go = (GameObject) htbBlindPot[clientPos];
    	go.SetActive(true);
    }
    
    public void HideBlindPot(int clientPos) {
    	if (clientPos > 8)
    		return ;
    	GameObject go = (GameObject) htbBlindPot[clientPos];
    	go.SetActive(false);
    }
    
    /// <summary>
    /// Replaces the pot amount, while PlayerAddBlind adds to it.
    /// </summary>
    public void PlayerSetBlind(int clientPos, long koin) {
		GameObject go = (GameObject) htbBlindPot[clientPos];
		PotBlind pb = go.GetComponent<PotBlind>();
		
		pb.SetKoin(koin);
	}
	
	public void PlayerAddBlind(int clientPos, long koin) {
    	GameObject go = (GameObject) htbBlindPot[clientPos];
		PotBlind pb = go.GetComponent<PotBlind>();
		
		pb.AddKoin(koin);
	}
	
	 //Bai
    public void PlayerInitCards(int clientPos) {
    	float cardWidth = 89 * .65f;
		float subWidth = cardWidth * .8f;
		float totalWidth = cardWidth + 2 * subWidth;
		Vector2 bPos = GetAvatarScreenPos(clientPos);
    	if(clientPos == 0) {
      		return;
  		}
  		
        float y = bPos.y;
        
        float xCardPos = 0;
		
		xCardPos = bPos.x - totalWidth / 2 + cardWidth / 2;
			y = bPos.y;
			
	
		
  		List<GameObject> lstGo = (List<GameObject>) htbListCard[clientPos];
  		if(lstGo == null) {
  			return ;
  		}
        
        float toX = xCardPos;
        		
  		int depth = 10;
		for(int i = 0; i < 3; i++) {
		  	Object prefab = Resources.Load("Card", typeof(Object));
			GameObject go = NGUITools.AddChild(gameObject, (GameObject)prefab);
			CardScript cardScript = go.GetComponent<CardScript>();
			
			cardScript.SetScale(cardWidth / 89.0f);
			
			cardScript.SetPostion(new Vector2(xCardPos, y));
			cardScript.SetCardId(-1);
			
			cardScript.MoveTo(new Vector2(toX, y));
			toX += subWidth;	

			cardScript.SetDepth(depth);
			depth++;
			lstGo.Add(go);
		}
  		
    }
	
	
	/// <summary>
	/// The first pass deletes from the caller's lstCardId every id already shown. For example,
	/// cards [5, −1, −1] with ids [5, 9, 12] leave [9, 12]. The second pass gives each remaining id
	/// to the first card whose cardId is negative at that moment.
	/// </summary>
	public void PlayerFlipCards(int clientPos, List<int> lstCardId) {
		List<GameObject> lstGo = null;
		lstGo = (List<GameObject>) htbListCard[clientPos];
		if(lstGo == null) {
			return ;
		}
		
		for( int i = lstCardId.Count - 1; i >= 0; i--) {
			int cardId = lstCardId[i];
			foreach (GameObject go in lstGo) {
				CardScript cardScript = go.GetComponent<CardScript>();
				if (cardScript.cardId == cardId) {
					lstCardId.RemoveAt(i);
					break;
				}
			}
		}
		
		for (int i = 0; i < lstCardId.Count;  i++) {
			int cardId = lstCardId[i];
			foreach (GameObject go in lstGo) {
				CardScript cardScript = go.GetComponent<CardScript>();
				
				if (cardScript.cardId < 0) {
					cardScript.FlipToCardId(cardId);
					break;
				}
			}
		}
	}
	
  /// <summary>
  /// Counts the cards whose id is non-negative. A seat without a list gives false.
  /// </summary>
  public bool IsPlayerFlipAll3Cards(int clientPos) {
  	List<GameObject> lstGo = null;
		lstGo = (List<GameObject>) htbListCard[clientPos];
		if(lstGo == null) {
			return false;
		}
		
		int count = 0;
		foreach (GameObject go in lstGo) {
				CardScript cardScript = go.GetComponent<CardScript>();
				if (cardScript.cardId >= 0) {
					count++;
					
				}
			}
    return count >= 3;
  }
}
