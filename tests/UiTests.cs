/*
 * UI tests run on a fully started game from TestGame.NewGame, reaching panels through
 * Game.Instance and the transform paths of their children. The department list helpers find the
 * ScroViewList under FuncUI and keep only the cells active in the hierarchy. The tests cover list
 * cells and their buttons, hiding and redrawing cells, the word mask in the name box, the timed
 * reward ad and the refused key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issues 5 and 6: list cells, the word filter, rewarded ads and the key check, through a game
/// made like the start makes it (the Game object, MusicManager and AdsManager in the scene).
/// </summary>
public class UiTests
{
    // A new hospital, started as the start program does; time stays paused.
    static Game NewGame()
    {
        TestGame.NewGame();
        return Game.Instance;
    }

    static ScroViewList KeShiList(Game g)
    {
        return g.FuncUI.transform.Find("Scroll View").GetComponent<ScroViewList>();
    }

    static List<ScroViewCell> ShownCells(ScroViewList list)
    {
        List<ScroViewCell> cells = new List<ScroViewCell>();
        list.GetCellList(cells);
        // Pooled cells can exist while inactive, so only active ones count as shown rows.
        return cells.FindAll(c => c.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ListRowsAreCellsShowingTheirData()
    {
        Game g = NewGame();
        List<ScroViewCell> cells = ShownCells(KeShiList(g));
        // orthopaedics open, plus the first locked department
        Assert.Equal(2, cells.Count);
        KeShiCellInfo open = (KeShiCellInfo)cells[0].CellData;
        Assert.True(open.IsOpen);
        Assert.Contains(open.GetName(), cells[0].transform.Find("text1").GetComponent<Text>().text);
        KeShiCellInfo locked = (KeShiCellInfo)cells[1].CellData;
        Assert.False(locked.IsOpen);
        Assert.Contains(locked.GetName(), cells[1].transform.Find("noopen/unlock").GetComponent<Text>().text);
    }

    [Fact]
    public void RowButtonReachesThePanelWithItsType()
    {
        Game g = NewGame();
        ScroViewCell cell = ShownCells(KeShiList(g))[0];
        Assert.False(g.KeShiDetailUI.IsShowIng());
        cell.OnClick(1); // details button
        Assert.True(g.KeShiDetailUI.IsShowIng());
        g.KeShiDetailUI.Hide();
    }

    [Fact]
    public void ReleasedCellIsHidden()
    {
        Game g = NewGame();
        ScroViewList list = KeShiList(g);
        List<ScroViewCell> cells = ShownCells(list);
        list.HideAllCell();
        // HideAllCell must deactivate every cell that was shown, checked through activeSelf.
        Assert.All(cells, c => Assert.False(c.gameObject.activeSelf));
        list.DireUpdate();
        // Redrawing must bring back the same number of shown rows as before the hide.
        Assert.Equal(cells.Count, ShownCells(list).Count);
    }

    [Fact]
    public void InputMasksAListedWord()
    {
        Game g = NewGame();
        string typed = null;
        g.InputUI.Show("旧名");
        // The callback only records the text that reaches it, so the assert below sees the masked
        // result.
        g.InputUI.clickEvent = (type, str) => { typed = str; return 0; };
        g.InputUI.transform.Find("plane/inputNode/InputField").GetComponent<InputField>().text = "你是傻逼吗";
        // Button 0 confirms the input and hands the filtered text to the callback.
        g.InputUI.BtnClickEvent(0);
        Assert.Equal("你是**吗", typed);
    }

    [Fact]
    public void AdPaysAfterItsTimeWithoutPirateFlag()
    {
        Game g = NewGame();
        ChengJiuManager cj = Game.GameDataManager.ChengJiuM;
        cj.IsPirate = false;
        long count = cj.GetPlayAdsCount();
        long days = Game.GameDataManager.HospitalInfo().GetJiaSuDay();
        Stopwatch clock = Stopwatch.StartNew();
        g.JiaSuSet.PlayAdsClick();
        // Frames are run by hand with short sleeps so that real time passes, until the speed-up
        // days change or 15 seconds run out.
        while (Game.GameDataManager.HospitalInfo().GetJiaSuDay() == days && clock.Elapsed.TotalSeconds < 15)
        {
            PlayerLoop.RunFrame();
            System.Threading.Thread.Sleep(20);
        }
        // The reward must not arrive before 5 seconds of real time.
        Assert.True(clock.Elapsed.TotalSeconds >= 5);
        // One ad adds exactly 500 speed-up days and one to the ad count, and leaves the pirate
        // flag false.
        Assert.Equal(days + 500, Game.GameDataManager.HospitalInfo().GetJiaSuDay());
        Assert.Equal(count + 1, cj.GetPlayAdsCount());
        Assert.False(cj.IsPirate);
    }

    [Fact]
    public void TypedKeyIsRefused()
    {
        Game g = NewGame();
        g.SetUI.Show();
        g.SetUI.transform.Find("cdkInputfield").GetComponent<InputField>().text = "123456";
        g.SetUI.CDKSureClick();
        Assert.True(g.LogTextUI.IsShowIng());
        // The log panel must show the exact error text for the key that was typed.
        Assert.Equal("激活码错误！", g.LogTextUI.transform.Find("des").GetComponent<Text>().text);
    }
}
