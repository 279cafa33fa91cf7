/*
 * Paints the residuals from a static baseline's last solve as one coloured line per satellite
 * around a zero line. The vertical scale comes from the largest absolute residual. Draw only
 * invalidates, and OnPaint reads Bs afresh on every paint. Only the frame, the zero line and its
 * label appear when Bs is not a solved StaticLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GPSData;
using System.Drawing;
using System.Windows.Forms;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 基线残差图：与下方ctlDataRuler同宽的时间轴、零线；静态基线解算过时画出最后一次结果中
    /// 各卫星（与参考卫星组成双差）逐历元的L1相位双差残差，并标出解类型与RMS
    /// </summary>
    public class ctlBSResidualPloter : UserControl
    {
        public BaseLine Bs;
        /// <summary>
        /// Satellites beyond the twelfth reuse these colours in the same order.
        /// </summary>
        static readonly Color[] Colors = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta, Color.Olive, Color.Navy, Color.DarkCyan, Color.Gray };

        public ctlBSResidualPloter()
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
            // The box is one pixel smaller than the client area so its right and bottom edges stay
            // visible; Max keeps it at least 1 pixel when the control has no size.
            Rectangle box = new Rectangle(0, 0, Math.Max(1, ClientSize.Width - 1), Math.Max(1, ClientSize.Height - 1));
            int mid = box.Top + box.Height / 2;
            g.DrawLine(Pens.LightGray, box.Left, mid, box.Right, mid);
            g.DrawString("0", Font, Brushes.Gray, box.Left + 2, mid - Font.Height);
            g.DrawRectangle(Pens.Black, box);
            StaticLine sl = Bs as StaticLine;
            StaticSloveBaseResult r = sl != null && sl.SolveResultManage.IsHaveSolved ? sl.SolveResultManage.GetLastResult() : null;
            if (r == null)
                return;
            // The RMS is converted to the display unit chosen through Graphic.Unit and printed
            // with four decimals.
            g.DrawString(r.SolveMode + "  RMS = " + Graphic.Unit.Convert("m", r.Rms).ToString("f4") + Graphic.Unit.GetLabel("m"), Font, Brushes.Black, box.Left + 2, box.Top + 2);
            List<GPStime> times = r.Residuals.Values.SelectMany(l => l.Keys).ToList();
            if (times.Count == 0)
                return;
            // 时间轴取基线的共同时段（与数据图的标尺一致），没有时取残差的时段
            GPStime start = Bs.SatetrackList.StartTime, end = Bs.SatetrackList.EndTime;
            // An empty or reversed common span falls back to the first and last residual epochs.
            if (end - start <= 0)
            {
                start = times.Min();
                end = times.Max();
            }
            // The span is at least 1 second, so a single epoch does not divide by zero. vmax is at
            // least 0.01 m: a largest residual of 0.004 then plots at 40% of the half height
            // rather than filling it.
            double span = Math.Max(end - start, 1), vmax = Math.Max(0.01, r.Residuals.Values.SelectMany(l => l.Values).Max(v => Math.Abs(v)));
            g.DrawString("±" + Graphic.Unit.Convert("m", vmax).ToString("f3") + Graphic.Unit.GetLabel("m"), Font, Brushes.Gray, box.Left + 2, box.Bottom - Font.Height - 2);
            int c = 0;
            foreach (KeyValuePair<int, SortedList<GPStime, double>> sat in r.Residuals.OrderBy(p => p.Key))
            {
                // x is the fraction of the span times the width. y rises from mid by value/vmax
                // times (half height − 2), so the largest residual sits 2 px inside the frame.
                PointF[] pts = sat.Value.Select(p => new PointF(box.Left + (float)((p.Key - start) / span * box.Width),
                    mid - (float)(p.Value / vmax * (box.Height / 2 - 2)))).ToArray();
                using (Pen pen = new Pen(Colors[c % Colors.Length]))
                {
                    if (pts.Length > 1)
                        g.DrawLines(pen, pts);
                    foreach (PointF p in pts)
                        g.DrawRectangle(pen, p.X - 1, p.Y - 1, 2, 2);
                    // The label is always G plus a two-digit key, and each satellite's label takes
                    // the next line down at the top right.
                    g.DrawString("G" + sat.Key.ToString("00"), Font, pen.Brush, box.Right - 40, box.Top + 2 + c * Font.Height);
                }
                c++;
            }
        }
    }
}
