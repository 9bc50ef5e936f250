/*
 * End-to-end tests of the facility screens. Each one starts a new game, sets the hospital's level
 * or money directly, then presses named buttons and list cells and checks screen text, balances
 * and model fields. Balances are compared as exact totals, so each price shows as the drop in
 * Money between two checks. The Hospital and Money helpers read the singletons of whichever game
 * NewGame made last.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 18-26: publicity, stocks, the More panel's gates, parking lot, canteen and recipes,
/// charity, luxury shop, branch hospitals and achievements, played as the start plays them.
/// </summary>
public class JobsFacilitiesTests
{
    /// <summary>
    /// Parses the text form of the balance. It throws once the balance leaves the long range, so
    /// the Job19 test stops reading it after its long.MaxValue deposit.
    /// </summary>
    static long Money()
    {
        return long.Parse(Game.GameDataManager.HosptialMoney.ToString());
    }

    static HospitalInfo Hospital()
    {
        return Game.GameDataManager.HospitalInfo();
    }

    [Fact]
    public void Job18_CampaignCostsItsPriceAndBringsMorePatientsWhileItRuns()
    {
        // Runs 45 frames to record the day's patient count, then buys campaign cell 1 1. That
        // leaves 1,000,000 and 30 days to run. After 45 more frames the patient count must be
        // higher than before.
        Player p = TestGame.NewGame();
        TestGame.Play(p, "press FuncUI.RunClick", "frames 45", "press FuncUI.RunClick");
        long before = Hospital().GetTodayPeo();
        string screen = TestGame.Play(p, "press FuncUI.XuanChuanClick", "cell XuanChuanUI 1 1", "press PopBox.BtnClickEvent 0");
        Assert.Contains("剩余30天", screen);
        Assert.Equal(1000000, Money());
        TestGame.Play(p, "press XuanChuanUI.BackClick", "press FuncUI.RunClick", "frames 45");
        Assert.True(before < Hospital().GetTodayPeo());
    }

    [Fact]
    public void Job19_StocksBuySellGrowSpaceAndChartFromTheFirstOpenDay()
    {
        Player p = TestGame.NewGame();
        // the market is first read in month 2: its history must still reach today
        for (int i = 0; i < 44; i++)
        {
            // The 44 NextDay calls move the calendar into month 2. Level 2 is the level the market
            // needs.
            Game.GameDataManager.NextDay();
        }
        Hospital().level = 2;
        StockMarketInfo market = Hospital().stockMarketinfo;
        // Opening the market shows (10/10) and a percent entry for each stock.
        string screen = TestGame.Play(p, "press FuncUI.ChaoGuClick");
        Assert.Contains("(10/10)", screen);
        Assert.Matches("shichangList/.*/num: .*%", screen);

        List<CellDataInfo> open = new List<CellDataInfo>();
        market.GetCanUseShiChangGuPiaoList(ref open);
        // The first open stock's price is read from the model before buying, so every money check
        // is exact. Buying 20 takes 20 × price from 1,500,000, and selling 5 returns 5 × price.
        long price = ((GuPiaoCellInfo)open[0]).GetCurSellPrice();
        screen = TestGame.Play(p, "cell ChaoGuUI/shichangList 0 0", "type popBox/plane/numnode/Inputnum 20", "press PopBox.EndInputNumEvent");
        Assert.Contains(GlobaleData.MoneySplit(20 * price), screen);
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        Assert.Equal(20, market.GetCurPlayerGuPiaoNum());
        Assert.Equal(1500000 - 20 * price, Money());

        TestGame.Play(p, "cell ChaoGuUI/ownList 0 0", "type popBox/plane/numnode/Inputnum 5", "press PopBox.EndInputNumEvent", "press PopBox.BtnClickEvent 0");
        Assert.Equal(15, market.GetCurPlayerGuPiaoNum());
        Assert.Equal(1500000 - 15 * price, Money());

        // Growing own space costs 100,000, since the base drops from 1,500,000 to 1,400,000. It
        // raises the limit to 200, shown as 15/200.
        screen = TestGame.Play(p, "press ChaoGuUI.AddOwnSizeClick", "press PopBox.BtnClickEvent 0");
        Assert.Contains("chaoguui/playersizetext: 15/200", screen);
        Assert.Equal(1400000 - 15 * price, Money());
        // a balance beyond the long range still opens the buy box, at half the free space
        Game.GameDataManager.AddMoney(long.MaxValue);
        screen = TestGame.Play(p, "cell ChaoGuUI/shichangList 0 0");
        Assert.Contains("popBox/plane/numnode/Inputnum <92>", screen);
        TestGame.Play(p, "press PopBox.BtnClickEvent 1");

        screen = TestGame.Play(p, "press ChaoGuUI.GuPiaoPriceCLick");
        Assert.Contains(open[0].GetName() + "走势", screen);
        // Takes the first LineChatChaoGu under the price screen. Its Points count shows how many
        // days of history the chart drew.
        LineChatChaoGu chart = Game.Instance.GuPiaoPriceUI.GetComponentsInChildren<LineChatChaoGu>()[0];
        Assert.Equal(46, chart.Points.Count); // days 1..46
    }

    [Fact]
    public void Job20_MorePanelOpensEachPlaceFromItsLevel()
    {
        Player p = TestGame.NewGame();
        TestGame.Play(p, "press FuncUI.MoreClick");
        // Each pair is a press and the hospital level it needs. Where that level is above 0, the
        // level is first set one lower to see the gate message, then set to the level to see none.
        var gates = new (string press, int level)[]
        {
            ("FuncUI.ChaoGuClick", 2), ("MoreFunUI.ParkLotClick", 1), ("MoreFunUI.CanTeenClick", 2),
            ("MoreFunUI.SheCHiPinClick 0", 2), ("MoreFunUI.FuPinClick", 3), ("MoreFunUI.FenYuanClick", 7),
            ("MoreFunUI.ChengJiuClick", 0),
        };
        foreach (var gate in gates)
        {
            if (0 < gate.level)
            {
                Hospital().level = gate.level - 1;
                // Hiding LogTextUI before each press stops a message left from an earlier press
                // from matching.
                Game.Instance.LogTextUI.Hide();
                Assert.Contains("logTextUI/des: 医院等级达到" + LgManager.GetHospitalLvlStr(gate.level) + "后开启", TestGame.Play(p, "press " + gate.press));
            }
            Hospital().level = gate.level;
            Game.Instance.LogTextUI.Hide();
            Assert.DoesNotContain("logTextUI/des", TestGame.Play(p, "press " + gate.press));
        }
    }

    [Fact]
    public void Job21_ParkingLotUnlocksUpgradesExpandsEarnsAndCostsUpkeep()
    {
        // Opening the lot at level 1 brings money to 11,500,000 and shows 100 places. The upgrade
        // costs 800,000 and runs 20 days. Adding places costs 1,100,000 and runs 30 days.
        Player p = TestGame.NewGame();
        Hospital().level = 1;
        Game.GameDataManager.AddMoney(20000000);
        ParkLotInfo lot = Hospital().parklotinfo;
        string screen = TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.ParkLotClick", "press PopBox.BtnClickEvent 0");
        Assert.True(lot.IsOpen);
        Assert.Contains("车位数：100", screen);
        Assert.Equal(11500000, Money());
        screen = TestGame.Play(p, "press ParkLotUI.UpLvlClick", "press PopBox.BtnClickEvent 0", "press ParkLotUI.AddCarPosClick", "press PopBox.BtnClickEvent 0");
        Assert.Contains("parklotui/uplvlBtn/num: 剩余20天", screen);
        Assert.Contains("parklotui/carposBtn/num: 剩余30天", screen);
        Assert.Equal(11500000 - 800000 - 1100000, Money());

        // a month: the upgrade ends on day 21, then cars pay; the bill lists the upkeep
        screen = TestGame.Play(p, "press ParkLotUI.BackClick", "press MoreFunUI.BackClick", "press FuncUI.RunClick", "frames 1300");
        // After 1,300 frames the lot is at level 1 and has positive monthly income. Row 2 of the
        // month's bill shows 100,000.
        Assert.Equal(1, lot.Level());
        Assert.True(0 < lot.MonthShouRu);
        Assert.Contains("payoffbox/rightlistnode/2/value: 100,000", screen);
    }

    [Fact]
    public void Job22_CanteenCuisinesRecipesByLevelPictureAndDailyIncome()
    {
        // Opening the canteen at level 2 brings money to 21,500,000. Cell 0 -1 opens cuisine 0
        // (ProduceType_0), and cell 0 1 with a confirm starts its upgrade: 2,000,000 and 50,000
        // come off, and 2 days remain.
        Player p = TestGame.NewGame();
        Hospital().level = 2;
        Game.GameDataManager.AddMoney(60000000);
        CanTeenInfo canteen = Hospital().canteeninfo;
        TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.CanTeenClick", "press PopBox.BtnClickEvent 0");
        Assert.True(canteen.IsOpen);
        Assert.Equal(21500000, Money());
        string screen = TestGame.Play(p, "cell CanTeenUI 0 -1", "cell CanTeenUI 0 1", "press PopBox.BtnClickEvent 0");
        ProduceInfo lu = canteen.GetProduceInfo(ProduceType.ProduceType_0);
        Assert.True(lu.IsOpen);
        Assert.Contains("upgrade/cost: 剩余2天", screen);
        Assert.Equal(21500000 - 2000000 - 50000, Money());

        // Cell 0 2 opens the recipe list. At the starting level, the locked recipe's unlock line
        // is hidden and the recipe picture has a sprite.
        screen = TestGame.Play(p, "cell CanTeenUI 0 2", "press CaiPuUI.OpenCaiPuImg");
        Assert.Contains("鲁菜达到Lv.10后可解锁", screen);
        Assert.False(RecipeUnlockShown());
        Assert.NotNull(Game.Instance.CaiPuUI.transform.Find("caipuicon").GetComponent<Image>().sprite);

        // Reloading the cuisine from XML at lvl 10 reaches the first threshold at once. After
        // reopening, the unlock line shows, and cell 1 1 takes it: UnLockCaiPuIndex becomes 2 and
        // the next threshold shown is Lv.20.
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<produceinfo type=\"0\" isopen=\"1\" lvl=\"10\" upgradetime=\"0\" caipuindex=\"1\" />");
        lu.Open(doc.DocumentElement);
        TestGame.Play(p, "press CaiPuUI.BackClick", "cell CanTeenUI 0 2");
        Assert.True(RecipeUnlockShown());
        screen = TestGame.Play(p, "cell CaiPuUI 1 1");
        Assert.Contains("鲁菜达到Lv.20后可解锁", screen);
        Assert.Equal(2, lu.UnLockCaiPuIndex);

        // at the top level the upgrade button is gone
        doc.LoadXml("<produceinfo type=\"0\" isopen=\"1\" lvl=\"99\" upgradetime=\"0\" caipuindex=\"2\" />");
        lu.Open(doc.DocumentElement);
        TestGame.Play(p, "press CaiPuUI.BackClick", "press CanTeenUI.BackClick", "press MoreFunUI.CanTeenClick");
        // Among the used cells, the one bound to this cuisine must have its upgrade child inactive
        // at lvl 99.
        List<ScroViewCell> cells = new List<ScroViewCell>();
        Game.Instance.CanTeenUI.GetComponentsInChildren<ScroViewList>()[0].GetCellList(cells);
        Assert.False(cells.Find(c => c.IsUse && c.CellData == lu).transform.Find("upgrade").gameObject.activeSelf);

        // 100 frames of running time are enough for the canteen's monthly income to turn positive.
        TestGame.Play(p, "press CaiPuUI.BackClick", "press CanTeenUI.BackClick", "press MoreFunUI.BackClick", "press FuncUI.RunClick", "frames 100");
        Assert.True(0 < canteen.MonthShouRu);
    }

    /// <summary>
    /// Finds the first used cell whose CaiCellInfo has UnlockLvl above 0 and reports whether its
    /// ublockcaipu child is active. With no such cell, locked is null and the call throws.
    /// </summary>
    static bool RecipeUnlockShown()
    {
        List<ScroViewCell> cells = new List<ScroViewCell>();
        Game.Instance.CaiPuUI.GetComponentsInChildren<ScroViewList>()[0].GetCellList(cells);
        ScroViewCell locked = cells.Find(c => c.IsUse && 0 < ((CaiCellInfo)c.CellData).UnlockLvl);
        return locked.transform.Find("ublockcaipu").gameObject.activeSelf;
    }

    [Fact]
    public void Job23_CharityBoughtOnceBeforeItsDeadlineForPrestige()
    {
        // RefreshFuPinState at level 3 fills the list that GetFuPinList reads. Buying item 0 marks
        // it owned, brings money to 21,500,000 and puts prestige between 35 and 44.
        Player p = TestGame.NewGame();
        Hospital().level = 3;
        Game.GameDataManager.AddMoney(30000000);
        Hospital().RefreshFuPinState();
        List<CellDataInfo> items = new List<CellDataInfo>();
        Hospital().GetFuPinList(items);
        TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.FuPinClick", "cell FuPinUi 0 0", "press PopBox.BtnClickEvent 0");
        Assert.True(((FuPinCellInfo)items[0]).IsOwn);
        Assert.Equal(21500000, Money());
        Assert.InRange(Game.GameDataManager.Prestige(), 35, 44);

        // Item 0 again and item 1 with a past EndTime are both refused by message. No box opens
        // and no money is taken.
        Assert.Contains("logTextUI/des: 已参与该项目", TestGame.Play(p, "cell FuPinUi 0 0"));
        ((FuPinCellInfo)items[1]).EndTime = Game.GameDataManager.Day - 1;
        Assert.Contains("logTextUI/des: 该项目已截止", TestGame.Play(p, "cell FuPinUi 1 0"));
        Assert.False(Game.Instance.PopBox.IsShowIng());
        Assert.Equal(21500000, Money());
    }

    [Fact]
    public void Job24_LuxuryBoughtOnceForPrestigeAndAnIslandOpensABranchSlot()
    {
        // Category 0 item 0 costs the drop to 1,420,000 and puts prestige between 30 and 35. A
        // second purchase is refused and costs nothing.
        Player p = TestGame.NewGame();
        Hospital().level = 2;
        string screen = TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.SheCHiPinClick 0", "cell SheChiPingUI 0 0", "press PopBox.BtnClickEvent 0");
        Assert.Contains("shechipingui/titleText: 摩托车", screen);
        Assert.True(Game.GameDataManager.ShechipinM.IsOwn(0));
        Assert.Equal(1420000, Money());
        Assert.InRange(Game.GameDataManager.Prestige(), 30, 35);
        Assert.Contains("logTextUI/des: 你已经拥有它了", TestGame.Play(p, "cell SheChiPingUI 0 0"));
        Assert.Equal(1420000, Money());

        // After a large deposit, category 5 item 0 adds exactly one branch slot, with GoodsId 500.
        Game.GameDataManager.AddMoney(1000000000);
        TestGame.Play(p, "press SheChiPingUI.BackClick", "press MoreFunUI.SheCHiPinClick 5", "cell SheChiPingUI 0 0", "press PopBox.BtnClickEvent 0");
        List<CellDataInfo> slots = new List<CellDataInfo>();
        Hospital().GetCanFenYuanList(slots);
        Assert.Equal(500, ((FenYuanInfo)Assert.Single(slots)).GoodsId);
    }

    [Fact]
    public void Job25_BranchesUnlockByPrestigeAndMoneyBuildByAdInvestEarnAndRoll()
    {
        Player p = TestGame.NewGame();
        Hospital().level = 7;
        Game.GameDataManager.AddMoney(4000000000);
        Game.GameDataManager.AddPrestige(3974);
        Game.GameDataManager.ShechipinM.BuyGoods(500);
        Game.GameDataManager.ShechipinM.BuyGoods(501);
        // 3999 prestige is short of the 4000 needed: refused, the box stays
        string screen = TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.FenYuanClick", "cell FenYuanUI 0 -1", "press PopBox.BtnClickEvent 1");
        Assert.Contains("logTextUI/des: 声望不足！", screen);
        Assert.True(Game.Instance.PopBox.IsShowIng());
        Assert.Equal(4001500000, Money());
        // 3,999 + 1,301 = 5,300 passes the gate. Building costs 1,576,000,000 and runs 720 days,
        // and prestige ends at 4,300, so the build also spends 1,000 prestige.
        Game.GameDataManager.AddPrestige(1301);
        screen = TestGame.Play(p, "press PopBox.BtnClickEvent 1");
        Assert.Contains("建设剩余720天", screen);
        Assert.Equal(4001500000 - 1576000000, Money());
        Assert.Equal(4300, Game.GameDataManager.Prestige());

        // the ad builds the second at once
        TestGame.Play(p, "cell FenYuanUI 1 -1", "press PopBox.BtnClickEvent 0");
        // The 6.5 second wait lets the ad finish. Slot 0 is still building while slot 1 is open
        // and already built.
        p.Wait(6.5f);
        List<CellDataInfo> slots = new List<CellDataInfo>();
        Hospital().GetCanFenYuanList(slots);
        Assert.False(((FenYuanInfo)slots[0]).IsXiuJianFinish());
        FenYuanInfo second = (FenYuanInfo)slots[1];
        Assert.True(second.IsOpen && second.IsXiuJianFinish());
        long money = Money();
        // One investment takes exactly GetTouZiCost and raises GetTouZiCount to 1.
        long cost = second.GetTouZiCost();
        TestGame.Play(p, "cell FenYuanUI 1 1", "press PopBox.BtnClickEvent 0");
        Assert.Equal(1, second.GetTouZiCount());
        Assert.Equal(money - cost, Money());

        // monthly: only the built one pays its profit
        new PayoffEvent(Game.GameDataManager.Day).Update(Game.GameDataManager.Day);
        Assert.Equal(money - cost + 4500000, Money());
        // The yearly branch rating counts only the one branch that is built.
        new FenYuanUpdateStar(Game.GameDataManager.Day).Update(Game.GameDataManager.Day);
        Assert.Contains("1家分院参加了年度评级", TestGame.Play(p, "show"));
    }

    [Fact]
    public void Job26_FinishedAchievementPaysItsRewardOnce()
    {
        // Adding 3,500,000 lets DailySettlement mark the 5,000,000 goal done. Cell 10 0 pays its
        // reward once, leaving 6,000,000, and a second press pays nothing.
        Player p = TestGame.NewGame();
        Game.GameDataManager.AddMoney(3500000);
        Game.GameDataManager.ChengJiuM.DailySettlement(Game.GameDataManager.Day);
        string screen = TestGame.Play(p, "press FuncUI.MoreClick", "press MoreFunUI.ChengJiuClick");
        Assert.Contains("已完成:1/20", screen);
        Assert.Contains("进度：5000000/5000000", screen);
        screen = TestGame.Play(p, "cell ChengJiuUI 10 0");
        Assert.Contains("成功领取【第一桶金】的奖励", screen);
        Assert.Equal(6000000, Money());
        TestGame.Play(p, "cell ChengJiuUI 10 0");
        Assert.Equal(6000000, Money());
    }
}
