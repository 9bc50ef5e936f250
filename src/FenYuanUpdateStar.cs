/*
 * Walks the hospital's GetCanFenYuanList entries, keeps each FenYuanInfo that is open and has
 * IsXiuJianFinish set, and tries an upgrade on each one that IsCanUpLvl allows. The totals are
 * reported in one pop-up box. When no entry qualifies, the event finishes at once without a box;
 * otherwise it stays pending until the box button is clicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FenYuanUpdateStar : GameEvent
{
    int hegenum;
    /// <summary>
    /// Refilled on every Update. It holds each qualifying entry whether or not its upgrade
    /// succeeded, so its count can exceed hegenum.
    /// </summary>
    private List<CellDataInfo> canusefenyuanList = new List<CellDataInfo>();
    public FenYuanUpdateStar(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_fenyuanupdateStar;
    }

    public FenYuanUpdateStar()
    {
        EventType = GameEventType.event_fenyuanupdateStar;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        canusefenyuanList.Clear();
        hegenum = 0;
        HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
        List<CellDataInfo> fenyuanList = new List<CellDataInfo>();
        hospital.GetCanFenYuanList(fenyuanList);
        for (int i = 0; i < fenyuanList.Count; i++)
        {
            FenYuanInfo fenyuan = (FenYuanInfo)fenyuanList[i];
            if (fenyuan.IsOpen && fenyuan.IsXiuJianFinish())
            {
                if (fenyuan.IsCanUpLvl())
                {
                    // An entry that may upgrade is raised only when this roll succeeds, and
                    // hegenum counts those successes. With 3 qualifying entries and 1 success, the
                    // text gets 3 and 1.
                    if (fenyuan.IsUpLvlSuccess())
                    {
                        fenyuan.UpLvl();
                        hegenum++;
                    }
                }
                canusefenyuanList.Add(fenyuan);
            }
        }
        if (canusefenyuanList.Count ==0)
        {
            IsDone = true;
            return true;
        }
            PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
            boxinfo.title = string.Empty;
            boxinfo.des = string.Format(LgManager.GetLgById(496), canusefenyuanList.Count, hegenum);
            boxinfo.btnTitle[0] = LgManager.GetLgById(34);
            boxinfo.onClickEvent = BoxClick;
            Game.Instance.PopBox.Show(boxinfo);
            return true;
    }

    protected int BoxClick(int type)
    {
        IsDone = true;
        return 0;
    }
}
