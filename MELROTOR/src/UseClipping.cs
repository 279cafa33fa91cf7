/*
 * Narrows a Graphics object's clip to the intersection of its current clip with a path or region
 * for the span of a using block. Both constructors keep the old clip and intersect a clone of it,
 * and Dispose assigns the saved clip back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELROTOR
{
	/// <summary>
	/// Desc...: An iDisposable graphics helper.
    /// Usage:  using(new UseClipping(e.Graphics,path)) { e.Graphics.DrawImage(...); }
	/// </summary>
	public class UseClipping : IDisposable {
		private Graphics _g;
        private Region _old;

        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;
            _old = g.Clip;
            Region region = _old.Clone();
            region.Intersect(path);
            _g.Clip = region;
        }

        public UseClipping(Graphics g, Region region)
        {
            _g = g;
            _old = g.Clip;
            Region region2 = _old.Clone();
            region2.Intersect(region);
            _g.Clip = region2;
        }
		public void Dispose() {
            _g.Clip = _old;
		}
	}
}
