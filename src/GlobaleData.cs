/*
 * Formats money with thousands separators, converts the 1-based game day count into a calendar of
 * 30-day months, 12-month years and 7-day weeks, and supplies line, parabola and
 * normal-distribution helpers. It also returns UI colors and fixed game numbers. Nothing here
 * holds state; only the random helpers touch the shared engine random generator.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Global game constants and helpers: money text, the game calendar, curves and random draws.
/// Calendar: game day 1 is year 1, month 1, day 1; months have 30 days and years 12 months.
/// Week: weekDay = (day - 1) % 7, so day 1 is weekDay 0 = Monday and weekDay 5 and 6 are
/// Saturday and Sunday (LgManager.GetWeekName(0) must be Monday).
/// </summary>
public static class GlobaleData
{
    /// <summary>
    /// 30 × 12 gives a 360-day year, the same span PeopleInfo counts before a person ages by one
    /// year.
    /// </summary>
    private const int DayOfMonth = 30;
    private const int MonthOfYear = 12;

    #region 金钱

    public static string MoneySplit(long money)
    {
        return MoneySplit(money.ToString());
    }

    public static string MoneySplit(BigInteger2.BigInteger money)
    {
        return MoneySplit(money.ToString());
    }

    //数字每三位加逗号，例如 -1234567 => -1,234,567
    public static string MoneySplit(string money)
    {
        // The sign is split off so that only digits are counted; otherwise "-123" has length 4 and
        // would come out as "-,123".
        string sign = string.Empty;
        string digits = money;
        if (digits.StartsWith("-"))
        {
            sign = "-";
            digits = digits.Substring(1);
        }
        StringBuilder sb = new StringBuilder();
        int len = digits.Length;
        for (int i = 0; i < len; i++)
        {
            // A comma goes before digit i when the digits left, len - i, are a multiple of three:
            // for "1234567" (len 7) that happens at i = 1 (6 left) and i = 4 (3 left), giving
            // 1,234,567.
            if (0 < i && (len - i) % 3 == 0)
            {
                sb.Append(',');
            }
            sb.Append(digits[i]);
        }
        return sign + sb.ToString();
    }

    #endregion

    #region 时间

    /// <summary>
    /// Game day (totalDay, 1-based) to year, month, day and weekday. Day 0 (no record) reads as
    /// the first day but keeps totalDay 0.
    /// </summary>
    public static TimeInfo GetTimeInfo(int day)
    {
        // Clamping makes day 0 or below read as the first day. Day 361 gives d0 = 360, so year 2,
        // month 1, day 1 and weekDay 360 % 7 = 3.
        int d0 = Math.Max(0, day - 1);
        TimeInfo info = new TimeInfo();
        info.totalDay = day;
        info.year = d0 / (DayOfMonth * MonthOfYear) + 1;
        info.month = d0 / DayOfMonth % MonthOfYear + 1;
        info.day = d0 % DayOfMonth + 1;
        info.weekDay = d0 % 7;
        return info;
    }

    //本月最后一天的 totalDay
    public static int GetTimeMonthEnd(TimeInfo t)
    {
        // Step back to day 0 of the month, then forward 30 days. totalDay 45 is month 2, day 15,
        // so 45 - 15 + 30 = 60.
        return t.totalDay - t.day + DayOfMonth;
    }

    //周六、周日
    public static bool IsWeekend(TimeInfo t)
    {
        return t.weekDay == 5 || t.weekDay == 6;
    }

    //秒数转成 时:分:秒
    public static string TimeToStr(int seconds)
    {
        // Hours do not wrap at 24: 90061 seconds gives "25:01:01".
        int h = seconds / 3600;
        int m = seconds % 3600 / 60;
        int s = seconds % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
    }

    #endregion

    #region 函数

    //过 (x0,y0) (x1,y1) 的直线，不做截断
    public static float LinearFunc(float x0, float x1, float y0, float y1, float x)
    {
        // Equal x values would divide by zero, so y0 is returned.
        if (x1 == x0)
        {
            return y0;
        }
        // Points outside [x0, x1] are extrapolated: with (0,0) and (10,100), x = 15 gives 150.
        return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
    }

    //开口向下的抛物线：x0、x1 处为 yEdge，中点处为 yPeak
    public static float ParabolaFunc(float x0, float x1, float yEdge, float yPeak, float x)
    {
        float mid = (x0 + x1) * 0.5f;
        float half = (x1 - x0) * 0.5f;
        if (half == 0)
        {
            return yPeak;
        }
        // t is -1 at x0, 0 at the midpoint and 1 at x1. With x0 = 0, x1 = 10, yEdge = 0 and yPeak
        // = 100, x = 15 gives t = 2 and -300, because nothing is clamped.
        float t = (x - mid) / half;
        return yPeak - (yPeak - yEdge) * t * t;
    }

    //正态分布随机数 (Box-Muller)
    public static float NormalRand(float mean, float sigma)
    {
        // The float form of Random.Range can return either end, so 1 - u lies in [0, 1]. The 1e-7
        // floor keeps Log away from zero.
        float u1 = Math.Max(1e-7f, 1f - UnityEngine.Random.Range(0f, 1f));
        float u2 = UnityEngine.Random.Range(0f, 1f);
        // z is a standard normal draw, which sigma scales and mean shifts.
        double z = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
        return (float)(mean + sigma * z);
    }

    //固定种子之后，用当前时间重新设置随机种子
    public static void ResetRandSeed()
    {
        // Masking to 31 bits keeps the tick count non-negative after the cast to int.
        UnityEngine.Random.InitState((int)(DateTime.Now.Ticks & 0x7fffffff));
    }

    #endregion

    #region 界面颜色

    public static Color GetUIColor(UIColor type)
    {
        switch (type)
        {
            case UIColor.UIColor_bg:
                return new Color(0.16f, 0.2f, 0.25f, 1f);
            case UIColor.UIColor_cell:
                return new Color(0.24f, 0.29f, 0.35f, 1f);
            case UIColor.UIColor_baise:
                return new Color(1f, 1f, 1f, 1f);
            case UIColor.UIColor_context:
                return new Color(0.2f, 0.2f, 0.2f, 1f);
            case UIColor.UIColor_red:
                return new Color(0.9f, 0.2f, 0.2f, 1f);
            case UIColor.UIColor_huise:
                return new Color(0.6f, 0.6f, 0.6f, 1f);
            case UIColor.UIColor_jinse:
                return new Color(1f, 0.8f, 0.2f, 1f);
        }
        // Any type not listed above falls back to white.
        return new Color(1f, 1f, 1f, 1f);
    }

    #endregion

    #region 游戏数值

    public static int MaxHospitalLvl()
    {
        return 10;
    }

    //医生职称数（住院、主治、副主任、主任）
    public static int MaxDoctorLvl()
    {
        // PeopleInfo lets a doctor sit another exam while ZhiCheng is below this value minus one,
        // so doctor ranks run 0 to 3.
        return 4;
    }

    //护士职称数（护士、护师、主管护师、副主任护师、主任护师）
    public static int MaxNurseLvl()
    {
        return 5;
    }

    //退休年龄：男 60，女 55
    public static int GetTuiXiuAge(bool isMale)
    {
        return isMale ? 60 : 55;
    }

    //月净利润超过此值才交税
    public static long ShuiShouLimit()
    {
        return 1000000;
    }

    //税率（百分比）
    public static float ShuiShouRate()
    {
        return 10f;
    }

    //看一次广告增加的一键培训次数
    public static int GetSingleAddYiJianPeiXunCount()
    {
        return 3;
    }

    #endregion

    #region 其它

    public static string GetQQString()
    {
        return "YOUR_QQ_GROUP";
    }

    public static string GetGameVersion()
    {
        return "1.0.0";
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    //显示给玩家的钥匙：原样显示序号，不做编码
    public static string GetKeyString(int keyIndex)
    {
        return keyIndex.ToString();
    }

    //去广告激活码校验：没有任何密钥，不接受任何激活码
    public static bool IsVaildCDK(int keyIndex, string code)
    {
        return false;
    }

    #endregion
}
