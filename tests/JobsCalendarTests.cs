/*
 * End-to-end tests that start a new game, set it to the fastest speed and let the calendar run
 * frame by frame until an event opens a box. They then read the text screen and press buttons by
 * name. All state lives in the static Game singletons, so every test begins with Run, which makes
 * a fresh game. Hire, Money and Date read or change that shared state. NextBox is the pump that
 * advances time and stops at the first pop box or bill box, and the tests answer each box before
 * pumping again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 27 and 28: the calendar events of GameEventManager (monthly bill, bankruptcy, retirement,
/// resignations, exams, year-end bonus, rating, rewards, auto-hire), played at x5 speed.
/// </summary>
public class JobsCalendarTests
{
    /// <summary>
    /// Looked up again on every call, so it always refers to the department of the game that is
    /// current at that moment.
    /// </summary>
    static KeShiCellInfo Guke()
    {
        return Game.GameDataManager.HospitalInfo().GetKeShiInfo(KeShiType.KeShiType_guke);
    }

    static long Money()
    {
        // The balance is read through its text form and parsed. A balance outside the long range
        // would make Parse throw, so these tests read it only while it fits.
        return long.Parse(Game.GameDataManager.HosptialMoney.ToString());
    }

    static List<PeopleInfo> Hire(int doctors, int nurses)
    {
        // Doctors are added first, then nurses. Each is a new PeopleInfo handed to ZhaoPinPeo on
        // guke. They are returned in that order, so a test can later compare each person's loyalty
        // or wages.
        List<PeopleInfo> list = new List<PeopleInfo>();
        for (int i = 0; i < doctors + nurses; i++)
        {
            PeoType type = i < doctors ? PeoType.PeoType_doctor : PeoType.PeoType_nurse;
            PeopleInfo peo = new PeopleInfo(type);
            Guke().ZhaoPinPeo(type, peo);
            list.Add(peo);
        }
        return list;
    }

    // A new game running at x5 with enough banked days.
    static Player Run()
    {
        // The 400 banked speed-up days keep the fast speed available over a long run. The presses
        // open the speed panel, choose toggle 3, confirm and start time, in that order.
        Player p = TestGame.NewGame();
        Game.GameDataManager.HospitalInfo().AddJiaSuDay(400);
        TestGame.Play(p, "press FuncUI.JiaSuClick", "press JiaSuSet.TogClick 3", "press JiaSuSet.SureClick", "press FuncUI.RunClick");
        return p;
    }

    // Runs until a box opens (the game holds time then); returns the screen.
    static string NextBox(Player p)
    {
        // Each round advances 5 frames and then checks both boxes. After 600 rounds (3,000 frames)
        // without a box, the test fails and reports the current day.
        for (int i = 0; i < 600; i++)
        {
            p.Frames(5);
            if (Game.Instance.PopBox.IsShowIng() || Game.Instance.PayOffbox.IsShowIng())
            {
                return p.Screen();
            }
        }
        // Assert.Fail throws, so the null return after it is never reached.
        Assert.Fail("no box by day " + Game.GameDataManager.Day);
        return null;
    }

    static string Date()
    {
        // Builds month, 月, day, 日 in the same form as the asserted texts, so day 30 gives 1月30日.
        TimeInfo t = Game.GameDataManager.GetTimeInfo();
        return t.month + "月" + t.day + "日";
    }

    [Fact]
    public void Job27_MonthlyBillPaysOutgoingsShowsTheTableAndSponsorInEvenMonths()
    {
        // With two doctors and two nurses on guke, the first bill comes on day 30. Row 0 shows
        // 81,000, row 1 shows their wages, and the total due is the sum of the two. The bill has
        // no third button. The detail screen lists the same two amounts, and paying closes the box
        // and takes exactly that total.
        Player p = Run();
        Hire(2, 2);
        long wages = Guke().GetTotalXinZi();
        string s = NextBox(p);
        Assert.Equal("1月30日", Date());
        Assert.Contains("payoffbox/rightlistnode/0/value: 81,000", s);
        Assert.Contains("payoffbox/rightlistnode/1/value: " + GlobaleData.MoneySplit(wages), s);
        Assert.Contains("本月应缴：" + GlobaleData.MoneySplit(81000 + wages), s);
        Assert.DoesNotContain("[payoffbox/plane/btnlist/2]", s);
        s = TestGame.Play(p, "press PayOffBox.BtnClickEvent 1");
        Assert.Contains("monthSettleUI/Scroll View/Viewport/Content/cellPrefab(Clone)/text3: 维护费：81,000\n员工工资：" + GlobaleData.MoneySplit(wages), s);
        long money = Money();
        TestGame.Play(p, "press MonthSettleUI.BackClick", "press PayOffBox.BtnClickEvent 0");
        Assert.False(Game.Instance.PayOffbox.IsShowIng());
        Assert.Equal(money - 81000 - wages, Money());
        // Pop boxes that come before the next bill are closed with button 0 until the bill box
        // shows. The month 2 bill carries the third button that the first one lacked.
        s = NextBox(p);
        while (!Game.Instance.PayOffbox.IsShowIng())
        {
            s = TestGame.Play(p, "press PopBox.BtnClickEvent 0");
            s = NextBox(p);
        }
        Assert.Equal("2月30日", Date());
        Assert.Contains("[payoffbox/plane/btnlist/2]", s);
    }

    [Fact]
    public void Job27_ShortOfMoneyTheBillOffersBankruptcyBackToTheMenu()
    {
        // Only 1,000 is left, below the 81,000 due. Paying then fails with the shortage message
        // and shows the bankruptcy button, and the balance does not change.
        Player p = Run();
        Game.GameDataManager.DeductMoney(Money() - 1000, false);
        string s = NextBox(p);
        Assert.Contains("本月应缴：81,000", s);
        long money = Money();
        s = TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
        Assert.Contains("logTextUI/des: 资金不足！", s);
        Assert.Contains("[payoffbox/pochan]", s);
        Assert.Equal(money, Money());
        // Closing the bankruptcy screen returns to the bill, which stays open. Confirming
        // bankruptcy shows the main menu, hides the function bar and the bill, and leaves no event
        // queued.
        s = TestGame.Play(p, "press PayOffBox.PoChanClick");
        Assert.Contains("pochanUI/plane/des: 测试医院资不抵债，于1年1月30日宣告破产。", s);
        TestGame.Play(p, "press PoChanUI.CloseClick");
        Assert.True(Game.Instance.PayOffbox.IsShowIng());
        TestGame.Play(p, "press PayOffBox.PoChanClick", "press PoChanUI.PoChangClick");
        Assert.True(Game.Instance.MainUI.gameObject.activeSelf);
        Assert.False(Game.Instance.FuncUI.gameObject.activeSelf || Game.Instance.PayOffbox.IsShowIng());
        Assert.Null(Game.GameDataManager.GameEventM.TopGameEvent());
    }

    [Fact]
    public void Job28_AYearOfEventsComesOnItsDays()
    {
        // The added money keeps every bill and the year-end bonus payable through the whole year.
        Player p = Run();
        Game.GameDataManager.AddMoney(5000000);
        Hire(0, 5);
        while (Guke().GetDoctorSize() < 5)
        {
            // young and disloyal doctors: they may quit from June on
            PeopleInfo peo = new PeopleInfo(PeoType.PeoType_doctor);
            if (peo.Age < 50)
            {
                peo.AddLoyal(-200);
                Guke().ZhaoPinPeo(PeoType.PeoType_doctor, peo);
            }
        }
        // The FuncUI cell and the confirm open the neike department, which the next line checks.
        // From then on both departments pay wages.
        TestGame.Play(p, "cell FuncUI 1 0", "press PopBox.BtnClickEvent 0");
        Assert.True(Game.GameDataManager.HospitalInfo().GetKeShiInfo(KeShiType.KeShiType_neike).IsOpen);
        List<string> seen = new List<string>();
        // Records each box as its date plus a label until the day passes 360. A bill is paid and
        // logged as "bill". A pop box is logged by its description line, and button presses then
        // move the year on.
        while (true)
        {
            string s = NextBox(p);
            if (360 < Game.GameDataManager.Day)
            {
                break;
            }
            if (Game.Instance.PayOffbox.IsShowIng())
            {
                seen.Add(Date() + " bill");
                TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
                continue;
            }
            // The offset 18 is the length of "popBox/plane/des: ". The description runs from there
            // to the next newline.
            string des = s.Substring(s.IndexOf("popBox/plane/des: ") + 18).Split('\n')[0];
            seen.Add(Date() + " " + des);
            if (des.StartsWith("一年辛苦了"))
            {
                // two months of wages as the bonus
                long money = Money();
                // Wages of both departments are summed before the months are entered. The bonus
                // quote and the drop in money must both equal twice that sum.
                long wages = Guke().GetTotalXinZi() + Game.GameDataManager.HospitalInfo().GetKeShiInfo(KeShiType.KeShiType_neike).GetTotalXinZi();
                s = TestGame.Play(p, "type popBox/plane/numnode/Inputnum 2", "press PopBox.EndInputNumEvent");
                Assert.Contains("发放2个月工资作为年终奖共需" + GlobaleData.MoneySplit(2 * wages), s);
                Assert.Contains("年终奖已发放", TestGame.Play(p, "press PopBox.BtnClickEvent 0"));
                Assert.Equal(money - 2 * wages, Money());
            }
            // speed-up reward taken directly, retirement refused, an ad closed
            int button = des.StartsWith("赠送您") || des.Contains("退休") ? 1 : des.Contains("观看广告") ? -1 : 0;
            // a box shown next (a result, or the next event of the day) is read in the next round
            TestGame.Play(p, "press PopBox.BtnClickEvent " + button);
        }
        // Twelve bills fall in 360 days, one for each 30-day month. The nurse exam ends in month 5
        // and the doctor exam in month 9. On 10月27日 the rating raises HospitalLvl to 1, and the
        // bonus box comes on 12月30日.
        Assert.Equal(12, seen.FindAll(x => x.EndsWith(" bill")).Count);
        Assert.Contains(seen, x => x.StartsWith("5月") && x.Contains("护士职称考试结束"));
        Assert.Contains(seen, x => x.StartsWith("9月") && x.Contains("医生职称考试结束"));
        Assert.Contains("10月27日 恭喜！经过年度评审，测试医院晋升为一级丙等。", seen);
        Assert.Equal(1, Game.GameDataManager.HospitalLvl);
        Assert.Contains(seen, x => x.StartsWith("12月30日 一年辛苦了"));
        // the disloyal doctors start leaving at the first month end allowed (June)
        Assert.StartsWith("6月30日", seen.Find(x => x.Contains("递交了辞呈")));
    }

    [Fact]
    public void Job28_RatingNeedsEveryTerm()
    {
        // An UpdateStarEvent set for today fails while only guke is open, and the level stays at
        // 0. After FuncUI cell 1 0 opens another department, the same event passes and HospitalLvl
        // becomes 1.
        Player p = Run();
        Game.GameDataManager.GameEventM.AddGameEvent(new UpdateStarEvent(Game.GameDataManager.Day));
        string s = NextBox(p);
        Assert.Contains("很遗憾，医院没有通过本年度评审", s);
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        Assert.Equal(0, Game.GameDataManager.HospitalLvl);
        TestGame.Play(p, "cell FuncUI 1 0", "press PopBox.BtnClickEvent 0");
        Game.GameDataManager.GameEventM.AddGameEvent(new UpdateStarEvent(Game.GameDataManager.Day));
        s = NextBox(p);
        Assert.Contains("晋升为一级丙等", s);
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        Assert.Equal(1, Game.GameDataManager.HospitalLvl);
    }

    // A woman doctor aged into retirement; low loyalty makes her retire at the next month end.
    static PeopleInfo Retiree()
    {
        // Draws doctors until one is at least 54 with Sex false, then settles days until Age
        // reaches 55. A draw that never qualifies would keep this loop running.
        PeopleInfo peo = new PeopleInfo(PeoType.PeoType_doctor);
        while (peo.Age < 54 || peo.Sex)
        {
            peo = new PeopleInfo(PeoType.PeoType_doctor);
        }
        while (peo.Age < 55)
        {
            peo.DailySettlement();
        }
        peo.AddLoyal(-200);
        Guke().ZhaoPinPeo(PeoType.PeoType_doctor, peo);
        return peo;
    }

    [Fact]
    public void Job28_RetirementPaysTheChosenYearsOrCostsPrestige()
    {
        Player p = Run();
        // Retiree runs twice here, so two retirees join guke. The yearly pension is 12 months of
        // their combined wages. The first box is the bill; after it is paid, the retirement box
        // quotes one year of that amount.
        long yearly = (Retiree().GetWages() + Retiree().GetWages()) * 12;
        NextBox(p);
        TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
        string s = NextBox(p);
        Assert.Contains("本月有2名员工到了退休年龄（女55岁，男60岁）。为他们发放1年退休金共需" + GlobaleData.MoneySplit(yearly), s);
        // Entering 3 re-quotes 3 years. Paying then takes 3 × yearly, raises prestige by 1 and
        // removes both retirees from guke.
        s = TestGame.Play(p, "type popBox/plane/numnode/Inputnum 3", "press PopBox.EndInputNumEvent");
        Assert.Contains("发放3年退休金共需" + GlobaleData.MoneySplit(3 * yearly), s);
        long money = Money();
        long prestige = Game.GameDataManager.Prestige();
        Assert.Contains("退休金已发放，声望+1", TestGame.Play(p, "press PopBox.BtnClickEvent 0"));
        Assert.Equal(money - 3 * yearly, Money());
        Assert.Equal(prestige + 1, Game.GameDataManager.Prestige());
        Assert.Equal(0, Guke().GetDoctorSize());
        // refusing the next one costs prestige
        Retiree();
        // This press closes the payment result. A third retiree was just added, so after the next
        // bill is paid, refusing with button 1 costs 1 prestige and brings it back to the value
        // saved before payment.
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        NextBox(p);
        TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
        NextBox(p);
        Assert.Contains("拒绝发放退休金，声望-1", TestGame.Play(p, "press PopBox.BtnClickEvent 1"));
        Assert.Equal(prestige, Game.GameDataManager.Prestige());
    }

    [Fact]
    public void Job28_SpeedUpRewardAdBonusAndDeclinedYearEndBonus()
    {
        // Speed is first set to toggle 0. Taking the reward with button 1 adds 149 to 150 banked
        // days and leaves JiaSuIndex at 3.
        Player p = Run();
        HospitalInfo h = Game.GameDataManager.HospitalInfo();
        TestGame.Play(p, "press FuncUI.JiaSuClick", "press JiaSuSet.TogClick 0", "press JiaSuSet.SureClick");
        long days = h.GetJiaSuDay();
        Game.GameDataManager.GameEventM.AddGameEvent(new JiaSuEvent(Game.GameDataManager.Day));
        Assert.Contains("赠送您150天加速时间！", NextBox(p));
        TestGame.Play(p, "press PopBox.BtnClickEvent 1");
        Assert.InRange(h.GetJiaSuDay(), days + 149, days + 150);
        Assert.Equal(3, h.JiaSuIndex);
        // the reward is worked out on at least 1,000,000
        Game.GameDataManager.DeductMoney(Money() - 500000, false);
        // With 500,000 left, the ad quotes the range for 1,000,000: 66,666 to 100,000. After
        // confirming and waiting 6.5 seconds, the gain falls in that range and no box remains.
        Game.GameDataManager.GameEventM.AddGameEvent(new PlayAdsEvent(Game.GameDataManager.Day));
        // the ad's text is drawn from event texts 5-12
        string s = NextBox(p);
        Assert.Contains(new[] { 5, 6, 7, 8, 9, 10, 11, 12 }, i => s.Contains("popBox/plane/des: " + LgManager.GetEventDes(i) + "\n( 66,666 ~ 100,000 )"));
        long money = Money();
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        p.Wait(6.5f);
        Assert.InRange(Money() - money, 66666, 100000);
        Assert.False(Game.Instance.PopBox.IsShowIng());
        // a declined year-end bonus raises no loyalty
        List<PeopleInfo> staff = Hire(2, 1);
        // Each person's loyalty is recorded before the event. Button 1 declines the bonus, the
        // next press closes the result, and no value may rise.
        List<int> loyal = staff.ConvertAll(x => x.Loyal());
        Game.GameDataManager.GameEventM.AddGameEvent(new NianZhongJiangEvent(Game.GameDataManager.Day));
        Assert.Contains("一年辛苦了", NextBox(p));
        Assert.Contains("没有发放年终奖", TestGame.Play(p, "press PopBox.BtnClickEvent 1"));
        TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        for (int i = 0; i < staff.Count; i++)
        {
            Assert.True(staff[i].Loyal() <= loyal[i]);
        }
        // a balance beyond the long range is worked out as 100,000,000
        Game.GameDataManager.AddMoney(long.MaxValue);
        Game.GameDataManager.GameEventM.AddGameEvent(new PlayAdsEvent(Game.GameDataManager.Day));
        // The 100,000,000 base is 100 times the 1,000,000 case, so the quoted range scales to
        // 6,666,666 to 10,000,000.
        Assert.Contains("( 6,666,666 ~ 10,000,000 )", NextBox(p));
    }

    [Fact]
    public void Job28_AssistantHiresTheResumesOnDay30()
    {
        // HospitalUpLvl raises the level, then the two ZhaoPinSetUI cells are pressed before going
        // back. After the first bill, the next box on day 30 reports 20 resumes and 20 hires, and
        // guke holds 20 staff.
        Player p = Run();
        Game.GameDataManager.HospitalUpLvl();
        TestGame.Play(p, "press FuncUI.ZhaoPinSetCLick", "cell ZhaoPinSetUI 0 0", "cell ZhaoPinSetUI 0 1", "press ZhaoPinSetUI.BackClick");
        string s = NextBox(p);
        TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
        s = NextBox(p);
        Assert.Equal("1月30日", Date());
        Assert.Contains("招聘助手本月共收到20份简历，录用20人，淘汰0人，录用率100.00%。助手剩余70天。", s);
        Assert.Equal(20, Guke().GetDoctorSize() + Guke().GetNurseSize());
    }

    [Fact]
    public void Job28_PendingEventsSurviveSaveAndLoad()
    {
        // Runs until day 10 so that the month's bill event is still pending when slot 1 is saved.
        Player p = Run();
        while (Game.GameDataManager.Day < 10)
        {
            p.Frames(5);
        }
        // The saved file in persistentDataPath must hold the pending payoff event of type 1 for
        // day 30.
        TestGame.Play(p, "press FuncUI.SaveFileClick", "cell SaveFileUI 1 0", "press SaveFileUI.BackClick");
        Assert.Contains("<gameevent type=\"1\" begintime=\"30\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "hospital_1.xml")));
        // The queue is emptied first, so the payoff event found on top after loading slot 1 can
        // only come from the file. Its bill still opens on 1月30日.
        Game.GameDataManager.GameEventM.RemoveAllEvent();
        TestGame.Play(p, "press FuncUI.FetchFileClick", "cell SaveFileUI 1 0", "press PopBox.BtnClickEvent 0", "press FuncUI.RunClick");
        Assert.Equal(GameEventType.event_payoff, Game.GameDataManager.GameEventM.TopGameEvent().EventType);
        Assert.Contains("本月应缴：81,000", NextBox(p));
        Assert.Equal("1月30日", Date());
    }
}
