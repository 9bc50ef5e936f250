/*
 * Reports the ZhuShou monthly auto-recruiting. If IsUseZhuSHou is off, the event ends silently. If
 * GetZhuShouDay is 0 or less, a notice is shown. Otherwise AutoZhaoPinEvent runs, and the box
 * shows totals, passes, failures, the pass rate and remaining days. Any button finishes the event.
 */
using UnityEngine;

public class ZpZhuShouEvent : GameEvent
{
    //各项数据
    private int totalpeo;
    /// <summary>
    /// Filled by reference from AutoZhaoPinEvent, together with totalpeo.
    /// </summary>
    private int hegepeo;
    public ZpZhuShouEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_zpzhushou;
    }

    public ZpZhuShouEvent()
    {
        EventType = GameEventType.event_zpzhushou;
    }

    public override bool Update(int day)
    {
        base.Update(day);

        HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
        if (!hospital.IsUseZhuSHou)
        {
            IsDone = true;
            return true;
        }
        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = LgManager.GetLgById(479);
        if (hospital.GetZhuShouDay()<=0)
        {
            boxinfo.des = LgManager.GetLgById(481);
        }
        else
        {
            Game.GameDataManager.AutoZhaoPinEvent(ref totalpeo,ref hegepeo);
            float hegeRate=0.0f;
            // With no recruits the rate stays 0%; 6 passes out of 8 give 75.00.
            if (0<totalpeo)
            {
                hegeRate =(1.0f*hegepeo / totalpeo);
            }
            hegeRate *= 100;
            long zhushouDay = hospital.GetZhuShouDay();
            boxinfo.des = string.Format(LgManager.GetLgById(480), totalpeo, hegepeo, (totalpeo - hegepeo), hegeRate.ToString("f2"), zhushouDay);
        }
     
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
