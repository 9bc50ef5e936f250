/*
 * Draws a vertical list on a Unity ScrollRect by placing pooled cells only at rows that fall
 * within the viewport, reusing them as the list scrolls. UpdateShow stores the data, sizes the
 * content in InitData, then redraws, and each scroll event redraws through
 * OnScrollRectValueChange. A redraw marks every pooled cell unused, then walks rows from an
 * estimated first visible index, giving each row a cell, its data, a position and a call to
 * onUpdateDelegate. InitInfo must run first so the row height, spacing and top offset are set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ScroViewList : MonoBehaviour {
    public MyUpdateCellDelegate onUpdateDelegate;
    public MyClickCellDelegate onClickDelegate;
    public MyClickCellDelegate2 onClickDelegate2;
    [SerializeField]
    private ScroViewCell cellPrefab;
    RectTransform _scroviewRect;
    RectTransform _contentRect;
    ScrollRect scrollRect;
    protected List<ScroViewCell> cellList = new List<ScroViewCell>();
    List<CellDataInfo> __tempDataInfoList = new List<CellDataInfo>();
    /// <summary>
    /// Appends every pooled cell, used or not, to the caller's list without clearing it.
    /// </summary>
    public void GetCellList(List<ScroViewCell> templist) {
        for (int i = 0; i < cellList.Count; i++) {
            templist.Add(cellList[i]);
        }

    }
    public ScroViewCell GetCellPrefab() {
        return cellPrefab; ;
    }
    /// <summary>
    /// 每行之间等行距离
    /// </summary>
    public int SpaceRow { get; set; }
    // 每行数据（无所谓是列还是行的内容）每行总的高度
    public float CellSizeH { get; set; }
    // 开始的位置
    public int StartY { get; set; }

    public void InitInfo() {
        // Row height comes from the prefab's RectTransform, so every row has the same height.
        CellSizeH = cellPrefab.transform.GetComponent<RectTransform>().rect.height;
        SpaceRow = 20; StartY = 15;
    }

    ScrollRect GetScrollRect() {
        if (!scrollRect) {
            scrollRect = GetComponent<ScrollRect>();
            _scroviewRect = scrollRect.GetComponent<RectTransform>();
            _contentRect = scrollRect.content.GetComponent<RectTransform>();

            // Registered only once, because later calls find scrollRect already cached.
            scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
        }
        return scrollRect;
    }

    void OnScrollRectValueChange(Vector2 vect) {
        float y = _contentRect.anchoredPosition.y;
        UpdateScroView(y);
    }
    /// <summary>
    /// Returns the first unused pooled cell, or creates one under the content at unit scale and
    /// adds it to the pool.
    /// </summary>
    ScroViewCell Getcell() {
        ScroViewCell cell = null;
        for (int i = 0; i < cellList.Count; i++) {
            if (!cellList[i].IsUse) {
                cell = cellList[i];
                return cell; ;
            }
        }

        cell = GameObject.Instantiate(cellPrefab);
        cell.Scroviewlist = this;
        cell.transform.SetParent(GetScrollRect().content.transform);
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        cellList.Add(cell);
        return cell;
    }

    /// <summary>
    /// 获取cell
    /// </summary>
    /// <returns></returns>
    ScroViewCell GetCell() {
        for (int i = 0; i < cellList.Count; i++) {
            ScroViewCell cell = cellList[i];
            if (!cell.IsUse) {
                return cell;
            }
        }
        ScroViewCell newCell = GameObject.Instantiate(cellPrefab);
        newCell.transform.SetParent(GetScrollRect().content.transform);
        newCell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        newCell.IsUse = false;
        newCell.Scroviewlist = this;
        cellList.Add(newCell);
        return newCell;
    }

    public void HideAllCell() {
        for (int i = 0; i < cellList.Count; i++) {
            ScroViewCell cell = cellList[i];
            cell.IsUse = false;
        }
    }
    /// <summary>
    /// 强制刷新
    /// </summary>
    public void DireUpdate() {
        OnScrollRectValueChange(Vector2.zero);
    }
    public void UpdateScroView(float y) {
        // Releasing every cell first lets cells from rows that scrolled away be reused below.
        HideAllCell();
        //单行排列获取 y 的上下开始坐标，然后根据cell行起始坐标
        float starY1 = -y;  // 滚动条相对于 容器y轴数据 上部的坐标
        float height = _scroviewRect.rect.height;
        // Content coordinates grow negative downward; with y=300 and a viewport height of 500, the
        // visible band runs from -300 to -800.
        float starY2 = starY1 - height; // 滚动条相对于 容器y轴数据 ，下面的坐标
                                        //显示cell
        int dataCount = __tempDataInfoList.Count;//row 数量
        // With StartY=15, CellSizeH=80, SpaceRow=20 and y=300, (285/100) truncates to 2, minus 1
        // gives row 1, one row early so a partly visible row is drawn. On empty data the clamps
        // give 0 and the loop does not run.
        int firstRowIndex = (int)((y - StartY) / (CellSizeH + SpaceRow)) - 1;
        firstRowIndex = Mathf.Min(firstRowIndex, dataCount - 1);
        firstRowIndex = Mathf.Max(firstRowIndex, 0);
        float x = 0;
        // 获取 first
        // 开始创建
        for (int i = firstRowIndex; i < dataCount; i++) {
            // Row 1 has its top at -15-100=-115; rows stop once a top is below the viewport
            // bottom, so with -800 row 8 (-815) ends the loop.
            float tempStartY = -StartY - (CellSizeH + SpaceRow) * i;
            if (tempStartY < starY2) {
                break;
            }
            ScroViewCell cell = Getcell();
            cell.IsUse = true;
            cell.CellData = __tempDataInfoList[i];
            if (onUpdateDelegate != null) {
                onUpdateDelegate(cell, cell.CellData);
            }
            RectTransform rect = cell.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(x, tempStartY);
        }

    }

    /// <summary>
    /// 初始化并显示数据
    /// </summary>
    /// <param name="dataInfoList">数据包</param>
    /// <param name="isReset">是否重置到默认位置</param>
    public void UpdateShow(List<CellDataInfo> dataInfoList, bool isReset = true) {
        //初始化滚动区域，即 content
        InitData(dataInfoList);
        //是否重置位置
        if (isReset) {
            // (0,1) is the top of the scroll range.
            GetScrollRect().normalizedPosition = new Vector2(0, 1);
            OnScrollRectValueChange(Vector2.zero);
        } else {
            OnScrollRectValueChange(Vector2.zero);
        }

    }


    /// <summary>
    /// 初始化content大小，以及cell位置
    /// </summary>
    /// <param name="dataInfoList"></param>
    void InitData(List<CellDataInfo> dataInfoList) {
        // The list reference is kept, not copied, so later changes to it appear on the next
        // redraw.
        this.__tempDataInfoList = dataInfoList;
        int dataCount = dataInfoList.Count;
        // Ten rows give 15+10*100=1015, and the height is never less than the viewport's.
        float sizeH = StartY + dataCount * (CellSizeH + SpaceRow);
        sizeH = Mathf.Max(sizeH, GetScrollRect().GetComponent<RectTransform>().rect.height);
        _contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeH);
        // Rebuilding now makes the new height take effect before the redraw that follows.
        LayoutRebuilder.ForceRebuildLayoutImmediate(_contentRect);
    }

    #region private function

    #endregion
}
