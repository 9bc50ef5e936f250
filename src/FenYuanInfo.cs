/*
 * Models one branch hospital identified by GoodsId, whose last two digits give its index. Profit,
 * investment cost, build cost and build time are all derived from level and index by fixed
 * formulas. Building is a day countdown held in a TempDatainfo and decremented by DailySettlement;
 * it stamps jianlitime when the countdown ends. Upgrades are a seeded random roll whose odds rise
 * with the number of investments made since the last upgrade. Save and Open round-trip the state
 * as XML attributes, and on load Open grants prestige for data that lacks the isnew marker.
 */
using UnityEngine;
using System.Xml;

public class FenYuanInfo : CellDataInfo
{
    public string name;
    //建设的等级
    public int level;

    /// <summary>
    /// Remaining build days; zero or less means construction is done.
    /// </summary>
    private TempDatainfo xiujianTime = new TempDatainfo(982);
    //开始建立的时间
    public int jianlitime;

    /// <summary>
    /// Number of investments made toward the next upgrade; UpLvl resets it.
    /// </summary>
    private TempDatainfo touziinfo = new TempDatainfo(712);
    
    public FenYuanInfo(int nid)
    {
        GoodsId = nid;
    }

    public int GoodsId
    {
        get;
        private set;
    }

    public bool IsOpen
    {
        get;
        set;
    }
    //从0开始 
    //获取分院的序号
    int GetIndex()
    {
        // Index from the last two digits of GoodsId, for example 1203 gives 3.
        return GoodsId % 100;
    }

    //获取月盈利
    public long GetMonthProfit()
    {
        int index = GetIndex();
        long[] raten = new long[12] { 400, 600, 900,
        1300,1800,3000,5000,8000,12000,19000,28000,30000};
        // level must stay within 0..11 to index raten. Example: level 2, index 3 gives 900*10000 +
        // 3*500000 = 10,500,000.
        return raten[level] * 10000 + index * 500000;
    }


    //获取建设时间
    public long GetXiuJianTime()
    {
        return xiujianTime.GetShowValue();
    }

    //建设是否完成
    public bool IsXiuJianFinish()
    {
        return GetXiuJianTime() <= 0;
    }
    //获取投资成本
    public long GetTouZiCost()
    {
        int index = GetIndex();
        // Each prior investment adds one more month of profit to the cost. Example: profit
        // 10,500,000, one investment, index 3 gives 10,500,000*3 + 2,400,000 = 33,900,000.
        return GetMonthProfit() * (2 + GetTouZiCount()) + index * 800000;
    }

    public void UpLvl()
    {
        // The investment count is cleared, so the next upgrade attempt starts again from zero
        // investment points.
        touziinfo.ResetValue();
        level++;
        // Clamped so level cannot pass GlobaleData.MaxHospitalLvl.
        level = Mathf.Min(level, GlobaleData.MaxHospitalLvl());
    }

    public bool IsCanUpLvl()
    {
        return level < GlobaleData.MaxHospitalLvl();
    }

    //获取升级是否成功
    public bool IsUpLvlSuccess()
    {
        int touzicount = (int)GetTouZiCount();
        // The seed depends on the day, the branch and the investment count, so repeated checks
        // give the same result until one of them changes.
        int seed = Game.GameDataManager.Day + GoodsId * 1000 + touzicount;
        Random.InitState(seed);
        int curlvl = level;
        float touziPoints = Mathf.Min(touzicount * 2, 50);
        float pp = 35 - curlvl * 3;
        float lastpp = touziPoints + pp;
        // Random.Range with int bounds excludes the upper bound. Example: level 2 with 5
        // investments gives 10 + 29 = 39 points against 0..179, so about 21.7 percent.
        bool issuccess = (Random.Range(0, 120 + curlvl * 30) < lastpp);

        // Restores the shared random state after the deterministic roll.
        GlobaleData.ResetRandSeed();

        Debug.Log(this.GetName() + " rate =" + lastpp + " isok= " + issuccess);
        return issuccess;
    }

