/*
 * Two Unity list panels. CanTeenUI lists the hospital canteen's production entries, showing every
 * opened entry plus the first unopened one. From that list the player can unlock an entry, upgrade
 * it, or open CaiPuUI for it. CaiPuUI lists that entry's recipes in the same way: all unlocked
 * ones plus the next one still locked. Both panels fill their cells and receive clicks through
 * delegates wired in Init, so Init must run before Show, and every purchase first calls
 * Game.GameDataManager.DeductMoney and changes state only when it returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using BigInteger2;

/// <summary>
/// Recipe panel for a single ProduceInfo; curShowProduceInfo is only set by Show(ProduceInfo), so
/// the list, cell, click and image paths must not run before that call.
/// </summary>
public class CaiPuUI : UnityEngine.MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text destitleText;
    private ScroViewList scroViewList;
    private CaiCellInfo curdateinfo;
    private ProduceInfo curShowProduceInfo;

    [SerializeField]
    private Transform caipiimgNode;
    [SerializeField]
    private Image caipuicon;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        // Wires the child named "list" to this panel's callbacks, then hides, so the panel starts
        // inactive until Show is called.
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = ProduceClickEvent;
        Hide();
    }

    private void ProduceClickEvent(CellDataInfo cell, int type)
    {
        // Records the clicked recipe cell for every click type; only type 1 changes state.
        curdateinfo = (CaiCellInfo)cell;
        if (type == 1)
        {
            // Unlocks the next recipe on the current entry and rebuilds the list with isreset
            // false.
            curShowProduceInfo.UnLockCaiPu();
            UpdateList(false);
        }
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        CaiCellInfo info = (CaiCellInfo)dataInfo;

        var name = cell.transform.Find("name").GetComponent<Text>();
        var des = cell.transform.Find("des").GetComponent<Text>();
        var lockText = cell.transform.Find("lock").GetComponent<Text>();
        var unblock = cell.transform.Find("ublockcaipu");
        var geticon = cell.transform.Find("geticon");

        // Set by UpdateList: 0 for unlocked recipes, index times 10 for the pending one.
        int needLvl = info.UnlockLvl; 
        

        // When UnLockCaiPuIndex is 0, the pending recipe also gets 0 * 10 = 0 and so takes this
        // obtained branch.
        if (needLvl == 0)
        {
            //获得
            lockText.gameObject.SetActive(false);
            unblock.gameObject.SetActive(false);
            geticon.gameObject.SetActive(true);
        }
        else
        {
            //锁住
            lockText.gameObject.SetActive(true);
            unblock.gameObject.SetActive(false);
            geticon.gameObject.SetActive(false);
            lockText.text = string.Format( LgManager.GetLgById(389),curShowProduceInfo.GetName(),needLvl);

            //获取图标
            int lvl = curShowProduceInfo.GetProduceLvl();
            // The unlock button appears once the entry's level reaches the requirement, for
            // example needLvl 20 with level 25; at level 15 only the lock text shows.
            if (needLvl <= lvl)
            {
                unblock.gameObject.SetActive(true);
            }
        }

        name.text = info.GetName();
        des.text = info.GetDes();
    }

    public void Show()
    {
        // Closes the recipe image overlay first, so reopening the panel never leaves it showing.
        CloseCaiPuImg();
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Show(ProduceInfo produceinfo)
    {
        // Must be assigned before the title and UpdateList below, since both read it.
        curShowProduceInfo = produceinfo;
        titleText.text = string.Format(LgManager.GetLgById(388),curShowProduceInfo.GetName());
        UpdateList(true);
        Show();
    }

    private void UpdateList(bool isreset)
    {
        List<CellDataInfo> dateList = new List<CellDataInfo>();
        curShowProduceInfo.GetCaiPuList(dateList);

        //获取当前类型的菜解锁最大的序列号
        int currentIndex = curShowProduceInfo.UnLockCaiPuIndex;
        int count = dateList.Count;

        //添加已解锁的菜谱及下一个待解锁的菜谱
        List<CellDataInfo> showlist = new List<CellDataInfo>();
        // Example: 5 recipes and UnLockCaiPuIndex 2 give entries 0 and 1 with UnlockLvl 0, entry 2
        // with UnlockLvl 20, and entries 3 and 4 left out; an index at or past the count shows all
        // recipes as unlocked.
        for (int i = 0; i < count; i++)
        {
            CaiCellInfo info = (CaiCellInfo)dateList[i];
            if (i == currentIndex)
            {
                // Writes the requirement into the CaiCellInfo objects returned by GetCaiPuList,
                // which OnUpdateCellInfo then reads per cell.
                info.UnlockLvl = i * 10;
                showlist.Add(info);
                break;
            }
            info.UnlockLvl = 0;
            showlist.Add(info);
        }
        scroViewList.UpdateShow(showlist, isreset);

        destitleText.text = "xxxx";
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }

    public void OpenCaiPuImg()
    {
        caipiimgNode.gameObject.SetActive(true);
        // Loads the cuisine image for the current entry's type; a path that is empty or holds no
        // Sprite leaves the icon null.
        var icon = Resources.Load( GetCaiPuImg(curShowProduceInfo.GetProduceType()), typeof(Sprite)) as Sprite;
        caipuicon.sprite = icon;
    }

    public void CloseCaiPuImg()
    {
        caipiimgNode.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps each of the eight ProduceType cases to a Resources path; any other value returns an
    /// empty string.
    /// </summary>
    private string GetCaiPuImg(ProduceType type)
    {
        string path = string.Empty;
        switch (type)
        {
            case ProduceType.ProduceType_0: path = "caixi/lucai"; break;
            case ProduceType.ProduceType_1: path = "caixi/chuancai"; break;
            case ProduceType.ProduceType_2: path = "caixi/yuecai"; break;
            case ProduceType.ProduceType_3: path = "caixi/jiangsucai"; break;
            case ProduceType.ProduceType_4: path = "caixi/mincai"; break;
            case ProduceType.ProduceType_5: path = "caixi/zhejiangcai"; break;
            case ProduceType.ProduceType_6: path = "caixi/xiangcai"; break;
            case ProduceType.ProduceType_7: path = "caixi/weicai"; break;

        }
        return path;
    }
}

/// <summary>
/// Canteen panel; it only opens once the canteen itself has been unlocked through a popup purchase.
/// </summary>
public class CanTeenUI : MonoBehaviour, IUIManager
{
    private ScroViewList dateScroList;
    /// <summary>
    /// Set on every click and read later by UpgradeBoxCallBackLow, so the upgrade popup acts on
    /// whichever entry was clicked last.
    /// </summary>
    private ProduceInfo curProduceInfo;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        dateScroList = transform.Find("list").GetComponent<ScroViewList>();
        dateScroList.InitInfo();
        dateScroList.onUpdateDelegate = OnUpdateCellInfo;
        dateScroList.onClickDelegate = ProduceClickEvent;
        Hide();
    }

    /// <summary>
    /// 解锁消费
    /// </summary>
    private int UnLockCost(int type)
    {
        if (type == 0)
        {
            HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
            CanTeenInfo info = hospital.canteeninfo;
            long money = info.GetUnLockCost();
            if (Game.GameDataManager.DeductMoney(money, true))
            {
                info.UnLock();
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(391), LogType.LogType_good);
                // After unlocking, the list is refreshed and Show runs again, now taking the open
                // branch that displays the panel.
                UpdateInfo(true);
                Show();
            }
            else
            {
                return 1;
            }
        }
        return 0;
    }

    public void Show()
    {
        HospitalInfo hospital = Game.GameDataManager.HospitalInfo();
        CanTeenInfo info = hospital.canteeninfo;
        // A closed canteen keeps the panel hidden and offers the unlock cost in a popup that calls
        // back into UnLockCost.
        if (!info.IsOpen)
        {
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.title = string.Empty;
            boxInfo.des =string.Format( LgManager.GetLgById(390),GlobaleData.MoneySplit( info.GetUnLockCost()));
            boxInfo.btnTitle[0] = LgManager.GetLgById(34);
            boxInfo.btnTitle[1] =LgManager.GetLgById(35);
            boxInfo.isShowMoney = true;
            boxInfo.isShowClose = false;
            boxInfo.onClickEvent = UnLockCost;
            Game.Instance.PopBox.Show(boxInfo, 0);
        }
        else
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            UpdateInfo(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void UpdateInfo(bool b)
    {
        UpdateProduceList();
    }

    public void UpdateProduceList()
    {
        List<CellDataInfo> list;
        Game.GameDataManager.HospitalInfo().canteeninfo.GetProduceList(out list);
        int count = list.Count;

        //已解锁的餐厅全部显示，未解锁的只显示一个
        List<CellDataInfo> showList = new List<CellDataInfo>();
        // Example: open, open, closed, closed yields the first three entries; if all are open, all
        // are shown.
        for (int i = 0; i < count; i++)
        {
            ProduceInfo info = (ProduceInfo)list[i];
            if (!info.IsOpen)
            {
                showList.Add(info);
                break;
            }
            showList.Add(info);
        }

        dateScroList.UpdateShow(showList, false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        ProduceInfo info = (ProduceInfo)dataInfo;
        Transform node = cell.transform.Find("Panel");
        // The "Panel" overlay is active only for unopened entries and holds the unlock button
        // instead of the stats.
        node.gameObject.SetActive(!info.IsOpen);
        if (info.IsOpen)
        {
            Text name = cell.transform.Find("name").GetComponent<Text>();
            name.text = string.Format("{0} (Lv.{1})", info.GetName(), info.GetProduceLvl());
            Text profitText = cell.transform.Find("profit").GetComponent<Text>();
            long profit = info.GetProfit();
            string profitStr = LgManager.GetKeyValue(375, string.Format(LgManager.GetLgById(385), GlobaleData.MoneySplit(profit)));
            string szdStr = LgManager.GetKeyValue(463, string.Format("{0}%", info.GetSZD()));
           
            profitText.text = string.Format("{0}\n{1}", profitStr, szdStr);

            Button upBtn = cell.transform.Find("upgrade").GetComponent<Button>();
            Text upTitle = upBtn.transform.Find("title").GetComponent<Text>();
            Text upCost = upBtn.transform.Find("cost").GetComponent<Text>();
            upBtn.gameObject.SetActive(true);
            if (!info.IsUpgradeFinish())
            {
                //正在升级中
                int time = (int)Mathf.Ceil((float)info.GetUpgradeTime());
                upTitle.text = LgManager.GetLgById(39);
                upCost.text =string.Format( LgManager.GetLgById(42),time);
            }
            else
            {
                // At or above the maximum level, the upgrade button is hidden instead of labeled.
                if (info.GetMaxProduceLvl() <= info.GetProduceLvl())
                {
                    //满级后隐藏升级按钮
                    upBtn.gameObject.SetActive(false);
                }
                else
                {
                    upTitle.text = LgManager.GetLgById(38);
                    upCost.text = string.Empty;
                }   
            }
        }
        else
        {
            Button unLockBtn = node.transform.Find("unlock").GetComponent<Button>();
            Text title = unLockBtn.transform.Find("title").GetComponent<Text>();
            Text cost = unLockBtn.transform.Find("cost").GetComponent<Text>();
            // The unlock price is converted to BigInteger, and its string form is what MoneySplit
            // formats.
            BigInteger unLockCost = (BigInteger)info.GetUnLockMoney();
            title.text = string.Format( LgManager.GetLgById(387),info.GetName());
            cost.text = (GlobaleData.MoneySplit(unLockCost.ToString()));
        }
    }

    /// <summary>
    /// Returns the upgrade price in money and the total upgrade time through time, both from one
    /// GetUpGradeCostInfo call.
    /// </summary>
    private void GetUpGradeCost(ProduceInfo info, ref long money, ref int time)
    {
        int time1 = 0;
        money = info.GetUpGradeCostInfo(ref time1);
        //升级总的时间
        time = time1;
    }

    private void ProduceClickEvent(CellDataInfo cell, int type)
    {
        curProduceInfo = (ProduceInfo)cell;
        // Type -1 unlocks the clicked entry; on failed payment it returns at once, and on success
        // the later type checks do not match -1, so nothing else runs.
        if (type == -1)
        {
            long money = curProduceInfo.GetUnLockMoney();
            if (Game.GameDataManager.DeductMoney(money, true))
            {
                Game.GameDataManager.HospitalInfo().canteeninfo.UnLockProduce(curProduceInfo);
                UpdateProduceList();
                string str = string.Format(LgManager.GetLgById(387), curProduceInfo.GetName());
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
            }
            else
            {
                return;
            }
        }
        if (type == 1)
        {
            // An entry that is still upgrading cannot start another upgrade; an error message is
            // logged instead.
            if (!curProduceInfo.IsUpgradeFinish())
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(360), LogType.LogType_error);
                return;
            }
            long money = 0;
            int time = 0;
            GetUpGradeCost(curProduceInfo, ref money, ref time);


            // Only shows the cost and time; the money is taken in UpgradeBoxCallBackLow when the
            // popup reports type 0.
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = string.Empty;
            info.des = string.Format(LgManager.GetLgById(386), curProduceInfo.GetName(), time, GlobaleData.MoneySplit(money));
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.btnTitle[1] = LgManager.GetLgById(35);
            info.isShowClose = false;
            info.onClickEvent = UpgradeBoxCallBackLow;
            Game.Instance.PopBox.Show(info, 0);
        }
        else if (type == 2)
        {
            // Type 2 hands the entry to the recipe panel, which sets its own state from it.
            Game.Instance.CaiPuUI.Show(curProduceInfo);
        }
    }

    /// <summary>
    /// Recomputes the cost at confirm time rather than reusing the popup's values; it returns 1 if
    /// payment fails, otherwise 0.
    /// </summary>
    private int UpgradeBoxCallBackLow(int type)
    {
        if (type == 0)
        {
            long money = 0;
            int time = 0;
            GetUpGradeCost(curProduceInfo, ref money, ref time);
            if (Game.GameDataManager.DeductMoney(money, true))
            {
                curProduceInfo.BeginUpgrade();
                UpdateInfo(false);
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
        // Refreshes the main game display before hiding, so changes made here appear on return.
        Game.Instance.UpdateInfo();
        Hide();
    }
}
