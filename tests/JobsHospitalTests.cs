/*
 * Plays the hospital's in-game features end to end. Each test starts a fresh game with
 * TestGame.NewGame, sometimes changes GameDataManager state directly, then drives the UI with
 * TestGame.Play command strings and checks both the returned screen text and the model. The static
 * helpers share no state of their own: Guke fetches the guke department, Hire adds staff through
 * ZhaoPinPeo without any UI, DoctorList fills a new list with the doctor cells, and Money formats
 * funds with MoneySplit. All of them read Game.GameDataManager, so the new game must exist before
 * any helper is called.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Jobs 8-17: time, speed, departments, staff, people list, one-click training, recruitment
/// assistant, rename, sign-in and rating view, played through the start's commands.
/// </summary>
public class JobsHospitalTests
{
    static KeShiCellInfo Guke()
    {
        // Looks the department up again on each call, so it follows whichever game
        // TestGame.NewGame created last.
        return Game.GameDataManager.HospitalInfo().GetKeShiInfo(KeShiType.KeShiType_guke);
    }

    // Staff hired the way a résumé is accepted.
    static void Hire(KeShiCellInfo keshi, int doctors, int nurses)
    {
        // Doctors are added before nurses. Each hire passes a newly generated PeopleInfo straight
        // to ZhaoPinPeo, skipping the résumé pool and its confirm popup.
        for (int i = 0; i < doctors; i++)
        {
            keshi.ZhaoPinPeo(PeoType.PeoType_doctor, new PeopleInfo(PeoType.PeoType_doctor));
        }
        for (int i = 0; i < nurses; i++)
        {
            keshi.ZhaoPinPeo(PeoType.PeoType_nurse, new PeopleInfo(PeoType.PeoType_nurse));
        }
    }

    static string Money()
    {
        // Uses the same MoneySplit grouping the screen uses, so assertions can compare text like
        // 1,480,000 directly.
        return GlobaleData.MoneySplit(Game.GameDataManager.HosptialMoney);
    }

    [Fact]
    public void TimeRunsEarnsAndHoldsWhileAPanelIsOpen()
    {
        Player p = TestGame.NewGame();
        // Hires staff before running so the day's results can move funds, which the later
        // inequality with the starting 1,500,000 checks.
        Hire(Guke(), 3, 3);
        string s = TestGame.Play(p, "press FuncUI.RunClick", "frames 200");
        int day = Game.GameDataManager.Day;
        Assert.True(day > 3);
        Assert.Contains("funcUI/top/totalMoney: 资金：" + Money(), s);
        Assert.NotEqual("1,500,000", Money());
        // The expected text uses month 1 with the day count in both places. For example, day 5
        // gives 1年1月5日（第5天）, so 200 frames must stay inside the first month.
        Assert.Contains("funcUI/top/time: 1年1月" + day + "日（第" + day + "天）", s);
        Assert.Contains("funcUI/jiasutext: x1", s);
        // Opening the department detail from the FuncUI grid must freeze the clock for the next
        // 200 frames.
        TestGame.Play(p, "cell FuncUI 0 1", "frames 200");
        Assert.Equal(day, Game.GameDataManager.Day);
        // After closing the panel, Run toggles time to paused rather than resuming it, so the day
        // still holds and the pause label shows.
        s = TestGame.Play(p, "press KeShiDetailUI.BackClick", "press FuncUI.RunClick", "frames 200");
        Assert.Equal(day, Game.GameDataManager.Day);
        Assert.Contains("funcUI/top/pause: 暂停中", s);
    }

    [Fact]
    public void SpeedUsesBankedDaysAndFastSpeedNeedsThem()
    {
        Player p = TestGame.NewGame();
        HospitalInfo h = Game.GameDataManager.HospitalInfo();
        // Opens the speed panel, picks toggle index 3, confirms and starts time. The label then
        // reads x5.
        string s = TestGame.Play(p, "press FuncUI.JiaSuClick", "press JiaSuSet.TogClick 3", "press JiaSuSet.SureClick", "press FuncUI.RunClick", "frames 100");
        Assert.Contains("funcUI/jiasutext: x5", s);
        // Banked speed days drop as game days pass, with one day of slack. For example, at day 20
        // the bank must hold 80 or 81.
        Assert.InRange(h.GetJiaSuDay(), 100 - Game.GameDataManager.Day, 101 - Game.GameDataManager.Day);
        // Empties the bank by adding its negated value, so the next speed choice runs with zero
        // banked days.
        h.AddJiaSuDay(-(int)h.GetJiaSuDay());
        // Run pauses. With an empty bank, choosing toggle 2 is refused: JiaSuIndex stays 0 and
        // Toggle1 is still shown on.
        s = TestGame.Play(p, "press FuncUI.RunClick", "press SetUI.JiaSuClick", "press JiaSuSet.TogClick 0", "press JiaSuSet.TogClick 2");
        Assert.Equal(0, h.JiaSuIndex);
        Assert.Contains("jiasusetui/plane/Panel/Panel/Toggle1 (on)", s);
    }

    [Fact]
    public void UnlockChecksMoneyThenLevel()
    {
        Player p = TestGame.NewGame();
        HospitalInfo h = Game.GameDataManager.HospitalInfo();
        // Deducting 700,000 from the starting 1,500,000 leaves 800,000, below the 900,000 neike
        // price, so the first confirm must fail with the funds message.
        Game.GameDataManager.DeductMoney(700000);
        string s = TestGame.Play(p, "cell FuncUI 1 0", "press PopBox.BtnClickEvent 0");
        Assert.False(h.GetKeShiInfo(KeShiType.KeShiType_neike).IsOpen);
        Assert.Contains("解锁内科需要花费900,000", s);
        Assert.Contains("资金不足", s);
        // The same popup is confirmed again without reopening the cell. This time it unlocks and
        // leaves 1,500,000 - 900,000 = 600,000.
        Game.GameDataManager.AddMoney(700000);
        s = TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        Assert.True(h.GetKeShiInfo(KeShiType.KeShiType_neike).IsOpen);
        Assert.Equal("600,000", Money());
        Assert.Contains("医院等级达到一级丙等后可解锁外科", s);
        // Clicking the level-locked waike cell leaves it closed and raises no popup description.
        s = TestGame.Play(p, "cell FuncUI 2 0");
        Assert.False(h.GetKeShiInfo(KeShiType.KeShiType_waike).IsOpen);
        Assert.DoesNotContain("popBox/plane/des", s);
    }

    [Fact]
    public void RecruitmentDriveBringsResumesToHireOrReject()
    {
        Player p = TestGame.NewGame();
        KeShiCellInfo guke = Guke();
        // Asks for a doctor recruitment ad from the guke detail page. The popup quotes 10 days at
        // 20,000.
        string s = TestGame.Play(p, "cell FuncUI 0 1", "press KeShiDetailUI.ZhaoPin_Doctor");
        Assert.Contains("发布医生招聘广告，持续10天，花费20,000。", s);
        // Confirming pays for the ad, and 250 running frames let résumés arrive before time is
        // paused again. Funds end at 1,500,000 - 20,000 = 1,480,000.
        TestGame.Play(p, "press PopBox.BtnClickEvent 0", "press KeShiDetailUI.BackClick", "press FuncUI.RunClick", "frames 250", "press FuncUI.RunClick");
        Assert.Equal("1,480,000", Money());
        int pool = guke.GetZhaoPinInfo(PeoType.PeoType_doctor).GetCurPeopleCount();
        Assert.True(pool >= 3);
        s = TestGame.Play(p, "cell FuncUI 0 1", "press KeShiDetailUI.JianLi_Doctor", "cell PeopleListUI 0 0");
        Assert.Contains("确定要录用", s);
        // Button 0 hires the first applicant. The new first applicant is then rejected with button
        // 1, so one doctor is hired and the pool shrinks by two.
        s = TestGame.Play(p, "press PopBox.BtnClickEvent 0", "cell PeopleListUI 0 0", "press PopBox.BtnClickEvent 1", "press PeopleListUI.BackClick");
        Assert.Equal(1, guke.GetDoctorSize());
        // Hiring stamps EntryTime with the current day.
        Assert.Equal(Game.GameDataManager.Day, ((PeopleInfo)DoctorList(guke)[0]).EntryTime);
        Assert.Equal(pool - 2, guke.GetZhaoPinInfo(PeoType.PeoType_doctor).GetCurPeopleCount());
        Assert.Contains("keshidetailui/doctorText0: 医生人数：1", s);
        // The résumé badge on the detail page mirrors the remaining pool count.
        Assert.Contains("keshidetailui/doctornode/jianli/num: x" + (pool - 2), s);
    }

    [Fact]
    public void ApplicantsAreBelowTheirRetirementAge()
    {
        TestGame.NewGame();
        // Builds 1000 applicants, alternating doctor and nurse. Every age must be below the
        // retirement age for that sex, and the failure message reports age and sex.
        for (int i = 0; i < 1000; i++)
        {
            PeopleInfo peo = new PeopleInfo(i % 2 == 0 ? PeoType.PeoType_doctor : PeoType.PeoType_nurse);
            Assert.True(peo.Age < GlobaleData.GetTuiXiuAge(peo.Sex), peo.Age + (peo.Sex ? " male" : " female"));
        }
    }

    static List<CellDataInfo> DoctorList(KeShiCellInfo keshi)
    {
        // GetDoctorList fills a list supplied by the caller, so a new one is created for each
        // call.
        List<CellDataInfo> list = new List<CellDataInfo>();
        keshi.GetDoctorList(list);
        return list;
    }

    [Fact]
    public void DetailUpgradesTrainsAndDismisses()
    {
        Player p = TestGame.NewGame();
        KeShiCellInfo guke = Guke();
        Hire(guke, 3, 0);
        // With three doctors, UpLvlClick and button 1 start a 30-day department upgrade, shown on
        // the button as days left.
        string s = TestGame.Play(p, "cell FuncUI 0 1", "press KeShiDetailUI.UpLvlClick", "press PopBox.BtnClickEvent 1");
        Assert.Equal(30, guke.GetUpgradeTime());
        Assert.Contains("keshidetailui/keshiUplvlBtn/num: 剩余30天", s);
        // Pressing upgrade again while one runs only reports that it is in progress.
        s = TestGame.Play(p, "press KeShiDetailUI.UpLvlClick");
        Assert.Contains("正在升级中", s);
        // With no nurses hired, nurse training leaves its timer at 0. Doctor training is confirmed
        // and runs 30 days.
        TestGame.Play(p, "press KeShiDetailUI.PeiXun_Nurse", "press KeShiDetailUI.PeiXun_Doctor", "press PopBox.BtnClickEvent 0");
        Assert.Equal(0, guke.GetPeiXunTime(PeoType.PeoType_nurse));
        Assert.Equal(30, guke.GetPeiXunTime(PeoType.PeoType_doctor));
        // The upgrade and the doctor training together took 460,000 from the starting 1,500,000.
        Assert.Equal("1,040,000", Money());
        // dismiss: severance paid, then one forced at a prestige cost
        long severance = long.MaxValue;
        foreach (CellDataInfo c in DoctorList(guke))
        {
            int prestige = 0;
            severance = System.Math.Min(severance, ((PeopleInfo)c).FireWages(ref prestige));
        }
        // Title 3 sorts the dismissal list. The money check expects the first row to be the doctor
        // with the smallest severance.
        s = TestGame.Play(p, "press KeShiDetailUI.JieGu_Doctor", "press PeopleListUI.TitleClick 3", "cell PeopleListUI 0 0");
        Assert.Contains("支付遣散费", s);
        long prestigeBefore = Game.GameDataManager.Prestige();
        // The first row is paid off with button 0, then the next first row is dismissed with
        // button 1, leaving one of three doctors.
        TestGame.Play(p, "press PopBox.BtnClickEvent 0", "cell PeopleListUI 0 0", "press PopBox.BtnClickEvent 1", "press PeopleListUI.BackClick");
        Assert.Equal(1, guke.GetDoctorSize());
        // Only the paid dismissal costs money, so funds fall by exactly the smallest severance.
        // The forced one may lower prestige but must not raise it.
        Assert.Equal(GlobaleData.MoneySplit(1040000 - severance), Money());
        Assert.True(Game.GameDataManager.Prestige() <= prestigeBefore);
    }

    [Fact]
    public void PeopleListSortsAndSelectsAll()
    {
        Player p = TestGame.NewGame();
        KeShiCellInfo guke = Guke();
        Hire(guke, 6, 0);
        // Six doctors fill the list. Title 2 sorts by the ability column ascending, and pressing
        // it again reverses the order.
        TestGame.Play(p, "cell FuncUI 0 1", "press KeShiDetailUI.JieGu_Doctor", "press PeopleListUI.TitleClick 2");
        Assert.True(IsSorted(AbilitiesShown(p), 1));
        TestGame.Play(p, "press PeopleListUI.TitleClick 2");
        Assert.True(IsSorted(AbilitiesShown(p), -1));
        // Multi-select counts picks against the list size: two picks show 2/6, and select-all
        // shows 6/6 and reveals jieguNode.
        string s = TestGame.Play(p, "press PeopleListUI.MulSelClick", "cell PeopleListUI 1 0", "cell PeopleListUI 2 0");
        Assert.Contains("peopleListUI/muldestext: 已选择2/6", s);
        s = TestGame.Play(p, "press PeopleListUI.AllSelClick");
        Assert.Contains("peopleListUI/muldestext: 已选择6/6", s);
        Assert.True(Game.Instance.PeopleListUI.transform.Find("jieguNode").gameObject.activeSelf);
        // Dismissing the full selection with button 1 removes every doctor.
        TestGame.Play(p, "press PeopleListUI.JieGuEvent", "press PopBox.BtnClickEvent 1");
        Assert.Equal(0, guke.GetDoctorSize());
    }

    static List<int> AbilitiesShown(Player p)
    {
        List<int> list = new List<int>();
        // Reads the text2 column of each list cell from the rendered screen, parsing the part
        // after ": " as an integer. A non-numeric cell makes int.Parse throw.
        foreach (string line in p.Screen().Split('\n'))
        {
            if (line.StartsWith("peopleListUI/list/Viewport/Content/cellPrefab(Clone)/text2: "))
            {
                list.Add(int.Parse(line.Substring(line.IndexOf(": ") + 2).Trim()));
            }
        }
        return list;
    }

    static bool IsSorted(List<int> list, int dir)
    {
        for (int i = 1; i < list.Count; i++)
        {
            // dir 1 requires a non-decreasing list and -1 a non-increasing one. For example, [3,
            // 5, 4] fails at 4 for dir 1.
            if (dir * list[i].CompareTo(list[i - 1]) < 0)
            {
                return false;
            }
        }
        // An ordered list still fails unless exactly six cells were read, so an empty or partial
        // screen cannot pass.
        return list.Count == 6;
    }

    [Fact]
    public void OneClickTrainingUsesCountAndOffersAdWhenEmpty()
    {
        Player p = TestGame.NewGame();
        HospitalInfo h = Game.GameDataManager.HospitalInfo();
        KeShiCellInfo guke = Guke();
        Hire(guke, 2, 2);
        // Before the hospital level rises, one-click training only shows the level requirement.
        string s = TestGame.Play(p, "press FuncUI.PeiXunCLick");
        Assert.Contains("医院等级达到一级丙等后开启", s);
        Game.GameDataManager.HospitalUpLvl();
        s = TestGame.Play(p, "press FuncUI.PeiXunCLick");
        // With doctors and nurses in guke, two trainings can start. Confirming leaves 5 uses and
        // sets both timers to 40 days.
        Assert.Contains("可开启2项培训（共2项）", s);
        s = TestGame.Play(p, "press PopBox.BtnClickEvent 0");
        Assert.Contains("funcUI/peixuncounttext: 一键培训剩余5次", s);
        Assert.Equal(40, guke.GetPeiXunTime(PeoType.PeoType_doctor));
        Assert.Equal(40, guke.GetPeiXunTime(PeoType.PeoType_nurse));
        // Spends every remaining use through the model, so the next press reaches the empty case
        // offering an ad for three more.
        while (h.GetYiJianPeiXunCount() > 0)
        {
            h.UsePeiXunCount();
        }
        s = TestGame.Play(p, "press FuncUI.PeiXunCLick");
        Assert.Contains("一键培训次数已用完，观看广告可增加3次。", s);
    }

    [Fact]
    public void AssistantRecruitsFiltersAndHiresMonthly()
    {
        Player p = TestGame.NewGame();
        HospitalInfo h = Game.GameDataManager.HospitalInfo();
        // Before a level-up, this button does not turn the assistant on.
        string s = TestGame.Play(p, "press FuncUI.ZhaoPinSetCLick");
        Assert.False(h.IsOpenZHuSHou());
        Game.GameDataManager.HospitalUpLvl();
        // After levelling, one education toggle is flipped, leaving dazhuan unset. The assistant
        // switch is pressed twice and ends on, and the first cell starts a 10-day doctor drive
        // costing 20,000.
        s = TestGame.Play(p, "press FuncUI.ZhaoPinSetCLick", "press ZhaoPinSetUI.TogClick 1", "press ZhaoPinSetUI.IsUseZhuSHouCilck", "press ZhaoPinSetUI.IsUseZhuSHouCilck", "cell ZhaoPinSetUI 0 0");
        Assert.Contains("zhaopinsetui/daydestext: 招聘助手剩余100天", s);
        Assert.Contains("zhaopinsetui/isUsezhushoutog (on)", s);
        Assert.False(h.IsSetZPXueLi(XueLiType.XueLi_dazhuan));
        Assert.Equal(10, Guke().GetZhaoPinInfo(PeoType.PeoType_doctor).Time());
        Assert.Equal("1,480,000", Money());
        TestGame.Play(p, "press ZhaoPinSetUI.BackClick", "press FuncUI.RunClick");
        // Runs at most 40 batches of 100 frames until the monthly assistant report appears,
        // closing any pay-off box met along the way.
        for (int i = 0; i < 40 && !s.Contains("招聘助手本月共收到"); i++)
        {
            s = TestGame.Play(p, "frames 100");
            if (s.Contains("payoffbox/titletext"))
            {
                s = TestGame.Play(p, "press PayOffBox.BtnClickEvent 0");
            }
        }
        Assert.Contains("招聘助手本月共收到", s);
        // By then the assistant has emptied the doctor pool, and no hired doctor has dazhuan
        // education, so the filter applied to its hires.
        Assert.Equal(0, Guke().GetZhaoPinInfo(PeoType.PeoType_doctor).GetCurPeopleCount());
        List<CellDataInfo> staff = DoctorList(Guke());
        Assert.All(staff, c => Assert.NotEqual(XueLiType.XueLi_dazhuan, ((PeopleInfo)c).XueLi));
    }

    [Fact]
    public void RenameTakesTheNewNameAfterTheAd()
    {
        Player p = TestGame.NewGame("仁心");
        // The rename is typed and confirmed, then held behind an ad prompt.
        string s = TestGame.Play(p, "press FuncUI.EditNameClick", "type inputUI/plane/inputNode/InputField 博爱", "press InputUI.BtnClickEvent 0");
        Assert.Contains("观看一段广告后即可修改名称", s);
        // Accepting the ad and waiting 7 seconds applies the new name to the top bar and closes
        // the input box.
        s = TestGame.Play(p, "press PopBox.BtnClickEvent 0", "wait 7");
        Assert.Contains("funcUI/top/hotel: 博爱医院", s);
        Assert.DoesNotContain("inputUI/plane", s);
    }

    [Fact]
    public void SignInPaysOncePerDayAndShowsTheAdMultiplier()
    {
        Player p = TestGame.NewGame();
        string s = TestGame.Play(p, "press FuncUI.SignInClick");
        // The panel shows the ad multiplier next to the ad-boosted amounts.
        Assert.Contains("signinui/adsdestext: 观看广告奖励x20", s);
        Assert.Contains("signinui/moneyNode/value: 金额+ 400,000", s);
        Assert.Contains("signinui/swNode/value: 声望+ 20", s);
        // Clearing the ad toggle takes the plain reward. Funds rise by 20,000 to 1,520,000, which
        // is the shown 400,000 divided by the x20 multiplier.
        s = TestGame.Play(p, "toggle signinui/isSelAdsNode false", "press SignInUI.IsSelPlayAds false", "press SignInUI.SureClick");
        Assert.Equal("1,520,000", Money());
        Assert.Equal(25, Game.GameDataManager.Prestige());
        // A second press on the same day opens no sign-in panel.
        s = TestGame.Play(p, "press FuncUI.SignInClick");
        Assert.DoesNotContain("signinui/", s);
    }

    [Fact]
    public void RatingViewShowsReachedLevelsAndNextTerms()
    {
        Player p = TestGame.NewGame();
        string s = TestGame.Play(p, "press FuncUI.UpLvlClick");
        Assert.Contains("pingjiui/cellsRootNode/lvl1/term1/text: 开设内科", s);
        // Before any level-up, level 2 shows dashes in place of its terms.
        Assert.Contains("pingjiui/cellsRootNode/lvl2/term0/text: ------", s);
        Game.GameDataManager.HospitalUpLvl();
        // Records level 1 as reached on day 297. With 30-day months, 9 full months are 270 days
        // plus 27, so the panel reads 1年10月27日.
        Game.GameDataManager.HospitalInfo().AddPingJiRecord2(1, 297);
        // The panel is closed and reopened so it redraws from the new level and record.
        s = TestGame.Play(p, "press PingJiUI.BackClick", "press FuncUI.UpLvlClick");
        Assert.Contains("pingjiui/hosptialLvlText: 一级丙等", s);
        Assert.Contains("pingjiui/cellsRootNode/lvl1/finish: 1年10月27日达成（第297天）", s);
        Assert.Contains("pingjiui/cellsRootNode/lvl2/term2/text: 外科达到Lv.5", s);
        Assert.Contains("pingjiui/cellsRootNode/lvl3/finish: 未达成", s);
    }
}
