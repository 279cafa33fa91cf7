/*
 * Reads and writes a plain-text list of stops for a kinematic file. Each non-blank line holds a
 * name, a start time of day and an end time of day. Load_RSPFile anchors these to the observation
 * date, and OutputRSPFile writes only the times of day back out. A time earlier than the
 * observation start is moved to the next day, so a session that crosses midnight reads back in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GPSData;

namespace MELROTOR.Code
{
    /// <summary>
    /// RSP文件：动态文件的停站信息，一行一个停站：点名、开始与结束时刻（观测当天的GPS时，时:分:秒）。
    /// 早于观测开始时刻的时刻属于次日
    /// </summary>
    public static class RinexDecoder
    {
        /// <summary>
        /// Writes hours, minutes, seconds and tenths, e.g. 01:02:03.4; a TimeSpan custom format
        /// needs its separators escaped.
        /// </summary>
        const string TimeFormat = @"hh\:mm\:ss\.f";

        public static List<OneKinematic> Load_RSPFile(string path, DateTime obsStart)
        {
            List<OneKinematic> list = new List<OneKinematic>();
            foreach (string line in File.ReadAllLines(path))
            {
                // Splitting on null with RemoveEmptyEntries splits on any run of whitespace, so
                // tabs and repeated spaces between fields are accepted; a whitespace-only line
                // yields no fields and is skipped.
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                if (f.Length != 3)
                    throw new FormatException(path + ": \"" + line + "\" is not a stop (name, start, end)");
                // Example: with obsStart 23:50:00, a start of 00:10:00 lands before obsStart on
                // the same date, so it moves to the next day. A start up to one second before
                // obsStart stays on the same day.
                DateTime start = obsStart.Date + TimeSpan.Parse(f[1], CultureInfo.InvariantCulture);
                if (start < obsStart.AddSeconds(-1))
                    start = start.AddDays(1);
                // The end is anchored to the start's date after any roll-over, and an end earlier
                // than the start is taken to cross midnight.
                DateTime end = start.Date + TimeSpan.Parse(f[2], CultureInfo.InvariantCulture);
                if (end < start)
                    end = end.AddDays(1);
                OneKinematic k = new OneKinematic { markername = f[0] };
                k.starttime.datetime = start;
                k.endtime.datetime = end;
                list.Add(k);
            }
            list.Sort();
            return list;
        }

        public static bool OutputRSPFile(string path, List<OneKinematic> info)
        {
            try
            {
                // Opening with false overwrites the file. Names are padded to 12 characters before
                // the two times, and any failure while opening or writing returns false instead of
                // throwing.
                using (StreamWriter sw = new StreamWriter(path, false))
                    foreach (OneKinematic k in info)
                        sw.WriteLine(k.markername.PadRight(12) + k.starttime.datetime.TimeOfDay.ToString(TimeFormat, CultureInfo.InvariantCulture)
                            + "  " + k.endtime.datetime.TimeOfDay.ToString(TimeFormat, CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
