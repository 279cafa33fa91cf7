using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELROTOR
{
	/// <summary>
	/// Desc...: An iDisposable graphics helper.
    /// Usage:  using(new UseAntiAlias(e.Graphics)) { e.Graphics.FillPath(...); }
	/// </summary>
	public class UseAntiAlias : IDisposable {
		private Graphics _g;
		private SmoothingMode _old;

		/// <summary>
		/// Saves the current smoothing mode so Dispose restores it. Nested helpers must be disposed
		/// in reverse order.
		/// </summary>
		public UseAntiAlias(Graphics g) {
			_g = g;
			_old = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void Dispose() {
			_g.SmoothingMode = _old;
		}
	}
}
