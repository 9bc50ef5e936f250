/*
 * Models a parking lot that earns money once unlocked and moves forward one step per daily
 * settlement. Level, upgrade countdown, space count and expansion countdown are kept in
 * TempDatainfo fields and read through GetShowValue. BeginUpLvl and BeginAddCarPos start
 * countdowns that DailySettlement lowers by one, applying the level or space gain when they reach
 * zero. Income is earned only on settlements with no upgrade in progress, and it is added both to
 * the player's money and to MonthShouRu. Save and Open write and read the same XML attributes.
 */
using System.Xml;
using UnityEngine;


public class ParkLotInfo
{
    private TempDatainfo level = new TempDatainfo(7783);   //收费等级
    private TempDatainfo uplvltime = new TempDatainfo(5312);  //升级耗时间
    private TempDatainfo carpos = new TempDatainfo(893);  //停车位数量
    private TempDatainfo addcarposTime = new TempDatainfo(6423); //增加车位耗时间

    public ParkLotInfo()
    {
        IsOpen = false;
    }

    public bool IsOpen
    {
        get;
        private set;
    }

    public long MonthShouRu { get; private set; }

    public void MonthBeginEvent()
    {
        MonthShouRu = 0;
    }

    public void UnLock()
    {
        IsOpen = true;
        // Unlocking adds 100 spaces to whatever carpos already held.
        carpos.ChangeValue(100);
    }

    /// <summary>
    /// The fee per car is level + 1, so level 0 charges 1.
    /// </summary>
    public int GetShouFei()
    {
        return Level() + 1;
    }

    public int Level()
    {
        return (int)level.GetShowValue();
    }

    public bool IsArriveMaxLvl()
    {
        return 99 <= Level();
    }

    public long GetUnLockCost()
    {
        return 10000000;
    }

    public long GetWeiHuCost()
    {
        if (!IsOpen)
        {
            return 0;
        }
        long cur_carpos = carpos.GetShowValue();
        long cur_shoufei = GetShouFei();
        // Example: 100 spaces at level 0 give 100000 + (int)(100 × 1 × 0.1) = 100010, which the
        // next line rounds down to 100000. 1000 spaces at level 10 (fee 11) add about 1980, which
        // gives 101000 after rounding.
        long cost = 100000 + (int)(cur_carpos * cur_shoufei * (0.1f + Level() * 0.008f));
        cost = (cost / 1000) * 1000;
        return cost;
    }

    public void GetUplvlCost(ref long cost, ref int time)
    {
        long cur_carpos = carpos.GetShowValue();
        long cur_level = Level();
        // Example: level 2 with 100 spaces costs 3 × 200000 + 100 × 6000 = 1200000. It takes 2 × 5
        // + 20 + 100 / 500 = 30 settlements, because the division is integer. The time is capped
        // at 1000.
        cost = (cur_level + 1) * 200000 + cur_carpos * 6000;
        time = (int)(cur_level * 5 + 20 + cur_carpos / 500);
        time = Mathf.Min(time, 1000);
    }

    public void GetAddCarPosCost(ref long cost, ref int time)
    {
        long cur_level = Level();
        // The expansion size equals the current space count. At level 2 with 100 spaces the cost
        // is 900000 + 100 × 10000 = 1900000 and the time is 16 + 30 + 0 = 46, capped at 1500.
        cost = (cur_level + 1) * 300000 + EachAddCarPosNum() * (8000 + cur_level * 1000);
        time = (int)(cur_level * 8 + 30 + EachAddCarPosNum() / 300);
        time = Mathf.Min(time, 1500);
    }

    public long EachAddCarPosNum()
    {
        return carpos.GetShowValue();
    }

    public int UpLvlTime()
    {
        return (int)uplvltime.GetShowValue();
    }

    public int CarPos()
    {
        return (int)carpos.GetShowValue();
    }

    public int AddCarPosTime()
    {
        return (int)addcarposTime.GetShowValue();
    }




