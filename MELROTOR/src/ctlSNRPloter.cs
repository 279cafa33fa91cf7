/*
 * Plots SNR against elevation for each satellite into the cached base image that
 * ctlSateTrackPloter keeps, so it redraws only when Draw finds the cache stale. Axes and labels
 * are drawn even without data. Consecutive samples of one satellite are joined only when both have
 * positive SNR and lie within the time gap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GPSData;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// SNR曲线图：各卫星信噪比随高度角的变化（横轴高度角0-90度，纵轴SNR dB-Hz），
    /// 同一卫星相邻历元连成曲线，颜色按系统区分
    /// </summary>
    public class ctlSNRPloter : ctlSateTrackPloter
    {
        protected override void DrawCache(Graphics g)
        {
            g.Clear(BackColor);
            int fh = Font.Height;
            // The top of the SNR axis is at least 60, raised to the next multiple of 10 above the
            // highest SNR, e.g. 63.2 gives 70.
            double maxSnr = 60;
            if (data != null)
                foreach (OneEpochSateTrack ep in data.datas)
                    foreach (OneSateTrack s in ep.Sates)
                        maxSnr = Math.Max(maxSnr, Math.Ceiling(s.SNR / 10) * 10);
            // The box leaves three font heights plus 4 px on the left for SNR labels, one font
            // height on top for the title, and room below for the tick labels and the axis name.
            Rectangle box = new Rectangle(4 + 3 * fh, fh, Math.Max(1, ClientSize.Width - 4 * fh - 8), Math.Max(1, ClientSize.Height - 3 * fh - 2));
            Func<double, double, PointF> toPoint = (el, snr) => new PointF(
                box.Left + (float)(box.Width * el / 90), box.Bottom - (float)(box.Height * snr / maxSnr));

            for (int el = 0; el <= 90; el += 15)
            {
                PointF p = toPoint(el, 0);
                g.DrawLine(Pens.LightGray, p.X, box.Top, p.X, box.Bottom);
                SizeF sz = g.MeasureString(el.ToString(), Font);
                g.DrawString(el.ToString(), Font, Brushes.Black, p.X - sz.Width / 2, box.Bottom + 2);
            }
            for (int snr = 0; snr <= maxSnr; snr += 10)
            {
                PointF p = toPoint(0, snr);
                g.DrawLine(Pens.LightGray, box.Left, p.Y, box.Right, p.Y);
                SizeF sz = g.MeasureString(snr.ToString(), Font);
                g.DrawString(snr.ToString(), Font, Brushes.Black, box.Left - sz.Width - 2, p.Y - sz.Height / 2);
            }
            g.DrawRectangle(Pens.Black, box);
            g.DrawString("SNR (dB-Hz)", Font, Brushes.Black, box.Left, 0);
            string xlabel = Properties.Resources.strElevationDeg;
            g.DrawString(xlabel, Font, Brushes.Black, box.Right - g.MeasureString(xlabel, Font).Width, box.Bottom + fh + 2);
            if (data == null)
                return;

            // An interval below 1 s is treated as 1 s. Example: a 15 s interval allows steps up to
            // 22.5 s.
            double gap = 1.5 * Math.Max(1, data.Interval);
            Dictionary<string, OneSateTrack> last = new Dictionary<string, OneSateTrack>();
            Dictionary<string, GPStime> lastTime = new Dictionary<string, GPStime>();
            g.SetClip(box);
            using (new UseAntiAlias(g))
                foreach (OneEpochSateTrack ep in data.datas)
                    foreach (OneSateTrack s in ep.Sates)
                    {
                        OneSateTrack p;
                        // lastTime always holds a key that last holds, since both are set
                        // together; the GPStime difference is in seconds.
                        if (s.SNR > 0 && last.TryGetValue(s.Prn, out p) && ep.Time - lastTime[s.Prn] <= gap)
                            using (Pen pen = new Pen(SysColor(s.Prn)))
                                g.DrawLine(pen, toPoint(p.Elevation, p.SNR), toPoint(s.Elevation, s.SNR));
                        // Samples with zero SNR are neither drawn nor remembered, so the line
                        // resumes from the last positive sample only if it is still within the
                        // gap.
                        if (s.SNR > 0)
                        {
                            last[s.Prn] = s;
                            lastTime[s.Prn] = ep.Time;
                        }
                    }
            // The clip is reset so anything drawn afterwards on this Graphics is not confined to
            // the box.
            g.ResetClip();
        }
    }
}
