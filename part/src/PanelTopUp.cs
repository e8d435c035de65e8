/*
 * Runs a popup with three boxes: top-up, cash-out and transfer. SelectBox switches between them by
 * lighting one header button and showing its box, and it builds each box's contents only on the
 * first visit. Inside a box, a column of toggle tabs is made from action-code strings; clicking a
 * tab lights that tab and shows its group, while a help tab sends a help request instead. Top-up
 * channels are chosen from bit flags in the context's payment setting, and the card, SMS and IAP
 * lists are laid out from flat legend lists held by that context. Server replies come back through
 * Dispatch, and SMS and IAP purchases hand a string kept in a field to the Android activity on its
 * UI thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;
using Object = UnityEngine.Object;

public class PanelTopUp : PopupBase
{
	public UnityEngine.GameObject goBoxTopup;
	public UnityEngine.GameObject goBoxCashout;
	public UnityEngine.GameObject goBoxTransfer;
	public UnityEngine.GameObject goBtnTopup;
	public UnityEngine.GameObject goBtnCashout;
	public UnityEngine.GameObject goBtnTransfer;
	public UnityEngine.GameObject goLabelBalance;
	/// <summary>
	/// Starts at -1, which matches none of the TYPE_ constants, so the first SelectBox call always
	/// goes on to build and show a box.
	/// </summary>
	private int mCurrentTypeBox = -1;
	public const int TYPE_TOPUP = 1;
	public const int TYPE_CASHOUT = 2;
	public const int TYPE_TRANSFER = 3;
	
	//top up
	
	private bool smsOn = true;
	private bool viettelOn = true;
	private bool giftOn = false;
	private bool xuOn = false;
	private int bitOn = -1;
	private bool vinaOn = true;
	private bool mobiOn = true;
	private bool megaOn = true;
	private bool vnmobiOn = true;
		
	public UnityEngine.GameObject goGroupXu;
	public UnityEngine.GameObject goGroupSms;
	public UnityEngine.GameObject goGroupIap;
	public UnityEngine.GameObject goGroupGiftcode;
	
	public UnityEngine.GameObject goCardGiftcode;
	
	public UnityEngine.GameObject goLabelCurrentCardXu;
	public UnityEngine.GameObject goScrollTygiaXu;
	public UnityEngine.GameObject goScrollCardXu;
	public UnityEngine.GameObject goCardCodeXu;
	public UnityEngine.GameObject goCardSeriesXu;
	public UnityEngine.GameObject goCardIssueXu;

	/// <summary>
	/// Issuer code (one of the ISS_ constants) looked up from the chosen popup name just before a
	/// card top-up request is sent.
	/// </summary>
	private string mCurrentCardXu = string.Empty;
	/// <summary>
	/// Vertical step between rows in both exchange-rate tables; it is also subtracted, halved, from
	/// the top edge so the first row sits fully inside the view.
	/// </summary>
	public const float CELL_HEIGHT = 68;
	
	private List<GameObject> lstCardXu = new List<GameObject>();
	
	public const string ISS_VINA 			= "VNP";
	public const string ISS_MOBI 			= "VMS";
	public const string ISS_VIETTEL 		= "VTT";
	public const string ISS_VIETNAMMOBILE 	= "VNM";
	public const string ISS_MEGA 			= "MGC";
	
	public const string ISS_NAME_VINA 			= "Vinaphone";
	public const string ISS_NAME_MOBI 			= "Mobifone";
	public const string ISS_NAME_VIETTEL 		= "Viettel";
	public const string ISS_NAME_VIETNAMMOBILE 	= "VNMobile";
	public const string ISS_NAME_MEGA 			= "MegaCard";
	
	private List<UnityEngine.GameObject> lstCardSms = new List<GameObject>();
	public UnityEngine.GameObject goScrollSms;
	public UnityEngine.GameObject goScrollTigiaSms;
	
	public UnityEngine.GameObject goLabelSyntax;
	public UnityEngine.GameObject goLabelNumber;
	public UnityEngine.GameObject goChargeMoney;
	
	private string mCurrentSyntax = string.Empty;
	private string mCurrentNumber = string.Empty;
	
	private List<UnityEngine.GameObject> lstCardIap = new List<GameObject>();
	public UnityEngine.GameObject goScrollIap;
	public UnityEngine.GameObject goChargeIap;
	public UnityEngine.GameObject goLabelDesc;
	
	private string mCurrentIapDesc;
	private string mCurrentIapSku;
	
	/// <summary>
	/// Issuer codes of the enabled card channels, in the order InitNapChanel adds them. names holds
	/// the display names at the same indexes, which GetIssuerByName relies on.
	/// </summary>
	private List<string> lstCards = new List<string>();
	private List<string> names = new List<string>();

	/// <summary>
	/// Top-up tab codes. Their order is the on-screen order of the tabs, and the first one is
	/// selected automatically by InitScrollTab.
	/// </summary>
	private List<string> mLstAction = new List<string>();

	string ACTION_TOPUP_CARD		= "card_xu"		;
	string ACTION_TOPUP_SMS			= "sms"			;
	string ACTION_TOPUP_IAP 		= "iap"			;
	string ACTION_TOPUP_GIFTCODE 	= "giftcode"	;
	string ACTION_TOPUP_HELP 		= "topuphelp"	;
	
	List<UnityEngine.GameObject> mLstBtnActionTopup = new List<UnityEngine.GameObject>();
	public UnityEngine.GameObject goScrollActionTopup;
	
	public UnityEngine.GameObject goScrollActionCashout;
	public UnityEngine.GameObject goScrollCardCashout;
	public UnityEngine.GameObject goScrollHistory;
	public UnityEngine.GameObject goScrollItemCashout;
	public UnityEngine.GameObject goGroupCard;
	public UnityEngine.GameObject goGroupItem;
	public UnityEngine.GameObject goGroupHistory;
	
	/// <summary>
	/// cardValue and itemKey keep the pending cash-out choice between the confirm prompt and
	/// ConfirmCashout.
	/// </summary>
	private long cardValue;
	private long itemKey;

	string ACTION_CASHOUT_CARD		= "cashout_card"	;
	string ACTION_CASHOUT_ITEM 		= "cashout_item"	;
	string ACTION_CASHOUT_HISTORY	= "cashout_history"	;
	string ACTION_CASHOUT_HELP 		= "cashout_help"	;
	
	List<UnityEngine.GameObject> mLstBtnActionCashout = new List<UnityEngine.GameObject>();
	List<UnityEngine.GameObject> mLstHistoryCashout = new List<UnityEngine.GameObject>();
	
	/// <summary>
	/// Says which pending cash-out ConfirmCashout should send: TYPE_CASHOUT_CARD or
	/// TYPE_CASHOUT_ITEM. It stays -1 until PlayerCardCashout or PlayerItemdCashout sets it.
	/// </summary>
	int type = -1;
	int TYPE_CASHOUT_CARD = 1;
	int TYPE_CASHOUT_ITEM = 2;
	string cardIssuer = string.Empty;

		
	//transfer_xu
	public UnityEngine.GameObject goInputReId;
	public UnityEngine.GameObject goInputId;
	public UnityEngine.GameObject goInputReceiveXu;
	public UnityEngine.GameObject goScrollTranferHistory;
	public UnityEngine.GameObject goScrollActionTransfer;
	public UnityEngine.GameObject goGroupTransferXu;
	public UnityEngine.GameObject goGroupTransferHistory;
		
	string ACTION_TRANSFER_XU	 	= "transfer_xu";
	string ACTION_TRANSFER_HELP		= "transfer_help";
	string ACTION_TRANSFER_HISTORY	= "transfer_history";
	 
	List<UnityEngine.GameObject> mLstBtnActionTransfer 		= new List<UnityEngine.GameObject>();
	List<UnityEngine.GameObject> mLstHistoryTranfer	 		= new List<UnityEngine.GameObject>();
	/// <summary>
	/// Transfer-history messages received so far. SetDataHistory uses its count to place a new page
	/// below the rows already shown.
	/// </summary>
	List<Message> 				 mLstTransferHistory		= new List<Message>();
	List<UnityEngine.GameObject> mLstGoTransferHistory		= new List<UnityEngine.GameObject>();
	
	/// <summary>
	/// Cleared by InitForTransfer so the transfer tabs and fee label are built only once.
	/// </summary>
	bool transferOnFirst = true;
	
    /// <summary>
    /// Disables and blanks the cash-out and transfer header buttons on a test server, and does the
    /// same to each one whose feature flag is off. Then it shows the current balance.
    /// </summary>
    public void Start()
    {
		if(RallatorContext.GetInstance().isOnSvTestOrSm)
		{
			goBtnCashout.GetComponent<UIButton>().enabled = false;
			
			goBtnCashout.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
			
			goBtnTransfer.GetComponent<UIButton>().enabled = false;
			
			goBtnTransfer.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
		}
		if(!RallatorContext.GetInstance().cashouton)
		{
			goBtnCashout.GetComponent<UIButton>().enabled = false;
			
			goBtnCashout.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
		}
		if(!RallatorContext.GetInstance().transferon)
		{
			goBtnTransfer.GetComponent<UIButton>().enabled = false;
			
			goBtnTransfer.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
		}
		SetBalance ();
    }
	/// <summary>
	/// Assigns the background and header sprites from their atlases each time the panel is enabled.
	/// The child paths must match the prefab hierarchy, or Find returns null.
	/// </summary>
	void OnEnable()
	{
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "BgrHomeAtlas", "BgHome1500x1000");

        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonInbox").gameObject, "SlotMachineCommonAtlas", "bt_HopThu");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonRuler").gameObject, "SlotMachineCommonAtlas", "bt_LuatChoi");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonSetting").gameObject, "SlotMachineCommonAtlas", "bt_CaiDat");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopLeft/ButtonBack").gameObject, "SlotMachineCommonAtlas", "bt_BackSetting");


        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonRuler/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonSetting/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");

        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header/ButtonBalance").gameObject, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header").gameObject, "SlotMachineCommonAtlas", "img_TopMenuBG");
	}
	#region event
	/// <summary>
	/// Routes server events to the matching refresh. The dataObject cast in each case must match
	/// the event id, or the cast throws.
	/// </summary>
	public void Dispatch(KEvent kEvent)
	{
		switch(kEvent.eventId)
		{
		case (int)KConstant.CONST_EVENT_ZMONEY_CHANGE:
			{
				SetBalance();
				break;
			}
		case (int)KConstant.CONST_EVENT_CASHOUT_SUCESS:
			{
				Logger.GetInstance().Log("CashOutSucsess");
				break;
			}
		case (int)KConstant.CONST_EVENT_CASHOUT_HISTORY:
			{
				InitCashoutHistory((CommonVectorValue)kEvent.dataObject);
				break;
			}
		case (int)KConstant.CONST_USER_SEARCH:
			{
				ListUserResponse lstUser = (ListUserResponse)kEvent.dataObject;
				SetDataSearch(lstUser.lstUser);
				break;
			}
		case (int)KConstant.CONST_CASHOUT_XU_HISTORY:
			{
				ListMessageResponse msg = (ListMessageResponse)kEvent.dataObject;
				
				SetDataHistory(msg);
				break;
			}
		}
	}
	#endregion
	public void BtnUseGiftClick()
	{
		Debug.Log ("BtnUseGiftClick");
		// Reads the typed code from the label and trims it; a blank code only shows a toast.
		// Otherwise a loading box is shown and the request is sent.
		string code = goCardGiftcode.GetComponent<UILabel>().text.Trim();
		if(code.Equals(string.Empty))
		{
			ShowToastMessage("Chưa nhập đủ giá trị!");
			return ;
		}
		ShowLoadingBox();
		RallatorContext.GetInstance().session.GetGift(code);
	}
	
	#region transfer
	/// <summary>
	/// Fills the transfer recipient card from a user-search reply. An empty reply resets the card
	/// to its placeholders and shows a toast.
	/// </summary>
	private void SetDataSearch(List<User> lstFriend)
		{
			GameObject goSprite = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/SpriteAvatar").gameObject;
			GameObject goName = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/Label Name").gameObject;
			GameObject goId = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/Label ID").gameObject;
			GameObject goTextureAvatar = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/Avatar/TextureAvatar").gameObject;
			
			if(lstFriend.Count==0)
			{
				ShowToastMessage("Không tìm thấy người chơi có ID tương ứng!");
				
				if(goSprite != null)
				{
					goSprite.GetComponent<UISprite>().spriteName = "ava_none";
				}
				if(goName != null)
				{
					goName.GetComponent<UILabel>().text = "Tên tài khoản";
				}
				if(goId != null)
				{
					goId.GetComponent<UILabel>().text = "ID:___";
				}
				goTextureAvatar.GetComponent<UITexture>().mainTexture = null;
				
				goInputReId.GetComponent<UILabel>().text = "Nhập lại ID người nhận";
				
				return ;
			}
			
			// Only the first match is used; both ID inputs are filled with its id so the retype
			// check in BtnDoTransferClick passes.
			User user = lstFriend[0];
			
			goInputId.GetComponent<UIInput>().value = ""+user.id;
			
			goInputReId.GetComponent<UIInput>().value = ""+user.id;
			
			StartCoroutine(RallatorUtil.LoadImage(goTextureAvatar, user.imgAvatar));
			
			if(goSprite != null)
				{
					// A gender other than 1 or 2 leaves the avatar sprite as it was.
					if(user.gender == 1)
					{
						goSprite.GetComponent<UISprite>().spriteName = "ava_boy";
					}
					else if(user.gender == 2)
					{
						goSprite.GetComponent<UISprite>().spriteName = "ava_girl";
					}
				}
				if(goName != null)
				{
					goName.GetComponent<UILabel>().text = user.screenName;
				}
				if(goId != null)
				{
					goId.GetComponent<UILabel>().text = "ID: "+user.id;
				}
		}
		
		/// <summary>
		/// Builds the transfer tabs on the first visit only and sets the fee label. It then selects
		/// the first tab, which shows the transfer form.
		/// </summary>
		void InitForTransfer()
		{
			if (!transferOnFirst) 
			{
				return ;
			}
			
			GameObject goFee = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/LabelFee").gameObject;
			// The fee is the part not received. For example, a receiveTranferRate of 95 shows
			// "5%".
			goFee.GetComponent<UILabel>().text = (100 - RallatorContext.GetInstance().receiveTranferRate) + "%";
			
			transferOnFirst = false;
			
			UIScrollView uiScrollView = goScrollActionTransfer.GetComponent<UIScrollView>();
			float viewSizeH = uiScrollView.GetComponent<UIPanel>().height;
			float xBtn = 0;
			// The first tab sits 32 units below the panel's top edge, and each next tab is 74
			// units lower; the cash-out and top-up tab columns use the same layout.
			float yBtn = viewSizeH/2 - 32;
			
			mLstBtnActionTransfer.Clear();
			
			List<string> lstBtn = new List<string>();
			lstBtn.Add(ACTION_TRANSFER_XU);
			lstBtn.Add(ACTION_TRANSFER_HISTORY);
			lstBtn.Add(ACTION_TRANSFER_HELP);
			
			for(int i = 0;i<lstBtn.Count;i++)
			{			
				AddActionTransferButton(xBtn, yBtn, lstBtn[i], false, goScrollActionTransfer);
				
				if(i == 0)
				{
					ButtonActionTransferClick(lstBtn[0]);	
				}
				
				yBtn -= 74;
			}			
		
		}
		
		/// <summary>
		/// Instantiates one ButtonToggle under the given parent. The toggle's tag is the action
		/// code, and clicking it calls ButtonActionTransferClick with that code. The button is
		/// recorded so later clicks can switch it on or off.
		/// </summary>
		void AddActionTransferButton(float xBtn, float yBtn, string gameCode, bool focus, GameObject goParent)
		{
			Object btn = Resources.Load("ButtonToggle", typeof(Object));
			GameObject goBtn = null;
			ButtonToggle cardScript = null;
			goBtn = NGUITools.AddChild(goParent, (GameObject)btn);					
			
			cardScript = goBtn.GetComponent<ButtonToggle>();			
			cardScript.SetSprite(ButtonActionTransferClick, gameCode);				
			cardScript.SetName( "" + GetGameTitleFromCode(gameCode) );				
			cardScript.SetPostion(new Vector2(xBtn, yBtn));													
			if(focus)
			{
				cardScript.SetOn();			
			}
			
			mLstBtnActionTransfer.Add(goBtn);
		}
		
		/// <summary>
		/// Handles a transfer tab click. The help tab only sends a help request and leaves the
		/// current selection alone; any other tab lights its button, turns the rest off and shows
		/// its group.
		/// </summary>
		void ButtonActionTransferClick(object tag)
		{
			string game = (string)tag;
			
			if(tag.Equals(ACTION_TRANSFER_HELP))
			{
				RallatorContext.GetInstance().session.RequestHelp("chuyentien");				
				return ;
			}
			
			foreach(GameObject goBtn in mLstBtnActionTransfer)
			{
				ButtonToggle button = goBtn.GetComponent<ButtonToggle>();
				string encodeBtn = (string)button.mTag;
				
				if(game.Equals(encodeBtn))
				{
					button.SetOn();
				}
				else
				{
					button.SetOff();
				}
			}
			
					
			// Both groups are hidden first so that exactly one is visible for the xu and history
			// tabs.
			goGroupTransferXu.SetActive(false);
			goGroupTransferHistory.SetActive(false);
			
			if(tag.Equals(ACTION_TRANSFER_XU))
			{				
				goGroupTransferXu.SetActive(true);
			}
			else if(tag.Equals(ACTION_TRANSFER_HISTORY))
			{
				goGroupTransferHistory.SetActive(true);
				// Each visit to the history tab requests page 0 again; rows already shown are
				// removed first so SetDataHistory starts a fresh list.
				foreach(GameObject item in mLstGoTransferHistory)
				{
					Destroy(item);
				}
				mLstGoTransferHistory.Clear();
				mLstTransferHistory.Clear();
				RallatorContext.GetInstance().session.ListTransferXu(0);
			}
		}
		
		/// <summary>
		/// Rejects an empty id or one with inner spaces, then asks the server to search; the reply
		/// reaches SetDataSearch through Dispatch.
		/// </summary>
		public void BtnDoSearchClick()
		{
			string userId = goInputId.GetComponent<UIInput>().value.Trim();
			
			if(userId.Equals(string.Empty) || userId.Contains(" ") )
			{
				ShowToastMessage("Chưa nhập đúng thông tin để thực hiện Tìm kiếm!");
				return ;
			}
			
			RallatorContext.GetInstance().session.ListUser(userId);
		}	

		/// <summary>
		/// Validates the transfer form, sends the transfer and then resets the form and the
		/// recipient card to their placeholder texts.
		/// </summary>
		public void BtnDoTransferClick()
		{
			 GameObject goSprite = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/SpriteAvatar").gameObject;
			GameObject goName = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/Label Name").gameObject;
			GameObject goId = this.gameObject.transform.Find ("Box/MainTransfer/GroupTransfer/Avatar/Label ID").gameObject;
			GameObject goTextureAvatar = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/Avatar/TextureAvatar").gameObject;
			
			// Values are read from the inputs' child labels, so text still showing a placeholder
			// counts as entered here.
			string idRevice = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputIdReceive/Label").gameObject.GetComponent<UILabel>().text.Trim();
			string reidRevice = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputReIdReceive/Label").gameObject.GetComponent<UILabel>().text.Trim();
			string valueTranfer = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputValue/Label").gameObject.GetComponent<UILabel>().text.Trim();
			string message = this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputDescription/Label").gameObject.GetComponent<UILabel>().text.Trim();
			
			
			// The description is also rejected while it still holds its placeholder text.
			if(idRevice.Equals(string.Empty)
				|| reidRevice.Equals(string.Empty)
				|| valueTranfer.Equals(string.Empty)
				|| message.Equals(string.Empty)
				|| idRevice.Contains(" ")
				|| reidRevice.Contains(" ")
				|| valueTranfer.Contains(" ")
				|| message.Equals("Lý do chuyển khoản"))
			{
				ShowToastMessage("Chưa nhập đủ thông tin để thực hiện chuyển Za!");
				return ;
			}
			
			// The typed and retyped ids must match exactly as strings; "007" and "7" differ.
			if(!idRevice.Equals(reidRevice))
			{
				ShowToastMessage("Id không đồng nhất! ");
				return ;
			}
			
			// -1 marks a failed parse, so a typed value of -1 is rejected as well.
			long moneyTranfer = -1;
			
			try
			{
				moneyTranfer = long.Parse(valueTranfer);
			}
			catch (FormatException)
			{
				moneyTranfer = -1;
				Debug.Log("parse exception "+moneyTranfer);
			}
			
			long uid = -1;
			try
			{
				uid = long.Parse(idRevice);
			}
			catch (FormatException)
			{
				uid = -1;
				Debug.Log("parse exception "+moneyTranfer);
			}
			
			if(moneyTranfer == -1 || uid == -1)
			{
				ShowToastMessage("Nhập sai giá trị chuyển!");
				return ;
			}
			
			ShowLoadingBox();
			
			// The form is reset right after the request is sent, without waiting for the server
			// reply.
			RallatorContext.GetInstance().session.TranferXu(moneyTranfer,uid,message);
			
			if(goSprite != null)
				{
					goSprite.GetComponent<UISprite>().spriteName = "ava_none";
				}
			if(goName != null)
				{
					goName.GetComponent<UILabel>().text = "Tên tài khoản";
				}
				if(goId != null)
				{
					goId.GetComponent<UILabel>().text = "ID:___";
				}
				goTextureAvatar.GetComponent<UITexture>().mainTexture = null;
				
				goInputId.GetComponent<UIInput>().value = "ID người nhận";
				
				goInputReId.GetComponent<UIInput>().value = "Nhập lại ID người nhận";
				
				this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputValue").gameObject.GetComponent<UILabel>().text = string.Empty;
				this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputValue/Label").gameObject.GetComponent<UIInput>().value = "Giá trị chuyển khoản";
				
				this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputDescription").GetComponent<UILabel>().text = string.Empty;
				this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/InputDescription/Label").GetComponent<UIInput>().value = "Lý do chuyển khoản";
				
				this.gameObject.transform.Find("Box/MainTransfer/GroupTransfer/LabelReceiveXu").GetComponent<UILabel>().text = "0 Za";
		}
		
		/// <summary>
		/// Updates the "receive" label as the amount is typed. Non-numeric text shows 0 Za;
		/// otherwise the amount is scaled by receiveTranferRate.
		/// </summary>
		public void OnInputValueChange()
		{
			string valueTranfer = UnityEngine.GameObject.Find("Box/MainTransfer/GroupTransfer/InputValue/Label").GetComponent<UILabel>().text.Trim();
			
			long moneyTranfer = -1;
			
			try
			{
				moneyTranfer = long.Parse(valueTranfer);
			}
			catch (FormatException)
			{
				moneyTranfer = -1;
				Debug.Log("parse exception "+moneyTranfer);
			}
			
			if(moneyTranfer == -1)
			{
				UnityEngine.GameObject.Find("LabelReceiveXu").GetComponent<UILabel>().text = "0 Za";
				return ;
			}
			
			Debug.Log("rate = "+RallatorContext.GetInstance().receiveTranferRate + " "+moneyTranfer + "  "+ (moneyTranfer*95/100));
			
			// Integer arithmetic truncates. With a rate of 95, an amount of 1001 gives 1001*95/100
			// = 950.
			long afterCMoney = moneyTranfer * RallatorContext.GetInstance().receiveTranferRate / 100;
			
			UnityEngine.GameObject.Find("LabelReceiveXu").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(afterCMoney) + " Za";
		}
		
		#region setdata history
		/// <summary>
		/// Appends one page of transfer-history cells under goScrollTranferHistory, continuing
		/// below any rows already shown.
		/// </summary>
		protected void SetDataHistory(ListMessageResponse proto)
		{
			float cellDistance = 70;
			
			UIPanel theList = goScrollHistory.GetComponent<UIPanel>();
			float totalSize = theList.GetViewSize().y;
			
			float xDes = 0f;
			float yDes;
			
			// Starts below the shown rows. For a view height of 500 with 3 messages already held:
			// 250 - 35 - 3*70 = 5.
			yDes = totalSize/2 - cellDistance/2 - (mLstTransferHistory.Count) * cellDistance;
					
			foreach (Message message in proto.lstMessage) 
			{
				Object playerPrefab = Resources.Load("CellXuReceive", typeof(Object));
				
				GameObject goLabel  = null;
				
				goLabel = NGUITools.AddChild(goScrollTranferHistory, (GameObject)playerPrefab);					
				
				CellXuReceive sprWheel = goLabel.GetComponent<CellXuReceive>();
				int size = mLstGoTransferHistory.Count;
				// Each cell's index is the number of cells that existed before it, so numbering
				// continues across pages.
				sprWheel.SetXuReceive(size , message, proto.messageConfig, true);	
				sprWheel.SetPostion(new Vector2( xDes, yDes));
				yDes-= cellDistance;
				
				mLstGoTransferHistory.Add(goLabel);				
			}
			// The messages are added only after the loop, so the count used for the starting y
			// above covers earlier pages only.
			mLstTransferHistory.AddRange(proto.lstMessage);
		}
		
		#endregion
	#endregion
	
	#region cashout
	/// <summary>
	/// Rebuilds the cash-out history from a flat reply. Old rows are destroyed first, so each reply
	/// replaces the list instead of adding to it.
	/// </summary>
	void InitCashoutHistory(CommonVectorValue cvv)
	{
		foreach(GameObject item in mLstHistoryCashout)
		{
			Destroy(item);
		}
		mLstHistoryCashout.Clear();
		
		float cellDistance = 60f;
		
		List<long> lstInt = cvv.lstIntValue	;
		List<string> lstString = cvv.lstStringValue;
		
		UIPanel theList = goScrollHistory.GetComponent<UIPanel>();
		float totalSize = theList.GetViewSize().y;
		
		float x = 0f; 
		float yDes;
		
		yDes = totalSize/2 - cellDistance/2;
		
		// Each record takes 4 longs (trade type, id, xu, time) and 2 strings (item name, time
		// text); record i starts at i*4 and at i*2.
		int intSize = 4;
		int stringSize = 2;
		
		// The record count comes from the strings. For example, 6 strings give 3 records, which
		// need 12 longs.
		int length = lstString.Count/stringSize;
		
		for(int i = 0;i<length;i++)
		{
			long tradeType 	= lstInt[i*intSize + 0];
			long id 		= lstInt[i*intSize + 1];
			long xu 		= lstInt[i*intSize + 2];
			long time 		= lstInt[i*intSize + 3];
			
			string itemName = lstString[i*stringSize + 0];
			string timeStr = lstString[i*stringSize + 1];	
			
			Object playerPrefab = Resources.Load("CellCashoutHistory", typeof(Object));
			
			GameObject goHistory = null;
			goHistory = NGUITools.AddChild(goScrollHistory, (GameObject)playerPrefab);
			
			goHistory.transform.localPosition = new Vector2( x, yDes);
			
			CellCashoutHistory cashHistory = goHistory.GetComponent<CellCashoutHistory>();
			// Rows are numbered from 1.
			cashHistory.SetData(i+1, (int)tradeType, itemName, time, timeStr, id, xu);
			
			yDes-= cellDistance;
			
			mLstHistoryCashout.Add(goHistory);	
		}
	}
	
	/// <summary>
	/// Remembers the chosen card and asks the user to confirm. The request is sent only when
	/// ConfirmCashout gets a yes.
	/// </summary>
	public void PlayerCardCashout(string issuer, string name, long value, long xu)
	{
		type = TYPE_CASHOUT_CARD	;
		
		cardIssuer= issuer;
		cardValue = value;
		
		ShowConfirmBox(-1, new ConfirmBoxCallback(ConfirmCashout), "Bạn có chắc chắn muốn mua thẻ cào "+ name + " mệnh giá "+RallatorUtil.FormatCurrency(value)+" với giá "+RallatorUtil.FormatCurrency(xu)+" ZCoin?", "Thẻ cào");
	}
	
	/// <summary>
	/// Remembers the chosen item key and asks for confirmation. Like card cash-out, it overwrites
	/// type, so only the most recent choice is sent.
	/// </summary>
	public void PlayerItemdCashout(long key, string name, long xu)
	{
		type = TYPE_CASHOUT_ITEM;
		
		itemKey = key;
		Debug.Log("PlayerItemdCashout: "+ key);
		ShowConfirmBox(-1, new ConfirmBoxCallback(ConfirmCashout), "Bạn có chắc chắn muốn mua " + name + " với giá "+RallatorUtil.FormatCurrency(xu)+" Za?", "Vật phẩm");
	}
	
	/// <summary>
	/// Callback of the confirm box. A no answer does nothing, and so does a type that was never
	/// set.
	/// </summary>
	public void ConfirmCashout(int boxId,bool yesClick)
	{
		if(yesClick)
		{
			if(type == TYPE_CASHOUT_CARD)
			{
				Debug.Log("PlayerCardCashout: "+cardIssuer + "  "+cardValue);
				RallatorContext.GetInstance().session.CardCashout(cardIssuer, cardValue, 1);
			
			}
			else if(type == TYPE_CASHOUT_ITEM)
			{
				RallatorContext.GetInstance().session.ItemCashout(itemKey);
			}
		}		
	}
	
	bool mOnFirstCashout = true;
	/// <summary>
	/// Builds the cash-out tabs and the card grid on the first visit only; the first tab is
	/// selected as the tabs are created.
	/// </summary>
	void InitForCashout()
	{
		if (!mOnFirstCashout) 
		{
			return ;
		}
		mOnFirstCashout = false;
		
		UIScrollView uiScrollView = goScrollActionCashout.GetComponent<UIScrollView>();
		float viewSizeH = uiScrollView.GetComponent<UIPanel>().height;
		float xBtn = 0;
		float yBtn = viewSizeH/2 - 32;
		
		mLstBtnActionCashout.Clear();
		
		List<string> lstBtn = new List<string>();
		lstBtn.Add(ACTION_CASHOUT_CARD);
		lstBtn.Add(ACTION_CASHOUT_ITEM);
		lstBtn.Add(ACTION_CASHOUT_HISTORY);
		lstBtn.Add(ACTION_CASHOUT_HELP);
		
		for(int i = 0;i<lstBtn.Count;i++)
		{			
			AddActionCashoutButton(xBtn, yBtn, lstBtn[i], false, goScrollActionCashout);
			
			if(i == 0)
			{
				ButtonActionCashoutClick(lstBtn[0]);	
			}
			
			yBtn -= 74;
		}
		
		float w = 220;
		float h = 220;
		
		List<CardCashout> lstCardCashout = RallatorContext.GetInstance().lstCardCashout;
		
		int cardCashoutSize = lstCardCashout.Count;
		
		UIPanel uiScroll = goScrollCardCashout.GetComponent<UIPanel>();
		float viewSizeH1 = uiScroll.GetViewSize().y;
		float viewSizeW1 = uiScroll.GetViewSize().x;
		
		int numOfRow = 4;
		
		// Cells are 220 units square and laid out four per row from the top-left corner. For a
		// view 900 wide: x = -340, -120, 100, 320, then the next row starts 220 units lower.
		float xDes1 = -viewSizeW1/2 + w/2;
		float yDes1 = viewSizeH1/2 - h/2;
		
		float xTmp = xDes1;
		
		int count = 0;
		
		for(int i = 0;i<cardCashoutSize;i++)
		{
			Object playerPrefab = Resources.Load("Common/CellCardCashout", typeof(Object));
				
				GameObject goHistory = null;
				
				++count;
				
				goHistory = NGUITools.AddChild(goScrollCardCashout, (GameObject)playerPrefab);
				
				goHistory.GetComponent<CellCardCashout>().SetInfo(lstCardCashout[i], this);
				
				goHistory.transform.localPosition = new Vector2( xTmp, yDes1);
				
				// After every fourth cell, x returns to the left column and y moves down one row.
				if(count % numOfRow == 0)
				{
					xTmp = xDes1;
					yDes1-=h;
				}
				else
				{
					xTmp+=w;
				}
		}
		
	}
	
	bool mOnFirstItemInit = true;
	/// <summary>
	/// Builds the item grid the first time the item tab is opened, with the same four-per-row
	/// layout as the card grid. Each cell gets this panel as its listener so its purchase calls
	/// PlayerItemdCashout.
	/// </summary>
	void InitItemCashout()
	{
		if (!mOnFirstItemInit) 
		{
			return ;
		}
		mOnFirstItemInit = false;
		
		float w = 220;
		float h = 220;
		
		List<ItemCashout> lstItemCashout = RallatorContext.GetInstance().lstItemCashout;
		
		int itemCashoutSize = lstItemCashout.Count;
		
		UIPanel uiScroll = goScrollItemCashout.GetComponent<UIPanel>();
		float viewSizeH1 = uiScroll.GetViewSize().y;
		float viewSizeW1 = uiScroll.GetViewSize().x;
		
		int numOfRow = 4;
		
		float xDes1 = -viewSizeW1/2 + w/2;
		float yDes1 = viewSizeH1/2 - h/2;
		
		float xTmp = xDes1;
		
		int count = 0;
		
		for(int i = 0;i<itemCashoutSize;i++)
		{
			Object playerPrefab = Resources.Load("Common/CellItemCashout", typeof(Object));
				
				GameObject goHistory = null;				
				++count;				
				goHistory = NGUITools.AddChild(goScrollItemCashout, (GameObject)playerPrefab);				
				goHistory.GetComponent<CellItemCashout>().SetInfo(lstItemCashout[i]);
				goHistory.GetComponent<CellItemCashout>().SetListener(this);
				
				goHistory.transform.localPosition = new Vector2( xTmp, yDes1);
				
				if(count % numOfRow == 0)
				{
					xTmp = xDes1;
					yDes1-=h;
				}
				else
				{
					xTmp+=w;
				}
		}
		
	}
	
	/// <summary>
	/// Same as AddActionTransferButton, but clicks go to ButtonActionCashoutClick and the button is
	/// kept in mLstBtnActionCashout.
	/// </summary>
	void AddActionCashoutButton(float xBtn, float yBtn, string gameCode, bool focus, GameObject goParent)
	{
		Object btn = Resources.Load("ButtonToggle", typeof(Object));
		GameObject goBtn = null;
		ButtonToggle cardScript = null;
		goBtn = NGUITools.AddChild(goParent, (GameObject)btn);					
		
		cardScript = goBtn.GetComponent<ButtonToggle>();			
		cardScript.SetSprite(ButtonActionCashoutClick, gameCode);				
		cardScript.SetName( "" + GetGameTitleFromCode(gameCode) );				
		cardScript.SetPostion(new Vector2(xBtn, yBtn));													
		if(focus)
		{
			cardScript.SetOn();			
		}
		
		mLstBtnActionCashout.Add(goBtn);
	}
	
	/// <summary>
	/// The help check comes before the string cast; the help tab only requests help and leaves the
	/// current selection alone.
	/// </summary>
	void ButtonActionCashoutClick(object tag)
	{
		
		if(tag.Equals(ACTION_CASHOUT_HELP))
		{
			RallatorContext.GetInstance().session.RequestHelp("doithuong");			
			return ;
		}
			
		
		string game = (string)tag;
		
		foreach(GameObject goBtn in mLstBtnActionCashout)
		{
			ButtonToggle button = goBtn.GetComponent<ButtonToggle>();
			string encodeBtn = (string)button.mTag;
			
			if(game.Equals(encodeBtn))
			{
				button.SetOn();
			}
			else
			{
				button.SetOff();
			}
		}
		
				
		goGroupCard.SetActive(false);
		goGroupItem.SetActive(false);
		goGroupHistory.SetActive(false);
		
		if(tag.Equals(ACTION_CASHOUT_CARD))
		{				
			goGroupCard.SetActive(true);
		}
		else if(tag.Equals(ACTION_CASHOUT_ITEM))
		{
			goGroupItem.SetActive(true);
			
			// The item grid is built lazily here, not in InitForCashout.
			InitItemCashout();
			
		}
		else if(tag.Equals(ACTION_CASHOUT_HISTORY))
		{
			goGroupHistory.SetActive(true);
			// Each visit to the history tab asks the server again; the reply rebuilds the list
			// through Dispatch and InitCashoutHistory.
			RallatorContext.GetInstance().session.CashoutHistory();
		}
	}
	#endregion
	
	
	#region ve top up
	
	/// <summary>
	/// Builds the top-up channels on the first visit only. Which tabs exist is decided here, and
	/// InitScrollTab then creates them in mLstAction order.
	/// </summary>
	public void InitNapChanel()
	{
		if (!topupOnFirst) 
		{
			return ;
		}
		topupOnFirst = false;
		
		mLstAction = new List<string>();
		
		// On a test server only the IAP tab is offered, and its group is shown straight away.
		if(RallatorContext.GetInstance().isOnSvTestOrSm)
		{
			mLstAction.Add(ACTION_TOPUP_IAP);
			
			goGroupXu.SetActive(false);
			goGroupSms.SetActive(false);
			goGroupIap.SetActive(true);
			
			InitIap();	
		}
		else
		{
			int topup_sms 			=  1;
		    int topup_viettel 		=  2;
		    int topup_tcvinaphone 	=  4;
		    int topup_tcmobifone 	=  8;
		    int topup_megacard 		= 32;
		    int topup_VNMobile		= 128;
		    int topup_Xu 			= 256;
		    int topup_DoiThuong 	= 512;
			
			int temp = RallatorContext.GetInstance().paymentSetting;
			
			// Each channel is on when its bit is set. For example, a paymentSetting of 259 (256 +
			// 2 + 1) turns on SMS, viettelOn and the card (xu) tab, and nothing else.
			smsOn = (temp & topup_sms) == topup_sms;
			viettelOn = (temp & topup_viettel) == topup_viettel;
			vinaOn = (temp & topup_tcvinaphone) == topup_tcvinaphone;
			mobiOn = (temp & topup_tcmobifone) == topup_tcmobifone;
			megaOn = (temp & topup_megacard) == topup_megacard;
			vnmobiOn = (temp & topup_VNMobile) == topup_VNMobile;
			
			xuOn = (temp & topup_Xu) == topup_Xu;
			giftOn = (temp & topup_DoiThuong) == topup_DoiThuong;
			
			// This order sets the order of the issuer popup entries, because InitCardXu maps the
			// list in place.
			lstCards = new List<string>();
			if(viettelOn){
				lstCards.Add(ISS_VIETTEL);
			}
			if(vinaOn)
			{
				lstCards.Add(ISS_VINA);
			}
			if(mobiOn)
			{
				lstCards.Add(ISS_MOBI);
			}
			if(megaOn)
			{
				lstCards.Add(ISS_MEGA);
			}
			if(vnmobiOn)
			{
				lstCards.Add(ISS_VIETNAMMOBILE);
			}
			
			if(xuOn)
			{		
				InitCardXu();
				InitTygiaCardXu();
				
				mLstAction.Add(ACTION_TOPUP_CARD);
			}
			
			if(smsOn)
			{
				InitSms();
				mLstAction.Add(ACTION_TOPUP_SMS);
			}
			
			// IAP is added in every case, so the top-up tab list is never empty.
			InitIap();
			mLstAction.Add(ACTION_TOPUP_IAP);
			
			if(giftOn)
			{
				mLstAction.Add(ACTION_TOPUP_GIFTCODE);
			}
		}
		
		InitScrollTab();
	}
	
	/// <summary>
	/// Creates one top-up tab per entry in mLstAction and selects the first one. It clears
	/// mLstBtnActionTopup but destroys no existing buttons.
	/// </summary>
	public void InitScrollTab()
	{

		mLstBtnActionTopup.Clear();
		
		UIScrollView uiScrollView = goScrollActionTopup.GetComponent<UIScrollView>();
		float viewSizeH = uiScrollView.GetComponent<UIPanel>().height;
		float xBtn = 0;
		float yBtn = viewSizeH/2 - 32;
		
		for(int i = 0;i<mLstAction.Count;i++)
		{			
			AddActionTopupButton(xBtn, yBtn, mLstAction[i], false, goScrollActionTopup);
			
			if(i == 0)
			{
				ButtonActionTopupClick(mLstAction[0]);	
			}
			
			yBtn -= 74;
		}
		
	}
	
	/// <summary>
	/// Maps an action code to its tab caption. Help codes from all three boxes share one caption,
	/// and an unknown code gives an empty caption.
	/// </summary>
	string GetGameTitleFromCode(string code)
	{
		if(code.Equals(ACTION_TOPUP_CARD))
		{
			return "Nạp thẻ";
		}
		else if(code.Equals(ACTION_TOPUP_SMS))
		{
			return "Tin nhắn";
		}
		else if(code.Equals(ACTION_TOPUP_IAP))
		{
			return "IAP";
		}
		else if(code.Equals(ACTION_TOPUP_GIFTCODE))
		{
			return "Giftcode";
		}
		else if(code.Equals(ACTION_CASHOUT_CARD))
		{
			return "Thẻ cào";
		}
		else if(code.Equals(ACTION_CASHOUT_ITEM))
		{
			return "Vật phẩm";
		}
		else if(code.Equals(ACTION_CASHOUT_HISTORY))
		{
			return "Lịch sử";
		}
		else if(code.Equals(ACTION_TRANSFER_XU))
		{
			return "Chuyển tiền";
		}
		else if(code.Equals(ACTION_TRANSFER_HISTORY))
		{
			return "Lịch sử";
		}
		else if(code.Equals(ACTION_TRANSFER_HELP))
		{
			return "Hướng dẫn";
		}
		else if(code.Equals(ACTION_CASHOUT_HELP))
		{
			return "Hướng dẫn";
		}
		else if(code.Equals(ACTION_TOPUP_HELP))
		{
			return "Hướng dẫn";
		}
		
		
		return string.Empty;
	}
	
	/// <summary>
	/// Same as AddActionTransferButton, but clicks go to ButtonActionTopupClick and the button is
	/// kept in mLstBtnActionTopup.
	/// </summary>
	void AddActionTopupButton(float xBtn, float yBtn, string gameCode, bool focus, GameObject goParent)
	{
		Object btn = Resources.Load("ButtonToggle", typeof(Object));
		GameObject goBtn = null;
		ButtonToggle cardScript = null;
		goBtn = NGUITools.AddChild(goParent, (GameObject)btn);					
		
		cardScript = goBtn.GetComponent<ButtonToggle>();			
		cardScript.SetSprite(ButtonActionTopupClick, gameCode);				
		cardScript.SetName( "" + GetGameTitleFromCode(gameCode) );				
		cardScript.SetPostion(new Vector2(xBtn, yBtn));													
		if(focus)
		{
			cardScript.SetOn();			
		}
		
		mLstBtnActionTopup.Add(goBtn);
	}
	
	/// <summary>
	/// Lights the clicked top-up tab and shows only its group. A code that matches no group leaves
	/// all four hidden.
	/// </summary>
	void ButtonActionTopupClick(object tag)
	{
		string game = (string)tag;
		
		if(tag.Equals(ACTION_TOPUP_HELP))
		{
			RallatorContext.GetInstance().session.RequestHelp("napthe");			
			return ;
		}
		
		foreach(GameObject goBtn in mLstBtnActionTopup)
		{
			ButtonToggle button = goBtn.GetComponent<ButtonToggle>();
			string encodeBtn = (string)button.mTag;
			
			if(game.Equals(encodeBtn))
			{
				button.SetOn();
			}
			else
			{
				button.SetOff();
			}
		}
		
		goGroupXu.SetActive(false);
		goGroupSms.SetActive(false);
		goGroupIap.SetActive(false);
		goGroupGiftcode.SetActive(false);
		
		if(tag.Equals(ACTION_TOPUP_CARD))
		{				
			goGroupXu.SetActive(true);
		}
		else if(tag.Equals(ACTION_TOPUP_SMS))
		{
			goGroupSms.SetActive(true);
		}
		else if(tag.Equals(ACTION_TOPUP_IAP))
		{
			goGroupIap.SetActive(true);
		}
		else if(tag.Equals(ACTION_TOPUP_GIFTCODE))
		{
			goGroupGiftcode.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Lays out IAP items two per row from the context's IAP legend; each item keeps its SKU id,
	/// and clicking it calls IapClick.
	/// </summary>
	void InitIap()
	{
		UIPanel uiScroll = goScrollIap.GetComponent<UIPanel>();
		float viewSizeH1 = uiScroll.GetViewSize().y;
		
		float sizeItemH = 110f;
		float sizeItemWeigt = 10f;
		
		float itemW = 330f;

		float yDes = viewSizeH1/2 - sizeItemH/2;
		// Items are 330 wide with 10 units of margin on each side. The left column is centred at
		// -175, the right at 175 (that is, -175 + 350).
		float xDes = -itemW/2 - sizeItemWeigt;
		
		Debug.Log("start y InitIap = "+yDes);
		
		List<IapInfo> lstIap = RallatorContext.GetInstance().lstIapLegend;
		
		int count = 0;
		
		foreach(IapInfo info in lstIap)
		{			
			Object playerPrefab = Resources.Load("ItemCharge", typeof(Object));
				
				GameObject goCard = NGUITools.AddChild(goScrollIap, (GameObject)playerPrefab);
				
				ButtonBaseScript btnCard = goCard.GetComponent<ButtonBaseScript>();
				
				btnCard.callback = new ButtonBaseCallback(IapClick);
				
				ItemChargeScript cardIap = goCard.GetComponent<ItemChargeScript>();
				
				cardIap.syntax = info.skuId;
				goCard.transform.Find("LabelMoney").GetComponent<UILabel>().text = info.money;
				goCard.transform.Find("LabelCP").GetComponent<UILabel>().text = info.description;
				
				goCard.transform.localPosition = new Vector2(xDes, yDes);
				xDes+=itemW+2*sizeItemWeigt;
				
				lstCardIap.Add(goCard);
				
				++count;
				// After every second item, y drops by 120 (110 height + 10 gap) and x returns to
				// the left column.
				if(count%2==0)
				{
					yDes-=sizeItemH+sizeItemWeigt;
					xDes = -itemW/2 - sizeItemWeigt;
				}

		}
		
	}
	
	/// <summary>
	/// Stores the clicked item's SKU and starts the native purchase. Clicks on objects without
	/// ItemChargeScript are ignored.
	/// </summary>
	public void IapClick(GameObject go)
	{
		ItemChargeScript itemCard = go.GetComponent<ItemChargeScript>();
		
		if(itemCard == null)
		{
			return ;
		}
		
		mCurrentIapSku = itemCard.syntax;
		
		Debug.Log("----------skuid = "+itemCard.syntax);
		
		AndroidIap();
	}
	
	/// <summary>
	/// Builds two SMS lists from parallel legends: clickable send buttons and a rate table. Nothing
	/// is built when the numeric legend is null or empty.
	/// </summary>
	private void InitSms()
	{
		if(RallatorContext.GetInstance().lstSmsLegend == null || RallatorContext.GetInstance().lstSmsLegend.Count == 0)
		{
			return ;
		}
		
		UIPanel uiScroll = goScrollSms.GetComponent<UIPanel>();
		float viewSizeH1 = uiScroll.GetViewSize().y;
		
		float sizeItemH = 110f;
		float sizeItemWeigt = 10f;

		float yDes = viewSizeH1/2 - sizeItemH/2;
		
		List<long> lst = RallatorContext.GetInstance().lstSmsLegend;
		List<string> lst1 = RallatorContext.GetInstance().lstSmsSyntaxLegend;
		
		// The first long is a header value and is not part of any record; the records start at
		// index 1.
		long label = lst[0];
		
		int size1 = 3;
		int size2 = 2;
		
		// The numeric records are (amount, cost, promotion) triples. For example, 7 longs give (7
		// - 1) / 3 = 2 records.
		int length = (lst.Count - 1)/size1;
		
		for(int i = 0;i<length;i++)
		{
			long number = lst[1 + i * size1];
			long cost 	= lst[1 + i * size1 + 1];
			long promotion = lst[1 + i * size1 + 2];
			
			// The string legend holds (prefix, phone) pairs, one pair per numeric record.
			string prefix = lst1[i * size2];
			
			string phone = lst1[i * size2 + 1];
			
			
			Object playerPrefab = Resources.Load("ItemCharge", typeof(Object));
				
				GameObject goCard = NGUITools.AddChild(goScrollSms, (GameObject)playerPrefab);
				
				ButtonBaseScript btnCard = goCard.GetComponent<ButtonBaseScript>();
				
				btnCard.callback = new ButtonBaseCallback(SmsClick);
				
				ItemChargeScript cardItem = goCard.GetComponent<ItemChargeScript>();
				
				cardItem.number = phone;
				cardItem.syntax = prefix;
				goCard.transform.Find("LabelMoney").GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(number) + " VNĐ";
				// The caption shows the full message to send: the prefix, the player's user id,
				// and the number to send it to.
				goCard.transform.Find("LabelCP").GetComponent<UILabel>().text = prefix+" "+RallatorContext.GetInstance().mInfo.user.id+" gửi "+phone;
				
				goCard.transform.localPosition = new Vector2(0, yDes);
				yDes-=sizeItemH+sizeItemWeigt;
				
				lstCardSms.Add(goCard);
		}
		
		// Reuses the same triples to fill the rate table, with rows CELL_HEIGHT apart.
		uiScroll = goScrollTigiaSms.GetComponent<UIPanel>();
		float viewSizeH = uiScroll.GetViewSize().y;
		
		size1 = 3;
		
		length = (lst.Count - 1)/size1;
		
		float xDes = 0;
		float yDes1 = viewSizeH/2 - 68/2;
		
		for(int i = 0;i<length;i++)
		{
			long number = lst[1 + i * size1];
			long cost 	= lst[1 + i * size1 + 1];
			long promotion = lst[1 + i * size1 + 2];
			
			Object playerPrefab = Resources.Load("TigiaItem", typeof(Object));
				
				GameObject goCard = null;	
				
				ButtonBaseScript btnCard =null;
				
				goCard = NGUITools.AddChild(goScrollTigiaSms, (GameObject)playerPrefab);
				btnCard = goCard.GetComponent<ButtonBaseScript>();
				btnCard.SetPostion(new Vector2(xDes, yDes1));		
				
				GameObject goMoney = goCard.transform.Find("LabelMoney").gameObject;
				goMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(number);
				
				GameObject goPromotion = goCard.transform.Find("LabelPromotion").gameObject;
				goPromotion.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(promotion);
				
				GameObject goGMoney = goCard.transform.Find("LabelGMoney").gameObject;
				// The last column shows cost plus promotion. For example, a cost of 10000 and a
				// promotion of 2000 show 12000 after rounding.
				goGMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(cost + promotion);
				
				yDes1 -= CELL_HEIGHT;
				
		}
		
	}
	
	/// <summary>
	/// Builds an sms: URL from the clicked item's number and syntax, followed by the user id. For
	/// example, with number 8x and syntax NAP it is "sms:8x&amp;body=NAP &lt;id&gt;".
	/// </summary>
	public void SmsClick(GameObject go)
	{
		ItemChargeScript itemCard = go.GetComponent<ItemChargeScript>();
		
		if(itemCard == null)
		{
			return ;
		}
		
		urlSms = "sms:" + itemCard.number + "&body="+itemCard.syntax + " "+RallatorContext.GetInstance().mInfo.user.id ;
		AndroidSendSms();
	}
	
	/// <summary>
	/// Same URL shape as SmsClick, but it uses the stored number and syntax fields and the username
	/// instead of the user id.
	/// </summary>
	public void ButtonSendSmsClick()
	{	
		urlSms= "sms:" + mCurrentNumber + "&body="+mCurrentSyntax + " "+RallatorContext.GetInstance().mInfo.username;
		
		Debug.Log("url sms ="+urlSms);
		
		AndroidSendSms();
	}
	/// <summary>
	/// Shared with runOnUiThreadSms, which reads it later on the Android UI thread, so it must be
	/// set before AndroidSendSms is called.
	/// </summary>
	string urlSms;
	
	/// <summary>
	/// Posts runOnUiThreadSms to the current Android activity's UI thread; the SMS is sent from
	/// there, not from the Unity thread.
	/// </summary>
	protected void AndroidSendSms()
	{	
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadSms));
	}
	
	/// <summary>
	/// Creates a new instance of the activity class named in the string and calls its sendSms with
	/// urlSms. The using block disposes the Java reference afterwards.
	/// </summary>
	private void runOnUiThreadSms()
	{
		using (AndroidJavaObject layOut = new AndroidJavaObject("com.game.zota.daiza.UnityPlayerActivity")) 
		{
			if (layOut != null)
			{
				layOut.Call("sendSms", urlSms );
			}
		}
	}
	
	/// <summary>
	/// Same pattern as AndroidSendSms, but it runs runOnUiThreadIap, which passes mCurrentIapSku to
	/// the native iap call.
	/// </summary>
	protected void AndroidIap()
	{
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThreadIap));
	}	
	
	private void runOnUiThreadIap()
	{
		using (AndroidJavaObject layOut = new AndroidJavaObject("com.game.zota.daiza.UnityPlayerActivity")) 
		{
			if (layOut != null)
			{
				layOut.Call("iap", mCurrentIapSku);
			}
		}
	}
	#endregion
	
	#region card xu
	/// <summary>
	/// Returns the issuer code at the same index as the matching display name. An unknown name
	/// gives an empty string.
	/// </summary>
	private string GetIssuerByName(string name)
	{
		for(int i = 0;i<names.Count;i++)
		{
			if(names[i].Equals(name))
			{
				return lstCards[i];
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Builds display names in the same order as lstCards so that GetIssuerByName can map by index.
	/// It must run after lstCards is filled.
	/// </summary>
	void InitCardXu()
	{
		names = new List<string>();
		
		foreach(string iss in lstCards)
		{
			switch(iss)
			{
			case ISS_VIETTEL:
				names.Add(ISS_NAME_VIETTEL);
				break;
			case ISS_VINA:
				names.Add(ISS_NAME_VINA);
				break;
			case ISS_MOBI:
				names.Add(ISS_NAME_MOBI);
				break;
			case ISS_VIETNAMMOBILE:
				names.Add(ISS_NAME_VIETNAMMOBILE);
				break;
			case ISS_MEGA:
				names.Add(ISS_NAME_MEGA);
				break;
			}
		}
		
		goCardIssueXu.GetComponent<UIPopupList>().items = names;
	}
	
	/// <summary>
	/// Fills the card exchange-rate table from the context's card legend, read as (amount, cost,
	/// promotion) triples starting at index 1, one row per triple.
	/// </summary>
	public void InitTygiaCardXu()
	{
		List<long> lst = RallatorContext.GetInstance().lstCardLegend;
		
		UIPanel uiScroll = goScrollTygiaXu.GetComponent<UIPanel>();
		float viewSizeH = uiScroll.GetViewSize().y;

			float xDes = 0;
			float yDes = viewSizeH/2 - CELL_HEIGHT/2;
		
		int size1 = 3;
		
		int length = lst.Count/size1;
		
		for(int i = 0;i<length;i++)
		{
			long number = lst[1 + i * size1];
			long cost 	= lst[1 + i * size1 + 1];
			long promotion = lst[1 + i * size1 + 2];
		
			Object playerPrefab = Resources.Load("TigiaItem", typeof(Object));
				
				GameObject goCard = null;	
				
				ButtonBaseScript btnCard =null;
				
				goCard = NGUITools.AddChild(goScrollTygiaXu, (GameObject)playerPrefab);
				btnCard = goCard.GetComponent<ButtonBaseScript>();
				btnCard.SetPostion(new Vector2(xDes, yDes));
				
			
			GameObject goMoney = goCard.transform.Find("LabelMoney").gameObject;
			goMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(number);
			
			GameObject goPromotion = goCard.transform.Find("LabelPromotion").gameObject;
			goPromotion.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(promotion);
			
			GameObject goGMoney = goCard.transform.Find("LabelGMoney").gameObject;
			goGMoney.GetComponent<UILabel>().text = RallatorUtil.FormatCurrencyAndRoundUp(cost + promotion);
			
			
			yDes -= CELL_HEIGHT;
		}
	}
	
	/// <summary>
	/// Reads the PIN, serial and issuer, sends a card top-up request and closes the popup.
	/// </summary>
	public void BtnDoChargeXuClick()
	{	
		Debug.Log("BtnDoChargeXuClick");
		string pin = goCardCodeXu.GetComponent<UILabel>().text.Trim();
		string series = goCardSeriesXu.GetComponent<UILabel>().text.Trim();
		
		mCurrentCardXu = GetIssuerByName(goCardIssueXu.GetComponent<UIPopupList>().value);	
		
		// A PIN is required; the serial may be empty but may not contain inner spaces once
		// trimmed.
		if(pin.Equals(string.Empty) || series.Contains(" ") )
		{
			ShowToastMessage("Chưa nhập đủ giá trị!");
			
			return ;
		}
		
		ShowLoadingBox();
		
		RallatorContext.GetInstance().session.NapTheCao(mCurrentCardXu, pin, series, 0);
		
		ClosePopup();
	}
	#endregion
	
	/// <summary>
	/// Handlers for the three header buttons; each one goes through SelectBox.
	/// </summary>
	public void BtnTopupClick()
	{
		SelectBox(TYPE_TOPUP);
	}
	
	public void BtnCashoutClick()
	{
		SelectBox(TYPE_CASHOUT);
	}
	
	public void BtnTransferClick()
	{
		SelectBox(TYPE_TRANSFER);
	}
	
	
	/// <summary>
	/// Disables and blanks the cash-out and transfer header buttons, the same way Start does on a
	/// test server.
	/// </summary>
	public void SetOnGame()
	{
		goBtnCashout.GetComponent<UIButton>().enabled = false;
			
		goBtnCashout.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
		
		goBtnTransfer.GetComponent<UIButton>().enabled = false;
		
		goBtnTransfer.transform.Find("Label").GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// Cleared by InitNapChanel so the top-up channels are built only once.
	/// </summary>
	bool topupOnFirst = true;
	
	/// <summary>
	/// Shows the box for the given type and builds its contents on the first visit. Selecting the
	/// box that is already shown does nothing.
	/// </summary>
	public void SelectBox(int type)
	{
		// With cash-out switched off, a cash-out request falls back to the top-up box.
		if(!RallatorContext.GetInstance().cashouton){
			if(type == TYPE_CASHOUT){
				type = TYPE_TOPUP;
			}
		}

		if (mCurrentTypeBox == type) 
		{
			return ;	
		}
		
		mCurrentTypeBox = type;

		// All three buttons and boxes are reset before the chosen one is re-activated, so exactly
		// one box is shown.
		goBtnTopup.GetComponent<UISprite>().spriteName 			= "Nut_NoActive";		
		goBtnTopup.GetComponent<UIButton>().normalSprite		= "Nut_NoActive";
		
		goBtnCashout.GetComponent<UISprite>().spriteName 		= "Nut_NoActive";		
		goBtnCashout.GetComponent<UIButton>().normalSprite		= "Nut_NoActive";
		
		goBtnTransfer.GetComponent<UISprite>().spriteName 		= "Nut_NoActive";		
		goBtnTransfer.GetComponent<UIButton>().normalSprite		= "Nut_NoActive";
		
		goBoxTopup.SetActive(false);
		goBoxCashout.SetActive(false);
		goBoxTransfer.SetActive(false);
		
		switch(mCurrentTypeBox)
		{
		case 1:
			goBtnTopup.GetComponent<UISprite>().spriteName 		= "Nut_Active";		
			goBtnTopup.GetComponent<UIButton>().normalSprite	= "Nut_Active";

			goBoxTopup.SetActive(true);
			InitNapChanel();
			break;
		case 2:
			goBtnCashout.GetComponent<UISprite>().spriteName 	= "Nut_Active";		
			goBtnCashout.GetComponent<UIButton>().normalSprite	= "Nut_Active";
			
			goBoxCashout.SetActive(true);
			InitForCashout();
			break;
		case 3:
			goBtnTransfer.GetComponent<UISprite>().spriteName 	= "Nut_Active";		
			goBtnTransfer.GetComponent<UIButton>().normalSprite	= "Nut_Active";
			
			goBoxTransfer.SetActive(true);
			InitForTransfer();
			break;
		}
	}
    /// <summary>
    /// Adds a confirm box under the object named "UI Root". If that root is not found, no box is
    /// shown and the callback never runs.
    /// </summary>
    protected void ShowConfirmBox(int boxId, ConfirmBoxCallback callback, string message, string title)
    {
        Object playerPrefab = Resources.Load("PanelConfirmBox", typeof(Object));

		GameObject uiRoot = GameObject.Find ("UI Root");
		if(uiRoot==null)
		{
			return;
		}
	
		GameObject goBox = NGUITools.AddChild(uiRoot, (GameObject)playerPrefab);

        ConfirmBoxScript script = goBox.GetComponent<ConfirmBoxScript>();
        script.SetBoxContent(boxId, callback, message, title);
    }
	
	/// <summary>
	/// Shows the player's balance from the context; Dispatch calls it again whenever the
	/// money-change event arrives.
	/// </summary>
	public void SetBalance()
	{
		goLabelBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
	}
}
