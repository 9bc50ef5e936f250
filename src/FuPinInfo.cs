/*
 * Describes a purchasable plan: FuPinStruct holds its name, description and scaled price, while
 * FuPinCellInfo tracks ownership, an expiry day and a purchase count. Name, description and price
 * are fetched from LgManager by GoodsId on every call. Save and Open round-trip the mutable state
 * as XML attributes.
 */
using UnityEngine;
using System.Xml;

public struct FuPinStruct{
	
	public string name;
	
	private long price;
	public string des;
	
	public FuPinStruct(string _name, long _price, string _des)
	{
		name = _name;
		price = _price;
		des = _des;
	}
	public long Price()
	{
		// The stored price is in units of 10,000,000, so a price of 5 returns 50,000,000.
		return price * 10000000;
	}
}

public class FuPinCellInfo : CellDataInfo {

	public FuPinCellInfo (int goodid)
	{
        GoodsId = goodid;
	}

	//当前的期限 使用Day 来代表日期;
	public int EndTime
	{
		get;
		set;
	}
    /// <summary>
    /// Number of times the plan has been started; BeginFuPin increments it.
    /// </summary>
    private TempDatainfo fupincount = new TempDatainfo(389);
	//是否已经持有了
	public bool IsOwn
	{
		get;
		set;
	}

	public int GoodsId
	{
		get;
		set;
	}
	


	public long GetFuPinCount()
	{
        return fupincount.GetShowValue();
	}


	//投资计划
	public void BeginFuPin()
	{
		IsOwn = true;
        // Does not set EndTime; that is left to the caller.
        fupincount.ChangeValue(1);
	}

	//是否已经到期
	public bool IsOut()
	{
		// Expired only after EndTime has passed, so the plan is still valid on the EndTime day
		// itself.
		return EndTime < Game.GameDataManager.Day;
	}

    public static FuPinStruct GetFuPinStruct(int nid)
    {
        return LgManager.GetFuPinInfo(nid);
    }

    FuPinStruct GetInfo()
    {
        return GetFuPinStruct(GoodsId);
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
        return GetInfo().Price();
	}

    public string Save()
    {
        string xmlinfo = string.Format("goodsid=\"{0}\"  isown=\"{1}\" endtime=\"{2}\" fupincount=\"{3}\"  "
            , GoodsId, IsOwn ? 1 : 0, EndTime, GetFuPinCount());

        string conxml = string.Empty;

        string xml = string.Format("<fupininfo {0}>\n{1}\n</fupininfo>", xmlinfo, conxml);
        return xml;

    }

    public void Open(XmlElement dataelm)
    {
        // Unlike the other types' Open methods, this one also restores GoodsId from the XML.
        GoodsId  = int.Parse(dataelm.GetAttribute("goodsid"));
        IsOwn = int.Parse(dataelm.GetAttribute("isown")) == 1;
        EndTime = int.Parse(dataelm.GetAttribute("endtime"));

        fupincount.SetValue(long.Parse(dataelm.GetAttribute("fupincount")));
    }
}
