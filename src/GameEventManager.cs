/*
 * Keeps pending game events in one list, schedules new ones from the calendar during
 * DailySettlement, and runs them in priority order. UpdateEvent drops finished events and then
 * steps events from high to very low priority until one returns true, so at most one event reports
 * progress per call. Save writes every event inside a gameeventlist element. Open rebuilds the
 * list from such an element through CreateEvent, replacing whatever was pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class GameEventManager : IGameManager
{
    /// <summary>
    /// Kept in insertion order; priority order is applied only to a copy inside UpdateEvent.
    /// </summary>
    private List<GameEvent> gameEventList = new List<GameEvent>();
    public GameEventManager()
    {

    }

    public void InitInfo()
    {

    }


    public void  AddGameEvent(GameEvent gameevent)
    {
        gameEventList.Add(gameevent);
    }

    public void RemoveGameEvent(GameEvent  gameevent )
    {
        gameEventList.Remove(gameevent);
    }

    /// <summary>
    /// Returns the earliest added event, not the highest-priority one, or null when nothing is
    /// pending.
    /// </summary>
    public GameEvent TopGameEvent()
    {
        int max = gameEventList.Count;
        if (0 < max)
        {
            return gameEventList[0];
        }
        return null;
    }

    public void RemoveAllEvent()
    {
        gameEventList.Clear();
    }

    public void DailySettlement(int day)
    {
        // Reads the calendar for the given day; AddNextDayEvent reads the manager's current time
        // instead.
        TimeInfo timeinfo = GlobaleData.GetTimeInfo(day);
        int daytotal = timeinfo.totalDay;
        if (daytotal == 1)
        {
            //new player

        }
        // On the first day of each month, the fixed monthly events all start on the month's last
        // day. Random and exam events start a few days before it.
        if (timeinfo.day == 1)
        {
            //发工资
            int monthEndDay = GlobaleData.GetTimeMonthEnd(timeinfo);
            PayoffEvent payevent = new PayoffEvent(monthEndDay);
            gameEventList.Add(payevent);
            if (timeinfo.month == 12)
            {
                NianZhongJiangEvent nzjEvent = new NianZhongJiangEvent(monthEndDay);
                gameEventList.Add(nzjEvent);
            }
            TuiXiuEvent xiuevent = new TuiXiuEvent(monthEndDay);
            gameEventList.Add(xiuevent);

            LeaveJobEvent leaveevent = new LeaveJobEvent(monthEndDay);
            gameEventList.Add(leaveevent);

            // Random.Range with floats gives roughly a 9% chance, only after day 150. The int
            // overload excludes its upper bound, so this starts 5 to 19 days before month end.
            if (UnityEngine.Random.Range(0f, 1f) < 0.09f && 150 < timeinfo.totalDay)
            {
                JiaSuEvent jiasuevent = new JiaSuEvent(monthEndDay - UnityEngine.Random.Range(5, 20));
                gameEventList.Add(jiasuevent);
            }

            // The same 9% roll, only after day 180; it starts 1 to 9 days before month end.
            if (UnityEngine.Random.Range(0f, 1f) < 0.09f && 180 < timeinfo.totalDay)
            {
                PlayAdsEvent adsevent = new PlayAdsEvent(monthEndDay - UnityEngine.Random.Range(1, 10));
                gameEventList.Add(adsevent);
            }

            // May and September each add one exam event, starting 3 to 14 days before month end.
            if (timeinfo.month==5)
            {
                //看看是否有护士考试
                NurseKaoShiEvent kaoshievent = new NurseKaoShiEvent(monthEndDay - UnityEngine.Random.Range(3, 15));
                gameEventList.Add(kaoshievent);
            }

            if (timeinfo.month == 9)
            {
                //看看是否有医生考试
                DoctorKaoShiEvent kaoshievent = new DoctorKaoShiEvent(monthEndDay - UnityEngine.Random.Range(3, 15));
                gameEventList.Add(kaoshievent);
            }

        }

        // Scheduled for the next day on 26 October, only while HospitalLvl is below
        // MaxHospitalLvl.
        if (timeinfo.month==10 && timeinfo.day == 26 && Game.GameDataManager.HospitalLvl < GlobaleData.MaxHospitalLvl())
        {
            UpdateStarEvent starEvent = new UpdateStarEvent(timeinfo.totalDay + 1);
            gameEventList.Add(starEvent);
        }

        if (timeinfo.month == 1 && timeinfo.day == 10)
        {
            FenYuanUpdateStar fenyuanStarEvent = new FenYuanUpdateStar(timeinfo.totalDay + 1);
            gameEventList.Add(fenyuanStarEvent);
        }
         
        HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
      // Requires IsOpenZHuSHou; ZpZhuShouEvent separately checks IsUseZhuSHou when it runs.
      if (timeinfo.day == 29 && hospital.IsOpenZHuSHou())
        {
            //每个月末自动去找人
            ZpZhuShouEvent zpevent = new ZpZhuShouEvent(timeinfo.totalDay + 1);
            gameEventList.Add(zpevent);
        }
       

        // Added last, so at equal priority it sits after every event scheduled above.
        AddNextDayEvent();
    }

    public void AddNextDayEvent()
    {
        // Uses the data manager's current total day, not the day passed to DailySettlement.
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        NextDayEvent nextday = new NextDayEvent(timeinfo.totalDay);
        AddGameEvent(nextday);
    }

    public void AddDailySettlementEvent()
    {
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        DailySettlementEvent settlementEvent = new DailySettlementEvent(timeinfo.totalDay);
        string logstr = string.Format("放入每日更新事件：第{0}天", timeinfo.totalDay);
        Debug.Log(logstr);
        AddGameEvent(settlementEvent);
    }

    /// <summary>
    /// Appends matching events in list order, so calling it once per priority gives a stable
    /// priority sort.
    /// </summary>
    private void GetEventListByPriority(List<GameEvent> listInfo, EventPriority priority)
    {
        for (int i = 0; i < gameEventList.Count; i++)
        {
            GameEvent gameevent = gameEventList[i];
            if (gameevent.Priority == priority)
            {
                listInfo.Add(gameevent);
            }
        }
    }

    public bool UpdateEvent(int day)
    {
        // Cleared first so events finished by box clicks since the last call are not stepped
        // again.
        RmoveDoneEvent();
        List<GameEvent> orderedList = new List<GameEvent>();
        GetEventListByPriority(orderedList, EventPriority.high);
        GetEventListByPriority(orderedList, EventPriority.medium);
        GetEventListByPriority(orderedList, EventPriority.low);
        GetEventListByPriority(orderedList, EventPriority.very_low);

        // Events whose priority is none of the four queried values never enter orderedList and are
        // never stepped.
        for (int i = 0; i < orderedList.Count; i++)
        {
            GameEvent gameevent = orderedList[i];
            if (!gameevent.IsDone)
            {
                // Stops at the first event whose Step returns true; events later in the order wait
                // for a later call.
                bool ret = gameevent.Step(day);
                if (ret)
                {
                    TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
                    string logstr = string.Format("更新事件：<{0}-{1}-{2}> = {3} -eventtype:{4}", timeinfo.year, timeinfo.month, timeinfo.day, timeinfo.totalDay, gameevent.EventType);
                    Debug.Log(logstr);
                    RmoveDoneEvent();
                    // A next-day event reports false, so the caller sees a day change the same way
                    // as no event firing.
                    if (gameevent.EventType == GameEventType.event_nextday)
                    {
                        return false;
                    }
                    return ret;
                }
            }
        }
        RmoveDoneEvent();
        return false;
    }

    private void RmoveDoneEvent()
    {
        // Walks backwards so that RemoveAt does not shift entries not yet checked.
        for (int i = gameEventList.Count - 1; 0 <= i; i--)
        {
            if (gameEventList[i].IsDone)
            {
                gameEventList.RemoveAt(i);
            }
        }
    }


    /// <summary>
    /// Each type maps to its parameterless constructor so that Open can fill in saved state. An
    /// unknown type logs an error and yields null.
    /// </summary>
    public GameEvent CreateEvent(GameEventType eventType)
    {
        GameEvent gameevent = null;
        switch (eventType)
        {
            case GameEventType.event_payoff:
                gameevent = new PayoffEvent();
                break;
            case GameEventType.event_pause:
                gameevent = new PauseEvent();
                break;
            case GameEventType.event_nextday:
                gameevent = new NextDayEvent();
                break;
            case GameEventType.event_dailySettlement:
                gameevent = new DailySettlementEvent();
                break;
            case GameEventType.event_leaveJob:
                gameevent = new LeaveJobEvent();
                break;
            case GameEventType.event_palyAds:
                gameevent = new PlayAdsEvent();
                break;
            case GameEventType.event_updateStar:
                gameevent = new UpdateStarEvent();
                break;
            case GameEventType.event_nianzhongjiang:
                gameevent = new NianZhongJiangEvent();
                break;
            case GameEventType.event_tuixiu:
                gameevent = new TuiXiuEvent();
                break;
            case GameEventType.event_jiasu:
                gameevent = new JiaSuEvent();
                break;
            case GameEventType.event_nursekaoshi:
                gameevent = new NurseKaoShiEvent();
                break;
            case GameEventType.event_doctorkaoshi:
                gameevent = new DoctorKaoShiEvent();
                break;
            case GameEventType.event_zpzhushou:
                gameevent = new ZpZhuShouEvent();
                break;
            case GameEventType.event_fenyuanupdateStar:
                gameevent = new FenYuanUpdateStar();
                break;
            default:
                Debug.LogError("error event");
                break;
        }
        return gameevent;
    }

    public string Save()
    {
        string str = string.Empty;
        foreach (GameEvent gameevent in gameEventList)
        {
            // Each event's Save text is prefixed with a newline; an empty list still writes the
            // opening and closing tags.
            str = string.Format("{0}\n{1}", str, gameevent.Save());
        }
        string retstr = string.Format("<gameeventlist> \n{0}\n</gameeventlist>", str);
        return retstr;
    }

    public void Open(XmlElement gameeventListElm)
    {
        // Loading replaces the pending list rather than merging into it.
        gameEventList.Clear();
        XmlNodeList list = gameeventListElm.ChildNodes;
        foreach (XmlElement gameeventElm in list)
        {
            // Each child needs an integer type attribute; int.Parse throws if it is missing or not
            // a number.
            GameEventType eventtype = (GameEventType)int.Parse(gameeventElm.GetAttribute("type"));
            GameEvent gameevent = CreateEvent(eventtype);
            gameevent.Open(gameeventElm);
            gameEventList.Add(gameevent);
        }
    }
}
