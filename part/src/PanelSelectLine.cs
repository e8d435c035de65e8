/*
 * Shows a 4 by 5 grid of buttons for 20 pay lines and keeps one bool per line in mLineActive,
 * which SetData takes from the caller. Each change, whether from a single button through
 * SelectLineChange or from a bulk handler, updates mLineActive and then passes the whole array to
 * GameSlotMachine.OnSelectLineDone. The bulk handlers also update every button's look, need
 * SetGamePlay to have been called, and refuse changes during a free turn by showing a toast.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelSelectLine : PopupBase
{
	public GameSlotMachine gameplay;
	private List<GameObject> mLstSelectPayLines = new List<GameObject>();
	/// <summary>
	/// One flag per pay line, at index line number minus 1. SetData replaces it with the caller's
	/// array, so writes here change that same array.
	/// </summary>
	public bool[] mLineActive = new bool[20];
	private void Start()
	{
		this.Init();
	}
	private void Init()
	{
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "SlotMachineBackgroundAtlas", "Popup_Big");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonUnselectAll").gameObject, "SlotMachineGambAtlas", "bt_slot_3");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonSelectAll").gameObject, "SlotMachineGambAtlas", "bt_slot_2_2");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonDongLe").gameObject, "SlotMachineGambAtlas", "bt_slot_1");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonDongChan").gameObject, "SlotMachineGambAtlas", "bt_slot_1");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/ButtonClose").gameObject, "SlotMachineGambAtlas", "bt_Close");
	}
	public void SetGamePlay(GameSlotMachine gameplay)
	{
		this.gameplay = gameplay;
	}
	public void SetData(bool[] lines)
	{
		this.mLineActive = lines;
		int itemHeight = 72;
		int itemWidth = 163;
		int rows = 4;
		int columns = 5;
		int spacing = 10;
		// Centres the grid using integer arithmetic. The total width is 5*163 + 4*10 = 855, -855/2
		// = -427, and adding 81 gives startX -346, so the columns sit at -346, -173, 0, 173 and
		// 346.
		float startX = (float)(-(itemWidth * columns + spacing * (columns - 1)) / 2 + itemWidth / 2);
		// Vertical start: (4*72 + 3*10)/2 = 159, minus 36, plus 40 gives 163. Rows then step down
		// by 82 to 81, -1 and -83.
		float startY = (float)((itemHeight * rows + spacing * (rows - 1)) / 2 - itemHeight / 2 + 40);
		float x = startX;
		float y = startY;
		int lineNumber = 1;
		GameObject box = gameObject.transform.Find("Box").gameObject;
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				Object prefab = Resources.Load("SlotMachine/ButtonLine", typeof(Object));
				GameObject button = NGUITools.AddChild(box, (GameObject)prefab);
				button.transform.localPosition = new Vector2(x, y);
				AssetLoader.GetInstance().SetImage(button, "SlotMachineLinesAtlas", string.Empty);
				string spriteName = "line_" + lineNumber + "_a";
				button.GetComponent<UISprite>().spriteName = spriteName;
				button.GetComponent<UIButton>().normalSprite = spriteName;
				// The button stores its zero-based line index, which matches the mLineActive
				// index.
				button.GetComponent<ButtonLineScript>().index = lineNumber - 1;
				button.GetComponent<ButtonLineScript>().SetListener(this);
				this.mLstSelectPayLines.Add(button);
				// Only inactive lines are explicitly deselected; active ones keep whatever state
				// the prefab starts in.
				if (!this.mLineActive[lineNumber - 1])
				{
					button.GetComponent<ButtonLineScript>().Select(false);
				}
				x += (float)(itemWidth + spacing);
				lineNumber++;
			}
			x = startX;
			y -= (float)(itemHeight + spacing);
		}
	}
	private void Update()
	{
	}
	/// <summary>
	/// Writes one flag and reports the full array. The index is expected in 0..19, as given to the
	/// buttons in SetData.
	/// </summary>
	public void SelectLineChange(int index, bool isSelect)
	{
		this.mLineActive[index] = isSelect;
		this.gameplay.OnSelectLineDone(this.mLineActive);
	}
	public void SellectLineChan()
	{
		if (this.gameplay == null)
		{
			return;
		}
		// During a free turn nothing is changed or reported.
		if (this.gameplay.IsOnFreeTurn())
		{
			this.ShowToastMessage("Đang trong lượt quay miễn phí, không được thay đổi line");
			return;
		}
		// Clears every button and flag first, then selects the lines with even one-based numbers:
		// 2, 4, ..., 20.
		int index = 0;
		using (List<GameObject>.Enumerator enumerator = this.mLstSelectPayLines.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				button.GetComponent<ButtonLineScript>().Select(false);
				this.mLineActive[index] = false;
				index++;
			}
		}
		for (int i = 0; i < this.mLstSelectPayLines.Count; i++)
		{
			if ((i + 1) % 2 == 0)
			{
				this.mLstSelectPayLines[i].GetComponent<ButtonLineScript>().Select(true);
				this.mLineActive[i] = true;
			}
		}
		this.gameplay.OnSelectLineDone(this.mLineActive);
	}
	public void SellectLineLe()
	{
		if (this.gameplay == null)
		{
			return;
		}
		if (this.gameplay.IsOnFreeTurn())
		{
			this.ShowToastMessage("Đang trong lượt quay miễn phí, không được thay đổi line");
			return;
		}
		int index = 0;
		using (List<GameObject>.Enumerator enumerator = this.mLstSelectPayLines.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				button.GetComponent<ButtonLineScript>().Select(false);
				this.mLineActive[index] = false;
				index++;
			}
		}
		// After the same clear, selects the lines with odd one-based numbers: 1, 3, ..., 19.
		for (int i = 0; i < this.mLstSelectPayLines.Count; i++)
		{
			if ((i + 1) % 2 == 1)
			{
				this.mLstSelectPayLines[i].GetComponent<ButtonLineScript>().Select(true);
				this.mLineActive[i] = true;
			}
		}
		this.gameplay.OnSelectLineDone(this.mLineActive);
	}
	public void SellectAllLine()
	{
		if (this.gameplay == null)
		{
			return;
		}
		if (this.gameplay.IsOnFreeTurn())
		{
			this.ShowToastMessage("Đang trong lượt quay miễn phí, không được thay đổi line");
			return;
		}
		int index = 0;
		using (List<GameObject>.Enumerator enumerator = this.mLstSelectPayLines.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				button.GetComponent<ButtonLineScript>().Select(true);
				this.mLineActive[index] = true;
				index++;
			}
		}
		this.gameplay.OnSelectLineDone(this.mLineActive);
	}
	public void UnSelectAllLine()
	{
		if (this.gameplay == null)
		{
			return;
		}
		if (this.gameplay.IsOnFreeTurn())
		{
			this.ShowToastMessage("Đang trong lượt quay miễn phí, không được thay đổi line");
			return;
		}
		int index = 0;
		using (List<GameObject>.Enumerator enumerator = this.mLstSelectPayLines.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject button = enumerator.Current;
				button.GetComponent<ButtonLineScript>().Select(false);
				this.mLineActive[index] = false;
				index++;
			}
		}
		this.gameplay.OnSelectLineDone(this.mLineActive);
	}
}
