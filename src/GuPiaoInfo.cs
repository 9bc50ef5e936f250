/*
 * Represents one stock: its price is a fixed base price per GuPiaoType times (1 + rate), with
 * separate rates for selling (the market) and buying (the player's average cost). SetSellRate
 * updates the market rate and appends it to a history list that is trimmed from the front and also
 * records buy and sell markers per day. BuyEvent merges a new purchase into the holding,
 * recomputing the average buy rate as a quantity-weighted mean. havenum is stored with an offset
 * from GetInitNum, and GetShowNum subtracts it back out. Save and Open round-trip the rates,
 * holding and history as nested XML.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// One history point: a day, the sell rate for that day and whether a buy or sell happened on it.
/// </summary>
public struct GuPiaoPriceInfo
{
    public int day;
    public float value;
    public bool isbuy;
    public bool issell;

    public GuPiaoPriceInfo(int d,float v)
    {
        day = d;
        value = v;
        isbuy = false;
        issell = false;

    }

    public GuPiaoPriceInfo(int d, float v,bool _isbuy, bool _issell)
    {
        day = d;
        value = v;
        isbuy = _isbuy;
        issell = _issell;
    }

    public string Save()
    {
        // Only attributes carry data; Open reads nothing else from the element.
        string xml = string.Format("<gprpice day=\"{0}\" value=\"{1}\" isbuy=\"{2}\" issell=\"{3}\" > </gprpice>"
            , day, value, isbuy ? 1 : 0,issell? 1: 0);
        return xml;
    }

    /// <summary>
    /// All four attributes are required; parsing fails if any is missing.
    /// </summary>
    public void Open(XmlElement peoElm)
    {
        day = int.Parse(peoElm.GetAttribute("day"));
        value = float.Parse(peoElm.GetAttribute("value"));
        isbuy = int.Parse(peoElm.GetAttribute("isbuy")) == 1;
        issell = int.Parse(peoElm.GetAttribute("issell")) == 1;
    }
}

public class GuPiaoCellInfo : CellDataInfo
{
    //保存100天的历史数据
    const int maxdatacount = 100;
    /// <summary>
    /// Entries are appended in day order, and lookups scan the list by day.
    /// </summary>
    List<GuPiaoPriceInfo> historydatalist = new List<GuPiaoPriceInfo>();


    public GuPiaoCellInfo()
    {

    }

    public GuPiaoType GupiaoType
    {
        get;
        set;
    }

    public bool IsOpen
    {
        get;
        set;
    }

    //获取买入价格
    public long GetBasePrice()
    {
        // Types with no case keep the default base price of 100.
        long baseprice = 100;
        switch (GupiaoType)
        {
            case GuPiaoType.GuPiao_001:
                baseprice = 125;
                break;
            case GuPiaoType.GuPiao_002:
                baseprice = 150;
                break;
            case GuPiaoType.GuPiao_003:
                baseprice = 200;
                break;
            case GuPiaoType.GuPiao_004:
                baseprice = 300;
                break;
            case GuPiaoType.GuPiao_005:
                baseprice = 450;
                break;
            case GuPiaoType.GuPiao_006:
                baseprice = 550;
                break;
            case GuPiaoType.GuPiao_007:
                baseprice = 600;
                break;
            case GuPiaoType.GuPiao_008:
                baseprice = 780;
                break;
            case GuPiaoType.GuPiao_009:
                baseprice = 900;
                break;
            case GuPiaoType.GuPiao_010:
                baseprice = 1500;
                break;
            case GuPiaoType.GuPiao_011:
                baseprice = 3000;
                break;
            case GuPiaoType.GuPiao_012:
                baseprice = 4500;
                break;
            case GuPiaoType.GuPiao_013:
                baseprice = 5500;
                break;
            case GuPiaoType.GuPiao_014:
                baseprice = 7000;
                break;
            case GuPiaoType.GuPiao_015:
                baseprice = 8000;
                break;
            case GuPiaoType.GuPiao_016:
                baseprice = 9000;
                break;
            case GuPiaoType.GuPiao_017:
                baseprice = 9500;
                break;
            case GuPiaoType.GuPiao_018:
                baseprice = 11000;
                break;
            case GuPiaoType.GuPiao_019:
                baseprice = 12000;
                break;
            case GuPiaoType.GuPiao_020:
                baseprice = 13000;
                break;
        }

        return baseprice;
    }

    /// <summary>
    /// Both rates are fractions relative to the base price: a rate of 0.5 means 1.5 times the base.
    /// </summary>
    float sellrate;
    float buyrate;


    //根据比率获取对应的价格
    public long GetPriceByRate(float rate)
    {
        // Example: a base of 200 with a rate of -0.25 gives 150; the cast to long drops any
        // fraction.
        return (long)(GetBasePrice() * (1 + rate));
    }
    //获取当前价格 实时价格
    public long GetCurSellPrice()
    {
        return (long)(GetBasePrice() * (1 + sellrate));
    }

    //获取比例比率
    public float GetSellRate()
    {
        return sellrate;
    }

    //获取差值比例,对比一天内发生的比值;
    public float GetSellChangeRate(int d)
    {
        // Default entries have day 0, which the check below treats as missing.
        GuPiaoPriceInfo todayInfo = new GuPiaoPriceInfo();
        GuPiaoPriceInfo prevDayInfo = new GuPiaoPriceInfo();

        for (int i = 0; i < historydatalist.Count;i++)
        {
            GuPiaoPriceInfo temp = historydatalist[i];
            if (temp.day == d - 1)
            {
                prevDayInfo = temp;
            }
            else if (temp.day == d)
            {
                todayInfo = temp;
            }
        }

        // A real entry for day 0 is indistinguishable from a missing one, so comparisons involving
        // day 0 also return the sentinel.
        if(todayInfo.day != 0 && prevDayInfo.day != 0)
        {
            // Relative price change between the two days, since price = base*(1+value). Example:
            // 0.2 then 0.5 gives 0.3/1.2 = 0.25, i.e. 120 to 150 on a base of 100.
            float res = (todayInfo.value - prevDayInfo.value)/ (1+prevDayInfo.value);
            return res;
        }

        // -999 signals that one of the two days is not in the history.
        return -999;
    }

    //获取买价比率
    public long GetBuyPrice()
    {
        // Price at the player's average buy rate, which BuyEvent maintains.
        return (long)(GetBasePrice() * (1 + buyrate));
    }

    //设置比率
    public void SetSellRate(int day, float rate)
    {
        // The rate becomes both the current market rate and a new history entry for that day.
        sellrate = rate;
        PushHistoryData(day, rate);
    }

    //获取历史数据
    public void GetHistorydatalist(List<GuPiaoPriceInfo> datelist)
    {
        int count = historydatalist.Count;
        for (int i = 0; i < count; i++)
        {
            GuPiaoPriceInfo dd = historydatalist[i];
            // dd is a struct copy, so the stored history keeps the raw rate while the caller gets
            // it scaled by 100. Entries are appended without clearing the caller's list.
            dd.value *= 100;
            datelist.Add(dd);
        }
    }
    public void TestData()
    {
        // Replaces the whole history with 100 generated days, numbered 0 through 99.
        historydatalist.Clear();

        int startdayindex = 0;
        int endindex = startdayindex + maxdatacount;
        float rand = 0;

        long baseprice = GetBasePrice();
        for (int i = startdayindex; i < endindex; i++)
        {
            // Each step feeds the previous rate into GlobaleData.NormalRand and adds a small
            // upward drift of 0.01 to 0.03.
            rand = GlobaleData.NormalRand(rand, Random.Range(0.2f, 0.4f)) + Random.Range(0.01f, 0.03f);

            // The floor keeps the price factor at 0.2 or above.
            rand = Mathf.Max(-0.8f, rand);

            PushHistoryData(i, rand);

            // Random.Range(0, 100) with ints yields 0..99, so about 8 percent of days get a buy
            // marker and 5 percent a sell marker.
            if(Random.Range(0,maxdatacount) < 8)
            {
                PushBuyData(i, 1);
            }

            if(Random.Range(0, maxdatacount) < 5)
            {
                PushSellData(i, 1);
            }
        }

        // Only logged; sellrate itself is not changed.
        long newbaseprice = GetPriceByRate(rand);

        Debug.Log(string.Format("{0}: {1}->{2}", GetName(), baseprice, newbaseprice));


    }

    public void ResetBuySellInfo()
    {
        for (int i = 0; i < historydatalist.Count;i++)
        {
            GuPiaoPriceInfo info = historydatalist[i];
            info.issell = false;
            info.isbuy = false;
            // Entries are structs, so the changed copy must be written back to take effect.
            historydatalist[i] = info;
        }
    }

    void PushHistoryData(int day, float v)
    {
        // Removes the oldest entry once the list holds more than maxdatacount items, before
        // appending the new one.
        if(maxdatacount < historydatalist.Count)
        {
            historydatalist.RemoveAt(0);
        }

        historydatalist.Add(new GuPiaoPriceInfo(day, v));
    }

    public void PushBuyData(int d, int num )
    {
        for(int i = 0; i < historydatalist.Count;i++)
        {
            // Only the first entry with a matching day is marked; if no entry has that day,
            // nothing changes.
            GuPiaoPriceInfo info = historydatalist[i];
            if(info.day == d )
            {
                info.isbuy = true;
                historydatalist[i] = info;
                break;
            }
        }
    }

    public void PushSellData(int d, int num)
    {
        for (int i = 0; i < historydatalist.Count; i++)
        {
            GuPiaoPriceInfo info = historydatalist[i];
            if (info.day == d)
            {
                info.issell = true;
                historydatalist[i] = info;
                break;
            }
        }
    }



    //初始化用户持有的数量
    public long GetInitNum()
    {
        int baseint = 588;
        // Offset added to havenum, e.g. 620 for an enum value of 2; it differs per type and is
        // hidden by GetShowNum.
        return baseint + ((int)GupiaoType*16);
    }

    //持有的数量
    long havenum;
    public void InitHaveNum()
    {
        // Sets the holding to the offset alone, which GetShowNum reports as zero shares.
        havenum = GetInitNum();
    }

    //添加持有的数量;
    public void AddHaveNum(long num)
    {
        havenum += num;
    }


    //获取显示的数量
    public long GetShowNum()
    {
        long res = havenum - GetInitNum();
        // Floored at 0, so a holding below the offset shows as none.
        if (res <= 0)
            res = 0;
        return res;
    }

    //某支股票买卖事件;
    public void BuyEvent(long _curbuynum, float _curSellrate)
    {
        long curShowNum = 0;
        float cur_buy_rate = buyrate;
        float newrate = _curSellrate;

        // With no current holding, the new buy rate is simply the current sell rate.
        if (0 < GetShowNum())
        {
            curShowNum = GetShowNum();

            //将现在持有的 加上新购买的计算出期望值
            
                
            newrate = (curShowNum * (1 + cur_buy_rate) + _curbuynum * (1 + _curSellrate)) / (_curbuynum + curShowNum) - 1;
        }
        // Weighted average of old and new cost factors. Example: 10 held at 0.2 plus 30 bought at
        // 0.6 gives (12 + 48)/40 - 1 = 0.5.
        buyrate = newrate;

        // The holding is rebuilt as offset plus old and new shares, so havenum ends at
        // GetInitNum() + 40 in the example above.
        long allbuynum = curShowNum + _curbuynum;

        //设置初始持有量
        InitHaveNum();
        //然后添加持有量
        
        AddHaveNum(allbuynum);

    }

    /// <summary>
    /// An overload with a day parameter, not an override of the parameterless base method, so calls
    /// through a CellDataInfo reference reach the base version.
    /// </summary>
    public virtual void DailySettlement(int day)
    {

    }

    public string Save()
    {
        // xmlinfo ends with ">" and so closes the opening gupiaocell tag itself.
        string xmlinfo = string.Format(" type=\"{0}\" isopen=\"{1}\" havenum=\"{2}\" "+
            "sellrate=\"{3}\" buyrate=\"{4}\" >"
            , (int)GupiaoType,IsOpen? 1:0,havenum,sellrate, buyrate);

        //保存历史数据
        System.Text.StringBuilder tempxml = new System.Text.StringBuilder();
        
        int count = historydatalist.Count;
        for(int i = 0; i < count; i++)
        {
            string priceXml = historydatalist[i].Save();
            tempxml.Append("\n");
            tempxml.Append(priceXml);
        }

        string entriesXml =tempxml.ToString();

        string historyxml = string.Format("<historydatalist>\n{0}\n</historydatalist>",entriesXml);

        // Output nests one gprpice element per history entry inside historydatalist inside
        // gupiaocell.
        string xml = string.Format("<gupiaocell {0}\n{1}\n</gupiaocell>", xmlinfo, historyxml);
        return xml;
    }

    public void Open(XmlElement dateElm)
    {
        // Clears the history first so loading replaces it instead of appending.
        historydatalist.Clear();
        
        GupiaoType = (GuPiaoType)int.Parse(dateElm.GetAttribute("type"));
        IsOpen = int.Parse(dateElm.GetAttribute("isopen")) == 1;

        // havenum is read back raw, offset included, matching what Save wrote.
        havenum = int.Parse(dateElm.GetAttribute("havenum"));

        sellrate = float.Parse(dateElm.GetAttribute("sellrate"));
        buyrate = float.Parse(dateElm.GetAttribute("buyrate"));


        // Expects the historydatalist child that Save writes; without it SelectSingleNode returns
        // null.
        XmlNodeList childnl = dateElm.SelectSingleNode("historydatalist").ChildNodes;

        // Each child is treated as an XmlElement and restored through GuPiaoPriceInfo.Open in
        // saved order.
        foreach (XmlElement childElm in childnl)
        {
            GuPiaoPriceInfo info = new GuPiaoPriceInfo();
            info.Open(childElm);

            historydatalist.Add(info);
        }

    }

    public override string GetName()
    {
        // The name comes from the language tables' per-type stock data.
        return LgManager.GetGuPiaoInfoStruct(GupiaoType).name;
    }
}
