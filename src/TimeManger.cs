/*
 * Supplies time helpers for offline rewards and countdown text. OnResetOfflineTime saves a seconds
 * stamp, which DateStringFromNow later parses to measure the time away. That gap is capped at one
 * day, and OnChangeMoney turns it, with the saved income per unit, into a reward whose per-minute
 * rate drops the longer the absence. OnDaoJiShi and parseTimeSeconds format remaining seconds as
 * clock text.
 */
using System;
using System.Numerics;
using UnityEngine;

/// <summary>
/// 时间管理
/// </summary>
public static class TimeManger
{
    /// <summary>
    /// 重设刷新时间用于计时
    /// </summary>
    public static void OnResetOfflineTime()
    {
        //取到当时的时间戳
        var timeSpan = DateTime.Now - DateTime.SpecifyKind(DateTime.Parse("1970/1/1"), DateTimeKind.Utc);
        // Subtracting DateTimes ignores Kind, so local DateTime.Now minus this epoch counts local
        // wall-clock seconds; 300 more are then added.
        long totalSeconds = (long)timeSpan.TotalSeconds + 300;
        PlayerPrefs.SetString(DataEvents.Data_player_offline_time, totalSeconds.ToString());
    }
    /// <summary>
    /// 此时此刻的时间
    /// </summary>
    public static long OnAtGameTime()
    {
        // Uses the same formula as OnResetOfflineTime, so the result compares directly with the
        // stored stamp.
        var timeSpan = DateTime.Now - DateTime.SpecifyKind(DateTime.Parse("1970/1/1"), DateTimeKind.Utc);
        long totalSeconds = (long)timeSpan.TotalSeconds + 300;
        return totalSeconds;
    }
    /// <summary>
    /// 刷新活动时间
    /// </summary>
    /// <returns></returns>
    public static long OnGetActionTime()
    {
        //取到当天的时间戳
        var timeSpan = DateTime.Now.Date - DateTime.SpecifyKind(DateTime.Parse("1970/1/1"), DateTimeKind.Utc);
        // Local midnight of today, in seconds since the same epoch, changes only when the date
        // changes.
        return (long)timeSpan.TotalSeconds;
    }

    /// <summary>
    /// 计算掉线后获得的收益
    /// </summary>
    public static BigInteger DateStringFromNow(string dt)
    {
        // dt is a seconds string as written by OnResetOfflineTime; it is converted to ticks by
        // appending seven zeros.
        //定义默认时间为UTC时间1970年01月01日00点00分00秒
        DateTime utc = DateTime.SpecifyKind(DateTime.Parse("1970/1/1"), DateTimeKind.Utc);
        //确定数值的精度数值类型
        long lTime = long.Parse(dt + "0000000");
        //C#中的ticks实质上是指单位为1/10000毫秒的整数
        TimeSpan toNow = new TimeSpan(lTime);
        // The saved stamp holds 300 extra seconds, so the gap below is the real time away minus
        // 300. Ten minutes away yields 300 seconds.
        DateTime nowDt = utc.Add(toNow);
        //获取时间差
        var timeSpan = (DateTime.Now) - (nowDt);
        //时差秒数
        int totalSec = (int)timeSpan.TotalSeconds > (86400) ? (86400) : (int)timeSpan.TotalSeconds;
        Debug.Log(totalSec + " <color=red> data_shouyi_money   收益==  </color> " + PlayerPrefs.GetString(DataEvents.Data_shouyi_money));
        // 设置2分钟之内, 没有奖励
        if (totalSec > 120)
        {
            // Reached only when the gap exceeds 120 seconds, after it was capped at 86400. Three
            // hours away gives 10800 - 300 = 10500.
            BigInteger moneyofOffline = BigInteger.Parse(PlayerPrefs.GetString(DataEvents.Data_shouyi_money));
            return OnChangeMoney(totalSec, moneyofOffline);
        }
        // Gaps of 120 seconds or less, including negative ones, pay nothing.
        return BigInteger.Zero;
    }


