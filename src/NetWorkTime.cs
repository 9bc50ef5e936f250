/*
 * Reads the current time from the Date header of HTTP responses. InitTime starts one coroutine per
 * URL in timeUrls. The first response whose header parses sets loginTime and records
 * Time.realtimeSinceStartup, and later time queries add the real time elapsed since then to that
 * base. Each outcome goes to OnNetWorkTimeDelEvent, which fires the subscribed callback once: with
 * success, or with failure only after every URL has failed. It then clears the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class NetWorkTime : MonoBehaviour
{
    /// <summary>
    /// Receives the outcome of a round. It is set to null after it fires, so it must be assigned
    /// again before another InitTime if the caller wants to be notified again.
    /// </summary>
    public NetWorkTimeDel onNetWorkTimeDelCallBack;

    /// <summary>
    /// Counts the failed requests in the current round and is compared against timeUrls.Length to
    /// detect that all of them failed.
    /// </summary>
    private int curReqCount;

    private string[] timeUrls = new string[]
    {
        "https://www.baidu.com",
        "https://blog.csdn.net",
        "https://www.jianshu.com",
        "https://github.com"
    };

    private DateTime loginTime = DateTime.MinValue;

    private bool isGetTime = false;

    private float gamebegintime;

    public void Init()
    {

    }

    public void InitTime()
    {
        // Resetting the count lets a new round report total failure again. The requests run at the
        // same time, so their results can arrive in any order.
        curReqCount = 0;
        for (int i = 0, iMax = timeUrls.Length; i < iMax; i++)
        {
            StartCoroutine(GetNetworkTime(timeUrls[i]));
        }
    }

    IEnumerator GetNetworkTime(string url)
    {
        UnityWebRequest req = new UnityWebRequest(url);
        // Timeout in seconds. A request that exceeds it ends in the error branch and counts as one
        // failure.
        req.timeout = 3;

        yield return req.SendWebRequest();

        if (!req.isHttpError && !req.isNetworkError)
        {
            Dictionary<string, string> resHeaders = req.GetResponseHeaders();
            string key = "DATE";
            string value = null;
            if (resHeaders != null && resHeaders.ContainsKey(key))
            {
                resHeaders.TryGetValue(key, out value);
            }

            if (value == null)
            {
                Debug.Log("DATE is null");
                yield return null;
                OnNetWorkTimeDelEvent(-1);
            }
            else
            {
                DateTime dt = GMT2Local(value);

                string log = string.Format("url:{0} ; gmtdate:{1} ; beijin:{2}", url, value, GMT2Local(value));
                Debug.Log(log);
                yield return null;

                // GMT2Local returns DateTime.MinValue when parsing fails, so that value is treated
                // as a failure.
                if (DateTime.Compare(dt, DateTime.MinValue) == 0)
                {
                    OnNetWorkTimeDelEvent(-1);
                }
                else
                {
                    // Only the first successful response sets the base time. A later success still
                    // reports success, but by then the callback has already been cleared and
                    // nothing is notified.
                    if (!isGetTime)
                    {
                        isGetTime = true;
                        loginTime = dt;
                        gamebegintime = Time.realtimeSinceStartup;
                    }
                    OnNetWorkTimeDelEvent(0);
                }
            }
        }
        else
        {
            Debug.Log("server time orror : " + req.error);
            yield return null;
            OnNetWorkTimeDelEvent(-1);
        }
        req.Dispose();
    }

    /// <summary>
    /// 根据GMT时间得到年月日时分秒
    /// </summary>
    /// <param name="gmt">GMT格式时间</param>
    /// <returns>年月日时分秒</returns>
    public DateTime GMT2Local(string gmt)
    {
        DateTime dt = DateTime.MinValue;
        try
        {
            string pattern = String.Empty;
            // A '+0' offset removes any GMT text and selects the zzz pattern. The second check
            // therefore only matches strings without that offset. A string with neither falls back
            // to Convert.ToDateTime.
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", String.Empty);
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            if (pattern != String.Empty)
            {
                // AdjustToUniversal yields UTC, and AddHours(8) then moves it to a fixed UTC+8
                // clock whatever the device zone is. For example, a header time of 16:00 GMT
                // becomes 00:00 of the following day.
                dt = DateTime.ParseExact(gmt,
                    pattern,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal).AddHours(8);

                Debug.Log("~~~~cur time  " + dt.ToString());
            }
            else
            {
                dt = Convert.ToDateTime(gmt);
                Debug.LogError("pattern == null!");
            }
        }
        catch
        {
            // Any parse exception is swallowed and logged, which leaves dt at DateTime.MinValue
            // for the caller to detect.
            Debug.LogError("GMT2Local catch");
        }
        return dt;
    }


    void OnNetWorkTimeDelEvent(int nCode)
    {
        // A success clears the callback without touching curReqCount, so any later failures in the
        // same round find no callback to notify.
        if (nCode == 0)
        {
            if (onNetWorkTimeDelCallBack != null)
            {
                Debug.Log("获取时间成功 ");
                onNetWorkTimeDelCallBack(TimeState.state_success);
            }
            onNetWorkTimeDelCallBack = null;
        }
        else
        {
            curReqCount += 1;
            int curmaxreq = timeUrls.Length;
            string nextLog = string.Format("{0}/{1}", curReqCount, curmaxreq);
            // With four URLs, the fourth failure fires state_fail. Earlier failures only log a
            // count such as 2/4.
            if (curReqCount == timeUrls.Length)
            {
                if (onNetWorkTimeDelCallBack != null)
                {
                    onNetWorkTimeDelCallBack(TimeState.state_fail);
                }
                onNetWorkTimeDelCallBack = null;
                Debug.Log("全部失败 : " + nextLog);
            }
            else
            {
                Debug.Log("失败次数 : " + nextLog);
            }
        }
    }

    /// <summary>
    /// Returns midnight of the current network date shifted by the given number of days; day -1
    /// gives the previous date.
    /// </summary>
    public DateTime GetDay(int day = 0)
    {
        DateTime dt = GetCurrentTime();
        dt = dt.AddDays(day);
        return dt.Date;
    }

    //获取当前的时间
    public DateTime GetCurrentTime()
    {
        //历史登录时间+经历时间
        DateTime dateTime = loginTime;
        // Before any success, loginTime is DateTime.MinValue and gamebegintime is 0, so the result
        // is just MinValue plus the seconds since startup. Example: a base T captured at 12.5 s
        // and read at 72.5 s gives T plus 60 s.
        dateTime = dateTime.AddSeconds(Time.realtimeSinceStartup - gamebegintime);
        return dateTime;
    }


    public void CompareGameTime()
    {
        string key = "SavedAfterDayTime";
        // When nothing is stored, a fixed default string is used. Convert.ToDateTime reads the
        // string with the current culture's format.
        string valueStr = PlayerPrefs.GetString(key, "11/30/2018 00:00:00 AM");
        DateTime secondTime = System.Convert.ToDateTime(valueStr);

        int result = System.DateTime.Compare(GetDay(), secondTime.Date);
    }





}
