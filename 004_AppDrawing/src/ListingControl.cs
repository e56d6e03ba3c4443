using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace App.Drawing
{
	/// <summary>
	/// Implements an advanced Listing/Grid control.
	/// </summary>
	[System.ComponentModel.Designer(
		typeof(ListingControl.ListingControlDesigner))]
	public class ListingControl : System.Windows.Forms.UserControl
	{
		#region Data Members

		private	ArrayList m_arrayControls;		// List of associated controls
		private	System.ComponentModel.IContainer components;
		private StyledControl ctrlHeader;		// Header control
		private CanvasPanel ctrlFooter;		// Footer control
		private VirtualListBox ctrlList;			// Inner listbox
        internal System.Windows.Forms.ImageList ImageList;
		private ContextMenuStrip rightMouseMenu;
		private ColumnCollection m_columns;		// Header columns
		private SelectionMode m_selectionMode;

		// * Header Column Variables *

		private bool m_bShowColumnMenu;	// Show the column menu on right click?
		private bool m_bShowBorder;		// Draw a border around the control?
		private Color m_borderColor;	// Control Border color
		private int m_iResizeColumnWidth;
		private bool m_bHeaderVisible;

		int m_iMouseDownColumn;
		Rectangle m_rectLine;

		#endregion
		#region Delegate Declarations
		/// <summary>
		/// This event occurs when the user clicks on a control placed in a cell.
		/// </summary>
		public event HeaderEventHandler HeaderColumnClick;
		/// <summary>
		/// Event handler fired for a HeaderColumnClick event.
		/// </summary>
		/// <param name="e">An EventArgs</param>
		protected virtual void OnColumnClick(PositionEventArgs e) {
			if (HeaderColumnClick !=null) 
			{
				HeaderColumnClick (this, e);
			}
		}
		/// <summary>
		/// Allows for custom painting of a column entry.
		/// </summary>
		public event PaintItemHandler ColumnItemPaint;
		internal void PaintColumnItem(Graphics g, Font font, Rectangle bounds, int index,
			DrawItemState state, Color foreColor, Color backColor) 
		{
			if (ColumnItemPaint != null) 
			{
				// With a handler attached, the control's own ForeColor and BackColor are passed
				// instead of the foreColor and backColor arguments, and the default drawing is
				// skipped.
				DrawItemEventArgs args = new DrawItemEventArgs(g, font, bounds, index, state,
					this.ForeColor, this.BackColor);
				ColumnItemPaint(this, args);
				return;
			}
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			if ((state & DrawItemState.Selected) == DrawItemState.Selected) 
			{
				g.FillRectangle(SystemBrushes.Highlight, bounds);
				g.DrawString(this.Items[index].Text, font, SystemBrushes.HighlightText, bounds, format);
			}
			else 
			{
				g.FillRectangle(Brushes.White, bounds);
				g.DrawString(this.Items[index].Text, font, Brushes.Black, bounds, format);
			}
			format.Dispose();
		}
		/// <summary>
		/// This event occurs when the user clicks on the list.
		/// </summary>
		public event CellEditHandler ListBoxClick;
		internal void FireListClick(int x, int y, MouseButtons buttons) 
		{
			int index = GetItemIndexAt(x, y);
			TreeMouseEventArgs args = new TreeMouseEventArgs(x, y, buttons, index);
			OnListClick(args);
		}
		/// <summary>
		/// Event handler fired upon a ListBoxClick event.
		/// </summary>
		/// <param name="e">An EventArgs</param>
		protected virtual void OnListClick(TreeMouseEventArgs e) 
		{
			if (ListBoxClick != null) 
			{
				ListBoxClick (this, e);
			}
		}
		/// <summary>
		/// This event occurs when the user double-clicks on the list.
		/// </summary>
		public event CellChangeHandler ListBoxDoubleClick;
		internal void FireListDoubleClick(int x, int y, MouseButtons buttons) 
		{
			int index = GetItemIndexAt(x, y);
			TreeMouseEventArgs args = new TreeMouseEventArgs(x, y, buttons, index);
			OnListDoubleClick(args);
		}
		/// <summary>
		/// Event handler fired upon a ListBoxDoubleClick event.
		/// </summary>
		/// <param name="e">An EventArgs</param>
		protected virtual void OnListDoubleClick(TreeMouseEventArgs e) 
		{
			if (ListBoxDoubleClick != null) 
			{
				ListBoxDoubleClick (this, e);
			}
		}
		internal void FireListSelected(int index) 
		{
			IndexEventArgs args = new IndexEventArgs(index);
			OnListSelected(args);
		}
		/// <summary>
		/// Occurs when an item is selected.
		/// </summary>
		public event RowChangeHandler ListItemSelected;
		protected virtual void OnListSelected(IndexEventArgs e) 
		{
			if (ListItemSelected != null) 
			{
				ListItemSelected(this , e);
			}
		}
		internal void FireHeaderColumnEvent(int x, int y, int value) 
		{
			ColumnHeaderButton column = GetHeaderColumn(this.ctrlHeader.PointToScreen(new Point(x, y)));
			TargetMouseEventArgs args = new TargetMouseEventArgs(x, y, value, column, MouseButtons.None);
			OnHeaderColumnEvent(args);
		}
		/// <summary>
		/// Occurs for a position over the column header, with the column found there.
		/// </summary>
		public event RowEventHandler HeaderColumnEvent;
		protected virtual void OnHeaderColumnEvent(TargetMouseEventArgs e) 
		{
			if (HeaderColumnEvent != null) {
				HeaderColumnEvent (this, e);
			}
		}
		internal void FireColumnChanged() 
		{
			OnColumnChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs after a column has changed.
		/// </summary>
		public event LayoutHandler ColumnHasChanged;
		protected virtual void OnColumnChanged(EventArgs e) 
		{
			if (ColumnHasChanged != null) 
			{
				ColumnHasChanged(this,e);
			}
		}
		internal void FireColumnResized() 
		{
			OnColumnResized(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs after a column has been resized.
		/// </summary>
		public event ResizeHandler ColumnResized;
		protected virtual void OnColumnResized(EventArgs e) 
		{
			if (ColumnResized != null) 
			{
				ColumnResized(this,e);
			}
		}
		internal void FireListRefreshed() 
		{
			OnListRefreshed(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs after the list has been refreshed.
		/// </summary>
		public event RefreshHandler ListRefreshed;
		protected virtual void OnListRefreshed(EventArgs e) 
		{
			if (ListRefreshed != null) 
			{
				ListRefreshed(this,e);
			}
		}
		internal void FireColumnDragOver(int index, DragEventArgs e) 
		{
			NodeDragEventArgs args = new NodeDragEventArgs(index, e);
			// The protected OnDragOver hook runs before the ColumnDragOver event. In
			// FireColumnDragDrop the order is reversed, and the event runs before OnDragDrop.
			OnDragOver(args);
			OnDragColumnOver(args);
		}
		/// <summary>
		/// Occurs when an item is dragged over a column.
		/// </summary>
		public event NodeChangeHandler ColumnDragOver;
		protected virtual void OnDragColumnOver(NodeDragEventArgs e) 
		{
			if (ColumnDragOver != null) 
			{
				ColumnDragOver(this , e);
			}
		}
		internal void FireColumnDragDrop(int index, DragEventArgs e) 
		{
			NodeDragEventArgs args = new NodeDragEventArgs(index, e);
			OnDragColumnDrop(args);
			OnDragDrop(args);
		}
		/// <summary>
		/// Occurs when an item is dropped on a column.
		/// </summary>
		public event NodeChangeHandler ColumnDragDrop;
		protected virtual void OnDragColumnDrop(NodeDragEventArgs e) 
		{
			if (ColumnDragDrop != null) 
			{
				ColumnDragDrop(this , e);
			}
		}
		internal void FireColumnDragEnd() 
		{
			OnDragLeave(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when a drag operation over the columns ends.
		/// </summary>
		public event EventHandler ColumnDragEnd;
		/// <summary>
		/// This hides the base OnDragLeave. Calls made through a Control reference still reach the
		/// base method, not this one.
		/// </summary>
		protected new virtual void OnDragLeave(EventArgs e) 
		{
			if (ColumnDragEnd != null) 
			{
				ColumnDragEnd(this,e);
			}
		}
		internal void FireListItemDeleted(int index) 
		{
			IndexEventArgs args = new IndexEventArgs(index);
			OnListItemDeleted(args);
		}
		/// <summary>
		/// Occurs when an item is deleted from the list.
		/// </summary>
		public event RowDeleteHandler ListItemDeleted;
		protected virtual void OnListItemDeleted(IndexEventArgs e) {
			if (ListItemDeleted !=null) {
				ListItemDeleted(this,e);
			}
		}
		internal bool FireFooterColumnDraw(RenderEventArgs e) 
		{
			// The return value tells the caller whether a handler drew the footer cell, so default
			// drawing can be skipped when one did.
			if (FooterColumnDraw != null) 
			{
				OnFooterColumnDraw(e);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Allows for custom drawing of a footer cell.
		/// </summary>
		public event NodeEventHandler FooterColumnDraw;
		protected virtual void OnFooterColumnDraw(RenderEventArgs e) 
		{
			if (FooterColumnDraw != null) 
			{
				FooterColumnDraw(this, e);
			}
		}
		internal void FireColumnVisibilityChanged(int index) 
		{
			IndexEventArgs args = new IndexEventArgs(index);
			OnColumnVisibilityChanged(args);
		}
		/// <summary>
		/// Occurs when a column has been shown or hidden from the menu.
		/// </summary>
		public event RowDeleteHandler ColumnVisibilityChanged;
		protected virtual void OnColumnVisibilityChanged(IndexEventArgs e) 
		{
			if (ColumnVisibilityChanged != null) 
			{
				ColumnVisibilityChanged(this, e);
			}
		}
		/// <summary>
		/// True means a subscriber did the painting, and the caller skips its own drawing.
		/// </summary>
		internal bool FireCustomPaint(PaintEventArgs e) 
		{
			if (CustomPaint != null) 
			{
				OnCustomPaint(e);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Allows for custom painting of the control
		/// </summary>
		public event PaintEventHandler CustomPaint;
		protected virtual void OnCustomPaint(PaintEventArgs e) 
		{
			if (CustomPaint != null) 
			{
				CustomPaint (this,e);
			}
		}
		/// <summary>
		/// Occurs when the Menu ImageList for the control is empty/requested.
		/// </summary>
		public event SelectionEventHandler GetMenuImageList;
		protected virtual void OnGetMenuImageList(BitmapHolder e) 
		{
			if (GetMenuImageList != null) 
			{
				GetMenuImageList(this, e);
			}
		}
		
		#endregion
		#region Control Add/Remove

		/// <summary>
		/// A list of available controls.
		/// </summary>
		public ArrayList AvailableControls 
		{
			get 
			{
				return m_arrayControls;
			}
		}
		/// <summary>
		/// Add a control to a cell of the list.
		/// </summary>
		/// <param name="ctrl">A valid control.</param>
		/// <param name="iColumn">The column of the cell.</param>
		/// <param name="iRow">The row of the cell.</param>
		/// <returns>Index on the extracontrols.</returns>
		public int AddControl(Control ctrl,int iColumn, int iRow) 
		{
			return AddControl (ctrl,iColumn,iRow,CellAlignment.Fill,false,false);
		}
		/// <summary>
		/// Add a control to a cell of the list.
		/// </summary>
		/// <param name="ctrl">A valid control.</param>
		/// <param name="iColumn">The column of the cell.</param>
		/// <param name="iRow">The row of the cell.</param>
		/// <param name="location">The location inside the cell.</param>
		/// <returns>Index on the extracontrols.</returns>

		public int AddControl(Control ctrl,int iColumn, int iRow, CellAlignment location) 
		{
			return AddControl (ctrl,iColumn,iRow,location,false,false);
		}
		/// <summary>
		/// Add a control to a cell of the list.
		/// </summary>
		/// <param name="ctrl">A valid control.</param>
		/// <param name="iColumn">The column of the cell.</param>
		/// <param name="iRow">The row of the cell.</param>
		/// <param name="location">The location inside the cell.</param>
		/// <param name="bResizable">Can the control be resized.</param>
		/// <param name="bMovable">Can the control be moved.</param>
		/// <returns>Index on the extracontrols.</returns>

		public int AddControl(Control ctrl,int iColumn, int iRow, 
			CellAlignment location, bool bResizable, bool bMovable) 
		{
			if (ctrl ==null) 
			{
				throw new ArgumentNullException();
			}
			// Only indices at or above the current counts are rejected. Negative row or column
			// numbers are accepted as they stand.
			if (iRow >= this.Items.Count || iColumn >= this.Columns.Count ) 
			{
				throw new ArgumentOutOfRangeException();
			}			
			DragDropState props = new DragDropState();
			props.Control = ctrl;
			props.DragIndex = iRow;
			props.InnerIndex = iColumn;
			props.Alignment = location;
			props.Expanded = bResizable;
			props.ForExpansion = bMovable;
			// The returned index is a position in AvailableControls. It shifts when an earlier
			// entry is removed, so it is only valid until the next RemoveControl.
			int widthIndex = m_arrayControls.Add (props);
			// These handlers must be detached with the same methods in RemoveControl and
			// RemoveAllControls. Otherwise a removed control would still forward clicks to this
			// list.
			ctrl.MouseDown += new MouseEventHandler(ctrlMouseDown);
			ctrl.MouseUp += new MouseEventHandler(ctrlMouseUp);
			ctrl.Click +=new EventHandler(ctrlClick);
			// The control becomes a child of the inner list, so it scrolls and paints with the
			// list's client area.
			this.List.Controls.Add (ctrl);
			return widthIndex;
		}

		public void RemoveControl(Control ctrl) 
		{
			if (ctrl == null) 
			{
				throw new ArgumentNullException();
			}
			for (int iIndex=0; iIndex< m_arrayControls.Count; iIndex++) 
			{
				DragDropState props = (DragDropState)m_arrayControls[iIndex];
				if (props.Control == ctrl ) 
				{
					ctrl.MouseDown-= new MouseEventHandler(ctrlMouseDown);
					ctrl.MouseUp -= new MouseEventHandler(ctrlMouseUp);
					ctrl.Click -= new EventHandler(ctrlClick);
					this.List.Controls.Remove(ctrl);
					m_arrayControls.RemoveAt (iIndex);
					return;
				}
			}
			// Removing a control that was never added throws rather than being ignored.
			throw new Exception("Control not found!");
		}
		/// <summary>
		/// Return a control in a given column/row.
		/// </summary>
		/// <param name="column">A column index.</param>
		/// <param name="row">A row index.</param>
		/// <returns>A Control or a NULL.</returns>
		public Control GetControl(int column, int row) 
		{
			Control ctrl = null;
			foreach (DragDropState ctrlProps in m_arrayControls) 
			{
				// When several entries share a cell, the first one added is returned.
				if (ctrlProps.InnerIndex == column && ctrlProps.DragIndex == row) 
				{
					ctrl = ctrlProps.Control;
					break;
				}
			}
			return ctrl;
		}
		/// <summary>
		/// Remove all the controls currently assigned to the object.
		/// </summary>
		public void RemoveAllControls() {
            // The loop walks backwards so that RemoveAt does not shift the entries still to be
            // visited.
            for (int iIndex = m_arrayControls.Count - 1; iIndex >= 0; iIndex--) 
			{
				DragDropState ctrlProps = (DragDropState)m_arrayControls[iIndex];
				ctrlProps.Control.MouseDown-= new MouseEventHandler(ctrlMouseDown);
				ctrlProps.Control.MouseUp -= new MouseEventHandler(ctrlMouseUp);
				ctrlProps.Control.Click -= new EventHandler(ctrlClick);
				this.List.Controls.Remove(ctrlProps.Control);
				m_arrayControls.RemoveAt (iIndex);
			}
		}

		private void ctrlMouseDown(object sender, MouseEventArgs e) 
		{
			foreach (DragDropState props in m_arrayControls) 
			{
				// The loop does not stop at a match, so a control added more than once forwards
				// the click once for each entry.
				if (props.Control.Equals(sender)) 
				{
					// Translate the child control's coordinates into the list's
					// client area and let the list handle the click.

					Point ptScreen = props.Control.PointToScreen (new Point(e.X,e.Y));
					Point clientPoint = this.List.PointToClient (ptScreen);
					this.List.HandleItemClick(
						clientPoint.X , clientPoint.Y );
				}
			}
		}

		private void ctrlMouseUp(object sender, MouseEventArgs e)  
		{
			foreach (DragDropState props in m_arrayControls) 
			{
                // Focus goes back to the list only for controls that cannot be resized, so a
                // resizable control keeps focus while the user works with it.
                if (props.Control.Equals(sender) && !props.Expanded) 
				{
					this.List.Focus() ;
				}
			}
		}
		private void ctrlClick (object sender, System.EventArgs e) 
		{
			// If the sender is not registered, the column click still fires with -1 as both column
			// and row.
			int currCol = -1;
			int currRow = -1;
			foreach (DragDropState props in m_arrayControls) 
			{
				if (props.Control.Equals(sender)) 
				{
					currCol = props.InnerIndex;
					currRow = props.DragIndex;
					break;
				}
			}
			{
				// Fire col click event for the given control.
				PositionEventArgs hcclick = new PositionEventArgs(currCol,currRow);
				OnColumnClick (hcclick);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ctrlFooter = new CanvasPanel();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.rightMouseMenu = new ContextMenuStrip(this.components);
			this.ctrlList = new VirtualListBox();
			this.ctrlHeader = new StyledControl();
			this.SuspendLayout();
			// 
			// ctrlFooter
			// 
			this.ctrlFooter.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.ctrlFooter.Source = null;
			this.ctrlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ctrlFooter.Location = new System.Drawing.Point(0, 210);
			this.ctrlFooter.Name = "_footer";
			this.ctrlFooter.Size = new System.Drawing.Size(462, 24);
			this.ctrlFooter.TabIndex = 1;
			// 
			// ImageList
			// 
			this.ImageList.ColorDepth = ColorDepth.Depth8Bit;
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// rightMouseMenu
			// 
			this.rightMouseMenu.Name = "contextMenuStrip1";
			this.rightMouseMenu.Size = new System.Drawing.Size(61, 4);
			this.rightMouseMenu.Opening += new System.ComponentModel.CancelEventHandler(this.rightMouseMenu_Opening);
			// 
			// ctrlList
			// 
			this.ctrlList.AllowDrop = true;
			this.ctrlList.SetScrollPosition(0);
			this.ctrlList.BackColor = System.Drawing.Color.White;
			this.ctrlList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlList.SetAllowSelection(true);
			this.ctrlList.SetShowRowLines(false);
			this.ctrlList.Location = new System.Drawing.Point(0, 32);
			this.ctrlList.Name = "_wdList";
			this.ctrlList.Size = new System.Drawing.Size(462, 178);
			this.ctrlList.TabIndex = 2;
			this.ctrlList.Text = "wdList1";
			// 
			// ctrlHeader
			// 
			this.ctrlHeader.ContextMenuStrip = this.rightMouseMenu;
			this.ctrlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.ctrlHeader.BackgroundColor = System.Drawing.Color.White;
			this.ctrlHeader.BorderColor = System.Drawing.Color.Silver;
			this.ctrlHeader.Location = new System.Drawing.Point(0, 0);
			this.ctrlHeader.Name = "_wdHeader";
			this.ctrlHeader.Size = new System.Drawing.Size(462, 32);
			this.ctrlHeader.HoverColor = System.Drawing.Color.RosyBrown;
			this.ctrlHeader.HighlightColor = System.Drawing.Color.LightSlateGray;
			this.ctrlHeader.FocusColor = System.Drawing.Color.MediumBlue;
			this.ctrlHeader.TabIndex = 0;
			this.ctrlHeader.TabStop = false;
			this.ctrlHeader.LineTextColor = System.Drawing.Color.MediumBlue;
			this.ctrlHeader.HeaderButton = null;
			// 
			// ListingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ctrlList);
			this.Controls.Add(this.ctrlFooter);
			this.Controls.Add(this.ctrlHeader);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "wdListingCtrl";
			this.Size = new System.Drawing.Size(462, 234);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		#region Accessors


		/// <summary>
		/// Return the header columns.
		/// </summary>
		public ColumnCollection Columns 
		{
			get 
			{
				return m_columns;
			}
		}
		#region Column Handling Functions

		/// <summary>
		/// Return the column index of where the current mouse was pressed.
		/// </summary>
		public int ColMouseOver 
		{
			get 
			{
				return m_iMouseDownColumn;
			}
			set 
			{
				m_iMouseDownColumn = value;
			}
		}
		/// <summary>
		/// If TRUE, right clicking the header shows a menu to show/hide columns.
		/// </summary>
		public bool ShowColumnMenu 
		{
			get 
			{
				return m_bShowColumnMenu;
			}
			set 
			{
				m_bShowColumnMenu = value;
			}
		}
		public int ResizeColumnWidth 
		{
			get 
			{
				return m_iResizeColumnWidth;
			}
			set 
			{
				m_iResizeColumnWidth = value;
			}
		}
		/// <summary>
		/// Return the items of the list.
		/// </summary>
		public ItemCollection Items 
		{
			get 
			{
				return ctrlList.Items();
			}
		}
		/// <summary>
		/// This array list contains the maximum number of columns for this header control and
		/// associated list control...
		/// </summary>
		public ArrayList ColumnHeaders 
		{
			get 
			{
				return ctrlHeader.Columns;
			}
		}
		/// <summary>
		/// Returns the width used by the header columns.
		/// </summary>
		public int ColumnsWidth 
		{
			get 
			{
				return m_columns.TotalWidth;
			}
		}
		/// <summary>
		/// Set/Get the border color of the control.
		/// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "GradientActiveCaption") ]
		public Color BorderColor 
		{
			get 
			{
				return m_borderColor;
			}
			set 
			{
				m_borderColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Draw a border around the control.
		/// </summary>
		public bool ShowBorder 
		{
			get 
			{
				return m_bShowBorder;
			}
			set 
			{
				m_bShowBorder = value;
				if (m_bShowBorder) 
				{
					// Turning the border on shrinks the client size by one border width and
					// height. Turning it off does not restore that size.
					this.ClientSize = new Size (
						this.Width - SystemInformation.BorderSize.Width,
						this.Height - SystemInformation.BorderSize.Height);
				}
				this.Invalidate ();
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Return a client rectangle for the control. 
		/// </summary>
		public override Rectangle DisplayRectangle 
		{
			get 
			{
				Rectangle client = ClientRectangle;
				if (ShowBorder) 
				{
					Size size = SystemInformation.BorderSize;
					// DisplayRectangle shrinks by the border on every side whenever ShowBorder is
					// set, so child layout stays inside the drawn frame.
					client.Inflate (-size.Width,-SystemInformation.BorderSize.Height);
				}
				return client;
			}
		}
		#region Header Accessor Functions

		/// <summary>
		/// Return the header control.
		/// </summary>
		internal StyledControl Header 
		{
			get 
			{
				return ctrlHeader;
			}
		}
		/// <summary>
		/// Is the header control visible.
		/// </summary>
		public bool HeaderVisible 
		{
			get 
			{
				return m_bHeaderVisible;
			}
			set 
			{
				// The stored flag and the header's actual visibility are set together so they stay
				// in step.
				m_bHeaderVisible = Header.Visible = value;
			}
		}
		/// <summary>
		/// Return the header height.
		/// </summary>
		public System.Int32 HeaderHeight 
		{
			get 
			{
				return Header.Height;
			}
			set 
			{
				Header.Height = value;
			}
		}
		/// <summary>
		/// Return the header fill color.
		/// </summary>
		public System.Drawing.Color HeaderFillColor 
		{
			get 
			{
				return Header.BackgroundColor;
			}
			set 
			{
				Header.BackgroundColor = value;
			}
		}
		/// <summary>
		/// Return the header border color.
		/// </summary>
		public System.Drawing.Color HeaderBorderColor 
		{
			get 
			{
				return Header.BorderColor;
			}
			set 
			{
				Header.BorderColor = value;
			}
		}
		/// <summary>
		/// Return the header line and text color.
		/// </summary>
		public System.Drawing.Color HeaderLineTextColor 
		{
			get 
			{
				return Header.LineTextColor;
			}
			set 
			{
				Header.LineTextColor = value;
			}
		}
		/// <summary>
		/// Return the header highlight color.
		/// </summary>
		public System.Drawing.Color HeaderHighlightColor 
		{
			get 
			{
				return Header.HighlightColor;
			}
			set 
			{
				Header.HighlightColor = value;
			}
		}

		/// <summary>
		/// Return the header focus color.
		/// </summary>
		public System.Drawing.Color HeaderFocusColor 
		{
			get 
			{
				return Header.FocusColor;
			}
			set 
			{
				Header.FocusColor = value;
			}
		}
		/// <summary>
		/// Return the header hover color.
		/// </summary>
		public System.Drawing.Color HeaderHoverColor 
		{
			get 
			{
				return Header.HoverColor;
			}
			set 
			{
				Header.HoverColor = value;
			}
		}
		/// <summary>
		/// Return the header background color.
		/// </summary>
		public System.Drawing.Color HeaderBackColor 
		{
			get 
			{
				return Header.BackColor;
			}
			set 
			{
				Header.BackColor = value;
			}
		}
		/// <summary>
		/// Return the current style settings used by the header.
		/// </summary>
		public StyledControl.StyleSettings HeaderStyle 
		{
			get 
			{
				return Header.Style;
			}
			set 
			{
				Header.Style = value;
				Header.Refresh ();
			}
		}
		#endregion
		#region List Accessor Functions

		/// <summary>
		/// Return the inner list control as a base list functionality control.
		/// </summary>
		public VirtualListBox List 
		{
			get 
			{
				return ctrlList;
			}
		}
		/// <summary>
		/// If true, the list draws a focus rectangle.
		/// </summary>
		public bool ListFocusRectangle 
		{
			get 
			{
				return ctrlList.focusRectFlag;
			}
			set 
			{
				ctrlList.focusRectFlag = value;
			}
		}
		/// <summary>
		/// Draw lines between the columns of the list.
		/// </summary>
		public bool ListShowColumnLines 
		{
			get 
			{
				return ctrlList.ShowColumnLines();
			}
			set 
			{
				ctrlList.SetShowColumnLines (value);
			}
		}
		/// <summary>
		/// Draw lines between the rows of the list.
		/// </summary>
		public bool ListShowRowLines 
		{
			get 
			{
				return ctrlList.ShowRowLines();
			}
			set 
			{
				ctrlList.SetShowRowLines (value);
			}
		}
		/// <summary>
		/// Height of an item in the list.
		/// </summary>
		public int ListItemHeight 
		{
			get 
			{
				return ctrlList.ItemHeight();
			}
			set 
			{
				ctrlList.SetItemHeight (value);
			}
		}
		/// <summary>
		/// Set/Get the grid color of the list.
		/// </summary>
		public System.Drawing.Color ListGridColor 
		{
			get 
			{
				return ctrlList.GridColor();
			}
			set 
			{
				ctrlList.SetGridColor (value);
			}
		}
		/// <summary>
		/// Set/Get the color of a selected row.
		/// </summary>
		public System.Drawing.Color ListSelectedRowColor 
		{
			get 
			{
				return ctrlList.SelectedRowColor();
			}
			set 
			{
				ctrlList.SetSelectedRowColor (value);
			}
		}
		/// <summary>
		/// Set/Get the header color of the list.
		/// </summary>
		public System.Drawing.Color ListHeaderColor 
		{
			get 
			{
				return ctrlList.HeaderColor();
			}
			set 
			{
				ctrlList.SetHeaderColor (value);
			}
		}
		/// <summary>
		/// Set/Get the color of odd rows.
		/// </summary>
		public System.Drawing.Color ListOddRowColor 
		{
			get 
			{
				return ctrlList.OddRowColor();
			}
			set 
			{
				ctrlList.SetOddRowColor (value);
			}
		}
		/// <summary>
		/// Set/Get the color of even rows.
		/// </summary>
		public System.Drawing.Color ListEvenRowColor 
		{
			get 
			{
				return ctrlList.EvenRowColor();
			}
			set 
			{
				ctrlList.SetEvenRowColor (value);
			}
		}
		/// <summary>
		/// Can items of the list be selected.
		/// </summary>
		public bool ListAllowSelection 
		{
			get 
			{
				return ctrlList.AllowSelection();
			}
			set 
			{
				ctrlList.SetAllowSelection (value);
			}
		}
		/// <summary>
		/// Set/Get the selection mode of the list.
		/// </summary>
		public SelectionMode ListSelectionMode 
		{
			get 
			{
				return m_selectionMode;
			}
			set 
			{
				m_selectionMode = value;
			}
		}

		/// <summary>
		/// If TRUE, column widths are scaled to the control client area when it
		/// is resized.
		/// </summary>
		public bool AutoScaleColumns 
		{
			get 
			{
				return ctrlList.RedrawOnResize();
			}
			set 
			{
				ctrlList.SetRedrawOnResize (value);
				// ResizeRedraw repaints the whole control on every resize, so the scaled columns
				// are drawn again.
				ResizeRedraw = value;
			}
		}
		/// <summary>
		/// Enable/Disable dragging of list items
		/// </summary>
		public bool ListDragAllowed 
		{
			get 
			{
				return ctrlList.DragAllowed();
			}
			set 
			{
				ctrlList.SetDragAllowed (value);
			}
		}
		/// <summary>
		/// Return the footer control.
		/// </summary>
		public CanvasPanel Footer 
		{
			get 
			{
				return ctrlFooter;
			}
		}
		/// <summary>
		/// Show/Hide the footer control...
		/// </summary>
		public bool FooterVisible 
		{
			get 
			{
				return Footer.Visible;
			}
			set 
			{
				Footer.Visible = value;
			}
		}

		#endregion
		#endregion
		#endregion
		#region Constructor

		/// <summary> 
		/// Constructor, that will init all values and link the inner list
		/// and footer to this control.
		/// </summary>
		public ListingControl()
		{
			m_arrayControls = new ArrayList ();
			m_iMouseDownColumn = -1;
			m_borderColor = SystemColors.GradientActiveCaption;
			m_iResizeColumnWidth = -1;
			m_bHeaderVisible = true;
			InitializeComponent();
			// The style is set after InitializeComponent, so the designer-created children already
			// exist when custom painting takes over.
			SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | 
				ControlStyles.AllPaintingInWmPaint, true);
			
			// The column collection is created after InitializeComponent, and only then are the
			// list and footer linked back to this control, since both rely on it.
			m_columns = new ColumnCollection(this);
			this.ctrlList.SetManager (this);
			this.Footer.Source = this;
		}

		#endregion

		#region Property Overrides
		protected override void OnLoad(EventArgs e) 
		{
			base.OnLoad (e);
		}

		/// <summary>
		/// With AutoScaleColumns on, the columns share out the new width.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (AutoScaleColumns)
			{
				PackHeaderControls();
			}
		}

		protected override void OnPaint (PaintEventArgs e) 
		{
			base.OnPaint (e);
			if (ShowBorder) 
			{
				Rectangle rect = this.ClientRectangle;
				// The width and height are reduced by one because DrawRectangle draws its right
				// and bottom edges one pixel beyond the given size.
				rect.Width -=1;
				rect.Height -=1;
				Pen pen = new Pen (BorderColor);
				e.Graphics.DrawRectangle (pen ,rect);
                pen.Dispose();
			}
		}

		/// <summary>
		/// PRIVATE MEMBER function, will force a resize of the header control and redraw
		/// all columns.
		/// </summary>
		internal void PackHeaderControls () 
		{
			// Placement starts at the header's display origin, so the first column respects the
			// header's inner padding.
			int startOffset = this.ctrlHeader.DisplayRectangle.X;
			int iSizedWidth;

			// Update the bounds and the width left for the columns...
			this.UpdateBounds ();
			// Slack is the control width minus the summed column widths; it is positive when there
			// is spare room and negative when the columns overflow. Example: a width of 462 with
			// columns totalling 400 leaves 62 pixels to share out.
			iSizedWidth = this.Width - this.m_columns.TotalWidth;

			// Check the vscrollbar now (size may have changed from above...)
			if (this.ctrlList.TotalItemHeight() > this.Height) 
			{
				iSizedWidth -= SystemInformation.VerticalScrollBarWidth;
			}

			foreach (ColumnHeaderButton myCol in this.Columns) 
			{
				if (myCol.Visible) 
				{
					myCol.Location = new Point(startOffset,0);
					// Only visible columns with a WidthRatio in (0, 1] take a share, and only when
					// AutoScaleColumns is on. A ratio of 0.5 with 62 pixels of slack adds 31
					// pixels to that column.
					if (AutoScaleColumns && iSizedWidth !=0 
						&& myCol.WidthRatio > 0 && myCol.WidthRatio <=1 ) 
					{
						// The share is added to the stored Width, so each call builds on the
						// result of the previous one rather than on a fixed base width.
						myCol.Width += (int)((iSizedWidth) * myCol.WidthRatio );
						// After scaling, a column is never narrower than 30 pixels, even when
						// negative slack would shrink it further.
						myCol.Width = System.Math.Max (30,myCol.Width);
					}
					myCol.Size = new Size (myCol.Width,this.ctrlHeader.Height); 
					// Hidden columns are skipped, so they take no space and the visible columns
					// pack together from left to right.
					startOffset += myCol.Width ;
				}
			}
		}
		/// <summary>
		/// Places the column buttons where the list's rows start, so they follow a sideways scroll;
		/// the footer is drawn again when they move.
		/// </summary>
		internal void ScrollHeader()
		{
			int x = this.ctrlHeader.DisplayRectangle.X + this.ctrlList.AutoScrollPosition.X;
			bool moved = false;
			foreach (ColumnHeaderButton col in this.Columns)
			{
				if (col.Visible)
				{
					moved |= col.Left != x;
					col.Left = x;
					x += col.Width;
				}
			}
			if (moved)
				this.ctrlFooter.Invalidate();
		}
		ColumnHeaderButton GetHeaderColumn (Point at) 
		{
			foreach (ColumnHeaderButton col in this.Columns) 
			{
				if (col.Visible ) 
				{
					Point client = col.PointToClient (at);
					// Y is forced inside the column, so only the horizontal position decides the
					// hit. A point above or below the header still matches the column under it.
					client.Y = 1;
					if (col.ClientRectangle.Contains (client)) 
					{
						return col;
					}
				}
			}
			// Null means no visible column covers the X position. FireHeaderColumnEvent passes
			// this null through in its event arguments.
			return null;
		}
		#endregion
		#region Method Overrides

		/// <summary>
		/// This is really the reset funciton, which clears all the helper controls
		/// clears the arrays and erases all of the headers.
		/// </summary>
		public void ClearAllItems () 
		{
			// Selection is reset first, so no selected index is left pointing at a removed row or
			// column. The headers are then cleared, and the controls are packed again to zero
			// width.
			this.ctrlList.ResetSelection ();
			RemoveAllControls ();	// Remove any added controls from the list.
			this.Items.Clear();	// Erase all list items
			this.Columns.Clear();	// Erase all headers columns
			this.ctrlHeader.Refresh();// Refresh to update the redraw
			PackHeaderControls ();	// Resize the control.		
		}

		/// <summary>
		/// Removes every row and resets the selection and the scroll position with them, so no
		/// selected index is left pointing past the new end.
		/// </summary>
		public void ClearItems ()
		{
			this.ctrlList.ResetSelection ();
			this.Items.Clear ();
		}

		/// <summary>
		/// Return the index of the list item at a position.
		/// </summary>
		/// <param name="x">X position.</param>
		/// <param name="y">Y position.</param>
		/// <returns>Index of the item.</returns>
		public int GetItemIndexAt (int x,int y) 
		{
			return this.ctrlList.ItemIndexAt (x,y);
		}

		/// <summary>
		/// Return the index of the list item at a point.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public int GetItemIndexAt (Point pt) 
		{
			return this.ctrlList.ItemIndexAt (pt.X, pt.Y);		
		}
		/// <summary>
		/// Calculate the maximum size of the data painted on each item in a column.
		/// </summary>
		/// <param name="col"></param>
		/// <param name="drawrect"></param>
		/// <returns></returns>
		public Rectangle CalculateColumnRect (int col, Rectangle drawrect) 
		{
			int iMaxWidth = 0;
			int iWidth = 0;
			for (int iIndex = 0 ; iIndex < this.Columns.Count ; iIndex ++) 
			{
				ColumnHeaderButton header = this.Columns [iIndex] ;
				if (header.Visible) 
				{
					iWidth = header.Width ;
					if (iIndex == col) 
					{
						// The loop stops at the requested column before adding its width, so the
						// offset is the summed width of the visible columns to its left. If col is
						// hidden or out of range, the offset covers every visible column and the
						// width is taken from the last visible one.
						break;
					}
					iMaxWidth += header.Width ;
				}
			}
			// Example: visible widths of 100 and 80 before col, with col 60 wide, give X =
			// drawrect.X + 180 and a width of 60.
			return new Rectangle (drawrect.X + iMaxWidth,drawrect.Y,
				iWidth,
				drawrect.Height);

		}
		/// <summary>
		/// Return the rectangle of an item on a given list.
		/// </summary>
		/// <param name="col">Column.</param>
		/// <param name="drawrect">Bounds to search for..</param>
		/// <returns>Empty if not found, else a rectangle</returns>
		public Rectangle CalculateColumnRectByCol (int col, Rectangle drawrect) 
		{
			Rectangle rect = Rectangle.Empty ;
			bool found = false ;
			int iMaxWidth = 0 ;
			int iWidth = 0 ;
			for (int iIndex = 0 ; iIndex < this.Columns.Count ; iIndex ++) 
			{
				ColumnHeaderButton header = this.Columns [iIndex] ;
				// When the header is hidden, hidden columns are counted too, so cell rectangles
				// keep their positions even though the header shows nothing.
				if (header.Visible || !this.HeaderVisible) 
				{
					iWidth = header.Width ;
					if (iIndex == col) 
					{
						found = true ;
						break;
					}
					iMaxWidth += header.Width ;
				}
			}

			if (found) 
			{
				rect = new Rectangle (drawrect.X + iMaxWidth,drawrect.Y,
					iWidth,
					drawrect.Height);
			}
			else 
			{
				// When the column is not found, the result has a negative height, so callers can
				// tell a miss from a real cell by its sign. The width is whatever the last counted
				// column had.
				rect = new Rectangle(0,0,iWidth,-drawrect.Height);
			}
			return rect ;
		}
			
		/// <summary>
		/// Force a redraw of a column starting at index.
		/// </summary>
		/// <param name="iStart">Start index (previous column will need to be redrawn.</param>
		/// <param name="startxpos">Start location (usually previous width).</param>
		internal void RedrawAfterCol (int iStart,int startxpos) 
		{
			// Columns are laid out again starting from startxpos, and hidden columns take no
			// space. Columns before iStart are left where they are.
			int ilastoffset = startxpos;
			// Reset locations to last column, then update all the columns to the
			// right...
			for (int iIndex = iStart ; iIndex < this.Columns.Count ; iIndex++) 
			{
				if (this.Columns[iIndex].Visible ) 
				{
					this.Columns[iIndex].Location = new Point (ilastoffset,0);
					ilastoffset += this.Columns [iIndex].Width ;
				}
			}
		}
        /// <summary>
        /// Selects all the items of the list.
        /// </summary>
		public void SelectAll ()
		{
			this.ctrlList.SelectAll ();
		}
        /// <summary>
        /// Set the focused item of the list.
        /// </summary>
        /// <param name="index"></param>
		public void SetFocusIndex (int index)
		{
			this.ctrlList.SetFocusIndex (index);
		}
        /// <summary>
        /// Redraw the list item at an index.
        /// </summary>
        /// <param name="index"></param>
		public void RedrawItemAt (int index)
		{
			this.ctrlList.Invalidate (this.ctrlList.GetItemBounds (index));
		}

        /// <summary>
        /// Scroll the list to a given item.
        /// </summary>
		public void ScrollToItem (int index, bool show)
		{
			this.ctrlList.ScrollToItem (index , show);
		}

        /// <summary>
        /// This event occurs before a context menu is about to be shown.
        /// </summary>
		private void rightMouseMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.ShowColumnMenu)
			{
				// The menu is rebuilt on every opening, so it always reflects the current columns
				// and their visibility.
				rightMouseMenu.Items.Clear();
				foreach (ColumnHeaderButton header in this.Columns)
				{
					ToolStripMenuItem headerViewerMenuItem = new ToolStripMenuItem();
					headerViewerMenuItem.Text = 
                        header.Text == string.Empty ? header.Name : header.Text;
					headerViewerMenuItem.Checked = header.Visible;
					// The Tag holds the column's index at the time the menu opens. ViewColumn uses
					// it to find the column again.
					headerViewerMenuItem.Tag = 
                        this.Columns.IndexOf(header);
					headerViewerMenuItem.Click += new EventHandler(ViewColumn);
					rightMouseMenu.Items.Add(headerViewerMenuItem);
				}
				// Cancelling the opening when ShowColumnMenu is off keeps the context menu from
				// appearing at all.
				e.Cancel = false;
			}
			else
				e.Cancel = true;

		}

        /// <summary>
        /// Event to toggle the state of the column visible.
        /// </summary>
		private void ViewColumn(object sender, EventArgs e)
		{
			
			int iColToDisable = 
                (int)(((ToolStripMenuItem)sender).Tag);
			// Checked still holds the state from before the click, so inverting it toggles the
			// column's visibility.
			this.Columns[iColToDisable].Visible = 
                !((ToolStripMenuItem)sender).Checked;
			this.FireColumnVisibilityChanged(iColToDisable);
			// The columns are packed again after the change, so the remaining visible columns
			// close the gap or make room.
			this.PackHeaderControls();
			this.Refresh();
		}

		internal Rectangle DropTargetRectangle 
		{
			get 
			{
				return m_rectLine;
			}
			set 
			{
				m_rectLine = value;
			}
		}

		internal void ClearDropTargetRectangle()
		{
			m_rectLine = Rectangle.Empty ;
		}
		internal void DrawReversibleDropTarget () 
		{
			// A reversible line is drawn in screen coordinates, and drawing it a second time at
			// the same spot erases it. m_rectLine must not change between the draw call and the
			// erase call.
			ControlPaint.DrawReversibleLine(new Point (
				m_rectLine.X , m_rectLine.Y) ,new Point (
				m_rectLine.X , m_rectLine.Y + m_rectLine.Height) , Color.OrangeRed);
		}

		#endregion

		#region Header EventHandler Management

		protected virtual void OnDragOver (NodeDragEventArgs e)
		{

		}
		protected virtual void OnDragDrop (NodeDragEventArgs e) 
		{
		}
		#endregion
		internal void GetHeaderColumnImageList() 
		{
			this.ctrlList.ItemImages().Images.Clear();
			// Subscribers may put an image into the holder. If none is supplied, the item image
			// list is left empty.
			BitmapHolder g= new BitmapHolder(null);
			OnGetMenuImageList (g);
			if (g.Image != null) 
			{
				this.ctrlList.ItemImages().Images.Add (g.Image);
			}
		}
		#region Selection, update and header calls
		/// <summary>
		/// Occurs whenever the list changes its selected rows.
		/// </summary>
		public event EventHandler SelectionChanged;
		internal virtual void OnSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// The selected row indices, in the order they were selected.
		/// </summary>
		public ArrayList SelectedIndices
		{
			get
			{
				return ctrlList.SelectedIndices();
			}
		}
		/// <summary>
		/// The first selected row, or -1. Setting it selects and focuses that row alone.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return SelectedIndices.Count > 0 ? (int)SelectedIndices[0] : -1;
			}
			set
			{
				SetFocusIndex(value);
			}
		}
		/// <summary>
		/// Layout of the cell controls waits while selection handlers run.
		/// </summary>
		internal void BeginUpdate()
		{
			this.ctrlList.SuspendLayout();
		}
		internal void EndUpdate()
		{
			this.ctrlList.ResumeLayout();
		}
		/// <summary>
		/// Hook for a mouse release over the list; the list resets its own drag state.
		/// </summary>
		protected internal virtual void DoMouseUp(int x, int y, MouseButtons buttons)
		{
		}
		/// <summary>
		/// Occurs when the user clicks a column header, with the column index.
		/// </summary>
		public event RowSelectHandler ColumnClick;
		internal void OnColumnClick(int index)
		{
			if (ColumnClick != null)
			{
				ColumnClick(this, new IndexEventArgs(index));
			}
		}
		/// <summary>
		/// Draws the first resize line at the right edge of the header's resizing column; each
		/// later move erases it and draws it again.
		/// </summary>
		internal void BeginColumnResize()
		{
			ColumnHeaderButton column = this.Header.HeaderButton;
			Point pt = column.PointToScreen(new Point(column.Width, this.Header.Bottom));
			this.DropTargetRectangle = new Rectangle(pt.X, pt.Y, 4, this.Header.Height);
			this.DrawReversibleDropTarget();
		}
		#endregion
		#region ListingControlDesigner goes here...
		/// <summary>
		/// ListingControl control Designer class.
		/// </summary>
		public class ListingControlDesigner : ControlDesigner 
		{
			#region Properties
			/// <summary>
			/// Overrides the Designers Property Filtering
			/// </summary>
			/// <param name="properties">The properties filter dictionary.</param>
			protected override void PostFilterProperties(IDictionary properties)  
			{
				// These properties are hidden from the designer's property grid.
				properties.Remove("BorderStyle");
				properties.Remove("BackgroundImage");
				properties.Remove("BackgroundImageLayout");
				base.PostFilterProperties (properties);
			}
			#endregion
		}
		#endregion
	}
}
