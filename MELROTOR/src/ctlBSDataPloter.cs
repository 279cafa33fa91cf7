/*
 * Draws the data chart for a baseline by reading the epochs of both end files. For each satellite
 * seen in both files, it keeps only the time pieces where both observe it inside the overlap of
 * the two files' time spans. The overlap and interval are written to the baseline's SatetrackList,
 * then the base class draws the rows.
 */
using System;
using System.Collections.Generic;
using GPSData;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 基线数据时域分布图：两端文件在共同时段内都观测到的卫星弧段，画法与ctlDataPloter相同
    /// </summary>
    public class ctlBSDataPloter : ctlDataPloter
    {
        /// <summary>
        /// Hides the base field, so the base ShowDat and this one read different fields; which
        /// ShowDat runs depends on the static type of the reference used.
        /// </summary>
        public new BaseLine file;

        /// <summary>读出两端文件的历元，画出共同弧段；基线的SatetrackList取得共同时段与较大的间隔</summary>
        public new void ShowDat()
        {
            double i1, i2;
            GPStime s1, e1, s2, e2;
            SortedList<int, List<double[]>> a = ReadArcs(file.RefObsfile, out i1, out s1, out e1);
            SortedList<int, List<double[]>> b = ReadArcs(file.MovObsfile, out i2, out s2, out e2);
            // The overlap takes the later start and the earlier end; if the files don't overlap,
            // end precedes start and no piece survives the lo <= hi test.
            GPStime start = s1.CompareTo(s2) > 0 ? s1 : s2, end = e1.CompareTo(e2) < 0 ? e1 : e2;
            SortedList<int, List<double[]>> common = new SortedList<int, List<double[]>>();
            foreach (KeyValuePair<int, List<double[]>> kv in a)
            {
                List<double[]> other;
                if (!b.TryGetValue(kv.Key, out other))
                    continue;
                List<double[]> both = new List<double[]>();
                foreach (double[] x in kv.Value)
                    foreach (double[] y in other)
                    {
                        // Every arc of one file is tested against every arc of the other. Example:
                        // arcs 100–500 and 300–800 inside a window of 0–400 give the piece
                        // 300–400.
                        double lo = Math.Max(Math.Max(x[0], y[0]), Seconds(start)), hi = Math.Min(Math.Min(x[1], y[1]), Seconds(end));
                        if (lo <= hi)
                            both.Add(new[] { lo, hi });
                    }
                if (both.Count > 0)
                    common.Add(kv.Key, both);
            }
            if (file.SatetrackList == null)
                file.SatetrackList = new SateTrackList();
            file.SatetrackList.StartTime = start.Clone();
            file.SatetrackList.EndTime = end.Clone();
            // The coarser of the two sampling intervals is kept for the baseline.
            file.SatetrackList.Interval = Math.Max(i1, i2);
            SetSlaves(common, start, end);
        }
    }
}
