/*
 * Two exam events, one for nurses and one for doctors. Each has the data manager fill a people
 * list, counts entries with IsKaoGuo set, and shows the number sitting, the number passing and the
 * pass rate. Button 1 opens a display-only list of those people and leaves the event pending; any
 * other button finishes it. The two classes differ only in the people type and the text ids they
 * use.
 */
using UnityEngine;
using System.Collections.Generic;

public class NurseKaoShiEvent : GameEvent
{

    /// <summary>
    /// Filled by GameDataManager.KaoShiEvent in Update and read again by BoxClick for the list
    /// view.
    /// </summary>
    private List<PeopleInfo> peoList = new List<PeopleInfo>();
    public NurseKaoShiEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_nursekaoshi;
    }

    public NurseKaoShiEvent()
    {
        EventType = GameEventType.event_nursekaoshi;
    }

    public override bool Update(int day)
    {
        base.Update(day);

        Game.GameDataManager.KaoShiEvent(peoList, PeoType.PeoType_nurse);
        int passnum = 0;
        for (int i = 0; i < peoList.Count; i++)
        {
            if (peoList[i].IsKaoGuo)
            {
                passnum++;
            }
        }

        // Percentage shown with two decimals: 3 passes out of 4 gives 75.00. With no examinees the
        // division is skipped and the rate stays 0.
        float rate = 0;
        int examnum = peoList.Count;
        if (0 < examnum)
        {
            rate = (100.0f * passnum) / examnum;
        }

        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = string.Format(LgManager.GetLgById(458), examnum, passnum, rate.ToString("f2"));
        boxinfo.btnTitle[0] = LgManager.GetLgById(34);
        boxinfo.btnTitle[1] = LgManager.GetLgById(460);
        boxinfo.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }

    protected int BoxClick(int type)
    {
        // Button 1 shows the list and returns 1 without setting IsDone; every other button
        // finishes the event and returns 0.
        if (type == 1)
        {
            //查看
            CommonListUIInfo info = new CommonListUIInfo();
            info.keshiinfo = null;
            info.cellDataInfoList = new List<CellDataInfo>();
            for (int i = 0; i < peoList.Count; i++)
            {
                info.cellDataInfoList.Add(peoList[i]);
            }
            info.title = LgManager.GetLgById(121);
            info.peotype = PeoType.PeoType_nurse;
            // Single selection, show-only function and no back handler; the columns include the
            // exam result.
            info.isCanMulSel = false;
            info.functype = FuncType.FuncType_show;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_wages);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_kaoshijieguo);
            info.titleList.Add(TitelType.TitelType_keshi);
            info.titleList.Add(TitelType.TitelType_entrytime);
            Game.Instance.PeopleListUI.Show(info);
            return 1;
        }
        else
        {
            IsDone = true;
        }

        return 0;
    }
}


public class DoctorKaoShiEvent : GameEvent
{

    /// <summary>
    /// Same role as in NurseKaoShiEvent, filled with doctors.
    /// </summary>
    private List<PeopleInfo> peoList = new List<PeopleInfo>();
    public DoctorKaoShiEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_doctorkaoshi;
    }

    public DoctorKaoShiEvent()
    {
        EventType = GameEventType.event_doctorkaoshi;
    }

    public override bool Update(int day)
    {
        base.Update(day);

        Game.GameDataManager.KaoShiEvent(peoList, PeoType.PeoType_doctor);

        int passnum = 0;
        for (int i = 0; i < peoList.Count; i++)
        {
            if (peoList[i].IsKaoGuo)
            {
                passnum++;
            }
        }
        float rate = 0;
        int examnum = peoList.Count;
        if (0 < examnum)
        {
            // Zero examinees keeps rate at 0; for example, 1 pass out of 3 gives 33.33.
            rate = (100.0f * passnum) / examnum;
        }

        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = string.Format(LgManager.GetLgById(459), examnum, passnum, rate.ToString("f2"));
        boxinfo.btnTitle[0] = LgManager.GetLgById(34);
        boxinfo.btnTitle[1] = LgManager.GetLgById(460);
        boxinfo.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }

    protected int BoxClick(int type)
    {
        // Mirrors the nurse handler but uses the doctor people type.
        if (type == 1)
        {
            //查看
            CommonListUIInfo info = new CommonListUIInfo();
            info.keshiinfo = null;
            info.cellDataInfoList = new List<CellDataInfo>();
            for (int i = 0; i < peoList.Count; i++)
            {
                info.cellDataInfoList.Add(peoList[i]);
            }
            info.title = LgManager.GetLgById(121);
            info.peotype = PeoType.PeoType_doctor;
            info.isCanMulSel = false;
            info.functype = FuncType.FuncType_show;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_wages);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_kaoshijieguo);
            info.titleList.Add(TitelType.TitelType_keshi);
            info.titleList.Add(TitelType.TitelType_entrytime);
            Game.Instance.PeopleListUI.Show(info);
            return 1;
        }
        else
        {
            IsDone = true;
        }

        return 0;
    }
}
