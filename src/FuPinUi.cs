/*
 * Lists the hospital's FuPin entries in a scroll list and lets the player buy one. Init binds the
 * list's update and click callbacks and hides the panel. Show brings the panel to the front and
 * rebuilds the list from HospitalInfo.GetFuPinList. A cell click stores the entry in selDateInfo
 * and opens a confirm box. CellBoxClick reads that same field when the player confirms, so it must
 * still hold the clicked entry at that point. A purchase deducts money, starts the entry, adds
 * random prestige and refreshes the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

//福品界面
public class FuPinUi : MonoBehaviour, IUIManager
{

    [SerializeField]
    Text nodatatext;//没有数据时提示

    ScroViewList dateScroList;

    /// <summary>
    /// Entry from the last cell click; DateCellClick sets it and CellBoxClick reads it.
    /// </summary>
    FuPinCellInfo selDateInfo;

    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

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
        transform.gameObject.SetActive(true);
        // Moving the panel to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();

        UpdateInfo(true);

    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    void UpdateInfo(bool isreset)
    {
        List<CellDataInfo> tempdatelist = new List<CellDataInfo>();
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        hosinfo.GetFuPinList(tempdatelist);
        dateScroList.UpdateShow(tempdatelist, isreset);

        // The empty-data hint shows only when GetFuPinList added no entries.
        nodatatext.gameObject.SetActive(tempdatelist.Count == 0);
    }


    /// <summary>
    /// 更新单元格
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="dataInfo"></param>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        FuPinCellInfo info = (FuPinCellInfo)dataInfo;
        Text namelab = cell.transform.Find("name").GetComponent<Text>();
        Text countlab = cell.transform.Find("count").GetComponent<Text>();
        Text pricelab = cell.transform.Find("price").GetComponent<Text>();
        Text deslab = cell.transform.Find("des").GetComponent<Text>();
        Transform jiesnode = cell.transform.Find("jiesu");
        Transform finish = cell.transform.Find("finish");


        namelab.text = info.GetName();

        countlab.text = LgManager.GetKeyValue(503, (int)info.GetFuPinCount());

        string s1 = LgManager.GetKeyValue(497, GlobaleData.MoneySplit(info.GetPrice()));
        string s2 = LgManager.GetKeyValue(498, LgManager.GetTimeStr(info.EndTime));
        pricelab.text = string.Format("{0}\n{1}", s1, s2);

        deslab.text = info.GetDes();

        // Owned entries show the finish marker, ended ones the jiesu marker, and others neither.
        // The owned check comes first, so an entry that is both owned and out still shows as
        // finished.
        if (info.IsOwn)
        {
            jiesnode.gameObject.SetActive(false);
            finish.gameObject.SetActive(true);
        }
        else if (info.IsOut() )
        {
            jiesnode.gameObject.SetActive(true);
            finish.gameObject.SetActive(false);
        }
        else
        {
            jiesnode.gameObject.SetActive(false);
            finish.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 单元格点击
    /// </summary>
    /// <param name="dateInfo"></param>
    /// <param name="type"></param>
    void DateCellClick(CellDataInfo dateInfo, int type)
    {
        selDateInfo = (FuPinCellInfo)dateInfo;

        if (selDateInfo == null)
        {
            return;
        }

        // Owned or ended entries only get a message and never reach the confirm box.
        if (selDateInfo.IsOwn)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(499), LogType.LogType_good);
            return;
        }

        if (selDateInfo.IsOut())
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(500), LogType.LogType_error);
            return;
        }

        long price = selDateInfo.GetPrice();

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.des = string.Format(LgManager.GetLgById(501), selDateInfo.GetName(), GlobaleData.MoneySplit(price));
        info.title = string.Empty;

        info.btnTitle[(int)buttonType.buttonType_ok] = LgManager.GetLgById(34);
        info.btnTitle[(int)buttonType.buttonType_cancel] = LgManager.GetLgById(35);

        info.isShowClose = false;

        // The box calls CellBoxClick with the pressed button's type; only type 0 is treated as
        // confirm.
        info.onClickEvent = CellBoxClick;

        Game.Instance.PopBox.Show(info, (int)popBoxOpenType.popBoxType_show);
    }

    public int CellBoxClick(int type)
    {
        if (type == 0)
        {//确定
            long price = selDateInfo.GetPrice();

            // Money is checked and deducted in one call. If it fails, 1 goes back to the box and
            // nothing else changes; any other outcome returns 0.
            if (Game.GameDataManager.DeductMoney(price, true))
            {
                selDateInfo.BeginFuPin();

                int goodid = selDateInfo.GoodsId;

                int idBonus = goodid * 2;

                // Unity's int Random.Range excludes the upper bound, so prestige is 10 to 19 plus
                // twice GoodsId. For GoodsId 3 that gives 16 to 25.
                int add = UnityEngine.Random.Range(10 + idBonus, 20 + idBonus);
                Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(502), add), LogType.LogType_good);


                Game.GameDataManager.AddPrestige(add);

                // Passes false here, where Show passes true, so the list is not reset after a
                // purchase.
                UpdateInfo(false);
                return 0;
            }
            else
            {
                return 1;
            }
        }

        return 0;
    }

    public void BackClick()
    {
        Game.Instance.UpdateInfo();
        Hide();
    }


}
