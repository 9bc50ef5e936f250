/*
 * Base type for list entries: subclasses override GetName and DailySettlement, and IsSelected
 * holds per-entry selection state.
 */
using UnityEngine;

public class CellDataInfo  {

	public CellDataInfo ()
	{
	}

    //获取产品的名称
    public virtual string GetName()
    {
        // Placeholder name for subclasses that do not override GetName.
        return "XXX";
    }

    //数据每日结算
    public virtual void DailySettlement()
    {

    }

    public bool IsSelected
    {
        get;
        set;
    }

}
