/*
 * Holds a calendar date in which every month ends on day 30.
 */
using UnityEngine;

public struct TimeInfo
{

    public  int totalDay;
    public int year;
    public int month;
    public int day;
    public int weekDay;
    public  bool IsMonthEnd()
    {
        return day == 30;
    }
}
