using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
namespace App.Drawing
{
  /// <summary>
  /// Scrolling list control that keeps a row offset, a focused row and a list of selected row
  /// indices, and draws only the rows inside the client area. Scroll position is kept in pixels and
  /// the row offset is derived from it in row units.
  /// </summary>
  public class VirtualListBox:ScrollableControl
  {
    #region Events
    //-----------------------------------------------------------------------------------------
    protected override bool IsInputKey(Keys keyData)
    {
      // Up and Down are claimed as input keys so the control receives them in OnKeyDown instead of
      // the form using them for focus navigation.
      if ((keyData & Keys.Down) == Keys.Down || (keyData & Keys.Up) == Keys.Up)
        return true;
      return base.IsInputKey(keyData);
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
      // An empty list has no row to move to or select, so its keys are passed on unhandled.
      if (Items().Count == 0)
      {
        base.OnKeyDown (e);
        return;
      }
      switch(e.KeyCode)
      {
        case Keys.End:
          // End moves focus to the last row first, so itemfrom already names that row when the
          // selection below is built.
          OffsetSelectedItem(ScrollEventType.Last,0);
          // With Shift in multiple mode the range runs from the pivot to the last row. Without
          // Shift the last row becomes the new pivot.
          if(Manager().ListSelectionMode ==SelectionMode.Multiple && (e.Shift))
            SetItems(Items().Count-1);
          else
            selectFrom = Items().Count-1;
          e.Handled = true;
          return;
          //--------------------
        case Keys.Home:
          OffsetSelectedItem(ScrollEventType.First,0);
          if(Manager().ListSelectionMode ==SelectionMode.Multiple && (e.Shift))
            SetItems(0);
          else
            selectFrom=0;
          e.Handled = true;
          return;
          //--------------------
        case Keys.Next: //PgDn
          // Page Down moves focus a page first, so itemfrom is the page's end row for the Shift
          // range or the new pivot.
          OffsetSelectedItem(ScrollEventType.LargeIncrement,0);
          if(Manager().ListSelectionMode ==SelectionMode.Multiple && (e.Shift))
            SetItems(itemfrom);
          else
            selectFrom=itemfrom;
          e.Handled = true;
          return;
          //--------------------
        case Keys.Prior: //PgUp
          OffsetSelectedItem(ScrollEventType.LargeDecrement,0);
          if(Manager().ListSelectionMode ==SelectionMode.Multiple && (e.Shift))
            SetItems(itemfrom);
          else
            selectFrom=itemfrom;
          e.Handled = true;
          return;
          //--------------------
        case Keys.Down:
          NextItem();
          e.Handled = true;
          return;
          //--------------------
        case Keys.Up:
          LastItem();
          e.Handled = true;
          return;
          //--------------------
        case Keys.Space:
          // Space toggles the focused row, if one is left (a click below the rows focuses none).
          // Its position in selectedItems is looked up because removal goes by list position,
          // not by row index.
          if(selectedItems.Contains(itemfrom))
          {
            int i = selectedItems.IndexOf(itemfrom);
            SetSelectedIndex(i,false);
          }
          else if (itemfrom != -1 && itemfrom < Items().Count)
            AddToSelection(itemfrom,false);
          // Both branches pass false, so the change event is raised once here.
          Manager().OnSelectionChanged();
          e.Handled = true;
          return;
          //--------------------
        default:
          base.OnKeyDown (e);
          return;
      }
    }
    //-----------------------------------------------------------------------------------------
    private void NextItem()
    {
      // Does nothing on the last row, so focus never passes the end of the list.
      if (itemfrom < Items().Count-1)	
      {
        // SelectItem moves itemfrom past skip rows. Every later step in this method uses the new
        // value.
        SelectItem(itemfrom);
        if (Manager().ListSelectionMode ==SelectionMode.Multiple) 
        {
          // Ctrl moves focus without changing the selection. Only the row is repainted to show the
          // moved focus.
          if((Control.ModifierKeys & Keys.Control) ==Keys.Control)
          {
            Invalidate(this.GetItemBounds(itemfrom));
          }
          else if((Control.ModifierKeys & Keys.Shift) ==Keys.Shift)
          {
            // Shift rebuilds the selection as the range from the pivot to the new focus row.
            ClearSelection();
            SetItems(itemfrom);

          }
          else
            SetFocusIndex(itemfrom);
          // Only an unmodified move resets the pivot, so Shift ranges keep their anchor.
          if ((Control.ModifierKeys ==Keys.None))
            selectFrom = itemfrom;
        }
        else
          SetFocusIndex(itemfrom);

        // When focus moves below the last visible row, scroll one row per step until it is
        // visible. For example, with offset 10 and page size 5, focus on 16 gives 16-14 = 2 steps.
        if (itemfrom > offset+PageSize()-1)
        {
          int scroll = itemfrom-(offset+PageSize()-1);
          for (int i=0;i<scroll;i++)
            OffsetSelectedItem(ScrollEventType.SmallIncrement,0);
        }
      }
    }
    //-----------------------------------------------------------------------------------------
    private void LastItem()
    {
      // Mirrors NextItem for moving up. Does nothing on the first row.
      if (itemfrom > 0)		
      {
        LastSelectItem(itemfrom);
        if (Manager().ListSelectionMode ==SelectionMode.Multiple)
        {
          if((Control.ModifierKeys & Keys.Control) ==Keys.Control)
          {
            Invalidate(this.GetItemBounds(itemfrom));
          }
          else if((Control.ModifierKeys & Keys.Shift) ==Keys.Shift)
          {
            ClearSelection();
            SetItems(itemfrom);
          }
          else
            SetFocusIndex(itemfrom);
          if ((Control.ModifierKeys ==Keys.None))
            selectFrom = itemfrom;
        }
        else
          SetFocusIndex(itemfrom);

        // When focus moves above the first visible row, scroll up by the number of rows it went
        // past.
        if (itemfrom < offset)
        {
          int scroll = offset - itemfrom;
          for (int i=0;i<scroll;i++)
            OffsetSelectedItem(ScrollEventType.SmallDecrement,0);
        }		
      }	
    }
    //-----------------------------------------------------------------------------------------
    private void SelectItem(int itm)
    {
      // Ignore skip items
      int d = itm;
      // The post-increment tests d and then advances it, so the first row checked is itm+1. If no
      // non-skip row is found, the loop leaves d equal to Count.
      while ((d++)<Items().Count-1)  {
        if ((Items()[d].Kind & RowFlags.SkipItem) !=RowFlags.SkipItem)
          break;// go forward to find a non-skip item
        
      }
      // Safety check : if no more forward items exists, keep the current item
      if (d == Items().Count)   
      {
        // Every row after itm is a skip row, so focus stays where it was.
        itemfrom = itm;
        return;
      }

      // The old row and the new row are both repainted so the focus mark moves.
      Invalidate(this.GetItemBounds(itm));
      itemfrom = d;
      Invalidate(this.GetItemBounds(itemfrom));

    }
    //-----------------------------------------------------------------------------------------
    private void LastSelectItem(int itm)
    {
      int d = itm;
      // The post-decrement checks itm-1 first. When no non-skip row is found, the loop ends with d
      // at -1.
      while ((d--) > 0)  {
        if ((Items()[d].Kind & RowFlags.SkipItem) !=RowFlags.SkipItem)
          break;// go backward to find a non-skip item
      }
      // Safety check : if no more backward items exists, keep the current item
      if (d < 0)   
      {
        itemfrom = itm;
        return;
      }
      Invalidate(this.GetItemBounds(itm));
      itemfrom = d;
      Invalidate(this.GetItemBounds(itemfrom));
    }
    //-----------------------------------------------------------------------------------------
    private void OffsetSelectedItem(ScrollEventType type, int val)
    {

      // Current pixel scroll position. Each case below changes both this value and the row offset,
      // and these two must stay in step (ovl = offset * itemHeightValue).
      int ovl = ScrollPosition();
      ScrollEventType st = type;
      switch (st)
      { 
        case ScrollEventType.First:
          if (itemfrom != 0)
          {
            // Scrolls to the top only when focus is not already on row 0.
            ovl = offset = 0;

            SetScrollPosition(ovl);// Set the item
          }

          // If row 0 is a skip row, focus moves forward to the first row that can be selected.
          if ((Manager().Items[offset].Kind &
            RowFlags.SkipItem)== RowFlags.SkipItem)	
          {
            itemfrom = offset;
            NextItem();
          }
          else
            SetFocusIndex(offset);
          break;
          //--------------------
        case ScrollEventType.Last:
          // When every row fits on one page, no scrolling is needed.
          if (Items().Count < PageSize() )
          {
            offset =ovl = 0;
          }
          else if  (offset != itemlist.Count-PageSize())
          {

            Size s = this.AutoScrollMinSize;
            // The pixel position of the last full page is the total content height minus the
            // height of whole visible rows.
            ovl = s.Height-PageHeight();
            offset = itemlist.Count-PageSize();
            SetScrollPosition(ovl);	
          }
          
          // If the last row is a skip row, focus moves back to the nearest row that can be
          // selected.
          if ((Manager().Items[itemlist.Count -1].Kind & RowFlags.SkipItem) == RowFlags.SkipItem)	
          {
            itemfrom = itemlist.Count-1;
            LastItem();
          }
          else
            SetFocusIndex(itemlist.Count-1);


          break;
          //--------------------
        case ScrollEventType.SmallDecrement:
          
          // Already at the top, so the offset is not changed.
          if (ovl == 0)
            break;
          ovl -= itemHeightValue;
          ovl = Math.Max (0,ovl);
          
          // Offset is clamped at zero the same way the pixel position is clamped above.
          if (offset>0)
              offset--;
              
          // Scroll the list
          SetScrollPosition(ovl);
          break;
          //--------------------
        case ScrollEventType.LargeDecrement:
          // Focus on the first row means there is nothing to page up to.
          if (itemfrom ==0)			
            break;
          // The view scrolls only when focus is already at the top visible row. Otherwise focus
          // jumps to the top of the current page. Paging back PageSize-1 rows keeps one row
          // overlapping.
          if (itemfrom <=offset)
          {
            Invalidate(GetItemBounds(itemfrom));
            offset = Math.Max(0,offset-this.PageSize()+1);
            itemfrom = offset;
            ovl = offset*itemHeightValue;
            SetScrollPosition(ovl);	
          }
          // Skip rows are stepped over, moving forward at the list start because nothing lies
          // before it.
          if ( (Manager().Items[offset].Kind & 
            RowFlags.SkipItem)==RowFlags.SkipItem)	
          {
            itemfrom = offset;
            if (offset == 0)
            {
              NextItem();					
            }
            else
              LastItem();
          }
          else
            SetFocusIndex(offset);
          
          break;
          //--------------------
        case ScrollEventType.SmallIncrement:
          // SmallIncrement moves one row; the row offset, and the pixel position with it, stop at
          // the last full page.
          if (offset<itemlist.Count-PageSize())
              offset++;
          ovl = offset*itemHeightValue;

          // Scroll the list
          SetScrollPosition(ovl);
          break;
          //--------------------
        case ScrollEventType.LargeIncrement:
          // Focus on the last row means there is nothing to page down to.
          if (itemfrom == Items().Count-1)
            break;// nothing to do

          Invalidate(GetItemBounds(itemfrom));
          // The first press moves focus to the bottom visible row. Later presses scroll a page,
          // keeping one row of overlap.
          if (itemfrom<offset+PageSize()-1)
          {
            itemfrom = Math.Min(offset+PageSize()-1, Manager().Items.Count-1);
          }
          else
          {
            // Offset is capped so the last page is full. For example, with 50 rows and page size
            // 10, the offset is at most 40.
            offset = Math.Min(itemfrom,itemlist.Count-PageSize());
            itemfrom = Math.Min(itemfrom+PageSize()-1, Items().Count-1);
            ovl = offset*itemHeightValue;
            SetScrollPosition(ovl);	
          }
          if ( (Manager().Items[itemfrom].Kind & 
            RowFlags.SkipItem)==RowFlags.SkipItem)	
          {
            // A skip row at the very end can only be left by moving up.
            if (itemfrom == Items().Count-1)
            {
              LastItem();	
            }
            else 
              NextItem();					
          }
          else
            SetFocusIndex(itemfrom);
          break;
          //--------------------
        case ScrollEventType.ThumbTrack:
          // Converts the thumb pixel position into a row offset. Near the bottom, one extra row is
          // added so the last row comes fully into view.
          offset = val/itemHeightValue;
          if (val+itemHeightValue>=AutoScrollMinSize.Height-PageHeight())
            offset++;
          // Never past the last full page.
          offset = Math.Max(0, Math.Min(offset, itemlist.Count-PageSize()));
          // Snaps the scroll bar to a whole-row boundary.
          SetScrollPosition(offset*itemHeightValue);	
          break;
      }
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnMouseWheel (MouseEventArgs e)
    {
      // The base wheel handling is not called. All wheel scrolling goes through ScrollByWheel so
      // the row offset stays in step.
      ScrollByWheel(e);
    }

    public void ScrollByWheel(MouseEventArgs e)
    {
      // Abort if we are not moving
      if ((offset==0) && (e.Delta>0)) return;
      // Abort if we are at the end of the visible items
      if ((offset==Items().Count-PageSize())
      || (Items().Count<PageSize()))
      {
        if (e.Delta<0) return;
      
      }
      // A standard wheel notch is 120 units, so one notch scrolls LinesPerNotch rows. With the
      // default of 3 that is 3*18 = 54 pixels.
      int scrollwheeltick = (e.Delta * LinesPerNotch()) / 120;
      int ofs = scrollwheeltick * itemHeightValue;

      // Wheel up (positive delta) lowers the offset. The result is clamped to the range 0 to
      // Count-PageSize.
      offset = Math.Max(0, offset+(-(ofs/((int) itemHeightValue))));	
      if (Items().Count<PageSize())
        offset = 0;
      else
        offset = Math.Min(Items().Count-PageSize(),offset);
        
      SetScrollPosition(offset*itemHeightValue);
    }
    //-----------------------------------------------------------------------------------------
    #endregion Events
    //-----------------------------------------------------------------------------------------
    #region Windows API

    private const int SB_VERT = 1;
    /// <summary>
    /// Scroll-info mask flags and the bar selector used with GetScrollInfo and SetScrollInfo.
    /// </summary>
    private const int SIF_POS = 4;
    private const int SIF_TRACKPOS = 16;
    private const int SIF_ALL = 23;
    //-----------------------------------------------------------------------------------------
    public int ScrollPosition() 
    {
      NativeMethods.ScrollInfo si = new NativeMethods.ScrollInfo();
      // The structure must carry its own size before the native call accepts it.
      si.Size = Marshal.SizeOf (si);
      si.Mask = SIF_POS;
      NativeMethods.GetScrollInfo (this.Handle, SB_VERT, ref si);
      return si.Position; 
    }
    //-----------------------------------------------------------------------------------------
    public void SetScrollPosition(int newPos) 
    { 
      NativeMethods.ScrollInfo si = new NativeMethods.ScrollInfo();
      si.Size = Marshal.SizeOf (si);
      si.Mask = SIF_ALL;
      // Reads the full current state first so only the position field changes on the write back.
      NativeMethods.GetScrollInfo (this.Handle, SB_VERT, ref si);
      si.Position = newPos;
      si.Mask = SIF_POS; 

      // The native bar and the control's display rectangle are both moved. If only one were moved,
      // the drawn rows and the thumb would disagree.
      NativeMethods.SetScrollInfo (this.Handle, SB_VERT, ref si, true);

      // Set the controls pos. Mono's SetDisplayRectLocation moves by the old position plus the new
      // one; its AutoScrollPosition moves to the position given.
      if (MonoScrollBars)
        this.AutoScrollPosition = new Point(-this.DisplayRectangle.X, newPos);
      else
        this.SetDisplayRectLocation (this.DisplayRectangle.X, -newPos);
      // Mono draws its own scroll bar, which the native call does not reach: its thumb follows here.
      if (VerticalScroll.Visible)
        VerticalScroll.Value = BarValue(newPos);
      this.Invalidate();
    }

    // Where the vertical bar stands for a position: its thumb stops one page before its maximum.
    int BarValue(int position)
    {
      return Math.Max(VerticalScroll.Minimum, Math.Min(position, VerticalScroll.Maximum - VerticalScroll.LargeChange + 1));
    }

    /// <summary>
    /// Mono's vertical bar, once it stands elsewhere than the rows (a thumb drag, a click on its
    /// track), takes the rows there. Its arrows step it by its own small change, and its events say
    /// no orientation: once the vertical bar has so moved, the list takes its own one-row step that
    /// way, and the bar stands where the rows are. On Windows the bar always stands where the rows are.
    /// </summary>
    protected override void OnScroll(ScrollEventArgs se)
    {
      base.OnScroll(se);
      if (se.Type == ScrollEventType.SmallIncrement || se.Type == ScrollEventType.SmallDecrement)
        stepFrom = VerticalScroll.Value;
      else if (stepFrom >= 0 && VerticalScroll.Value != stepFrom)
      {
        OffsetSelectedItem(VerticalScroll.Value > stepFrom ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement, 0);
        se.NewValue = VerticalScroll.Value;
      }
      else if (VerticalScroll.Visible && VerticalScroll.Value != BarValue(ScrollPosition()))
        OffsetSelectedItem(ScrollEventType.ThumbTrack, VerticalScroll.Value);
      if (se.Type == ScrollEventType.EndScroll)
        stepFrom = -1;
    }
    // Where the vertical bar stood when an arrow was clicked, until the bar's step ends; -1 otherwise.
    int stepFrom = -1;
    #region Scroll Stuff

    // Set offset so that the item is visible
    internal void ScrollToItem (int newOffset, bool bFull)
    {
      // Check for the visible items
      if (newOffset < 0 ||
        (newOffset> offset && newOffset<offset+PageSize()))
      {
        if (bFull ==true)
          SetFocusIndex(newOffset);
        return;
      }

      // The offset is capped so the last page stays full instead of leaving empty space under the
      // final row.
      if (newOffset > Items().Count - PageSize())
      {
        offset = Math.Max (0, Items().Count-PageSize());
      }
      else
        offset = newOffset;

      // The scroll range is refreshed before positioning, so the new position fits within it.
      this.AutoScrollMinSize = new Size(TotalWidth(), TotalItemHeight());

      SetScrollPosition(offset*itemHeightValue);

      if (bFull == true)
        SetFocusIndex(newOffset);
    }

    #endregion
    #endregion

    #region Collections

    /// <summary>
    /// Holds boxed row indices of the selected rows, in the order they were added.
    /// </summary>
    ArrayList selectedItems = new ArrayList();
    ItemCollection itemlist = new ItemCollection();
    #endregion
    #region Properties
    //-----------------------------------------------------------------------------------------
    private ListingControl manager;
    // Height of the rows
    internal int itemHeightValue=18;
    // Stores offset in List (virtual) mode
    private int offset;
    // Stores the focused item
    private int itemfrom=-1;
    // Stores the pivot item of a range selection
    private int selectFrom;
    // Number of lines to scroll per mouse wheel notch
    private int linesPerNotch=3;
    private bool allowSelection=true;
    private bool showColumnLines;
    private bool showRowLines;
    internal bool resizeRedrawFlag;
    // Draw a focus rectangle around the focused row
    internal bool focusRectFlag = true;
    private bool dragAllowed;
    // Color for table gridlines
    internal Color gridLineColor = Color.Gainsboro;
    // Color for selected rows
    internal Color selectedRowFill=Color.LightSteelBlue;
    internal Color headerFill = Color.White;
    // Alternating row colors
    internal Color oddRowFill = Color.White;
    internal Color evenRowFill = Color.White;
    /// <summary>
    /// These timers scroll one row while a drag hovers within ScrollMoveMargin pixels of the top or
    /// bottom edge. Each tick stops its timer, so a new DragOver is needed to continue.
    /// </summary>
    Timer topscroller=new Timer();
    Timer bottomscroller=new Timer();
    /// <summary>
    /// Mono draws the scroll bars itself, as child controls over the client area. A bar moves before
    /// it tells the list (its WM_VSCROLL carries no position), then raises Scroll where it stands.
    /// </summary>
    static readonly bool MonoScrollBars = Type.GetType("Mono.Runtime") != null;
    private int dragScrollInterval = 250;
    private ImageList itemImages = new ImageList();
    private const int ScrollMoveMargin = 6;
    //-----------------------------------------------------------------------------------------
    public ImageList ItemImages()
    {
      return itemImages;
    }
    public void SetItemImages(ImageList images)
    {
      itemImages = images;
    }
    internal ListingControl Manager()
    {
      return manager;
    }
    internal void SetManager(ListingControl listing)
    {
      manager = listing;
    }
    internal ItemCollection Items()
    {
      return itemlist;
    }
    internal ArrayList SelectedIndices()
    {
      return selectedItems;
    }
    internal int ItemHeight()
    {
      return itemHeightValue;
    }
    internal void SetItemHeight(int height)
    {
      itemHeightValue = height;
    }
    private int PageSize()
    {
      // Counts whole rows only. A partly visible bottom row is not counted. Throws if the item
      // height is 0.
      // Mono's horizontal bar lies over the bottom of the client area.
      int height = this.ClientSize.Height;
      if (MonoScrollBars && HorizontalScroll.Visible)
        height -= SystemInformation.HorizontalScrollBarHeight;
      return height / itemHeightValue;
    }
    private int PageHeight()
    {
      return PageSize() * itemHeightValue;
    }
    public int TotalWidth()
    {
      int width = 0;
      if (Manager() != null)
      {
        foreach (ColumnHeaderButton col in Manager().Columns)
        {
          // A hidden header hides its buttons too; its columns still hold the rows' cells.
          if (col.Visible || !Manager().HeaderVisible)
            width += col.Width;
        }
      }
      return width;
    }
    public int TotalItemHeight()
    {
      return itemlist.Count * itemHeightValue;
    }
    internal bool RedrawOnResize()
    {
      return resizeRedrawFlag;
    }
    internal void SetRedrawOnResize(bool value)
    {
      resizeRedrawFlag = value;
      // Keeps the control style in step with the stored flag.
      this.ResizeRedraw = value;
    }
    public bool AllowSelection()
    {
      return allowSelection;
    }
    public void SetAllowSelection(bool value)
    {
      allowSelection = value;
    }
    internal bool ShowColumnLines()
    {
      return showColumnLines;
    }
    internal void SetShowColumnLines(bool value)
    {
      showColumnLines = value;
    }
    public bool ShowRowLines()
    {
      return showRowLines;
    }
    public void SetShowRowLines(bool value)
    {
      showRowLines = value;
    }
    internal Color GridColor()
    {
      return gridLineColor;
    }
    internal void SetGridColor(Color color)
    {
      gridLineColor = color;
    }
    internal Color SelectedRowColor()
    {
      return selectedRowFill;
    }
    internal void SetSelectedRowColor(Color color)
    {
      selectedRowFill = color;
    }
    internal Color HeaderColor()
    {
      return headerFill;
    }
    internal void SetHeaderColor(Color color)
    {
      headerFill = color;
    }
    internal Color OddRowColor()
    {
      return oddRowFill;
    }
    internal void SetOddRowColor(Color color)
    {
      oddRowFill = color;
      this.Invalidate();
    }
    internal Color EvenRowColor()
    {
      return evenRowFill;
    }
    internal void SetEvenRowColor(Color color)
    {
      evenRowFill = color;
      this.Invalidate();
    }
    internal int LinesPerNotch()
    {
      return linesPerNotch;
    }
    internal void SetLinesPerNotch(int lines)
    {
      linesPerNotch = lines;
    }
    internal bool DragAllowed()
    {
      return dragAllowed;
    }
    internal void SetDragAllowed(bool value)
    {
      dragAllowed = value;
    }
    public int DragScrollInterval()
    {
      return dragScrollInterval;
    }
    public void SetDragScrollInterval(int interval)
    {
      dragScrollInterval = interval;
    }
    #endregion Properties
    #region Constructor
    public VirtualListBox():base()
    {
      InitializeComponent();
      // Set styles for windows standard handling
      SetStyle(
        ControlStyles.UserPaint
        | ControlStyles.ResizeRedraw
        | ControlStyles.Selectable
        | ControlStyles.AllPaintingInWmPaint
        | ControlStyles.OptimizedDoubleBuffer, true);
      // Drops are accepted so rows can be moved within the list.
      AllowDrop = true;
      topscroller.Tick+=new EventHandler(topscroller_Tick);
      bottomscroller.Tick+=new EventHandler(bottomscroller_Tick);
    }
    #endregion Constructor
    private Pen gridPen;
    private SolidBrush bgBrush;
    Pen gridPen_get()
    {
      if (gridPen == null)
      {
        // Created once from the grid colour at first use. A later SetGridColor does not update an
        // existing pen.
        gridPen = new Pen (this.GridColor());
        gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      }
      return gridPen;
    }
    void gridPen_set(Pen p)
    {
      // Setting null disposes the current pen so it is rebuilt at next use.
      if (p == null && gridPen != null)
        gridPen.Dispose();
      gridPen = p;
    }
    SolidBrush bgBrush_get()
    {
      if (bgBrush == null)
        bgBrush = new SolidBrush(BackColor); 
      return bgBrush;
    }
    void bgBrush_set(SolidBrush b)
    {
      if (b == null && bgBrush != null)
        bgBrush.Dispose();
      bgBrush = b;
    }
   
    protected override void OnPaint(PaintEventArgs pe) 
    {
      // Embedded editor controls are placed before rows are drawn, so they line up with the
      // current offset.
      SetupLayout();
      // The header's columns (and the footer) follow the rows sideways.
      Manager().ScrollHeader();
      Rectangle r = pe.ClipRectangle;
      // The row rectangle is reused for each row. Only its location and size change.
      r.Height = itemHeightValue;
      // Setup graphic info for correct drawing of scrollbars etc. An empty list still gives one
      // pixel of height: Mono shows a vertical bar when the horizontal one is taller than the list,
      // and an empty canvas gives that bar the range -1..-1, which Mono's next layout throws on.
      AutoScrollMinSize = new Size (TotalWidth(), Math.Max(1, this.TotalItemHeight()));
      // Ensure that we redraw correctly at runtime & in designer.
      if (!DesignMode)
        Manager().FireListRefreshed();


      // Only draw the visible rows

      int i = offset ;
      // The loop runs up to PageSize inclusive, so a partly visible bottom row is also drawn.
      for (; i < itemlist.Count && (i-offset)<= this.PageSize(); i++)
      {

        r.Location = new Point (AutoScrollPosition.X, ((i-offset) * itemHeightValue));
        r.Size = new Size (this.DisplayRectangle.Width, this.itemHeightValue);
        
        DrawItemState s =  selectedItems.Contains(i) ?DrawItemState.Selected:DrawItemState.Default;
        if (i == itemfrom) // set the focus
          s |= DrawItemState.Focus; 
        // draw the row
        this.Manager().PaintColumnItem (
          pe.Graphics, 
          this.Font, 
          r, 
          i, 
          s,
          this.ForeColor, 
          this.BackColor);

        if (this.Focused && i == itemfrom && focusRectFlag) //focus row
        {
          // The focus rectangle is drawn one pixel inside the row so it does not overlap the
          // neighbouring rows.
          r.Inflate(-1,-1);
          ControlPaint.DrawFocusRectangle(pe.Graphics,r);
        }
      }

      // Number of rows drawn. The rest of the client area below them is filled with alternating
      // row colours.
      int j = i - offset; // how many visible
      if ((j) * ItemHeight() <= ClientSize.Height)
      {
        int k = PageSize() - j;
        for (int n = 0; n <= k; n++)
        {
          Rectangle rc = this.DisplayRectangle;
          rc.Y = (n+j) * this.ItemHeight();
          rc.Height = itemHeightValue;
          // The parity is offset by one so filler rows continue the odd/even pattern.
          bgBrush_get().Color = ((n + j - 1) % 2 == 0)?oddRowFill:evenRowFill;
          pe.Graphics.FillRectangle (bgBrush_get(), rc);
          
        }
      }

      if ((ShowColumnLines()) || (ShowRowLines()))
      {
        DrawGridlines(pe.Graphics, this.ClientRectangle);
      }
    }
  
    //-----------------------------------------------------------------------------------------
    /// <summary>
    /// draws the gridlines on the control
    /// </summary>
    /// <param name="g">Graphics</param>
    /// <param name="inRectangle">Rectangle to draw in</param>
    private void DrawGridlines(Graphics g, Rectangle inRectangle)
    {
      int i;
      Rectangle rect2;
      if (ShowColumnLines())
      {
        // loop it
        for (i = 0; i < this.Manager().Columns.Count; i++)
        {
          if (this.Manager().Columns[i].Visible==true)
          {
            // Column lines are shifted by the horizontal scroll and drawn 2 pixels inside the
            // cell's right edge.
            rect2 = this.Manager().CalculateColumnRectByCol(i,inRectangle);
            rect2.X = rect2.X + AutoScrollPosition.X;
            g.DrawLine(gridPen_get(), rect2.Right-2  , rect2.Top,rect2.Right-2, inRectangle.Bottom);
          }
        }
      }
      if (ShowRowLines())	
      {
        // One extra line covers the partly visible bottom row.
        int num1 = this.ClientSize.Height / this.ItemHeight()+1;
        for (i = 0; i < num1; i++)
        {
          int x8 = i * itemHeightValue;
          g.DrawLine(
            gridPen_get()
            ,g.VisibleClipBounds.Left
            ,x8
            ,g.VisibleClipBounds.Right
            ,x8);
        }
      }
    }
    //-----------------------------------------------------------------------------------------
    private static ScrollEventType []stLarge  = new ScrollEventType[9]
        {
            ScrollEventType.SmallDecrement, ScrollEventType.SmallIncrement,
            ScrollEventType.LargeDecrement, ScrollEventType.LargeIncrement,
            ScrollEventType.ThumbPosition,  ScrollEventType.ThumbTrack,
            ScrollEventType.First,  ScrollEventType.Last,  ScrollEventType.EndScroll
            };
    /// <summary>
    /// Low 16 bits of a message parameter, for example the scroll request code in a WM_VSCROLL
    /// wParam.
    /// </summary>
    internal static int LowWord(int word)
    {
      return (int) (((word) & 0xffff));
    }
    public static int HighWord(int integer)
    {
      // When the top bit is set, the arithmetic shift keeps the sign. Otherwise the result is
      // masked to 16 bits.
      if ((integer & 0x80000000) == 0x80000000)
        return (integer >> 0x10);
      else
        return (integer >> 0x10) & 0xffff;
    }
    //-----------------------------------------------------------------------------------------
    protected override void WndProc(ref Message m)
    {

      switch (m.Msg)
      {
        #region case 0x000F: // WM_PAINT
        case 0x000F: 
          base.WndProc (ref m);
          break;
        #endregion
        #region case 0x0115: // WM_VSCROLL
        // Vertical scroll messages are handled here instead of in the base class, so the row
        // offset and focus move together with the pixel position.
        case 0x0115: 
          {
            // Mono's bar says where it stands in Scroll (OnScroll), after it has moved.
            if (MonoScrollBars)
              break;
            uint x = (uint)m.WParam.ToInt32();
            // The low word of wParam is the scroll request. It maps onto ScrollEventType values.
            ScrollEventType x1= (ScrollEventType)LowWord ((int)x);

            NativeMethods.ScrollInfo si = new NativeMethods.ScrollInfo();
            si.Size = Marshal.SizeOf (si);
            // The track position is read from the bar, because the 16-bit position in wParam
            // cannot hold large values.
            si.Mask = SIF_TRACKPOS;
            NativeMethods.GetScrollInfo (this.Handle, SB_VERT, ref si);

            OffsetSelectedItem(x1,si.TrackPosition);
            m.Result = IntPtr.Zero;
            break;
          }
          #endregion
        #region case 0x0114: // WM_HSCROLL
        case 0x0114:
          base.WndProc (ref m);
          // The header is redrawn so its columns follow the horizontal scroll of the rows.
          Manager().Header.Refresh ();
          Invalidate(GetItemBounds(itemfrom));

          break;
          #endregion
        #region case 0x0005: // WM_SIZE:
        case 0x0005: // WM_SIZE:
          int pageSize;
          // The high word of the WM_SIZE lParam is the new client height in pixels.
          pageSize = HighWord(m.LParam.ToInt32());
          int myOffset = ScrollPosition();
          // When the view was at the bottom and grows taller, it scrolls back so no empty space is
          // left under the last row.
          if (myOffset >= AutoScrollMinSize.Height - pageSize && myOffset != 0) // scrolled to the bottom
          {
            SetScrollPosition(Math.Max(0, AutoScrollMinSize.Height - pageSize));
            // The row offset follows the pixel position, so the last row stays at the bottom.
            offset = Math.Max(0, Items().Count - pageSize / ItemHeight());
            Invalidate();
          }
          if (Manager() != null)
            Manager().Header.Invalidate();
          m.Result = IntPtr.Zero;
          break;
          #endregion
        default:
          base.WndProc(ref m);
          break;
      }
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
      // Mono sends no WM_SIZE (see WndProc): when the list grows past its last row, the rows come
      // down so that the last one stays at the bottom.
      int last = Math.Max(0, itemlist.Count - PageSize());
      if (MonoScrollBars && offset > last)
      {
        offset = last;
        SetScrollPosition(offset*itemHeightValue);
      }
    }
    //-----------------------------------------------------------------------------------------
    #region EventHandling

    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick (e);
      // The index is -1 when the click is below the last row.
      int m = ItemIndexAtPoint(this.PointToClient(Control.MousePosition));
      Manager().FireListSelected(m);	
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnLostFocus (EventArgs e)
    {
      base.OnLostFocus (e);
      Invalidate(GetItemBounds(itemfrom));
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnGotFocus (EventArgs e)
    {
      base.OnGotFocus (e);
      Invalidate(GetItemBounds(itemfrom));
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnMouseDown (MouseEventArgs e)
    {
      // Taking focus first lets the key handling and the focus rectangle follow the click.
      this.Focus(); // Gain focus if control does not have it

      Manager().FireListClick(e.X, e.Y, e.Button);

      if (e.Button == MouseButtons.Right)
      {
        // Change the selected item when right-clicked
        int i = this.ItemIndexAtPoint(this.PointToClient(Control.MousePosition));
        // Right-click inside the existing selection keeps it, so a context menu can act on every
        // selected row.
        if (!this.selectedItems.Contains(i))
        this.HandleItemClick(e.X, e.Y);
      }
      else
      {
        HandleItemClick(e.X, e.Y); 
        int i = this.ItemIndexAtPoint(this.PointToClient(Control.MousePosition));
        if (i != -1 && DragAllowed())
        {
          Size dragsize = SystemInformation.DragSize;
          // A drag starts only after the mouse leaves a rectangle of the system drag size centred
          // on the press point.
          this.dragSize = new Rectangle(new Point(e.X - (dragsize.Width / 2), e.Y - (dragsize.Height / 2)), dragsize);
        }
        else
        {					
          this.dragSize = Rectangle.Empty;
        }
      }
      base.OnMouseDown (e);
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnMouseUp (MouseEventArgs e)
    {
      base.OnMouseUp (e);
      dragSize = Rectangle.Empty;
      canDrag = false;
      this.Manager().DoMouseUp(e.X, e.Y, e.Button);
    }
    //-----------------------------------------------------------------------------------------
    Rectangle dragSize = Rectangle.Empty;
    bool canDrag = false;
    protected override void OnMouseMove (MouseEventArgs e)
    {
      base.OnMouseMove (e);
      int num = this.ItemIndexAt(e.X, e.Y);
      if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
      {
        // Handle item dragging
        if (((dragSize != Rectangle.Empty) && !dragSize.Contains(e.X, e.Y)) && !this.canDrag)
        {
          // Setup image if any & do drag
          this.Manager().GetHeaderColumnImageList();
          this.Manager().FireColumnDragEnd();
          this.canDrag = true;
          if (this.ItemImages().Images.Count > 0 && SelectedIndices().Count > 0)
          {
            Point point1 = e.Location;
            // The drag image is anchored by the cursor's position within the first selected row.
            // With no row selected (a Ctrl-click took the last one off) the drag goes without it.
            Rectangle rectangle1 = this.GetItemBounds((int) SelectedIndices()[0]);
            if (ImageListInterop.BeginDrag(this.ItemImages().Handle, 0, point1.X - rectangle1.X, point1.Y - rectangle1.Y) == true)
            {
              // The dragged data is the row index as an Int32. OnDragEnter accepts only this type.
              this.DoDragDrop(num, DragDropEffects.Move);
              ImageListInterop.EndDrag();
            }
          }
          else 
          {
            this.DoDragDrop(num, DragDropEffects.Move);
          }
          // DoDragDrop blocks until the drop ends. After that the drag state is reset.
          this.canDrag = false;
          this.dragSize = Rectangle.Empty;
        }
      }
      else
      {
        // Handle hot-tracking
        Manager().FireHeaderColumnEvent(e.X, e.Y, num);
      }
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnDragOver(DragEventArgs e)
    {
      base.OnDragOver (e);
      if (!this.Manager().ListDragAllowed)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      Point point1 = this.PointToClient(new Point(e.X, e.Y));
      ImageListInterop.DragMove(point1.X, point1.Y);
      this.topscroller.Interval = this.bottomscroller.Interval = this.DragScrollInterval();
      // Near an edge, the matching timer is started to scroll one row.
      if (point1.Y < ScrollMoveMargin)
      {
        topscroller.Start();
      }
      if (point1.Y >  this.ClientSize.Height  - ScrollMoveMargin)
      {
        bottomscroller.Start();
      }
      int i = this.ItemIndexAtPoint(point1);
      // The drag image is hidden while the listing handles the hover so its painting is not left
      // on the image.
      ImageListInterop.DragShowNoLock(false);
      this.Manager().FireColumnDragOver(i, e);
      ImageListInterop.DragShowNoLock(true);

    }
    //-----------------------------------------------------------------------------------------
    protected override void OnDragDrop (DragEventArgs e)
    {
      base.OnDragDrop (e);
      ImageListInterop.DragLeave(this.Handle);
      // if move -> ok to do my stuff
      if (e.Effect == DragDropEffects.Move)
      {
        int i = this.ItemIndexAtPoint(this.PointToClient(new Point(e.X, e.Y)));
        this.Manager().FireColumnDragDrop(i, e);
      }
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnDragEnter (DragEventArgs e)
    {
      if (!this.Manager().ListDragAllowed)
      {
        e.Effect = DragDropEffects.None;
        return;
      }
      Point p = this.PointToClient(new Point(e.X, e.Y));
      ImageListInterop.DragEnter(this.Handle, p.X, p.Y);

      if (e.Data.GetDataPresent("System.Int32"))
      {
        e.Effect=DragDropEffects.Move;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }

      base.OnDragEnter (e);
    }
    //-----------------------------------------------------------------------------------------
    protected override void OnDragLeave(EventArgs e)
    {
      base.OnDragLeave (e);
      ImageListInterop.DragLeave(this.Handle);
    }
    //-----------------------------------------------------------------------------------------
    #endregion
    //-----------------------------------------------------------------------------------------
    private void topscroller_Tick(object sender, EventArgs e)
    {
      // Set up necessary info
      Point p = this.PointToClient(Control.MousePosition);
      if (p.Y <  ScrollMoveMargin)
      {
        // The drag image is released during the scroll and taken again afterwards, so the scrolled
        // rows do not smear it.
        ImageListInterop.DragLeave(this.Handle);
        this.OffsetSelectedItem(ScrollEventType.SmallDecrement,0);
        ImageListInterop.DragEnter(this.Handle, Control.MousePosition.X, Control.MousePosition.Y);
      
      }

      topscroller.Stop();
    }
    //-----------------------------------------------------------------------------------------
    private void bottomscroller_Tick(object sender, EventArgs e)
    {
      // Set up necessary info
      Point p = this.PointToClient(Control.MousePosition);
      if (p.Y >  this.ClientSize.Height - ScrollMoveMargin)
      {
        ImageListInterop.DragLeave(this.Handle);
        this.OffsetSelectedItem(ScrollEventType.SmallIncrement,0);
        ImageListInterop.DragEnter(this.Handle, Control.MousePosition.X, Control.MousePosition.Y);
        
      }

      bottomscroller.Stop();
    }

    #region Public methods
    //-----------------------------------------------------------------------------------------
    internal void ResetSelection()
    {
      offset = 0;
      itemfrom = -1;
      SetScrollPosition(0);
      ClearSelection();
    }

    //-----------------------------------------------------------------------------------------
    /// <summary>
    /// Get item from a given point in the form
    /// </summary>
    /// <param name="x">The displayrectangles x-coord</param>
    /// <param name="y">The clientsize y-coord</param>
    /// <returns>The item number corresponding to this x,y point, -1 if the point was invalid</returns>
    internal int ItemIndexAt(int x,int y)
    {

      // With no horizontal scroll bar, points right of the visible columns hit no row.
      if (!this.HScroll && (x > this.TotalWidth()))
      return -1;

      // Rows are located by dividing y by the row height. Negative y values give offset-based
      // indices too.
      int retval = offset+((int) (y/itemHeightValue));
      if (retval >= itemlist.Count)
        retval=-1;        
      return retval;
    }


    internal int ItemIndexAtPoint(Point pt)
    {
      return ItemIndexAt(pt.X, pt.Y);
    }
    //-----------------------------------------------------------------------------------------
    /// <summary>
    /// Get the row rectangle of an item
    /// </summary>
    public Rectangle GetItemBounds (int item) 
    {
      Rectangle rect = this.DisplayRectangle;
      // The result is relative to the client area. It is negative for rows above the offset and
      // past the bottom for rows below the page.
      rect.Y = (item - offset) * itemHeightValue;
      rect.Height = itemHeightValue;
      return rect;
    }
   #endregion Public methods

    #region in-code help functions(listdisplay specific)

    
    #region Click/selection functions

    //-----------------------------------------------------------------------------------------
    /*
     * In:	x		mouse x coord
     *			y		mouse y coord
     * Out:	none
     * Purpose:	Changes the selection according to any ctrl or shift press
     */
    internal void HandleItemClick(int x, int y)
    {
      int item = this.ItemIndexAt(x, y);

      // Don't set focus to items => SkipItem
      if ((item != -1) && ((this.Items()[item].Kind & RowFlags.SkipItem)==RowFlags.SkipItem))
        return;

      // Do not allow multi selections in single selection mode, select as usual
      if (this.Manager().ListSelectionMode== SelectionMode.Single)
      {
        SetFocusIndex(item);
      }
      else
      {
        if ((Control.ModifierKeys & Keys.Control) ==Keys.Control)
        {
          // Toggle the status of an clicked item when pressing Ctrl
          if (selectedItems.Contains (item) == true)
          {
            int i = selectedItems.IndexOf(item);
            // Remove from collection
            SetSelectedIndex(i, false);
          }
          // A click below the last row (-1) toggles no row.
          else if (item != -1)
            AddToSelection(item,false);
          Manager().OnSelectionChanged();
          return;
        }
        // Select all items from prior selected item to item
        if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
        {
          // Shift rebuilds the selection as the range from the pivot and does not move the pivot.
          ClearSelection();
          SetItems(item);
          return;
        }
        // Default -> select item
        SetFocusIndex(item);
      }
      // Store the pivot item
      selectFrom = item;
    }
    #endregion Click/selection functions
  
    #region CollectionMethods
    internal void SetFocusIndex(int i)
    {
      // The old and new focus rows are repainted. Then the selection is replaced with the new row
      // alone.
      Invalidate(GetItemBounds(itemfrom));
      itemfrom=i;
      Invalidate(GetItemBounds(itemfrom));
      ClearSelection();
      // -1 or an index past the end leaves the selection empty.
      if (i != -1 && i < Items().Count)
        AddToSelection (i, true);
    }
    internal void AddToSelection(int item, bool raiseSelectionEvent)
    {
      // Skip rows are not added, but they are still repainted.
      if ((this.Items()[item].Kind & RowFlags.SkipItem)!=RowFlags.SkipItem)
      {
        if (raiseSelectionEvent)
          Manager().BeginUpdate();
        selectedItems.Add (item);
      }
      Invalidate(GetItemBounds(item));
      if (raiseSelectionEvent)
      {
        Manager().OnSelectionChanged();
        Manager().EndUpdate();
      }
    }
    //-----------------------------------------------------------------------------------------
    private void SetSelectedIndex (int i, bool raiseEvent)
    {
      // i is a position in selectedItems, not a row index.
      Invalidate(GetItemBounds((int)selectedItems[i]));
      selectedItems.RemoveAt(i);
      if (raiseEvent)
        Manager().OnSelectionChanged();
    }
    //-----------------------------------------------------------------------------------------
    internal void ClearSelection()
    {
      // Remove all items from the selection
      for (int i = (selectedItems.Count -1); i >= 0;i--)			
      {
        SetSelectedIndex (i, false);
      }
      Manager().OnSelectionChanged();
    }
    //-----------------------------------------------------------------------------------------
    /*
     * In:	index of the end item of the selection
     * Purpose:	Select all items in the range from the pivot item to the given item. 
     */
    private void SetItems(int newItem)
    {
      // The range includes both ends, in either direction from the pivot, and replaces the
      // selection (End or Page Down with Shift has already selected the focus row). It stops at
      // the list's ends, as the pivot or the end may name no row (a click below the rows, rows
      // removed since). Skip rows inside it are left out by AddToSelection.
      selectedItems.Clear();
      for (int i = Math.Max(0, Math.Min (selectFrom, newItem));
        i < Math.Min(Math.Max(selectFrom, newItem)+1, Items().Count);
        i++)			                           
      {
        AddToSelection(i, false);
      }
      Manager().OnSelectionChanged();

    }
    //-----------------------------------------------------------------------------------------
    internal void SelectAll()
    {
      // SelectAll sets the pivot to 0, so a later Shift range is anchored at the first row.
      selectedItems.Clear();
      selectFrom = 0;
      int last = Items().Count - 1;
      // An empty list has nothing to select.
      if (last >= 0)
        SetItems(last);
    }
    #endregion CollectionMethods


    private void SetupLayout()
    {
      // can this list be drawn?
      if (Manager() == null)
        return;
      SuspendLayout();
      foreach (DragDropState cell in Manager().AvailableControls)
      {
        Rectangle rect = Manager().CalculateColumnRectByCol(cell.InnerIndex, GetItemBounds(cell.DragIndex));
        // Editors for rows above the view, below the client area, or in hidden columns are hidden
        // instead of moved.
        if ((rect.Top < 0) 	//abort offscreen
          || (Manager().Columns[cell.InnerIndex].Visible == false)	// abort invisible
          || (rect.Top > ClientRectangle.Height))// abort offscreen
        {
          cell.Control.Visible = false;
          continue;
        }

        cell.Control.Visible = true;
        #region Switch cell alignment
        switch (cell.Alignment)
        {
            #region Rest styles

          case CellAlignment.Fill:
            rect.X += 2;
            rect.Width -= 2;
            // Fill leaves a 2-pixel left margin and centres the editor vertically.
            rect.Y += Math.Max(0, (rect.Height - cell.Control.Height) / 2);
            rect.Height -= 4;
            break;
            //--------------------
          case CellAlignment.Top:
            rect.Height = cell.Control.Height;
            break;
            //--------------------
          case CellAlignment.Left:
            rect.Width = Math.Min(rect.Width - 2, cell.Control.Width);
            break;
            //--------------------
          case CellAlignment.Bottom:
            rect.Offset(0, rect.Height - cell.Control.Height);
            rect.Height = cell.Control.Height;
            break;
            //--------------------
          case CellAlignment.Right:
            rect.Offset(rect.Width - 2 - cell.Control.Width, 0);
            rect.Width = Math.Min(rect.Width - 2, cell.Control.Width);
            break;
            //--------------------
          case CellAlignment.VCentre:
            rect.Y += Math.Max(0, (rect.Height - cell.Control.Height) / 2);
            rect.Height -= 4;
            break;
            //--------------------
          case CellAlignment.Centre:
            rect.Y += Math.Max(0, (rect.Height - cell.Control.Height) / 2);
            rect.Height = cell.Control.Height;
            int j = (rect.Width - cell.Control.Width) / 2;
            rect.X += j;
            rect.Width = cell.Control.Width+2;
            break;
            //--------------------
          case CellAlignment.None:
            // None keeps the editor's own size, centred in the row height.
            rect.Offset(0, (this.itemHeightValue - cell.Control.Height) / 2);
            rect.Size = cell.Control.Size;
            break;
            #endregion 
        }
        #endregion

        // Remove some more space for the column gridline
        if (ShowColumnLines())
          rect.Width-=2;

        cell.Control.Bounds = rect;
        // This can have the same color as our items since we do not always repaint everything
        if (!cell.Expanded)
        {
          // Editor background colours follow the row colours, because rows behind editors are not
          // always repainted.
          if (selectedItems.Contains(cell.DragIndex))
            cell.Control.BackColor = selectedRowFill;
          else if (cell.DragIndex %2 ==0)
            cell.Control.BackColor = Manager().ListEvenRowColor;
          else 
            cell.Control.BackColor = Manager().ListOddRowColor;
        }
        else if (!(cell.Control is ComboBox) && !(cell.Control is TextBox))
        {
          if (selectedItems.Contains(cell.DragIndex))
          cell.Control.BackColor = System.Drawing.SystemColors.Highlight;
          else
          cell.Control.BackColor = System.Drawing.SystemColors.Window;

        }
      }// end layoutfor
      this.ResumeLayout();
    }
    #endregion
    protected override void Dispose (bool disposing)
    {
      if( disposing )
      {
        if ( components != null )
          components.Dispose();
      }
      base.Dispose (disposing);
    }
    #region Component Designer generated code
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion
  }
}
