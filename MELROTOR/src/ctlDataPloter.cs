/*
 * Draws per-satellite observation coverage. ReadArcs turns the stored epochs into continuous arcs
 * in absolute seconds, and SetSlaves shifts them to seconds from the chart start, one row per
 * satellite. OnPaint maps seconds to x through PlotBox and span. Mouse drags are turned back into
 * row indexes and seconds and kept in marks, which SetSlaves and DeleteAllSlaves clear together
 * with the rows. Painting and hit testing share content coordinates: OnPaint adds the scroll
 * offset and ContentPoint removes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GPSData;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 观测数据时域分布图：每颗卫星一行，画出它在文件时段内有观测的弧段。
    /// 时间轴左右各留SideGap像素，与放在其下方、缩进相同的ctlDataRuler对齐；行多时纵向滚动。
    /// 鼠标左键拖出的矩形标出选中的卫星与时段，ClearLastOne撤销最后一个，ClearAll全部清除。
    /// </summary>
    public class ctlDataPloter : UserControl
    {
        public ObsFile file;

        /// <summary>
        /// SideGap leaves room left of the axis for the satellite names; RowHeight is shared by
        /// painting, the scroll size and RowAt, so rows and hits stay aligned.
        /// </summary>
        protected const int SideGap = 45, TopGap = 8, RowHeight = 16;

        /// <summary>一行：卫星名与各观测弧段（起止时刻，距图起点的秒数）</summary>
        protected class Slave
        {
            public string Prn;
            /// <summary>
            /// Each arc is a two-element array of start and end seconds.
            /// </summary>
            public List<double[]> Arcs = new List<double[]>();
        }

        protected List<Slave> slaves = new List<Slave>();
        /// <summary>图的时段长度（秒）</summary>
        protected double span;
        /// <summary>选中的区域：起始行、结束行、起止秒</summary>
        List<double[]> marks = new List<double[]>();
        /// <summary>
        /// Null when no drag is in progress; dragTo only matters while dragFrom has a value.
        /// </summary>
        Point? dragFrom;
        Point dragTo;

        public ctlDataPloter()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.White;
        }

        /// <summary>读出文件的历元并画出各卫星的观测弧段；文件的SatetrackList取得数据的起止时刻与间隔</summary>
        public void ShowDat()
        {
            double interval;
            GPStime first, last;
            SortedList<int, List<double[]>> arcs = ReadArcs(file, out interval, out first, out last);
            if (file.SatetrackList == null)
                file.SatetrackList = new SateTrackList();
            file.SatetrackList.StartTime = first.Clone();
            file.SatetrackList.EndTime = last.Clone();
            file.SatetrackList.Interval = interval;
            SetSlaves(arcs, first, last);
        }

        protected static double Seconds(GPStime t)
        {
            // Absolute seconds as week × 604800 plus seconds of week, so times across a week
            // boundary still compare in order.
            return t.Week * 604800.0 + t.Second;
        }

        /// <summary>
        /// 读出工程中保存的历元（间隔、个数、各EpochObserv），按卫星（键为系统序号*1000+PRN，
        /// 系统序号0 GPS、1 GLONASS、2 北斗）给出连续观测的弧段，弧段的起止为绝对秒数；
        /// 相邻两历元相隔超过1.5个间隔即断开
        /// </summary>
        protected static SortedList<int, List<double[]>> ReadArcs(ObsFile f, out double interval, out GPStime first, out GPStime last)
        {
            SortedList<int, List<double[]>> arcs = new SortedList<int, List<double[]>>();
            first = new GPStime();
            last = new GPStime();
            List<EpochObserv> epochs = f.ReadEpochs(out interval);
            // A missing or zero interval is treated as 1 s. Example: a 30 s interval gives a 45 s
            // gap, so a 30 s step extends an arc and a skipped epoch (60 s) starts a new one.
            double gap = 1.5 * (interval > 0 ? interval : 1);
            for (int i = 0; i < epochs.Count; i++)
            {
                EpochObserv ep = epochs[i];
                // With no epochs, first and last stay default GPStime values and the result is
                // empty.
                if (i == 0)
                    first = ep.EpochTime;
                last = ep.EpochTime;
                double t = Seconds(ep.EpochTime);
                List<int> keys = new List<int>();
                // Keys put each system in its own thousand, so GPS 5 is 5, GLONASS 5 is 1005 and
                // BeiDou 5 is 2005, and SortedList orders rows by system and then PRN.
                for (int k = 0; k < ep.Gps.obsnum; k++) keys.Add(ep.Gps.GpsObsevN[k].Prn);
                for (int k = 0; k < ep.Glo.obsnum; k++) keys.Add(1000 + ep.Glo.GlonassObsevN[k].Prn);
                for (int k = 0; k < ep.Cmp.obsnum; k++) keys.Add(2000 + ep.Cmp.CmpObsevN[k].Prn);
                foreach (int key in keys)
                {
                    List<double[]> list;
                    if (!arcs.TryGetValue(key, out list))
                        arcs.Add(key, list = new List<double[]>());
                    // A repeat of the same key in one epoch gives t minus the arc end = 0, which
                    // only re-extends the arc to the same time.
                    if (list.Count > 0 && t - list[list.Count - 1][1] <= gap)
                        list[list.Count - 1][1] = t;
                    else
                        list.Add(new[] { t, t });
                }
            }
            return arcs;
        }

        /// <summary>以start至end为时间轴显示各卫星的弧段（绝对秒数），清除选中的区域</summary>
        protected void SetSlaves(SortedList<int, List<double[]>> arcs, GPStime start, GPStime end)
        {
            slaves.Clear();
            marks.Clear();
            double s0 = Seconds(start);
            // A reversed start/end is clamped to span 0, which puts every x at the left edge.
            span = Math.Max(0, end - start);
            foreach (KeyValuePair<int, List<double[]>> kv in arcs)
            {
                // The system letter is picked from "GRC" by key/1000, followed by the PRN in two
                // digits, e.g. 2005 becomes C05 and 1012 becomes R12.
                Slave sl = new Slave { Prn = "GRC"[kv.Key / 1000] + (kv.Key % 1000).ToString("00") };
                foreach (double[] a in kv.Value)
                    sl.Arcs.Add(new[] { a[0] - s0, a[1] - s0 });
                slaves.Add(sl);
            }
            // The rows were replaced, so the view scrolls back to the top.
            AutoScrollPosition = new Point(0, 0);
            Draw();
        }

        public void Draw()
        {
            // The scroll height covers all rows plus the top and bottom gaps, so a vertical
            // scrollbar appears once rows exceed the client height; width 0 means no horizontal
            // scrolling.
            AutoScrollMinSize = new Size(0, slaves.Count * RowHeight + 2 * TopGap);
            Invalidate();
        }

        public void ClearAll()
        {
            marks.Clear();
            Invalidate();
        }

        public void ClearLastOne()
        {
            if (marks.Count > 0)
                marks.RemoveAt(marks.Count - 1);
            Invalidate();
        }

        public void DeleteAllSlaves()
        {
            slaves.Clear();
            marks.Clear();
            span = 0;
            Draw();
        }

        Rectangle PlotBox()
        {
            // With no rows the box fills the client height, so an empty frame is still drawn.
            int h = slaves.Count > 0 ? slaves.Count * RowHeight : ClientSize.Height - 2 * TopGap;
            return new Rectangle(SideGap, TopGap, Math.Max(1, ClientSize.Width - 2 * SideGap), Math.Max(1, h));
        }

        float X(double sec)
        {
            Rectangle box = PlotBox();
            // When span is 0, every x collapses to the left edge instead of dividing by zero.
            return span > 0 ? box.Left + (float)(box.Width * sec / span) : box.Left;
        }

        double SecondAt(int x)
        {
            Rectangle box = PlotBox();
            // The inverse of X, clamped to 0..span. Example: with box.Left 45, width 600 and span
            // 3600, x = 195 gives 900 s.
            return Math.Min(span, Math.Max(0, span * (x - box.Left) / box.Width));
        }

        int RowAt(int y)
        {
            // Integer division gives the row under y; y beyond the last row maps to the last row.
            // With no rows this returns −1, but OnMouseDown only starts a drag when rows exist.
            return Math.Min(slaves.Count - 1, Math.Max(0, (y - TopGap) / RowHeight));
        }

        static Color SysColor(string prn)
        {
            switch (prn[0])
            {
                case 'G': return Color.Green;
                case 'R': return Color.Red;
                default: return Color.Blue;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // AutoScrollPosition.Y is zero or negative once scrolled, so this shifts content up
            // and every coordinate below stays in content space.
            g.TranslateTransform(0, AutoScrollPosition.Y);
            Rectangle box = PlotBox();
            // 竖线每600秒一条，与标尺的色带分界相同
            for (double s = 600; s < span; s += 600)
                g.DrawLine(Pens.LightGray, X(s), box.Top, X(s), box.Bottom);
            for (int i = 0; i < slaves.Count; i++)
            {
                int y = TopGap + i * RowHeight;
                // Odd rows get a translucent grey band to help read across long rows.
                if (i % 2 == 1)
                    using (Brush b = new SolidBrush(Color.FromArgb(30, Color.Gray)))
                        g.FillRectangle(b, box.Left, y, box.Width, RowHeight);
                SizeF sz = g.MeasureString(slaves[i].Prn, Font);
                g.DrawString(slaves[i].Prn, Font, Brushes.Black, box.Left - sz.Width - 2, y + (RowHeight - sz.Height) / 2);
                using (Brush b = new SolidBrush(SysColor(slaves[i].Prn)))
                    foreach (double[] a in slaves[i].Arcs)
                        g.FillRectangle(b, X(a[0]), y + 4, Math.Max(1, X(a[1]) - X(a[0])), RowHeight - 8);
            }
            using (Brush b = new HatchBrush(HatchStyle.BackwardDiagonal, Color.DimGray, Color.FromArgb(160, Color.White)))
                foreach (double[] m in marks)
                {
                    // Marks hold row indexes as doubles. The rectangle runs from the top of the
                    // first row to the bottom of the last row, across the marked seconds.
                    RectangleF r = new RectangleF(X(m[2]), TopGap + (int)m[0] * RowHeight, X(m[3]) - X(m[2]), ((int)m[1] - (int)m[0] + 1) * RowHeight);
                    g.FillRectangle(b, r);
                    g.DrawRectangle(Pens.DimGray, r.X, r.Y, r.Width, r.Height);
                }
            if (dragFrom.HasValue)
                using (Pen p = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(p, Math.Min(dragFrom.Value.X, dragTo.X), Math.Min(dragFrom.Value.Y, dragTo.Y),
                        Math.Abs(dragTo.X - dragFrom.Value.X), Math.Abs(dragTo.Y - dragFrom.Value.Y));
            g.DrawRectangle(Pens.Black, box);
        }

        /// <summary>控件坐标换成图内容（未滚动）的坐标</summary>
        Point ContentPoint(Point p)
        {
            return new Point(p.X, p.Y - AutoScrollPosition.Y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A drag starts only with rows and a nonzero span, so RowAt and SecondAt return usable
            // values on release.
            if (e.Button == MouseButtons.Left && slaves.Count > 0 && span > 0)
                dragFrom = dragTo = ContentPoint(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragFrom.HasValue)
            {
                dragTo = ContentPoint(e.Location);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragFrom.HasValue)
                return;
            Point a = dragFrom.Value, b = ContentPoint(e.Location);
            // Any button release ends the drag, and the drag's corners are re-sorted so direction
            // does not matter.
            dragFrom = null;
            double t0 = SecondAt(Math.Min(a.X, b.X)), t1 = SecondAt(Math.Max(a.X, b.X));
            // A drag with no width after clamping to the span, such as one entirely left of the
            // axis, adds nothing.
            if (t1 > t0)
                marks.Add(new double[] { RowAt(Math.Min(a.Y, b.Y)), RowAt(Math.Max(a.Y, b.Y)), t0, t1 });
            Invalidate();
        }
    }
}
