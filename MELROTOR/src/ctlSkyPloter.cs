/*
 * Draws the sky plot. DrawCache sets the centre and radius that ToPoint uses, then draws the polar
 * grid and each satellite's full track into the base image. OnPaint marks the satellites of the
 * epoch nearest currentgpstime on top. Because the centre and radius are set only in DrawCache,
 * OnPaint returns while there is no cache. Moving currentgpstime needs only a repaint, not a
 * rebuild of the cached image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GPSData;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 天空图：极坐标网格（圆心天顶，外圈高度角0度，上方为北），各卫星全程的轨迹，
    /// 以及currentgpstime所在历元的卫星位置与PRN
    /// </summary>
    public class ctlSkyPloter : ctlSateTrackPloter
    {
        public GPStime startgpstime = new GPStime();
        public GPStime currentgpstime = new GPStime();
        /// <summary>时间滚动条一格对应的秒数</summary>
        public double interval;

        /// <summary>
        /// Centre and outer radius in pixels, set by DrawCache.
        /// </summary>
        float radius, cx, cy;

        /// <summary>高度角el、方位角az（度）在图上的位置</summary>
        PointF ToPoint(double az, double el)
        {
            // The radius falls linearly from full at 0° to 0 at the zenith, and negative
            // elevations clamp to the rim. Azimuth runs clockwise from north, so x uses sin and y
            // uses minus cos, since screen y grows downward. Example: az 90, el 45 plots half a
            // radius right of centre.
            double r = radius * (90 - Math.Max(0, el)) / 90, a = az * Math.PI / 180;
            return new PointF(cx + (float)(r * Math.Sin(a)), cy - (float)(r * Math.Cos(a)));
        }

        /// <summary>底图：网格与各卫星全程的轨迹</summary>
        protected override void DrawCache(Graphics g)
        {
            g.Clear(BackColor);
            int fh = Font.Height;
            cx = ClientSize.Width / 2f;
            cy = ClientSize.Height / 2f;
            // One font height plus 2 px is left outside the outer circle for the N, E, S, W
            // labels.
            radius = Math.Max(1, Math.Min(cx, cy) - fh - 2);
            using (new UseAntiAlias(g))
            {
                // 高度角圈：0、30、60度，方位线每30度
                for (int el = 0; el < 90; el += 30)
                {
                    float r = radius * (90 - el) / 90;
                    g.DrawEllipse(el == 0 ? Pens.Black : Pens.LightGray, cx - r, cy - r, 2 * r, 2 * r);
                    g.DrawString(el.ToString(), Font, Brushes.Gray, cx + 2, cy - r);
                }
                string[] dirs = { "N", "E", "S", "W" };
                for (int az = 0; az < 360; az += 30)
                {
                    g.DrawLine(Pens.LightGray, new PointF(cx, cy), ToPoint(az, 0));
                    if (az % 90 == 0)
                    {
                        string s = dirs[az / 90];
                        SizeF sz = g.MeasureString(s, Font);
                        double a = az * Math.PI / 180;
                        // The label's centre is placed just beyond the rim along its direction,
                        // then shifted back by half the text size so the text centres on that
                        // point.
                        float x = cx + (float)((radius + sz.Width / 2 + 1) * Math.Sin(a)) - sz.Width / 2;
                        float y = cy - (float)((radius + sz.Height / 2) * Math.Cos(a)) - sz.Height / 2;
                        g.DrawString(s, Font, Brushes.Black, x, y);
                    }
                }
                if (data == null)
                    return;
                // 轨迹：同一卫星相邻两历元相隔不超过1.5个间隔时连线
                double gap = 1.5 * Math.Max(1, data.Interval);
                Dictionary<string, OneSateTrack> last = new Dictionary<string, OneSateTrack>();
                Dictionary<string, GPStime> lastTime = new Dictionary<string, GPStime>();
                foreach (OneEpochSateTrack ep in data.datas)
                    foreach (OneSateTrack s in ep.Sates)
                    {
                        OneSateTrack p;
                        // A segment needs both ends at or above the horizon and a step within 1.5
                        // intervals. Samples below the horizon still become the previous point, so
                        // no segment crosses the horizon. The translucent 2 px pen keeps tracks
                        // behind the epoch markers.
                        if (last.TryGetValue(s.Prn, out p) && ep.Time - lastTime[s.Prn] <= gap && p.Elevation >= 0 && s.Elevation >= 0)
                            using (Pen pen = new Pen(Color.FromArgb(90, SysColor(s.Prn)), 2))
                                g.DrawLine(pen, ToPoint(p.Azimuth, p.Elevation), ToPoint(s.Azimuth, s.Elevation));
                        last[s.Prn] = s;
                        lastTime[s.Prn] = ep.Time;
                    }
            }
        }

        /// <summary>离currentgpstime最近的历元</summary>
        OneEpochSateTrack CurrentEpoch()
        {
            // A linear scan for the smallest time difference; on a tie the earlier epoch wins
            // because the test is strictly less.
            if (data == null || currentgpstime == null)
                return null;
            OneEpochSateTrack best = null;
            foreach (OneEpochSateTrack ep in data.datas)
                if (best == null || Math.Abs(ep.Time - currentgpstime) < Math.Abs(best.Time - currentgpstime))
                    best = ep;
            return best;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (cache == null)
                return;
            Graphics g = e.Graphics;
            OneEpochSateTrack ep = CurrentEpoch();
            if (ep == null)
                return;
            using (new UseAntiAlias(g))
                foreach (OneSateTrack s in ep.Sates)
                {
                    // Satellites below the horizon are not marked, matching the clamp in ToPoint.
                    if (s.Elevation < 0)
                        continue;
                    PointF p = ToPoint(s.Azimuth, s.Elevation);
                    using (Brush b = new SolidBrush(SysColor(s.Prn)))
                        g.FillEllipse(b, p.X - 5, p.Y - 5, 10, 10);
                    g.DrawString(s.Prn, Font, Brushes.Black, p.X + 5, p.Y - 5);
                }
            // Shows the chosen epoch's time, converted by Document.GetLocalTime, at the bottom
            // left.
            g.DrawString(Document.GetLocalTime(ep.Time.datetime).ToString("yyyy-MM-dd HH:mm:ss"), Font, Brushes.Black, 2, ClientSize.Height - Font.Height - 2);
        }
    }
}
