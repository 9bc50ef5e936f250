/*
 * Models one hospital department: its level, monthly counters, upgrade and training countdowns,
 * its hired doctors and nurses, and one standard recruitment pool for each of the two staff types.
 * DailySettlement drives the daily cycle: it settles staff and pools, works out the day's patients
 * and income from expected demand and staff coverage, adds any profit to game money, and ticks the
 * countdowns, calling Upgrade or FinishPeiXun when one runs out. Staff enter the doctor or nurse
 * list from a pool through ZhaoPinPeo or AutoYingPin. They leave through FirePeo or the
 * resignation and retirement events, which append them to lists the caller supplies. Save writes
 * the state as a keshiinfo XML element, and Open reads that same layout back.
 */
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System;
using UnityEngine;

/// <summary>
/// Doctor and nurse logic is mirrored throughout. Each branch tests only for PeoType_doctor, so any
/// other PeoType takes the nurse path.
/// </summary>
public class KeShiCellInfo : CellDataInfo
{
    /// <summary>
    /// Counters are kept in TempDatainfo wrappers. They are read through GetShowValue and changed
    /// through SetValue, ChangeValue or ResetValue.
    /// </summary>
    TempDatainfo level = new TempDatainfo(2739);
    TempDatainfo monthJiezhenpeonum = new TempDatainfo(129);
    /// <summary>
    /// Remaining training days for doctors. BeginPeiXun sets it, and DailySettlement lowers it by
    /// one per settled day while it is positive.
    /// </summary>
    TempDatainfo doctor_peixuntime = new TempDatainfo(329);
    TempDatainfo nurse_peixuntime = new TempDatainfo(2192);
    /// <summary>
    /// Remaining upgrade days. BeginUpgrade sets it only when no upgrade is running, and Upgrade
    /// fires on the settled day it reaches zero.
    /// </summary>
    TempDatainfo upgradetime = new TempDatainfo(421);
    TempDatainfo monthIncome = new TempDatainfo(237);
    /// <summary>
    /// One percentage per day of the month, written at index day-1 by GetDayProfit and capped at
    /// 100. Save writes all 30 slots and Open refills them.
    /// </summary>
    int[] jiezhenRate = new int[30];
    ZhaoPinInfo putongzhaopin_doctor = new ZhaoPinInfo(PeoType.PeoType_doctor, ZhaoPingType.ZhaoPingType_putong);
    ZhaoPinInfo putongzhaopin_nurse = new ZhaoPinInfo(PeoType.PeoType_nurse, ZhaoPingType.ZhaoPingType_putong);
    /// <summary>
    /// Hired staff in hiring order. Leavejob, TuiXiu and KaoShi scan these lists from the end
    /// backwards.
    /// </summary>
    List<PeopleInfo> doctorList = new List<PeopleInfo>();
    List<PeopleInfo> nurseList = new List<PeopleInfo>();

    public KeShiCellInfo(KeShiType type)
    {
        // The type is set here, but Open can overwrite it from saved data.
        this.KeShi = type;
        IsOpen = false;
    }

    public KeShiType KeShi { get; private set; }
    public bool IsOpen { get; set; }
    /// <summary>
    /// Set by GetDayProfit to the expected patient count, not the number actually served.
    /// </summary>
    public long TodayPeo { get; set; }
    public int GetUpgradeTime()
    {
        return (int)upgradetime.GetShowValue();
    }
    public int GetShowLvl()
    {
        return (int)level.GetShowValue();
    }
    /// <summary>
    /// 当月-接诊人次
    /// </summary>
    /// <returns></returns>
    public long GetJieZhenPeoNum()
    {
        return monthJiezhenpeonum.GetShowValue();
    }

    /// <summary>
    /// 当月-总收入
    /// </summary>
    /// <returns></returns>
    public long GetMonthInCome()
    {
        return monthIncome.GetShowValue();
    }

    /// <summary>
    /// 当月-每天接诊人次情况
    /// </summary>
    /// <param name="datalist"></param>
    /// <param name="day">本月天数</param>
    public void GetJieZhenRateList(List<float> datalist, int day)
    {
        for (int i = 0; i < day; ++i)
        {
            datalist.Add(jiezhenRate[i]);
        }
    }
    public int GetPeiXun_DoctorTime()
    {
        return (int)doctor_peixuntime.GetShowValue();
    }
    public int GetPeiXun_NurseTime()
    {
        return (int)nurse_peixuntime.GetShowValue();
    }
    public int GetPeiXunTime(PeoType type)
    {
        if (type == PeoType.PeoType_doctor)
        {
            return GetPeiXun_DoctorTime();
        }
        return GetPeiXun_NurseTime();
    }

