using System.Collections.Generic;
using UnityEngine;

public class PanelTaixiuThongkeScript : PopupBase
{
    public GameObject goBoxThongke;
    public GameObject goBoxThongke1;

    private int ROW = 4;

    private int TAI = 1;

    private int XIU = 2;

    private List<long> values = new List<long>();

    private List<GameObject> goes = new List<GameObject>();

    public void ButtonCloseClick()
    {
        ClosePopup();
    }

    public void SetThongke1(List<long> lstLong)
    {
        List<List<long>> list = new List<List<long>>();
        long num = 0L;
        foreach (long item in lstLong)
        {
            if (list.Count == 0)
            {
                List<long> list2 = new List<long>();
                list2.Add(item);
                list.Add(list2);
            }
            else
            {
                List<long> list3 = list[list.Count - 1];
                // A result extends the last column only while it has the same Tài/Xỉu type and
                // fewer than ROW items, so a long streak wraps into several columns.
                if (GetType(item) == GetType(list3))
                {
                    if (list3.Count >= ROW)
                    {
                        List<long> list4 = new List<long>();
                        list4.Add(item);
                        list.Add(list4);
                    }
                    else
                    {
                        list3.Add(item);
                    }
                }
                else
                {
                    List<long> list5 = new List<long>();
                    list5.Add(item);
                    list.Add(list5);
                }
            }
        }
        int num2 = 0;
        // Only the newest 25 columns are drawn, and the totals below count only those drawn
        // results, so they can differ from the dot-grid totals.
        if (list.Count >= 25)
        {
            num2 = list.Count - 25;
        }
        float num3 = 15f;
        float num4 = 15f;
        float num5 = num3;
        float num6 = num4;
        float num7 = 30f;
        float num8 = 30f;
        int num9 = 0;
        int num10 = 0;
        for (int i = num2; i < list.Count; i++)
        {
            List<long> list6 = list[i];
            for (int j = 0; j < list6.Count; j++)
            {
                GameObject gameObject = NGUITools.AddChild(goBoxThongke1, (GameObject)Resources.Load("TaixiuHistory2", typeof(Object)));
                // Y steps down before placing, so a column's first item sits at 15 - 30 = -15.
                num6 -= num7;
                gameObject.transform.localPosition = new Vector2(num5, num6);
                gameObject.name = "TaixiuHistory";
                goes.Add(gameObject);
                TaiuxiuHistoryScript component = gameObject.GetComponent<TaiuxiuHistoryScript>();
                component.SetTai((int)list6[j]);
                component.SetPoint((int)list6[j]);
                if (GetPoint(list6[j]) >= 11)
                {
                    num10++;
                }
                else
                {
                    num9++;
                }
            }
            num5 += num7;
            num6 = num4;
        }
        Transform transform = base.transform.Find("Box/LabelTai1/Label");
        Transform transform2 = base.transform.Find("Box/LabelXiu1/Label");
        transform.GetComponent<UILabel>().text = "Tài " + num10;
        transform2.GetComponent<UILabel>().text = "Xỉu " + num9;
    }

    private int GetType(long v)
    {
        if (GetPoint(v) >= 11)
        {
            return TAI;
        }
        return XIU;
    }

    private int GetType(List<long> l)
    {
        // Columns are always created holding one item, so l[0] exists.
        if (GetPoint(l[0]) >= 11)
        {
            return TAI;
        }
        return XIU;
    }

    protected long GetPoint(long point)
    {
        long num = point;
        // Sums the three decimal digits of the result, for example 345 gives 5 + 4 + 3 = 12, which
        // counts as Tài since it is 11 or more.
        long num2 = num % 10;
        num /= 10;
        long num3 = num % 10;
        long num4 = num / 10;
        return num2 + num3 + num4;
    }

    public void SetData(List<long> lstLong)
    {
        values = lstLong;
        float num = 15f;
        float num2 = 15f;
        float num3 = num;
        float num4 = num2;
        float num5 = 30f;
        float num6 = 30f;
        int num7 = 0;
        int num8 = 0;
        for (int i = 0; i < lstLong.Count; i++)
        {
            GameObject gameObject = NGUITools.AddChild(goBoxThongke, (GameObject)Resources.Load("TaixiuHistory2", typeof(Object)));
            gameObject.name = "TaixiuHistory";
            goes.Add(gameObject);
            // Dots fill columns of 4 top to bottom, then move 30 to the right.
            if (num7 < 4)
            {
                num4 -= num5;
            }
            gameObject.transform.localPosition = new Vector2(num3, num4);
            if (GetPoint(lstLong[i]) < 11)
            {
                gameObject.GetComponent<UISprite>().spriteName = "DotXiu";
                num8++;
            }
            num7++;
            if (num7 == 4)
            {
                num7 = 0;
                num3 += num5;
                num4 = num2;
            }
        }
        Transform transform = base.transform.Find("Box/LabelTai/Label");
        Transform transform2 = base.transform.Find("Box/LabelXiu/Label");
        // Tài is derived as every result that is not Xỉu.
        transform.GetComponent<UILabel>().text = "Tài " + (lstLong.Count - num8);
        transform2.GetComponent<UILabel>().text = "Xỉu " + num8;
        SetThongke1(lstLong);
    }

    public void AddResult(long value)
    {
        values.Add(value);
        // Keeps only the latest 100 results by dropping the oldest.
        if (values.Count > 100)
        {
            values.RemoveAt(0);
        }
        // Both grids share goes, so clearing it here removes every spawned object before SetData
        // redraws all of them.
        foreach (GameObject go in goes)
        {
            Object.Destroy(go);
        }
        goes = new List<GameObject>();
        SetData(values);
    }
}
