/*
 * Shows the hospital's FenYuanInfo entries from GetCanFenYuanList in a scroll list and routes
 * three kinds of cell click: type -1 offers unlocking, 0 renames and 1 invests. Each action goes
 * through PopBox or InputUI callbacks that read selDateInfo, which the last click sets. Unlocking
 * or renaming by ad takes effect only when the ad callback reports a full play. Every change ends
 * with UpdateInfo, which rebuilds the list and toggles the no-data text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FenYuanUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    Text nodatatext;

    ScroViewList dateScroList;
    /// <summary>
    /// Entry from the last cell click; every box and ad callback below acts on it.
    /// </summary>
    FenYuanInfo selDateInfo;

    /// <summary>
    /// New name typed in InputUI, held until PlayAdsCallBack applies it to selDateInfo.
    /// </summary>
    string  tempEditName;

    public bool IsShowIng() { return this.transform.gameObject.activeSelf; }

    public void Init()
    {
        dateScroList = transform.Find("list").GetComponent<ScroViewList>();
        dateScroList.InitInfo();
        dateScroList.onUpdateDelegate = OnUpdateCellInfo;
        dateScroList.onClickDelegate = DateCellClick;
        Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true); this.transform.SetAsLastSibling();
        UpdateInfo(true);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void UpdateInfo(bool b)
    {
        List<CellDataInfo> dateinfolist = new List<CellDataInfo>();
		HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        hosptialinfo.GetCanFenYuanList(dateinfolist);
        dateScroList.UpdateShow(dateinfolist,b);
        // nodatatext shows only when the list comes back empty.
        nodatatext.gameObject.SetActive(dateinfolist.Count == 0);
    }

    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        FenYuanInfo info = (FenYuanInfo)dataInfo;
        Transform lockTransfrom = cell.transform.Find("lock");
        Text lockDesText = lockTransfrom.Find("des").GetComponent<Text>();

        // Locked entries show only the lock overlay, whose text names the required item. Open
        // entries fill the name, details, and the build or invest area.
        lockTransfrom.gameObject.SetActive(!info.IsOpen);
        if (info.IsOpen)
        {
            Text nameText = cell.transform.Find("name").GetComponent<Text>();
            Text desText = cell.transform.Find("des").GetComponent<Text>();
            Text buildtimeText = cell.transform.Find("buildtime").GetComponent<Text>();
            Transform touziTransform = cell.transform.Find("touzi");
            Transform xiujianTransform = cell.transform.Find("xiujian");
            Text xiujiantimetext = xiujianTransform.Find("num").GetComponent<Text>();


            nameText.text = LgManager.GetHosptialName(info.GetName());
            string lvlstr = LgManager.GetKeyValue(485, LgManager.GetHospitalLvlStr(info.level));
            string profitstr = LgManager.GetKeyValue(483, GlobaleData.MoneySplit(info.GetMonthProfit()));
            string shuoMinStr = LgManager.GetKeyValue(484, SheChiPinCellInfo.GetSheChiPinStruct(info.GoodsId).name);
            // A positive GetXiuJianTime swaps the invest area for the timer and replaces the
            // profit with ---. Otherwise the founding time and invest count are shown.
            if (0 < info.GetXiuJianTime())
            {
                buildtimeText.text = string.Empty;
                touziTransform.gameObject.SetActive(false);
                xiujianTransform.gameObject.SetActive(true);
                xiujiantimetext.text= string.Format(LgManager.GetLgById(487), info.GetXiuJianTime());
                profitstr = LgManager.GetKeyValue(483, "---");
            }
            else
            {
                string touziCountStr = string.Format(LgManager.GetLgById(495), info.GetTouZiCount());
                buildtimeText.text = string.Format("{0}\n{1}", LgManager.GetTimeStr(info.jianlitime), touziCountStr);
                touziTransform.gameObject.SetActive(true);
                xiujianTransform.gameObject.SetActive(false);
            }
            desText.text = string.Format("{0}\n{1}\n{2}", lvlstr, profitstr, shuoMinStr);
        }
        else
        {
            lockDesText.text = string.Format(LgManager.GetLgById(482), SheChiPinCellInfo.GetSheChiPinStruct(info.GoodsId).name);
        }
    }

    void DateCellClick(CellDataInfo dateInfo, int type)
    {
        selDateInfo = (FenYuanInfo)dateInfo;
        if (selDateInfo == null)
            return;

        // Click type -1 opens a three-button unlock box with the money, prestige cost, prestige
        // needed and time. Type 0 opens InputUI with the current name. Type 1 opens an invest box
        // priced by GetTouZiCost.
        if(type == -1)
        {
            FenYuanLockInfo info = selDateInfo.GetXiuJianInfo();
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.des = string.Format(LgManager.GetLgById(488), SheChiPinCellInfo.GetSheChiPinStruct(selDateInfo.GoodsId).name, GlobaleData.MoneySplit(info.Money), info.costshengwang, info.needshengwang, info.time);
            boxInfo.title = string.Empty;
            boxInfo.btnTitle[0] = LgManager.GetLgById(489);
            boxInfo.btnTitle[1] = LgManager.GetLgById(490);
            boxInfo.btnTitle[2] = LgManager.GetLgById(35);
            boxInfo.isShowClose = false;
            boxInfo.onClickEvent = UnLockBoxClick;
            Game.Instance.PopBox.Show(boxInfo, 0);
        }
        else if (type == 0)
        {
            string name = selDateInfo.GetName();
            Game.Instance.InputUI.Show(name);
            Game.Instance.InputUI.clickEvent = EditNameClick;
        }
        else if(type == 1)
        {
            long cost = selDateInfo.GetTouZiCost();
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.des = string.Format(LgManager.GetLgById(493), selDateInfo.GetName(), GlobaleData.MoneySplit(cost));
            boxInfo.title = string.Empty;
            boxInfo.btnTitle[0] = LgManager.GetLgById(34);
            boxInfo.btnTitle[1] = LgManager.GetLgById(35);
            boxInfo.isShowClose = false;
            boxInfo.isShowMoney = true;
            boxInfo.onClickEvent = TouZiBoxClick;
            Game.Instance.PopBox.Show(boxInfo, 0);
        }
    }

    public int EditNameClick(int type, string newName)
    {
        if (type == 0)
        {
            // Stores the name and returns 1 while an ad-offer box opens. Nothing is renamed until
            // PlayAdsCallBack sees a full play.
            tempEditName = newName;
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.title = LgManager.GetLgById(64);
            boxInfo.des = LgManager.GetLgById(156);
            boxInfo.btnTitle[0] = LgManager.GetLgById(34);
            boxInfo.isShowClose = true;
            boxInfo.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(boxInfo, 0);
            return 1;
        }
        return 0;
    }

    int EditNamePopBoxClick(int type)
    {
        // Button 0 starts the ad and returns 1; any other button returns 0.
        if (type == 0)
        {
            PalyAdsInfo callinfo = new PalyAdsInfo();
            callinfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(callinfo);
            return 1;
        }
        return 0;
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // Applies the stored name, closes both the box and the input dialog, and redraws.
            selDateInfo.name = tempEditName;
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            UpdateInfo(false);
        }
    }

    public int UnLockBoxClick(int type)
    {
        // Button 2 returns 0 with no checks. Buttons 0 and 1 both require IsFuHeTerm, which shows
        // its own error message and leads to a return of 1 on failure.
        if (type == 2)
            return 0;

        if (!IsFuHeTerm())
            return 1;

        if (type == 0)
        {
            PalyAdsInfo callinfo = new PalyAdsInfo();
            callinfo.palyAdsCallBack = UnLockPlayAds;
            AdsManager.Instance.PlayAds(callinfo);
            return 1;
        }
        else if (type == 1)
        {
            // Button 1 unlocks at once with isads false. Button 0 waits for UnLockPlayAds, which
            // passes true.
            UnLockFenYuan(false);
        }
        return 0;
    }

    public int TouZiBoxClick(int type)
    {
        if (type != 0)
            return 0;

        // The cost is read again at confirm time. A successful deduction adds one invest count and
        // returns 0; a failed one returns 1.
        long cost = selDateInfo.GetTouZiCost();
        if(Game.GameDataManager.DeductMoney(cost, true))
        {
            selDateInfo.AddTouZiCount();
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(494), LogType.LogType_good);
            UpdateInfo(false);
            return 0;
		}
		return 1;
    }

    public void UnLockPlayAds(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            UnLockFenYuan(true);
            Game.Instance.PopBox.Hide();
        }
    }

    //是否符合解锁条件
    bool IsFuHeTerm()
    {
        FenYuanLockInfo info = selDateInfo.GetXiuJianInfo();
        // Checks prestige against needshengwang, then money against info.Money, and stops at the
        // first shortfall with a matching message.
        if(Game.GameDataManager.Prestige() < info.needshengwang)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(491), LogType.LogType_error);
            return false;
        }

        if(Game.GameDataManager.HosptialMoney < info.Money)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            return false;
        }
        return true;
    }

    public void UnLockFenYuan(bool isads)
    {
        FenYuanLockInfo info = selDateInfo.GetXiuJianInfo();
        // Both unlock paths, including the ad path, pay money and costshengwang here. The entry is
        // then renamed after its item before HospitalInfo records the unlock.
        Game.GameDataManager.AddMoney(-info.Money);
        Game.GameDataManager.AddPrestige(-info.costshengwang);
        selDateInfo.name = SheChiPinCellInfo.GetSheChiPinStruct(selDateInfo.GoodsId).name;
        Game.GameDataManager.HospitalInfo().UnLockFenYuan(selDateInfo, isads);
        Game.Instance.LogTextUI.Show(LgManager.GetLgById(492), LogType.LogType_good);
        UpdateInfo(false);
    }
    
    public void BackClick()
    {
        // As with the other panels, the game-wide UpdateInfo runs before this panel hides.
        Game.Instance.UpdateInfo();
        Hide();
    }
}
