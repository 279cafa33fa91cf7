/*
 * Shares a cached-bitmap scheme between the sky and SNR charts. Draw rebuilds the bitmap through
 * the subclass's DrawCache only when the cache is missing, the size changed, data was swapped, or
 * IstrackDrew was cleared. OnPaint then copies the bitmap to the screen, and subclasses may paint
 * more over it afterwards. System colours are shared here so both charts agree.
 */
using System.Drawing;
using System.Windows.Forms;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// 天空图与SNR图共同的部分：所画的卫星轨迹数据，画入缓存位图的底图（换了数据、尺寸或IstrackDrew置false时Draw重画），
    /// 以及按系统区分的颜色
    /// </summary>
    public abstract class ctlSateTrackPloter : UserControl
    {
        public SateTrackList data;
        /// <summary>底图已画入缓存；置false后Draw重画</summary>
        public bool IstrackDrew;

        /// <summary>缓存的底图；控件没有大小时为空</summary>
        protected Bitmap cache;
        /// <summary>缓存所画的数据：换了数据即重画</summary>
        SateTrackList drawnData;

        protected ctlSateTrackPloter()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void Draw()
        {
            // data is compared by reference, so changing the contents of the same SateTrackList
            // needs IstrackDrew set to false to force a redraw.
            if (!IstrackDrew || cache == null || cache.Size != ClientSize || drawnData != data)
            {
                if (cache != null)
                    cache.Dispose();
                cache = null;
                // A control with no size leaves cache null, and OnPaint then draws nothing.
                if (ClientSize.Width > 0 && ClientSize.Height > 0)
                {
                    cache = new Bitmap(ClientSize.Width, ClientSize.Height);
                    using (Graphics g = Graphics.FromImage(cache))
                        DrawCache(g);
                }
                drawnData = data;
                // This is set even when no bitmap could be made; the null cache still forces a
                // rebuild on the next Draw.
                IstrackDrew = true;
            }
            Invalidate();
        }

        /// <summary>画底图</summary>
        protected abstract void DrawCache(Graphics g);

        protected static Color SysColor(string prn)
        {
            // An empty PRN falls through to the default colour instead of failing on the index.
            switch (prn.Length > 0 ? prn[0] : ' ')
            {
                case 'G': return Color.Green;
                case 'R': return Color.Red;
                case 'C': return Color.Blue;
                default: return Color.DarkOrange;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (cache != null)
                e.Graphics.DrawImage(cache, 0, 0);
        }
    }
}
