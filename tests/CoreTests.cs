/*
 * Unit tests that drive the game's model classes directly, with no screens. They cover an event's
 * Step and Update cycle and the XML round trip of GameEventManager, the day-to-date arithmetic of
 * GlobaleData, and a person's aging through DailySettlement until they retire from a department
 * loaded from XML. They also cover the exam after training, a recruitment pool filled over its
 * drive, and money text grouping. Each test builds its own objects, and the one helper turns an
 * XML string into the root element that the Open methods read.
 */
using System.Collections.Generic;
using System.Xml;
using Xunit;

/// <summary>
/// Core rules of issue 3: events, the game calendar, staff aging and exams, recruitment drives and
/// money text.
/// </summary>
public class CoreTests
{
    /// <summary>
    /// Minimal event that counts how often its Update runs and always reports true. This lets the
    /// tests see on which days Step hands control to Update. Its type is set to event_payoff.
    /// </summary>
    class CountEvent : GameEvent
    {
        public int runs;
        public CountEvent(int beginTime) : base(beginTime) { EventType = GameEventType.event_payoff; }
        /// <summary>
        /// The base Update runs before the count goes up, so whatever the base does on that day
        /// still happens.
        /// </summary>
        public override bool Update(int day)
        {
            base.Update(day);
            runs++;
            return true;
        }
    }

    /// <summary>
    /// Loads the text into a new document and returns its root element, the form the Open methods
    /// take. Malformed XML makes LoadXml throw an XmlException, which fails the test.
    /// </summary>
    static XmlElement Parse(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc.DocumentElement;
    }

    [Fact]
    public void EventRunsFromItsDayAndRoundTripsThroughSaveAndOpen()
    {
        // With begin day 31, Step(30) comes before it and runs nothing. Step(31) and Step(32) each
        // run Update, so runs ends at 2.
        CountEvent ev = new CountEvent(31);
        Assert.False(ev.Step(30));
        Assert.True(ev.Step(31));
        Assert.True(ev.Step(32)); // not done yet: fires again
        Assert.Equal(2, ev.runs);

        // Two events of different types are saved, reopened into a second manager and saved again.
        // Equal text shows that Open and Save keep every attribute. The asserted attributes show
        // that PayoffEvent saves as type 1 with priority 10 and NextDayEvent as type 3 with
        // priority 0.
        GameEventManager m = new GameEventManager();
        m.AddGameEvent(new PayoffEvent(60));
        m.AddGameEvent(new NextDayEvent(45));
        string saved = m.Save();
        GameEventManager m2 = new GameEventManager();
        m2.Open(Parse(saved));
        Assert.Equal(saved, m2.Save());
        Assert.Contains("type=\"1\" begintime=\"60\" priority=\"10\"", saved);
        Assert.Contains("type=\"3\" begintime=\"45\" priority=\"0\"", saved);
    }

    [Fact]
    public void CalendarHas30DayMonthsAnd12MonthYears()
    {
        // Months have 30 days, so day 31 is year 1, month 2, day 1. Day 361 comes right after
        // twelve such months, giving year 2, month 1, day 1. Day 45 lies in month 2, whose last
        // day is 60. Day 0 still yields day 1.
        TimeInfo t = GlobaleData.GetTimeInfo(31);
        Assert.Equal((1, 2, 1, 31), (t.year, t.month, t.day, t.totalDay));
        t = GlobaleData.GetTimeInfo(361);
        Assert.Equal((2, 1, 1), (t.year, t.month, t.day));
        Assert.Equal(60, GlobaleData.GetTimeMonthEnd(GlobaleData.GetTimeInfo(45)));
        Assert.Equal(1, GlobaleData.GetTimeInfo(0).day);
        // day 1 is Monday: days 6 and 7 are the weekend
        Assert.False(GlobaleData.IsWeekend(GlobaleData.GetTimeInfo(5)));
        Assert.True(GlobaleData.IsWeekend(GlobaleData.GetTimeInfo(6)));
        Assert.True(GlobaleData.IsWeekend(GlobaleData.GetTimeInfo(7)));
        Assert.False(GlobaleData.IsWeekend(GlobaleData.GetTimeInfo(8)));
    }

