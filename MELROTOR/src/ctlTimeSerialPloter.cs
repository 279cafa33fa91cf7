/*
 * Plots one value series against time as a blue polyline inside a framed box, mapping t0..t1
 * linearly across the width and minvalue..maxvalue up the height. Callers set both ranges and the
 * parallel times and data lists, then call Draw to invalidate. OnPaint writes the value range on
 * the left and the start and end times below as local clock time. It clips the line to the box, so
 * points outside the ranges are cut off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// 时间序列图：times与data逐点对应，横轴t0至t1（标注为当地时间），纵轴minvalue至maxvalue
    /// </summary>
    public class ctlTimeSerialPloter : UserControl
    {
        public DateTime t0, t1;
        public double maxvalue, minvalue;
        public List<DateTime> times = new List<DateTime>();
        public List<double> data = new List<double>();

        public ctlTimeSerialPloter()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void Draw()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int fh = Font.Height;
            string top = maxvalue.ToString("G6"), bottom = minvalue.ToString("G6");
            // The left margin is the width of the wider value label plus 6 pixels, so both labels
            // fit left of the box.
            int left = (int)Math.Max(g.MeasureString(top, Font).Width, g.MeasureString(bottom, Font).Width) + 6;
            Rectangle box = new Rectangle(left, fh / 2, Math.Max(1, ClientSize.Width - left - 6), Math.Max(1, ClientSize.Height - 2 * fh - 2));
            g.DrawRectangle(Pens.Black, box);
            int n = Math.Min(times == null ? 0 : times.Count, data == null ? 0 : data.Count);
            double span = (t1 - t0).TotalSeconds;
            // With no points, or a zero or negative time span, only the frame is drawn; this also
            // avoids dividing by span below.
            if (n == 0 || span <= 0)
                return;
            double lo = minvalue, hi = maxvalue;
            // A flat or inverted value range is widened by 1 on each side so the vertical mapping
            // never divides by zero. For example, min = max = 5 plots from 4 to 6, while the
            // labels still show 5.
            if (hi <= lo)
            {
                lo -= 1;
                hi += 1;
            }
            g.DrawString(top, Font, Brushes.Black, box.Left - g.MeasureString(top, Font).Width - 2, box.Top - fh / 2);
            g.DrawString(bottom, Font, Brushes.Black, box.Left - g.MeasureString(bottom, Font).Width - 2, box.Bottom - fh / 2);
            string s0 = Document.GetLocalTime(t0).ToString("HH:mm:ss"), s1 = Document.GetLocalTime(t1).ToString("HH:mm:ss");
            g.DrawString(s0, Font, Brushes.Black, box.Left, box.Bottom + 2);
            g.DrawString(s1, Font, Brushes.Black, box.Right - g.MeasureString(s1, Font).Width, box.Bottom + 2);
            PointF[] pts = new PointF[n];
            // Example: if t0 to t1 spans 100 s and the box is 200 pixels wide, a point 25 s after
            // t0 lands 50 pixels from the left.
            for (int i = 0; i < n; i++)
                pts[i] = new PointF(box.Left + (float)(box.Width * (times[i] - t0).TotalSeconds / span),
                    box.Bottom - (float)(box.Height * (data[i] - lo) / (hi - lo)));
            g.SetClip(box);
            using (new UseAntiAlias(g))
                if (n > 1)
                    g.DrawLines(Pens.Blue, pts);
                else
                    g.FillRectangle(Brushes.Blue, pts[0].X - 1, pts[0].Y - 1, 3, 3);
            g.ResetClip();
        }
    }
}
