using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stock price chart: rate points (x = day index, y = percent over the base price) with buy and
/// sell marks and the axis labels. GuPiaoPriceUI sets the y axis range before adding the points.
/// </summary>
public class LineChatChaoGu : LineChat
{
    private List<string> xTitles = new List<string>();
    private List<string> yTitles = new List<string>();
    private List<Vector2> xTitlePos = new List<Vector2>();
    private List<Vector2> yTitlePos = new List<Vector2>();
    private List<int> buyList = new List<int>();
    private List<int> sellList = new List<int>();

    void Awake()
    {
        // x 轴为最多101天的历史，y 轴由 GuPiaoPriceUI 设置
        axleMaxValue.x = 100;
    }

    public List<string> XTitles
    {
        get { return xTitles; }
    }

    public List<string> YTitles
    {
        get { return yTitles; }
    }

    public List<Vector2> XTitlePos
    {
        get { return xTitlePos; }
    }

    public List<Vector2> YTitlePos
    {
        get { return yTitlePos; }
    }

    /// <summary>
    /// 1 marks a point where stock was bought, 0 none; same order as Points.
    /// </summary>
    public List<int> BuyList
    {
        get { return buyList; }
    }

    public List<int> SellList
    {
        get { return sellList; }
    }

    /// <summary>
    /// Date labels spread evenly along the x axis, value labels evenly up the y axis.
    /// </summary>
    public void UpdateTitle(List<string> xlist, List<string> ylist)
    {
        Rect rect = GetComponent<RectTransform>().rect;
        xTitles.Clear();
        xTitlePos.Clear();
        yTitles.Clear();
        yTitlePos.Clear();
        for (int i = 0; i < xlist.Count; i++)
        {
            xTitles.Add(xlist[i]);
            xTitlePos.Add(new Vector2(rect.x + Step(i, xlist.Count) * rect.width, rect.y));
        }
        for (int i = 0; i < ylist.Count; i++)
        {
            yTitles.Add(ylist[i]);
            yTitlePos.Add(new Vector2(rect.x, rect.y + Step(i, ylist.Count) * rect.height));
        }
    }

    /// <summary>
    /// Clears the points and marks; the labels stay, since UpdateTitle runs just before it.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        buyList.Clear();
        sellList.Clear();
    }

    public void AddDatas(Vector2[] datas, List<int> buylist, List<int> selllist)
    {
        AddDatas(datas);
        buyList.AddRange(buylist);
        sellList.AddRange(selllist);
    }

    static float Step(int index, int count)
    {
        if (count < 2)
        {
            return 0f;
        }
        return (float)index / (count - 1);
    }
}
