/*
 * Draws a stack of group headers with one open item area below the visible header, and turns mouse
 * input into hover and pressed states, group switching, scrolling, item clicks and drag-and-drop
 * moves of items. LayerOutComponents computes the bounds of the headers and the items box, and
 * SideBar_Paint draws them. The mouse handlers share m_HoverComponent, m_DownComponent and
 * b_MouseDown: MouseDown records the pressed component, MouseMove updates visual states or drag
 * feedback, and MouseUp acts on that component, then clears it. m_ScrollTimer repeats scrolling
 * while a scroll button is held or an item is dragged near the edge of the items box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SideBar
{
	/// <summary>
	/// 条目显示模式
	/// </summary>
	public enum SbView
	{
		/// <summary>
		/// 大图标
		/// </summary>
		LargeIcon,
		/// <summary>
		/// 列表
		/// </summary>
		List,
		/// <summary>
		/// 小图标
		/// </summary>
		SmallIcon
	}
	public enum IconSize
	{
		Small_16_16,
		Large_32_32
	}

	/// <summary>
	/// 条目的样式
	/// </summary>
	public enum SbItemStyle
	{
		/// <summary>
		/// 常规按钮
		/// </summary>
		PushButton,
		/// <summary>
		/// 类似复选框的按钮
		/// </summary>
		ToggleButton,
		/// <summary>
		/// 类似单选框的按钮
		/// </summary>
		RadioButton
	}

	/// <summary>
	/// 扁平样式
	/// </summary>
	public enum SbFlatStyle
	{
		/// <summary>
		/// 正常
		/// </summary>
		Normal,
		/// <summary>
		/// 扁平样式
		/// </summary>
		Flat
	}

	/// <summary>
	/// Scroll direction the control remembers for m_ScrollTimer. It is separate from the WinForms
	/// ScrollButton value that each SbScrollButton holds.
	/// </summary>
	public enum ScrollDirection
	{
		/// <summary>
		/// 向上
		/// </summary>
		Up,
		/// <summary>
		/// 向下
		/// </summary>
		Down
	}

	/// <summary>
	/// 鼠标状态
	/// </summary>
	public enum MouseState
	{
		/// <summary>
		/// 按下
		/// </summary>
		Down,
		/// <summary>
		/// 正常
		/// </summary>
		Normal,
		/// <summary>
		/// 悬浮
		/// </summary>
		Hover
	}

	/// <summary>
	///  代表了处理 Sidebar 事件的方法
	/// </summary>
	public delegate void SbGroupEventHandler (SbGroupEventArgs e);
	/// <summary>
	///  代表了处理 Sidebar 事件的方法
	/// </summary>
	public delegate void SbItemEventHandler (SbItemEventArgs e);

	/// <summary>
	/// SideBar 的摘要说明。
	/// </summary>
	public class SideBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 当当前显示的条目组发生更改时触发
		/// </summary>
		public event SbGroupEventHandler VisibleGroupChanged;
		/// <summary>
		/// 当鼠标在条目或条目组上按下时触发
		/// </summary>
		public event SbItemEventHandler ItemDown;
		/// <summary>
		/// 当鼠标在条目或条目组上释放时触发
		/// </summary>
		public event SbItemEventHandler ItemUp;
		/// <summary>
		/// 当鼠标在条目或条目组上单击时触发
		/// </summary>
		public event SbItemEventHandler ItemClick;

		/// <summary>
		/// Group headers in display order; their index decides their vertical slot in
		/// LayerOutComponents.
		/// </summary>
		private SbGroupCollection m_Groups;
		/// <summary>
		/// Shows the items of one group; its Group is what VisibleGroup and VisibleGroupIndex read
		/// and write.
		/// </summary>
		private SbItemsBox m_ItemsBox;
		private System.Windows.Forms.ImageList m_ImageList;
		private SbView m_View;
		/// <summary>
		/// One brush reused for every fill and text color. Paint and the drag marker set its Color
		/// before each use, so no step can rely on a color left by another.
		/// </summary>
		private System.Drawing.SolidBrush m_Brush;
		private System.Drawing.Pen m_Pen;
		private System.Drawing.Color m_GroupTextColor = Color.Black;
		private System.Drawing.Color m_GroupHeaderBackColor = Color.LightGray;
		private System.Drawing.Color m_ItemTextColor = Color.White;
		private SbFlatStyle m_FlatStyle;
		private SbItemStyle m_ItemStyle;

		/// <summary>
		/// Component under the pointer at the last MouseMove; it is reset to Normal before each new
		/// hit test.
		/// </summary>
		private SbComponent m_HoverComponent;
		/// <summary>
		/// Component pressed at MouseDown. MouseUp acts on it only if the button is released over
		/// it.
		/// </summary>
		private SbComponent m_DownComponent;
		private SbItem m_RadioSelectedItem;
		/// <summary>
		/// True from an accepted MouseDown until MouseUp. It stays false when the control is
		/// disabled or has no groups.
		/// </summary>
		private bool b_MouseDown;
		private bool b_AllowDragItem;
		/// <summary>
		/// Graphics for drawing the drag marker outside Paint. It is created during a drag and
		/// disposed on MouseUp.
		/// </summary>
		private Graphics m_CtlGraphics;
		private Cursor m_CursorDrag;
		/// <summary>
		/// Last drawn drag marker, kept so it can be invalidated and erased when the marker moves.
		/// </summary>
		private Rectangle m_DragPosRect = Rectangle.Empty;
		private ScrollDirection m_ScrollDirection;
		/// <summary>
		/// First tick comes 500 ms after a scroll starts, then every 250 ms, because each tick
		/// shortens the interval.
		/// </summary>
		private Timer m_ScrollTimer;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region *构造函数

		/// <summary>
		/// 初始化<see cref="SideBar"/>类的新实例。
		/// </summary>
		public SideBar ()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

			m_Groups = new SbGroupCollection ();
			m_ItemsBox = new SbItemsBox ();
			// Provisional bounds only; LayerOutComponents replaces them once groups exist or the
			// size or font changes.
			m_ItemsBox.Bounds = this.Bounds;

			m_Brush = new SolidBrush (this.BackColor);
			m_Pen = new Pen (Color.Black);

			// Loads the drag cursor from the assembly's embedded resource under SideBar's
			// namespace.
			m_CursorDrag = new Cursor (typeof (SideBar), "DRAGMOVE.CUR");

			// Paint fills the whole client area itself, so double buffering with all painting in
			// WM_PAINT avoids flicker.
			this.SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles ();

		}

		#endregion

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Disposing the container also disposes m_ScrollTimer, which
					// InitializeComponent created inside it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBar));
			this.m_ScrollTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_ScrollTimer
			// 
			this.m_ScrollTimer.Interval = 1000;
			this.m_ScrollTimer.Tick += new System.EventHandler(this.m_ScrollTimer_Tick);
			// 
			// SideBar
			// 
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.Name = "SideBar";
			resources.ApplyResources(this, "$this");
			this.MouseLeave += new System.EventHandler(this.SideBar_MouseLeave);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SideBar_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SideBar_MouseMove);
			this.BackColorChanged += new System.EventHandler(this.SideBar_BackColorChanged);
			this.FontChanged += new System.EventHandler(this.SideBar_FontChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SideBar_MouseDown);
			this.Resize += new System.EventHandler(this.SideBar_Resize);
			this.ForeColorChanged += new System.EventHandler(this.SideBar_ForeColorChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SideBar_MouseUp);
			this.SizeChanged += new System.EventHandler(this.SideBar_SizeChanged);
			this.ResumeLayout(false);
		}
		#endregion

		#region *公共属性

		/// <summary>
		/// 获取或设置 SideBar 的扁平样式
		/// </summary>
		[Description ("扁平样式")]
		[Category ("Appearance")]
		public SbFlatStyle FlatStyle
		{
			get
			{
				return m_FlatStyle;
			}
			set
			{
				// Repaints only on a real change.
				if (m_FlatStyle != value)
				{
					m_FlatStyle = value;
					this.Invalidate ();
				}
			}
		}

		/// <summary>
		/// Sidebar 中条目的显示方式
		/// </summary>
		[Description ("列表视图样式")]
		[Category ("Appearance")]
		public SbView View
		{
			get
			{
				return m_View;
			}
			set
			{
				if (m_View != value)
				{
					m_View = value;
					this.Invalidate ();
				}
			}
		}

		/// <summary>
		/// 获取或设置 SideBar 条目的单击行为样式
		/// </summary>
		[Description ("鼠标单击条目行为样式")]
		[Category ("Behavior")]
		public SbItemStyle ItemStyle
		{
			get
			{
				return m_ItemStyle;
			}
			set
			{
				// No repaint; the style is read only when an item is released in MouseUp.
				m_ItemStyle = value;
			}
		}

		/// <summary>
		/// 获取或设置一个值，通过该值指示此控件是否可进行条目拖放操作
		/// </summary>
		[Description ("是否允许鼠标拖放条目")]
		[Category ("Behavior")]
		public bool AllowDragItem
		{
			get
			{
				return b_AllowDragItem;
			}
			set
			{
				b_AllowDragItem = value;
			}
		}

		/// <summary>
		/// 获取 Sidebar 中条目组的集合
		/// </summary>
		public SbGroupCollection Groups
		{
			get
			{
				return m_Groups;
			}
		}

		/// <summary>
		/// 获取或设置 Sidebar 中单选的那个条目
		/// </summary>
		public SbItem RadioSelectedItem
		{
			get
			{
				return m_RadioSelectedItem;
			}
			set
			{
				// Keeps at most one item Pushed through this property: the old one is released
				// before the new one is pushed, and null just releases the current one. No repaint
				// here; MouseUp invalidates after setting it.
				if (!object.ReferenceEquals (m_RadioSelectedItem, value))
				{
					if (m_RadioSelectedItem != null)
					{
						m_RadioSelectedItem.Pushed = false;
					}
					m_RadioSelectedItem = value;
					if (m_RadioSelectedItem != null)
					{
						m_RadioSelectedItem.Pushed = true;
					}
				}
			}
		}

		/// <summary>
		/// 获取或设置一个对象，该对象指定保存条目所使用的图像集合
		/// </summary>
		[Description ("条目使用的图像列表")]
		[Category ("Appearance")]
		public System.Windows.Forms.ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				m_ImageList = value;
			}
		}

		/// <summary>
		/// 获取或设置组标题的文字颜色
		/// </summary>
		[Description ("组标题文本颜色")]
		[Category ("Appearance")]
		public System.Drawing.Color GroupTextColor
		{
			get
			{
				return m_GroupTextColor;
			}
			set
			{
				if (m_GroupTextColor != value)
				{
					m_GroupTextColor = value;
					this.Invalidate ();
				}
			}
		}

		/// <summary>
		/// 获取或设置组标题的背景颜色
		/// </summary>
		[Description ("组标题背景颜色")]
		[Category ("Appearance")]
		public System.Drawing.Color GroupHeaderBackColor
		{
			get
			{
				return m_GroupHeaderBackColor;
			}
			set
			{
				if (m_GroupHeaderBackColor != value)
				{
					m_GroupHeaderBackColor = value;
					this.Invalidate ();
				}
			}
		}

		/// <summary>
		/// 获取或设置条目的文本颜色
		/// </summary>
		[Description ("条目文本颜色")]
		[Category ("Appearance")]
		public System.Drawing.Color ItemTextColor
		{
			get
			{
				return m_ItemTextColor;
			}
			set
			{
				if (m_ItemTextColor != value)
				{
					m_ItemTextColor = value;
					this.Invalidate ();
				}
			}
		}

		/// <summary>
		/// 获取或设置 Sidebar 当前可见的条目组
		/// </summary>
		public SbGroup VisibleGroup
		{
			get
			{
				return m_ItemsBox.Group;
			}
			set
			{
				// Relayout must come before the repaint, because headers below the visible group
				// move when the items box changes place. The event passes -1, -1 where item events
				// pass mouse coordinates.
				if (!object.ReferenceEquals (m_ItemsBox.Group, value))
				{
					m_ItemsBox.Group = value;
					LayerOutComponents ();
					this.Invalidate ();
					if (VisibleGroupChanged != null)
					{
						VisibleGroupChanged (new SbGroupEventArgs (-1, -1, value));
					}
				}
			}
		}

		/// <summary>
		/// 获取或设置 Sidebar 当前可见的条目组的索引值
		/// </summary>
		public int VisibleGroupIndex
		{
			get
			{
				// -1 when no group is visible; LayerOutComponents relies on this.
				if (m_ItemsBox.Group == null) return -1;
				return m_Groups.IndexOf (m_ItemsBox.Group);
			}
			set
			{
				// No change check, so setting the current index still relays out and raises
				// VisibleGroupChanged.
				m_ItemsBox.Group = m_Groups[value];
				LayerOutComponents ();
				this.Invalidate ();
				if (VisibleGroupChanged != null)
				{
					VisibleGroupChanged (new SbGroupEventArgs (-1, -1, m_ItemsBox.Group));
				}
			}
		}

		#endregion

		#region *公共方法

		/// <summary>
		/// 调整控件的 Sidebar 组件布局
		/// </summary>
		public void LayerOutComponents ()
		{
			int visibleGroupIndex = VisibleGroupIndex;
			// Header height follows the font: a 9-point font gives (int)(9 + 14) = 23 pixels.
			int groupHeight = (int)(this.Font.Size + 14);

			// The items box starts right below the visible header, at 23 * (1 + 1) = 46 for index
			// 1. With no visible group the index is -1, so its top is 0. Its height is whatever
			// the headers' total height leaves free.
			m_ItemsBox.Bounds = new Rectangle (0, groupHeight * (visibleGroupIndex + 1), this.Width, this.Height - m_Groups.TotalHeight);
			for (int i = 0; i < m_Groups.Count; i++)
			{
				// Headers up to and including the visible one stack from the top. Later headers
				// are pushed below the items box, so with height 300, a 23-pixel header and a
				// total of 69, header 1 sits at 23 + 231 = 254 when group 0 is visible.
				if ((visibleGroupIndex < 0) || (i <= visibleGroupIndex))
				{
					m_Groups[i].Bounds = new Rectangle (0, i * groupHeight, this.Width, groupHeight);
				}
				else
				{
					m_Groups[i].Bounds = new Rectangle (0, i * groupHeight + m_ItemsBox.Height, this.Width, groupHeight);
				}
			}
		}
	
		/// <summary>
		/// 将指定的 SbGroup 添加到 Groups 集合中
		/// </summary>
		/// <param name="group">要添加到 Groups 集合中的 SbGroup</param>
		public void AddGroup (SbGroup group)
		{
			m_Groups.Add (group);
			// The first group added becomes visible directly, without raising VisibleGroupChanged.
			if (m_Groups.Count == 1)
			{
				m_ItemsBox.Group = group;
			}
			LayerOutComponents ();
		}

		/// <summary>
		/// 使用默认设置创建一个新的 SbGroup，并将其添加到 Groups 集合中
		/// </summary>
		/// <param name="text">要添加到 Groups 集合中的 SbGroup 的文本内容</param>
		public void AddGroup (string text)
		{
			AddGroup (new SbGroup (text));
		}

		/// <summary>
		/// 检索 Sidebar 中处于指定位置的 SbComponent
		/// </summary>
		/// <param name="x">指定位置的横坐标</param>
		/// <param name="y">指定位置的纵坐标</param>
		/// <returns>处于指定位置的 SbComponent</returns>
		public SbComponent GetComponentAt (int x, int y)
		{
			// Headers are tested before items; scroll buttons are not tested here. The result is
			// null when GetItemAt finds nothing.
			for (int i = 0; i < m_Groups.Count; i++)
			{
				SbGroup group = m_Groups[i];
				if (group.HitTest (x, y))
				{
					return group;
				}
			}
			return m_ItemsBox.GetItemAt (x, y, m_View, this.Font);
		}

		#endregion

		#region *事件操作

		private void SideBar_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Disabled controls paint lighter colors for the background, header text and item
			// text.
			if (this.Enabled)
			{
				m_Brush.Color = this.BackColor;
			}
			else
			{
				m_Brush.Color = ControlPaint.Light (this.BackColor);
			}
			g.FillRectangle (m_Brush, this.ClientRectangle);

			//画条目组
			if (this.Enabled)
			{
				m_Brush.Color = m_GroupTextColor;
			}
			else
			{
				m_Brush.Color = ControlPaint.LightLight (m_GroupTextColor);
			}
			// Headers are drawn before the items box, and the border last, so the border lies on
			// top of everything.
			int index;
			for (index = 0 ; index < m_Groups.Count; index ++)
			{
				m_Groups[index].Draw (g, m_Pen, m_Brush, this.Font, m_FlatStyle, this.Enabled, GroupHeaderBackColor);
			}

			//画当前的条目
			if (this.Enabled)
			{
				m_Brush.Color = m_ItemTextColor;
			}
			else
			{
				m_Brush.Color = ControlPaint.Light (m_ItemTextColor);
			}
			m_ItemsBox.Draw (g, m_Brush, this.Font, m_ImageList, m_View, this.Enabled, m_FlatStyle);
			Border3DStyle style;
			if (m_FlatStyle == SbFlatStyle.Flat)
				style = Border3DStyle.Flat;
			else
				style = Border3DStyle.SunkenInner;
			ControlPaint.DrawBorder3D (g, this.ClientRectangle, style);
		}

		private void SideBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.Enabled)
				return;

			// Drag mode only applies when dragging is allowed and the press started on an item.
			if (b_MouseDown && b_AllowDragItem && m_DownComponent is SbItem)
			{
				Cursor.Current = m_CursorDrag;
				if (m_CtlGraphics == null)
				{
					m_CtlGraphics = this.CreateGraphics ();
				}
				
				//看看有没有拖到组上
				SbGroup grp = m_Groups.GetGroupAt (e.X, e.Y);
				if (grp != null)
				{
					this.VisibleGroup = grp;
				}
				else if ((e.Y > m_ItemsBox.Y && e.Y < m_ItemsBox.Y + 20 && m_ItemsBox.ScrollButtonUp.Visible))
				{
					m_ScrollDirection = ScrollDirection.Up;
					m_ScrollTimer.Interval = 500;
					m_ScrollTimer.Start ();
				}
				else if ((e.Y < m_ItemsBox.Bottom && e.Y > m_ItemsBox.Bottom - 20 && m_ItemsBox.ScrollButtonDown.Visible))
				{
					m_ScrollDirection = ScrollDirection.Down;
					m_ScrollTimer.Interval = 500;
					m_ScrollTimer.Start ();
				}
				else
				{
					if (m_ScrollTimer.Enabled)
					{
						m_ScrollTimer.Stop ();
					}
				}

				m_Brush.Color = ControlPaint.DarkDark (this.BackColor);
				// The marker is drawn straight onto the control. The old rectangle is invalidated
				// only when the marker moves to another row, so Paint erases it.
				Rectangle redrawRect = m_DragPosRect;
				m_ItemsBox.DrawDragPos (m_CtlGraphics, m_Brush, e.X, e.Y, out m_DragPosRect);
				if (redrawRect.Y != m_DragPosRect.Y)
				{
					this.Invalidate (redrawRect);
				}

				// Skips the hover logic for the whole drag.
				return;
			}
			if (m_HoverComponent != null)
			{
				m_HoverComponent.MouseState = MouseState.Normal;
			}
			m_HoverComponent = null;
			//先看看鼠标有没有滑动条目组上
			for (int i = 0; i < m_Groups.Count; i ++)
			{
				SbGroup group = m_Groups[i];
				if (group.HitTest (e.X, e.Y))
				{
					m_HoverComponent = group;
				}
			}
			if (m_HoverComponent == null)
			{
				// A scroll button counts as hovered only while it is the pressed component, so
				// plain hovering never highlights it.
				if (m_ItemsBox.ScrollButtonDown.HitTest (e.X, e.Y) && 
					ReferenceEquals (m_DownComponent, m_ItemsBox.ScrollButtonDown))
				{
					m_HoverComponent = m_ItemsBox.ScrollButtonDown;
				}
				else if (m_ItemsBox.ScrollButtonUp.HitTest (e.X, e.Y) && 
					ReferenceEquals (m_DownComponent, m_ItemsBox.ScrollButtonUp))
				{
					m_HoverComponent = m_ItemsBox.ScrollButtonUp;
				}
				else
				{
					m_HoverComponent = m_ItemsBox.GetItemAt (e.X, e.Y, m_View, this.Font);
				}
			}

			// While pressed, the pressed component shows Down only while the pointer is over it.
			// Moving off it stops any auto-scroll.
			if (b_MouseDown)
			{
				if (m_DownComponent != null)
				{
					if (object.ReferenceEquals (m_HoverComponent, m_DownComponent))
					{
						m_DownComponent.MouseState = MouseState.Down;
					}
					else
					{
						m_DownComponent.MouseState = MouseState.Normal;
						if (m_ScrollTimer.Enabled)
						{
							m_ScrollTimer.Stop ();
						}
					}
					this.Invalidate ();
					return;
				}
			}
			else if (m_HoverComponent != null)
			{
				m_HoverComponent.MouseState = MouseState.Hover;
			}

			this.Invalidate ();
		}

		private void SideBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Presses are ignored when disabled or empty, and b_MouseDown stays false.
			if (!this.Enabled || m_Groups.Count <= 0)
				return;
			b_MouseDown = true;
			if (m_DownComponent != null)
			{
				m_DownComponent.MouseState = MouseState.Normal;
			}
			m_DownComponent = null;
			// Headers take priority and return at once, with no scrolling or item handling.
			for (int i = 0 ; i < m_Groups.Count; i ++)
			{
				SbGroup group = m_Groups[i];
				if (group.HitTest (e.X, e.Y))
				{
					m_DownComponent = group;
					group.MouseState = MouseState.Down;
					this.Invalidate ();
					return;
				}
			}
			//看看有没有点到按钮
			if (m_ItemsBox.ScrollButtonDown.HitTest (e.X, e.Y))
			{
				m_DownComponent = m_ItemsBox.ScrollButtonDown;
				m_ScrollDirection = ScrollDirection.Down;
				m_ScrollTimer.Interval = 500;
				m_ScrollTimer.Start ();
			}
			else if (m_ItemsBox.ScrollButtonUp.HitTest (e.X, e.Y))
			{
				m_DownComponent = m_ItemsBox.ScrollButtonUp;
				m_ScrollDirection = ScrollDirection.Up;
				m_ScrollTimer.Interval = 500;
				m_ScrollTimer.Start ();
			}
			else
			{
				SbItem item = m_ItemsBox.GetItemAt (e.X, e.Y, m_View, this.Font);
				if (item != null)
				{
					m_DownComponent = item;
					item.MouseState = MouseState.Down;
					// ItemDown fires on press, before any click or drag outcome is known.
					if (ItemDown != null)
					{
						ItemDown (new SbItemEventArgs (e.X, e.Y, item));
					}
					if (b_AllowDragItem)
					{
						m_CtlGraphics = this.CreateGraphics ();
					}
				}
			}
			// Repaints only the pressed component's bounds.
			if (m_DownComponent != null)
			{
				m_DownComponent.MouseState = MouseState.Down;
				this.Invalidate (m_DownComponent.Bounds);
			}
		}

		private void SideBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Press state, cursor and timer are reset even when the control is disabled.
			b_MouseDown = false;
			if (Cursor.Current != Cursors.Default)
			{
				Cursor.Current = Cursors.Default;
			}
			if (m_ScrollTimer.Enabled)
			{
				m_ScrollTimer.Stop ();
			}

			// The drop runs before the Enabled check. The item is taken out of its parent's list
			// and is inserted into the items box's list only when GetIndexOfDragPos returns a
			// non-negative index.
			if (b_AllowDragItem && m_DownComponent is SbItem)
			{
				if (m_CtlGraphics != null)
				{
					m_CtlGraphics.Dispose ();
				}
				SbItem item = (SbItem) m_DownComponent;
				item.Parent.Items.Remove (item);
				//看看是否要插入条目
				int index = m_ItemsBox.GetIndexOfDragPos (e.X, e.Y);
				if (index >= 0)
				{
					m_ItemsBox.Items.Insert (index, item);
				}
				this.Invalidate (m_ItemsBox.Bounds);
			}

			if (!this.Enabled || m_Groups.Count <= 0)
				return;
			//在滚动条区域分派事件，当然优先级是最高的
			if (m_DownComponent != null)
			{
				m_DownComponent.MouseState = MouseState.Normal;
			}
			// Actions need the release to land on the component that was pressed.
			if (m_DownComponent != null && m_DownComponent.HitTest (e.X, e.Y))
			{
				if (m_DownComponent is SbGroup)
				{
					// Returns before m_DownComponent is cleared; the next MouseDown resets it.
					this.VisibleGroup = (SbGroup) m_DownComponent;
					return;
				}
				else if (m_DownComponent is SbScrollButton)
				{
					SbScrollButton button = (SbScrollButton) m_DownComponent;
					if (button.ScrollDirection == ScrollButton.Down)
					{
						m_ItemsBox.StartIndex ++;
					}
					else
					{
						m_ItemsBox.StartIndex --;
					}

					this.Invalidate (m_ItemsBox.Bounds);
					return;
				}
				else if (m_DownComponent is SbItem)
				{
					SbItem item = (SbItem) m_DownComponent;
					// PushButton style changes no state; ToggleButton flips Pushed, and
					// RadioButton moves the single selection to this item.
					switch (m_ItemStyle)
					{
						case SbItemStyle.ToggleButton:
							item.Pushed = ! item.Pushed;
							this.Invalidate (item.Bounds);
							break;
						case SbItemStyle.RadioButton:
							this.RadioSelectedItem = item;
							this.Invalidate ();
							break;
					}
					// ItemClick is raised before ItemUp, and both only when the release is over
					// the pressed item.
					if (ItemClick != null)
					{
						ItemClick (new SbItemEventArgs (e.X, e.Y, item));
					}
					if (ItemUp != null)
					{
						ItemUp (new SbItemEventArgs (e.X, e.Y, item));
					}
				}
			}
			m_DownComponent = null;
		}

		private void SideBar_MouseLeave(object sender, System.EventArgs e)
		{
			// Clears hover and pressed visuals and stops scrolling. b_MouseDown is left as it is.
			if (m_HoverComponent != null)
			{
				m_HoverComponent.MouseState = MouseState.Normal;
				this.Invalidate (m_HoverComponent.Bounds);
			}
			if (m_DownComponent != null)
			{
				m_DownComponent.MouseState = MouseState.Normal;
				this.Invalidate (m_DownComponent.Bounds);
			}
			if (m_ScrollTimer.Enabled)
			{
				m_ScrollTimer.Stop ();
			}
		}

		private void m_ScrollTimer_Tick(object sender, System.EventArgs e)
		{
			// After the first tick, the delay drops to 250 ms so held scrolling speeds up.
			m_ScrollTimer.Interval = 250;
			if (m_ScrollDirection == ScrollDirection.Down)
			{
				// Scrolling stops once the scroll button for that direction is no longer visible.
				if (!m_ItemsBox.ScrollButtonDown.Visible)
				{
					m_ScrollTimer.Stop ();
				}
				else
				{
					m_ItemsBox.StartIndex ++;
				}
			}
			else if (m_ScrollDirection == ScrollDirection.Up)
			{
				if (!m_ItemsBox.ScrollButtonUp.Visible)
				{
					m_ScrollTimer.Stop ();
				}
				else
				{
					m_ItemsBox.StartIndex --;
				}
			}

			this.Invalidate (m_ItemsBox.Bounds);
		}

		private void SideBar_SizeChanged(object sender, System.EventArgs e)
		{
			// Header height depends on the font and the items box height on the control size, so
			// size and font changes both need a relayout.
			this.LayerOutComponents ();
			this.Invalidate ();
		}

		private void SideBar_FontChanged(object sender, System.EventArgs e)
		{
			this.LayerOutComponents ();
			this.Invalidate ();
		}

		private void SideBar_Resize(object sender, System.EventArgs e)
		{
			LayerOutComponents ();
			this.Invalidate ();
		}

		private void SideBar_BackColorChanged(object sender, System.EventArgs e)
		{
			this.Invalidate ();
		}

		private void SideBar_ForeColorChanged(object sender, System.EventArgs e)
		{
			this.Invalidate ();
		}

		#endregion

	}
}
