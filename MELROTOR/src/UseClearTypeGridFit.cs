/*
 * Switches a Graphics object's text rendering to ClearType grid fitting for the span of a using
 * block. It saves the previous hint in the constructor and restores it in Dispose, so nested
 * helpers must be disposed in reverse order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;


namespace MELROTOR
{
	/// <summary>
	/// Desc...: An iDisposable graphics helper.
    /// Usage:  using(new UseClearTypeGridFit(e.Graphics)) { e.Graphics.DrawString(...); }
	/// </summary>
	public class UseClearTypeGridFit : IDisposable {
		private Graphics _g;
        private TextRenderingHint _old;
      

        public UseClearTypeGridFit(Graphics g) {
			_g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
		}

		public void Dispose() {
            _g.TextRenderingHint = _old;
		}
	}
}
