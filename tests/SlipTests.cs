/*
 * Regression tests that drive the game's own classes. They check that the day's patient total sums
 * the open departments, and that a saved pirate flag survives Open. They also check that exam list
 * column titles come from the expected text ids, and that starting a second game clears bought
 * goods and campaigns.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Issue 8: the plain slips, each through the game's own classes.
/// </summary>
public class SlipTests
{
    [Fact]
    public void TodaysPatientsCountEveryOpenDepartment()
    {
        HospitalInfo hospital = new HospitalInfo();
        KeShiCellInfo guke = HospitalInfo.CreateKeShi(KeShiType.KeShiType_guke);
        KeShiCellInfo erke = HospitalInfo.CreateKeShi(KeShiType.KeShiType_erke);
        hospital.UnLockKeShi(guke);
        hospital.UnLockKeShi(erke);
        // Two unlocked departments with 30 and 12 patients must give a total of 42.
        guke.TodayPeo = 30;
        erke.TodayPeo = 12;
        Assert.Equal(42, hospital.GetTodayPeo());
    }

    [Fact]
    public void SavedCheatFlagLoadsBack()
    {
        TestGame.NewGame();
        ChengJiuManager cj = Game.GameDataManager.ChengJiuM;
        cj.IsPirate = true;
        cj.Save();
        // The flag is cleared after saving, so only reading the saved data can make it true again.
        cj.IsPirate = false;
        cj.Open();
        Assert.True(cj.IsPirate);
    }

    [Fact]
    public void ExamListColumnsHaveTheirHeads()
    {
        Player p = TestGame.NewGame();
        CommonListUIInfo info = new CommonListUIInfo();
        info.cellDataInfoList = new List<CellDataInfo>();
        // Column titles follow the list order: title0, title1 and title2 must show texts 299, 300
        // and 449.
        info.titleList = new List<TitelType> { TitelType.TitelType_kaoshizhishu, TitelType.TitelType_keshi, TitelType.TitelType_kaoshijieguo };
        info.functype = FuncType.FuncType_show;
        Game.Instance.PeopleListUI.Show(info);
        string screen = p.Screen();
        Assert.Contains("peopleListUI/listtitle/title0/text: " + LgManager.GetLgById(299), screen);
        Assert.Contains("peopleListUI/listtitle/title1/text: " + LgManager.GetLgById(300), screen);
        Assert.Contains("peopleListUI/listtitle/title2/text: " + LgManager.GetLgById(449), screen);
    }

    [Fact]
    public void SecondNewGameOwnsNothingAndRunsNoCampaign()
    {
        TestGame.NewGame();
        Game.GameDataManager.ShechipinM.BuyGoods(500);
        Game.GameDataManager.XuanChuanM.AddXuanChuanInfo(new XuanChuanCellInfo(XuanChuanType.XuanChuanType_fachuandan));
        // Goods item 500 and a campaign belong to the first game; going back to the main menu and
        // beginning a new one must drop both.
        Game.Instance.BackToMainUI();
        Game.Instance.BeginGame("第二家");
        Assert.False(Game.GameDataManager.ShechipinM.IsOwn(500));
        Assert.Empty(Game.GameDataManager.XuanChuanM.playerXuanChuanCellInfo);
    }
}
