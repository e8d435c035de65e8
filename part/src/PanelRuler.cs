/*
 * Builds a paged help popup for a slot machine. SetInfo fills a paytable box with symbol sprites
 * and payout multipliers from a list of SymbolRuler entries, and fills the jackpot and
 * bonus/scatter boxes from the first ruler and two special rulers. As it goes, SetInfo appends
 * each page's box to lstBoxHelp and its tab button to lstBtnHelp in matching order, so one index
 * names both a page and its tab. The next, previous and tab handlers only move mCurrent within
 * those lists and then call ShowBox. ShowBox hides every page, shows the current one and marks its
 * tab active, so SetInfo has to run before any navigation.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelRuler : PopupBase
{
	/// <summary>
	/// SetInfo picks this card-name table from the current game code. It is static, so the last
	/// SetInfo call sets it for every PanelRuler. It is indexed by SymbolRuler.symbolIndex and each
	/// table has 10 entries, so indices must lie in 0..9.
	/// </summary>
	private static string[] arrCardName;
	public GameObject goBox7;
	public GameObject goBox10;
	public GameObject goBoxJackpot;
	public GameObject goBoxBonusAndScatter;
	public GameObject goBoxMiniGame;
	public GameObject goBoard;
	public GameObject goLabelForJackpot;
	public GameObject goBtnRuler;
	public GameObject goBtnJackpot;
	public GameObject goBtnBonusAndScatter;
	public GameObject goBtnMiniGame;
	/// <summary>
	/// Index of the page on show, used for both lstBoxHelp and lstBtnHelp. It starts at 0, which is
	/// the paytable page added first by SetInfo.
	/// </summary>
	private int mCurrent;
	private bool useBox10 = true;
	/// <summary>
	/// Pages and their tabs are kept parallel: SetInfo always adds one box and one button together,
	/// so equal indices belong to the same page.
	/// </summary>
	private List<GameObject> lstBoxHelp = new List<GameObject>();
	private List<GameObject> lstBtnHelp = new List<GameObject>();
	private static string[] arrCardName3 = new string[]
	{
		"sb_0",
		"sb_1",
		"sb_2",
		"sb_3",
		"sb_4",
		"sb_5",
		"sb_6",
		"sb_7",
		"sb_8",
		"sb_9"
	};
	private static string[] arrCardName2 = new string[]
	{
		"sb_2_0",
		"sb_2_1",
		"sb_2_2",
		"sb_2_3",
		"sb_2_4",
		"sb_2_5",
		"sb_2_6",
		"sb_2_7",
		"sb_2_8",
		"sb_2_9"
	};
	/// <summary>
	/// Same layout as the other two tables, but entries 5 to 7 reuse the sb_5, sb_6 and sb_7 names
	/// found in arrCardName3.
	/// </summary>
	private static string[] arrCardName1 = new string[]
	{
		"sb_1_0",
		"sb_1_1",
		"sb_1_2",
		"sb_1_3",
		"sb_1_4",
		"sb_5",
		"sb_6",
		"sb_7",
		"sb_1_8",
		"sb_1_9"
	};
	private void Start()
	{
		this.Init();
	}
	/// <summary>
	/// Loads the atlas sprites for the popup frame, the navigation and close buttons, the tabs and
	/// the fixed symbols in the jackpot, bonus/scatter and mini game boxes. Only the ruler tab
	/// starts with the active tab sprite, matching mCurrent starting at 0.
	/// </summary>
	private void Init()
	{
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonNext").gameObject, "SlotMachineGambAtlas", "bt_next");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonBack").gameObject, "SlotMachineGambAtlas", "bt_back");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoardText").gameObject, "SlotMachineGambAtlas", "Text_Pages");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "SlotMachineGambAtlas", "bt_Close");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonRuler").gameObject, "SlotMachineGambAtlas", "tab_active");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonJackpot").gameObject, "SlotMachineGambAtlas", "tab_normal");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonScatterBonus").gameObject, "SlotMachineGambAtlas", "tab_normal");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonMiniGame").gameObject, "SlotMachineGambAtlas", "tab_normal");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0/2D Sprite (1)").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0/2D Sprite (2)").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0/2D Sprite (3)").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0/2D Sprite (4)").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxJackpot/Symbol0/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxBonusScatter/Symbol9/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_9");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxBonusScatter/Symbol8/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_8");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxMiniGame/MiniGame/2D Sprite").gameObject, "SlotMachineMiniGameAtlas", "HDMiniGame");
	}
	private void Update()
	{
	}
	/// <summary>
	/// Preconditions: rulers holds 1 to 10 entries, with rulers[0] as the jackpot row, and
	/// specialrulers holds at least two entries, because [0] and [1] are read without a check.
	/// </summary>
	public void SetInfo(List<SymbolRuler> rulers, List<SymbolRuler> specialrulers)
	{
		// Ruler lists outside 1..10 leave the popup unchanged and add no pages to lstBoxHelp.
		if (rulers.Count <= 0 || rulers.Count > 10)
		{
			return;
		}
		if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachine1"))
		{
			PanelRuler.arrCardName = PanelRuler.arrCardName1;
		}
		else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachine2"))
		{
			PanelRuler.arrCardName = PanelRuler.arrCardName2;
		}
		else
		{
			PanelRuler.arrCardName = PanelRuler.arrCardName3;
		}
		// The number of valid rulers picks the layout. Exactly 7 uses the smaller goBox7, and any
		// other count, such as 8 or 10, uses goBox10.
		int validCount = 0;
		using (List<SymbolRuler>.Enumerator enumerator = rulers.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SymbolRuler current = enumerator.Current;
				if (current.isValid())
				{
					validCount++;
				}
			}
		}
		GameObject box;
		// Slots take rulers[i] by position, so this order defines the mapping. Symbol0 comes
		// first, then Symbol9 and Symbol8 only when the matching special ruler is invalid, then
		// the plain symbols.
		List<GameObject> symbolItems = new List<GameObject>();
		if (validCount == 7)
		{
			this.goBox7.SetActive(true);
			this.goBox10.SetActive(false);
			box = this.goBox7;
			this.useBox10 = false;
			symbolItems.Add(box.transform.Find("Symbol0").gameObject);
			if (!specialrulers[0].isValid())
			{
				symbolItems.Add(box.transform.Find("Symbol9").gameObject);
			}
			if (!specialrulers[1].isValid())
			{
				symbolItems.Add(box.transform.Find("Symbol8").gameObject);
			}
			symbolItems.Add(box.transform.Find("Symbol1").gameObject);
			symbolItems.Add(box.transform.Find("Symbol2").gameObject);
			symbolItems.Add(box.transform.Find("Symbol3").gameObject);
			symbolItems.Add(box.transform.Find("Symbol4").gameObject);
			// Every slot gets its background and a default symbol sprite, including Symbol9 and
			// Symbol8 when they were left out of symbolItems. Those two rows are filled later from
			// the special rulers.
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol0").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol0/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol9").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol9/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_9");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol8").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol8/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_8");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol1").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol1/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_1");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol2").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol2/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_2");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol3").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol3/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_3");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol4").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol4/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_4");
		}
		else
		{
			this.goBox7.SetActive(false);
			this.goBox10.SetActive(true);
			box = this.goBox10;
			symbolItems.Add(box.transform.Find("Symbol0").gameObject);
			if (!specialrulers[0].isValid())
			{
				symbolItems.Add(box.transform.Find("Symbol9").gameObject);
			}
			if (!specialrulers[1].isValid())
			{
				symbolItems.Add(box.transform.Find("Symbol8").gameObject);
			}
			symbolItems.Add(box.transform.Find("Symbol1").gameObject);
			symbolItems.Add(box.transform.Find("Symbol2").gameObject);
			symbolItems.Add(box.transform.Find("Symbol3").gameObject);
			symbolItems.Add(box.transform.Find("Symbol4").gameObject);
			symbolItems.Add(box.transform.Find("Symbol5").gameObject);
			symbolItems.Add(box.transform.Find("Symbol6").gameObject);
			symbolItems.Add(box.transform.Find("Symbol7").gameObject);
			// These are the same default images as the 7-slot branch, extended to
			// Symbol5..Symbol7.
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol0").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol0/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_0");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol9").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol9/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_9");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol8").gameObject, "SlotMachineGambAtlas", "HD_BangThuong01");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol8/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_8");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol1").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol1/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_1");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol2").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol2/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_2");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol3").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol3/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_3");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol4").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol4/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_4");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol5").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol5/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_5");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol6").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol6/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_6");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol7").gameObject, "SlotMachineGambAtlas", "HD_BangThuong02");
			AssetLoader.GetInstance().SetImage(box.transform.Find("Symbol7/2D Sprite").gameObject, "SlotMachineSymbolsAtlas", "sb_7");
		}
		// The paytable box is always page 1, with goBtnRuler as its tab.
		this.lstBoxHelp.Add(box);
		this.lstBtnHelp.Add(this.goBtnRuler);
		// Labels are written only when every slot has a ruler; otherwise the whole loop is skipped
		// and the slots keep their default sprites. Example: goBox10 with both special rulers
		// valid gives 8 slots (Symbol0, Symbol1..7) and needs at least 8 rulers. With both invalid
		// it gives 10 slots.
		if (symbolItems.Count <= rulers.Count)
		{
			for (int i = 0; i < symbolItems.Count; i++)
			{
				SymbolRuler ruler = rulers[i];
				Transform itemTransform = symbolItems[i].transform;
				if (itemTransform != null)
				{
					GameObject item = itemTransform.gameObject;
					GameObject sprite = itemTransform.Find("2D Sprite").gameObject;
					string label5x = string.Empty;
					string label4x = string.Empty;
					string label3x = string.Empty;
					// The sprite comes from the game's card table through the ruler's symbolIndex.
					// For slot 0 it is overwritten just below.
					sprite.GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[rulers[i].symbolIndex];
					// Slot 0 is the jackpot row. Its 5-of-a-kind label is fixed text rather than a
					// multiplier, and its sprite is forced to entry 0 whatever symbolIndex holds.
					if (i == 0)
					{
						label5x = "NỔ HŨ";
						label4x = "x" + ruler.X4;
						label3x = "x" + ruler.X3;
						sprite.GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[0];
					}
					else
					{
						label5x = "x" + ruler.X5;
						label4x = "x" + ruler.X4;
						label3x = "x" + ruler.X3;
					}
					item.transform.Find("Label5X").gameObject.GetComponent<UILabel>().text = label5x;
					item.transform.Find("Label4X").gameObject.GetComponent<UILabel>().text = label4x;
					item.transform.Find("Label3X").gameObject.GetComponent<UILabel>().text = label3x;
				}
			}
		}
		// specialrulers[1] feeds the Symbol9 row. Each multiplier is followed by a Mini Game
		// suffix, and the sprite is card-table entry 9.
		SymbolRuler bonusRuler = specialrulers[1];
		if (bonusRuler.isValid())
		{
			box.transform.Find("Symbol9").gameObject.transform.Find("Label5X").gameObject.GetComponent<UILabel>().text = "x" + bonusRuler.X5 + " Mini Game";
			box.transform.Find("Symbol9").gameObject.transform.Find("Label4X").gameObject.GetComponent<UILabel>().text = "x" + bonusRuler.X4 + " Mini Game";
			box.transform.Find("Symbol9").gameObject.transform.Find("Label3X").gameObject.GetComponent<UILabel>().text = "x" + bonusRuler.X3 + " Mini Game";
			box.transform.Find("Symbol9").gameObject.transform.Find("2D Sprite").gameObject.GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[9];
		}
		// specialrulers[0] supplies the multipliers for the Symbol8 row, each with a Quay Free
		// suffix, and card-table entry 8 as its sprite.
		SymbolRuler scatterRuler = specialrulers[0];
		if (bonusRuler.isValid())
		{
			box.transform.Find("Symbol8").gameObject.transform.Find("Label5X").gameObject.GetComponent<UILabel>().text = "x" + scatterRuler.X5 + " Quay Free";
			box.transform.Find("Symbol8").gameObject.transform.Find("Label4X").gameObject.GetComponent<UILabel>().text = "x" + scatterRuler.X4 + " Quay Free";
			box.transform.Find("Symbol8").gameObject.transform.Find("Label3X").gameObject.GetComponent<UILabel>().text = "x" + scatterRuler.X3 + " Quay Free";
			box.transform.Find("Symbol8").gameObject.transform.Find("2D Sprite").gameObject.GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[8];
		}
		// The jackpot box is always page 2. The bonus/scatter and mini game pages follow only when
		// both special rulers are valid, which gives 2 or 4 pages in all.
		this.lstBoxHelp.Add(this.goBoxJackpot);
		this.lstBtnHelp.Add(this.goBtnJackpot);
		if (bonusRuler.isValid() && scatterRuler.isValid())
		{
			this.lstBoxHelp.Add(this.goBoxBonusAndScatter);
			this.lstBtnHelp.Add(this.goBtnBonusAndScatter);
			// The jackpot label under Symbol0 is switched on only together with the two extra
			// pages.
			transform.Find("Box/BoxJackpot/Symbol0/LabelForJackpot").gameObject.SetActive(true);
			this.lstBoxHelp.Add(this.goBoxMiniGame);
			this.lstBtnHelp.Add(this.goBtnMiniGame);
		}
		// The bonus/scatter box is filled from specialrulers[0] whether or not it was added as a
		// page.
		SymbolRuler scatterInfo = specialrulers[0];
		this.goBoxBonusAndScatter.transform.Find("Symbol8/2D Sprite").GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[8];
		this.goBoxBonusAndScatter.transform.Find("Symbol8/Label5X").GetComponent<UILabel>().text = " 5 Scatter -" + scatterInfo.X5 + " Quay Free";
		this.goBoxBonusAndScatter.transform.Find("Symbol8/Label4X").GetComponent<UILabel>().text = " 4 Scatter -" + scatterInfo.X4 + " Quay Free";
		this.goBoxBonusAndScatter.transform.Find("Symbol8/Label3X").GetComponent<UILabel>().text = " 3 Scatter -" + scatterInfo.X3 + " Quay Free";
		this.goBoxBonusAndScatter.transform.Find("Symbol9/2D Sprite").GetComponent<UISprite>().spriteName = PanelRuler.arrCardName[9];
		// The jackpot page shows the 4-symbol and 3-symbol multipliers of rulers[0].
		SymbolRuler jackpotRuler = rulers[0];
		this.goBoxJackpot.transform.Find("Symbol0/Label4X").GetComponent<UILabel>().text = "X " + jackpotRuler.X4;
		this.goBoxJackpot.transform.Find("Symbol0/Label3X").GetComponent<UILabel>().text = "X " + jackpotRuler.X3;
		// Stacks the tabs in page order from y = -45 downward in 100-unit steps. With 4 pages they
		// sit at -45, -145, -245 and -345. Tabs that were not added are not activated here.
		int posY = -45;
		using (List<GameObject>.Enumerator enumerator = this.lstBtnHelp.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				button.SetActive(true);
				button.transform.localPosition = new Vector2(0f, (float)posY);
				posY -= 100;
			}
		}
	}
	/// <summary>
	/// Wraps forward: with 4 pages, index 3 goes to 0.
	/// </summary>
	public void BtnNextClick()
	{
		this.mCurrent++;
		if (this.mCurrent >= this.lstBoxHelp.Count)
		{
			this.mCurrent = 0;
		}
		this.ShowBox();
	}
	/// <summary>
	/// Wraps backward: index 0 goes to the last page, Count - 1.
	/// </summary>
	public void BtnPreClick()
	{
		this.mCurrent--;
		if (this.mCurrent < 0)
		{
			this.mCurrent = this.lstBoxHelp.Count - 1;
		}
		this.ShowBox();
	}
	/// <summary>
	/// Relies on lstBoxHelp and lstBtnHelp having the same length and order, and on mCurrent being
	/// a valid index in both.
	/// </summary>
	private void ShowBox()
	{
		foreach (GameObject box in this.lstBoxHelp)
		{
			box.SetActive(false);
		}
		// The page counter shows the one-based page number, so mCurrent 0 shows "1".
		this.goBoard.GetComponent<UILabel>().text = string.Concat(new object[]
		{
			this.mCurrent + 1,
			string.Empty
		});
		this.lstBoxHelp[this.mCurrent].SetActive(true);
		using (List<GameObject>.Enumerator enumerator = this.lstBtnHelp.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				// Both the sprite and UIButton.normalSprite are set, so the button's own state
				// changes keep the chosen normal or active look.
				button.GetComponent<UISprite>().spriteName = "tab_normal";
				button.GetComponent<UIButton>().normalSprite = "tab_normal";
			}
		}
		this.lstBtnHelp[this.mCurrent].GetComponent<UISprite>().spriteName = "tab_active";
		this.lstBtnHelp[this.mCurrent].GetComponent<UIButton>().normalSprite = "tab_active";
	}
	/// <summary>
	/// Tab handlers look up their button's page index rather than using a fixed number, because the
	/// page list depends on the special rulers. Clicking the tab that is already current does
	/// nothing.
	/// </summary>
	public void BtnRulerClick()
	{
		int index = this.lstBtnHelp.IndexOf(this.goBtnRuler);
		if (index != this.mCurrent)
		{
			this.mCurrent = index;
			this.ShowBox();
		}
	}
	public void BtnJackpotClick()
	{
		int index = this.lstBtnHelp.IndexOf(this.goBtnJackpot);
		if (index != this.mCurrent)
		{
			this.mCurrent = index;
			this.ShowBox();
		}
	}
	public void BtnBonusAndScatterClick()
	{
		int index = this.lstBtnHelp.IndexOf(this.goBtnBonusAndScatter);
		if (index != this.mCurrent)
		{
			this.mCurrent = index;
			this.ShowBox();
		}
	}
	public void BtnMiniGameClick()
	{
		int index = this.lstBtnHelp.IndexOf(this.goBtnMiniGame);
		if (index != this.mCurrent)
		{
			this.mCurrent = index;
			this.ShowBox();
		}
	}
}
