/*
 * Keeps a player's hand as an ordered list of NGUI card GameObjects. It creates the cards from the
 * "Card" resource, lays them out in a row whose scale, spacing and offsets depend on the game
 * mode, and hooks click, drag and press handlers that select, flip or reorder cards. mLstCardGo is
 * the shared state: its order is the left-to-right screen order and the draw-depth order, and the
 * methods that change it finish with LayoutCardList so positions follow the list. For MODE_PHOM, a
 * recursive search (LayTatCaPhom) lists ways of grouping card ids into three-card melds as
 * PhomCase entries in mArrPhomCase, and XepBai, the GetListPhomTotNhat methods and CatchCard build
 * on it. Card ids are compared as id/4 (equal means same-value group) and in steps of ±4
 * (consecutive run). Set the mode before InitCard, since layout and input handling branch on
 * mMode.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDragDropScript : MonoBehaviour
{
/// <summary>
/// Used in MODE_BACAY when a face-down card is clicked: returns the id to reveal, and a negative
/// result leaves the card face down.
/// </summary>
public delegate int GetCardToFlipDelegate ();
    private const int DEPTH_START = 1;
    /// <summary>
    /// A pressed card is raised to this depth; since LayoutCardList gives card i depth 1 + 5*i, it
    /// stays above the others only while the hand has at most 20 cards (the 20th gets 96, the 21st
    /// gets 101).
    /// </summary>
    private const int DEPTH_TOP_MOST = 100;
    /// <summary>
    /// Gap under the card row in 1280-wide layout units; the row's centre y is 50 + 116*mScale/2,
    /// which is 108 at scale 1.
    /// </summary>
    public const float CARD_BOTTOM_PADDING = 50f;
/// <summary>
/// Set by OnDragCard and consumed on release in OnPressCard, so OnDragCardEnd runs once per drag.
/// </summary>
bool onDragCard;
public GambCommon mGame;
public GetCardToFlipDelegate GetCardToFlipCallback;
  public const int MODE_BACAY = 1;
/// <summary>
/// Shares the value 4 with MODE_MAUBINH, so every mode check in this class treats the two modes the
/// same.
/// </summary>
public const int MODE_LIENG = 4;
/// <summary>
/// Id of the card currently lifted because the dragged card overlaps it, or -1; OnDragCardEnd
/// inserts the dragged card right after it.
/// </summary>
int cardIdOverlap = -1;
public const int MODE_TIENLEN = 2;
public const int MODE_PHOM = 3;
public const int MODE_MAUBINH = 4;
/// <summary>
/// Order here is display order: LayoutCardList places index 0 leftmost with the lowest depth.
/// XepBai replaces the whole list.
/// </summary>
List<GameObject> mLstCardGo = new List<GameObject>();
int mMode = MODE_TIENLEN;
/// <summary>
/// Multiplies card width 89 and height 116; LayoutCardList forces 0.85 for MODE_LIENG_9p and 1 for
/// MODE_TIENLEN, while other modes keep whatever value is current.
/// </summary>
float mScale = 1f;
    // Lieng 9p
public const int MODE_LIENG_9p = 5;
/// <summary>
/// Filled by LayTatCaPhom and cleared at the start of each GetListPhomTotNhat call; the lists they
/// return point into these cases.
/// </summary>
List<PhomCase> mArrPhomCase = new List<PhomCase>();
/// <summary>
/// The mode setters only store mMode; positions change at the next LayoutCardList and input
/// behaviour at the next event.
/// </summary>
public void SetModeBacay()
    {
        mMode = MODE_BACAY;

    }

public void SetModeLieng()
{
    mMode = MODE_LIENG;
}

public void SetModeLieng9p()
{
    mMode = MODE_LIENG_9p;
}

public void SetModePhom()
{
    mMode = MODE_PHOM;
}

public void SetModeTienlen()
{
    mMode =MODE_TIENLEN;
}
public void SetModeMaubinh()
{
    mMode = MODE_MAUBINH;
}
//Init card
public  void InitCard(List<int> lstCardId)
{
    // Uses dealDelay true, so the cards slide in one after another instead of all at once.
    InitCard(lstCardId, true);

}

/// <summary>
/// Appends to the current hand without clearing it; every card gets the same three input handlers
/// before the single layout pass at the end.
/// </summary>
public  void InitCard(List<int> lstCardId,bool dealDelay)
{
    foreach (int cardId in lstCardId)
    {
        Object card =Resources.Load("Card");
        GameObject goCard = NGUITools.AddChild(gameObject,card as GameObject);
        CardScript cardScript = goCard.GetComponent<CardScript>();
        cardScript.SetCardId(cardId);
        cardScript.SetScale(mScale);
        mLstCardGo.Add(goCard);

        UIEventListener.Get(goCard).onClick = OnClickCard;
        UIEventListener.Get(goCard).onDrag = OnDragCard;
        UIEventListener.Get(goCard).onPress = OnPressCard;

    }
    LayoutCardList(dealDelay);
}

    //trả về thông tin của 1 lá thay vì game object
public   List<CardInfo> GetCardsInfo(List<int> lstCardId, bool destroyCard)
{
    List<CardInfo> lstRet = new List<CardInfo>();
    for (int i = mLstCardGo.Count - 1; i >= 0; i--)
    {
        GameObject goCard = mLstCardGo[i];
        CardScript cardScript = goCard.GetComponent<CardScript>();
        int cardId = cardScript.cardId;
        if (lstCardId.Contains(cardId))
        {
            lstRet.Add(new CardInfo(cardId, goCard.transform.localPosition));
            if(destroyCard)
            {
                mLstCardGo.Remove(goCard);
                Destroy(goCard);
            }
        }
    }
    // Re-layout is needed only when cards were removed, to close the gaps.
    if (destroyCard)
    {
        LayoutCardList();
    }
    return lstRet;
}

public void LayoutCardList()
{
    LayoutCardList(false);
}

/// <summary>
/// Places every card centred along one row. Example, MODE_TIENLEN with scale 1 and 14 cards:
/// totalWidth = 89 + 13*80.1 = 1130.3, which exceeds 1280 - 220 = 1060, so the spacing shrinks to
/// (1060 - 89)/13 ≈ 74.69 and totalWidth becomes exactly 1060. With 13 cards, 1050.2 fits and the
/// spacing stays 80.1.
/// </summary>
public void LayoutCardList(bool dealDelay)
{

    // The list is created at construction, so this only guards against a reassignment to null.
    if (mLstCardGo == null)
        return ;
    if(mMode==MODE_LIENG_9p)
    {
        mScale = 0.85f;

    }
    if (mMode == MODE_TIENLEN)
    {
        mScale = 1f;
    }
    // Layout works on a virtual screen 1280 wide, with height taken from the UI camera aspect;
    // card positions are local to this object, whose origin is the screen centre.
    float screenWidth = 1280;
    float screenHeight = screenWidth / UICamera.mainCamera.aspect;

    float xSepearte = 80.1f * mScale;

    // Ends up as 160 only in MODE_PHOM, since modes 1, 4 and 5 set it to 0 and MODE_TIENLEN sets
    // 220.
    float rightPadding = 160;

    if (mMode == MODE_BACAY || mMode == MODE_MAUBINH|| mMode == MODE_LIENG_9p)
    {
        rightPadding = 0;

    }

    if (mMode == MODE_TIENLEN)
    {
        rightPadding =220;
    }

    int cardCount = mLstCardGo.Count;
    float totalWidth = 89 * mScale + (cardCount - 1) * xSepearte;
    // With 0 or 1 cards totalWidth is at most 89, below every limit, so the division by cardCount
    // - 1 is only reached with two or more cards.
    if (totalWidth > screenWidth - rightPadding)
    {
        xSepearte = (screenWidth - rightPadding - 89 * mScale) / (cardCount - 1);
        totalWidth = 89 * mScale + (cardCount - 1) * xSepearte;
    }
    float ypos = CARD_BOTTOM_PADDING + 116 * mScale / 2;
    if (mMode == MODE_LIENG_9p)
    {
        ypos = 140;

    }
    // Shifting by rightPadding/2 leaves the free band on the left: with totalWidth 1060 and
    // padding 220 the row runs from 220 to 1280, and the first card's centre is at 264.5. In
    // MODE_PHOM the shift is dropped and the row is simply centred.
    float startX = (screenWidth - totalWidth) / 2 + 89 * mScale / 2 + rightPadding / 2;
    if(mMode==MODE_PHOM)
    {
        startX = (screenWidth - totalWidth) / 2 + 89 * mScale / 2;
    }
    // Converts from bottom-left virtual coordinates to the centre-origin local space.
    float localYpos = ypos - screenHeight / 2;
    float localStartX = startX - screenWidth / 2;
    float currentX = localStartX;
    int depth = DEPTH_START;
    // Selected cards sit 34.8 units above the row; the click and drag handlers use the same
    // offset.
    float ySelectedSepearte = 34.8f;
    float delay = 0;
    Debug.Log("------------count num list =" + mLstCardGo.Count);
    foreach (GameObject goCard in mLstCardGo)
    {
        CardScript cardScript = goCard.GetComponent<CardScript>();
        cardScript.SetScale(mScale);
        float moveY = localYpos;
        if (cardScript.selected)
        {
            moveY += ySelectedSepearte;
        }

        // Each card starts moving 0.1 s after the previous one, so 13 cards finish starting after
        // 1.2 s.
        if (dealDelay)
        {
            StartCoroutine(cardScript.MoveToAfterDelay(new Vector2(currentX, moveY), delay));
        }
        else
        {
            cardScript.MoveTo(new Vector2(currentX, moveY));
        }


        currentX += xSepearte;

        // Depth rises by 5 per card, so cards further right draw over those to their left.
        cardScript.SetDepth(depth);

        depth += 5;

        delay += 0.1f;
    }
}

/// <summary>
/// Lifts hand cards that could extend the melds passed in. The caller's lists are changed: melds
/// whose first two ids share id%4 are moved to the front, and each meld is sorted in place. Every
/// meld needs at least two entries.
/// </summary>
public  void SuggestCardGui(List<List<int>> arrPhomOfPartner)
{

    //Ta move len buc từ
    //uu tien hien thi cac bo vua 3 vua 4
    for (int i = 0; i < arrPhomOfPartner.Count; i++)
    {
        List<int> arrPhom = arrPhomOfPartner[i];
        int max = arrPhom[0];
        int min = arrPhom[1];
        if (max % 4 == min % 4)
        {
            arrPhomOfPartner.Remove(arrPhom);
            arrPhomOfPartner.Insert(0, arrPhom);
        }
    }


    List<int> arrCardId = new List<int>();
    foreach (GameObject goCard in mLstCardGo)
    {
        CardScript cardScript = goCard.GetComponent<CardScript>();
        arrCardId.Add(cardScript.cardId);
    }
    List<int> arrUp = new List<int>();
    foreach (List<int> arrPhom in arrPhomOfPartner)
    {
        arrPhom.Sort();
        int minCard = arrPhom[0];
        int maxCard = arrPhom[arrPhom.Count - 1];
        // Same id/4 for lowest and highest means a same-value meld: every hand card of that value
        // is lifted.
        if (minCard / 4 == maxCard / 4)
        {
            int cardID = minCard / 4;
            for (int i = arrCardId.Count - 1; i >= 0; i--)
            {
                int cID = arrCardId[i];
                int cIDMinus = cID / 4;
                if (cIDMinus == cardID)
                {
                    arrUp.Add(cID);
                    arrCardId.RemoveAt(i);
                }
            }
        }
        else
        {
            // Run extension below: takes min-4 and min-8 together, or min-4 alone; min-8 is not
            // taken without min-4. For meld [20,24,28] it checks 16 and 12, then 32 and 36 above.
            if (arrCardId.Contains(minCard - 4) && arrCardId.Contains(minCard - 8))
            {
                arrUp.Add(minCard - 4);
                arrUp.Add(minCard - 8);
                arrCardId.Remove(minCard - 4);
                arrCardId.Remove(minCard - 8);
            }
            else if (arrCardId.Contains(minCard - 4))
            {
                arrUp.Add(minCard - 4);
                arrCardId.Remove(minCard - 4);
            }
            if (arrCardId.Contains(maxCard + 4) && arrCardId.Contains(maxCard + 8))
            {
                arrUp.Add(maxCard + 4);
                arrUp.Add(maxCard + 8);
                arrCardId.Remove(maxCard + 4);
                arrCardId.Remove(maxCard + 8);
            }
            else if (arrCardId.Contains(maxCard + 4))
            {
                arrUp.Add(maxCard + 4);
                arrCardId.Remove(maxCard + 4);
            }
        }
    }
    // The lifted y is ypos + 34.8 minus 360, computed from this local 720 value rather than from
    // the camera height used in LayoutCardList.
    float screenWidth = 720;
    float ySelectedSepearte = 34.8f;
    float ypos = CARD_BOTTOM_PADDING + 116*mScale / 2;
    float selectedYpos = ypos + ySelectedSepearte;
    float localSelectedYpos = selectedYpos - screenWidth / 2;
    foreach (int cardId in arrUp)
    {
        GameObject goCard = FindCardView(cardId);
        CardScript cardScript = goCard.GetComponent<CardScript>();
        if (goCard)
        {
            cardScript.SetSelectedCard(localSelectedYpos);

        }
    }
}

    /// <summary>
    /// Marks only the first card with this id as caught and assigns its three input handlers again.
    /// </summary>
    public void SetCatchedCard(int cardId)
    {
        foreach (GameObject goCard in mLstCardGo)
        {
            CardScript cardScript = goCard.GetComponent<CardScript>();
            if (cardScript.cardId == cardId)
            {
                cardScript.SetCatched();
                UIEventListener.Get(goCard).onClick = OnClickCard;
                UIEventListener.Get(goCard).onDrag = OnDragCard;
                UIEventListener.Get(goCard).onPress = OnPressCard;
                break;
            }
        }
    }


//Flip card
    public bool IsPlayerFlipAll3Cards()
    {

        if (mMode != MODE_BACAY)
        {
            return false;
        }
        int count = 0;
        foreach (GameObject goCard in mLstCardGo)
        {
            CardScript cardScript = this.GetCardScript(goCard);

            if (cardScript.cardId >= 0)
            {
                count++;
            }

        }
        return count >= 3;
    }

    /// <summary>
    /// Changes the caller's list: ids already shown in the hand are removed first. Then each
    /// remaining id is passed to the first card that has a negative id when that id is reached.
    /// </summary>
    public void FlipCards(List<int> lstCardId)
    {
        List<GameObject> lstCardGo = this.mLstCardGo;
        //Remove card available before flip
        for (int i = lstCardId.Count - 1; i >= 0; i--)
        {
            int cardId = lstCardId[i];
            foreach (GameObject goCard in lstCardGo)
            {
                CardScript cardScript = goCard.GetComponent<CardScript>();
                if (cardScript.cardId == cardId)
                {
                    lstCardId.RemoveAt(i);
                    break;
                }
            }
        }

        //Flip first card for next time
        for (int i = 0; i < lstCardId.Count; i++)
        {

            int cardId = lstCardId[i];
            foreach (GameObject goCard in lstCardGo)
            {
                CardScript cardScript = goCard.GetComponent<CardScript>();
                if (cardScript.cardId < 0)
                {
                    cardScript.FlipToCardId(cardId);
                    break;
                }
            }
        }

    }
    //Catch card
    public void CatchCard(int cardId, Vector2 pointCard)
    {
        // Takes the hand cards that form a meld with the caught card; if there are none it returns
        // before creating the caught card.
        List<int> lstCardCanMake = GetListCardCanMakePhomWithACardId(cardId);
          if(lstCardCanMake==null|| lstCardCanMake.Count ==0)
        {
            return ;
        }
        foreach(int cid in lstCardCanMake)
        {
            GameObject goMeldCard = FindCardView(cid);
            if(goMeldCard!=null)
            {
                // Each found card is inserted at index 0, so the found cards end up at the left in
                // reverse order.
                mLstCardGo.Remove(goMeldCard);
                mLstCardGo.Insert(0, goMeldCard);
            }
        }

        Object card = Resources.Load("Card");
        GameObject goCard = NGUITools.AddChild(gameObject, card as GameObject);
        UIEventListener.Get(goCard).onClick = OnClickCard;
        UIEventListener.Get(goCard).onDrag = OnDragCard;
        UIEventListener.Get(goCard).onPress = OnPressCard;

        CardScript cardScript = goCard.GetComponent<CardScript>();
        cardScript.SetCardId(cardId);
        cardScript.SetScale(mScale);
        // The new card starts at pointCard, marked caught, at index 0; the layout below moves it
        // into the first slot.
        cardScript.SetPostion(pointCard);
        cardScript.SetCatched();
        mLstCardGo.Insert(0, goCard);

        
        LayoutCardList();
    }

    /// <summary>
    /// The drawn card starts at the local origin (the screen centre), is appended at the right end,
    /// and the layout moves it into place.
    /// </summary>
    public void DrawCard(int cardId)
    {
        Object card = Resources.Load("Card");
        GameObject goCard = NGUITools.AddChild(gameObject, card as GameObject);
        CardScript cardScript = goCard.GetComponent<CardScript>();
        cardScript.SetScale(mScale);
        cardScript.SetCardId(cardId);
        cardScript.SetPostion(new Vector2(0f,0f));

        mLstCardGo.Add(goCard);

        UIEventListener.Get(goCard).onClick = OnClickCard;
        UIEventListener.Get(goCard).onDrag = OnDragCard;
        UIEventListener.Get(goCard).onPress = OnPressCard;

        LayoutCardList();
    }

    //get card postion
    public Vector2 GetCardPostion(int cardId)
    {
        foreach (GameObject goCard in mLstCardGo)
        {

            CardScript cardScript = goCard.GetComponent<CardScript>();
            if (cardScript.cardId == cardId)
            {
                return cardScript.GetPostion();
            }
        }
        return new Vector2(0f,0f);
    }

    //destroy list card
    public void DestroyListCard(List<int> lstCardId)
    {
        // Backwards loop so removals do not shift unvisited entries; ids missing from the hand are
        // ignored.
        for (int i = mLstCardGo.Count - 1; i >= 0; i--)
        {
            GameObject goCard = mLstCardGo[i];
            CardScript cardScript = goCard.GetComponent<CardScript>();
            if (lstCardId.Contains(cardScript.cardId))
            {
                Destroy(goCard);
                mLstCardGo.Remove(goCard);
            }
        }
        LayoutCardList();
    }

    //Select list card when rejoin room
    public void SelectListCard(List<int> cards)
    {
        if(cards==null|| cards.Count ==0)
        {
            return;
        }
        foreach(GameObject goCard in mLstCardGo)
        {
            foreach(int cardId in cards)
            {
                CardScript cs = goCard.GetComponent<CardScript>();
                cs.selected = false;   
            }
        }

        foreach (GameObject goCard in mLstCardGo)
        {
            foreach (int cardId in cards)
            {
                CardScript cs = goCard.GetComponent<CardScript>();
                if(cardId==cs.cardId)
                {
                    cs.selected = true;
                    continue;
                }
            }
        }
        LayoutCardList();
    }

    //Get selectedcard
    public List<int> GetSelectedCard()
    {
        List<int> cards = new List<int>();
        foreach (GameObject goCard in mLstCardGo)
        {
            CardScript cs = goCard.GetComponent<CardScript>();
            if (cs.selected)
            {
                cards.Add(cs.cardId);
            }
        }
        return cards;

    }

    //Lay toan bo card hien co
    public List<int> GetListCard()
    {
        List<int> cards = new List<int>();
        foreach (GameObject goCard in mLstCardGo)
        {
            CardScript cs = goCard.GetComponent<CardScript>();
            cards.Add(cs.cardId);    
        }
        return cards;
    }

    /// <summary>
    /// Restores the 1, 6, 11 depth sequence, undoing the DEPTH_TOP_MOST given to a pressed card.
    /// </summary>
    public void CheckCardsDepth()
    {
        if (mLstCardGo == null)
        {
            return;
        }
        int depth = DEPTH_START;
        foreach (GameObject goCard in mLstCardGo)
        {
            CardScript cardScript = goCard.GetComponent<CardScript>();
            cardScript.SetDepth(depth);
            depth += 5;
        }
    }

    /// <summary>
    /// Destroys the hand, then every object in the scene tagged CARD_CARD, whether or not it
    /// belongs to this hand.
    /// </summary>
    public void ClearCard()
    {
        for (int i = mLstCardGo.Count - 1; i >= 0; i--)
        {
            GameObject goCard = mLstCardGo[i];
            mLstCardGo.Remove(goCard);
            Destroy(goCard);
        }

        //Xoa toan bo card ia card sinh ra khi nhan target
        GameObject[] lstCard = GameObject.FindGameObjectsWithTag("CARD_CARD");
        foreach (GameObject goCardInNeed in lstCard)
        {
            Destroy(goCardInNeed);
        }
    }

    /// <summary>
    /// Scales a screen-pixel delta to a 720-high virtual space; with Screen.height 1080, a 30-pixel
    /// drag becomes 20 units.
    /// </summary>
    public float AdjustScreenTouchValue(float input)
    {
        return input * (720f / Screen.height * 1f);
    }

    /// <summary>
    /// Clicks do nothing in modes 4 and 5. In MODE_BACAY a click reveals a face-down card using the
    /// callback's id. Other modes toggle the card between the row y and the raised y and reset
    /// depths; in MODE_TIENLEN mGame is told only when a face-up card has just become selected.
    /// </summary>
    public void OnClickCard(GameObject go)
    {
        if (mMode == MODE_MAUBINH|| mMode==MODE_LIENG_9p)
        {
            return;
        }

        if (mMode == MODE_BACAY)
        {
            if (GetCardToFlipCallback == null)
            {
                return;
            }
            CardScript cardScript = GetCardScript(go);
            if (cardScript.cardId >= 0)
            {
                return;
            }

            int cardId = GetCardToFlipCallback();
            if (cardId >= 0)
            {
                cardScript.FlipToCardId(cardId);
            }
        }
        else
        {
            float screenWidth = 1280;
            float screenHeight = screenWidth / UICamera.mainCamera.aspect;
            float ySelectedSepearte = 34.8f;
            float ypos = CARD_BOTTOM_PADDING + 116*mScale / 2;
            float selectedYpos = ypos + ySelectedSepearte;
            float localSelectedYpos = selectedYpos - screenHeight / 2;
            float localYpos = ypos - screenHeight / 2;

            CardScript cardScript = GetCardScript(go);
            cardScript.ToggleSelectCard(localYpos, localSelectedYpos);
            CheckCardsDepth();
            if (mMode == MODE_TIENLEN)
            {
                if (cardScript.cardId >= 0 && mGame != null)
                {

                    if(cardScript.selected)
                    {
                        mGame.OnCardSelect(cardScript.cardId);
                    }

                }

            }
        }
    }

    /// <summary>
    /// Moves the dragged card by the scaled delta, then hit-tests its rect against the other cards
    /// in list order; the first overlap wins. That card is lifted to the raised y and any earlier
    /// lifted card drops back; with no overlap the lifted card is lowered and cardIdOverlap
    /// cleared.
    /// </summary>
    public void OnDragCard(GameObject go, Vector2 delta)
    {
        if (mMode == MODE_BACAY || mMode == MODE_MAUBINH|| mMode== MODE_LIENG_9p)
        {
            return;
        }

        float screenWidth = 1280;
        float screenHeight = screenWidth / UICamera.mainCamera.aspect;
        float ySelectedSepearte = 34.8f;
        float ypos = CARD_BOTTOM_PADDING + 116*mScale / 2;
        float selectedYpos = ypos + ySelectedSepearte;
        float localYpos = ypos - screenHeight / 2;
        float localSelectedYpos = selectedYpos - screenHeight / 2;


        Vector3 oldPos = go.transform.localPosition;
        go.transform.localPosition = new Vector2(oldPos.x + AdjustScreenTouchValue(delta.x),
            oldPos.y + AdjustScreenTouchValue(delta.y)
        );

        onDragCard = true;
        CardScript cs = GetCardScript(go);
        Rect cardRect = cs.GetCardRect();
        bool isOverlap = false;
        foreach (GameObject goOther in mLstCardGo)
        {
            CardScript otherCs = GetCardScript(goOther);
            // Skips by id, so any card sharing the dragged card's id is also left out of the test.
            if (cs.cardId == otherCs.cardId)
            {
                continue;
            }

            Rect otherRect = otherCs.GetCardRect();
            if (cardRect.Overlaps(otherRect))
            {
                if (cardIdOverlap != otherCs.cardId)
                {
                    if (cardIdOverlap >= 0)
                    {
                        CardScript overlapCs = GetCardScript(cardIdOverlap);
                        if (overlapCs != null)
                        {
                            overlapCs.MoveTo(new Vector2(overlapCs.GetCardRect().x, localYpos));
                        }
                    }
                    cardIdOverlap = otherCs.cardId;
                    otherCs.MoveTo(new Vector2(otherCs.GetCardRect().x, localSelectedYpos));
                }
                isOverlap = true;

                break;
            }
        }

        if (!isOverlap && cardIdOverlap >= 0)
        {
            CardScript overlapCs = GetCardScript(cardIdOverlap);
            overlapCs.MoveTo(new Vector2(overlapCs.GetCardRect().x, localYpos));
            cardIdOverlap = -1;
        }
    }

    /// <summary>
    /// Linear search returning the first card with this id, or null.
    /// </summary>
    public CardScript GetCardScript(int cardId)
    {
        foreach (GameObject go in mLstCardGo)
        {
            CardScript cs = GetCardScript(go);
            if (cardId == cs.cardId)
            {
                return cs;
            }
        }
        return null;
    }

    public CardScript GetCardScript(GameObject go)
    {
        return go.GetComponent<CardScript>();
    }

    /// <summary>
    /// Reinserts the dragged card right after the card it was last over, e.g. dragging A onto C in
    /// [A,B,C,D] gives [B,C,A,D]. If that id is no longer in the list, index stays 0 and the card
    /// goes to position 1. Layout then snaps all cards to their slots.
    /// </summary>
    public void OnDragCardEnd(GameObject go)
    {

        if (mMode == MODE_BACAY)
        {
            return;
        }
        //Check overlap end
        if (cardIdOverlap >= 0)
        {
            mLstCardGo.Remove(go);
            int index = 0;
            for (int i = 0; i < mLstCardGo.Count; i++)
            {
                GameObject goCard = mLstCardGo[i];
                int cardId = GetCardScript(goCard).cardId;
                if (cardId == cardIdOverlap)
                {
                    index = i;
                    break;
                }
            }
            mLstCardGo.Insert(index + 1, go);
        }
        cardIdOverlap = -1;
        LayoutCardList();
    }

    /// <summary>
    /// Press raises the card to DEPTH_TOP_MOST so it draws above the others while dragged; a
    /// release after a drag ends the drag.
    /// </summary>
    public void OnPressCard(GameObject go, bool press)
    {
        if (mMode == MODE_BACAY)
        {
            return;
        }
        if (press)
        {
            CardScript cardScript = go.GetComponent<CardScript>();
            cardScript.SetDepth(DEPTH_TOP_MOST);
        }
        if (onDragCard && !press)
        {
            onDragCard = false;
            OnDragCardEnd(go);
        }
    }

public void SetGame(GambCommon game)
    {
        mGame = game;
    }

    //XepBai

    public void XepBai(bool movePhomUp)
    {

        List<GameObject> lstGoCardResult = new List<GameObject>();
        //Uu tien den 1 card trong Phom
        List<List<int>> arrPhom = GetListPhomTotNhat();

        if (arrPhom != null && arrPhom.Count > 0)
        {
            foreach (List<int> lstCardId in arrPhom)
            {
                foreach (int cardId in lstCardId)
                {
                    GameObject goCardInPhom = FindCardView(cardId);
                    if (goCardInPhom != null)
                    {
                        CardScript cardScript = goCardInPhom.GetComponent<CardScript>();
                        cardScript.selected = movePhomUp;
                        Debug.Log("card up ="+ cardScript.selected);
                        lstGoCardResult.Add(goCardInPhom);
                    }
                }

            }
        }
        //Sau khi chon duoc cac card trong Phom
        //Ta xep tiep la bai con lai 
        List<int> arrCardIdLeft = new List<int>();
        foreach (GameObject goCardLeft in mLstCardGo)
        {
            CardScript cardScriptLeft = goCardLeft.GetComponent<CardScript>();
            int cardIdLeft = cardScriptLeft.cardId;
            if (!IsListPhomContainsCardId(arrPhom, cardIdLeft))
            {
                arrCardIdLeft.Add(cardIdLeft);
            }

        }

        arrCardIdLeft.Sort();

        foreach (int CardId in arrCardIdLeft)
        {
            GameObject goCardLeft = FindCardView(CardId);
            if (goCardLeft != null)
            {
                CardScript cardScript = goCardLeft.GetComponent<CardScript>();
                cardScript.selected = false;
                lstGoCardResult.Add(goCardLeft);
            }

        }
        mLstCardGo = lstGoCardResult;
        LayoutCardList(false);
    }

    /// <summary>
    /// Returns the first card with this id, or null.
    /// </summary>
    GameObject FindCardView(int cardId)
    {
        foreach (GameObject go in mLstCardGo)
        {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.cardId == cardId)
            {
                return go;
            }
        }
        return null;
    }

    public bool IsListPhomContainsCardId(List<List<int>> aArrPhom, int cardId)
    {
        // A null or empty grouping contains no card, which lets XepBai pass the null returned when
        // no meld exists.
        if (aArrPhom == null || aArrPhom.Count == 0)
        {
            return false;
        }
        foreach (List<int> arrPhom in aArrPhom)
        {
            if (arrPhom.Contains(cardId))
            {
                return true;
            }
        }
        return false;
    }
        
    /// <summary>
    /// Same search as GetListPhomTotNhat, but only on selected cards and without the isValid
    /// filter. Caught ids are still taken from the whole hand. Returns null when no case was
    /// recorded, otherwise the lowest-point case, with ties going to the first one found.
    /// </summary>
    public List<List<int>> GetListPhomTotNhatSauKhiUserChon()
    {        
        List<int> lstCatchCardId = new List<int>();
        List<int> lstCardId = new List<int>();
        foreach (GameObject go in mLstCardGo)
        {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.selected)
            {
                lstCardId.Add(cs.cardId);
            }
            if (cs.isCatched)
            {
                lstCatchCardId.Add(cs.cardId);
            }
        }
        this.mArrPhomCase.Clear();
        List<List<int>> lstPhomReturn = new List<List<int>>();
        this.LayTatCaPhom(lstCardId, lstCatchCardId, lstPhomReturn);
        if (mArrPhomCase.Count == 0)
        {
            return null;
        }
        int minPoint = 10000;
        List<List<int>> listPhomTotNhat = null;
        foreach(PhomCase pcase in mArrPhomCase)
        {
            if(pcase.point < minPoint)
            {
                minPoint = pcase.point;
                listPhomTotNhat = pcase.arrPhom;
            }
        }
        return listPhomTotNhat;
    }

    /// <summary>
    /// Runs the search over the whole hand and returns the arrPhom of the lowest-point valid case.
    /// Returns null when no case exists or none is valid; a case with 10000 points or more is not
    /// chosen.
    /// </summary>
    public List<List<int>> GetListPhomTotNhat()
    {
        List<int> lstCatchCardId = new List<int>();
        List<int> lstCardId = new List<int>();
        foreach (GameObject go in mLstCardGo)
        {
            CardScript cs = go.GetComponent<CardScript>();
            lstCardId.Add(cs.cardId);
            if (cs.isCatched)
            {
                lstCatchCardId.Add(cs.cardId);
            }
        }
        this.mArrPhomCase.Clear();
        List<List<int>> lstPhomReturn = new List<List<int>>();
        this.LayTatCaPhom(lstCardId, lstCatchCardId, lstPhomReturn);
        if (mArrPhomCase.Count == 0)
        {
            return null;
        }
        int minPoint = 10000;
        List<List<int>> listPhomTotNhat = null;
        foreach (PhomCase pcase in mArrPhomCase)
        {
            if (pcase.point < minPoint && pcase.isValid())
            {
                minPoint = pcase.point;
                listPhomTotNhat = pcase.arrPhom;
            }
        }
        return listPhomTotNhat;
    }

    /*
     * Lay tat ca cac Case phom
     */
    void LayTatCaPhom(List<int> lstCardId, List<int> lstCatchCardId, List<List<int>> lstPhomReturn)
    {
        bool hasPhom = this.HasPhomOnListCard(lstCardId);
        if (!hasPhom)
        {
            //Chi luu lai cac phom co catch
            bool bHasPhomNotCatch = false;
            int countCatchCard = 0;
            foreach (List<int> lstCheckPhom in lstPhomReturn)
            {
                int countChecked = 0;
                foreach (int cardId in lstCatchCardId)
                {
                    if (lstCheckPhom.Contains(cardId))
                    {
                        countChecked++;
                        countCatchCard++;
                    }
                }
                if (countChecked > 1)
                {
                    bHasPhomNotCatch = true;
                    break;
                }

            }
            // A leaf is kept only if no meld holds two or more caught cards and the matches total
            // the number of caught ids; with no caught cards, 0 == 0 keeps every leaf.
            if (!bHasPhomNotCatch && countCatchCard == lstCatchCardId.Count)
            {
                List<int> lstCardCon = CloneListInt(lstCardId);
                // The meld list is stored as is. Each recursion level gets its own outer list from
                // CloneListPhom, but the inner meld lists are shared between cases.
                PhomCase oCase = new PhomCase(lstPhomReturn, lstCardCon);
                mArrPhomCase.Add(oCase);
            }
        }
        //Tach tat ca cac tu
        for (int i = 0; i < lstCardId.Count; i++)
        {
            List<List<int>> newListPhom = new List<List<int>>();
            int card = lstCardId[i];
            //1 bo 3 nut lien tiep
            if (lstCardId.Contains(card - 4) && lstCardId.Contains(card + 4))
            {
                List<int> listNew = new List<int>();
                listNew.Add(card - 4);
                listNew.Add(card);
                listNew.Add(card + 4);
                newListPhom.Add(listNew);
            }
            // bo 3 nut lien tiep khac
            if (lstCardId.Contains(card + 4) && lstCardId.Contains(card + 8))
            {
                List<int> listNew = new List<int>();
                listNew.Add(card);
                listNew.Add(card + 4);
                listNew.Add(card + 8);
                newListPhom.Add(listNew);
            }

            if (lstCardId.Contains(card - 4) && lstCardId.Contains(card - 8))
            {

                List<int> listNew = new List<int>();
                listNew.Add(card - 8);
                listNew.Add(card - 4);
                listNew.Add(card);
                newListPhom.Add(listNew);

            }


            //1 bo 3  bang nhau
            List<int> sameListCard = new List<int>();
            // Collects the other cards with the same id/4; only triples are built here, so four of
            // a value yields two overlapping triples.
            int cardMinus = card / 4;
            for (int j = 0; j < lstCardId.Count; j++)
            {
                if (j == i)
                {
                    continue;
                }
                int otherCard = lstCardId[j];
                int otherCardMinus = otherCard / 4;

                if (cardMinus == otherCardMinus)
                {
                    sameListCard.Add(otherCard);
                }
            }

            if (sameListCard.Count == 2)
            {
                List<int> list1SameNumber = new List<int>();
                list1SameNumber.Add(card);
                list1SameNumber.Add(sameListCard[0]);
                list1SameNumber.Add(sameListCard[1]);
                newListPhom.Add(list1SameNumber);
            }
            else if (sameListCard.Count == 3)
            {
                List<int> list1SameNumber = new List<int>();
                list1SameNumber.Add(card);
                list1SameNumber.Add(sameListCard[0]);
                list1SameNumber.Add(sameListCard[1]);
                newListPhom.Add(list1SameNumber);
                List<int> list12SameNumber = new List<int>();
                list12SameNumber.Add(card);
                list12SameNumber.Add(sameListCard[1]);
                list12SameNumber.Add(sameListCard[2]);
                newListPhom.Add(list12SameNumber);
            }


            foreach (List<int> listNphom in newListPhom)
            {
                // Shallow copy so that sibling branches do not see each other's added melds.
                List<List<int>> lstPhomNext = CloneListPhom(lstPhomReturn);
                lstPhomNext.Add(listNphom);
                List<int> lstCardLeft = CloneListInt(lstCardId);
                foreach (int c in listNphom)
                {
                    lstCardLeft.Remove(c);
                }
                LayTatCaPhom(lstCardLeft, lstCatchCardId, lstPhomNext);

            }
        }
    }

    /*
     * Lay nhung card co the ghep voi card dang dc cham
     */

    public List<int> GetListCardCanMakePhomWithACardId(int cardIdCheck)
    {
        List<int> lstCardId = new List<int>();
        List<int> lstCatchCardId = new List<int>();
        foreach (GameObject go in mLstCardGo)
        {
            CardScript cs = go.GetComponent<CardScript>();
            if (cs.isCatched)
            {
                lstCatchCardId.Add(cs.cardId);
            }
            else
            {
                lstCardId.Add(cs.cardId);
            }
        }
        int cardMinus = cardIdCheck / 4;
        List<int> lstSameNumberCard = new List<int>();
        foreach (int cardId in lstCardId)
        {
            int cardIdMinus = cardId / 4;
            if (cardMinus == cardIdMinus)
            {
                lstSameNumberCard.Add(cardId);
            }
        }
        if (lstSameNumberCard.Count >= 2)
        {

            List<int> arrCardCanRemove = CheckListCardCanRemoveFromCardAvail(lstSameNumberCard, lstCardId, lstCatchCardId);
            if (arrCardCanRemove.Count >= 2)
            {
                // When three same-value cards pass, the first in hand order is dropped, e.g. check
                // 20 with 21, 22, 23 free returns [22, 23].
                if (arrCardCanRemove.Count == 3)
                {
                    arrCardCanRemove.RemoveAt(0);
                }
                return arrCardCanRemove;
            }
        }
        //1 bo 3 nut lien tiep
        if (lstCardId.Contains(cardIdCheck - 4) && lstCardId.Contains(cardIdCheck - 8))
        {
            List<int> listNew = new List<int>();
            listNew.Add(cardIdCheck - 4);
            listNew.Add(cardIdCheck - 8);
            List<int> listCanRemove = CheckListCardCanRemoveFromCardAvail(listNew, lstCardId, lstCatchCardId);
            if (listCanRemove.Count >= 2)
            {
                return listCanRemove;
            }
        }
        // bo 3 nut lien tiep khac
        if (lstCardId.Contains(cardIdCheck + 4) && lstCardId.Contains(cardIdCheck + 8))
        {
            List<int> listNew = new List<int>();
            listNew.Add(cardIdCheck + 4);
            listNew.Add(cardIdCheck + 8);
            List<int> listCanRemove = CheckListCardCanRemoveFromCardAvail(listNew, lstCardId, lstCatchCardId);
            if (listCanRemove.Count >= 2)
            {
                return listCanRemove;
            }
        }

        if (lstCardId.Contains(cardIdCheck - 4) && lstCardId.Contains(cardIdCheck + 4))
        {
            List<int> listNew = new List<int>();
            listNew.Add(cardIdCheck - 4);
            listNew.Add(cardIdCheck + 4);
            List<int> listCanRemove = CheckListCardCanRemoveFromCardAvail(listNew, lstCardId, lstCatchCardId);
            if (listCanRemove.Count >= 2)
            {
                return listCanRemove;
            }
        }
        return null;
    }

    //Ham nay de loai cac card ma neu remove khong the tao lap Phom duoc 

    List<int> CheckListCardCanRemoveFromCardAvail(List<int> lstCardNeedRemove, List<int> lstCardAvail, List<int> lstCardCatched)
    {
        for (int i = lstCardNeedRemove.Count - 1; i >= 0; i--)
        {

            int cardNeedRemove = lstCardNeedRemove[i];
            List<int> lstCardLeft = CloneListInt(lstCardAvail);
            lstCardLeft.Remove(cardNeedRemove);
            if (!IsArrayCardCanMakePhomWithArray(lstCardCatched, lstCardLeft))
            {
                lstCardNeedRemove.RemoveAt(i);
            }

        }
        return lstCardNeedRemove;
    }

    List<int> CloneListInt(List<int> lstInput)
    {
        List<int> lstRet = new List<int>(lstInput);
        return lstRet;
    }

    /// <summary>
    /// New outer list; the inner meld lists are the same objects.
    /// </summary>
    List<List<int>> CloneListPhom(List<List<int>> lstInput)
    {
        List<List<int>> lstRet = new List<List<int>>(lstInput);
        return lstRet;
    }

    /*
     * Check Neu tren list Card ma da co the tao ra phom
     */

    bool HasPhomOnListCard(List<int> arrCardId)
    {
        foreach (int cardId in arrCardId)
        {
            List<int> arrCardCheck = new List<int>(new int[] { cardId });
            List<int> arrCardAvail = CloneListInt(arrCardId);
            arrCardAvail.Remove(cardId);
            bool canMakePhom = this.IsArrayCardCanMakePhomWithArray(arrCardCheck, arrCardAvail);
            if (canMakePhom)
            {
                return true;
            }
        }
        return false;
    }

    /*
    * Check xem 1 thang co the tao cung vs 1 luong co the tao ac phom khong
    */
    bool IsArrayCardCanMakePhomWithArray(List<int> lstCardCheck, List<int> lstCardAvail)
    {
        foreach (int cardId in lstCardCheck)
        {
            int cardIdMinus = cardId / 4;
            int count = 0;
            foreach (int cardAvailId in lstCardAvail)
            {
                int cardAvailIdMinus = cardAvailId / 4;
                if (cardAvailIdMinus == cardIdMinus)
                {
                    count++;
                }
            }
            if (count >= 2)
            {
                continue;
            }
            if (lstCardAvail.Contains(cardId - 4) && lstCardAvail.Contains(cardId - 8))
            {
                continue;
            }
            if (lstCardAvail.Contains(cardId + 4) && lstCardAvail.Contains(cardId + 8))
            {
                continue;
            }
            if (lstCardAvail.Contains(cardId - 4) && lstCardAvail.Contains(cardId + 4))
            {
                continue;
            }
            return false;
        }
        return true;

    }
}
