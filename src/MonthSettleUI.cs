/*
 * Builds a month-end settlement table for the hospital and shows it in a scroll list. Init wires
 * the scroll view's cell callback and hides the panel. Each Show rebuilds every row from current
 * game data through UpdateList and InitDataList. OnUpdateCellInfo copies a row's three strings
 * into a cell's three text fields. Rows come out in a fixed order: one per open department, a
 * blank spacer, then the parking lot, canteen and branch rows.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class MonthSettleUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Set up in Init; Show and UpdateList use it, so Init must run before the first Show.
    /// </summary>
    ScroViewList scroViewList = null;
    public long shuiShou = 0;

    /// <summary>
    /// In this class it is only read, by the branch row in InitDataList, which shows whatever value
    /// was last stored here.
    /// </summary>
    public long fenyuanprofit = 0;


	public bool IsShowIng()
	{
		return this.gameObject.activeSelf;
	}
	public void Init()
	{
        // The panel needs a child named "Scroll View" carrying a ScroViewList, or this lookup
        // fails.
        this.scroViewList = this.transform.Find("Scroll View").GetComponent<ScroViewList>();
        this.scroViewList.InitInfo();
        this.scroViewList.onUpdateDelegate = new MyUpdateCellDelegate(this.OnUpdateCellInfo);
		// The panel starts hidden; it only becomes visible through Show.
		Hide();
	}

    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // Every row InitDataList adds is a StringInfo, including the blank spacer, so this cast
        // holds for rows built by this panel. Each cell needs children named text1, text2 and
        // text3.
        StringInfo info = (StringInfo)dataInfo;
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();
        Text text3 = cell.transform.Find("text3").GetComponent<Text>();

        text1.text = info.str1;
        text2.text = info.str2;
        text3.text = info.str3;
    }

	public void Show()
	{
		this.gameObject.SetActive(true);

        // Rows are rebuilt on every Show, so the figures match the game data at the moment the
        // panel opens.
        this.UpdateList();
        
        // Moving to the last sibling makes Unity UI draw this panel over its siblings.
        this.transform.SetAsLastSibling();
	}
    void UpdateList()
    {
        List<CellDataInfo> list = new List<CellDataInfo>();

        this.InitDataList(list);

        this.scroViewList.UpdateShow(list, true);
    }
    void InitDataList(List<CellDataInfo> list)
    {
        // This placeholder fills a value line that has no figure, so every row keeps the same
        // number of lines.
        string zhanweizi = "---";

        HospitalInfo info = Game.GameDataManager.HospitalInfo();

        ParkLotInfo parkLotInfo = info.parklotinfo;

        CanTeenInfo canteenInfo = info.canteeninfo;

        List<CellDataInfo> kelist = new List<CellDataInfo>();
        Game.GameDataManager.HospitalInfo().GetKeShiList(kelist);

        // Departments appear in the order GetKeShiList returns them; closed ones get no row at
        // all.
        for (int i = 0; i < kelist.Count;i++ )
        {
            KeShiCellInfo keshiinfo = (KeShiCellInfo)kelist[i];
            if (keshiinfo.IsOpen)
            {
                StringInfo keinfo = new StringInfo();
                keinfo.str1 = LgManager.GetKeyValue(392, keshiinfo.GetName());
                long totalxinzi = keshiinfo.GetTotalXinZi();
                long weihu = keshiinfo.GetWeiHuCost();
                long monthincome = keshiinfo.GetMonthInCome();
                // Profit is income minus salaries minus upkeep, and the rate is that profit as a
                // percentage of those two costs. Example: income 1500, salaries 800, upkeep 200
                // gives profit 500 and rate 500/1000*100 = 50, shown as "50.00".
                long tempshouyi = monthincome - totalxinzi - weihu;
                float rate = (tempshouyi * 1.0f / (totalxinzi + weihu)) * 100.0f;
                // str2 holds two lines (profit, rate) and str3 holds three (upkeep, salaries,
                // income), joined with newlines inside a single text field.
                keinfo.str2 = string.Format("{0}\n{1}%", LgManager.GetKeyValue(404, GlobaleData.MoneySplit(tempshouyi)), LgManager.GetKeyValue(405, rate.ToString("f2")));
                keinfo.str3 = string.Format("{0}\n{1}\n{2}", LgManager.GetKeyValue(329, GlobaleData.MoneySplit(weihu)), LgManager.GetKeyValue(397, GlobaleData.MoneySplit(totalxinzi)), LgManager.GetKeyValue(406, GlobaleData.MoneySplit(monthincome)));
                list.Add(keinfo);
            }
        }

        {// 空白
            // An empty StringInfo yields a blank row that separates the departments from the
            // facility rows.
            StringInfo keinfo = new StringInfo();
            list.Add(keinfo);
        }

        // 停车场
        {
            StringInfo keinfo = new StringInfo();
            long monthincome = parkLotInfo.MonthShouRu;
            long weihu = parkLotInfo.GetWeiHuCost();
            // Facilities have no salaries, so profit is income minus upkeep and the rate is
            // measured against upkeep alone. Example: income 300, upkeep 200 gives profit 100 and
            // rate 50.00.
            long tempshouyi = monthincome - weihu;
            float rate = (tempshouyi * 1.0f / (weihu)) * 100.0f;
            keinfo.str1 = LgManager.GetKeyValue(407, LgManager.GetLgById(393));
            // A closed lot still gets a row with its label, but both value fields show two dash
            // lines instead of figures.
            if (parkLotInfo.IsOpen)
            {
                keinfo.str2 = string.Format("{0}\n{1}%", LgManager.GetKeyValue(404, GlobaleData.MoneySplit(tempshouyi)), LgManager.GetKeyValue(405, rate.ToString("f2")));
                keinfo.str3 = string.Format("{0}\n{1}", LgManager.GetKeyValue(329, GlobaleData.MoneySplit(weihu)), LgManager.GetKeyValue(406, GlobaleData.MoneySplit(monthincome)));
            }
            else
            {

                keinfo.str2 = string.Format("{0}\n{1}", zhanweizi, zhanweizi);
                keinfo.str3 = string.Format("{0}\n{1}", zhanweizi, zhanweizi);
            }
            list.Add(keinfo);
        }

         // 餐厅
        {
            StringInfo keinfo = new StringInfo();
            long monthincome = canteenInfo.MonthShouRu;
            long weihu = canteenInfo.GetWeiHuCost();
            // Uses the same profit and rate rule as the parking row, with the canteen's own income
            // and upkeep.
            long tempshouyi = monthincome - weihu;
            float rate = (tempshouyi * 1.0f / (weihu)) * 100.0f;
            keinfo.str1 = LgManager.GetKeyValue(407, LgManager.GetLgById(394));
            if (canteenInfo.IsOpen)
            {
                keinfo.str2 = string.Format("{0}\n{1}%", LgManager.GetKeyValue(404, GlobaleData.MoneySplit(tempshouyi)), LgManager.GetKeyValue(405, rate.ToString("f2")));
                keinfo.str3 = string.Format("{0}\n{1}", LgManager.GetKeyValue(329, GlobaleData.MoneySplit(weihu)), LgManager.GetKeyValue(406, GlobaleData.MoneySplit(monthincome)));
            }
            else
            {

                keinfo.str2 = string.Format("{0}\n{1}", zhanweizi, zhanweizi);
                keinfo.str3 = string.Format("{0}\n{1}", zhanweizi, zhanweizi);
            }
            list.Add(keinfo);
        }

         // 分院
        {
            StringInfo keinfo = new StringInfo();
            // The branch row shows only an income figure; its rate and cost lines are always
            // placeholders.
            long monthincome = this.fenyuanprofit;
            keinfo.str1 = LgManager.GetKeyValue(407, LgManager.GetLgById(408));// 分院
            keinfo.str2 = string.Format("{0}\n{1}", LgManager.GetKeyValue(404, GlobaleData.MoneySplit(monthincome)), zhanweizi);
            keinfo.str3 = string.Format("{0}\n{1}", zhanweizi, zhanweizi);
            list.Add(keinfo);
        }
    }

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
    public void BackClick()
    {
        this.Hide();
    }
}