    /// <summary>
    /// Called by DailySettlement on the day a training countdown reaches zero. It calls
    /// FinishPeiXun(this) on every member of the matching list.
    /// </summary>
    private void FinishPeiXun(PeoType type)
    {
        if (type == PeoType.PeoType_doctor)
        {
            for (int i = 0; i < doctorList.Count; ++i)
            {
                doctorList[i].FinishPeiXun(this);
            }
        }
        else
        {
            for (int i = 0; i < nurseList.Count; ++i)
            {
                nurseList[i].FinishPeiXun(this);
            }
        }
    }
    /// <summary>
    /// Writes zero cost and zero time when training for that type is already running or that list
    /// is empty, so zero means training is not available. Otherwise cost grows with hospital level,
    /// department type and head count. Example: hospital level 0, shown level 0 (so showlvl 1),
    /// KeShi 0 and 3 doctors give 15*20000 + 3*(12000 + 8000) = 360000, with time 30.
    /// </summary>
    public void PeiXunCost(PeoType type, ref BigInteger2.BigInteger cost, ref int time)
    {   
        int displayTime = this.GetPeiXunTime(type);
        if (displayTime > 0)
        {
            cost = 0;
            time = 0;
            return;
        }
        if (type == PeoType.PeoType_doctor && GetDoctorSize() == 0)
        {
            cost = 0;
            time = 0;
            return;
        }
        if (type == PeoType.PeoType_nurse && GetNurseSize() == 0)
        {
            cost = 0;
            time = 0;
            return;
        }
        // Priced at the next level, one above the current shown level.
        long showlvl = GetShowLvl() + 1;
        long hsptalLvl = Game.GameDataManager.HospitalLvl;
        // Indexed by hospital level, so only hospital levels 0 to 11 have an entry.
        long[] arr = new long[12] { 15, 30, 50, 70, 100, 150, 250, 500, 900, 1600, 3000, 5000 };

        cost = 0;
        if (type == PeoType.PeoType_doctor)
        {
            var docterSize = GetDoctorSize();
            cost = arr[hsptalLvl] * 20000 + 40000 * (int)KeShi + docterSize * ((hsptalLvl + 1) * 12000 + showlvl * 8000 + 3200 * (int)KeShi);
        }
        else
        {
            var nurseSize = GetNurseSize();
            cost = arr[hsptalLvl] * 20000 + 38000 * (int)KeShi + nurseSize * ((hsptalLvl+ 1) * 9000 + showlvl * 6800 + 2900 * (int)KeShi);
        }
        time = GetNeedPeiXunTime();
    }
    /// <summary>
    /// Depends only on hospital level. Example: level 2 gives 30 + 20 = 50 days.
    /// </summary>
    public static int GetNeedPeiXunTime()
    {
        long hsptalLvl = Game.GameDataManager.HospitalLvl;
        int needTime = (int)(30 + hsptalLvl*10);
        return needTime;
    }
    /// <summary>
    /// Overwrites the countdown with the full duration. It neither checks PeiXunCost nor looks at a
    /// running countdown.
    /// </summary>
    public void BeginPeiXun(PeoType type)
    {
        int time = GetNeedPeiXunTime();
        if (type == PeoType.PeoType_doctor)
        {
            doctor_peixuntime.SetValue(time);
        }
        else
        {
            nurse_peixuntime.SetValue(time);
        }
    }

    /// <summary>
    /// Example: shown level 4 with KeShi 2 gives 30 + 32 + 6 = 68 days.
    /// </summary>
    public int GetNeedUpgradeTime()
    {
        int needTime = 30 + GetShowLvl() * 8 + (int)KeShi * 3;
        return needTime;
    }

    /// <summary>
    /// Example: shown level 4 with KeShi 2 gives 100000 * 7 = 700000.
    /// </summary>
    public void UpgradeCost(ref long cost, ref int time)
    {
        cost = 100000 * (GetShowLvl() +1 + (int)KeShi);
        time = GetNeedUpgradeTime();
    }

    /// <summary>
    /// Does nothing while an upgrade is running. With isPalyAds the time is halved and truncated,
    /// but kept at least 1: 68 becomes 34, and 1 becomes 0 and is raised back to 1.
    /// </summary>
    public void BeginUpgrade(bool isPalyAds)
    {
        int showTime = this.GetUpgradeTime();
        if (showTime > 0)
        {
            return;
        }
        int needTime = GetNeedUpgradeTime();
        if (isPalyAds)
        {
            needTime = (int)(needTime * 0.5f);
            needTime = Mathf.Max(1, needTime);
        }
        upgradetime.SetValue(needTime);
    }

    /// <summary>
    /// Raises the level by exactly one and logs the department name. DailySettlement calls it once
    /// the countdown runs out.
    /// </summary>
    private void Upgrade()
    {
        level.ChangeValue(1);
        string showText = string.Format("{0}:升级完成", GetName());
        Debug.Log(showText);
    }