    public long GetTouZiCount()
    {
        return touziinfo.GetShowValue();
    }

    public void AddTouZiCount()
    {
        touziinfo.ChangeValue(1);
    }


    public FenYuanLockInfo GetXiuJianInfo()
    {
        FenYuanLockInfo res = new FenYuanLockInfo();

        // Example: index 3 at level 0 has a profit of 5,500,000, so the cost is 1,000,000,000 +
        // 5,500,000*45*12 = 3,970,000,000.
        res.Money = 1000000000 + GetMonthProfit() * (12 + GetIndex() * 11) * 12;
        // Build time in days; index 3 gives (24+30)*30 = 1620.
        res.time = (24 + GetIndex() * 10) * 30;

        res.costshengwang = 1000;
        res.needshengwang = 4000 + GetIndex() * 300;

        return res;
    }

    public void BeginXiuJian(bool isads)
    {
        FenYuanLockInfo info = GetXiuJianInfo();
        int time = info.time;
        // Watching an ad skips the countdown and stamps the build time right away, which
        // DailySettlement would otherwise do when the countdown ends.
        if (isads)
        {
            time = 0;
            jianlitime = Game.GameDataManager.Day;
        }
        xiujianTime.SetValue(time);
    }

    //每日结算
    public override void DailySettlement()
    {
        // Counts the build down by one day per settlement; a finished build is left untouched.
        if (0 < GetXiuJianTime())
        {
            xiujianTime.ChangeValue(-1);

            //XiuJian Finish
            if (GetXiuJianTime() <= 0)
            {
                // Once the countdown reaches zero it is reset and the completion day is recorded.
                xiujianTime.ResetValue();
                jianlitime = Game.GameDataManager.Day;
            }
        }
        else
        {
        }
    }

    //获取分院的名称
    public override string GetName()
    {
        return this.name;
    }


    //保存数据

    public string Save()
    {
        // isnew is always written as 1, so data saved here never triggers the prestige grant in
        // Open.
        string xmlinfo = string.Format("goodsid=\"{0}\"  isopen=\"{1}\" name=\"{2}\" "+
            "level=\"{3}\"  xiujianTime=\"{4}\"  jianlitime=\"{5}\" touzicount=\"{6}\" isnew=\"{7}\"", GoodsId, IsOpen ? 1 : 0, name,
            level, GetXiuJianTime(), jianlitime, GetTouZiCount(), 1);

        string conxml = string.Empty;

        string xml = string.Format("<fenyuaninfo {0}>\n{1}\n</fenyuaninfo>", xmlinfo, conxml);
        return xml;

    }

    public void Open(XmlElement dataelm)
    {

        // GoodsId is not read back here; it comes from the constructor.
        IsOpen = int.Parse(dataelm.GetAttribute("isopen")) == 1;
        name = dataelm.GetAttribute("name");

        level = int.Parse(dataelm.GetAttribute("level"));

        xiujianTime.SetValue(long.Parse(dataelm.GetAttribute("xiujianTime")));

        jianlitime = int.Parse(dataelm.GetAttribute("jianlitime"));
        // touzicount is optional, so the count is cleared first and stays cleared when the
        // attribute is absent.
        touziinfo.ResetValue();
        if (dataelm.HasAttribute("touzicount"))
        {
            touziinfo.SetValue(long.Parse(dataelm.GetAttribute("touzicount")));
        }
        if (dataelm.HasAttribute("isnew"))
        {
           
        }
        else
        {
            if(IsOpen)
            {
                // Data without isnew gets prestige for an already open branch: index 3 gives 2000
                // + 3600 - 1000 = 4600.
                int addoldshengwang = 2000 + GetIndex() * 1200 - 1000;
                Game.GameDataManager.AddPrestige(addoldshengwang);
            }
            
        }
    }

}
