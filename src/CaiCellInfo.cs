using UnityEngine;

/// <summary>
/// A recipe of a canteen cuisine; CaiPuUI sets UnlockLvl to 0 when it is owned, otherwise to the
/// cuisine level that unlocks it.
/// </summary>
public class CaiCellInfo : CellDataInfo
{
    private CaiType type;

    public CaiCellInfo(CaiType _type)
    {
        type = _type;
    }

    public int UnlockLvl
    {
        get;
        set;
    }

    CaiStructinfo GetInfo()
    {
        return LgManager.GetCaiInfo(type);
    }

    public override string GetName()
    {
        return GetInfo().name;
    }

    public string GetDes()
    {
        return GetInfo().des;
    }
}
