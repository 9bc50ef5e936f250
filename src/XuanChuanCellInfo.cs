/*
 * The campaign's fixed data (name, text, price, length in days, rate and icon) comes from
 * LgManager by type as a XuanChuanStruct, and each getter of XuanChuanCellInfo fetches it anew
 * rather than keeping a copy. The only changing state is the days left, held in a TempDatainfo:
 * BeginXuanChuan adds a full campaign length, each DailySettlement takes one day off, and a
 * campaign is running while Time() is above 0. Save writes the type and the days left; Open
 * restores only the days, so the object must already be built with the matching type.
 */
using UnityEngine;
using System.Xml;

public struct XuanChuanStruct
{
    public string name;
    public string des;
    public long price;
    //持续天数
    public int days;
    //病人增加的比例，0.1 为 +10%
    public float rate;
    public string icon;

    public XuanChuanStruct(string _name, string _des, long _price, int _days, float _rate, string _icon)
    {
        name = _name;
        des = _des;
        price = _price;
        days = _days;
        rate = _rate;
        icon = _icon;
    }
}

/// <summary>
/// A publicity campaign; while days are left it adds its rate to the daily patient inflow. The
/// days left are saved to XML.
/// </summary>
public class XuanChuanCellInfo : CellDataInfo
{
    private TempDatainfo time = new TempDatainfo(613);

    public XuanChuanCellInfo(XuanChuanType type)
    {
        XuanChuantype = type;
    }

    public XuanChuanType XuanChuantype
    {
        get;
        private set;
    }

    XuanChuanStruct GetInfo()
    {
        return LgManager.GetXuanChuanInfo(XuanChuantype);
    }

    //剩余天数，大于0表示正在宣传
    public long Time()
    {
        return time.GetShowValue();
    }

    public float GetAddBuffRate()
    {
        return GetInfo().rate;
    }

    public int GetNeedXuanChuanTime()
    {
        return GetInfo().days;
    }

    public long Price()
    {
        return GetInfo().price;
    }

    public string GetDes()
    {
        return GetInfo().des;
    }

    public override string GetName()
    {
        return GetInfo().name;
    }

    public string GetIconFile()
    {
        return GetInfo().icon;
    }

    //开始宣传，正在宣传时天数累加
    public void BeginXuanChuan()
    {
        // Starting again while a campaign runs stacks the days rather than restarting them: with 3
        // days left and a 10-day campaign, 13 days remain.
        time.ChangeValue(GetNeedXuanChuanTime());
    }

    public override void DailySettlement()
    {
        // The count stops at 0, so an ended campaign never goes negative however many settlements
        // pass.
        if (0 < Time())
        {
            time.ChangeValue(-1);
        }
    }

    public string Save()
    {
        return string.Format("<xuanchuan type=\"{0}\" time=\"{1}\" />", (int)XuanChuantype, Time());
    }

    public void Open(XmlElement dataelm)
    {
        // Only the days are read back; the type attribute that Save writes is not read here, so
        // the type comes from the constructor.
        time.SetValue(long.Parse(dataelm.GetAttribute("time")));
    }
}
