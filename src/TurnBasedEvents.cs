using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class NextDayEvent : GameEvent
{
    public NextDayEvent(int beginTime):base(beginTime)
    {
        EventType = GameEventType.event_nextday;
        // Very low priority so the day only advances after the other events of the same day have
        // run.
        Priority = EventPriority.very_low;
    }
    public NextDayEvent()
    {
        EventType = GameEventType.event_nextday;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        // Achievement progress is settled for the current day before the day counter moves on.
        Game.GameDataManager.ChengJiuM.DailySettlement(day);
        Game.Instance.NextDay();
        IsDone = true;
        return true;
    }
}
public class DailySettlementEvent : GameEvent
{
    public DailySettlementEvent(int beginTime) : base(beginTime)
    {
        Priority = EventPriority.medium;
        EventType = GameEventType.event_dailySettlement;

    }
    public DailySettlementEvent()
    {
        Priority = EventPriority.medium;
        EventType = GameEventType.event_dailySettlement;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        Game.Instance.DailySettlement();
        IsDone = true;
        return true;
    }
}
public class PauseEvent : GameEvent
{

    public PauseEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_pause;

    }
    public PauseEvent()
    {
        EventType = GameEventType.event_pause;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        // Only stops the turn loop; something else has to set IsPause back to false.
        Game.TurnBased.IsPause = true;
        IsDone = true;
        return true;
    }

}
public class PayoffEvent:GameEvent
{
    public PayoffEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_payoff;

    }
    public PayoffEvent()
    {
        EventType = GameEventType.event_payoff;
    }
   /// <summary>
   /// Branch profit is kept so the "next month" button can pass it on to the month settlement
   /// panel.
   /// </summary>
   long fenyuanlirun=0;
   /// <summary>
   /// Holds the amount due, reset and set again on every Update, and read when the pay button is
   /// pressed.
   /// </summary>
   TempDatainfo needpaymoney = new TempDatainfo(8712);
    public override bool Update(int day)
    {
        base.Update(day);
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        ParkLotInfo parklotinfo = info.parklotinfo;
        CanTeenInfo canteeninfo = info.canteeninfo;
        long kqmoney = 0;
        long parklot = parklotinfo.MonthShouRu;
        long cateen = canteeninfo.MonthShouRu;
        //子公司收益
        long fenyuanmoney = 0;
        HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
        List<CellDataInfo> glist =new List< CellDataInfo>();
        hospital.GetCanFenYuanList(glist);
        for(int i = 0; i < glist.Count; i++)
        {
            FenYuanInfo gongsi = (FenYuanInfo)glist[i];
            if (gongsi.IsOpen &&gongsi.IsXiuJianFinish())
            {
                long profit = gongsi.GetMonthProfit();
                fenyuanmoney += profit;
                // Branch profit is paid in straight away, before the player settles, and is also
                // listed as income in the bill.
                Game.GameDataManager.AddMoney(profit);
            }
        }
        fenyuanlirun = fenyuanmoney;
        //工资
        long keshiBwages = 0;
        long keshiSwages = 0;
        //维护
        long parklotBwages = parklotinfo.GetWeiHuCost();
        long cateenBwages = canteeninfo.GetWeiHuCost();
        //投资 
        long taoziBwages = 0;
        //税收
        long shuishou = 0;
        // Cleared first so an event reused from an earlier month does not keep last month's amount
        // due.
        needpaymoney.ResetValue();
        //用于计算 计算状态
        List<CellDataInfo> clist =new List< CellDataInfo>();
        Game.GameDataManager.HospitalInfo().GetKeShiList(clist);
        for (int i = 0; i < clist.Count; i++)
        {
            KeShiCellInfo kf = (KeShiCellInfo)clist[i];
            if (kf.IsOpen)
            {
                kqmoney += kf.GetMonthInCome();
                keshiBwages += kf.GetWeiHuCost();
                keshiSwages += kf.GetTotalXinZi();
            }
        }
        long moneyin = kqmoney + parklot + cateen + fenyuanmoney;
        long allout = keshiBwages + keshiSwages + parklotBwages + cateenBwages + taoziBwages;
        long money = moneyin - allout;
        // Tax applies only when net profit is above the limit and is a percentage of the whole net
        // profit. Example: net 1,000,000 at rate 10 gives 100,000 tax.
        if (GlobaleData.ShuiShouLimit() < money)
        {
            shuishou = (long)(money / 100f * GlobaleData.ShuiShouRate());
            allout += shuishou;
            money -= shuishou;
        }
        // The amount due is only the total outgoings plus tax; income is not taken off it.
        needpaymoney.SetValue(allout);
        //收入
        List<PayCellInfo> incellinfolist =new List< PayCellInfo>();
        PayCellInfo cell11 = new PayCellInfo(LgManager.GetLgById(392), GlobaleData.MoneySplit(kqmoney));
        PayCellInfo cell12 = new PayCellInfo(LgManager.GetLgById(393), GlobaleData.MoneySplit(parklot));
        PayCellInfo cell13 = new PayCellInfo(LgManager.GetLgById(394), GlobaleData.MoneySplit(cateen));
        PayCellInfo cell14 = new PayCellInfo(LgManager.GetLgById(395), GlobaleData.MoneySplit(fenyuanmoney));
        incellinfolist.Add(cell11);
        incellinfolist.Add(cell12);
        incellinfolist.Add(cell13);
        incellinfolist.Add(cell14);
        //支出
        List<PayCellInfo> outcellinfolist =new List< PayCellInfo>();
        PayCellInfo cell1 = new PayCellInfo(LgManager.GetLgById(396),  GlobaleData.MoneySplit(keshiBwages));
        PayCellInfo cell2 = new PayCellInfo(LgManager.GetLgById(397),GlobaleData.MoneySplit(keshiSwages));
        PayCellInfo cell3 = new PayCellInfo(LgManager.GetLgById(398),GlobaleData.MoneySplit( parklotBwages));
        PayCellInfo cell4 = new PayCellInfo(LgManager.GetLgById(399),GlobaleData.MoneySplit( cateenBwages));
        PayCellInfo cell5 = new PayCellInfo(LgManager.GetLgById(400),GlobaleData.MoneySplit( taoziBwages));
        PayCellInfo cell6 = new PayCellInfo(LgManager.GetLgById(401), GlobaleData.MoneySplit(shuishou));
        outcellinfolist.Add(cell1);
        outcellinfolist.Add(cell2);
        outcellinfolist.Add(cell3);
        outcellinfolist.Add(cell4);
        outcellinfolist.Add(cell5);
        outcellinfolist.Add(cell6);

      
        string bottomStr =LgManager.GetKeyValue(402, GlobaleData.MoneySplit(money));
        string leftStr = LgManager.GetKeyValue(403, GlobaleData.MoneySplit(allout));
        string str = string.Format("{0}\n{1}", bottomStr, leftStr);
        PopBoxInfo popboxInfo = new PopBoxInfo(string.Empty);
        popboxInfo.title = LgManager.GetLgById(86);
        popboxInfo.des = string.Empty;
        popboxInfo.btnTitle[0] = LgManager.GetLgById(92);
        popboxInfo.btnTitle[1] = LgManager.GetLgById(91);
        popboxInfo.btnTitle[2] = LgManager.GetLgById(268);
        popboxInfo.isShowMoney = true;
        popboxInfo.onClickEvent = BoxClick;
        Game.Instance.PayOffbox.Show(popboxInfo, incellinfolist, outcellinfolist, str);
        int level =Game.GameDataManager.HospitalLvl;
        TimeInfo timeinfo = GlobaleData.GetTimeInfo(day);
        // The level is clamped to 0..4 for the sponsor chance. Level 0 gets a sponsor in even
        // months; level L gets one in months divisible by L+1, for example level 2 in months 3, 6,
        // 9 and 12.
        level = Mathf.Max(0, level);
        level = Mathf.Min(4, level);
        bool isHaveZhaZu = false;
        if(level == 0)
        {
            if(timeinfo.month % 2 == 0)
            {
                isHaveZhaZu = true;
            }
        }
        else
        {
            if(timeinfo.month % (level + 1) == 0)
            {
                isHaveZhaZu = true;
            }
        }
        Game.Instance.PayOffbox.SetIsZhaZu(isHaveZhaZu);
        return true;
    }
    protected virtual int BoxClick(int type)
    {
        if (type == 0)
        {//我要交费
            // Deducts the full amount due; if that fails the bankruptcy view is shown and the
            // event stays open.
            long needpay = needpaymoney.GetShowValue();
            bool result=Game.GameDataManager.DeductMoney(needpay,true);
            if (result)
            {
                IsDone = true;
                Game.Instance.UpdateInfo();
                return 0;
            }
            else
            {
                Game.Instance.PayOffbox.ShowPoChan();
            }
            return 1;
        }
        else if (type == 1)
        {//看下个月的月结算表  or 關閉按鈕
            // Returns 1 so the bill box stays open while the month settlement panel is shown on
            // top.
            Game.Instance.MonthSettleUI.shuiShou = 1;
            Game.Instance.MonthSettleUI.fenyuanprofit = fenyuanlirun;
            Game.Instance.MonthSettleUI.Show();
            return 1;
        }else
        {//广告
            PalyAdsInfo  info =new PalyAdsInfo();
            info.palyAdsCallBack = ZhanzhuPlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
    }
    /// <summary>
    /// 月结算找茬 
    /// </summary>
    /// <param name="info"></param>
    void ZhanzhuPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // With these constants the range is always 100,000..50,000 before the swap, so the
            // payout comes out between 50,000 and 100,000 no matter the hospital level.
            long mins = 50000;
            long mins1 = mins * 2;
            int minrate1 = 15;
            int minrate2 = 10;
            long moneymax = 100000;
            float rate1 = 1f / minrate1;
            float rate2 = 1f / minrate2;
            long min1 = (long)(moneymax *rate1);
            long max1 = (long)(moneymax *rate2);
            min1 = System.Math.Max(mins, min1);
            max1 = System.Math.Max(mins1, max1);
            if(max1 < min1)
            {
                long swap=max1;
                max1 = min1;
                min1 = swap;
            }
            // The float Random.Range overload is used, and the result is cut off to a whole
            // number.
            long money = (long)Random.Range(min1,max1);
            int sw = 0;
            // About 81% chance (values 0..80 out of 0..99) of also gaining prestige equal to the
            // hospital level.
            if (Random.Range(0,100)<=80){
                sw = GetZhanZhuSW();
                Game.GameDataManager.AddPrestige(sw);
            }
            Game.GameDataManager.AddMoney(money);
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            string str = string.Format(LgManager.GetLgById(213),GlobaleData.MoneySplit(money),sw);
            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

            // The sponsor offer is turned off so it can only be claimed once per bill.
            Game.Instance.PayOffbox.SetIsZhaZu(false);
            Game.Instance.UpdateInfo();
            Game.Instance.PayOffbox.UpdateMoney();
        }
    }
    int GetZhanZhuSW()
    {
        int hospitalLvl = Game.GameDataManager.HospitalLvl;
        return hospitalLvl;
    }
}
public class LeaveJobEvent : GameEvent
{
    public LeaveJobEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_leaveJob;
    }
    public LeaveJobEvent()
    {
        EventType = GameEventType.event_leaveJob;
    }
    List<PeopleInfo> leaveList =new List<PeopleInfo>();
    public override bool Update(int day)
    {
        base.Update(day);
        Game.GameDataManager.LeaveJobEvent(leaveList);
        // The event finishes at once when nobody left; otherwise it stays open until the dismiss
        // button.
        if (leaveList.Count == 0)
        {
            IsDone = true;
            return true;
        }

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = string.Format(LgManager.GetEventDes(4), leaveList.Count);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.btnTitle[1] = LgManager.GetLgById(92);
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info,0);
        return true;
    }

    protected int BoxClick(int type)
    {
        // Button 1 only shows the leavers and leaves the event open, so the box can still be
        // closed afterwards.
        if (type == 1)
        {
            CommonListUIInfo info =new CommonListUIInfo();
            info.keshiinfo = null;
            info.cellDataInfoList = new List<CellDataInfo>();
            for (int i = 0; i < leaveList.Count; i++)
            {
                info.cellDataInfoList.Add(leaveList[i]);
            }
            info.title = LgManager.GetLgById(122);
            info.peotype = PeoType.PeoType_both;
            info.isCanMulSel = false;
          
            info.functype = FuncType.FuncType_show;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_ability);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_keshi);
            info.titleList.Add(TitelType.TitelType_xingfudu);
            info.titleList.Add(TitelType.TitelType_entrytime);
            Game.Instance.PeopleListUI.Show(info);
      
            return 1;
        }
        else
        {
            IsDone = true;
            return 0;
        }
    }
}
public class PlayAdsEvent : GameEvent
{
    public PlayAdsEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_palyAds;
    }
    public PlayAdsEvent()
    {
        EventType = GameEventType.event_palyAds;
    }
    long money;
    public override bool Update(int day)
    {
        base.Update(day);
        BigInteger2.BigInteger allMoney = Game.GameDataManager.HosptialMoney;
        // The balance is converted through text; a value beyond the long range counts as
        // long.MaxValue and is clamped below.
        long mon = allMoney < long.MaxValue ? long.Parse(allMoney.ToString()) : long.MaxValue;
        long mins = 1000000;
        long maxs = 100000000;
        // The balance is clamped to 1,000,000..100,000,000 before the reward range is worked out.
        if (mon < mins)
        {
            mon = mins;
        }
        if (maxs < mon)
        {
            mon = maxs;
        }
        long hospitalLvl = Game.GameDataManager.HospitalLvl;
        // Higher levels shrink the divisor (integer division). Example: level 4 on 10,000,000
        // gives 10,000,000/13 ≈ 769,230 up to 10,000,000/8 = 1,250,000.
        long min1 =mon/(15-hospitalLvl/2);
        long max1 = mon / (10-hospitalLvl/2);
        // The reward is picked now and shown as a range; the same amount is paid if the ad
        // finishes.
        money =(long)Random.Range(min1,max1);
        int[] arr = { 5, 6, 7, 8, 9, 10, 11, 12 };
        int index=Random.Range(0,arr.Length);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        string str = string.Format("{0}\n( {1} ~ {2} )", LgManager.GetEventDes(arr[index]), GlobaleData.MoneySplit(min1), GlobaleData.MoneySplit(max1));
        info.des = str;
        info.btnTitle[0] = LgManager.GetLgById(124);
        info.isShowClose = true;
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info, 0);
        return true;
    }

    protected int BoxClick(int type)
    {
        if (type == 0)
        {//播放

          PalyAdsInfo   info =new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
        else
        {
            // Closing the box ends the event; a failed ad leaves it open so the player can try
            // again.
            IsDone = true;
            return 0;
        }
    }
    void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            string str = string.Format(LgManager.GetLgById(125), GlobaleData.MoneySplit(money));
            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
            Game.GameDataManager.AddMoney(money);
            Game.Instance.PopBox.Hide();
            IsDone = true;
        }
    }
}
public class UpdateStarEvent : GameEvent
{
    public UpdateStarEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_updateStar;
    }
    public UpdateStarEvent()
    {
        EventType = GameEventType.event_updateStar;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        GameDataManager info = Game.GameDataManager;
        int level = info.HospitalLvl;
        // At level 10 or above there is no next rating, so the event ends and returns false.
        if (10 <= level)
        {//最后一级了，不在提示了
            IsDone = true;
            return false;
        }
       List<PingJiTerms> termic =new List<PingJiTerms>();
        info.GetPingJiTermsList(level + 1, termic);
        // Only the first requirement for the next level is checked.
        bool isFinish = info.IsFinishPingJiTerms(termic[0]);
        if (isFinish)
        {
            string lateName = LgManager.GetHospitalLvlStr(level + 1);
            PopBoxInfo popInfo = new PopBoxInfo(string.Empty);
            popInfo.title = string.Empty;
            popInfo.des = string.Format(LgManager.GetLgById(165), lateName, info.GetHosptailName());
            popInfo.btnTitle[0] = LgManager.GetLgById(34);
            popInfo.isShowMoney = true;
            popInfo.onClickEvent = BoxClick;
            Game.Instance.PopBox.Show(popInfo, 0);
        }
        else
        {
            PopBoxInfo popInfo = new PopBoxInfo(string.Empty);
            popInfo.title = string.Empty;
            popInfo.des =LgManager.GetLgById(166);
            popInfo.btnTitle[0] = LgManager.GetLgById(34);
            popInfo.isShowMoney = true;
            popInfo.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(popInfo, 0);
        }
        return true;
    }
    protected int BoxClick2(int type)
    {
            IsDone = true;
            return 0;
    }
    protected int BoxClick(int type)
    {
        IsDone = true;
        long prestige = Game.GameDataManager.Prestige();
        // The bonus is 20% of prestige plus 1..9, capped at 200. Example: prestige 500 gives 100
        // plus the random part.
        int prestigeBonus =(int)( prestige * 0.2f) + Random.Range(1, 10);
        prestigeBonus = Mathf.Min(200, prestigeBonus);
        Game.GameDataManager.SWJiangChange(prestigeBonus);
        // The record is written after the level goes up, so it stores the new level with the
        // current day.
        Game.GameDataManager.HospitalUpLvl();
        HospitalInfo hospitalInfo = Game.GameDataManager.HospitalInfo();
        hospitalInfo.AddPingJiRecord2(hospitalInfo.level, Game.GameDataManager.Day);
        return 0;
    }
}
