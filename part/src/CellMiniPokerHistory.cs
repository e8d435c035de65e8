/*
 * Fills one row of a history list from a MiniPokerMyHistory record. The session, time, money
 * change and blind go into labels, and the five result cards are set through each card's
 * CardSpinScript.
 */
using UnityEngine;

public class CellMiniPokerHistory : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
    public void SetData(MiniPokerMyHistory h)
    {
        Transform labelIndex = transform.Find("LabelIndex");
        Transform labelTime = transform.Find("LabelTime");
        Transform labelReceive = transform.Find("LabelReceive");
        Transform labelBet = transform.Find("LabelBet");

        labelIndex.GetComponent<UILabel>().text = h.session + "";
        labelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTime(h.time);
        labelReceive.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(h.diffmoney);
        labelBet.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(h.blind);

        // h.results must hold at least five ids. Each id is cast to int, and an id outside 0 to 51
        // shows the card back.
        for (int i = 0; i < 5; i++)
        {
            GameObject card = gameObject.transform.Find("BoxResult/Card" + (i + 1)).gameObject;
            if (card != null)
                card.GetComponent<CardSpinScript>().SetCardId((int)h.results[i]);
        }
    }
	// Update is called once per frame
	void Update () 
	{
	
	}
}
