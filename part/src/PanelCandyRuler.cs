/*
 * Drives a three-page help popup. OnEnable loads the popup's sprites, SetInfo fills the payout
 * labels from symbol ruler data and registers the pages, and the button handlers move between
 * pages through ShowBox. The pages and their tab buttons live in two parallel lists that share
 * each index, and mCurrent is the shared index into both. SetInfo has to run before any navigation
 * handler, because ShowBox indexes those lists and throws while they are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelCandyRuler : PopupBase 
{
	public GameObject goBoxRuler;
	public GameObject goBoxScatterX;
	public GameObject goBoxLine;
	public GameObject goBoard;
	
	public GameObject goBtnRuler;
	public GameObject goBtnScatterX;
	public GameObject goBtnLine;
	
	/// <summary>
	/// Index of the visible page in lstBoxHelp and lstBtnHelp. It starts at 0, which is the scatter
	/// page because SetInfo adds that page first.
	/// </summary>
	int mCurrent = 0;
	
	bool useBox10 = true;
	
	static string[] arrCardName      = new string[] { "it0", "it1", "it2", "it3", "it4", "it5", "it6", "it7", "it8"};
	
	/// <summary>
	/// Parallel lists: the page at each index belongs with the tab button at the same index.
	/// SetInfo appends to them on each call without clearing them.
	/// </summary>
	List<GameObject> lstBoxHelp = new List<GameObject>();
	List<GameObject> lstBtnHelp = new List<GameObject>();
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Reapplies the popup's sprites each time it is enabled. The scatter tab gets the active
	/// sprite to match the starting page at mCurrent 0. Every Find path must match the prefab
	/// hierarchy, or Find returns null and the .gameObject access throws.
	/// </summary>
	public void OnEnable()
	{
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "CandyCommonAtlas", "popup_bgr");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/SpriteTitle").gameObject, "CandyCommonAtlas", "popup_title");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonNext").gameObject, "CandyCommonAtlas", "arrow_right");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonBack").gameObject, "CandyCommonAtlas", "arrow_left");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoardText").gameObject, "CandyCommonAtlas", "bgr_number");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "CandyCommonAtlas", "btn_close");
		
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonRuler").gameObject, "CandyCommonAtlas", "tab_normal");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonLine").gameObject, "CandyCommonAtlas", "tab_normal");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxAction/ButtonScatterX").gameObject, "CandyCommonAtlas", "tab_active");
		
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxScatterX/Symbol0/2D Sprite").gameObject, "CandySymbolAtlas", "icon_wild");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxScatterX/Symbol8/2D Sprite").gameObject, "CandySymbolAtlas", "icon_scatter");
		
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxScatterX/DropX/2D Sprite").gameObject, "CandyCommonAtlas", "hd_kethop");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxScatterX/Sprite").gameObject, "CandyCommonAtlas", "line_table");
		
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol0/2D Sprite").gameObject, "CandySymbolAtlas", "it0");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol1/2D Sprite").gameObject, "CandySymbolAtlas", "it1");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol2/2D Sprite").gameObject, "CandySymbolAtlas", "it2");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol3/2D Sprite").gameObject, "CandySymbolAtlas", "it3");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol4/2D Sprite").gameObject, "CandySymbolAtlas", "it4");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol5/2D Sprite").gameObject, "CandySymbolAtlas", "it5");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol6/2D Sprite").gameObject, "CandySymbolAtlas", "it6");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol7/2D Sprite").gameObject, "CandySymbolAtlas", "it7");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Symbol8/2D Sprite").gameObject, "CandySymbolAtlas", "it8");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxRuler/Sprite").gameObject, "CandyCommonAtlas", "dtline_table");
		
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/BoxLine/Sprite").gameObject, "CandyLinesAtlas", "20 line");
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetInfo(List<SymbolRuler> rulers, List<SymbolRuler> specialrulers, int[] lstX, int x)
	{
		// Accepts 1 to 10 rulers; any other count leaves the popup unfilled and the page lists
		// empty.
		if(rulers.Count <= 0 || rulers.Count > 10)
			return;
		
		int appear = 0;
		foreach(SymbolRuler sr in rulers)
		{
			if(sr.isValid())
				appear++;
		}
		
		{
			List<GameObject> lstSymbol = new List<GameObject> ();
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol0").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol1").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol2").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol3").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol4").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol5").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol6").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol7").gameObject);
			lstSymbol.Add(goBoxRuler.transform.Find ("Symbol8").gameObject);
			// Labels are written only when at least nine rulers are given, one for each of Symbol0
			// to Symbol8. With fewer, this block is skipped, while rulers[0] is still read below.
			if(lstSymbol.Count <= rulers.Count)
			{
				for (int i = 0; i < lstSymbol.Count; i ++)
				{
					SymbolRuler sr = rulers[i];
					Debug.Log("---symbol = " + i + "  " + sr.X5 + "  " + sr.X4);
					
					Transform trans = lstSymbol[i].transform;
					if(trans != null )
					{
						GameObject go = trans.gameObject;
						GameObject goSB = trans.Find ("2D Sprite").gameObject;
						
						string label5 = string.Empty;
						string label4 = string.Empty;
						string label3 = string.Empty;
						
						// Symbol0's five-of-a-kind slot shows fixed text instead of a multiplier.
						// Its four and three counts still show, so X4 = 50 gives "x50".
						if(i == 0)
						{
							label5 = "NỔ HŨ";
							label4 = "x" + sr.X4;
							label3 = "x" + sr.X3;
						}
						else
						{
							label5 = "x" + sr.X5;
							label4 = "x" + sr.X4;
							label3 = "x" + sr.X3;
						}
						
						go.transform.Find("Label5X").gameObject.GetComponent<UILabel>().text = label5;
						go.transform.Find("Label4X").gameObject.GetComponent<UILabel>().text = label4;
						go.transform.Find("Label3X").gameObject.GetComponent<UILabel>().text = label3;
					}
				}
			}
			
			//Drop Free
			SymbolRuler sr8 = specialrulers[0];
			// When the special ruler is valid, it overwrites the Symbol8 labels written by the
			// loop above, so this step must come after that loop.
			if(sr8.isValid())
			{
				goBoxRuler.transform.Find("Symbol8").gameObject.transform.Find("Label5X").gameObject.GetComponent<UILabel>().text = "x" + sr8.X5 + " Quay Free";
				goBoxRuler.transform.Find("Symbol8").gameObject.transform.Find("Label4X").gameObject.GetComponent<UILabel>().text = "x" + sr8.X4 + " Quay Free";
				goBoxRuler.transform.Find("Symbol8").gameObject.transform.Find("Label3X").gameObject.GetComponent<UILabel>().text = "x" + sr8.X3 + " Quay Free";
			}
		}
		
		// Adding ScatterX, Ruler and Line in this order makes their page numbers 1, 2 and 3 on
		// goBoard.
		lstBoxHelp.Add(goBoxScatterX);
		lstBtnHelp.Add(goBtnScatterX);
		
		lstBoxHelp.Add(goBoxRuler);
		lstBtnHelp.Add(goBtnRuler);
		
		lstBoxHelp.Add(goBoxLine);
		lstBtnHelp.Add(goBtnLine);
		
		// specialrulers must hold at least one entry. Unlike the block above, these labels are set
		// whether or not that entry is valid.
		SymbolRuler srScatter = specialrulers[0];
		goBoxScatterX.transform.Find ("Symbol8/Label5X").GetComponent<UILabel> ().text = "- 5 Scatter: " + srScatter.X5 + " Quay Free";
		goBoxScatterX.transform.Find ("Symbol8/Label4X").GetComponent<UILabel> ().text = "- 4 Scatter: " + srScatter.X4 + " Quay Free";
		goBoxScatterX.transform.Find ("Symbol8/Label3X").GetComponent<UILabel> ().text = "- 3 Scatter: " + srScatter.X3 + " Quay Free";

		string strX = string.Empty;
		string strTitle = string.Empty;
		// Each step in lstX is scaled by x. For example, lstX {1,2,3} with x = 2 yields "x2 x4 x6
		// " and "x2, x4, x6, ", and both keep a trailing separator.
		for (int i = 0; i < lstX.Length; i ++)
		{
			strX += "x" + x * lstX [i] + " ";
			strTitle += "x" + x * lstX [i] + ", ";
		}

		goBoxScatterX.transform.Find ("Symbol8/LabelXXXX").GetComponent<UILabel> ().text = strX;
		goBoxScatterX.transform.Find ("Symbol8/LabelX").GetComponent<UILabel> ().text = "- Khi gặp lượt quay miễn phí  \"THƯỞNG KẸO\" sẽ tăng lên " + strTitle;

		// The wild rows reuse rulers[0], the same entry shown in Symbol0 on the ruler page.
		SymbolRuler sr0 = rulers[0];
		goBoxScatterX.transform.Find ("Symbol0/Label4X").GetComponent<UILabel> ().text = "- 4 Wild: x " + sr0.X4;
		goBoxScatterX.transform.Find ("Symbol0/Label3X").GetComponent<UILabel> ().text = "- 3 Wild: x " + sr0.X3;
	}
	
	public void BtnNextClick()
	{
		// Wraps past the last page to the first: with three pages, 2 goes to 3 and then resets to
		// 0.
		mCurrent ++;
		if(mCurrent >= lstBoxHelp.Count)
		{
			mCurrent = 0;
		}
		ShowBox();
	}
	
	public void BtnPreClick()
	{
		// Wraps before the first page to the last: with three pages, 0 becomes -1 and then 2.
		mCurrent --;
		if(mCurrent < 0)
		{
			mCurrent = lstBoxHelp.Count - 1;
		}
		ShowBox();
	}
	
	/// <summary>
	/// Hides every page, shows the one at mCurrent, writes its 1-based number to goBoard and marks
	/// only its tab active.
	/// </summary>
	void ShowBox()
	{
		foreach(GameObject go in lstBoxHelp)
		{
			go.SetActive(false);
		}
		
		this.goBoard.GetComponent<UILabel>().text = (mCurrent + 1) + string.Empty;
		
		lstBoxHelp[mCurrent].SetActive(true);
		
		foreach(GameObject go in lstBtnHelp)
		{
			// Both the UISprite name and the UIButton normal sprite are set, so the button's state
			// changes keep the chosen tab look.
			go.GetComponent<UISprite>().spriteName = "tab_normal";
			
			go.GetComponent<UIButton>().normalSprite = "tab_normal";
		}
		lstBtnHelp[mCurrent].GetComponent<UISprite>().spriteName = "tab_active";
		
		lstBtnHelp[mCurrent].GetComponent<UIButton>().normalSprite = "tab_active";
	}
	
	public void BtnRulerClick()
	{
		// Looks up the tab's position rather than using a fixed index, so the page order set in
		// SetInfo decides it. Before SetInfo the lookup gives -1, and ShowBox fails on it.
		// Clicking the tab that is already current does nothing.
		int index = lstBtnHelp.IndexOf(this.goBtnRuler);
		if(index != mCurrent)
		{
			mCurrent = index;
			ShowBox();
		}
	}
	
	public void BtnScatterXClick()
	{
		// Same lookup as BtnRulerClick, for the scatter page.
		int index = lstBtnHelp.IndexOf(this.goBtnScatterX);
		if(index != mCurrent)
		{
			mCurrent = index;
			ShowBox();
		}
	}
	
	public void BtnLineClick()
	{
		// Same lookup as BtnRulerClick, for the line page.
		int index = lstBtnHelp.IndexOf(this.goBtnLine);
		if(index != mCurrent)
		{
			mCurrent = index;
			ShowBox();
		}
	}
}
