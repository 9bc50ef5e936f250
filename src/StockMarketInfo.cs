/*
 * Runs a stock market with two lists. The first holds market entries, one per GuPiaoType, whose
 * sell rates gain new days on each settlement. The second holds the player's holdings.
 * RefreshShiChangGuPiaoList adds any missing types, appends new rates and then opens a random
 * subset through RefreshIsOpenState; only open entries are offered by the lookups. Buying and
 * selling change the holdings and record a count of one in the matching market entry for the
 * current day. Save and Open persist the capacity, the refresh count and both lists as XML.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class StockMarketInfo
{
    /// <summary>
    /// Market entries. After a refresh, every type from GuPiao_001 up to GeneType_count has an
    /// entry here.
    /// </summary>
    List<GuPiaoCellInfo> shichanggupiaolist = new List<GuPiaoCellInfo>();
    /// <summary>
    /// Player holdings. BuyGuPiao reuses an existing entry of the same type instead of adding
    /// another one.
    /// </summary>
    List<GuPiaoCellInfo> playergupiaolist = new List<GuPiaoCellInfo>();

    public StockMarketInfo()
    {
    }

    TempDatainfo bagcapaticy = new TempDatainfo(-3213);

    public void InitInfo()
    {
        // Sets the starting capacity to 100 units, overwriting any earlier value.
        bagcapaticy.SetValue(100);
    }

    /// <summary>
    /// This class only saves and restores this count.
    /// </summary>
    public int CanUseRefreshGPSize { get; set; }

    //可用股票刷新几率
    public int GetCanUseRefreshGPSizeMax()
    {
        return 3;
    }

    public long GpBagCapaticy()
    {
        return bagcapaticy.GetShowValue();
    }

    public void AddBagCapaticy(long v)
    {
        bagcapaticy.ChangeValue(v);
    }

    public void GetCanUseShiChangGuPiaoList(ref List<CellDataInfo> datalist)
    {
        // An empty list triggers a full refresh, so the first query also back-fills the rate
        // history and picks the open stocks.
        if(shichanggupiaolist.Count == 0)
        {
            RefreshShiChangGuPiaoList();
        }

        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            if (info.IsOpen)
            {
                datalist.Add(shichanggupiaolist[i]);
            }
        }
    }

    public void GetPlayerGuPiaoList(ref List<CellDataInfo> datalist)
    {
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            datalist.Add(playergupiaolist[i]);
        }
    }

    public void RefreshShiChangGuPiaoList()
    {
        // An empty list means first-time setup, which back-fills the rate history instead of
        // adding a single day.
        bool isInit = false;
        if (shichanggupiaolist.Count == 0)
        {
            isInit = true;
        }

        GlobaleData.ResetRandSeed();
        for (GuPiaoType gptype = GuPiaoType.GuPiao_001; gptype < GuPiaoType.GeneType_count; gptype++)
        {
            // Adds an entry only for a type that is not yet present, so repeated refreshes keep
            // existing entries and their histories.
            bool have = false;
            for (int i = 0; i < shichanggupiaolist.Count; i++)
            {
                GuPiaoCellInfo tmpgupiao = shichanggupiaolist[i];
                if (tmpgupiao.GupiaoType == gptype)
                {
                    have = true;
                    break;
                }
            }
            if (!have)
            {
                GuPiaoCellInfo info = new GuPiaoCellInfo();
                info.GupiaoType = gptype;
                shichanggupiaolist.Add(info);
            }
        }

        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            info.IsOpen = false;
        }

        TimeInfo time = Game.GameDataManager.GetTimeInfo();
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            // Normally only day totalDay + 1 receives a new rate.
            int minday = time.totalDay + 1;
            int maxday = minday;
            if (isInit)
            {
                minday = 1;
                maxday = time.totalDay + 1;
                // The back-fill is limited to at most the last 101 days, ending at totalDay + 1,
                // starting no earlier than day 1.
                minday = Mathf.Max(maxday - 100, minday);
            }

            for (int curday = minday; curday <= maxday; curday++)
            {
                // Each day's rate is drawn around the rate GetSellRate currently returns, with a
                // spread chosen between 0.1 and 0.3. It is then raised by 0.0002 and floored at
                // -0.9.
                float rate = info.GetSellRate();
                float varrate = GlobaleData.NormalRand(rate, Random.Range(0.1f, 0.3f)) + 0.0002f;
                varrate = Mathf.Max(-0.9f, varrate);
                info.SetSellRate(curday, varrate);
            }
        }


        // Which stocks open is decided after the rates are set, and this replaces the false flags
        // set above.
        RefreshIsOpenState();
    }

    public GuPiaoCellInfo GetCanUseShiChangGuPiaoInfo(GuPiaoType gptype)
    {
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            if(info.GupiaoType == gptype)
            {
                // A type that exists but is closed returns null just like a missing type, so this
                // lookup never hands out a closed stock.
                if (!info.IsOpen)
                {
                    return null;
                }
                return info;
            }
        }
        return null;
    }

    public long GetPlayerCurGuPiaoNumByType(GuPiaoType type)
    {
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = playergupiaolist[i];
            if (info.GupiaoType == type)
            {
                return info.GetShowNum();
            }
        }
        return 0;
    }

    public int GetCurCanUseShiChangGuPiaoNum()
    {
        int num = 0;
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            if (info.IsOpen)
            {
                num++;
            }
        }
        return num;
    }

    public long GetShiChangShowGuPiaoSize()
    {
        // The fixed number of market slots that RefreshIsOpenState tries to fill.
        return 10;
    }

    public long GetCurPlayerGuPiaoNum()
    {
        long num = 0;
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            num += playergupiaolist[i].GetShowNum();
        }
        return num;
    }

    //数据包可用数量
    public long GetCanUseGuPiaoSize()
    {
        long maxbg = GpBagCapaticy();
        // Example: a capacity of 100 with holdings of 30 and 45 leaves 25. The result is not
        // clamped.
        long canUsebg = maxbg - GetHaveUseGuPiaoSize();
        return canUsebg;
    }

    //数据包已用数量
    public long GetHaveUseGuPiaoSize()
    {
        long usebg = 0;
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            usebg += playergupiaolist[i].GetShowNum();
        }
        return usebg;
    }

    public void BuyGuPiao(long buynum, GuPiaoCellInfo buygupiaoinfo)
    {
        GuPiaoCellInfo findplayercelldata = null;
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = playergupiaolist[i];
            if (info.GupiaoType == buygupiaoinfo.GupiaoType)
            {
                findplayercelldata = info;
                break;
            }
        }

        if (findplayercelldata == null)
        {
            // A first purchase of a type creates a holding entry and initialises its count before
            // BuyEvent receives the amount and the market's current rate.
            findplayercelldata = new GuPiaoCellInfo();
            findplayercelldata.GupiaoType = buygupiaoinfo.GupiaoType;
            findplayercelldata.InitHaveNum();
            playergupiaolist.Add(findplayercelldata);
        }

        findplayercelldata.BuyEvent(buynum, buygupiaoinfo.GetSellRate());

        AddBuyOrSellHistoryData(GuPiaoOpeType.GuPiaoOpeType_buy, buygupiaoinfo.GupiaoType);
    }

    public void SellGuPiao(long sellnum, GuPiaoCellInfo sellgupoiaoinfo)
    {
        // The shown count of the passed entry is taken as the amount held. Holding 50 and selling
        // 50 leaves 0, which removes the holding of that type; selling 20 subtracts 20 and leaves
        // 30.
        long shengyu = sellgupoiaoinfo.GetShowNum() - sellnum;
        if (shengyu <= 0)
        {
            for (int i = 0; i < playergupiaolist.Count; i++)
            {
                GuPiaoCellInfo info = playergupiaolist[i];
                if (info.GupiaoType == sellgupoiaoinfo.GupiaoType)
                {
                    playergupiaolist.RemoveAt(i);
                    break;
                }
            }
        }
        else
        {
            sellgupoiaoinfo.AddHaveNum(-sellnum);
        }
        AddBuyOrSellHistoryData(GuPiaoOpeType.GuPiaoOpeType_sell, sellgupoiaoinfo.GupiaoType);
    }

    public void AddBuyOrSellHistoryData(GuPiaoOpeType opetype, GuPiaoType type)
    {
        // History is keyed by totalDay, while new rates are generated for totalDay + 1. A type
        // missing from the market list records nothing.
        int day = Game.GameDataManager.GetTimeInfo().totalDay;
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            if (info.GupiaoType == type)
            {
                if (opetype == GuPiaoOpeType.GuPiaoOpeType_buy)
                {
                    info.PushBuyData(day, 1);
                }
                else
                {
                    info.PushSellData(day, 1);
                }
                break;
            }
        }
    }

    public void RefreshIsOpenState()
    {
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            info.IsOpen = false;
        }

        List<GuPiaoCellInfo> resourcelist = new List<GuPiaoCellInfo>();
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            GuPiaoCellInfo info = shichanggupiaolist[i];
            resourcelist.Add(info);
        }

        // The slot count comes from the stock market info held by the hospital info, read through
        // the global game data manager.
        int openmaxcount = (int)Game.GameDataManager.HospitalInfo().stockMarketinfo.GetShiChangShowGuPiaoSize();
        int openedsize = 0;
        for (int i = 0, iMax = resourcelist.Count; i < iMax; i++)
        {
            GuPiaoCellInfo info = resourcelist[i];
            // The chance is the remaining slots over the remaining stocks. For example, 10 slots
            // among 25 stocks start at 0.4, and the chance rises as stocks are passed over. With
            // fewer stocks than slots the chance exceeds 1, so each of them opens.
            float rate = (openmaxcount - openedsize) * 1.0f / (iMax - i);
            info.IsOpen = false;
            if (Random.Range(0.0f, 1.0f) < rate)
            {
                info.IsOpen = true;
                openedsize++;
            }

            // Stopping once the slots are filled leaves every later stock closed from the reset
            // above.
            if (openedsize >= openmaxcount)
            {
                break;
            }
        }


        Debug.Log(string.Format("本轮开市股票数量:{0} , 实际开市数量：{1}", openmaxcount, openedsize));
    }

    /// <summary>
    /// The day argument is not used; each settlement performs one refresh.
    /// </summary>
    public void DailySettlement(int d)
    {
        RefreshShiChangGuPiaoList();
    }



    #region 数据存储
    public string Save()
    {
        // The refresh count and the current capacity become attributes of the root element.
        string attribute = string.Format("refresh=\"{0}\"  bagsize=\"{1}\"  ", CanUseRefreshGPSize, GpBagCapaticy());

        string cellcontent = string.Empty;
        for (int i = 0; i < shichanggupiaolist.Count; i++)
        {
            cellcontent = string.Format("{0}\n{1}", cellcontent, shichanggupiaolist[i].Save());
        }
        string shigchangcelllist = string.Format("<shichanggupiaolist>{0}\n</shichanggupiaolist>", cellcontent);

        string cellcontent2 = string.Empty;
        for (int i = 0; i < playergupiaolist.Count; i++)
        {
            cellcontent2 = string.Format("{0}\n{1}", cellcontent2, playergupiaolist[i].Save());
        }
        string playercelllist = string.Format("<playergupiaolist>{0}\n</playergupiaolist>", cellcontent2);

        string content = string.Format("{0}\n{1}", shigchangcelllist, playercelllist);

        string restr = string.Format("<stockmarkinfo {0}>\n{1}\n</stockmarkinfo>", attribute, content);
        return restr;
    }

    public void Open(XmlElement dataelm)
    {
        // Both child lists must exist, because SelectSingleNode returns null for a missing one and
        // reading ChildNodes then throws.
        CanUseRefreshGPSize = int.Parse(dataelm.GetAttribute("refresh"));
        bagcapaticy.SetValue(long.Parse(dataelm.GetAttribute("bagsize")));

        shichanggupiaolist.Clear();
        XmlNodeList shichanggupiaolist_nodes = dataelm.SelectSingleNode("shichanggupiaolist").ChildNodes;
        foreach (XmlElement cellelm in shichanggupiaolist_nodes)
        {
            GuPiaoCellInfo celldata = new GuPiaoCellInfo();
            celldata.Open(cellelm);
            this.shichanggupiaolist.Add(celldata);
        }

        playergupiaolist.Clear();
        XmlNodeList playergupiaolist_nodes = dataelm.SelectSingleNode("playergupiaolist").ChildNodes;
        foreach (XmlElement cellelm in playergupiaolist_nodes)
        {
            GuPiaoCellInfo celldata = new GuPiaoCellInfo();
            celldata.Open(cellelm);
            this.playergupiaolist.Add(celldata);
        }
    }
    #endregion
}
