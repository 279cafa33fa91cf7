/*
 * Draws a square scatter plot of paired offsets: one blue dot per epoch at (datay, datax) with
 * north up, and a red ellipse centred on the two means whose half-axes are sigma times each
 * standard deviation. Callers fill datax and datay and then call Draw, which only invalidates, so
 * OnPaint rebuilds the whole picture from the lists. MeanStd supplies the means and sample
 * deviations. One scale factor is fitted to the largest offset or ellipse edge and used for both
 * axes, so the axes stay equal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MELROTOR
{
    /// <summary>
    /// 单点定位点位散布图：各历元相对平均位置的北(datax)、东(datay)偏差（米），
    /// 东向横轴、北向纵轴，并画出平均值处半轴为sigma倍北、东标准差的误差椭圆
    /// </summary>
    public class ctlStation : UserControl
    {
        public List<double> datax = new List<double>();
        public List<double> datay = new List<double>();
        /// <summary>误差椭圆取几倍标准差</summary>
        public double sigma = 3;

        public ctlStation()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void Draw()
        {
            Invalidate();
        }

        /// <summary>
        /// Uses the sample standard deviation with divisor Count−1. An empty list gives mean 0 and
        /// std 0, and a single value gives std 0. For example, {1,3} gives mean 2 and std √2.
        /// </summary>
        static void MeanStd(List<double> v, out double mean, out double std)
        {
            mean = std = 0;
            if (v.Count == 0)
                return;
            foreach (double d in v) mean += d;
            mean /= v.Count;
            foreach (double d in v) std += (d - mean) * (d - mean);
            std = v.Count > 1 ? Math.Sqrt(std / (v.Count - 1)) : 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int fh = Font.Height;
            // Takes the largest square that leaves one font height above for the N label and one
            // below for the scale text, and never goes below 1 pixel.
            int size = Math.Max(1, Math.Min(ClientSize.Width, ClientSize.Height) - 2 * fh - 4);
            Rectangle box = new Rectangle((ClientSize.Width - size) / 2, fh + 2, size, size);
            float cx = box.Left + size / 2f, cy = box.Top + size / 2f;
            g.DrawLine(Pens.LightGray, box.Left, cy, box.Right, cy);
            g.DrawLine(Pens.LightGray, cx, box.Top, cx, box.Bottom);
            g.DrawRectangle(Pens.Black, box);
            g.DrawString("N", Font, Brushes.Black, cx + 2, 0);
            g.DrawString("E", Font, Brushes.Black, box.Right - g.MeasureString("E", Font).Width, cy);

            // When the lists differ in length, only the first n pairs are plotted; a null list
            // counts as empty.
            int n = Math.Min(datax == null ? 0 : datax.Count, datay == null ? 0 : datay.Count);
            if (n == 0)
                return;
            double mn, sn, me, se, range = 0;
            MeanStd(datax, out mn, out sn);
            MeanStd(datay, out me, out se);
            for (int i = 0; i < n; i++)
                range = Math.Max(range, Math.Max(Math.Abs(datax[i]), Math.Abs(datay[i])));
            // range is the half-width of the box in metres: the largest absolute offset, or the
            // farthest ellipse edge if that reaches further, so dots and ellipse both fit. For
            // example, mean 0.1, std 0.05 and sigma 3 give at least 0.25.
            range = Math.Max(range, Math.Max(Math.Abs(mn) + sigma * sn, Math.Abs(me) + sigma * se));
            if (range <= 0)
                range = 1;
            // Pixels per metre, shared by both axes so the ellipse keeps its true shape. North
            // values are subtracted from cy because screen y grows downward.
            double k = size / 2.0 / range;
            using (new UseAntiAlias(g))
            {
                for (int i = 0; i < n; i++)
                    g.FillRectangle(Brushes.Blue, cx + (float)(datay[i] * k) - 1, cy - (float)(datax[i] * k) - 1, 2, 2);
                // The ellipse's bounding box has its left edge at the east mean minus sigma·se and
                // its top edge at the north mean plus sigma·sn.
                g.DrawEllipse(Pens.Red, cx + (float)((me - sigma * se) * k), cy - (float)((mn + sigma * sn) * k),
                    (float)(2 * sigma * se * k), (float)(2 * sigma * sn * k));
            }
            // The label shows range after Unit.Convert with three decimals, followed by the sigma
            // multiple.
            g.DrawString("±" + Graphic.Unit.Convert("m", range).ToString("f3") + Graphic.Unit.GetLabel("m") + "   " + sigma + "σ",
                Font, Brushes.Black, box.Left, box.Bottom + 2);
        }
    }
}
