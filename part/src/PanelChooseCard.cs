/*
 * Shows a two-card choice in the card game scene and lets the player pick one card exactly once
 * per setCard call. setCard loads two card ids, re-enables both buttons, restores any check
 * sprites saved by an earlier pick, and fades both cards in. A card click sends the chosen id
 * through the session's xitoChooseCard, stores the other card's id on the scene as cardIdHide,
 * dims the other card, locks both buttons, and swaps the chosen card's check sprite for
 * "img_check". isChoose blocks a second pick until setCard runs again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// chọn bài
/// </summary>
public class PanelChooseCard : PopupBase
{
    public GameXito mScence;

    public GameObject card1 = null;
    public GameObject card2 = null;

    public GameObject card1Check = null;
    public GameObject card2Check = null;

    public List<int> arrCards = new List<int>();

    /// <summary>
    /// Set after the first close and never cleared, so ButtonCloseClick closes the popup at most
    /// once per instance.
    /// </summary>
    private bool isClose = false;
    private bool isChoose = false;
    /// <summary>
    /// Check sprite names saved before being replaced with "img_check", restored by the next
    /// setCard; null until that card is first picked.
    /// </summary>
    private string card1CheckSprite = null;
    private string card2CheckSprite = null;


    /// <summary>
    /// ngắt
    /// </summary>
    public void ButtonCloseClick()
    {
        if (!isClose)
        {
            ClosePopup();
            isClose = true;
        }
    }
    /// <summary>
    /// set 2 quân bài
    /// </summary>
    /// <param name="arrCards">Arr cards.</param>
    public void setCard(List<int> arrCards)
    {
        // Reads only the first two elements of the argument, which must hold at least two ids or
        // the indexing throws; the public arrCards field is not touched.
        CardScript card1S = card1.GetComponent<CardScript>();
        CardScript card2S = card2.GetComponent<CardScript>();

        card1S.SetCardId(arrCards[0]);
        card2S.SetCardId(arrCards[1]);

        isChoose = false;
        card1.GetComponent<UIButton>().enabled = true;
        card2.GetComponent<UIButton>().enabled = true;
        if (card1CheckSprite != null)
        {
            card1Check.GetComponent<UISprite>().spriteName = card1CheckSprite;
        }
        if (card2CheckSprite != null)
        {
            card2Check.GetComponent<UISprite>().spriteName = card2CheckSprite;
        }

        TweenAlpha.Begin(card1, 0.2f, 1);
        TweenAlpha.Begin(card2, 0.2f, 1);
    }
    
    public void card1Click()
    {
        if (!isChoose)
        {
            CardScript card1S = card1.GetComponent<CardScript>();
            CardScript card2S = card2.GetComponent<CardScript>();

            RallatorContext.GetInstance().session.xitoChooseCard(card1S.cardId);
            TweenAlpha.Begin(card2, 1f, 0.5f);
            isChoose = true;
            // The card not chosen is recorded on the scene, so mScence must be assigned before any
            // click.
            mScence.cardIdHide = card2S.cardId;
            card1.GetComponent<UIButton>().enabled = false;
            card2.GetComponent<UIButton>().enabled = false;
            card1CheckSprite = card1Check.GetComponent<UISprite>().spriteName;
            card1Check.GetComponent<UISprite>().spriteName = "img_check";
        }
    }

    public void card2Click()
    {
        if (!isChoose)
        {
            CardScript card1S = card1.GetComponent<CardScript>();
            CardScript card2S = card2.GetComponent<CardScript>();
            RallatorContext.GetInstance().session.xitoChooseCard(card2S.cardId);
            
            isChoose = true;
            // Dims the card not chosen to half opacity; card1Click does the same for card2 but
            // over 1 second instead of 0.2.
            TweenAlpha.Begin(card1, 0.2f, 0.5f);
            mScence.cardIdHide = card1S.cardId;
            card1.GetComponent<UIButton>().enabled = false;
            card2.GetComponent<UIButton>().enabled = false;
            card2CheckSprite = card2Check.GetComponent<UISprite>().spriteName;
            card2Check.GetComponent<UISprite>().spriteName = "img_check";
        }
    }
}
