using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Line chart of a department's daily treatment rate (x = day of the month, y = rate in percent).
/// Keeps the points and places them in its rect against the axes; drawing is left to the engine.
/// </summary>
public class LineChat : MonoBehaviour
{
    // 坐标轴范围：一个月30天，0-100%
    public Vector2 axleMinValue = new Vector2(0, 0);
    public Vector2 axleMaxValue = new Vector2(29, 100);

    protected List<Vector2> points = new List<Vector2>();
    protected List<Vector2> pointPos = new List<Vector2>();

    /// <summary>
    /// The data points as given.
    /// </summary>
    public List<Vector2> Points
    {
        get { return points; }
    }

    /// <summary>
    /// Each point's place in the chart's rect, in local coordinates.
    /// </summary>
    public List<Vector2> PointPos
    {
        get { return pointPos; }
    }

    public virtual void Clear()
    {
        points.Clear();
        pointPos.Clear();
    }

    public void AddDatas(Vector2[] datas)
    {
        Rect rect = GetComponent<RectTransform>().rect;
        for (int i = 0; i < datas.Length; i++)
        {
            points.Add(datas[i]);
            pointPos.Add(new Vector2(rect.x + Scale(datas[i].x, axleMinValue.x, axleMaxValue.x) * rect.width,
                rect.y + Scale(datas[i].y, axleMinValue.y, axleMaxValue.y) * rect.height));
        }
    }

    // 值在轴上的比例，0 为起点，1 为终点
    protected static float Scale(float value, float min, float max)
    {
        if (max == min)
        {
            return 0f;
        }
        return (value - min) / (max - min);
    }
}