    /// <summary>
    /// 因为前一个时间段改变了, 所以金币也要变
    /// </summary>
    /// <param name="totalSeconds"></param>
    public static BigInteger OnChangeMoney(int totalSeconds, BigInteger syMoney)
    {
        // Integer division drops partial minutes, so 1439 seconds is 23 minutes.
        int totalMinute = totalSeconds / 60;
        // 获取一个24x60份的时间, 每一份是多少钱
        Debug.Log("<color=red>totalMinute = </color>" + totalMinute);
        totalMinute = totalMinute > 1440 ? 1440 : totalMinute;
        BigInteger money = 0;

        // Bands are paid from the longest downward. Each pays syMoney times the band's seconds
        // times its rate, then drops totalMinute to the band's lower edge so the next test handles
        // the rest. For 150 minutes: 30*60*0.05 = 90, then 60*60*0.1 = 360, then 60*60*0.2 = 720,
        // totalling 1170 times syMoney.
        if (totalMinute > (8 * 60) && totalMinute <= (24 * 60))
        {
            money += syMoney * (int)((totalMinute - (8 * 60)) * 60 * 0.01f);
            totalMinute = 480;
        }
        if (totalMinute > (7 * 60) && totalMinute <= (8 * 60))
        {
            money += syMoney * (int)((totalMinute - (7 * 60)) * 60 * 0.01f);
            totalMinute = 420;
        }
        if (totalMinute > (6 * 60) && totalMinute <= (7 * 60))
        {
            money += syMoney * (int)((totalMinute - (6 * 60)) * 60 * 0.01f);
            totalMinute = 360;
        }
        if (totalMinute > (5 * 60) && totalMinute <= (6 * 60))
        {
            money += syMoney * (int)((totalMinute - (5 * 60)) * 60 * 0.01f);
            totalMinute = 300;
        }
        if (totalMinute > (4 * 60) && totalMinute <= (5 * 60))
        {
            money += syMoney * (int)((totalMinute - (4 * 60)) * 60 * 0.01f);
            totalMinute = 240;
        }
        if (totalMinute > (3 * 60) && totalMinute <= (4 * 60))
        {
            // Hours three to four and two to three pay 0.05 per second, five times the 0.01 of
            // hours four to twenty-four. A full capped day totals 576 + 4*36 + 2*180 + 360 + 720 =
            // 2160 times syMoney.
            money += syMoney * (int)((totalMinute - (3 * 60)) * 60 * 0.05f);
            totalMinute = 180;
        }
        if (totalMinute > (2 * 60) && totalMinute <= (3 * 60))
        {
            money += syMoney * (int)((totalMinute - (2 * 60)) * 60 * 0.05f);
            totalMinute = 120;
        }
        if (totalMinute > (60) && totalMinute <= (2 * 60))
        {
            money += syMoney * (int)((totalMinute - (1 * 60)) * 60 * 0.1f);
            totalMinute = 60;
        }
        if (totalMinute > 0 && totalMinute <= 1 * 60)
        {
            // The first hour has the highest rate: 60 minutes pays 720 times syMoney. Zero minutes
            // pays nothing.
            money += syMoney * (int)(totalMinute * 60 * 0.2f);
        }

        return money;
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="seconds">点击按钮时, 要的时间</param>
    /// <returns></returns>
    public static string OnDaoJiShi(int seconds)
    {
        // The difference is seconds less the time between the two clock reads, and the int cast
        // truncates it, so 90 can yield 89.
        int m_time = (int)(GetLiftTimes(seconds) - GetTimeStamp());
        // A positive remainder gets a leading space and the type 0 format; zero or less gives an
        // empty string.
        if (m_time > 0)
            return " " + parseTimeSeconds(m_time, 0);
        else
            return string.Empty;
    }
    /// <summary>
    /// 返回当前时间戳
    /// </summary>
    /// <returns>The time stamp.</returns>
    public static double GetTimeStamp()
    {
        // This uses UtcNow, unlike the DateTime.Now stamps above, so its values do not line up
        // with the stored offline stamp.
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }

    /// <summary>
    /// 返回特定结束时间戳
    /// </summary>
    /// <returns>The time stamp.</returns>
    public static double GetLiftTimes(int seconds)
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds + seconds;
    }

    public static int GetWeekDay()
    {
        DateTime dt = DateTime.Now;
        // DayOfWeek numbers Sunday as 0 through Saturday as 6.
        return (int)dt.DayOfWeek;
    }

    //根据一秒数转换成  天/小时/分钟/秒 或者 时/分/秒 显示
    public static string parseTimeSeconds(int t, int type)
    {
        string str = "";
        if (t >= 86400)
        {
            int Day = System.Convert.ToInt16(t / 86400);
            int Hour = System.Convert.ToInt16((t % 86400) / 3600);
            int Minute = System.Convert.ToInt16((t % 86400) % 3600 / 60);
            int Second = System.Convert.ToInt16((t % 86400) % 3600 % 60);

            if (type == 0)
            {
                // Type 0 folds days into hours without zero padding: 90061 seconds gives 25:1:1.
                str = Hour + Day * 24 + ":" + Minute + ":" + Second;
            }
            else
            {
                // Seconds are dropped here: 90061 seconds gives 1day1hour1minute.
                str = Day + "day" + Hour + "hour" + Minute + "minute";

            }
        }
        else if (t >= 3600)
        {
            int Hour = System.Convert.ToInt16(t / 3600);
            int Minute = System.Convert.ToInt16((t % 3600) / 60);
            int Second = System.Convert.ToInt16(((t % 3600) % 60));
            if (type == 0)
            {

                // 3661 seconds gives 01:01:01 for type 0, or 1hour1minute otherwise.
                str = Hour.ToString("00") + ":" + Minute.ToString("00") + ":" + Second.ToString("00");
            }
            else
            {
                str = Hour + "hour" + Minute + "minute";
            }
        }
        else if (t >= 60)
        {
            int Minute = System.Convert.ToInt16(t / 60);
            int Second = System.Convert.ToInt16(t % 60);
            // Under an hour, type is ignored: 125 seconds gives 02:05.
            str = Minute.ToString("00") + ":" + Second.ToString("00");

        }
        else
        {
            int Second = System.Convert.ToInt16(t);
            // Under a minute, 7 seconds gives 00:07.
            str = "00:" + Second.ToString("00");
        }
        return str;
    }
}
