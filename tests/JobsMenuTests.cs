/*
 * Drives menu and meta features through the same TestGame command strings: boot against the time
 * server, naming, save slots, settings, the remove-ads key, external links, the cheat flag,
 * toasts, help and sound. Save slots are XML files under Application.persistentDataPath, named by
 * SlotFile. LoadAfterAnHour saves to slot 1, rewinds the exit time inside that file and reloads
 * it, so the offline earnings popup appears. Tests that change process-wide state, the
 * HOSPITAL_WEB_HOST variable or Console.Out, put it back in finally blocks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-7, 29 and 30: boot, new game, load, save slots, settings, remove ads, links, the
/// anti-cheat, toasts, help and the click sound, played with the start's commands.
/// </summary>
public class JobsMenuTests
{
    static string SlotFile(int index)
    {
        return Path.Combine(Application.persistentDataPath, "hospital_" + index + ".xml");
    }

    // Saves into slot 1, moves its exit time an hour back and loads it: the offline box shows.
    static string LoadAfterAnHour(Player p)
    {
        // Saves through the UI first, so the slot file exists and holds the current game before it
        // is edited.
        TestGame.Play(p, "press FuncUI.SaveFileClick", "cell SaveFileUI 1 0", "press SaveFileUI.BackClick");
        XmlDocument doc = new XmlDocument();
        doc.Load(SlotFile(1));
        XmlElement hospital = (XmlElement)doc.SelectSingleNode("kakaku/hospital");
        // Parses lt as a date, subtracts one hour and writes it back with the default ToString
        // format.
        hospital.SetAttribute("lt", Convert.ToDateTime(hospital.GetAttribute("lt")).AddHours(-1).ToString());
        doc.Save(SlotFile(1));
        // Loading slot 1 asks for confirmation, and one frame lets the offline popup render.
        return TestGame.Play(p, "press FuncUI.FetchFileClick", "cell SaveFileUI 1 0", "press PopBox.BtnClickEvent 0", "frames 1");
    }

    [Fact]
    public void ClockFailureShowsRetryBoxAndRetryWorksOnceServerIsBack()
    {
        TestGame.Start();
        // Keeps the configured host so the finally block can restore it even when an assertion
        // fails.
        string host = Environment.GetEnvironmentVariable("HOSPITAL_WEB_HOST");
        // Binding port 0 yields a free loopback port, which is released at once so nothing listens
        // there.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int deadPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        try
        {
            Environment.SetEnvironmentVariable("HOSPITAL_WEB_HOST", "http://127.0.0.1:" + deadPort);
            // Destroys every root object so the new Player boots from scratch against the
            // unreachable host.
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t && t.parent == null)
                {
                    UnityEngine.Object.Destroy(t.gameObject);
                }
            }
            Player p = new Player(TextWriter.Null);
            p.Boot();
            // The time request fails, so loading stays at 0% and a popup shows texts 442 and 443.
            string screen = TestGame.Play(p, "wait 1");
            Assert.Contains("mainUI/processText: 0%", screen);
            Assert.Contains("popBox/plane/des: " + LgManager.GetLgById(442), screen);
            Assert.Contains("popBox/plane/btnlist/0/Text: " + LgManager.GetLgById(443), screen);
            // The host is restored before the retry, so the second request succeeds and loading
            // reaches 100%.
            Environment.SetEnvironmentVariable("HOSPITAL_WEB_HOST", host);
            screen = TestGame.Play(p, "press PopBox.BtnClickEvent 0", "wait 3");
            Assert.Contains("mainUI/processText: 100%", screen);
            Assert.DoesNotContain("popBox", screen);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOSPITAL_WEB_HOST", host);
        }
    }

    [Fact]
    public void NameBoxRefusesEmptyAndReplacesMarkupCharacters()
    {
        Player p = TestGame.Start();
        string screen = TestGame.Play(p, "press MainUI.Begin", "press InputUI.RandomName");
        Assert.DoesNotContain("inputUI/plane/inputNode/InputField <>", screen);
        // An empty name is refused and the input box stays open.
        TestGame.Play(p, "type inputUI/plane/inputNode/InputField", "press InputUI.BtnClickEvent 0");
        Assert.True(Game.Instance.InputUI.IsShowIng());
        screen = TestGame.Play(p, "type inputUI/plane/inputNode/InputField a'b\"c&d<e>f", "press InputUI.BtnClickEvent 0");
        // Each of ' " & < > becomes ？ in the hospital name.
        Assert.Contains("funcUI/top/hotel: a？b？c？d？e？f" + LgManager.GetLgById(20), screen);
        Assert.Contains("funcUI/top/totalMoney: " + LgManager.GetKeyValue(19, "1,500,000"), screen);
        Assert.Equal(25, Game.GameDataManager.Prestige());
        Assert.True(Game.GameDataManager.HospitalInfo().GetKeShiInfo(KeShiType.KeShiType_guke).IsOpen);
    }

    [Fact]
    public void LoadAfterAnHourAwayPaysOfflineEarnings()
    {
        Player p = TestGame.NewGame();
        string screen = LoadAfterAnHour(p);
        Assert.Contains("popBox/plane/title: " + LgManager.GetLgById(466), screen);
        // one open department earns 500 a minute
        Assert.Equal(30000, Game.GameDataManager.HospitalInfo().GetOfflineProfit());
        // Button 1 collects the plain amount, 1,500,000 + 30,000 = 1,530,000, and closes the
        // popup.
        screen = TestGame.Play(p, "press PopBox.BtnClickEvent 1");
        Assert.Contains(LgManager.GetKeyValue(19, "1,530,000"), screen);
        Assert.DoesNotContain("popBox", screen);
    }

    [Fact]
    public void SlotAsksBeforeOverwriteDeletesAndMonthAutosaves()
    {
        Player p = TestGame.NewGame();
        // The first save to an empty slot writes the file without asking.
        TestGame.Play(p, "press FuncUI.SaveFileClick", "cell SaveFileUI 1 0");
        Assert.True(File.Exists(SlotFile(1)));
        // Saving over the filled slot asks first, with the slot number formatted into text 110.
        string screen = TestGame.Play(p, "cell SaveFileUI 1 0");
        Assert.Contains("popBox/plane/des: " + string.Format(LgManager.GetLgById(110), 1), screen);
        // The del cell command asks with text 114 and removes the file once confirmed.
        screen = TestGame.Play(p, "press PopBox.BtnClickEvent 0", "cell SaveFileUI 1 1 del");
        Assert.Contains("popBox/plane/des: " + string.Format(LgManager.GetLgById(114), 1), screen);
        TestGame.Play(p, "press PopBox.BtnClickEvent 0", "press SaveFileUI.BackClick");
        Assert.False(File.Exists(SlotFile(1)));
        // the bill of day 30 is paid, then day 31 is the first of month 2
        TestGame.Play(p, "press FuncUI.RunClick", "frames 1300", "press PayOffBox.BtnClickEvent 0", "frames 60");
        // The month change autosaves into slot 0, which then records day 31.
        Assert.Contains("gameday=\"31\"", File.ReadAllText(SlotFile(0)));
    }

    [Fact]
    public void SettingsOpenSlotsAndBackToMenuSaves()
    {
        Player p = TestGame.NewGame();
        // Runs 120 frames so some days pass before settings is opened.
        TestGame.Play(p, "press FuncUI.RunClick", "frames 120", "press FuncUI.SetClick");
        int day = Game.GameDataManager.Day;
        string screen = TestGame.Play(p, "press SetUI.LoadGameClick");
        Assert.Contains("savefileUI/title: " + LgManager.GetLgById(104), screen);
        // Going back to the menu and confirming saves the current day to slot 0 and removes the
        // game UI.
        screen = TestGame.Play(p, "press SaveFileUI.BackClick", "press SetUI.BackMainClick", "press PopBox.BtnClickEvent 0");
        Assert.Contains("mainUI/processText: 100%", screen);
        Assert.DoesNotContain("funcUI", screen);
        Assert.Contains("gameday=\"" + day + "\"", File.ReadAllText(SlotFile(0)));
    }

    [Fact]
    public void RemoveAdsShowsKeyAndRefusesEvenTheKey()
    {
        Player p = TestGame.NewGame();
        string key = Game.GameDataManager.ChengJiuM.GetKeyStr();
        string screen = TestGame.Play(p, "press FuncUI.RemoveAdsClick");
        Assert.Contains("removeadsui/plane/key: " + key, screen);
        // The panel shows the key produced by ChengJiuM. Typing that key back is still rejected
        // with an error toast, and the panel stays open.
        screen = TestGame.Play(p, "type removeadsui/plane/inputNode/InputField " + key, "press RemoveadsUI.BtnClickEvent 0");
        Assert.Contains("logTextUI/des: 激活码错误！", screen);
        Assert.True(Game.Instance.RemoveadsUI.IsShowIng());
    }

    [Fact]
    public void LinksOpenUrls()
    {
        Player p = TestGame.Start();
        // Opened URLs are logged to the console as OpenURL lines, so the output is captured and
        // must hold four http URLs.
        TextWriter console = Console.Out;
        StringWriter opened = new StringWriter();
        Console.SetOut(opened);
        try
        {
            TestGame.Play(p, "press Game.GamesUrl", "press MainUI.GameClick", "press MainUI.GameClick2", "press SetUI.VersionCLick");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(4, opened.ToString().Split("OpenURL: http").Length - 1);
    }

    [Fact]
    public void MoneyTooEarlyMarksPirateAndStopsTimeFromLevel2()
    {
        Player p = TestGame.NewGame();
        // A large sum early in the game sets IsPirate within 45 frames, yet days keep advancing at
        // this level.
        Game.GameDataManager.AddMoney(200000000);
        TestGame.Play(p, "press FuncUI.RunClick", "frames 45");
        Assert.True(Game.GameDataManager.ChengJiuM.IsPirate);
        int day = Game.GameDataManager.Day;
        TestGame.Play(p, "frames 45");
        Assert.True(Game.GameDataManager.Day > day);
        // After two level-ups the flag takes effect: the popup with text 470 shows and the day
        // stops advancing.
        Game.GameDataManager.HospitalUpLvl();
        Game.GameDataManager.HospitalUpLvl();
        string screen = TestGame.Play(p, "frames 45");
        Assert.Contains("popBox/plane/des: " + LgManager.GetLgById(470), screen);
        day = Game.GameDataManager.Day;
        TestGame.Play(p, "frames 90");
        Assert.Equal(day, Game.GameDataManager.Day);
    }

    [Fact]
    public void AdReportedUnder5sAfterItsStartMarksPirate()
    {
        Player p = TestGame.NewGame();
        LoadAfterAnHour(p);
        // a second tap 3 s into the ad restarts the ad clock; the first ad then ends 3 s later
        TestGame.Play(p, "press PopBox.BtnClickEvent 0", "wait 3", "press PopBox.BtnClickEvent 0", "wait 3.5");
        // The reward still arrives, 90,000 above the starting 1,500,000, while the short measured
        // ad time sets IsPirate.
        Assert.Contains(LgManager.GetKeyValue(19, "1,590,000"), p.Screen());
        Assert.True(Game.GameDataManager.ChengJiuM.IsPirate);
    }

    [Fact]
    public void ToastHidesAfter2Point5sHelpShowsAndCellClickSounds()
    {
        Player p = TestGame.NewGame();
        TestGame.Play(p, "cell FuncUI 0 1");
        // Tapping a grid cell must play the click clip on one of the MusicManager audio sources.
        Assert.Contains(MusicManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "click");
        string screen = TestGame.Play(p, "press KeShiDetailUI.Help_Doctor");
        Assert.Contains("helpui/desText: " + LgManager.GetLgById(434), screen);
        // The toast is still shown after 140 frames and is gone within 12 more.
        Game.Instance.LogTextUI.Show("提示");
        Assert.Contains("logTextUI/des: 提示", TestGame.Play(p, "frames 140"));
        Assert.DoesNotContain("logTextUI", TestGame.Play(p, "frames 12"));
    }
}
