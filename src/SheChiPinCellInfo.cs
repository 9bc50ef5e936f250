using UnityEngine;

public struct SheChiPinStruct
{
    public string name;
    public long price;
    public string des;

    public SheChiPinStruct(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }
}

/// <summary>
/// A luxury item; its id is 100 * SheChiType + its index in that kind. Ownership is kept by
/// SheChiPinManager, which also saves it.
/// </summary>
public class SheChiPinCellInfo : CellDataInfo
{
    public SheChiPinCellInfo(int goodsid)
    {
        GoodsId = goodsid;
    }

    public int GoodsId
    {
        get;
        private set;
    }

    //是否已经持有了
    public bool IsOwn
    {
        get;
        set;
    }

    public static SheChiPinStruct GetSheChiPinStruct(int nid)
    {
        return LgManager.GetSheChiPinInfo(nid);
    }

    SheChiPinStruct GetInfo()
    {
        return GetSheChiPinStruct(GoodsId);
    }

    public override string GetName()
    {
        return GetInfo().name;
    }

    public string GetDes()
    {
        return GetInfo().des;
    }

    public long GetPrice()
    {
        return GetInfo().price;
    }
}
