/*
 * Keeps the recruitment state of one staff type: the days left in a drive and the résumés gathered
 * so far. BeginZhaoPin adds ten days for each drive bought. Each DailySettlement while days remain
 * takes one day off and adds 1 or 2 new PeopleInfo applicants, never beyond ten résumés; the UI
 * lists them with GetZhaoPingList and takes one out with RemovePeople. Save writes the counters as
 * attributes and each résumé as a child element, and Open rebuilds the whole state from that
 * element, replacing any résumés already held.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// Recruitment pool of one department for one staff type. While a drive runs (Time() &gt; 0) each
/// daily settlement counts one day down and brings 1 or 2 new applicants, up to
/// GetZhaopinSaveCount() résumés. Saved with the attributes type (ZhaoPingType) and peotype that
/// KeShiCellInfo.Open reads back.
/// </summary>
public class ZhaoPinInfo : CellDataInfo
{
    /// <summary>
    /// Chooses the cost of a drive and is saved as the type attribute; it is a separate enum from
    /// the ZhaoPinType property below.
    /// </summary>
    private ZhaoPingType zhaopingType;
    //剩余招聘天数
    private int time = 0;
    //简历
    private List<PeopleInfo> peopleList = new List<PeopleInfo>();

    public ZhaoPinInfo(PeoType peotype, ZhaoPingType type)
    {
        ZhaoPinPeoType = peotype;
        zhaopingType = type;
    }

    public PeoType ZhaoPinPeoType { get; private set; }

    public ZhaoPinType ZhaoPinType
    {
        get
        {
            return ZhaoPinType.ZhaoPinType_PeoType;
        }
    }

    public override string GetName()
    {
        return LgManager.GetPeoTypeStr(ZhaoPinPeoType);
    }

    //一次招聘的费用
    public static long GetZPCost(ZhaoPingType type)
    {
        return 20000;
    }

    /// <summary>
    /// The long cost from GetZPCost is narrowed to int here.
    /// </summary>
    public int GetCost()
    {
        return (int)GetZPCost(zhaopingType);
    }

    //一次招聘持续的天数
    public static int GetContinueTime()
    {
        return 10;
    }

    //最多保存的简历数
    public static int GetZhaopinSaveCount()
    {
        return 10;
    }

    /// <summary>
    /// Drives stack: with 4 days left, num 2 adds 2 * 10 and leaves 24 days.
    /// </summary>
    public void BeginZhaoPin(int num)
    {
        time += GetContinueTime() * num;
    }

    public int Time()
    {
        return time;
    }

    public int GetCurPeopleCount()
    {
        return peopleList.Count;
    }

    public void GetZhaoPingList(List<CellDataInfo> list)
    {
        for (int i = 0; i < peopleList.Count; i++)
        {
            list.Add(peopleList[i]);
        }
    }

    //有简历或者正在招聘
    public bool IsHaveData()
    {
        // True as soon as a drive starts, even before any résumé has arrived, and still true after
        // it ends while résumés remain.
        return 0 < peopleList.Count || 0 < time;
    }

    /// <summary>
    /// Matches by reference; a person not in the list leaves it unchanged.
    /// </summary>
    public void RemovePeople(PeopleInfo people)
    {
        peopleList.Remove(people);
    }

    public void DailySettlement(KeShiCellInfo keshi)
    {
        if (time <= 0)
        {
            return;
        }
        time--;
        // The int overload of Random.Range excludes its upper end, so num is 1 or 2.
        int num = Random.Range(1, 3);
        // The cap is checked on each pass: with 9 résumés and num 2 only one is added, and at 10
        // the day still counts down but no one arrives.
        for (int i = 0; i < num && peopleList.Count < GetZhaopinSaveCount(); i++)
        {
            peopleList.Add(new PeopleInfo(ZhaoPinPeoType));
        }
    }

    public string Save()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < peopleList.Count; i++)
        {
            // Each résumé becomes one child element, which Open reads back through
            // PeopleInfo.Open.
            sb.Append(peopleList[i].Save() + "\n");
        }
        string xml = string.Format("<zhaopininfo type=\"{0}\" peotype=\"{1}\" time=\"{2}\">\n{3}</zhaopininfo>",
            (int)zhaopingType, (int)ZhaoPinPeoType, time, sb.ToString());
        return xml;
    }

    public void Open(XmlElement dataelm)
    {
        zhaopingType = (ZhaoPingType)int.Parse(dataelm.GetAttribute("type"));
        ZhaoPinPeoType = (PeoType)int.Parse(dataelm.GetAttribute("peotype"));
        time = int.Parse(dataelm.GetAttribute("time"));
        // Clearing first makes Open replace the résumés rather than add to them; each child
        // element is read as one PeopleInfo.
        peopleList.Clear();
        foreach (XmlElement elm in dataelm.ChildNodes)
        {
            PeopleInfo people = new PeopleInfo();
            people.Open(elm);
            peopleList.Add(people);
        }
    }
}
