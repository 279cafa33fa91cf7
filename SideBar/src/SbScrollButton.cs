using System.Drawing;
using System.Windows.Forms;

namespace SideBar
{
	/// <summary>
	/// SbScrollButton 的摘要说明。
	/// </summary>
	public class SbScrollButton:SbComponent
	{
		private ScrollButton m_Direction;
		private bool b_Visible = true;

		#region *构造函数

		/// <summary>
		/// 初始化<see cref="SbScrollButton"/>类的新实例。
		/// </summary>
		public SbScrollButton()
		{
			// Scroll buttons are a fixed 16 by 16; their position comes from m_X and m_Y.
			m_Width = 16;
			m_Height = 16;
		}

		/// <summary>
		/// 初始化<see cref="SbScrollButton"/>类的新实例，并指定按钮方向。
		/// </summary>
		public SbScrollButton(ScrollButton direction)
			:this ()
		{
			m_Direction = direction;
		}

		#endregion

		#region *公共属性

		/// <summary>
		/// 获取或设置滚动按钮方向
		/// </summary>
		public ScrollButton ScrollDirection
		{
			get
			{
				return m_Direction;
			}
			set
			{
				m_Direction = value;
			}
		}

		/// <summary>
		/// 获取或设置按钮是否可见
		/// </summary>
		public bool Visible
		{
			get
			{
				return b_Visible;
			}
			set
			{
				b_Visible = value;
			}
		}
		#endregion

		#region *公共方法

		/// <summary>
		/// 根据按钮的方向绘制该按钮
		/// </summary>
		/// <param name="g">控件的画布</param>
		public void Draw (Graphics g, bool enabled, SbFlatStyle style)
		{
			// Hidden buttons draw nothing, leaving the items box content visible there.
			if (!b_Visible)
				return;
			ButtonState state = ButtonState.Normal;
			if (style == SbFlatStyle.Flat)
				state = state | ButtonState.Flat;
			if (m_MouseState == MouseState.Down)
				state = state | ButtonState.Pushed;
			// A disabled button replaces all flags with Inactive, dropping Flat and Pushed.
			if(!enabled) state = ButtonState.Inactive;
			ControlPaint.DrawScrollButton (g, m_X, m_Y, m_Width, m_Height, m_Direction, state);
		}

		/// <summary>
		/// 判断指定的点是否在按钮的控制范围内
		/// </summary>
		/// <param name="x">指定点的横坐标</param>
		/// <param name="y">指定点的纵坐标</param>
		/// <returns>如指定的点在按钮的控制范围内则为 <c>true</c> 否则为 <c>false</c></returns>
		public override bool HitTest(int x, int y)
		{
			// A hidden button is never hit, so clicks in its area fall through to the items
			// beneath.
			if (!b_Visible)
				return false;
			return base.HitTest (x, y);
		}

		#endregion
	}
}
