/*
 * Runs the year-end bonus. It totals salaries and staff of open departments and lets the player
 * pick 1 to 99 months. Paying deducts the salary total times the months, raises the loyalty of
 * every doctor and nurse in open departments, and calls SWJiangChange with a positive amount.
 * Declining sets the months to 0, runs the same loyalty pass and calls SWJiangChange with a
 * negative amount. The month field is written by the number selector and read by the click handler
 * and NianZhongJiangResult.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BigInteger2;

public class NianZhongJiangEvent : GameEvent
{
    /// <summary>
    /// Sum of GetTotalXinZi over open departments, which is the cost of one month.
    /// </summary>
    private long nzjMoney;
    private int month;
    /// <summary>
    /// Staff count of open departments; it scales the SWJiangChange amounts.
    /// </summary>
    private int peonum;
    public NianZhongJiangEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_nianzhongjiang;
    }

    public NianZhongJiangEvent()
    {
        EventType = GameEventType.event_nianzhongjiang;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        GetNianZhongJiangMoney();
        // With no salary in open departments there is nothing to pay, so the event ends without a
        // box.
        if (nzjMoney == 0)
        {
            IsDone = true;
            return true;
        }
        month = 1;
        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = GetNianZhongJiangDes(month);
        boxinfo.btnTitle[0] = LgManager.GetLgById(201);
        boxinfo.btnTitle[1] = LgManager.GetLgById(116);
        boxinfo.onClickEvent = BoxClick; ;
        boxinfo.isShowMoney = true;
        boxinfo.IsShowNumBtn = true;
        boxinfo.minNum = 1;
        boxinfo.maxNum = 99;
        boxinfo.curNum = month;
        boxinfo.onNumClickEvent = ExpendNumClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }

    protected int BoxClick(int type)
    {
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        if (type == 0)
        {
            //年中奖             
            long needmoney = nzjMoney * month;
            // If the deduction fails, nothing else happens here and the event stays pending.
            if (Game.GameDataManager.DeductMoney(needmoney, true))
            {
                PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
                boxinfo.title = string.Empty;
                boxinfo.des = LgManager.GetLgById(200);
                NianZhongJiangResult();
                // peonum / 20 clamped to 1..10. The int Range excludes its top, so 100 staff give
                // 5 and a change of 5 to 7.
                int randomMin = peonum / 20;
                randomMin = Mathf.Min(randomMin, 10);
                randomMin = Mathf.Max(randomMin, 1);
                boxinfo.btnTitle[0] = LgManager.GetLgById(34);
                boxinfo.isShowMoney = true;
                boxinfo.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(boxinfo);
                Game.GameDataManager.SWJiangChange(UnityEngine.Random.Range(randomMin, randomMin + 3));

                Game.GameDataManager.ChengJiuM.AddNzjCount();
            }
            else
            {
                //资金不足

            }
            return 1;
        }

        // Any choice other than 0 declines the bonus. No month is paid, so loyalty gains nothing
        // and may drop.
        PopBoxInfo boxinfo2 = new PopBoxInfo(string.Empty);
        boxinfo2.title = string.Empty;
        boxinfo2.des = LgManager.GetLgById(197);
        month = 0;
        NianZhongJiangResult();

        // peonum / 10 clamped to 2..20: 45 staff lose 4, and 5 staff still lose 2.
        int randomMin2 = peonum / 10;
        randomMin2 = Mathf.Min(randomMin2, 20);
        randomMin2 = Mathf.Max(randomMin2, 2);

        boxinfo2.btnTitle[0] = LgManager.GetLgById(34);
        boxinfo2.isShowMoney = true;
        boxinfo2.onClickEvent = BoxClick2;
        Game.Instance.PopBox.Show(boxinfo2);
        Game.GameDataManager.SWJiangChange(-randomMin2);

        return 1;
    }

    protected int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }

    private int ExpendNumClick(long num)
    {
        // GetNianZhongJiangDes also stores num in month, so the last number shown is the one later
        // paid.
        Game.Instance.PopBox.UpdateDes(GetNianZhongJiangDes((int)num));
        return 0;
    }

    private void GetNianZhongJiangMoney()
    {
        GameDataManager gameDataManger = Game.GameDataManager;
        HospitalInfo hospital = gameDataManger.HospitalInfo();
        List<CellDataInfo> keshiList = new List<CellDataInfo>();
        hospital.GetKeShiList(keshiList);
        nzjMoney = 0;
        peonum = 0;
        for (int i = 0; i < keshiList.Count; i++)
        {
            KeShiCellInfo keShiInfo = (KeShiCellInfo)keshiList[i];
            if (keShiInfo.IsOpen)
            {
                nzjMoney += keShiInfo.GetTotalXinZi();
                peonum += keShiInfo.GetTotalPeoSize();
            }
        }
    }

    private void NianZhongJiangResult()
    {
        GameDataManager gameDataManger = Game.GameDataManager;
        HospitalInfo hospital = gameDataManger.HospitalInfo();
        List<CellDataInfo> keshiList = new List<CellDataInfo>();
        hospital.GetKeShiList(keshiList);
        for (int i = 0; i < keshiList.Count; i++)
        {
            KeShiCellInfo keShiInfo = (KeShiCellInfo)keshiList[i];
            if (keShiInfo.IsOpen)
            {
                List<CellDataInfo> peoList = new List<CellDataInfo>();
                keShiInfo.GetDoctorList(peoList);
                keShiInfo.GetNurseList(peoList);

                for (int j = 0; j < peoList.Count; j++)
                {
                    PeopleInfo peoInfo = (PeopleInfo)peoList[j];
                    int entryYear = peoInfo.EntryYear();
                    int addLoyal = 0;
                    // The gain equals the months paid, capped at 10.
                    addLoyal = month;
                    addLoyal = Mathf.Min(10, addLoyal);
                    // A float roll in 0..month + 0.8; a result below 0.05 turns the gain into a
                    // loss of 1 or 2. With month 0 that is about a 6% chance, and with month 1
                    // about 3%.
                    if (UnityEngine.Random.Range(0, month + 0.8f) < 0.05f)
                    {
                        addLoyal = -UnityEngine.Random.Range(1, 3);
                    }
                    // Paying 10 or more months guarantees at least +1, overriding a loss from the
                    // roll.
                    if (10 <= month)
                    {
                        addLoyal = Mathf.Max(1, addLoyal);
                    }
                    peoInfo.AddLoyal(addLoyal);
                }
            }
        }
    }

    private string GetNianZhongJiangDes(int m)
    {
        month = m;
        // Multiplied as long, then converted for MoneySplit.
        BigInteger needmoneybig = nzjMoney * month;

        string des = string.Format(LgManager.GetLgById(196), peonum, month, GlobaleData.MoneySplit(needmoneybig));
        return des;
    }
}