    /// <summary>
    /// Both lookup tables are indexed by the KeShi enum value and hold 20 entries, covering values
    /// 0 to 19.
    /// </summary>
    public int GetLockLvl()
    {
        int[] lvlArr = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 7, 7, 7, 7, 7, 7, 7 };
        return lvlArr[(int)(KeShi)];
    }
    public long GetLockCost()
    {
        int[] costArr = new int[] { 10000, 900000, 1800000, 4800000, 6800000, 8800000, 58800000, 88800000, 188800000, 368800000, 618800000, 818800000, 998800000, 998800000, 998800000, 998800000, 998800000, 998800000, 998800000, 998800000 };
        return costArr[(int)(KeShi)];
    }

    public ZhaoPinInfo GetZhaoPinInfo(PeoType type)
    {
        if (type == PeoType.PeoType_doctor)
        {
            return putongzhaopin_doctor;
        }
        return putongzhaopin_nurse;
    }

    public void BeginZhaoPin(PeoType type, int num)
    {
        BeginZhaoPin(GetZhaoPinInfo(type), num);
    }

    /// <summary>
    /// Hands the request to the pool. The other overload only picks the pool by PeoType.
    /// </summary>
    public void BeginZhaoPin(ZhaoPinInfo zhaopininfo, int num = 1)
    {
        zhaopininfo.BeginZhaoPin(num);
    }

    /// <summary>
    /// 自动应聘
    /// </summary>
    public bool AutoYingPin(ref int totalpeo, ref int hegepeo)
    {
        // The loop walks this separate list while ZhaoPinPeo and RemoveJianLi take people out of
        // the pools.
        List<CellDataInfo> jianlipeolist = new List<CellDataInfo>();
        putongzhaopin_doctor.GetZhaoPingList(jianlipeolist);
        putongzhaopin_nurse.GetZhaoPingList(jianlipeolist);
        // Checked after gathering, so an empty result still returns before totalpeo is written.
        if (!putongzhaopin_nurse.IsHaveData() && !putongzhaopin_doctor.IsHaveData())
        {
            return false;
        }
        HospitalInfo hinfo = Game.GameDataManager.HospitalInfo();
        totalpeo = jianlipeolist.Count;

        for (int i=0;i < totalpeo; i++)
        {
            PeopleInfo peo = (PeopleInfo)jianlipeolist[i];
            XueLiType peoxueli = peo.XueLi;
            if (hinfo.IsSetZPXueLi(peoxueli))
            {
                // Routed by the person's own PeoType, not by which pool the person came from.
                this.ZhaoPinPeo(peo.PeoType, peo);
                hegepeo += 1;
            }
            else
            {
                this.RemoveJianLi(peo.PeoType, peo);
            }
        }
        return true;
    }
    /// <summary>
    /// 当新的月开始时
    /// </summary>
    public void MonthBeginEvent()
    {
        monthIncome.ResetValue();
        monthJiezhenpeonum.ResetValue();
    }

    /// <summary>
    /// Resets the level and closes the department. Lists, timers and monthly counters stay as they
    /// are.
    /// </summary>
    public virtual void Init()
    {
        level.ResetValue();
        IsOpen = false;
    }

    /// <summary>
    /// Appends to the caller's list without clearing it.
    /// </summary>
    public void GetJianLiPeo(PeoType type, List<CellDataInfo> jlpeopleList)
    {
        if (type == PeoType.PeoType_doctor)
        {
            putongzhaopin_doctor.GetZhaoPingList(jlpeopleList);
        }
        else
        {
            putongzhaopin_nurse.GetZhaoPingList(jlpeopleList);
        }
    }

    public void RemoveJianLi(PeoType type, PeopleInfo people)
    {
        if (type == PeoType.PeoType_doctor)
        {
            putongzhaopin_doctor.RemovePeople(people);
        }
        else
        {
            putongzhaopin_nurse.RemovePeople(people);
        }
    }

    /// <summary>
    /// Takes the person out of the pool first, stamps EntryTime with the current game day, then
    /// appends them to the matching staff list. There is no duplicate check.
    /// </summary>
    public void ZhaoPinPeo(PeoType type, PeopleInfo people)
    {
        RemoveJianLi(type, people);
        people.EntryTime = Game.GameDataManager.Day;

        if (type == PeoType.PeoType_doctor)
        {
            doctorList.Add(people);
        }
        else
        {
            nurseList.Add(people);
        }
    }

    /// <summary>
    /// List.Remove drops only the first matching entry and does nothing if the person is absent.
    /// </summary>
    public void FirePeo(PeoType type, PeopleInfo people)
    {
        if (type == PeoType.PeoType_doctor)
        {
            doctorList.Remove(people);
        }
        else
        {
            nurseList.Remove(people);
        }
    }

    /// <summary>
    /// Doctors and nurses are processed separately, so each list gets its own leave cap.
    /// </summary>
    public void LeaveJobEvent(List<PeopleInfo> leaveList)
    {
        Leavejob(leaveList, ref doctorList, PeoType.PeoType_doctor);
        Leavejob(leaveList, ref nurseList, PeoType.PeoType_nurse);
    }

    /// <summary>
    /// Skipped entirely in months 1 to 5 of year 1. Each person's chance comes from
    /// GlobaleData.LinearFunc over loyalty. The 90–100 band with end values 0.002 and 0.0001 is
    /// used for loyalty 90 and up, and the 0–90 band with 0.9 and 0.008 below that. Staff aged 50
    /// or older never leave here.
    /// </summary>
    private void Leavejob(List<PeopleInfo> leaveList, ref List<PeopleInfo> targetlist, PeoType type)
    {
         TimeInfo tinfo = Game.GameDataManager.GetTimeInfo();
        if (tinfo.year == 1 && tinfo.month <= 5)
        {
            return;
        }
        int leaveCount = 0;
        // Example: 12 staff give 1 + 2 = 3 departures at most. Fewer than 5 staff give a cap of 1.
        int maxleave = 1+ (int)(targetlist.Count * 0.20f);
        // The scan runs backwards so RemoveAt(i) does not shift entries that have not been visited
        // yet.
        for (int i= (targetlist.Count - 1); i>=0; i--)
        {
            PeopleInfo peo = targetlist[i];
            int age = peo.Age;
            int loyal = peo.Loyal();
            float per = GlobaleData.LinearFunc(90, 100, 0.002f, 0.0001f, loyal);
            if (loyal < 90)
            {
                per = GlobaleData.LinearFunc(0, 90, 0.9f, 0.008f, loyal);
            }

            // The roll is compared with a strict less-than. The department is stamped on the
            // person before they are moved to leaveList.
            if (UnityEngine.Random.Range(0, 1.0f) < per && age < 50)
            {
                peo.KeSHiType = KeShi;
                leaveList.Add(peo);
                targetlist.RemoveAt(i);
                ++leaveCount;
                if (maxleave <= leaveCount)
                {
                    break;
                }
            }
        }
    }

    public void TuiXiuEvent(List<PeopleInfo>tuixiuList)
    {
        TuiXiu(tuixiuList, ref doctorList, PeoType.PeoType_doctor);
        TuiXiu(tuixiuList, ref nurseList, PeoType.PeoType_nurse);
    }

    /// <summary>
    /// Applies to staff at or past the retirement age for their sex; Sex true uses
    /// GetTuiXiuAge(true). Every 5 loyalty points above 100 push retirement back one year, capped
    /// at 20 years. Loyalty below 100 gives a negative beyondAge, which brings retirement closer.
    /// Example: age 62, retirement age 60 and loyalty 110 give overage 2 - 2 = 0. Loyalty 80 gives
    /// overage 2 + 4 = 6. The chance then comes from LinearFunc over 0–10 with 0.5 and 0.98, and no
    /// cap applies.
    /// </summary>
    private void TuiXiu(List<PeopleInfo> tuixiuList, ref List<PeopleInfo> targetlist, PeoType type)
    {
        int nanage = GlobaleData.GetTuiXiuAge(true);
        int nvage = GlobaleData.GetTuiXiuAge(false);

        for (int i = (targetlist.Count - 1); i >= 0; i--)
        {
            PeopleInfo peo = targetlist[i];
            int age = peo.Age;

            int tuixiuage = nvage;
            if (peo.Sex)
            {
                tuixiuage = nanage;
            }

            if (tuixiuage <= age)
            {
                // The department is stamped even when the roll below keeps the person in post.
                peo.KeSHiType = KeShi;
                int beyondT = peo.Loyal() - 100;
                float beyondAge = beyondT / 5f;
                beyondAge = Mathf.Min(20, beyondAge);


                float overage = age - tuixiuage - beyondAge;
                float per = GlobaleData.LinearFunc(0, 10f, 0.5f, 0.98f, overage);
                if (UnityEngine.Random.Range(0, 1.0f) <= per)
                {
                    tuixiuList.Add(peo);
                    targetlist.RemoveAt(i);
                }
            }
        }
    }
    
    /// <summary>
    /// Unlike the leave and retire events, staff stay in their list. Eligible people are only added
    /// to kaoshiList, with their pass result and department recorded.
    /// </summary>
    public void KaoShiEvent(List<PeopleInfo> kaoshiList, PeoType type)
    {
        if (type == PeoType.PeoType_doctor)
        {
            KaoShi(kaoshiList, ref doctorList);
        }
        else
        {
            KaoShi(kaoshiList, ref nurseList);
        }
    }

    private void KaoShi(List<PeopleInfo> kaoshiList, ref List<PeopleInfo> targetlist)
    {
        for (int i = (targetlist.Count - 1); i >= 0; i--)
        {
            PeopleInfo peo = targetlist[i];

            bool canjia = false;
            bool isKaoguo = false;
            peo.IsCanJiaKaoShi(ref canjia, ref  isKaoguo);
            if (canjia)
            {
                peo.IsKaoGuo = isKaoguo;
                peo.KeSHiType = KeShi;
                kaoshiList.Add(peo);
            }
        }
    }

    /// <summary>
    /// 获取当月维护费用
    /// </summary>
    /// <returns></returns>
    public long GetWeiHuCost()
    {
        long v = GetWeiHuCost_Day() * 30;
        return v;
    }

    /// <summary>
    /// Uses the base patient volume (isBaseValue true), which replaces prestige with hospital level
    /// times 100 and skips the publicity buff. It multiplies that volume by the per-person cost and
    /// a level-based share capped at 0.85. Example: 1000 base patients at cost 100 with a share of
    /// 0.6 give 60000 a day.
    /// </summary>
    private long GetWeiHuCost_Day()
    {
        int showLvl = GetShowLvl();
        long peoNum = GetYuJiBadPeoNum(true);//基础人流量

        int perC = GetPerPersonCost(showLvl);
        float percent = 0.6f;//基础占比
        float defalutPercent = GlobaleData.LinearFunc(0f, 10f, 0.3f, percent, showLvl);
        // Shown levels above 25 use a separate LinearFunc call. The 0.85 cap below applies to both
        // branches.
        if (25 < showLvl)
        {
            defalutPercent = GlobaleData.LinearFunc(11f, 12f, 0.6f, 0.6f + 0.06f, showLvl);
        }
        defalutPercent = Mathf.Min(0.85f, defalutPercent);
        long v = (long)((peoNum * perC) * defalutPercent) ;
        return v;
    }

    /// <summary>
    /// 医生与护士总数
    /// </summary>
    /// <returns></returns>
    public int GetTotalPeoSize()
    {
        return GetDoctorSize() + GetNurseSize();
    }

    /// <summary>
    /// 医生薪资
    /// </summary>
    /// <returns></returns>
    public long GetDoctorXinZi()
    {
        long xinzi = 0;
        for (int i = 0; i < doctorList.Count; ++i)
        {
            xinzi += doctorList[i].GetWages();
        }
        return xinzi;
    }
    /// <summary>
    /// 护士薪资
    /// </summary>
    /// <returns></returns>
    public long GetNurseXinZi()
    {
        long xinzi = 0;
        for (int i = 0; i < nurseList.Count; ++i)
        {
            xinzi += nurseList[i].GetWages();
        }
        return xinzi;
    }
    /// <summary>
    /// 总薪资
    /// </summary>
    /// <returns></returns>
    public long GetTotalXinZi()
    {
        return GetDoctorXinZi() + GetNurseXinZi();
    }

    /// <summary>
    /// 医生-详细数据
    /// </summary>
    /// <param name="infoarr"></param>
    public void GetDoctorDetailNum(int[] infoarr)
    {
        int maxdoctorLvl = GlobaleData.MaxDoctorLvl();
        for (int i = 0; i < maxdoctorLvl; ++i)
        {
            infoarr[i] = 0;
        }
        for (int i = 0; i < doctorList.Count; ++i)
        {
            int pzhicheng = doctorList[i].ZhiCheng;
            infoarr[pzhicheng] += 1;
        }
    }
    /// <summary>
    /// 护士-详细数据
    /// </summary>
    /// <param name="infoarr"></param>
    public void GetNurseDetailNum(int[] infoarr)
    {
        int maxNurseLvl = GlobaleData.MaxNurseLvl();
        for (int i = 0; i < maxNurseLvl; ++i)
        {
            infoarr[i] = 0;
        }
        for (int i = 0; i < nurseList.Count; ++i)
        {
            int pzhicheng = nurseList[i].ZhiCheng;
            infoarr[pzhicheng] += 1;
        }
    }

    public string GetDoctorFmdStr()
    {
        float fmd = GetDoctorFmd() * 100;
        return Fmdstr(fmd);
    }
    public string GetNurseFmdStr()
    {
        float fmd = GetNurseFmd() * 100;
        return Fmdstr(fmd);
    }

    /// <summary>
    /// The whole percent picks the format. 0 shows red "0%", above 100 shows red with two decimals,
    /// and anything else shows plain two decimals. Example: 0.7 shows red 0%, 100.9 shows "100.90%"
    /// and 123.456 shows red "123.46%".
    /// </summary>
    private string Fmdstr(float f)
    {
        int percent = (int)f;
        string str = string.Format("{0}%", percent);
        if (percent == 0)
        {
            str = string.Format("<color=red>{0}%</color>", 0);
        }
        else if (100 < percent)
        {
            str = string.Format("<color=red>{0}%</color>", f.ToString("f2"));
        }
        else
        {
            str = string.Format("{0}%", f.ToString("f2"));
        }
        return str;
    }
    /// <summary>
    /// Demand is the expected patient count (publicity included) times a per-type factor, floored
    /// at 20 for doctors and 15 for nurses. GetYuJiBadPeoNum may return a random value under 20, so
    /// separate calls can give different demand.
    /// </summary>
    private void GetNeedAbility(ref float doctorV, ref float nurseV)
    {
        int hosptialLvl = Game.GameDataManager.HospitalLvl;
        int keshiLvl = GetShowLvl();
        float totalJiezhen = GetYuJiBadPeoNum(false);

        float modDoctor = GetWeiHuNengLiByLvl(hosptialLvl, keshiLvl, PeoType.PeoType_doctor);

        doctorV = totalJiezhen * modDoctor;
        doctorV = Mathf.Max(20, doctorV);

        float modNurse = GetWeiHuNengLiByLvl(hosptialLvl, keshiLvl, PeoType.PeoType_nurse);
        nurseV = totalJiezhen * modNurse;
        nurseV = Mathf.Max(15, nurseV);
    }

    /// <summary>
    /// Doctors use LinearFunc over shown level between 1 and 1.2, plus 0.4 per hospital level.
    /// Nurses use 0.8 and 1.05, plus 0.42 per hospital level.
    /// </summary>
    public float GetWeiHuNengLiByLvl(int hosptiallvl, int keshilvl, PeoType type)
    {
        float min = 1f;
        float max = 1.2f;
        float result = 0;
        if (type == PeoType.PeoType_doctor)
        {
            result = GlobaleData.LinearFunc(0f, 1f, min, max, keshilvl) + hosptiallvl * 0.4f; 
        }
        else
        {
            min = 0.8f;
            max = 1.05f;
            result = GlobaleData.LinearFunc(0f, 1f, min, max, keshilvl) + hosptiallvl * 0.42f;
        }
        return result;
    }

    /// <summary>
    /// Returns needed ability divided by available ability, so values above 1 mean demand outstrips
    /// staff. Each doctor counts Ability plus 5 per ZhiCheng. A total that truncates to 0,
    /// including an empty list, returns 0 instead of dividing. Example: need 300 against two
    /// doctors with Ability 50 and ZhiCheng 2 gives 300 / 120 = 2.5.
    /// </summary>
    public float GetDoctorFmd()
    {
        float needAbility = 0;
        float doctorNeed = 0;
        float nurseNeed = 0;
        GetNeedAbility(ref doctorNeed, ref nurseNeed);

        needAbility = doctorNeed;
        float totalABility = 0;
        for (int i = 0; i < doctorList.Count; ++i)
        {
            var ability = doctorList[i].Ability;
            var zhicheng = doctorList[i].ZhiCheng;
            ability += zhicheng * 5f;
            totalABility += ability;
        }
        if ((int)totalABility == 0)
        {
            return 0;
        }

        return needAbility/totalABility;
    }

    public int GetDoctorSize()
    {
        return doctorList.Count;
    }

    public void GetDoctorList(List<CellDataInfo> datalist)
    {
        for (int i = 0; i < doctorList.Count; ++i)
        {
            datalist.Add(doctorList[i]);
        }
    }

    /// <summary>
    /// Same ratio as for doctors, but each nurse adds 4 per ZhiCheng.
    /// </summary>
    public float GetNurseFmd()
    {
        float needAbility = 0;
        float doctorNeed = 0;
        float nurseNeed = 0;
        GetNeedAbility(ref doctorNeed, ref nurseNeed);

        needAbility = nurseNeed;
        float totalABility = 0;
        for (int i = 0; i < nurseList.Count; ++i)
        {
            var ability = nurseList[i].Ability;
            var zhicheng = nurseList[i].ZhiCheng;
            ability += zhicheng * 4f;
            totalABility += ability;
        }

        if ((int)totalABility == 0)
        {
            return 0;
        }

        return needAbility / totalABility;
    }

    public int GetNurseSize()
    {
        return nurseList.Count;
    }

    public void GetNurseList(List<CellDataInfo> datalist)
    {
        for (int i = 0; i < nurseList.Count; ++i)
        {
            datalist.Add(nurseList[i]);
        }
    }

    public override string GetName()
    {
        return LgManager.GetKeShiName(KeShi);
    }

    public string GetDes()
    {
        return LgManager.GetKeShiDes(KeShi);
    }

    /// <summary>
    /// A closed department is skipped entirely. Staff and pools settle first. Profit is then
    /// computed, which also updates the monthly counters, TodayPeo and jiezhenRate, and only
    /// positive profit is added to money. Timers tick last, so an upgrade that finishes today takes
    /// effect from the next settlement.
    /// </summary>
    public override void DailySettlement()
    {
        if (!IsOpen)
        {
            return;
        }

        for (int i = 0; i < doctorList.Count; ++i)
        {
            doctorList[i].DailySettlement();
        }

        for (int i = 0; i < nurseList.Count; ++i)
        {
            nurseList[i].DailySettlement();
        }

        putongzhaopin_doctor.DailySettlement(this);
        putongzhaopin_nurse.DailySettlement(this);

        var profit = GetDayProfit();

        if (0 < profit)
        {
            Game.GameDataManager.AddMoney(profit);
        }

        // A countdown is lowered only while positive, and completion fires in the same call.
        // Example: 1 becomes 0, and Upgrade runs.
        if (0 < GetUpgradeTime())
        {
            upgradetime.ChangeValue(-1);
            if (GetUpgradeTime() <=0)
            {
                Upgrade();
            }
        }

        if (0 < GetPeiXun_DoctorTime())
        {
            doctor_peixuntime.ChangeValue(-1);
            if (GetPeiXun_DoctorTime() <= 0)
            {
                FinishPeiXun(PeoType.PeoType_doctor);
            }
        }


        if (0 < GetPeiXun_NurseTime())
        {
            nurse_peixuntime.ChangeValue(-1);
            if (GetPeiXun_NurseTime() <= 0)
            {
                FinishPeiXun(PeoType.PeoType_nurse);
            }
        }



    }

    /// <summary>
    /// Example: hospital level 2, shown level 3 and KeShi 1 give 90 + 20 + 45 + 5 = 160.
    /// </summary>
    private int GetPerPersonCost(int lvl)
    {
        long showlvl = GetShowLvl();
        long hsptalLvl = Game.GameDataManager.HospitalLvl;

        int peoCost = (int)(90 + hsptalLvl * 10 + showlvl * 15 +  5 * (int)KeShi);
        return peoCost;
    }

    /// <summary>
    /// Served patients are expected patients times the service factor, truncated; income is served
    /// times the per-person cost. Example: 500 expected at factor 0.8 gives 400 served, times 160 =
    /// 64000, and the day's slot stores 80. The factor can exceed 1, so more can be served than
    /// expected, but the stored percentage stops at 100.
    /// </summary>
    private long GetDayProfit()
    {
        int yujiYeji = GetYuJiBadPeoNum(false);
        float rate = GetFinalJieDaiFactor();
        int jieZhenPeoNum = (int)(yujiYeji * rate);
        int perPeoCost = GetPerPersonCost(GetShowLvl());
        long income = (jieZhenPeoNum * perPeoCost);
        TodayPeo = yujiYeji;

        monthJiezhenpeonum.ChangeValue(jieZhenPeoNum);
        monthIncome.ChangeValue(income);

        int index = Game.GameDataManager.GetTimeInfo().day;
        // The current day of the month must be between 1 and 30 to index the 30-slot array.
        jiezhenRate[index - 1] = (int)(100 * Mathf.Min(1f, rate));
        return income;
    }

    /// <summary>
    /// 获取预计病人量
    /// （1）影响因素：科室等级，声望指数，医院等级
    /// （2）见底曲线
    /// </summary>
    /// <returns></returns>
    private int GetYuJiBadPeoNum(bool isBaseValue)
    {
        long showLvl = GetShowLvl();
        long prestige = Game.GameDataManager.Prestige();
        long hsptalLvl = Game.GameDataManager.HospitalLvl;

        // Indexed by hospital level, covering levels 0 to 12.
        int[] hsptalArr = new int[13] { 100, 180, 350, 500, 800, 1000, 1500, 2500, 4500, 6000, 8000, 10000, 15000 };
        float accPer = showLvl * 0.15f;

        if (isBaseValue)
        {
            prestige = hsptalLvl * 100;
        }
        float pretigeAddValue = GlobaleData.LinearFunc(0, 10, 0, 8, prestige);
        pretigeAddValue = Mathf.Min(10000, pretigeAddValue);
        int baseAdding = (int)( hsptalArr[hsptalLvl] * (1 + accPer) + pretigeAddValue);

        if (isBaseValue)
        {

        }
        else
        {
            float p = Game.GameDataManager.XuanChuanM.GetXuanChuanBuffRate();
            int xuanchuanAdding = (int)(baseAdding * p);
            if (0 < xuanchuanAdding)
            {
                UnityEngine.Debug.Log("宣传 增加的人口 ：" + xuanchuanAdding);
                baseAdding += xuanchuanAdding;
            }
        }
        

        // The int overload of Random.Range excludes its upper bound, so small volumes become a
        // random 1 to 19.
        if (baseAdding < 20)
        {
            baseAdding = UnityEngine.Random.Range(1, 20);
        }
        return baseAdding;
    }

    /// <summary>
    /// 获取实际接诊人量
    /// （1）影响因素：科室医生、护士，数量.能力，医院声望
    /// </summary>
    /// <returns></returns>
    private float GetFinalJieDaiFactor()
    {
        float doctorBase = GetDoctorFmd();
        float doctorBaseAfterLimit = 0;
        if (GetDoctorSize() == 0)
        {
            doctorBaseAfterLimit = 0;
        }
        else if (doctorBase < 1)
        {
            float max = 2f;
            doctorBaseAfterLimit = GlobaleData.LinearFunc(0, 1, max, 1, doctorBase);
            doctorBaseAfterLimit = Mathf.Min(max, doctorBaseAfterLimit);
        }
        else
        {
            float final = 0.02f;
            doctorBaseAfterLimit = GlobaleData.LinearFunc(1, 20, 1, 0.1f, doctorBase);
            doctorBaseAfterLimit = Mathf.Max(final, doctorBaseAfterLimit);
        }

        float nurseBase = GetNurseFmd();
        float nurseBaseAfterLimit = 0;
        if (GetNurseSize() == 0)
        {
            nurseBaseAfterLimit = 0;
        }
        else if(nurseBase < 1)
        {
            float max = 1.8f;
            nurseBaseAfterLimit = GlobaleData.LinearFunc(0, 1, max, 1, nurseBase);
            nurseBaseAfterLimit = Mathf.Min(max, nurseBaseAfterLimit);
        }
        else
        {
            float final = 0.01f;
            nurseBaseAfterLimit = GlobaleData.LinearFunc(1, 20, 1, 0.15f, nurseBase);
            nurseBaseAfterLimit = Mathf.Max(final, nurseBaseAfterLimit);
        }
        float result = doctorBaseAfterLimit * 0.7f + nurseBaseAfterLimit * 0.3f;
        // Only blends above 0.5 get the ParabolaFunc bonus on the gap between the two factors, and
        // a negative bonus is clamped to 0.
        if (0.5f < result)
        {
            float sub = Mathf.Abs(doctorBaseAfterLimit - nurseBaseAfterLimit);

            float adding = GlobaleData.ParabolaFunc(-0.1f, 0.1f, 0f, 0.1f, sub);
            adding = Mathf.Max(0, adding);
            result += adding;
        }
        return result;
    }

    /// <summary>
    /// The attribute names written here, including the spelling "docterpxtime", must match what
    /// Open reads. All 30 jiezhenRate slots are written comma-separated. Each person's Save output
    /// goes on its own line. A pool's Save output is included only when that pool has data.
    /// </summary>
    public string Save()
    {
        string str = string.Format("type=\"{0}\" isopen=\"{1}\"  level=\"{2}\" monthJiezhenpeonum=\"{3}\"  docterpxtime=\"{4}\" nursepxtime=\"{5}\" upgradetime=\"{6}\" monthincome=\"{7}\"   ",
            (int)KeShi, IsOpen ? 1 : 0, level.GetShowValue(), monthJiezhenpeonum.GetShowValue(), doctor_peixuntime.GetShowValue(), nurse_peixuntime.GetShowValue(), upgradetime.GetShowValue(), monthIncome.GetShowValue());

        string jzSTR = string.Empty;
        int size = jiezhenRate.Length;
        for (int i = 0; i < jiezhenRate.Length; ++i)
        {
            if (i < size - 1)
            {
                jzSTR = string.Format("{0}{1},", jzSTR, jiezhenRate[i]);
            }
            else
            {
                jzSTR = string.Format("{0}{1}", jzSTR, jiezhenRate[i]);
            }
        }
        jzSTR = string.Format("<jiezhenlv>{0}</jiezhenlv>", jzSTR);

        StringBuilder docsb = new StringBuilder();
        int num = doctorList.Count;
        for (int i = 0; i < num; ++i)
        {
            docsb.Append(doctorList[i].Save() + "\n");
        }
        string docsave = string.Format("<doctor>\n{0}</doctor>", docsb.ToString());

        StringBuilder nursesb = new StringBuilder();
        num = nurseList.Count;
        for (int i = 0; i < num; ++i)
        {
            nursesb.Append(nurseList[i].Save() + "\n");
        }
        string nursesave = string.Format("<nurse>\n{0}</nurse>", nursesb.ToString());

        string doctorZhaoPinSave = string.Empty;
        if (putongzhaopin_doctor.IsHaveData())
        {
            doctorZhaoPinSave = putongzhaopin_doctor.Save();
        }
        string nurseZhaoPinSave = string.Empty;
        if (putongzhaopin_nurse.IsHaveData())
        {
            nurseZhaoPinSave = putongzhaopin_nurse.Save();
        }
        string zhaopinSave = string.Format("<zhaopinlist>\n{0}\n{1}\n</zhaopinlist>", doctorZhaoPinSave, nurseZhaoPinSave);
       

        string info = string.Format("{0}\n{1}\n{2}\n{3}",
            jzSTR, docsave, nursesave, zhaopinSave);

        string allinfo = string.Format("<keshiinfo {0}>\n{1}\n</keshiinfo>", str, info);
        return allinfo;
    }

    /// <summary>
    /// Every attribute must hold an integer, or int.Parse and long.Parse throw. Both staff lists
    /// are cleared and rebuilt with new PeopleInfo objects. Pools are not cleared, so a pool
    /// missing from the saved list keeps its current state. Only entries of type
    /// ZhaoPingType_putong are loaded, each routed by its peotype attribute.
    /// </summary>
    public void Open(XmlElement dataelm)
    {
        KeShi = (KeShiType)int.Parse(dataelm.GetAttribute("type"));
        IsOpen = int.Parse(dataelm.GetAttribute("isopen")) == 1;

        level.SetValue(long.Parse(dataelm.GetAttribute("level")));
        monthJiezhenpeonum.SetValue( long.Parse( dataelm.GetAttribute("monthJiezhenpeonum")));
        doctor_peixuntime.SetValue( long.Parse( dataelm.GetAttribute("docterpxtime")));
        nurse_peixuntime.SetValue( long.Parse( dataelm.GetAttribute("nursepxtime")));
        upgradetime.SetValue( long.Parse( dataelm.GetAttribute("upgradetime")));
        monthIncome.SetValue( long.Parse( dataelm.GetAttribute("monthincome")));


        XmlElement jzelm = (XmlElement)dataelm.SelectSingleNode("jiezhenlv");
        string jzstr = jzelm.InnerText;
        // Empty text leaves the array as it was. A list longer than 30 entries would run past the
        // array.
        if (jzstr != string.Empty)
        {
            var arr = jzstr.Split(',');
            int length = arr.Length;
            for (int i = 0; i < length; ++i)
            {
                jiezhenRate[i] = int.Parse(arr[i]);
            }
        }

        doctorList.Clear();
        XmlNodeList nodelist = dataelm.SelectSingleNode("doctor").ChildNodes;
        // foreach casts every child node to XmlElement, so any other node kind in these sections
        // throws.
        foreach (XmlElement elm in nodelist)
        {
            PeopleInfo peopleinfo = new PeopleInfo();
            peopleinfo.Open(elm);
            doctorList.Add(peopleinfo);
        }

        nurseList.Clear();
        nodelist = dataelm.SelectSingleNode("nurse").ChildNodes;
        foreach (XmlElement elm in nodelist)
        {
            PeopleInfo peopleinfo = new PeopleInfo();
            peopleinfo.Open(elm);
            nurseList.Add(peopleinfo);
        }
        XmlNodeList zplist = dataelm.SelectSingleNode("zhaopinlist").ChildNodes;
        foreach (XmlElement elm in zplist)
        {
            var zptype = (ZhaoPingType)int.Parse(elm.GetAttribute("type"));
            if (zptype == ZhaoPingType.ZhaoPingType_putong)
            {
                var petype = (PeoType)int.Parse(elm.GetAttribute("peotype"));
                var info = GetZhaoPinInfo(petype);
                info.Open(elm);
            }
        }
    }
}
