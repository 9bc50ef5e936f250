/*
 * Holds one hospital's saved game state: money, prestige, the unlocked departments, branches and
 * side items, the timed boosts, and nested parking, canteen and stock market objects. Daily and
 * monthly hooks pass down to the open sub-objects, and counters run down. Save writes the state as
 * an XML fragment, and Open reads it back and then prices the offline period. Several counters are
 * TempDatainfo values, which keep an offset from an initial constant and report only the
 * difference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BigInteger2;
using UnityEngine;
using System.Xml;
public class HospitalInfo
{
    public string name;
	public int level;

    /// <summary>
    /// Seconds offline, set by HandleOffLineTimeEvent; stays 0 when the gap was 100 seconds or
    /// less.
    /// </summary>
    private int offlinetime;
    /// <summary>
    /// A day-of-month number, compared by IsSign with the current network day.
    /// </summary>
    private int signday;

    private bool isOpenZHuShou;

    public BigInteger money = new BigInteger(0);
	public TempDatainfo prestige = new TempDatainfo(982);
	public ParkLotInfo parklotinfo = new ParkLotInfo();
    public CanTeenInfo canteeninfo = new CanTeenInfo();
    public StockMarketInfo stockMarketinfo = new StockMarketInfo();
    private TempDatainfo offlineProfit = new TempDatainfo(-43954);

    public TempDatainfo yijianpeixuncount = new TempDatainfo(9173);

	private TempDatainfo jiasuday = new TempDatainfo(9312);
	private TempDatainfo zpzhushouday = new TempDatainfo(839);

    /// <summary>
    /// One '0' or '1' character per XueLiType. It starts as ten zeros, and OpenZHuSHou sets it to
    /// ten ones.
    /// </summary>
    private string zpxuelistr = modestr;

    public DateTime lastExitTime = DateTime.MinValue;

    /// <summary>
    /// Holds only unlocked departments; the getters below make throwaway instances for the others.
    /// </summary>
    private Dictionary<KeShiType, KeShiCellInfo> keshiInfoList = new Dictionary<KeShiType, KeShiCellInfo>();//科室
    private Dictionary<int, int> pingjiRocordList = new Dictionary<int, int>();//获得 奖杯记录 lvl ，day
    private Dictionary<int, FenYuanInfo> fenyuanList = new Dictionary<int, FenYuanInfo>();
    private Dictionary<int, FuPinCellInfo> fupinList = new Dictionary<int, FuPinCellInfo>();//副品


    public HospitalInfo()
    {
        
    }
    public long GetOfflineProfit()
    {
        return this.offlineProfit.GetShowValue();
    }
    public int GetOfflinetime()
    {
        return offlinetime;
    }
    /// <summary>
    /// Both tests are needed: seconds must remain after HandleOffLineTimeEvent's 100-second cutoff,
    /// and the computed profit must be over 100.
    /// </summary>
    public bool IsOffLineProfit()
    {
        if (this.offlinetime > 0 && this.GetOfflineProfit() > 100)
        {
            return true;
        }
        return false;
    }

    public int JiaSuIndex { get; set; }//加速索引
    public long GetYiJianPeiXunCount()
    {
        return this.yijianpeixuncount.GetShowValue();
    }
    public void UsePeiXunCount()
    {
        this.yijianpeixuncount.ChangeValue(-1);
    }
    public void AddYiJianPeiXunCount()
    {
        this.yijianpeixuncount.ChangeValue(GlobaleData.GetSingleAddYiJianPeiXunCount());
    }

    public bool IsUseZhuSHou { get; set; }
    public bool IsOpenZHuSHou()
    {
        return this.isOpenZHuShou;
    }
    /// <summary>
    /// Turns the assistant on for 100 days and sets every education flag to '1' in one step.
    /// </summary>
    public void OpenZHuSHou()
    {
        this.isOpenZHuShou = true;
        this.zpzhushouday.SetValue(100);
        this.zpxuelistr = modestr2;
        this.IsUseZhuSHou = true;
    }
    public bool IsSign()
    {
        int curday = Game.Instance.NetWorkTime.GetCurrentTime().Day;

        if (this.signday == curday)
        {
            return true;
        }
        return false;
    }
    public void AddJiaSuDay(int v)
    {
        this.jiasuday.AddValue(v);
    }
    public long GetJiaSuDay()
    {
        return this.jiasuday.GetShowValue();
    }
    public void AddZhuShouDay(int v)
    {
        this.zpzhushouday.AddValue(v);
    }
    public long GetZhuShouDay()
    {
        return this.zpzhushouday.GetShowValue();
    }

    
    /// <summary>
    /// The enum value is clamped to the last character, so values past the end read the final flag.
    /// Any character other than '0' counts as set.
    /// </summary>
    public bool IsSetZPXueLi(XueLiType xueLi)
    {
        int xuelistep = (int)xueLi;
        int len = this.zpxuelistr.Length;
        xuelistep = Mathf.Min(xuelistep, len-1);

        if (this.zpxuelistr[xuelistep] != '0')
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same clamp as IsSetZPXueLi. The string is rebuilt through a StringBuilder because
    /// C# strings are immutable.
    /// </summary>
    public void SetZPXueLi(XueLiType xueLi, bool b)
    {
        int xuelistep = (int)xueLi;
        int len = this.zpxuelistr.Length;
        xuelistep = Mathf.Min(xuelistep, len - 1);
        StringBuilder sb = new StringBuilder(this.zpxuelistr);
        sb[xuelistep] = b ? '1' : '0';
        this.zpxuelistr = sb.ToString();
    }
    //设置签到
    public void SetSignDay(int v)
    {
        this.signday = v;
    }
    public long Prestige()
    {
        return this.prestige.GetShowValue();
    }
    //增加 声望
    public void AddPrestige(int v)
    {
        this.prestige.ChangeValue(v);
    }
    /// <summary>
    /// Only the first day recorded for a level is kept; later calls for the same level are ignored.
    /// </summary>
    public void AddPingJiRecord2(int lvl, int day)
    {
        if (!this.pingjiRocordList.ContainsKey(lvl))
        {
            this.pingjiRocordList.Add(lvl, day);
        }
    }
    /// <summary>
    /// TryGetValue leaves day at 0 when the level has no record, so 0 means never earned.
    /// </summary>
    public int GetPingJiTime(int lvl)
    {
        int day = 0;
        this.pingjiRocordList.TryGetValue(lvl, out day);
        return day ;
    }
    /// <summary>
    /// Besides passing the month start to departments, parking and canteen, this restores the stock
    /// market's refresh allowance to 3.
    /// </summary>
    public void MonthBeginEvent()
    {
        foreach (KeShiCellInfo i in keshiInfoList.Values)
        {
            i.MonthBeginEvent();
        }

        this.parklotinfo.MonthBeginEvent();
        this.canteeninfo.MonthBeginEvent();
        this.stockMarketinfo.CanUseRefreshGPSize = 3;
    }

    
    //  获取 某科室信息
    public KeShiCellInfo GetKeShiInfo(KeShiType type)
    {
        // A department that is not unlocked comes back as a new instance that is not added to
        // keshiInfoList. Edits to it are lost unless it is passed to UnLockKeShi.
        KeShiCellInfo keshiinfo = null;

        this.keshiInfoList.TryGetValue(type, out keshiinfo);
        if (keshiinfo == null)
        {
            keshiinfo = HospitalInfo.CreateKeShi(type);
        }
        return keshiinfo;
    }

    /// <summary>
    /// Clears only departments and rating records; branches, side items and counters are left as
    /// they are.
    /// </summary>
    public void ResetAllData()
    {
        keshiInfoList.Clear();
        pingjiRocordList.Clear();
    }
    /// <summary>
    /// New-game setup: prestige 25, boost days 100, six one-click training uses, 1,500,000 money,
    /// and the guke department unlocked. ResetValue before SetValue clears any earlier prestige
    /// offset.
    /// </summary>
    public void InitInfo(string _name)
    {
        this.prestige.ResetValue();
        this.prestige.SetValue(25);
        this.jiasuday.SetValue(100);
        this.yijianpeixuncount.SetValue(6);
        this.level = 0;
        this.name = _name;
        this.money = 1500000;

        KeShiCellInfo keshiinfo = HospitalInfo.CreateKeShi(KeShiType.KeShiType_guke);
        this.UnLockKeShi(keshiinfo);

        this.stockMarketinfo.InitInfo();
    }
    /// <summary>
    /// A type already unlocked is ignored, so the existing instance and its data win over elm.
    /// </summary>
    public void UnLockKeShi(KeShiCellInfo elm)
    {
        KeShiType type = elm.KeShi;
        if (!keshiInfoList.ContainsKey(type))
        {
            elm.IsOpen = true;
            keshiInfoList.Add(type, elm);
        }
    }
    public static KeShiCellInfo CreateKeShi(KeShiType type)
    {
        KeShiCellInfo keshiinfo = new KeShiCellInfo(type);
        keshiinfo.Init();

        return keshiinfo;
    }
    /// <summary>
    /// Today's patients of all open departments.
    /// </summary>
    public long GetTodayPeo()
    {
        long peo = 0;
        foreach (var i in keshiInfoList.Values)
        {
            if (i.IsOpen)
            {
                peo += i.TodayPeo;
            }
        }
        return peo;
    }
    /// <summary>
    /// Fills one entry per KeShiType from guke up to KeShi_Count, using stored departments where
    /// unlocked and fresh ones otherwise.
    /// </summary>
    public void GetKeShiList(List<CellDataInfo> datalist)
    {
        for (KeShiType tp = KeShiType.KeShiType_guke; tp < KeShiType.KeShi_Count; tp++)
        {
            KeShiCellInfo Keshiinfo = null;
            
            if (!keshiInfoList.TryGetValue(tp, out Keshiinfo))
            {
                Keshiinfo = CreateKeShi(tp);
            }

            datalist.Add(Keshiinfo);
        }
    }
    public FenYuanInfo GetFenYuanInfo(int goodid)
    {
        FenYuanInfo fenyuaninfo = null;
        fenyuanList.TryGetValue(goodid, out fenyuaninfo);
        return fenyuaninfo;
    }
    /// <summary>
    /// Each owned SheChiType.ShiChiType_daoyu item gets a branch entry. Stored branches are marked
    /// open; others are new, closed and not stored.
    /// </summary>
    public void GetCanFenYuanList(List<CellDataInfo> datalist)
    {
        List<CellDataInfo> srclist = new List<CellDataInfo>();
        Game.GameDataManager.ShechipinM.GetSheChiPin(SheChiType.ShiChiType_daoyu, srclist);
        for (int i = 0; i < srclist.Count; i++)
        {
            SheChiPinCellInfo scpcell = (SheChiPinCellInfo)srclist[i];
            if (scpcell.IsOwn)
            {
                int goodid = scpcell.GoodsId;
                FenYuanInfo  fenyuaninfo = this.GetFenYuanInfo(goodid);
                if (fenyuaninfo == null)
                {
                    fenyuaninfo = new FenYuanInfo(goodid);
                    fenyuaninfo.IsOpen = false;
                }
                else
                {
                    fenyuaninfo.IsOpen = true;
                }
                datalist.Add(fenyuaninfo);
            }
        }
    }
    /// <summary>
    /// IsOpen is set even when the branch is already present. Only the first unlock stores it and
    /// calls BeginXiuJian.
    /// </summary>
    public void UnLockFenYuan(FenYuanInfo info ,bool isads)
    {
        info.IsOpen = true;
        int goodid = info.GoodsId;//详细id
        if (!fenyuanList.ContainsKey(goodid))
        {
            info.IsOpen = true;
            fenyuanList.Add(goodid, info);

            info.BeginXiuJian(isads);

        }
    }

    //刷新副品
    public void RefreshFuPinState()
    {
        // Every index up to LgManager.GetFuPinSize() is made to exist, then reset to not owned.
        // Its end day is set 30 to 349 game days ahead, since Unity's integer Random.Range
        // excludes the upper bound.
        var curtimeinfo = Game.GameDataManager.GetTimeInfo();
        int len = LgManager.GetFuPinSize();
        for (int fp = 0; fp < len; fp++)
        {
            FuPinCellInfo fupininfo = null;
            this.fupinList.TryGetValue(fp, out fupininfo);
            if (fupininfo == null)
            {
                fupininfo = new FuPinCellInfo(fp);
                fupininfo.IsOwn = false;
                fupinList.Add(fp, fupininfo);
            }

            fupininfo.IsOwn = false;
            fupininfo.EndTime = curtimeinfo.totalDay + UnityEngine.Random.Range(30, 350);
        }
    }
    public void GetFuPinList(List<CellDataInfo> datalist)
    {
        foreach( var v in fupinList.Values)
        {
            datalist.Add(v);
        }
    }

    /// <summary>
    /// d is passed only to the stock market. Only open departments and branches settle. Side items
    /// are rerolled when the game date is 1 January.
    /// </summary>
    public void DailySettlement(int d)
    {
        foreach (var i in keshiInfoList.Values)
        {
            if (i.IsOpen)
            {
                i.DailySettlement();
            }
        }
        foreach (var i in fenyuanList.Values)
        {
            if (i.IsOpen)
            {
                i.DailySettlement();
            }
        }

        var curtimeinfo = Game.GameDataManager.GetTimeInfo();
        if (curtimeinfo.month == 1 && curtimeinfo.day == 1)
        {
            this.RefreshFuPinState();
        }

        this.parklotinfo.DailySettlement();
        this.canteeninfo.DailySettlement();
        this.stockMarketinfo.DailySettlement(d);

        // Indexes 2 and above use up one boost day per game day. At zero or below, the index drops
        // to 0 and the counter returns to its initial offset.
        if (this.JiaSuIndex >= 2)
        {
            this.AddJiaSuDay(-1);
            if (this.GetJiaSuDay() <= 0)
            {
                this.JiaSuIndex = 0;
                this.jiasuday.ResetValue();
            }
        }
        // The assistant counter stops at zero, but isOpenZHuShou and IsUseZhuSHou stay as they
        // are.
        if (isOpenZHuShou)
        {
            if (this.GetZhuShouDay() > 0)
            {
                this.AddZhuShouDay(-1);
                if (this.GetZhuShouDay() <= 0)
                {
                    this.zpzhushouday.ResetValue();
                }
            }
        }
    }
    public int GetSpeed()
    {
        return JiaSuSet.GetJiaSuValue(JiaSuIndex);
    }


    /// <summary>
    /// The hospital attributes include lt, the current network time, which Open later reads as
    /// lastExitTime. Values are inserted as raw text.
    /// </summary>
    public string Save()
    {
        string strHospitalProp = String.Format("name=\"{0}\" level=\"{1}\" money=\"{2}\"  prestige=\"{3}\" signday=\"{4}\" jiasuindex=\"{5}\" jiasuday=\"{6}\"   isopenzhushou=\"{7}\" zsday=\"{8}\" zsxueli=\"{9}\" isusezhushu=\"{10}\"   lt=\"{11}\" yijianpeixun=\"{12}\" ",
            name, level, money.ToString(), prestige.GetShowValue(), signday, JiaSuIndex, this.GetJiaSuDay(),
             this.isOpenZHuShou?1:0, this.GetZhuShouDay(), zpxuelistr, IsUseZhuSHou?1:0, Game.Instance.NetWorkTime.GetCurrentTime().ToString(),
                this.GetYiJianPeiXunCount());

        string strKeShiList = string.Empty;
        // Only open departments are written, so Open rebuilds keshiInfoList from unlocked ones
        // alone.
        foreach (var i in keshiInfoList.Values)
        {
            if (i.IsOpen)
            {
                strKeShiList = string.Format("{0}\n{1}", strKeShiList, i.Save());
            }
        }
        string strAllKeShi = string.Format("<keshilist>{0}\n</keshilist>", strKeShiList);

        string strFenYuanList = string.Empty;
        foreach (var i in fenyuanList.Values)
        {
            if (i.IsOpen)
            {
                strFenYuanList = string.Format("{0}\n{1}", strFenYuanList, i.Save());
            }
        }
        string strAllFenYuan = string.Format("<fenyuanlist>{0}\n</fenyuanlist>", strFenYuanList);


        string strFuPinList = string.Empty;
        // All side items are written whatever their IsOwn state.
        foreach (var i in fupinList.Values)
        {
            strFuPinList = string.Format("{0}\n{1}", strFuPinList, i.Save());
        }
        string strAllFuPinInfo = string.Format("<fupinlist>{0}\n</fupinlist>", strFuPinList);


        string strPingJi = string.Empty;
        foreach (var i in pingjiRocordList)
        {
            strPingJi = string.Format("{0}\n<pingji lvl=\"{1}\" day=\"{2}\"></pingji>", strPingJi, i.Key, i.Value);
        }

        string strAllpingji = string.Format("<pingjirecord>{0}\n</pingjirecord>", strPingJi);

        string strQuanChang = string.Empty;
        {
            // Parking and canteen sections appear only when open. The stock market is always
            // saved, and Open skips any section it cannot find.
            if (this.parklotinfo.IsOpen)
            {
                strQuanChang = this.parklotinfo.Save();
            }
        }

        string strCanTeenInfo = string.Empty;
        {
            if (this.canteeninfo.IsOpen)
            {
                strCanTeenInfo = this.canteeninfo.Save();
            }
        }

        string stockMarketstr = this.stockMarketinfo.Save();

        string strAllkeshi = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}", strQuanChang,
        strCanTeenInfo,
        stockMarketstr,
        strAllKeShi,
        strAllFenYuan,
        strAllFuPinInfo,
        strAllpingji);

        string strAllHospital = String.Format("<hospital {0}>\n{1}\n</hospital>", strHospitalProp, strAllkeshi);
        return strAllHospital;
    }
    public void Open(XmlElement dataelm)
    {


        // Every attribute from here to lt must be present and parse, or the parse or conversion
        // call throws.
        this.name = dataelm.GetAttribute("name");
        this.level = int.Parse(dataelm.GetAttribute("level"));
        this.money = new BigInteger(dataelm.GetAttribute("money"), 10);
        this.prestige.SetValue(long.Parse(dataelm.GetAttribute("prestige")));
        this.signday = int.Parse(dataelm.GetAttribute("signday"));

        this.JiaSuIndex = int.Parse(dataelm.GetAttribute("jiasuindex"));
        this.jiasuday.SetValue(long.Parse(dataelm.GetAttribute("jiasuday")));

        // The presence of zsday gates all three assistant attributes, so a save without it keeps
        // the current values.
        if (dataelm.HasAttribute("zsday"))
        {
            this.isOpenZHuShou = int.Parse(dataelm.GetAttribute("isopenzhushou")) == 1;
            this.zpzhushouday.SetValue(long.Parse(dataelm.GetAttribute("zsday")));
            this.zpxuelistr = dataelm.GetAttribute("zsxueli");
        }

        // IsUseZhuSHou defaults to true when the save has no isusezhushu attribute.
        this.IsUseZhuSHou = true;
        if (dataelm.HasAttribute("isusezhushu"))
        {
            this.IsUseZhuSHou = int.Parse(dataelm.GetAttribute("isusezhushu")) == 1;
        }


        this.lastExitTime = Convert.ToDateTime(dataelm.Attributes["lt"].Value);


        XmlElement quanqangelm = (XmlElement)dataelm.SelectSingleNode("parklotinfo");
        if (quanqangelm != null)
        {
            this.parklotinfo.Open(quanqangelm);
        }

        XmlElement quanqangcateenElm = (XmlElement)dataelm.SelectSingleNode("canteeninfo");
        if (quanqangcateenElm != null)
        {
            this.canteeninfo.Open(quanqangcateenElm);
        }

        XmlElement stockmarkelm = (XmlElement)dataelm.SelectSingleNode("stockmarkinfo");
        if (stockmarkelm != null)
        {
            this.stockMarketinfo.Open(stockmarkelm);
        }


        // keshilist and pingjirecord are read without a null check, so a save must contain both.
        // Save always writes them.
        keshiInfoList.Clear();
        XmlNodeList keshilist = dataelm.SelectSingleNode("keshilist").ChildNodes;
        foreach (XmlElement keshiElm in keshilist)
        {
            KeShiType keshiid = (KeShiType)int.Parse(keshiElm.GetAttribute("type"));
            KeShiCellInfo cellinfo = HospitalInfo.CreateKeShi(keshiid);
            cellinfo.Open(keshiElm);
            this.keshiInfoList.Add(keshiid, cellinfo);
        }

        fenyuanList.Clear();

        XmlElement fenyuanElm = (XmlElement)dataelm.SelectSingleNode("fenyuanlist");
        if (fenyuanElm != null)
        {
            XmlNodeList fenyuanlist = fenyuanElm.ChildNodes;
            foreach (XmlElement fenyuanlm in fenyuanlist)
            {
                int goodid = int.Parse(fenyuanlm.GetAttribute("goodsid"));
                FenYuanInfo cellinfo = new FenYuanInfo(goodid);
                cellinfo.IsOpen = true;

                cellinfo.Open(fenyuanlm);
                this.fenyuanList.Add(goodid, cellinfo);
            }
        }

        fupinList.Clear();

        XmlElement fupinelm = (XmlElement)dataelm.SelectSingleNode("fupinlist");
        if (fupinelm != null)
        {
            XmlNodeList fupinlist = fupinelm.ChildNodes;
            foreach (XmlElement fupinslm in fupinlist)
            {
                int fupinid = int.Parse(fupinslm.GetAttribute("goodsid"));
                FuPinCellInfo cellinfo = new FuPinCellInfo(fupinid);
                cellinfo.Open(fupinslm);
                this.fupinList.Add(fupinid, cellinfo);
            }
        }

        pingjiRocordList.Clear();
        XmlNodeList pingjilist = dataelm.SelectSingleNode("pingjirecord").ChildNodes;
        foreach (XmlElement pingjiElm in pingjilist)
        {
            int lvl = int.Parse(pingjiElm.GetAttribute("lvl"));
            int day = int.Parse(pingjiElm.GetAttribute("day"));
            this.pingjiRocordList.Add(lvl, day);
        }

        // Six training uses is the default when the attribute is missing.
        yijianpeixuncount.SetValue(6);
        if (dataelm.HasAttribute("yijianpeixun"))
        {
            yijianpeixuncount.SetValue(long.Parse(dataelm.GetAttribute("yijianpeixun")));
        }
        
        
        // Must run last, because the per-minute rate is computed from the departments loaded
        // above.
        HandleOffLineTimeEvent(Game.Instance.NetWorkTime.GetCurrentTime(), this.lastExitTime);
    }

    /// <summary>
    /// Each open department adds its month income divided by the current game day, floored at 5000,
    /// then divided by 10. For example, 300000 by day 10 gives 30000 and then 3000; 20000 by day 10
    /// gives 2000, which is raised to 5000 and gives 500.
    /// </summary>
    private long GetPerMinuteProfit()
    {
        int nday = Game.GameDataManager.GetTimeInfo().day;
        long totalpermy = 0;

        foreach (var i in keshiInfoList.Values)
        {
            if (i.IsOpen)
            {
                var incomeMonth = i.GetMonthInCome();

                long perm = incomeMonth / nday;


                perm = (long)Mathf.Max(5000f, perm) / 10;
                totalpermy += perm;
            }
        }

        return totalpermy;
    }

    public void HandleOffLineTimeEvent(DateTime newtime, DateTime oldtime)
    {
        Debug.Log(String.Format("curtime={0} , oldtime={1}", newtime.ToString(), oldtime.ToString()));
        this.offlinetime = 0;
        this.offlineProfit.SetValue(0);

        // The seconds are truncated to an int, and a new time earlier than oldtime gives a
        // negative count that the 100-second test turns into zero.
        TimeSpan ts = newtime - oldtime;
        int s = (int)ts.TotalSeconds;
        offlinetime = s;
        long permin = GetPerMinuteProfit();


        Debug.Log(String.Format("offlinetime = {0} , 每分钟收益 = {1}", offlinetime, permin));
        if (offlinetime <= 100)
        {
            offlinetime = 0;
            return;
        }
        //最多计算8个小时
        int maxseconds = 8 * 60 * 60;
        // Capped at 28800 seconds and paid per whole minute: 3 hours is 10800 s, which is 180
        // minutes, times permin; 10 hours pays the same as 8.
        s = Mathf.Min(maxseconds, offlinetime);
        this.offlineProfit.SetValue(permin * (s / 60));
    }


    private static string modestr = "0000000000";
    private static string modestr2 = "1111111111";
}

/// <summary>
/// Stores init plus the shown amount, and GetShowValue takes the offset away again. For example,
/// TempDatainfo(982) after SetValue(25) holds 1007 and shows 25. As a struct, it is changed in
/// place only through a field; a local copy changes only the copy.
/// </summary>
public struct TempDatainfo
{
    private long initVaule;
    private long value;
    public TempDatainfo(int init)
    {
        this.initVaule = init;
        value = this.initVaule;
    }
    public long GetInitValue()
    {
        return this.initVaule;
    }
    public long GetShowValue()
    {
        return value - this.initVaule;
    }
    /// <summary>
    /// Same effect as ChangeValue but with an int argument.
    /// </summary>
    public void AddValue(int addv)
    {
        this.value += addv;
    }
    /// <summary>
    /// Sets the shown value back to zero.
    /// </summary>
    public void ResetValue()
    {
        value = this.initVaule;
    }
    public void ChangeValue(long v)
    {
        this.value += v;
    }
    /// <summary>
    /// Replaces the shown value outright, unlike ChangeValue and AddValue, which add to it.
    /// </summary>
    public void SetValue(long v)
    {
        this.value = this.initVaule + v;
    }
}

/// <summary>
/// Holds a type, a name and a description together, set once by the constructor.
/// </summary>
public struct CaiStructinfo
{
    public CaiType type;
    public string name;
    public string des;
    public CaiStructinfo(CaiType _type, string _name, string _des)
    {
        type = _type;
        name = _name;
        des = _des;
    }
}
