/*
 * Shows one ticket in the ticket list and, on Join, sends the join request that matches the
 * ticket's game code. SetInfo fills the labels and keeps the TicketInfo, which BtnJoinClick reads.
 * For slot games the ticket id and type are stored in StaticData before the table request, where
 * PanelAskTicket later reads slotTicketId. After any join the owning list popup is closed through
 * the listener.
 */
using UnityEngine;

public class CellTicket : MonoBehaviour {
		public GameObject goLabelName;
		public GameObject goLabelDsc;
		public GameObject goLabelType;
		public GameObject goLabelTicketNum;
		public GameObject goLabelMoney;
		public GameObject goLabelTurn;
		public GameObject goLabelGame;
		private TicketInfo info;
		private PanelListTicket listener;
    	// Use this for initialization
    	void Start() {
    	}
		 
		public void SetInfo(TicketInfo info)
		{
				this.info = info;
				goLabelName.GetComponent<UILabel>().text = info.title;
				goLabelDsc.GetComponent<UILabel>().text = info.content;
				goLabelTicketNum.GetComponent<UILabel>().text = info.total+"";
				goLabelGame.GetComponent<UILabel>().text = RallatorUtil.GetShortGameTitleFromCode(info.gamecode);
				goLabelMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(info.blind);
				string typeText = string.Empty;
				// Only type 0 writes the turn count. For other types the turn label keeps whatever
				// text the prefab or an earlier SetInfo left in it.
				if(info.type == 0)
				{
						typeText = "Quay";
						goLabelTurn.GetComponent<UILabel>().text = info.number +"";
				}
				else
				{
						typeText = "Giải đấu";
				}
				
				goLabelType.GetComponent<UILabel>().text = typeText;
		}
		public void SetListener(PanelListTicket listener)
		{
			this.listener = listener;
		}
		public void BtnJoinClick()
		{
			// Codes are matched exactly and case-sensitively. A code that matches no branch sends
			// no request but still closes the popup below.
			if(info.gamecode.Equals("minipoker1") || info.gamecode.Equals("minipoker2") || info.gamecode.Equals("minipoker3"))
			{
				RallatorContext.GetInstance().session.MiniPokerJoin();
			}
			else if(info.gamecode.Equals("baucuasv"))
			{
				RallatorContext.GetInstance().session.BaucuasvJoin();
			}
			else if(info.gamecode.Equals("taixiusv"))
			{
				RallatorContext.GetInstance().session.TaixiuJoin();
			}
			else if(info.gamecode.Equals("slotmachine1") || info.gamecode.Equals("slotmachine2") || info.gamecode.Equals("slotmachine3") || info.gamecode.Equals("slotmachinepuzzle"))
			{
					// These values must be set before RequestTablePartByPart, so the ticket is
					// still known when the slot table answers. PanelAskTicket's OK and close
					// handlers reset slotTicketId to -1.
					StaticData.slotTicketId = info.id;
					StaticData.slotTicketType = info.type;
					RallatorContext.GetInstance().mInfo.currentGameCode = info.gamecode;
					RallatorContext.GetInstance().session.RequestTablePartByPart(info.gamecode);
			}
			else if(info.gamecode.Equals("roulette") || info.gamecode.Equals("xocdia") || info.gamecode.Equals("blackjack"))
			{
				RallatorContext.GetInstance().mInfo.currentGameCode = info.gamecode;
				// The ticket blind is passed as both blind arguments, so the random table is
				// sought at that single stake.
				RallatorContext.GetInstance().session.JoinRandomTable(info.gamecode, info.blind, info.blind);
			}

			// A listener is optional. Without SetListener the join is still sent, but no popup is
			// closed.
			if(listener != null)
			{
				listener.ClosePopup();
			}

		}
	
}
