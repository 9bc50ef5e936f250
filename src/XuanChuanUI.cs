/*
 * Lists the promotion campaigns from XuanChuanM, showing each one's price, description, icon and
 * remaining count, and lets the player start one. A cell click stores the item in selDateInfo and
 * opens a confirm box. Its callback, CellBoxClick, charges the price, starts the campaign on that
 * same object, registers it with XuanChuanM and then rebuilds the list. Show passes true to the
 * list update, while the refresh after a purchase passes false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XuanChuanUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text desText;

    private ScroViewList dateScroList;
    private XuanChuanCellInfo selDateInfo;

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
        UpdateInfo(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void UpdateInfo(bool b)
    {
        List<CellDataInfo> list = new List<CellDataInfo>();
        Game.GameDataManager.XuanChuanM.GetXuanChuanList(list);

        dateScroList.UpdateShow(list, b);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        XuanChuanCellInfo cellInfo = (XuanChuanCellInfo)dataInfo;

        Text title = cell.transform.Find("name").GetComponent<Text>();
        Text des = cell.transform.Find("des").GetComponent<Text>();
        Transform ing = cell.transform.Find("ing");
        Text time = ing.Find("num").GetComponent<Text>();

        title.text = cellInfo.GetName();
        Image icon = cell.transform.Find("Image").Find("icon").GetComponent<Image>();
        // The sprite is loaded from Resources on every cell refresh. If the path is not found, or
        // the asset is not a Sprite, the as cast leaves the icon with a null sprite.
        Sprite img = Resources.Load(cellInfo.GetIconFile(), typeof(Sprite)) as Sprite;
        icon.sprite = img;

        string price = LgManager.GetKeyValue(372, GlobaleData.MoneySplit(cellInfo.Price()));
        string info = cellInfo.GetDes();
        des.text = string.Format("{0}\n{1}", price, info);
        long t = cellInfo.Time();
        // Only a positive Time() shows the in-progress node, with the value placed into text id
        // 42. Zero or a negative value hides the node.
        if (0 < t)
        {

            ing.gameObject.SetActive(true);
            time.text = string.Format(LgManager.GetLgById(42), t);
        }
        else
        {
            ing.gameObject.SetActive(false);
        }
    }

    private void DateCellClick(CellDataInfo dateInfo, int type)
    {
        selDateInfo = (XuanChuanCellInfo)dateInfo;
        // A null item ends the click. The explicit cast throws for an item of any other type.
        if (selDateInfo == null)
        {
            return;
        }
        int xuanchuantime = selDateInfo.GetNeedXuanChuanTime();
        long money = selDateInfo.Price();
        PopBoxInfo boxInfoCell = new PopBoxInfo(string.Empty);
        boxInfoCell.des = string.Format(LgManager.GetLgById(373), xuanchuantime, selDateInfo.GetName(), GlobaleData.MoneySplit(money));
        boxInfoCell.title = string.Empty;
        boxInfoCell.btnTitle[0] = LgManager.GetLgById(34);
        boxInfoCell.btnTitle[1] = LgManager.GetLgById(35);
        boxInfoCell.isShowClose = false;
        boxInfoCell.onClickEvent = CellBoxClick;
        Game.Instance.PopBox.Show(boxInfoCell);
    }

    /// <summary>
    /// Any button index other than 0 closes the box with 0 and no charge. The method returns 1 only
    /// when the deduction fails.
    /// </summary>
    public int CellBoxClick(int type)
    {
        if (type != 0)
        {
            return 0;
        }
        long money = selDateInfo.Price();
        if (Game.GameDataManager.DeductMoney(money))
        {
            // BeginXuanChuan runs before AddXuanChuanInfo, so the object is already started when
            // XuanChuanM receives it.
            selDateInfo.BeginXuanChuan();
            Game.GameDataManager.XuanChuanM.AddXuanChuanInfo(selDateInfo);
        }
        else
        {
            return 1;
        }

        UpdateInfo(false);
        return 0;
    }

    public void BackClick()
    {
        Game.Instance.UpdateInfo();
        Hide();
    }
}
