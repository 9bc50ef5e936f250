/*
 * Handles the TuiXiu payout. It takes the list the data manager fills, prices one year of the
 * listed people's wages, and lets the player choose 1 to 99 years. Button 0 pays for the chosen
 * years and adds prestige, button 1 refuses and removes prestige, and button 2 lists the people
 * without finishing the event. tempYear is written by the number selector and read when paying.
 */
using UnityEngine;
using System.Collections.Generic;
public class TuiXiuEvent : GameEvent
{
    private List<PeopleInfo> tuixiuList = new List<PeopleInfo>();
    /// <summary>
    /// The chosen year count; GetTuiXiuDes overwrites it on every selector change.
    /// </summary>
    private int tempYear;
    /// <summary>
    /// One year of wages for everyone in the list, summed as GetWages times 12. Two people at 100
    /// and 150 give 3000.
    /// </summary>
    private long tempMoney;
    public TuiXiuEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_tuixiu;
    }

    public TuiXiuEvent()
    {
        EventType = GameEventType.event_tuixiu;
    }

    public override bool Update(int day)
    {
        base.Update(day);

        Game.GameDataManager.TuiXiuEvent(tuixiuList);
        // An empty list ends the event without a box.
        if (tuixiuList.Count == 0)
        {
            IsDone = true;
            return true;
        }
        GetTuiXiuMoney();

        tempYear = 1;

        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = GetTuiXiuDes(tempYear);
        boxinfo.curNum = tempYear;
        boxinfo.minNum = 1;
        boxinfo.maxNum = 99;
        boxinfo.btnTitle[0] = LgManager.GetLgById(225);
        boxinfo.btnTitle[1] = LgManager.GetLgById(224);
        boxinfo.btnTitle[2] = LgManager.GetLgById(92);
        boxinfo.IsShowNumBtn = true;
        boxinfo.isShowMoney = true;

        boxinfo.onNumClickEvent = TuiXiuNumClick;
        boxinfo.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }

    private int TuiXiuNumClick(long num)
    {
        Game.Instance.PopBox.UpdateDes(GetTuiXiuDes((int)num));
        return 0;
    }

    private string GetTuiXiuDes(int m)
    {
        tempYear = m;
        long allmoney = tempMoney * tempYear;
        string des = string.Format(LgManager.GetLgById(223), tuixiuList.Count, tempYear, GlobaleData.MoneySplit(allmoney), GlobaleData.GetTuiXiuAge(false), GlobaleData.GetTuiXiuAge(true));
        return des;
    }

    private void GetTuiXiuMoney()
    {
        tempMoney = 0;
        for (int i = 0; i < tuixiuList.Count; i++)
        {
            PeopleInfo peoInfo = tuixiuList[i];
            tempMoney += peoInfo.GetWages() * 12;
        }
    }
    protected int BoxClick(int type)
    {
        if (type == 2)
        {
            //查看
            CommonListUIInfo info = new CommonListUIInfo();
            info.keshiinfo = null;
            info.cellDataInfoList = new List<CellDataInfo>();
            for (int i = 0; i < tuixiuList.Count; i++)
            {
                info.cellDataInfoList.Add(tuixiuList[i]);
            }
            info.title = LgManager.GetLgById(226);
            info.peotype = PeoType.PeoType_both;
            info.isCanMulSel = false;
            info.functype = FuncType.FuncType_show;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_wages);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_type);
            info.titleList.Add(TitelType.TitelType_keshi);
            info.titleList.Add(TitelType.TitelType_entrytime);
            Game.Instance.PeopleListUI.Show(info);
            return 1;
        }
        if (type == 1)
        {
            //不同意
            int num = tuixiuList.Count;
            // The int Range excludes num * 2, so 5 people cost 5 to 9 prestige, and 1 person costs
            // exactly 1. Max keeps the loss at 1 or more.
            int needps = UnityEngine.Random.Range(num, num * 2);
            needps = Mathf.Max(1, needps);
            PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
            boxinfo.title = LgManager.GetLgById(229);
            boxinfo.des = string.Format(LgManager.GetLgById(227), needps);
            boxinfo.btnTitle[0] = LgManager.GetLgById(34);
            boxinfo.isShowMoney = true;
            boxinfo.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(boxinfo);
            Game.GameDataManager.AddPrestige(-needps);
            return 1;
        }


        // Any other button pays years times yearly wages; if DeductMoney fails, nothing happens
        // and the event stays pending.
        long needMoney = tempMoney * tempYear;
        if (Game.GameDataManager.DeductMoney(needMoney, true))
        {
            // k comes from GlobaleData.LinearFunc applied to tempYear. Prestige is the people
            // count / 10 times k, clamped to 1..10.
            float k = GlobaleData.LinearFunc(1, 3, 1, 2, tempYear);
            int peonum = tuixiuList.Count;
            int addps = (int)(peonum / 10.0f * k);
            addps = Mathf.Max(1, addps);
            addps = Mathf.Min(addps, 10);
            // Paying all 99 years for 50 or more people replaces the clamped value with 20.
            if (50 <= peonum && tempYear == 99)
            {
                addps = 20;
            }
            PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
            boxinfo.title = LgManager.GetLgById(230);
            boxinfo.des = string.Format(LgManager.GetLgById(228), addps);
            boxinfo.btnTitle[0] = LgManager.GetLgById(34);
            boxinfo.isShowMoney = true;
            boxinfo.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(boxinfo);

            Game.GameDataManager.AddPrestige(addps);

            Game.GameDataManager.ChengJiuM.AddTXJCount();
            Game.GameDataManager.ChengJiuM.AddTXJPeoNum(peonum);
        }
        else
        {
            //资金不足

        }
        return 1;
    }
    /// <summary>
    /// The follow-up boxes from refusing or paying finish the event on any button.
    /// </summary>
    protected int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }
}