    public void BeginUpLvl()
    {
        // An upgrade that is already counting down blocks a new one. Otherwise the computed time
        // is added to the zero countdown; only the time output of GetUplvlCost is used here.
        if (0 < UpLvlTime())
        {
            return;
        }
        else
        {
            long cost = 0;
            int time = 0;
            GetUplvlCost(ref cost, ref time);
            uplvltime.ChangeValue(time);
        }


    }

    public void BeginAddCarPos()
    {
        if (0 < AddCarPosTime())
        {
            return;
        }
        else
        {
            long cost = 0;
            int time = 0;
            GetAddCarPosCost(ref cost, ref time);
            addcarposTime.ChangeValue(time);
        }
    }


    /// <summary>
    /// 每日结算
    /// </summary>
    public void DailySettlement()
    {
        if (!IsOpen)
        {
            return;
        }
        if (0 < UpLvlTime())
        {
            // The countdown drops by one per settlement. When it reaches zero the field is reset
            // and the level rises by one, so a count of 30 finishes on the 30th settlement.
            uplvltime.ChangeValue(-1);
            if (0 == UpLvlTime())
            {
                uplvltime.ResetValue();
                level.ChangeValue(1);
            }
        }
        else
        {
            #region 计算收入
            HospitalInfo hospitalinfo = Game.GameDataManager.HospitalInfo();
            long todaypeo = hospitalinfo.GetTodayPeo();
            // Paying cars are capped by the space count. Example: 250 visitors, 100 spaces, loss
            // rate 0.7, average stay 14 and fee 1 give 0.7 × 100 × 14 × 1 = 980.
            long benifitpeo = (long)Mathf.Min(todaypeo, CarPos());
            float lostrate = GlobaleData.NormalRand(0.7f, 0.1f);//本日入场损耗率 （无人准时取车的情况）
            // These lower bounds keep a low random draw from making the income zero or negative.
            lostrate = Mathf.Max(0.1f, lostrate);
            float avgtime = GlobaleData.NormalRand(14f, 1.5f);  //本日平均每辆车停留时间
            avgtime = Mathf.Max(0.5f, avgtime);
            long benifit = (long)(lostrate * benifitpeo * avgtime * GetShouFei());
            Game.GameDataManager.AddMoney(benifit);
            MonthShouRu += benifit;
            #endregion
        }
        if (0 < AddCarPosTime())
        {
            addcarposTime.ChangeValue(-1);
            if (0 == AddCarPosTime())
            {
                addcarposTime.ResetValue();
                // Adding EachAddCarPosNum, which equals the current count, doubles the spaces; for
                // example, 100 becomes 200.
                carpos.ChangeValue(EachAddCarPosNum());
            }
        }
    }

    #region 数据存储
    public string Save()
    {
        string content = string.Format("<parklotinfo isopen=\"{0}\" level=\"{1}\" uplvltime=\"{2}\"  carpos=\"{3}\" addcarposTime=\"{4}\" monthshouru=\"{5}\"  > </parklotinfo>",
                                                        IsOpen ? 1 : 0,
                                                        level.GetShowValue(),
                                                        uplvltime.GetShowValue(),
                                                        carpos.GetShowValue(),
                                                        addcarposTime.GetShowValue(),
                                                        MonthShouRu
                                                        );
        return content;
    }

    public void Open(XmlElement dataelm)
    {
        // GetAttribute returns an empty string for a missing attribute, so int.Parse or long.Parse
        // throws if any of these attributes is absent.
        IsOpen = int.Parse(dataelm.GetAttribute("isopen")) == 1;
        level.SetValue(long.Parse(dataelm.GetAttribute("level")));
        uplvltime.SetValue(long.Parse(dataelm.GetAttribute("uplvltime")));
        carpos.SetValue(long.Parse(dataelm.GetAttribute("carpos")));
        addcarposTime.SetValue(long.Parse(dataelm.GetAttribute("addcarposTime")));
        MonthShouRu = long.Parse(dataelm.GetAttribute("monthshouru"));
    }
    #endregion

}
