/*
 * Models a sidebar of group headers, each owning a list of items, and lays out and paints the
 * items of one chosen group inside a scrollable box. SbComponent supplies shared bounds, text, tag
 * and mouse state. SbItemsBox computes an item height from the view and font, shows the slice of
 * the group's items starting at StartIndex, stacks those items vertically, and toggles its up and
 * down scroll buttons. Draw stores the visible-item count and assigns item bounds. GetDragPosY,
 * scroll-button visibility and item hit tests all read those results, so they reflect the most
 * recent Draw. The event argument classes pair a point with the group or item it refers to.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections;

namespace SideBar
{
  /// <summary>
  /// Shared layout sizes used by the classes below. The item margins are added to the font size to
  /// get an item height, and ALIGN_MARGIN is the inset applied to scroll buttons and item rows.
  /// </summary>
  public abstract class SbDef
  {
    public const int DEFAULT_SBWIDTH		= 120;
    public const int SBHEADER_HEIGHT		= 22;
    public const int ITEM_LARGE_MARGIN		= 48;
    public const int ITEM_SMALL_MARGIN		= 14;
    public const int SCROLLBUTTON_WIDTH		= 16;
    public const int ALIGN_MARGIN			= 4;
  }
  
  // component
  public class SbComponent
  {
    protected int m_X		= 0;
    protected int m_Y		= 0;
    protected object m_Tag	= null;
    
    protected string m_Text;
    /// <summary>
    /// The default width and height have the same values as DEFAULT_SBWIDTH and SBHEADER_HEIGHT, so
    /// a new component is header sized.
    /// </summary>
    protected int m_Width	= 120;
    protected int m_Height	= 22;
    protected MouseState m_MouseState = MouseState.Normal;

    public SbComponent()
    {
    }

    // properties
    public virtual int X
    {
      get { return m_X; }
      set   { m_X = value; }
    }
    
    public virtual int Y
    {
      get           { return m_Y; }
      set           { m_Y = value; }
    }
    
    public virtual int Width
    {
      get           { return m_Width; }
      set           { m_Width = value; }
    }

    public virtual int Height
    {
      get           { return m_Height; }
      set           { m_Height = value; }
    }
    
    public virtual MouseState MouseState
    {
      get       { return m_MouseState; }
      set       { m_MouseState = value; }
    }
    
    public virtual object Tag
    {
      get       { return m_Tag; }
      set       { m_Tag = value; }
    }
    
    public virtual string Text
    {
      get       { return m_Text; }
      set       { m_Text = value; }
    }
    
    /// <summary>
    /// Right and Bottom are exclusive edges: X = 10 and Width = 120 give Right = 130.
    /// </summary>
    public virtual int Right
    {
      get       { return m_X + m_Width; }
    }
    
    public virtual int Bottom
    {
      get       { return m_Y + m_Height; }
    }
    
    /// <summary>
    /// The setter writes the fields directly and skips the virtual X, Y, Width and Height setters.
    /// For that reason SbItemsBox also overrides Bounds so that its buttons still move.
    /// </summary>
    public virtual Rectangle Bounds
    {
      get       { return new Rectangle(m_X, m_Y, m_Width, m_Height); }
      set { m_X = value.X;
            m_Y = value.Y;
            m_Width = value.Width;
            m_Height = value.Height; }
    }

    // methods
    public virtual bool HitTest(int x, int y)
    {
      // create region from component bounds
      Region rgn = new Region(Bounds);

      return rgn.IsVisible(x, y);
    }
  }

  /// <summary>
  /// Holds the current group, the scroll offset (m_StartIndex) and the visible-row capacity from
  /// the last Draw (m_CurrentMaxItemsCount).
  /// </summary>
  public class SbItemsBox : SbComponent
  {
    private SbGroup m_CurrentGroup;
    
    // buttons
    private SbScrollButton m_ButtonUp;
    private SbScrollButton m_ButtonDown;

    private int m_StartIndex;
    private int m_CurrentMaxItemsCount;
    
    /// <summary>
    /// At construction the box is 0,0,120,22, so the up button lands at (100,4) and the down button
    /// at (100,2), since 22 - 16 - 4 = 2. Later size setters move them.
    /// </summary>
    public SbItemsBox()
    {
      // create scroll buttons
      m_ButtonUp = new SbScrollButton(ScrollButton.Up);
      m_ButtonDown = new SbScrollButton(ScrollButton.Down);

      // set initial scroll buttons bounds
      m_ButtonUp.Bounds = new Rectangle(Right - SbDef.SCROLLBUTTON_WIDTH - SbDef.ALIGN_MARGIN,
                                      Y + SbDef.ALIGN_MARGIN,
                                      SbDef.SCROLLBUTTON_WIDTH,
                                      SbDef.SCROLLBUTTON_WIDTH);
      m_ButtonDown.Bounds = new Rectangle(Right - SbDef.SCROLLBUTTON_WIDTH - SbDef.ALIGN_MARGIN,
                                        Bottom - SbDef.SCROLLBUTTON_WIDTH - SbDef.ALIGN_MARGIN,
                                        SbDef.SCROLLBUTTON_WIDTH,
                                        SbDef.SCROLLBUTTON_WIDTH);
    }

    // properties
    public SbGroup Group
    { 
      get { return m_CurrentGroup; }
      // Scrolling resets to the top only when a different group is assigned; assigning the same
      // group keeps the position.
      set { if (m_CurrentGroup != value)
            {
              m_CurrentGroup = value;
              m_StartIndex = 0;
            }
          }
    }
    
    public SbScrollButton ScrollButtonUp
    {
      get   { return m_ButtonUp; }
    }
    
    public SbScrollButton ScrollButtonDown
    {
      get   { return m_ButtonDown; }
    }
    
    public SbItemCollection Items
    {
      // Returns null when no group is selected, so callers must check Group first.
      get   { if (m_CurrentGroup == null)
                return null;
              return m_CurrentGroup.Items; }
    }
    
    public int StartIndex
    {
      get { return m_StartIndex; }
      // Negative values are silently ignored. No upper bound is applied here.
      set   { if (value < 0) return; m_StartIndex = value; }
    }

    public override int Y
    {
      get       { return base.Y; }
      // Both buttons follow a move. The down button uses Bottom, which already includes the new Y.
      set   { base.Y = value;
            if (m_ButtonUp != null) m_ButtonUp.Y = value + SbDef.ALIGN_MARGIN;
            if (m_ButtonDown != null) m_ButtonDown.Y = Bottom - m_ButtonDown.Height - SbDef.ALIGN_MARGIN; }
    }
    
    public override int Width
    {
      get       { return base.Width; }
      // Keeps both buttons right-aligned, ALIGN_MARGIN inside the new right edge.
      set   { base.Width = value;
            if (m_ButtonUp != null) m_ButtonUp.X = Right - m_ButtonUp.Width - SbDef.ALIGN_MARGIN;
            if (m_ButtonDown != null) m_ButtonDown.X = Right - m_ButtonDown.Width - SbDef.ALIGN_MARGIN; }
    }
    
    public override int Height
    {
      get       { return base.Height; }
      // Only the down button depends on height; the up button stays anchored to the top.
      set { base.Height = value;
            if (m_ButtonDown != null) m_ButtonDown.Y = Bottom - m_ButtonDown.Height - SbDef.ALIGN_MARGIN; }
    }
    
    public override Rectangle Bounds
    {
      get       { return base.Bounds; }
      set { base.Bounds = value;
            if (m_ButtonUp != null)
            {
              m_ButtonUp.X = Right - m_ButtonUp.Width - SbDef.ALIGN_MARGIN;
              m_ButtonUp.Y = m_Y + SbDef.ALIGN_MARGIN;
            }
            if (m_ButtonDown != null)
            {
              m_ButtonDown.X = Right - m_ButtonDown.Width - SbDef.ALIGN_MARGIN;
              m_ButtonDown.Y = Bottom - m_ButtonDown.Height - SbDef.ALIGN_MARGIN;
            }
          }
    }

    // methods
    public int GetIndexOfDragPos(int x, int y)
    {
      if (m_CurrentGroup == null)
        return -1;
        
      if (Items.Count == 0)
        return 0;

      // get current item height
      int ItemHeight = Items[0].Height;

      // get current index
      int index = m_StartIndex + ((y - Y - 2) / ItemHeight);

      return  Math.Min(index, Items.Count);
    }
    
    /// <summary>
    /// Returns the vertical position of the insertion marker. The row is clamped to
    /// 0..m_CurrentMaxItemsCount and then to the items left after StartIndex. With Y = 100, height
    /// 22 and y = 150 the row is 2, but if only one item follows StartIndex the result is 100 + 22
    /// = 122. An empty group gives Y + 1.
    /// </summary>
    public int GetDragPosY(int x, int y)
    {
      int curY;
      if (m_CurrentGroup == null)
        return -1;
        
      if (Items.Count <= 0)
        return Y + 1;

      // get current item height
      int ItemHeight = Items[0].Height;

      // get index
      int index = (y - Y - 2) / ItemHeight;
      if (index < 0)
        index = 0;
      if (index > m_CurrentMaxItemsCount)
        index = m_CurrentMaxItemsCount;
      
      curY = Y + ItemHeight * Math.Min(index, Items.Count - m_StartIndex);
      
      return curY;
    }
    
    /// <summary>
    /// Paints a 2-pixel bar from x = 2 to 4 pixels short of the up button's left edge and hands the
    /// painted rectangle back through rc. Only y affects where the bar goes.
    /// </summary>
    public void DrawDragPos(Graphics g, SolidBrush brush, int x, int y, out Rectangle rc)
    {
      int curY = GetDragPosY(x, y);
      
      rc = new Rectangle(2, curY, m_ButtonUp.X - 4, 2);
      
      g.FillRectangle(brush, rc);
    }
    
    /// <summary>
    /// Up is shown once scrolled past the first item. Down is shown while items remain below the
    /// window: StartIndex 2 with capacity 5 and 9 items gives 7 &lt; 9, so it is visible. Both read
    /// the capacity stored by Draw.
    /// </summary>
    private void UpdateScrollButtonVisible()
    {
      m_ButtonUp.Visible = (m_CurrentGroup == null) || (m_StartIndex == 0) ? false : true;
      m_ButtonDown.Visible = (m_CurrentGroup == null) || ((m_StartIndex + m_CurrentMaxItemsCount) >= Items.Count) ? false : true;
    }
    
    /// <summary>
    /// The height is font.Size plus a margin, truncated: an 8.25 font in a small view gives 22, and
    /// in LargeIcon gives 56. Items are stacked from Y + ALIGN_MARGIN at x = 0 across the full
    /// width. Items outside the window keep whatever bounds they had before. The buttons are drawn
    /// last so they paint over the rows.
    /// </summary>
    public void Draw(Graphics g, SolidBrush brush, Font font, ImageList imageList, SbView view, bool enabled, SbFlatStyle style)
    {
      // do only all if a group has been selected
      if (m_CurrentGroup == null)
        return;
        
      // get item height, depending of the currently selected style
      int ItemHeight;
      
      switch(view)
      {
        case SbView.LargeIcon:
          ItemHeight = (int) (font.Size + SbDef.ITEM_LARGE_MARGIN);
          break;
        default:
          ItemHeight = (int) (font.Size + SbDef.ITEM_SMALL_MARGIN);
          break;
      }
      
      // calculate maxnumber of visible items
      m_CurrentMaxItemsCount = (Height - 2) / ItemHeight;
      
      // now draw the current items
      for (int i = m_StartIndex, cnt = 0; (i < Items.Count) && (cnt < m_CurrentMaxItemsCount); i++, cnt++)
      {
        SbItem item = Items[i];

        item.Bounds = new Rectangle(0,
                                    Y + cnt * ItemHeight + SbDef.ALIGN_MARGIN,
                                    Width,
                                    ItemHeight);
        
        item.Draw(g, brush, font, imageList, view);
      }

      // This must follow the capacity calculation above, or visibility would use the previous
      // count.
      UpdateScrollButtonVisible();
      
      m_ButtonUp.Draw(g, enabled, style);
      m_ButtonDown.Draw(g, enabled, style);
    }
    
    /// <summary>
    /// Uses the same formula as Draw without storing the result: Height 300 with height 22 gives
    /// 298 / 22 = 13.
    /// </summary>
    public int GetMaxVisibleItemsCount(SbView view, Font font)
    {
      int ItemHeight = GetItemHeight(view, font);
      
      return (Height - 2) / ItemHeight; 
    }
    
    /// <summary>
    /// Repeats the height switch in Draw, so both must change together or hit tests will disagree
    /// with painting.
    /// </summary>
    public int GetItemHeight(SbView view, Font font)
    {
      int ItemHeight;

      switch(view)
      {
        case SbView.LargeIcon:
          ItemHeight = (int) (font.Size + SbDef.ITEM_LARGE_MARGIN);
          break;
        default:
          ItemHeight = (int) (font.Size + SbDef.ITEM_SMALL_MARGIN);
          break;
      }
      
      return ItemHeight;
    }
        
    /// <summary>
    /// Tests only the visible window, and relies on item bounds from the last Draw done with the
    /// same view and font. It returns the first hit in list order, or null.
    /// </summary>
    public SbItem GetItemAt(int x, int y, SbView view, Font font)
    {
      if (m_CurrentGroup == null)
        return null;
      
      // calculate maxnumber of visible items
      int MaxVisibleItems = GetMaxVisibleItemsCount(view, font);
      
      // search the visible items for the given position
      for (int i = StartIndex, cnt = 0; (i < Items.Count) && (cnt < MaxVisibleItems); i++, cnt++)
      {
        SbItem item = Items[i];
        
        if (item.HitTest(x, y))
          return item;
      }
      
      return null;
    }

  }

  // items collection class
  public class SbItemCollection
  {
    /// <summary>
    /// ArrayList of SbItem. Add and Insert set each item's Parent to the owning group; Remove and
    /// RemoveAt leave Parent as it was.
    /// </summary>
    ArrayList m_Items;
    SbGroup   m_Parent;
    
    // ctor
    public SbItemCollection(SbGroup parent)
    {
      m_Items = new ArrayList();
      m_Parent = parent;
    }

    // properties
    public int Count
    {
      get
      {
        return m_Items.Count;
      }
    }
    
    // methods
    public void Clear()
    {
      m_Items.Clear();
    }
    
    public int IndexOf(SbItem obj)
    {
      return m_Items.IndexOf(obj);
    }
    
    public bool Contains(SbItem obj)
    {
      return m_Items.Contains(obj);
    }
    
    public void Add(SbItem obj)
    {
      // A null item is ignored.
      if (obj != null)
      {
        m_Items.Add(obj);
        obj.Parent = m_Parent;
      }
    }

    public void Add(string text, int imageIndex)
    {
      SbItem obj = new SbItem(text, imageIndex);
      m_Items.Add(obj);
      obj.Parent = m_Parent;
    }

    /// <summary>
    /// Unlike Add, there is no null check, so a null obj raises NullReferenceException at the
    /// Parent assignment. An index past Count throws from ArrayList.Insert.
    /// </summary>
    public void Insert(int index, SbItem obj)
    {
      m_Items.Insert(index, obj);
      obj.Parent = m_Parent;
    }
    
    public void Remove(SbItem obj)
    {
      m_Items.Remove(obj);
    }
    
    public void RemoveAt(int index)
    {
      m_Items.RemoveAt(index);
    }

    // indexer
    public SbItem this[int index]
    {
      get
      {
        // Out-of-range reads return null instead of throwing. The indexer has no setter.
        if ((index < 0) || (index > m_Items.Count-1))
          return null;
        
        return (SbItem) m_Items[index];
      }
    }
  }
  
  public class SbGroup : SbComponent
  {
    private SbItemCollection m_Items;

    // methods
    public SbGroup()
    {
      // The collection is given this group so that added items point back to it.
      m_Items = new SbItemCollection(this);
    }
    
    public SbGroup(string text) : this()
    {
      m_Text = text;
    }

    // properties
    public SbItemCollection Items
    {
      get       { return m_Items; }
    }
    
    // methods
    public void Draw(Graphics g, Pen pen, SolidBrush brush, Font font, SbFlatStyle style, bool enabled, Color groupHeaderBackColor)
    {
      // The flags combine in order: pushed when the mouse is down, replaced by inactive when
      // disabled, then Flat added for the flat style.
      ButtonState state = ButtonState.Normal;
      
      if (m_MouseState == MouseState.Down)
        state = ButtonState.Pushed;
        
      if (!enabled)
        state = ButtonState.Inactive;
        
      if (style == SbFlatStyle.Flat)
        state |= ButtonState.Flat;

      // draw the raised border
      ControlPaint.DrawButton(g, Bounds, state);
      SolidBrush BackBrush = new SolidBrush(groupHeaderBackColor);
      // The fill is inset 1 pixel top and bottom, so the button's top and bottom border lines
      // drawn just before stay visible.
      g.FillRectangle(BackBrush, (int)Bounds.X, (int)Bounds.Y + 1, (int)Bounds.Width, (int)Bounds.Height - 2);
      BackBrush.Dispose();
      
      // draw the text centered
      if (m_Text != null)
      {
        SizeF size = g.MeasureString(m_Text, font);
        // The x position ignores X and centres over Width: a width of 120 and text 50 wide give x
        // = 35. The y position is offset from m_Y.
        float x = (Width - size.Width)/2;
        float y = m_Y + (Height - size.Height)/2;
        
        g.DrawString(m_Text, font, brush, x, y);
      }
    }
  }
  
  // Groups
  public class SbGroupCollection
  {
    // variables
    SideBar m_Parent;

    // array with all groups
    private ArrayList m_Groups;
    
    // methods
    public SbGroupCollection()
    {
      m_Groups = new ArrayList();
    }
    
    // properties
    public int TotalHeight
    {
      // Assumes every group has the first group's height: 3 groups of 22 give 66. An empty
      // collection gives 0.
      get
      {
        if (m_Groups.Count <= 0)
          return 0;
        
        return this[0].Height * Count;
      }
    }

    // methods
    public SbGroup GetGroupAt(int x, int y)
    {
      // Returns the first group in list order whose bounds contain the point, or null.
      for (int i=0; i<Count; i++)
      {
        SbGroup obj = this[i];
        if (obj.HitTest(x, y))
          return obj;
      }
      
      return null;
    }

    // properties
    public int Count
    {
      get
      {
        return m_Groups.Count;
      }
    }
    
    // methods
    public void Clear()
    {
      m_Groups.Clear();
    }
    
    public int IndexOf(SbGroup obj)
    {
      return m_Groups.IndexOf(obj);
    }
    
    public bool Contains(SbGroup obj)
    {
      return m_Groups.Contains(obj);
    }
    
    public void Add(SbGroup obj)
    {
      // Null groups are ignored. Unlike items, groups get no parent link.
      if (obj != null)
        m_Groups.Add(obj);
    }
    
    public void Insert(int index, SbGroup obj)
    {
      if (obj != null)
        m_Groups.Insert(index, obj);
    }
    
    public void Remove(SbGroup obj)
    {
      m_Groups.Remove(obj);
    }
    
    public void RemoveAt(int index)
    {
      m_Groups.RemoveAt(index);
    }

    // indexer
    public SbGroup this[int index]
    {
      get
      {
        // Out-of-range reads return null instead of throwing.
        if ((index < 0) || (index > m_Groups.Count-1))
          return null;
        
        return (SbGroup) m_Groups[index];
      }
    }
  }
  
  // Events
  // SbGroup event args
  public class SbGroupEventArgs : EventArgs
  {
    // variables
    private int m_X;
    private int m_Y;
    private SbGroup m_Group;
    
    // methods
    public SbGroupEventArgs()
    {
    }

    /// <summary>
    /// The parameterless constructor leaves the point at 0,0 and the group null until the
    /// properties are set.
    /// </summary>
    public SbGroupEventArgs(int x, int y, SbGroup group)
    {
      m_X = x;
      m_Y = y;
      m_Group = group;
    }
    
    // properties
    public SbGroup Group
    {
      get           { return m_Group; }
      set           { m_Group = value; }
    }

    public int X
    {
      get           { return m_X; }
      set           { m_X = value; }
    }
    
    public int Y
    {
      get           { return m_Y; }
      set           { m_Y = value; }
    }
  }
  
  // SbItem event args
  public class SbItemEventArgs : EventArgs
  {
    // variables
    private int m_X;
    private int m_Y;
    private SbItem m_Item;
    
    // methods
    public SbItemEventArgs()
    {
    }

    /// <summary>
    /// As with groups, the parameterless form leaves the point zero and the item null.
    /// </summary>
    public SbItemEventArgs(int x, int y, SbItem item)
    {
      m_X = x;
      m_Y = y;
      m_Item = item;
    }
    
    // properties
    public SbItem Item
    {
      get           { return m_Item; }
      set           { m_Item = value; }
    }
    
    public int X
    {
      get           { return m_X; }
      set           { m_X = value; }
    }
    
    public int Y
    {
      get           { return m_Y; }
      set           { m_Y = value; }
    }
  }

  // normal items (not more groups)
  public class SbItem : SbComponent
  {
    // variables
    public int ImageIndex = -1;
    private bool b_Pushed = false;

    private SbGroup m_Parent;

    // ctor
    public SbItem()
    {
    }

    public SbItem(string text, int imageIndex)
    {
      m_Text = text;
      ImageIndex = imageIndex;
    }
    
    // properties
    public bool Pushed
    {
      get           { return b_Pushed; }    
      set           { b_Pushed = value; }    
    }

    public SbGroup Parent
    {
      get           { return m_Parent; }
      set           { m_Parent = value; }
    }
    
    // methods
    public void Draw(Graphics g, SolidBrush brush, Font font, ImageList imageList, SbView view)
    {
      Rectangle rect = Rectangle.Empty;
      
      // draw image if one is present
      if ((view != SbView.List) && (imageList != null))
      {
        if ((ImageIndex >= 0) && (ImageIndex < imageList.Images.Count))
        {
          Image img = imageList.Images[ImageIndex];
          
          switch(view)
          {
            case SbView.LargeIcon:
              rect = new Rectangle(Width / 2 - 17,
                                   Y + 1,
                                   34,
                                   34);
              break;
            default:
              rect = new Rectangle(7,
                                   Y + Height / 2 - 7,
                                   18,
                                   18);
              break;
          }
          
          g.DrawImage(img, rect);
        }
      }
      
      // draw text if one is present
      if (m_Text != null)
      {
        SizeF size = g.MeasureString(m_Text, font);
        
        float x;
        float y;
        
        switch(view)
        {
          case SbView.SmallIcon:
            x = 28;
            y = Y + (Height - size.Height) / 2 + 2;
            break;
          
          default:
            x = (Width - size.Width)/2;
            y = Bottom - size.Height - SbDef.ALIGN_MARGIN - 1;
            break;
        }
        
        // calculate item border region on list view
        if (view == SbView.List)
          rect = new Rectangle((int)(x-1), (int)y-1, (int)(size.Width+2), (int)(size.Height+2));
        
        // draw the item text
        if (b_Pushed)
        {
          g.FillRectangle(Brushes.DarkBlue, x, y, size.Width - 1, size.Height - 1);
          g.DrawString(m_Text, font, Brushes.White, x, y);
        }
        else
        {
          g.DrawString(m_Text, font, brush, x, y);
        }
      }
      
      // draw the mouse state border
      switch(m_MouseState)
      {
        case MouseState.Down:
          ControlPaint.DrawBorder3D(g, rect, Border3DStyle.SunkenInner);
          break;
        case MouseState.Hover:
          ControlPaint.DrawBorder3D(g, rect, Border3DStyle.RaisedOuter);
          break;
      }
    }    
    
    /// <summary>
    /// The width passed is Right - 20, which leaves out the strip where the scroll buttons sit. At
    /// X = 0 and Width = 120 the hit width is 100, ending where the buttons begin at x = 100.
    /// </summary>
    public override bool HitTest(int x, int y)
    {
      // create region from component bounds
      Rectangle r = new Rectangle(m_X, m_Y, Right - SbDef.SCROLLBUTTON_WIDTH - SbDef.ALIGN_MARGIN, m_Height);
      Region rgn = new Region(r);

      return rgn.IsVisible(x, y);
    }
  }
}
