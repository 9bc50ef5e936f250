/*
 * Drives a trading panel over the hospital's StockMarketInfo. The market list offers entries to
 * buy and the owned list holds entries to sell, and both are drawn by OnUpdateGuPiaoCellInfo with
 * a buy or sell mode flag. A cell click stores the entry in curgupiaocellinfo and opens a PopBox
 * with a number slider. The slider callbacks rebuild the description text and the confirm
 * callbacks re-read that same field, so it must be set before any buy or sell box is shown. Each
 * trade, capacity purchase or ad-paid refresh changes money or market state and then calls
 * UpdateInfo to redraw both lists, the two counters and the refresh button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BigInteger2;

public class ChaoGuUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    ScroViewList shichangList;
    [SerializeField]
    ScroViewList ownList;
    [SerializeField]
    Text shichangsizetext;
    [SerializeField]
    Text playersizetext;
    [SerializeField]
    Button refreshbtn;

    /// <summary>
    /// Entry picked by the last cell click. GuPiaoClick sets it, and every buy and sell
    /// description, limit and confirm callback reads it, so those callbacks act on whichever cell
    /// was clicked most recently.
    /// </summary>
    GuPiaoCellInfo curgupiaocellinfo;

    public bool IsShowIng() { return this.transform.gameObject.activeSelf; }

    public void Init()
    {
        // Binds the update and click delegates of both lists, then hides the panel. Show fills the
        // lists afterwards, so Init must run before Show.
        this.shichangList.InitInfo();
        this.shichangList.onUpdateDelegate = OnUpdateShiChangGuPiaoCellInfo;
        this.shichangList.onClickDelegate = ShiChangGuPiaoClick;

        this.ownList.InitInfo();
        this.ownList.onUpdateDelegate = OnUpdateOwnGuPiaoCellInfo;
        this.ownList.onClickDelegate = OwnGuPiaoClick;
        Hide();
    }

    public void Show()
    {
        // SetAsLastSibling moves the panel to the end of its parent's children, so it renders
        // above its siblings. The lists are then rebuilt from current market state.
        this.transform.gameObject.SetActive(true); this.transform.SetAsLastSibling();
        UpdateInfo(true);
    }

    //刷新操盘
    public void RefreshShiChangClick()
    {
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;

        // This only opens a confirmation box showing the remaining and maximum refresh counts. The
        // count is spent in Refresh_PlayAdsCallBack, and only after the ad succeeds.
        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.btnTitle[0] = LgManager.GetLgById(34);
        boxinfo.title = string.Empty;
        boxinfo.isShowClose = true;
        boxinfo.des = string.Format(LgManager.GetLgById(418), stockMarketInfo.CanUseRefreshGPSize, stockMarketInfo.GetCanUseRefreshGPSizeMax());
        boxinfo.IsShowNumBtn = false;
        boxinfo.onClickEvent = RefreshSHiChangBoxCallback;
        Game.Instance.PopBox.Show(boxinfo, 0);
    }

    //刷新操盘弹框点击
    int RefreshSHiChangBoxCallback(int type)
    {
        // Button 0 starts an ad and returns 1, and every other button returns 0. No refresh
        // happens here; it waits for the ad callback.
        if (type == 0)
        {
            PalyAdsInfo callinfo = new PalyAdsInfo();
            callinfo.palyAdsCallBack = Refresh_PlayAdsCallBack;
            AdsManager.Instance.PlayAds(callinfo);
            return 1;
        }
        return 0;
    }
    //广告回调
    void Refresh_PlayAdsCallBack(PalyAdsInfo info)
    {
        // Only a fully played ad spends one refresh. RefreshIsOpenState runs on the market data
        // before UpdateInfo redraws, and that redraw hides refreshbtn once the count reaches 0.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
            stockMarketInfo.CanUseRefreshGPSize--;
            stockMarketInfo.RefreshIsOpenState();
            UpdateInfo(false);
            Game.Instance.PopBox.Hide();
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(419), LogType.LogType_good);
        }
    }

    //获取增加购物框大小需要花费钱数
    long GetAddGpBagCost(long num)
    {
        // Integer division steps the multiplier up every 1000 units. For example, 500 gives
        // 500*1000*1 = 500000, 1000 gives 1000*1000*2 = 2000000, and 2500 gives 2500*1000*3 =
        // 7500000.
        return num * 1000 * (1 + num / 1000);
    }

    //增加购物框大小
    public void AddOwnSizeClick()
    {
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
        long curgupiaobagcapaticy = stockMarketInfo.GpBagCapaticy();
        // The quoted price comes from the capacity at click time. AddOwnSizeBoxClick recomputes
        // both values, so the amount charged follows the capacity at confirm time.
        long addcost = GetAddGpBagCost(curgupiaobagcapaticy);

        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.btnTitle[0] = LgManager.GetLgById(34);
        boxinfo.btnTitle[1] = LgManager.GetLgById(35);
        boxinfo.title = string.Empty;
        boxinfo.isShowClose = false;
        boxinfo.des = string.Format(LgManager.GetLgById(420), curgupiaobagcapaticy, GlobaleData.MoneySplit(addcost));
        boxinfo.onClickEvent = AddOwnSizeBoxClick;
        Game.Instance.PopBox.Show(boxinfo, 0);
    }
    int AddOwnSizeBoxClick(int type)
    {
        if (type == 0)
        {
            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
            //增加购物框大小
            long curgupiaobagcapaticy = stockMarketInfo.GpBagCapaticy();
            long addcost = GetAddGpBagCost(curgupiaobagcapaticy);
            // DeductMoney's boolean decides the branch. On success the current capacity is passed
            // to AddBagCapaticy and the panel redraws; on failure the callback returns 1 instead
            // of 0.
            if (Game.GameDataManager.DeductMoney(addcost, true))
            {
                stockMarketInfo.AddBagCapaticy(curgupiaobagcapaticy);
                UpdateInfo(false);
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(421), LogType.LogType_good);
            }
            else
                return 1;
        }
        return 0;
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void UpdateInfo(bool b)
    {
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;

        //市场股票信息
        List<CellDataInfo> datelist = new List<CellDataInfo>();
        // Both lists are built fresh on each call and handed to UpdateShow with true.
        stockMarketInfo.GetCanUseShiChangGuPiaoList(ref datelist);
        this.shichangList.UpdateShow(datelist, true);

        //玩家购物框
        List<CellDataInfo> playerdatelist = new List<CellDataInfo>();
        stockMarketInfo.GetPlayerGuPiaoList(ref playerdatelist);
        this.ownList.UpdateShow(playerdatelist, true);

        //市场总大小
        int usetimessize = stockMarketInfo.GetCurCanUseShiChangGuPiaoNum();
        long sumsize = stockMarketInfo.GetShiChangShowGuPiaoSize();
        // The market counter reads as (usable/total), while the owned counter below reads
        // held/capacity without parentheses.
        shichangsizetext.text = string.Format("({0}/{1})", usetimessize, sumsize);

        //玩家拥有大小
        long curOwnSize = stockMarketInfo.GetCurPlayerGuPiaoNum();
        long bagSumSize = stockMarketInfo.GpBagCapaticy();
        playersizetext.text = string.Format("{0}/{1}", curOwnSize, bagSumSize);

        //刷新操盘按钮
        refreshbtn.transform.gameObject.SetActive(0 < stockMarketInfo.CanUseRefreshGPSize);
    }

    //更新市场股票信息
    void OnUpdateShiChangGuPiaoCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // Market cells render in buy mode and owned cells in sell mode; the click handlers below
        // pair the same way.
        OnUpdateGuPiaoCellInfo(cell, dataInfo, GuPiaoOpeType.GuPiaoOpeType_buy);
    }
    //点击市场股票框
    void ShiChangGuPiaoClick(CellDataInfo dateInfo, int type)
    {
        GuPiaoClick(dateInfo, type, GuPiaoOpeType.GuPiaoOpeType_buy);
    }

    //更新玩家股票信息
    void OnUpdateOwnGuPiaoCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        OnUpdateGuPiaoCellInfo(cell, dataInfo, GuPiaoOpeType.GuPiaoOpeType_sell);
    }
    //点击玩家股票信息
    void OwnGuPiaoClick(CellDataInfo dateInfo, int type)
    {
        GuPiaoClick(dateInfo, type, GuPiaoOpeType.GuPiaoOpeType_sell);
    }

    void OnUpdateGuPiaoCellInfo(ScroViewCell cell, CellDataInfo dataInfo, GuPiaoOpeType opetype)
    {
        // The explicit cast throws if the list ever hands over something other than a
        // GuPiaoCellInfo.
        GuPiaoCellInfo info = (GuPiaoCellInfo)dataInfo;

        // Child objects are found by name on every refresh, so the cell prefab must contain name,
        // price, num and bishi children.
        Text nametext = cell.transform.Find("name").GetComponent<Text>();
        Text pricetext = cell.transform.Find("price").GetComponent<Text>();
        Text ownnumtext = cell.transform.Find("num").GetComponent<Text>();
        GameObject tipObj = cell.transform.Find("bishi").gameObject;

        nametext.text = info.GetName();
        // bishi starts hidden for every cell and is switched on only in sell mode.
        tipObj.SetActive(false);
        if (opetype == GuPiaoOpeType.GuPiaoOpeType_buy)
        {
            long sellprice = info.GetCurSellPrice();
            pricetext.text = LgManager.GetKeyValue(LgManager.GetLgById(409), GlobaleData.MoneySplit(sellprice));
            ownnumtext.text = string.Empty;
            TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
            // The rate is read for the day before timeinfo.totalDay. A rate whose integer
            // truncation equals -999 leaves the field blank.
            float zhangfurate = info.GetSellChangeRate(timeinfo.totalDay - 1);
            int intrate = (int)zhangfurate;
            if(intrate == -999)
            {
                ownnumtext.text = string.Empty;
            }
            else if (0 <= zhangfurate)
            {
                // Zero and positive rates use the red tag with a plus sign, so 1.234 prints
                // (+1.23%). Negative rates use the green tag and keep their own minus sign.
                string str = string.Format("<color=#db0a0aff>(+{0}%)</color>", zhangfurate.ToString("F2"));
                ownnumtext.text = str;
            }
            else
            {
                string str = string.Format("<color=#74bc45ff>({0}%)</color>", zhangfurate.ToString("F2"));
                ownnumtext.text = str;
            }

        }
        else
        {
            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
            long buyprice = info.GetBuyPrice();
            // Looks up the market entry with the same GupiaoType. A null result means the held
            // type is not on offer right now, and no price gap is shown.
            GuPiaoCellInfo shichangGuPiaoInfo = stockMarketInfo.GetCanUseShiChangGuPiaoInfo(info.GupiaoType);
            string spacestr = string.Empty;
            if (shichangGuPiaoInfo != null)
            {
                long shichangsellprice = shichangGuPiaoInfo.GetCurSellPrice();
                // This is the gap between the market price and the buy price. With a buy price of
                // 100, a market price of 130 gives ↑30 in red. A market price of 90 gives juli
                // -10, shown negated as ↓10 in green. Equal prices fall to ↓0.
                long juli = shichangsellprice - buyprice;
                if(0 < juli)
                {
                    spacestr = string.Format("<color=#db0a0aff> (↑{0})</color>", GlobaleData.MoneySplit(juli));
                }
                else
                {
                    spacestr = string.Format("<color=#74bc45ff> (↓{0})</color>", GlobaleData.MoneySplit(-juli));
                }
            }
            pricetext.text = LgManager.GetKeyValue(LgManager.GetLgById(410), GlobaleData.MoneySplit(buyprice)) + spacestr;
            ownnumtext.text = LgManager.GetKeyValue(LgManager.GetLgById(411), info.GetShowNum().ToString());
            // bishi shows only when the held type has no market entry, which is the same case
            // where the gap suffix stays empty.
            tipObj.SetActive(shichangGuPiaoInfo == null);
        }
    }
    void GuPiaoClick(CellDataInfo dateInfo, int type, GuPiaoOpeType opetype)
    {
        curgupiaocellinfo = (GuPiaoCellInfo)dateInfo;
        // curgupiaocellinfo is assigned before this check, so a null click also clears it.
        if (curgupiaocellinfo == null)
            return;
        
        if(opetype == GuPiaoOpeType.GuPiaoOpeType_buy)
        {
            //买入界面
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.btnTitle[0] = LgManager.GetLgById(34);
            boxInfo.btnTitle[1] = LgManager.GetLgById(35);
            boxInfo.title = string.Empty;
            boxInfo.isShowClose = false;
            // -1 tells GetBuyDesString to choose the default count. It writes that count back
            // through ref, so the slider starts at the same value the text describes.
            long curnum = -1;
            string messagestr = GetBuyDesString(ref curnum);
            boxInfo.curNum = curnum;
            long maxnum = GetMaxCanBuyNum();
            boxInfo.minNum = 0;
            boxInfo.maxNum = maxnum;
            boxInfo.des = messagestr;
            boxInfo.IsShowNumBtn = true;
            boxInfo.onClickEvent = BuyBoxClick;
            boxInfo.onNumClickEvent = BuySliderBoxClick;
            Game.Instance.PopBox.Show(boxInfo, 0);
        }
        else
        {
            //卖出界面
            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;

            //市场中该股票信息
            GuPiaoCellInfo shichangGuPiaoInfo = stockMarketInfo.GetCanUseShiChangGuPiaoInfo(curgupiaocellinfo.GupiaoType);
            // Selling is refused with message 422 when the type has no market entry, so the sell
            // box opens only while a market price exists.
            if (shichangGuPiaoInfo == null)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(422), LogType.LogType_error);
                return;
            }

            //卖出弹框
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.btnTitle[0] = LgManager.GetLgById(34);
            boxInfo.btnTitle[1] = LgManager.GetLgById(35);
            boxInfo.title = string.Empty;
            boxInfo.isShowClose = false;
            // The slider starts at the full held amount, and its maximum is the held amount as
            // well.
            long curnum = curgupiaocellinfo.GetShowNum();
            string messagestr = GetSellDesString(curnum);
            boxInfo.curNum = curnum;
            long maxnum = curgupiaocellinfo.GetShowNum();
            boxInfo.minNum = 0;
            boxInfo.maxNum = maxnum;
            boxInfo.des = messagestr;
            boxInfo.IsShowNumBtn = true;
            boxInfo.onClickEvent = SellBoxClick;
            boxInfo.onNumClickEvent = SellSliderBoxClick;
            Game.Instance.PopBox.Show(boxInfo, 0);
        }
    }
        
    string GetBuyDesString(ref long num)
    {       
        //可购买数量
        long canbuynum = GetMaxCanBuyNum();
        // The default count is half the limit, and a limit of 1 rounds to 0 and is lifted back to
        // 1. So limit 7 gives 3, limit 1 gives 1, and limit 0 stays 0. Slider calls pass their own
        // value, so this branch runs only for the -1 sentinel.
        if(num == -1)
        {
            num = canbuynum / 2;
            if (num == 0 && 0 < canbuynum)
                num = canbuynum;
        }
        // The total is the chosen count times the current sell price. The text shows the entry
        // name, that total and the upper limit.
        BigInteger sumgupiao = num * curgupiaocellinfo.GetCurSellPrice();
        string messagestr = string.Format(LgManager.GetLgById(412),
                                       curgupiaocellinfo.GetName(),
                                       GlobaleData.MoneySplit(sumgupiao.ToString()),
                                       canbuynum);
        return messagestr;
    }

    //获取单只股票持有最大的数量
    long GetSingleGuPiaoMax()
    {
        // Fixed per-type ceiling of 200000 units, from which GetMaxCanBuyNum subtracts current
        // holdings.
        long singlemaxnum = 200000;
        return singlemaxnum;
    }

    /// <summary>
    /// Upper bound for buying curgupiaocellinfo: the smallest of affordable units, the per-type
    /// ceiling minus units already held, and free bag space, floored at 0. For example, money
    /// 1000000 at price 300 affords 3333; holding 199000 leaves 1000 under the ceiling; 500 free
    /// slots caps the result at 500.
    /// </summary>
    long GetMaxCanBuyNum()
    { 
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
        
        //玩家持有的钱
        BigInteger playermoeny = Game.GameDataManager.HosptialMoney;
        // Money is held as BigInteger; an amount beyond the long range counts as long.MaxValue.
        long playermoenylong = playermoeny < long.MaxValue ? long.Parse(playermoeny.ToString()) : long.MaxValue;

        //当前股票价格
        long cursellprice = curgupiaocellinfo.GetCurSellPrice();
        //玩家可购买数量
        long ketnum = playermoenylong / cursellprice;
        //个股持有最大值
        long singlemaxnum = GetSingleGuPiaoMax();
        //玩家已经拥有的
        long ownnum = stockMarketInfo.GetPlayerCurGuPiaoNumByType(curgupiaocellinfo.GupiaoType);
        // If holdings exceed the ceiling this goes negative, and the final clamp turns the result
        // into 0.
        singlemaxnum -= ownnum;
        if (singlemaxnum < ketnum)
            ketnum = singlemaxnum;

        //购物框空间最大值
        long kongjianzuidazhi = stockMarketInfo.GetCanUseGuPiaoSize();
        if (kongjianzuidazhi < ketnum)
            ketnum = kongjianzuidazhi;

        if (ketnum < 0)
            ketnum = 0;
        return ketnum;
    }

    int BuyBoxClick(int type)
    {
        if(type == 0)
        {
            // The slider value is re-clamped against a freshly computed limit, since money or
            // space may have changed while the box was open. A zero or negative count does nothing
            // and returns 0.
            long curnum = Game.Instance.PopBox.GetCurNum();
            if (curnum <= 0)
                return 0;
        
            //可购买数量
            long canbuynum = GetMaxCanBuyNum();
            if (canbuynum < curnum)
                curnum = canbuynum;

            if (curnum <= 0)
                return 0;

            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
            long sumprice = curnum * curgupiaocellinfo.GetCurSellPrice();
            // Money is deducted at count times the current sell price before BuyGuPiao records the
            // holding, and then both lists redraw.
            Game.GameDataManager.DeductMoney(sumprice, false);
            stockMarketInfo.BuyGuPiao(curnum, curgupiaocellinfo);
            UpdateInfo(false);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(415), curgupiaocellinfo.GetName()), LogType.LogType_good);
          
        }
        return 0;
    }

    int BuySliderBoxClick(long num)
    {
        //计算出可购买数
       long  curnum = num;
        // The slider value is copied into a local, so GetBuyDesString receives a value other than
        // -1 and keeps it. The rebuilt text replaces the open box's description.
        string messagestr = GetBuyDesString(ref curnum);
        Game.Instance.PopBox.UpdateDes(messagestr);
        return 0;
    }

    /// <summary>
    /// The sale total and profit both use the market entry's current sell price; profit per unit is
    /// that price minus the held entry's buy price. For example, 10 units bought at 100 and now
    /// priced at 130 give a total of 1300 and a profit of 300.
    /// </summary>
    string GetSellDesString(long num)
    {
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
        //市场中该股票信息
        GuPiaoCellInfo shichangGuPiaoInfo = stockMarketInfo.GetCanUseShiChangGuPiaoInfo(curgupiaocellinfo.GupiaoType);

        //卖出总钱数
        BigInteger sumgupiao = num * shichangGuPiaoInfo.GetCurSellPrice();
        //获利/亏损
        BigInteger sumjiaocha = num * (shichangGuPiaoInfo.GetCurSellPrice() - curgupiaocellinfo.GetBuyPrice());
        string messagestr = string.Format(LgManager.GetLgById(413),
                                        curgupiaocellinfo.GetName(),
                                        GlobaleData.MoneySplit(sumgupiao.ToString()),
                                        GlobaleData.MoneySplit(sumjiaocha.ToString()));
        return messagestr;
    }
    int SellBoxClick(int type)
    {
        if (type == 0)
        {
            long curnum = Game.Instance.PopBox.GetCurNum();
            if (curnum <= 0)
                return 0;

            //持有数量
            long leftnum = curgupiaocellinfo.GetShowNum();
            // A count above the held amount is cut down to it.
            if (leftnum < curnum)
                curnum = leftnum;

            HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
            StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;
            //市场中该股票信息
            GuPiaoCellInfo shichangGuPiaoInfo = stockMarketInfo.GetCanUseShiChangGuPiaoInfo(curgupiaocellinfo.GupiaoType);
            
            //卖出总钱数
            long sumgupiao = curnum * shichangGuPiaoInfo.GetCurSellPrice();

            // Proceeds are credited at the market entry's current price, not the held entry's,
            // before SellGuPiao removes the units from holdings.
            Game.GameDataManager.AddMoney(sumgupiao);
            stockMarketInfo.SellGuPiao(curnum, curgupiaocellinfo);
            UpdateInfo(false);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(416), curgupiaocellinfo.GetName()), LogType.LogType_good);
        }
        return 0;
    }

    int SellSliderBoxClick(long num)
    {
        // Rebuilds the sell text for the slider value, with curgupiaocellinfo still holding the
        // clicked owned entry.
        string messagestr = GetSellDesString(num);
        Game.Instance.PopBox.UpdateDes(messagestr);
        return 0;
    }
    

    //股票价格
    public void GuPiaoPriceCLick()
    {
        HospitalInfo hosptialinfo = Game.GameDataManager.HospitalInfo();
        StockMarketInfo stockMarketInfo = hosptialinfo.stockMarketinfo;

        //市场股票信息
        List<CellDataInfo> datelist = new List<CellDataInfo>();
        stockMarketInfo.GetCanUseShiChangGuPiaoList(ref datelist);

        // Hands the same market list that UpdateInfo shows over to GuPiaoPriceUI.
        Game.Instance.GuPiaoPriceUI.Show(datelist);
    }

    public void BackClick()
    {
        // Leaving the panel runs the game-wide UpdateInfo first, after any money changes made
        // here.
        Game.Instance.UpdateInfo();
        Hide();
    }
}
