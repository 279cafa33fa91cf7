/*
 * Draws a horizontal time ruler of alternating red and green bands into an off-screen bitmap, one
 * band per 600 seconds between StartTime and EndTime. Draw renders into bufferBmp and copies it
 * straight to the screen. OnPaintBackground repaints from the same bitmap, so the picture survives
 * invalidation without redrawing. Load and Resize both call Draw, which rebuilds the bitmaps when
 * the size changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GPSData;

namespace MELROTOR
{
    public partial class ctlDataRuler : UserControl
    {
        public ctlDataRuler()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Callers may replace either time; if either is null, Draw shows a plain "Ruler" label
        /// instead of bands.
        /// </summary>
        public GPStime StartTime = new GPStime(0, 0.0);
        public GPStime EndTime = new GPStime(0, 3600.0);

        public Rectangle Map;
        Bitmap bufferBmp;
        Bitmap tmpBmp;
        /// <summary>
        /// Set to true whenever Draw reallocates the buffers for a new size; it is public and is
        /// not cleared in this class.
        /// </summary>
        public bool ForceRedrawOnce = false;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (bufferBmp != null)
            {
                e.Graphics.DrawImage(bufferBmp, 0, 0);
            }
        }

        /// <summary>
        /// If buffers already exist, this swaps in new blank bitmaps of the current size, so later
        /// background paints show no bands. If none exist yet, they stay null.
        /// </summary>
        public void DeleteRuler()
        {
            if (bufferBmp != null)
            {
                bufferBmp = new Bitmap(this.Width, this.Height);
                tmpBmp = new Bitmap(this.Width, this.Height);
            }

            Graphics g1 = this.CreateGraphics();
            if (bufferBmp != null)
                g1.DrawImage(bufferBmp, 0, 0);
            g1.Dispose();
        }

        public void Draw()
        {
            // A Bitmap cannot be created with a zero dimension, so a collapsed control skips
            // drawing.
            if (this.Width == 0 || this.Height == 0)
                return;

            if (bufferBmp != null)
            {
                if (bufferBmp.Width != this.Width || bufferBmp.Height != this.Height)
                {
                    ForceRedrawOnce = true;
                    bufferBmp = new Bitmap(this.Width, this.Height);
                    tmpBmp = new Bitmap(this.Width, this.Height);
                }
            }
            else
            {
                bufferBmp = new Bitmap(this.Width, this.Height);
                tmpBmp = new Bitmap(this.Width, this.Height);
            }

            Graphics g = Graphics.FromImage(bufferBmp);
            Font f;
            if (StartTime == null || EndTime == null)
            {
                f = new Font("", 10, FontStyle.Bold);
                g.Clear(this.BackColor);
                g.DrawString("Ruler", f, Brushes.Red, 0, 0);
            }
            else
            {
                // The ruler area starts one pixel down and is two pixels shorter than the client
                // area. Drawmask uses its Left, Width and Height but fills from y = 0.
                Map = new Rectangle(0, 1, this.ClientSize.Width, this.ClientSize.Height - 2);
                g.Clear(Color.White);

                Drawmask(Map, g);
            }

            Graphics g1 = this.CreateGraphics();
            g1.DrawImage(bufferBmp, 0, 0);
            g.Dispose();
            g1.Dispose();
        }

        public void Drawmask(Rectangle map, Graphics g)
        {
            double s = (EndTime.datetime - StartTime.datetime).TotalSeconds;

            int width = map.Width;
            int height = map.Height;

            // Equal times would divide by zero below, so the background is left plain white.
            if (s == 0)
            {
                return;
            }

            // Example: a 3600-second span on a 600-pixel map gives n = 6 and width_interval = 100.
            // Seven bands start at x = 0, 100, … 600, red for even i and green for odd i, and the
            // band starting at the right edge is clipped.
            int n = (int)(0.5 + s / 600.0);
            double width_interval = (double)width / s * 600;
            for (int i = 0; i <= n; i++)
            {
                float x = (float)(width_interval * i) + map.Left;
                if ((i % 2) == 0)
                {
                    g.FillRectangle(Brushes.Red, x, 0, (float)width_interval, height);
                }
                else
                {
                    g.FillRectangle(Brushes.Green, x, 0, (float)width_interval, height);
                }
            }
        }

        private void ctlDataPloterOne_Load(object sender, EventArgs e)
        {
            Draw();
        }

        private void ctlDataPloterOne_Resize(object sender, EventArgs e)
        {
            Draw();
        }
    }
}
