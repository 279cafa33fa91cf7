using System;

namespace MELROTOR
{
	/// <summary>
	/// An object that stores data required for scrolling.
	/// </summary>
	public class MyScrollEventArgs : EventArgs
	{
		public int start;
		public int end;
		public bool isRedoEverything = true;
		/// <summary>
		/// The constructor always sets isRedoEverything, so its true default never applies.
		/// </summary>
		public MyScrollEventArgs(int istart, int iend, bool iisRedoEverything)
		{
			start = istart; end = iend;
			this.isRedoEverything = iisRedoEverything;
		}
	}
}
