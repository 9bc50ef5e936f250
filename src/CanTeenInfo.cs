/*
 * Tracks whether the canteen is unlocked, its income for the current month, and its production
 * machines, with at most one stored machine per type. Machines are stored only through
 * UnLockProduce or Open. GetProduceList fills in missing types with fresh instances that are not
 * stored. DailySettlement and GetWeiHuCost both read hospital data from Game.GameDataManager and
 * count only machines whose IsOpen is true. Settlement adds each day's earnings to the player's
 * money and to MonthShouRu, which MonthBeginEvent sets back to zero. Save and Open write and read
 * the state as a canteeninfo XML element that holds a producelist.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class CanTeenInfo
{
    /// <summary>
    /// Keyed by machine type. UnLockProduce and Open are the only places that add entries.
    /// </summary>
    private  Dictionary<ProduceType, ProduceInfo> produceInfoList = new Dictionary<ProduceType, ProduceInfo>();
    public  CanTeenInfo()
    {
        IsOpen = false;
    }
    //是否已解锁
    public bool IsOpen { get; private set; }
    //月收入
    public  long MonthShouRu { get; private set; }


    //月初重置
    public  void MonthBeginEvent()
    {
        MonthShouRu = 0;
    }
    //获得维护成本
    public long GetWeiHuCost()
    {
        if (!IsOpen)
            return 0;
        // Example: base 120000 and one open machine with hospital level 2, type 1, init profit 500
        // and machine level 3. That machine adds 10000*2 + 30*(200 + 400 + 500 + 30) = 20000 +
        // 33900 = 53900, for a total of 173900.
        long totalcost = 120000;
        HospitalInfo hosInfo =   Game.GameDataManager.HospitalInfo();
        int hospitaldengji = hosInfo.level;

        foreach (var produceInfo in produceInfoList.Values)
        {
            if (produceInfo.IsOpen)
            {
                int produceType = (int)produceInfo.GetProduceType();
                totalcost += 10000 * hospitaldengji + 30L * (hospitaldengji * 100 + (produceType + 1) * 200 + produceInfo.GetInitProfit() + 10 * produceInfo.GetProduceLvl());
            }
        }

      
        return totalcost;
    }

    //已解锁的生产机数量
    public int GetUnLockNum()
    {
        int count = 0;
        foreach (var produceInfo in produceInfoList.Values)
        {
            if (produceInfo.IsOpen)
            {
                count++;
            }
        }
        return count;
    }
    //获得生产机列表
    public  void GetProduceList( out List<CellDataInfo> list )
    {
        list = new List<CellDataInfo>();
        // Walks every type below ProduceType_Count so the list always holds one cell per type,
        // unlocked or not.
        for (ProduceType type = ProduceType.ProduceType_0; type < ProduceType.ProduceType_Count; type++)
        {
            ProduceInfo produceInfo = GetProduceInfo(type);
            if (produceInfo == null)
            {
                // The fresh instance is not added to produceInfoList, so it is neither saved nor
                // counted until it is passed to UnLockProduce.
                produceInfo = CreateProduce(type);
            }
            list.Add(produceInfo);
        }
    }

    //解锁生产机
    public  void UnLockProduce(ProduceInfo elm)
    {
       ProduceType type =   elm.GetProduceType();
        // A type that is already stored is ignored, so UnLockEvent never runs twice for the same
        // type.
        if (!produceInfoList.ContainsKey(type))
        {
            elm.UnLockEvent();
            produceInfoList.Add(type, elm);
        }
    }

    //创建生产机
    private  ProduceInfo  CreateProduce( ProduceType type )
    {
        ProduceInfo produceInfo = new ProduceInfo(type);
        return produceInfo;
    }
    //获得生产机
    public  ProduceInfo GetProduceInfo( ProduceType type )
    {
        ProduceInfo produceInfo = null;
        // Returns null when no machine of this type is stored.
        produceInfoList.TryGetValue(type, out produceInfo);
        return produceInfo;
    }


    //解锁食堂
    public  void UnLock()
    {
        IsOpen = true;
    }
    //食堂解锁费用
    public  long GetUnLockCost()
    {
        // A fixed amount. UnLock only sets the flag and does not charge this cost itself.
        return 40000000;
    }
    //日结
    public  void DailySettlement()
    {
        if (!IsOpen)
            return;

        HospitalInfo hosInfo = Game.GameDataManager.HospitalInfo();
        //当日上班总人数
        long dayWorkPeoNum = hosInfo.GetTodayPeo();
        foreach (var produceInfo in produceInfoList.Values)
        {
            if (produceInfo.IsOpen)
            {
               // The machine settles first, so the SZD and profit values read below are the ones
               // after its own daily update.
               produceInfo.DailySettlement();

                float professionRate = GlobaleData.NormalRand(0.14f, 0.05f);
                //概率最小3%
                professionRate = UnityEngine.Mathf.Max(0.03f, professionRate);

                float sRateByLvl = produceInfo.GetSZD() * 0.01f;

                professionRate += sRateByLvl;

                long money = produceInfo.GetProfit();

                // Example: profit 100, rate 0.14 + SZD 2 * 0.01 = 0.16, and 500 workers give 100 *
                // 0.16 * 500 = 8000. The cast drops any fraction.
                long thatdayProfit = (long)(money * professionRate * dayWorkPeoNum);

                Game.GameDataManager.AddMoney(thatdayProfit);
                MonthShouRu += thatdayProfit;
              
            }
        }
    }

    public  string Save()
    {
        string cantainInfoStr = string.Format("isopen=\"{0}\"  monthshouru=\"{1}\"  ", IsOpen ? 1 : 0, MonthShouRu);

        string productlist = string.Empty;
        foreach (var item in produceInfoList.Values)
        {
            if (item.IsOpen)
            {
                // Only open machines are written, each on its own line.
                productlist = string.Format("{0}\n{1}", productlist, item.Save());
            }
        }

        string produceListStr = string.Format("<producelist>{0}\n</producelist>", productlist);

        string datastr = string.Format("{0}", produceListStr);
        string infostr = string.Format("<canteeninfo {0}>\n{1}\n</canteeninfo>", cantainInfoStr, datastr);
        return infostr;
    }
    public  void Open(XmlElement dataelm)
    {
        // isopen and monthshouru must be present. GetAttribute returns an empty string for a
        // missing attribute, and Parse throws on it.
        IsOpen = int.Parse(dataelm.GetAttribute("isopen")) == 1;
        MonthShouRu = long.Parse(dataelm.GetAttribute("monthshouru"));

        produceInfoList.Clear();

        XmlNodeList xmlelmlist = dataelm.SelectSingleNode("producelist").ChildNodes;
        // Every child must be an element with a type attribute. A repeated type makes Add throw.
        // Loaded machines do not go through UnLockEvent.
        foreach (XmlElement elm in xmlelmlist)
        {
            ProduceType type = (ProduceType)int.Parse(elm.GetAttribute("type"));
            ProduceInfo ele = CreateProduce(type);
            ele.Open(elm);
            produceInfoList.Add(type, ele);
        }
    }

}
