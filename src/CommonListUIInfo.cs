/*
 * Bundles the settings for a list view: its title, TitelType columns, CellDataInfo rows, single
 * and multi-select handlers, a back action, and context fields.
 */
using System.Collections.Generic;
using UnityEngine;

public struct CommonListUIInfo
{
    public string title;
    public List<TitelType> titleList;
    public List<CellDataInfo> cellDataInfoList;
    public MyClickCellDelegate onClickDelegate;
    public MyMulCellDelegate onMulClickDelegate;
    public CommonClickEvent backEvent;
    public bool isCanMulSel;
    public PeoType peotype;
    public FuncType functype;
    public KeShiCellInfo keshiinfo;
}
