/*
 * Sets up hiring. The player picks which XueLiType values to recruit, switches an assistant on or
 * off, extends the assistant's days by watching an ad, and pays to start doctor or nurse hiring
 * for each listed department. The real settings live in the hospital info. UpdateInfo copies them
 * back onto the toggles, the day text, the money line and the department list after each change.
 * Both the ad callback and the paid hire can set ChengJiuM.IsPirate, one on a timing check and the
 * other on a balance check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 招聘设置界面
/// </summary>
public class ZhaoPinSetUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text daydestext;

    [SerializeField]
    private Text moneytext;
    private ScroViewList dateScroList;
    private KeShiCellInfo selDateInfo;

    [SerializeField]
    private Transform xuelisetroot;
    /// <summary>
    /// Holds five toggles, one for each XueLiType index from 0 to 4, found under the children
    /// xueli_0 to xueli_4. The index passed to TogClick must stay within that range.
    /// </summary>
    Toggle[] toggles;

    [SerializeField]
    private Toggle isUsezhushoutog;

    private DateTime playAdsTime;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        toggles = new Toggle[5];
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i] = xuelisetroot.Find("xueli_" + i).Find("Toggle1").GetComponent<Toggle>();
            // All toggles start on here, but UpdateToggle overwrites them from the hospital info
            // on every UpdateInfo.
            toggles[i].isOn = true;
        }


        dateScroList = transform.Find("list").GetComponent<ScroViewList>();
        dateScroList.InitInfo();
        dateScroList.onUpdateDelegate = OnUpdateCellInfo;
        dateScroList.onClickDelegate = DateCellClick;
        Hide();
    }

    public void UpdateToggle()
    {
        var hosinfo = Game.GameDataManager.HospitalInfo();
        for (int i = 0; i < toggles.Length; i++)
        {
            Toggle tog = toggles[i];
            tog.isOn = hosinfo.IsSetZPXueLi((XueLiType)i);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        UpdateInfo(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void IsUseZhuSHouCilck()
    {
        // The toggle is flipped by hand and copied to the hospital info. UpdateInfo then reads the
        // same value back, so the toggle and the stored flag stay equal.
        isUsezhushoutog.isOn = !isUsezhushoutog.isOn;
        var hosinfo = Game.GameDataManager.HospitalInfo();
        hosinfo.IsUseZhuSHou = isUsezhushoutog.isOn;

        UpdateInfo(false);
    }

    private void UpdateInfo(bool b)
    {
        var hosinfo = Game.GameDataManager.HospitalInfo();
        isUsezhushoutog.isOn = hosinfo.IsUseZhuSHou;
        daydestext.text = string.Format(LgManager.GetLgById(478), hosinfo.GetZhuShouDay());

        string moneystr = LgManager.GetLgById(46);
        moneytext.text = string.Format(moneystr, LgManager.GetLgById(19), GlobaleData.MoneySplit(Game.GameDataManager.HosptialMoney.ToString()));

        List<CellDataInfo> showlist = new List<CellDataInfo>();
        Game.GameDataManager.HospitalInfo().GetKeShiList(showlist);
        List<CellDataInfo> openlist = new List<CellDataInfo>();
        // The loop stops at the first closed department, so only the leading run of open ones is
        // listed. For example, open, open, closed, open lists two.
        for (int i = 0; i < showlist.Count; i++)
        {
            KeShiCellInfo keShiInfo = (KeShiCellInfo)showlist[i];
            if (!keShiInfo.IsOpen)
            {
                break;
            }
            openlist.Add(keShiInfo);
        }
        dateScroList.UpdateShow(openlist, b);
        UpdateToggle();
    }

    public void TogClick(int index)
    {
        var hosinfo = Game.GameDataManager.HospitalInfo();
        Toggle tog = toggles[index];
        tog.isOn = !tog.isOn;
        hosinfo.SetZPXueLi((XueLiType)index, tog.isOn);

        // A selection that drives GetZhuShouDay below zero only raises an error message, and the
        // setting is still kept.
        if (hosinfo.GetZhuShouDay() < 0)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(476), LogType.LogType_error);
        }
    }

    public void PlayAdsClick()
    {
        playAdsTime = System.DateTime.Now;
        PalyAdsInfo palyinfo;
        palyinfo = new PalyAdsInfo();
        palyinfo.palyAdsCallBack = PlayAdsCallBack;
        AdsManager.Instance.PlayAds(palyinfo);
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            DateTime nowtime = System.DateTime.Now;
            TimeSpan oDifference = nowtime - playAdsTime;
            double gaptime = oDifference.TotalSeconds;
            // An ad reported done less than five seconds after the click on the local clock sets
            // IsPirate. The 500 days are still granted.
            if (gaptime < 5)
            {
                Game.GameDataManager.ChengJiuM.IsPirate = true;
            }
            AddDayEvent();
        }
    }

    private void AddDayEvent()
    {
        int addDay = 500;
        var hosinfo = Game.GameDataManager.HospitalInfo();
        hosinfo.AddZhuShouDay(addDay);
        Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(477), addDay), LogType.LogType_good);

        UpdateInfo(false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // Every cell shows the same ordinary-hire cost and duration, because neither depends on
        // the cell.
        var ZPCost = ZhaoPinInfo.GetZPCost(ZhaoPingType.ZhaoPingType_putong);
        var zpinstancetime = ZhaoPinInfo.GetContinueTime();
        KeShiCellInfo cellInfo = (KeShiCellInfo)dataInfo;
        Text title = cell.transform.Find("name").GetComponent<Text>();

        title.text = LgManager.GetKeyValue(276, cellInfo.GetName());

        Text des = cell.transform.Find("des").GetComponent<Text>();

        des.text = string.Format("{0}\n{1}", LgManager.GetKeyValue(472, GlobaleData.MoneySplit(ZPCost)), LgManager.GetKeyValue(473, zpinstancetime));

        // The n_zhaopin button is drawn for nurses and the d_zhaopin button for doctors.
        Transform ztbutton = cell.transform.Find("n_zhaopin");
        KeShiDetailUI.UpdateZPBtn(cellInfo, ztbutton, PeoType.PeoType_nurse);

        Transform zsbutton = cell.transform.Find("d_zhaopin");
        KeShiDetailUI.UpdateZPBtn(cellInfo, zsbutton, PeoType.PeoType_doctor);
    }

    private void DateCellClick(CellDataInfo dateInfo, int type)
    {
        selDateInfo = (KeShiCellInfo)dateInfo;
        if (selDateInfo == null)
        {
            return;
        }
        if (type == 0 || type == 1)
        {
            // Click type 0 maps to a doctor and type 1 to a nurse. Any other type does nothing.
            ZhaoPinInfo zinfo = selDateInfo.GetZhaoPinInfo(type == 0 ? PeoType.PeoType_doctor : PeoType.PeoType_nurse);

            var money = ZhaoPinInfo.GetZPCost(ZhaoPingType.ZhaoPingType_putong);
            var instancetime = ZhaoPinInfo.GetContinueTime();

            // The balance is captured before the deduction so the check below can tell whether a
            // positive charge raised it instead.
            BigInteger2.BigInteger oldM = Game.GameDataManager.HosptialMoney;
            if (Game.GameDataManager.DeductMoney(money))
            {
                BigInteger2.BigInteger newM = Game.GameDataManager.HosptialMoney;
                if (0 < money && oldM < newM)
                {
                    Game.GameDataManager.ChengJiuM.IsPirate = true;
                }

                string str = LgManager.GetLgById(zinfo.ZhaoPinPeoType == PeoType.PeoType_doctor ? 474 : 475);
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

                selDateInfo.BeginZhaoPin(zinfo);
                UpdateInfo(false);
            }
            else
            {
                // A failed deduction returns without a message, and no hire is started.
                return;
            }
        }
    }

    public void BackClick()
    {
        Game.Instance.UpdateInfo();
        Hide();
    }
}
