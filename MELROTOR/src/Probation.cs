/*
 * Holds the trial-period date rules: ConvertToDatetime turns a GPS week and second into a
 * DateTime, Rather_after sets the trial end, and Rather checks a day against an end stored as year
 * and day of year.
 */
using System;
using GPSData;

namespace MELROTOR
{
    /// <summary>
    /// 海外版的试用期。基线解算（frmWorkSpace.btSolveBaseline_Click）第一次用Hi.bin时写入试用截止日期的年与年积日，
    /// 以后每次用Rather判断是否仍在试用期内。
    /// </summary>
    public static class Probation
    {
        /// <summary>试用天数</summary>
        const int TrialDays = 30;

        /// <summary>GPS周与周内秒转为日期时间</summary>
        public static DateTime ConvertToDatetime(int week, double sec)
        {
            return new GPStime(week, sec).datetime;
        }

        /// <summary>试用截止日期：从现在与数据时间中较晚的那一天起TrialDays天</summary>
        public static void Rather_after(DateTime now, DateTime sampleTime, out DateTime endTime)
        {
            // Time of day is dropped, so a data time late in a day and an early one on that same
            // day give the same end.
            endTime = (now > sampleTime ? now : sampleTime).Date.AddDays(TrialDays);
        }

        /// <summary>now是否还没有过截止日期（year年的第day天）</summary>
        public static bool Rather(int year, int day, DateTime now)
        {
            // Day 1 maps to January 1, and the end day itself still counts as inside the trial.
            return now.Date <= new DateTime(year, 1, 1).AddDays(day - 1);
        }
    }
}