    [Fact]
    public void StaffAgeWithGameYearsIntoRetirement()
    {
        // 360 daily settlements are one game year and raise Age by exactly one. The loop then
        // settles until Age is 25 past the GetTuiXiuAge value for this person's Sex, well beyond
        // that threshold.
        PeopleInfo peo = new PeopleInfo(PeoType.PeoType_doctor);
        int age = peo.Age;
        for (int i = 0; i < 360; i++)
        {
            peo.DailySettlement();
        }
        Assert.Equal(age + 1, peo.Age);
        while (peo.Age < GlobaleData.GetTuiXiuAge(peo.Sex) + 25)
        {
            peo.DailySettlement();
        }

        // put the person on a department's staff through its save format, then retire them
        string xml = string.Format("<keshiinfo type=\"0\" isopen=\"1\" level=\"0\" monthJiezhenpeonum=\"0\" docterpxtime=\"0\" nursepxtime=\"0\" upgradetime=\"0\" monthincome=\"0\"><jiezhenlv></jiezhenlv><doctor>{0}</doctor><nurse></nurse><zhaopinlist></zhaopinlist></keshiinfo>", peo.Save());
        // The department XML holds peo.Save() as its only doctor, with empty nurse and recruitment
        // lists. Open loads it into a fresh guke department, and TuiXiuEvent moves that doctor
        // into the given list, which leaves the department with no doctors.
        KeShiCellInfo keshi = new KeShiCellInfo(KeShiType.KeShiType_guke);
        keshi.Open(Parse(xml));
        List<PeopleInfo> tuixiu = new List<PeopleInfo>();
        keshi.TuiXiuEvent(tuixiu);
        Assert.Single(tuixiu);
        Assert.Equal(peo.GetName(), tuixiu[0].GetName());
        Assert.Equal(0, keshi.GetDoctorSize());
    }

    [Fact]
    public void PassedExamRaisesRankOncePerYear()
    {
        // Ten FinishPeiXun calls bring KaoShiYu to 100. The first IsCanJiaKaoShi then sets both
        // flags and raises ZhiCheng by one. A second call on the same day sets canjia to false and
        // keeps the rank.
        PeopleInfo peo = new PeopleInfo(PeoType.PeoType_nurse);
        KeShiCellInfo keshi = new KeShiCellInfo(KeShiType.KeShiType_guke);
        for (int i = 0; i < 10; i++)
        {
            peo.FinishPeiXun(keshi);
        }
        Assert.Equal(100, peo.KaoShiYu());
        int rank = peo.ZhiCheng;
        bool canjia = false, pass = false;
        peo.IsCanJiaKaoShi(ref canjia, ref pass);
        Assert.True(canjia && pass);
        Assert.Equal(rank + 1, peo.ZhiCheng);
        peo.IsCanJiaKaoShi(ref canjia, ref pass);
        Assert.False(canjia);
        Assert.Equal(rank + 1, peo.ZhiCheng);
    }

    [Fact]
    public void DriveFillsThePoolWithApplicants()
    {
        // A new department's nurse pool starts empty. BeginZhaoPin sets its timer to
        // GetContinueTime, and DailySettlement counts it down to zero. The pool then holds
        // GetZhaopinSaveCount applicants, and every one of them is a nurse.
        KeShiCellInfo keshi = new KeShiCellInfo(KeShiType.KeShiType_guke);
        ZhaoPinInfo pool = keshi.GetZhaoPinInfo(PeoType.PeoType_nurse);
        Assert.False(pool.IsHaveData());
        keshi.BeginZhaoPin(pool);
        Assert.Equal(ZhaoPinInfo.GetContinueTime(), pool.Time());
        while (0 < pool.Time())
        {
            pool.DailySettlement(keshi);
        }
        Assert.Equal(ZhaoPinInfo.GetZhaopinSaveCount(), pool.GetCurPeopleCount());
        List<CellDataInfo> list = new List<CellDataInfo>();
        pool.GetZhaoPingList(list);
        Assert.All(list, p => Assert.Equal(PeoType.PeoType_nurse, ((PeopleInfo)p).PeoType));
    }

    [Fact]
    public void MoneyIsGroupedByThousands()
    {
        // Digits are grouped in threes from the right. A minus sign stays in front, text under
        // 1,000 is unchanged, and the BigInteger overload groups a 20-digit value that a long
        // cannot hold.
        Assert.Equal("1,234,567", GlobaleData.MoneySplit(1234567L));
        Assert.Equal("-1,000", GlobaleData.MoneySplit(-1000L));
        Assert.Equal("999", GlobaleData.MoneySplit("999"));
        Assert.Equal("12,345,678,901,234,567,890", GlobaleData.MoneySplit(new BigInteger2.BigInteger("12345678901234567890", 10)));
    }
}
