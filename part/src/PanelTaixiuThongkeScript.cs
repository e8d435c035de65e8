/*
 * Draws a tai/xiu result history as two dot grids, each with Tài and Xỉu counts. A result counts
 * as Tài when the sum of its digits is 11 or more, and as Xỉu otherwise. SetData draws each result
 * in order, four per column, into goBoxThongke. It then calls SetThongke1, which groups runs of
 * same-side results into columns into goBoxThongke1. AddResult appends a value, keeps at most 100,
 * destroys every cell tracked in goes and redraws both grids from the stored list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelTaixiuThongkeScript : PopupBase
{
    public GameObject goBoxThongke;
    public GameObject goBoxThongke1;

    private int ROW = 4;

    private int TAI = 1;

    private int XIU = 2;

    /// <summary>
    /// Stored history that SetData replaces and AddResult appends to and redraws from.
    /// </summary>
    private List<long> values = new List<long>();

    /// <summary>
    /// Every cell created by either grid, so AddResult can destroy them all before a redraw.
    /// </summary>
    private List<GameObject> goes = new List<GameObject>();

    public void ButtonCloseClick()
    {
        ClosePopup();
    }

    public void SetThongke1(List<long> lstLong)
    {
        // Starts a new column when the side changes or when the current column already has ROW
        // items. For example, digit sums 12,13,15,11,14,8 give columns [12,13,15,11], [14] and
        // [8].
        List<List<long>> columns = new List<List<long>>();
        foreach (long item in lstLong)
        {
            if (columns.Count == 0)
            {
                List<long> newColumn = new List<long>();
                newColumn.Add(item);
                columns.Add(newColumn);
            }
            else
            {
                List<long> lastColumn = columns[columns.Count - 1];
                if (GetType(item) == GetType(lastColumn))
                {
                    if (lastColumn.Count >= ROW)
                    {
                        List<long> newColumn = new List<long>();
                        newColumn.Add(item);
                        columns.Add(newColumn);
                    }
                    else
                    {
                        lastColumn.Add(item);
                    }
                }
                else
                {
                    List<long> newColumn = new List<long>();
                    newColumn.Add(item);
                    columns.Add(newColumn);
                }
            }
        }
        int firstIndex = 0;
        // Keeps only the last 25 columns, so 30 columns start drawing at index 5.
        if (columns.Count >= 25)
        {
            firstIndex = columns.Count - 25;
        }
        float startX = 15f;
        float startY = 15f;
        float x = startX;
        float y = startY;
        float cellWidth = 30f;
        float cellHeight = 30f;
        int countXiu = 0;
        int countTai = 0;
        for (int i = firstIndex; i < columns.Count; i++)
        {
            List<long> column = columns[i];
            for (int j = 0; j < column.Count; j++)
            {
                GameObject goItem = NGUITools.AddChild(goBoxThongke1, (GameObject)Resources.Load("TaixiuHistory2", typeof(Object)));
                // Steps down before placing each cell, so the first cell of a column sits at y =
                // -15.
                y -= cellWidth;
                goItem.transform.localPosition = new Vector2(x, y);
                goItem.name = "TaixiuHistory";
                goes.Add(goItem);
                TaiuxiuHistoryScript itemScript = goItem.GetComponent<TaiuxiuHistoryScript>();
                // Both calls get the raw result value cast to int, not its digit sum.
                itemScript.SetTai((int)column[j]);
                itemScript.SetPoint((int)column[j]);
                if (GetPoint(column[j]) >= 11)
                {
                    countTai++;
                }
                else
                {
                    countXiu++;
                }
            }
            x += cellWidth;
            y = startY;
        }
        Transform labelTai = transform.Find("Box/LabelTai1/Label");
        Transform labelXiu = transform.Find("Box/LabelXiu1/Label");
        labelTai.GetComponent<UILabel>().text = "Tài " + countTai;
        labelXiu.GetComponent<UILabel>().text = "Xỉu " + countXiu;
    }

    private int GetType(long v)
    {
        if (GetPoint(v) >= 11)
        {
            return TAI;
        }
        return XIU;
    }

    /// <summary>
    /// Reads only the first item, which is safe because every column is created holding one item.
    /// </summary>
    private int GetType(List<long> l)
    {
        if (GetPoint(l[0]) >= 11)
        {
            return TAI;
        }
        return XIU;
    }

    /// <summary>
    /// Adds the ones, tens and hundreds digits, so 456 gives 6 + 5 + 4 = 15, which is Tài.
    /// </summary>
    protected long GetPoint(long point)
    {
        long rest = point;
        long ones = rest % 10;
        rest /= 10;
        long tens = rest % 10;
        long hundreds = rest / 10;
        return ones + tens + hundreds;
    }

    public void SetData(List<long> lstLong)
    {
        values = lstLong;
        float startX = 15f;
        float startY = 15f;
        float x = startX;
        float y = startY;
        float cellWidth = 30f;
        float cellHeight = 30f;
        int row = 0;
        int countXiu = 0;
        for (int i = 0; i < lstLong.Count; i++)
        {
            GameObject goItem = NGUITools.AddChild(goBoxThongke, (GameObject)Resources.Load("TaixiuHistory2", typeof(Object)));
            goItem.name = "TaixiuHistory";
            goes.Add(goItem);
            if (row < 4)
            {
                y -= cellWidth;
            }
            goItem.transform.localPosition = new Vector2(x, y);
            // Only Xỉu cells change sprite, so Tài cells keep the prefab's own sprite.
            if (GetPoint(lstLong[i]) < 11)
            {
                goItem.GetComponent<UISprite>().spriteName = "DotXiu";
                countXiu++;
            }
            row++;
            // After four cells, moves one column right and back to the top.
            if (row == 4)
            {
                row = 0;
                x += cellWidth;
                y = startY;
            }
        }
        Transform labelTai = transform.Find("Box/LabelTai/Label");
        Transform labelXiu = transform.Find("Box/LabelXiu/Label");
        // Tài is every result not counted as Xỉu.
        labelTai.GetComponent<UILabel>().text = "Tài " + (lstLong.Count - countXiu);
        labelXiu.GetComponent<UILabel>().text = "Xỉu " + countXiu;
        SetThongke1(lstLong);
    }

    public void AddResult(long value)
    {
        values.Add(value);
        // Drops the oldest result so the history holds at most 100 values.
        if (values.Count > 100)
        {
            values.RemoveAt(0);
        }
        foreach (GameObject go in goes)
        {
            Object.Destroy(go);
        }
        // Cleared before SetData, which adds every new cell to this list again.
        goes = new List<GameObject>();
        SetData(values);
    }
}
