/*
 * Reads the lg XML resource on first use and answers lookups from it. The root's children are
 * sorted by element name: text and event entries are keyed by integer id, format and list entries
 * by name. List entries keep their child elements in order, so an enum value or index selects an
 * item by position. Every public getter goes through Load, either directly or through GetList or
 * GetFormat. Text and event lookups log and return empty for an unknown id, while list and format
 * lookups throw on an unknown name or an index out of range.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Name of a stock, as read from the text table.
/// </summary>
public struct GuPiaoStruct
{
    public string name;

    public GuPiaoStruct(string _name)
    {
        name = _name;
    }
}

/// <summary>
/// The game's text table: UI texts by id, event texts, and the item data (departments, ranks,
/// luxuries, charity plans, stocks, campaigns, cuisines, dishes). Read once from Resources/lg.xml.
/// </summary>
public static class LgManager
{
    /// <summary>
    /// texts doubles as the loaded flag. It is assigned only after LoadXml returns, so a parse
    /// failure leaves it null and the next call tries again.
    /// </summary>
    private static Dictionary<int, string> texts;
    private static Dictionary<int, string> eventTexts;
    private static Dictionary<string, string> formats;
    private static Dictionary<string, List<XmlElement>> lists;

    //读取文字表
    private static void Load()
    {
        if (texts != null)
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("lg").text);

        texts = new Dictionary<int, string>();
        eventTexts = new Dictionary<int, string>();
        formats = new Dictionary<string, string>();
        lists = new Dictionary<string, List<XmlElement>>();
        // Comments and whitespace nodes fail the cast and are skipped. Elements with other names
        // are ignored.
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            XmlElement elm = node as XmlElement;
            if (elm == null)
            {
                continue;
            }
            if (elm.Name == "text")
            {
                // Dictionary.Add throws on a repeated id, so each id may appear once per kind.
                texts.Add(int.Parse(elm.GetAttribute("id")), elm.InnerText);
            }
            else if (elm.Name == "event")
            {
                eventTexts.Add(int.Parse(elm.GetAttribute("id")), elm.InnerText);
            }
            else if (elm.Name == "format")
            {
                formats.Add(elm.GetAttribute("name"), elm.InnerText);
            }
            else if (elm.Name == "list")
            {
                // Only element children are kept, so an item's index is its position among the
                // elements and ignores comments in between.
                List<XmlElement> items = new List<XmlElement>();
                foreach (XmlNode child in elm.ChildNodes)
                {
                    if (child is XmlElement)
                    {
                        items.Add((XmlElement)child);
                    }
                }
                lists.Add(elm.GetAttribute("name"), items);
            }
        }
    }

    private static List<XmlElement> GetList(string name)
    {
        Load();
        // The indexer throws KeyNotFoundException for an unknown list name, unlike the logged
        // fallback in GetLgById.
        return lists[name];
    }

    //列表中第 index 项的文字
    private static string GetItemText(string name, int index)
    {
        return GetList(name)[index].InnerText;
    }

    private static string GetFormat(string name)
    {
        Load();
        return formats[name];
    }

    //界面文字，缺少的 id 返回空串
    public static string GetLgById(int id)
    {
        Load();
        string str;
        if (!texts.TryGetValue(id, out str))
        {
            Debug.LogError("LgManager: no text " + id);
            return string.Empty;
        }
        return str;
    }

    //事件文字
    public static string GetEventDes(int id)
    {
        Load();
        string str;
        if (!eventTexts.TryGetValue(id, out str))
        {
            Debug.LogError("LgManager: no event text " + id);
            return string.Empty;
        }
        return str;
    }

    // "标签：值"，与 FuncUI 用文字 46 拼出的一样
    public static string GetKeyValue(int id, object value)
    {
        return GetKeyValue(GetLgById(id), value);
    }

    public static string GetKeyValue(string key, object value)
    {
        // Text 46 is a format string whose {0} takes the label and {1} the value.
        return string.Format(GetLgById(46), key, value);
    }

    //医院等级 0-10
    public static string GetHospitalLvlStr(int lvl)
    {
        // lvl indexes the list directly, so levels 0 to 10 (GlobaleData.MaxHospitalLvl) need at
        // least 11 items.
        return GetItemText("hospitallvl", lvl);
    }

    public static string GetLvlStr(int lvl)
    {
        return string.Format(GetFormat("lvl"), lvl);
    }

    //存档里的名字加上"医院"，与 MainUI 拼的一样
    public static string GetHosptialName(string name)
    {
        return string.Format("{0}{1}", name, GetLgById(20));
    }

    public static string GetKeShiName(KeShiType type)
    {
        // Each keshi item carries name and des attributes, and the KeShiType value is its
        // position.
        return GetList("keshi")[(int)type].GetAttribute("name");
    }

    public static string GetKeShiDes(KeShiType type)
    {
        return GetList("keshi")[(int)type].GetAttribute("des");
    }

    public static string GetPeoTypeStr(PeoType type)
    {
        return GetItemText("peotype", (int)type);
    }

    //职称名即文字 312-315（医生）、316-320（护士）
    public static string GetDoctorZhiCheng(int zhicheng)
    {
        return GetLgById(312 + zhicheng);
    }

    public static string GetNurseZhiCheng(int zhicheng)
    {
        // Nurse ranks 0 to 4 (GlobaleData.MaxNurseLvl is 5) map to texts 316 to 320.
        return GetLgById(316 + zhicheng);
    }

    public static string GetXueLitName(XueLiType type)
    {
        return GetItemText("xueli", (int)type);
    }

    // true 为男
    public static string GetSex(bool male)
    {
        // Item 0 is male and item 1 female, in both sex and sexicon.
        return GetItemText("sex", male ? 0 : 1);
    }

    public static string GetSexIcon(bool male)
    {
        return GetItemText("sexicon", male ? 0 : 1);
    }

    // weekDay 0 为星期一，5、6 为周末（GlobaleData.IsWeekend）
    public static string GetWeekName(int weekDay)
    {
        // weekDay runs 0 to 6 from GlobaleData.GetTimeInfo, so the list needs seven items in
        // Monday-first order.
        return GetItemText("week", weekDay);
    }

    public static string GetPauseStr(int index)
    {
        return GetItemText("pause", index);
    }

    //游戏日期
    public static string GetTimeStr(int day)
    {
        TimeInfo info = GlobaleData.GetTimeInfo(day);
        // The time format takes {0} year, {1} month and {2} day. Day 0 prints as the first day.
        return string.Format(GetFormat("time"), info.year, info.month, info.day);
    }

    public static string GetCurAndMax(int cur, int max)
    {
        return string.Format(GetFormat("curmax"), cur, max);
    }

    public static string GetChenhgJiuName(ChengJiuType type)
    {
        return GetList("chengjiu")[(int)type].GetAttribute("name");
    }

    //描述的 {0} 为目标值
    public static string GetChenhgJiuDes(ChengJiuType type)
    {
        return GetList("chengjiu")[(int)type].GetAttribute("des");
    }

    #region 奢侈品
    private static int GetSheChiSize(SheChiType type)
    {
        // Each luxury type has its own list named by appending the enum value, for example type 2
        // reads "shechipin2".
        return GetList("shechipin" + (int)type).Count;
    }

    public static int GetMTCSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_motuoche);
    }

    public static int GetCarSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_car);
    }

    public static int GetFeiJiSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_feiji);
    }

    public static int GetLunChuanSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_lunchuan);
    }

    public static int GetBieShuSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_bieshu);
    }

    //岛屿数也是分院数
    public static int GetDaoYuSize()
    {
        return GetSheChiSize(SheChiType.ShiChiType_daoyu);
    }

    // id = 100 * 类型 + 序号
    public static SheChiPinStruct GetSheChiPinInfo(int id)
    {
        // id 305 reads list "shechipin3", item 5; an index of 100 or more cannot be reached
        // through an id.
        XmlElement elm = GetList("shechipin" + id / 100)[id % 100];
        return new SheChiPinStruct(elm.GetAttribute("name"), long.Parse(elm.GetAttribute("price")), elm.GetAttribute("des"));
    }
    #endregion

    #region 扶贫
    public static int GetFuPinSize()
    {
        return GetList("fupin").Count;
    }

    public static FuPinStruct GetFuPinInfo(int id)
    {
        XmlElement elm = GetList("fupin")[id];
        return new FuPinStruct(elm.GetAttribute("name"), long.Parse(elm.GetAttribute("price")), elm.GetAttribute("des"));
    }
    #endregion

    public static GuPiaoStruct GetGuPiaoInfoStruct(GuPiaoType type)
    {
        return new GuPiaoStruct(GetList("gupiao")[(int)type].GetAttribute("name"));
    }

    public static XuanChuanStruct GetXuanChuanInfo(XuanChuanType type)
    {
        XmlElement elm = GetList("xuanchuan")[(int)type];
        // The rate uses the invariant culture so that a decimal point parses the same under any
        // device culture.
        return new XuanChuanStruct(elm.GetAttribute("name"), elm.GetAttribute("des"), long.Parse(elm.GetAttribute("price")),
            int.Parse(elm.GetAttribute("days")), float.Parse(elm.GetAttribute("rate"), CultureInfo.InvariantCulture), elm.GetAttribute("icon"));
    }

    //菜系名
    public static string GetCaiXiName(ProduceType type)
    {
        return GetItemText("caixi", (int)type);
    }

    public static CaiStructinfo GetCaiInfo(CaiType type)
    {
        XmlElement elm = GetList("cai")[(int)type];
        return new CaiStructinfo(type, elm.GetAttribute("name"), elm.GetAttribute("des"));
    }

    //随机医院名
    public static string RandomStudioName()
    {
        List<XmlElement> names = GetList("studioname");
        // The integer Random.Range excludes its upper bound, so the index stays inside a non-empty
        // list; an empty list fails at the indexer.
        return names[Random.Range(0, names.Count)].InnerText;
    }
}
