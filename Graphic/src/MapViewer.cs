/*
 * Hosts a map control: it keeps one Convertor that maps grid coordinates to pixels, paints the
 * grid and the host's PaintMapCE handlers into a cached bitmap, and copies that bitmap to the
 * screen. Changes of centre or scale go through BeginDraw, which marks the bitmap stale so the
 * next OnPaint renders it again. Mouse down, move and up share downPt, curPt, dragging and
 * dragged. They draw drag previews without re-rendering, and on release they either change the
 * view or raise OnSelection with the box in grid coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace Graphic
{
    /// <summary>
    /// 地图视图。The map is painted by the PaintMapCE handlers through Convertor (grid X north up,
    /// grid Y east to the right) into a back buffer, over an optional grid. The left button works
    /// by toolMode: ZoomIn and ZoomOut click, ZoomRegion and Pan drag, Selection drags a box that
    /// goes to OnSelection. Clicks in Selection mode and the wheel are left to the host.
    /// </summary>
    public class MapViewer : UserControl
    {
        // The workspace names the pointer tool None in one piece and Selection in another: one mode.
        public enum ToolMode { Selection, None = Selection, Pan, ZoomIn, ZoomOut, ZoomRegion }

        /// <summary>
        /// Handlers draw on the back buffer's Graphics, not the screen, and use the convertor to
        /// turn grid coordinates into pixels.
        /// </summary>
        public delegate void DrawObjectHandler(Graphics g, Convertor convertor);

        public event DrawObjectHandler PaintMapCE;
        public event SelectionHandler OnSelection;

        /// <summary>
        /// Read at paint time and at mouse up, so a mode change during a drag decides what the
        /// release does.
        /// </summary>
        public ToolMode toolMode = ToolMode.Selection;
        public bool IsDrawGrid = true;
        /// <summary>0: grid lines; otherwise a cross at each grid node.</summary>
        public int GridType = 0;
        /// <summary>The error, in metres, the host draws as 42 pixels in its error ellipses.</summary>
        public double errmeter = 0.004;
        /// <summary>The project's datum and ellipsoids, kept for the map's painters.</summary>
        public QUADATIADatumPar myDatumPar;
        public QUADATIATempPar myTempPar;

        /// <summary>
        /// One ZoomIn click multiplies the scale by 1.5 and one ZoomOut click divides it by 1.5, so
        /// the two cancel apart from rounding.
        /// </summary>
        private const double ZoomStep = 1.5;
        private Convertor convertor;
        private Bitmap buffer;
        /// <summary>
        /// Set by BeginDraw and cleared by Render, so OnPaint renders again only after a view
        /// change or a resize; pan previews reuse the old bitmap.
        /// </summary>
        private bool dirty = true;
        private bool dragging;      // left button held
        private bool dragged;       // and moved beyond the drag size
        private Point downPt;
        private Point curPt;

        public MapViewer()
        {
            // Without the WM_PAINT-only and double-buffer styles the background would be erased
            // before each copy of the bitmap, which would flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            // Takes the control's size at construction; UpdateConvertor and ResizeMap set the real
            // size later.
            convertor = new Convertor(Width, Height, 0, 0);
        }

        public Convertor Convertor
        {
            get { return convertor; }
        }

        /// <summary>
        /// Puts grid point (centerX, centerY) in the middle at k pixels per metre.
        /// </summary>
        public void UpdateConvertor(double centerX, double centerY, double k)
        {
            convertor.CenterX = centerX;
            convertor.CenterY = centerY;
            convertor.Scale = k;
            // Width and Height include any border, while Render sizes the bitmap from ClientSize.
            convertor.MapWidth = Width;
            convertor.MapHeight = Height;
            BeginDraw();
        }

        public void ResizeMap(int width, int height)
        {
            // Only the mapping changes; the control keeps its size.
            convertor.MapWidth = width;
            convertor.MapHeight = height;
            BeginDraw();
        }

        /// <summary>
        /// Repaints the map: the handlers run again at the next paint.
        /// </summary>
        public void BeginDraw()
        {
            dirty = true;
            // Invalidate alone would repaint the old bitmap, because OnPaint renders only when
            // dirty is set.
            Invalidate();
        }

        public void ZoomInAt(int x, int y)
        {
            ZoomAt(x, y, ZoomStep);
        }

        public void ZoomOutAt(int x, int y)
        {
            ZoomAt(x, y, 1.0 / ZoomStep);
        }

        /// <summary>
        /// The grid point under (x, y) stays there.
        /// </summary>
        private void ZoomAt(int x, int y, double factor)
        {
            double n0 = 0, e0 = 0, n1 = 0, e1 = 0;
            convertor.Screen2Grid(x, y, ref n0, ref e0);
            convertor.Scale *= factor;
            convertor.Screen2Grid(x, y, ref n1, ref e1);
            // The grid point under the cursor was n0; at the new scale the same pixel shows n1, so
            // moving the centre by n0 - n1 puts n0 back under it. Example at 1 px/m with the
            // cursor 150 px above centre: n0 = c + 150, n1 = c + 100, and the centre moves up 50.
            convertor.CenterX += n0 - n1;
            convertor.CenterY += e0 - e1;
            BeginDraw();
        }

        /// <summary>
        /// Fits the box to 90% of the view. A box with no extent (one point) is only centred.
        /// </summary>
        public void AutoAdjustView(double minN, double maxN, double minE, double maxE)
        {
            convertor.CenterX = (minN + maxN) / 2.0;
            convertor.CenterY = (minE + maxE) / 2.0;
            // Example: a box 200 m north by 400 m east in a 500 x 300 view gives kN = 1.35 and kE
            // = 1.125, so k = 1.125. An empty or inverted extent gives MaxValue on that axis, and
            // the other axis decides.
            double kN = maxN > minN ? Height * 0.9 / (maxN - minN) : double.MaxValue;
            double kE = maxE > minE ? Width * 0.9 / (maxE - minE) : double.MaxValue;
            double k = Math.Min(kN, kE);
            // With no usable extent on either axis, k stays MaxValue and the scale is kept; k <= 0
            // is also rejected.
            if (k > 0 && k < double.MaxValue)
                convertor.Scale = k;
            BeginDraw();
        }

        /// <summary>
        /// Writes the current map as a JPEG file.
        /// </summary>
        public void SavePicture(string path)
        {
            // Renders first so the file matches the current view even if no paint has happened
            // since the last change; the image has the client size.
            Render();
            buffer.Save(path, ImageFormat.Jpeg);
        }

        private void Render()
        {
            // Bitmap cannot be created with a zero size, which a minimised or collapsed control
            // would give.
            int w = Math.Max(ClientSize.Width, 1);
            int h = Math.Max(ClientSize.Height, 1);
            if (buffer == null || buffer.Width != w || buffer.Height != h)
            {
                if (buffer != null)
                    buffer.Dispose();
                buffer = new Bitmap(w, h);
            }
            using (Graphics g = Graphics.FromImage(buffer))
            {
                g.Clear(BackColor);
                if (IsDrawGrid)
                    DrawGrid(g);
                // Handlers run after the grid, so the map is drawn over it.
                if (PaintMapCE != null)
                    PaintMapCE(g, convertor);
            }
            dirty = false;
        }

        /// <summary>
        /// Grid spacing is 1, 2 or 5 times a power of ten, about 100 pixels apart; the values are
        /// written at the left (north) and top (east) edges.
        /// </summary>
        private void DrawGrid(Graphics g)
        {
            double[] n = new double[4];
            double[] e = new double[4];
            convertor.Screen2Grid(0, 0, ref n[0], ref e[0]);
            convertor.Screen2Grid(Width, 0, ref n[1], ref e[1]);
            convertor.Screen2Grid(0, Height, ref n[2], ref e[2]);
            convertor.Screen2Grid(Width, Height, ref n[3], ref e[3]);
            // Minimum and maximum are taken over all four corners, so the bounds hold whichever
            // way each axis runs on screen.
            double minN = Math.Min(Math.Min(n[0], n[1]), Math.Min(n[2], n[3]));
            double maxN = Math.Max(Math.Max(n[0], n[1]), Math.Max(n[2], n[3]));
            double minE = Math.Min(Math.Min(e[0], e[1]), Math.Min(e[2], e[3]));
            double maxE = Math.Max(Math.Max(e[0], e[1]), Math.Max(e[2], e[3]));

            double raw = 100.0 / convertor.Scale;
            // Example at 0.37 px/m: raw = 270.3 m, the power of ten is 100, and raw / step = 2.7
            // gives a step of 200 m, 74 px apart.
            double step = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            if (raw / step >= 5)
                step *= 5;
            else if (raw / step >= 2)
                step *= 2;
            // Decimals needed for the step: 0.02 gives floor(log10) = -2 and "F2"; 200 gives 2,
            // clipped to "F0".
            string format = "F" + Math.Max(0, -(int)Math.Floor(Math.Log10(step)));

            // Indices of the multiples of step that lie inside the view.
            long n0 = (long)Math.Ceiling(minN / step), n1 = (long)Math.Floor(maxN / step);
            long e0 = (long)Math.Ceiling(minE / step), e1 = (long)Math.Floor(maxE / step);
            using (Pen pen = new Pen(Color.LightGray))
            {
                for (long i = n0; i <= n1; i++)
                {
                    // A north line runs across the view from minE to maxE, and its label sits at
                    // the left end.
                    Point a = convertor.Grid2Screen(i * step, minE);
                    if (GridType == 0)
                        g.DrawLine(pen, a, convertor.Grid2Screen(i * step, maxE));
                    g.DrawString((i * step).ToString(format), Font, Brushes.Gray, a.X + 2, a.Y);
                }
                for (long j = e0; j <= e1; j++)
                {
                    // An east line runs from the top (maxN) down to minN, and its label sits at
                    // the top.
                    Point a = convertor.Grid2Screen(maxN, j * step);
                    if (GridType == 0)
                        g.DrawLine(pen, a, convertor.Grid2Screen(minN, j * step));
                    g.DrawString((j * step).ToString(format), Font, Brushes.Gray, a.X + 2, a.Y + 2);
                }
                // In cross mode only 8-pixel crosses are drawn at the nodes; the edge labels above
                // are still drawn.
                if (GridType != 0)
                {
                    for (long i = n0; i <= n1; i++)
                    {
                        for (long j = e0; j <= e1; j++)
                        {
                            Point p = convertor.Grid2Screen(i * step, j * step);
                            g.DrawLine(pen, p.X - 4, p.Y, p.X + 4, p.Y);
                            g.DrawLine(pen, p.X, p.Y - 4, p.X, p.Y + 4);
                        }
                    }
                }
            }
        }

        private Rectangle DragBox()
        {
            // Normalised so a drag in any direction gives a box with a non-negative width and
            // height.
            return Rectangle.FromLTRB(Math.Min(downPt.X, curPt.X), Math.Min(downPt.Y, curPt.Y),
                Math.Max(downPt.X, curPt.X), Math.Max(downPt.Y, curPt.Y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A resize without BeginDraw still renders again, because the bitmap size no longer
            // matches.
            if (dirty || buffer == null || buffer.Size != ClientSize)
                Render();
            if (dragging && dragged && toolMode == ToolMode.Pan)
            {
                // Pan preview: the old bitmap is shifted by the drag offset and the area it leaves
                // is cleared; no re-render happens until release.
                e.Graphics.Clear(BackColor);
                e.Graphics.DrawImageUnscaled(buffer, curPt.X - downPt.X, curPt.Y - downPt.Y);
            }
            else
            {
                e.Graphics.DrawImageUnscaled(buffer, 0, 0);
                if (dragging && dragged && (toolMode == ToolMode.Selection || toolMode == ToolMode.ZoomRegion))
                {
                    using (Pen pen = new Pen(Color.Black))
                    {
                        pen.DashStyle = DashStyle.Dash;
                        // The box goes only onto the screen, not into the buffer, so the next
                        // paint removes it.
                        e.Graphics.DrawRectangle(pen, DragBox());
                    }
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragging = true;
                dragged = false;
                // Both points start at the press, so DragBox and the pan offset are empty until
                // the mouse moves.
                downPt = curPt = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Left)
            {
                curPt = e.Location;
                Size d = SystemInformation.DragSize;
                // The drag starts past half the system drag size on either axis; dragged then
                // stays true until the next press.
                if (Math.Abs(curPt.X - downPt.X) > d.Width / 2 || Math.Abs(curPt.Y - downPt.Y) > d.Height / 2)
                    dragged = true;
                // Small jitter before the threshold causes no repaint.
                if (dragged)
                    Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A drag is no click: the host's click selection would undo the box selection.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // WinForms raises MouseClick after MouseUp, and dragged is not reset on release, so it
            // still reports the drag here.
            if (!(dragged && e.Button == MouseButtons.Left))
                base.OnMouseClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Left)
            {
                // Cleared before the Invalidate below, so the next paint shows no preview.
                dragging = false;
                curPt = e.Location;
                switch (toolMode)
                {
                    case ToolMode.ZoomIn:
                        // A drag in the click zoom modes does nothing.
                        if (!dragged)
                            ZoomInAt(e.X, e.Y);
                        break;
                    case ToolMode.ZoomOut:
                        if (!dragged)
                            ZoomOutAt(e.X, e.Y);
                        break;
                    case ToolMode.Pan:
                        if (dragged)
                        {
                            double n0 = 0, e0 = 0, n1 = 0, e1 = 0;
                            convertor.Screen2Grid(downPt.X, downPt.Y, ref n0, ref e0);
                            convertor.Screen2Grid(curPt.X, curPt.Y, ref n1, ref e1);
                            // The grid point under the press moves to the release point, the same
                            // shift the preview showed.
                            convertor.CenterX += n0 - n1;
                            convertor.CenterY += e0 - e1;
                            BeginDraw();
                        }
                        break;
                    case ToolMode.ZoomRegion:
                        if (dragged)
                        {
                            Rectangle r = DragBox();
                            double cn = 0, ce = 0;
                            // Integer division can put the centre half a pixel off in an odd-sized
                            // box.
                            convertor.Screen2Grid(r.X + r.Width / 2, r.Y + r.Height / 2, ref cn, ref ce);
                            convertor.CenterX = cn;
                            convertor.CenterY = ce;
                            // Example: an 800 x 600 view and a 200 x 100 box give min(4, 6) = 4,
                            // so the whole box fits. A zero side counts as 1 pixel, which makes
                            // that ratio large, so the other side decides.
                            convertor.Scale *= Math.Min(Width / (double)Math.Max(r.Width, 1), Height / (double)Math.Max(r.Height, 1));
                            BeginDraw();
                        }
                        break;
                    case ToolMode.Selection:
                        if (dragged && OnSelection != null)
                        {
                            SelectionEvelope box = new SelectionEvelope();
                            // Corners are passed in drag order, unsorted.
                            convertor.Screen2Grid(downPt.X, downPt.Y, ref box.x1, ref box.y1);
                            convertor.Screen2Grid(curPt.X, curPt.Y, ref box.x2, ref box.y2);
                            OnSelection(box);
                        }
                        break;
                }
                // Repaints even when the view did not change, so a selection box or pan preview is
                // removed.
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The bitmap is created by this control, so it is released here as well.
            if (disposing && buffer != null)
                buffer.Dispose();
            base.Dispose(disposing);
        }
    }
}
