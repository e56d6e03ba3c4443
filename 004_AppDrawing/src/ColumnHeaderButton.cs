/*
 * A header button for one listing column that paints itself and lets the user drag its right edge
 * to resize the column or click it to select the column. It reads its colours from a StyledControl
 * parent and reaches its ListingControl through Parent.Parent. A resize starts in OnMouseDown over
 * the right edge, follows the mouse in OnMouseMove, which moves the listing's drop marker and
 * calls ResizeToMouse on the header's HeaderButton, and ends in OnMouseUp. Brushes, pen, format
 * and arrow path are created lazily and kept on the button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Drawing
{
	public class ColumnHeaderButton: Button
	{    
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		private string title;
		private float widthRatio = 0;
		private bool allowResize = true;
		private bool allowSelect = true;
		private bool isPinned = false;
		private bool isVisible = true;
		private int minWidth = 15;
		private StringAlignment alignment = StringAlignment.Near;
		private bool isHovered;
		private bool overResizeEdge;
		private int resizeStartX;
		private int resizeStartWidth;
		private bool resizing;
		public ColumnHeaderButton(): base()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer, true);
			this.TabStop	= false;
			this.AllowDrop	= true;
		}	
		/// <summary>
		/// field_ is stored as Title, title_ as the button text and sort_ as IsVisible; a width_ of
		/// -1 keeps the default width.
		/// </summary>
		public ColumnHeaderButton(string field_,string title_,bool sort_,bool resize_,bool moveable_,int width_,StringAlignment textAlignment_)
			:this()
		{
			title		= field_;
			Text	= title_;
			isVisible		= sort_;
			allowResize		= resize_;
			allowSelect		= moveable_;
			if( width_!=-1 )
				Width	= width_;
			Alignment = textAlignment_;
		}
		private SolidBrush backBrush;
		private SolidBrush foreBrush;
		private StringFormat textFormat;
		private GraphicsPath arrowPath;
		private Pen linePen;
		public string Title
		{
			get { return title; }
			set { title = value; }
		}
		
		public float WidthRatio
		{
			get { return widthRatio; }
			set { widthRatio = value; }
		}
		public bool AllowResize
		{
			get { return allowResize; }
			set { allowResize = value; }
		}
		public bool AllowSelect
		{
			get { return allowSelect; }
			set { allowSelect = value; }
		}
		public bool IsPinned
		{
			get { return isPinned; }
			set { isPinned = value; }
		}
		public int MinWidth
		{
			get { return minWidth; }
			set { minWidth = value; }
		}
		
		public bool IsHovered
		{
			get { return this.isHovered; }
		}
		
		public bool IsVisible
		{
			get { return isVisible; }
			set { this.isVisible = value; }
		}
		public StringAlignment Alignment
		{
			get { return this.alignment; }
			set { this.alignment = value; }
		}
		
		public ListingControl Listing
		{
			// Throws if Parent is null or the grandparent is not a ListingControl.
			get { return (ListingControl)Parent.Parent; }
		}
		public int Index
		{
			get { return Listing.Columns.IndexOf(this); }
		}
		
		private Color ControlColor
		{
			get { return ((StyledControl)Parent).BackgroundColor; }
		}
		private Color BorderColor
		{
			get { return ((StyledControl)Parent).BorderColor; }
		}
		private Color TextColor
		{
			get { return ((StyledControl)Parent).ForeColor; }
		}
		private Color LineTextColor
		{
			get { return ((StyledControl)Parent).LineTextColor; }
		}
		private Color HighlightColor
		{
			get { return ((StyledControl)Parent).HighlightColor; }
		}
		private Color FocusColor
		{
			get { return ((StyledControl)Parent).FocusColor; }
		}
		private Color HoverColor
		{
			get { return ((StyledControl)Parent).HoverColor; }
		}
		private StyledControl.StyleSettings Style
		{
			get { return ((StyledControl)Parent).Style; }
		}
		private SolidBrush BackBrush
		{
			get
			{
				// Built on first use from the BackColor of that moment, so a later BackColor
				// change does not reach an existing brush. Setting null disposes the held brush.
				if( this.backBrush==null )
					this.backBrush	= new SolidBrush(this.BackColor);
				return this.backBrush;
			}
			set
			{
				if( value==null && this.backBrush!=null )
					this.backBrush.Dispose();
				this.backBrush	= value;
			}
		}
		
		private SolidBrush ForeBrush
		{
			get
			{
				if( this.foreBrush==null )
					this.foreBrush	= new SolidBrush(this.ForeColor);
				return this.foreBrush;
			}
			set
			{
				if( value==null && this.foreBrush!=null )
					this.foreBrush.Dispose();
				this.foreBrush	= value;
			}
		}
		
		private StringFormat TextFormat
		{
			get
			{
				if( this.textFormat==null )
				{
					this.textFormat	= new StringFormat();
					this.textFormat.LineAlignment	= StringAlignment.Center;
					this.textFormat.Trimming		= StringTrimming.EllipsisCharacter;
				}
				return this.textFormat;
			}
			set
			{
				if( value==null && this.textFormat!=null )
					this.textFormat.Dispose();
				this.textFormat	= value;
			}
		}
		
		private Pen LinePen
		{
			get
			{
				if( this.linePen==null )
					this.linePen	= new Pen(Color.Black);
				return this.linePen;
			}
			set
			{
				if( value==null&&this.linePen!=null )
					this.linePen.Dispose();
				this.linePen	= value;
			}
		}
		/// <summary>
		/// A column shown or hidden by its owner is packed in or out of the header at once, as
		/// the header's own column menu does.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Parent != null && Parent.Parent is ListingControl)
				Listing.PackHeaderControls();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Rectangle rect	= Rectangle.Empty;
			if( allowResize )
			{
				rect		= ClientRectangle;
				// The resize zone is the rightmost two pixels: for a width of 100, X from 98 up to
				// but not including 100.
				rect.X		= rect.Right-2;
				rect.Width	= 2;
				if( Capture && this.resizing)
				{
					// A move that would make the column narrower than MinWidth, or put its edge
					// within 5 pixels of the header's right side, is ignored and the marker stays
					// put.
					if (e.X<MinWidth || e.X+Left > Listing.Header.Width-5)
						return; 
					// Called before and after DropTargetRectangle changes, so the reversible
					// marker is drawn over its old place and then at the new one: 4 pixels wide
					// and header-high at the mouse X.
					Listing.DrawReversibleDropTarget();
					Point pt	= PointToScreen(new Point(e.X, Listing.Header.Bottom));
					Listing.DropTargetRectangle = new Rectangle(pt.X,pt.Y,4,Listing.Header.Height);
					Listing.DrawReversibleDropTarget();
					if (Listing.Header.HeaderButton!=null)
					{
						Listing.Header.HeaderButton.ResizeToMouse();
					}
				}
			}
			if (rect.Contains(e.X,e.Y) )
			{
				this.Cursor		= Cursors.SizeWE;
				this.overResizeEdge			= true;
			}
			else
			{
				this.Cursor	= Cursors.Default;
				this.overResizeEdge		= false;
			}
			this.isHovered		= true;
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// overResizeEdge comes from the last OnMouseMove, so a press counts as a resize only
			// after the mouse has moved over the edge.
			if( this.overResizeEdge && AllowResize )
			{
				this.resizeStartX				= e.X;
				this.resizeStartWidth				= Width;
				Listing.Header.HeaderButton = this;
				// Capture keeps mouse moves coming to this button while the pointer drags past its
				// bounds.
				Capture		= resizing		= true;
				Listing.BeginColumnResize();
			}
            else if( e.Button==MouseButtons.Left && allowSelect )
                {
                    Listing.ColMouseOver = this.Index;
                    Listing.Header.Invalidate(true);
					Listing.OnColumnClick(Index);
				}

		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Runs on every release, not only after a resize: the marker is erased, capture and
			// resizing end, and the whole listing repaints.
			Listing.DrawReversibleDropTarget();
			Capture				= resizing		= false;
			Listing.Header.HeaderButton = null;
			Listing.DropTargetRectangle = Rectangle.Empty;
			Listing.Refresh();
			base.OnMouseUp (e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			this.isHovered		= false;
		}
		/// <summary>
		/// Traces a triangle with its apex at the top centre and its base one pixel above the
		/// bottom. One path object is reset and returned on each call, so a caller must finish with
		/// it before calling again.
		/// </summary>
		private GraphicsPath GetArrowPath(Rectangle rect_)
		{
			if( this.arrowPath==null )
				this.arrowPath = new GraphicsPath();
			this.arrowPath.Reset();
			int center	= rect_.Left+(rect_.Width/2);
			this.arrowPath.AddLine(center,rect_.Top,rect_.Right,rect_.Bottom-1);
			this.arrowPath.AddLine(rect_.Right,rect_.Bottom-1,rect_.Left,rect_.Bottom-1);
			this.arrowPath.AddLine(rect_.Left,rect_.Bottom-1,center,rect_.Top);
			return this.arrowPath;
		}
		internal void ResizeToMouse()
		{
			Point pt			= PointToClient(Control.MousePosition);
			// The new width is the width at press time plus the mouse's horizontal travel since
			// the press: start width 80, press at X 78, mouse now at X 100 gives 102.
			int delta			= this.resizeStartWidth+(pt.X-this.resizeStartX);
			// A width not above minWidth is dropped and the column keeps its last accepted width.
			if( delta>this.minWidth )
			{
				Width	= delta;
				Update();
				// Update paints this button at once; the columns after it are then redrawn from
				// its new right edge.
				Listing.RedrawAfterCol(Index+1,Location.X+Width);
			}
		}
	}
}
