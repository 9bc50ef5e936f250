/*
 * Lists the luxury items of one SheChiType and lets the player buy one they do not already own.
 * Init wires the list's fill and click delegates. Show(type) stores the type, and Show then uses
 * it to load the list and pick the title. A click opens a confirm box, and selDateInfo carries the
 * clicked item to its callback, CellBoxClick. CellBoxClick charges the price, records the
 * purchase, grants prestige and reloads the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SheChiPingUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text desText;

    private ScroViewList dateScroList;
    private SheChiPinCellInfo selDateInfo;

    /// <summary>
    /// Set only through Show(SheChiType). The parameterless Show reuses the stored value, which is
    /// the enum default until a type is given.
    /// </summary>
    private SheChiType curshechitype;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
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
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        UpdateInfo(false);

        // The text id is offset by the enum's integer value, so a type whose value is 2 reads id
        // 425.
        titleText.text = LgManager.GetLgById(423 + (int)curshechitype);
    }

    public void Show(SheChiType type)
    {
        curshechitype = type;
        Show();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void UpdateInfo(bool b)
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        Game.GameDataManager.ShechipinM.GetSheChiPin(curshechitype, list);

        dateScroList.UpdateShow(list, b);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        SheChiPinCellInfo cellInfo = (SheChiPinCellInfo)dataInfo;

        Text title = cell.transform.Find("name").GetComponent<Text>();
        Text des = cell.transform.Find("des").GetComponent<Text>();
        Transform own = cell.transform.Find("own");

        title.text = cellInfo.GetName();
        string price = LgManager.GetKeyValue(409, GlobaleData.MoneySplit(cellInfo.GetPrice()));
        des.text = string.Format("{0}\n{1}", price, cellInfo.GetDes());
        own.gameObject.SetActive(cellInfo.IsOwn);
    }

    private void DateCellClick(CellDataInfo dateInfo, int type)
    {
        selDateInfo = (SheChiPinCellInfo)dateInfo;
        // The explicit cast leaves a null item as null, so this guard ends an empty click. An item
        // of another type would throw at the cast instead.
        if (selDateInfo == null)
        {
            return;
        }
        // Ownership is checked in the data manager, not through the cell's IsOwn flag. An owned
        // item only shows a message and opens no box.
        if (Game.GameDataManager.ShechipinM.IsOwn(selDateInfo.GoodsId))
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(431));
            return;
        }
        long money = selDateInfo.GetPrice();
        PopBoxInfo boxInfoCell = new PopBoxInfo(string.Empty);
        boxInfoCell.des = string.Format(LgManager.GetLgById(429), selDateInfo.GetName(), GlobaleData.MoneySplit(money));
        boxInfoCell.title = string.Empty;
        boxInfoCell.btnTitle[0] = LgManager.GetLgById(34);
        boxInfoCell.btnTitle[1] = LgManager.GetLgById(35);
        boxInfoCell.isShowClose = false;
        boxInfoCell.onClickEvent = CellBoxClick;
        Game.Instance.PopBox.Show(boxInfoCell);
    }

    /// <summary>
    /// Button index 0 buys, and any other index returns 0 without charging. The method returns 1
    /// only when the deduction fails, and then nothing is bought.
    /// </summary>
    public int CellBoxClick(int type)
    {
        if (type != 0)
        {
            return 0;
        }
        long money = selDateInfo.GetPrice();
        if (Game.GameDataManager.DeductMoney(money))
        {
            Game.GameDataManager.ShechipinM.BuyGoods(selDateInfo.GoodsId);

            // The int overload of UnityEngine Random.Range excludes its maximum, so the prestige
            // gain is 5 to 10.
            int value = Random.Range(5, 11);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(430), value));
            Game.GameDataManager.AddPrestige(value);
            UpdateInfo(false);
            return 0;
        }
        return 1;
    }

    public void BackClick()
    {
        Game.Instance.UpdateInfo();
        Hide();
    }
}
