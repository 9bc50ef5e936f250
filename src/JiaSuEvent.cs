/*
 * Offers a JiaSu day bonus in a two-button box: button 0 plays an ad and the other button takes
 * the plain amount. LingQu grants the days, marks the event done, shows a log line, hides the box
 * and refreshes the game info. An ad that does not reach playOk leaves the event pending.
 */
using UnityEngine;

public class JiaSuEvent : GameEvent
{
    public JiaSuEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_jiasu;
    }

    public JiaSuEvent()
    {
        EventType = GameEventType.event_jiasu;
    }

    /// <summary>
    /// Base amount in days; the ad choice multiplies it by 6, so 150 becomes 900.
    /// </summary>
    public int GetAddDay()
    {
        return 150;
    }

    public override bool Update(int day)
    {
        base.Update(day);

        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = string.Format(LgManager.GetLgById(454), GetAddDay());
        boxinfo.btnTitle[0] = LgManager.GetLgById(456);
        boxinfo.btnTitle[1] = LgManager.GetLgById(455);
        boxinfo.isShowClose = false;
        boxinfo.isShowMoney = false;
        boxinfo.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }

    protected int BoxClick(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo adsInfo = new PalyAdsInfo();
            adsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsInfo);
            // Returns 1 and leaves the event pending; completion comes only through
            // PlayAdsCallBack.
            return 1;
        }
        else
        {
            LingQu(false);
        }
        return 0;
    }

    /// <summary>
    /// Any ad state other than playOk grants nothing, and IsDone stays false.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            LingQu(true);
        }
    }

    private void LingQu(bool isads)
    {
        IsDone = true;
        int addday = GetAddDay();
        if (isads)
        {
            addday *= 6;
        }
        HospitalInfo hinfo = Game.GameDataManager.HospitalInfo();
        hinfo.AddJiaSuDay(addday);
        int jiasuIndex = hinfo.JiaSuIndex;
        // JiaSuIndex values 0 and 1 become 3; any other value is kept.
        if (jiasuIndex == 0 || jiasuIndex == 1)
        {
            hinfo.JiaSuIndex = 3;
        }
        string logstr = string.Format(LgManager.GetLgById(452), addday);
        Game.Instance.LogTextUI.Show(logstr, LogType.LogType_good);

        Game.Instance.PopBox.Hide();

        Game.Instance.UpdateInfo();
    }
}
