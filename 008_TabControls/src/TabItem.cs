/*
 * Draws one page of the tab host: a panel whose top strip carries a header tab and whose body
 * holds the child controls. During layout the host calls Initialize on each page with the header's
 * x offset, height and slope. Initialize measures the caption, builds the header rectangles and a
 * GraphicsPath outline, makes that outline the control's Region, and returns the width the host
 * adds up to place the next header. Colors, border and gradient settings are read from the parent
 * host, so a page only works while it sits inside one. Clicks and arrow keys call back into the
 * host to change the selected page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TabControls
{
	public class TabItem : Panel
	{
		private IContainer components;

		// Objects
		Region region;
		/// <summary>
		/// Outline of the whole page, the body below the header plus the header tab; Initialize
		/// makes it the control's Region.
		/// </summary>
		GraphicsPath path;
		/// <summary>
		/// Outline of the header tab only, drawn when ShowBorder is on; the body's outline is drawn
		/// line by line in OnPaint.
		/// </summary>
		GraphicsPath path_border;
		/// <summary>
		/// Header rectangle set by Initialize, starting one pixel above the page; for SlopeRight it
		/// is widened by the header height after the returned width is taken.
		/// </summary>
		Rectangle rect_Tab;
		/// <summary>
		/// rect_Tab widened by the header height, and for SlopeLeft moved left by it; the gradient
		/// fills it, and hover and focus changes repaint it.
		/// </summary>
		Rectangle rect_Label;
		/// <summary>
		/// Area the caption is centered in, narrowed for the slope and the icon.
		/// </summary>
		Rectangle rect_TabPage;
		Rectangle rect_Icon;
		StringFormat stringFormat;
		LinearGradientBrush brush1;
		SolidBrush brush2;
		SolidBrush brush3;
		Pen tabBorder;

		// Variables
		private int x_Tab = 20;	//minimum tab width
		private string text = "";	//Tab name
		private int width_Slope = 10;	//slope width
		/// <summary>
		/// Used as the header's left x offset within the page, as passed in by the host.
		/// </summary>
		int position;	//Tab top position after setting
		int height;   //Tab height after setting
		TabSlopeStyle slope;
		/// <summary>
		/// True while the pointer is over rect_Label; it makes the caption use ActiveTextColor.
		/// </summary>
		bool mouse;
		private Image icon;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required for Windows Form Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#region Property
		/// <summary>
		/// Tab background
		/// </summary>
		protected GraphicsPath FillPath
		{
			get
			{
				// Created on first use, so CreateGraphicsPath can Reset it through this getter and
				// then use the field directly.
				if (path == null)
				{
					path = new GraphicsPath();
				}
				return path;
			}
			set
			{
				if (value == null)
				{
					path.Dispose();
					path = value;
				}
			}
		}

		/// <summary>
		/// Tab border
		/// </summary>
		protected GraphicsPath BorderPath
		{
			get
			{
				if (path_border == null)
				{
					path_border = new GraphicsPath();
				}
				return path_border;
			}
			set
			{
				if (value == null && path_border != null)
				{
					path_border.Dispose();
					path_border = value;
				}
			}
		}

		/// <summary>
		/// String Format
		/// </summary>
		protected StringFormat TextFormat
		{
			get
			{
				if (stringFormat == null)
				{
					stringFormat = new StringFormat();
				}
				// Centering is applied again on every read, so a format assigned through the
				// setter is centered too.
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
				return stringFormat;
			}
			set
			{
				if (value == null)
				{
					stringFormat.Dispose();
				}
				stringFormat = value;
			}
		}

		/// <summary>
		/// Background - Linear gradient color brush
		/// </summary>
		protected LinearGradientBrush GradientBrush
		{
			get
			{
				if (brush1 == null)
				{
					// Built once, from rect_Label and the host's colors and angle at that moment,
					// and kept for every later paint.
					Rectangle rectangle = rect_Label;
					brush1 = new LinearGradientBrush(rectangle, BorderColor, FillColor, Angle);
					Blend blend = new Blend();
					// With the default GradientPosition of 0.5, the blend is an even mix from
					// BorderColor to FillColor; other values move the halfway mix along the
					// gradient.
					blend.Positions = new float[] { 0, GradientPosition, 1.0f };
					blend.Factors = new float[] { 0, 0.5f, 1 };
					brush1.Blend = blend;
				}
				return brush1;
			}
			set
			{
				if (value == null)
				{
					brush1.Dispose();
				}
				brush1 = value;
			}
		}

		/// <summary>
		/// Outline Pen
		/// </summary>
		protected Pen BorderPen
		{
			get
			{
				if (tabBorder == null)
				{
					// A one-pixel pen in the host's DisabledColor, built once and used for every
					// outline line in OnPaint.
					tabBorder = new Pen(DisabledColor, 1);
				}
				return tabBorder;
			}
			set
			{
				if (value == null && tabBorder != null)
				{
					tabBorder.Dispose();
				}
				tabBorder = value;
			}
		}

		/// <summary>
		/// Background brush
		/// </summary>
		protected SolidBrush BackBrush
		{
			get
			{
				if (brush2 == null)
				{
					brush2 = new SolidBrush(BackColor);
				}
				return brush2;
			}
			set
			{
				if (value == null)
				{
					brush2.Dispose();
				}
				brush2 = value;
			}
		}

		/// <summary>
		/// Text brush
		/// </summary>
		protected SolidBrush TextBrush
		{
			get
			{
				if (brush3 == null)
				{
					brush3 = new SolidBrush(TextColor);
				}
				return brush3;
			}
			set
			{
				if (value == null)
				{
					brush3.Dispose();
				}
				brush3 = value;
			}
		}

		/// <summary>
		/// Icon image
		/// </summary>
		public Image TabImage
		{
			get { return icon; }
			set { icon = value; }
		}
		/// <summary>
		/// This getter and the ones below read the setting from the host each time; Parent must be
		/// a TabHost, or the cast throws.
		/// </summary>
		public float GradientPosition
		{
			get
			{
				return ((TabHost)Parent).GradientOffset;
			}
		}
		public Color BorderColor
		{
			get
			{
				return ((TabHost)Parent).BorderColor;
			}
		}
		public Color FillColor
		{
			get
			{
				return ((TabHost)Parent).FillColor;
			}
		}
		public Color DisabledColor
		{
			get
			{
				return ((TabHost)Parent).DisabledColor;
			}
		}
		public Color TextColor
		{
			get
			{
				return ((TabHost)Parent).TextColor;
			}
		}
		public bool ShowBorder
		{
			get
			{
				return ((TabHost)Parent).ShowBorder;
			}
		}
		public Color ActiveTextColor
		{
			get
			{
				return ((TabHost)Parent).SelectedColor;
			}
		}
		public float Angle
		{
			get
			{
				return ((TabHost)Parent).SlopeAngle;
			}
		}
		public string Caption
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// Only the header is repainted here; the tab's width changes at the next
				// LayoutTabs, which the host runs from its OnPaint.
				Invalidate(rect_Tab);
			}
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				// Moves child layout below the header strip: with height 20 and no padding, a
				// 200x150 page gives its children (0, 20, 200, 130).
				Rectangle rect = ClientRectangle;
				rect.X = Padding.Left;
				rect.Y = Padding.Top + height;
				rect.Width -= Padding.Horizontal;
				rect.Height -= Padding.Vertical + height;
				return rect;
			}
		}

		private Region BackgroundRegion
		{
			get
			{
				// A new region is made on each read and the previous one disposed; ClientRectangle
				// XOR rect_Tab leaves the page minus the header tab, which the gradient paints
				// instead.
				if (region != null) region.Dispose();
				region = new Region(ClientRectangle);
				region.Xor(rect_Tab);
				return region;
			}
			set
			{
				if (value == null) region.Dispose();
				region = value;
			}
		}

		internal bool SetControlsVisible
		{
			set
			{
				// Sets Visible on every direct child; the host turns this off for all pages but
				// the selected one.
				foreach (Control control in Controls)
				{
					control.Visible = value;
				}
			}
		}
		#endregion
		#region Construct
		public TabItem()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint |
			ControlStyles.Selectable |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.OptimizedDoubleBuffer, true);
		}


		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="position">Tab top position</param>
		/// <param name="height">Tab Height</param>
		/// <param name="slope">Slope style of the tab</param>
		/// <returns>Width of the tab</returns>
		internal int Initialize(int position, int height, TabSlopeStyle slope)
		{
			// Example: a caption measured at 50 px with height 20 and Square slope gives a tab
			// max(20, 50 + 8) = 58 wide, and 58 is returned.
			this.position = position;
			this.height = height;
			this.slope = slope;
			int space = 4;



			using (Graphics g = CreateGraphics())
			{
				SizeF size = g.MeasureString(Caption, Font);
				rect_Tab = new Rectangle(this.position, -1, (int)Math.Max(x_Tab, size.Width + space * 2), this.height + 1);

			}
			if (slope != TabSlopeStyle.Square)
			{
				// Sloped tabs get room for the slant: 58 + 20 = 78 in the example above.
				rect_Tab.Width += this.height;
			}

			if (TabImage != null)
			{
				int w = TabImage.Width;
				rect_Tab.Width += w;
				// The icon is a square of the image's width, placed at the right end of the tab
				// just inside half the slope width.
				rect_Icon = new Rectangle(rect_Tab.Right - width_Slope / 2 - w, 1, w, w);
			}

			rect_Label = rect_Tab;
			rect_Label.Width += height;
			if (slope == TabSlopeStyle.SlopeLeft)
			{
				// For SlopeLeft the gradient reaches left under the slant.
				rect_Label.Offset(-height, 0);
			}
			path = CreateGraphicsPath(slope);
			// The Region cuts the control to body plus header, so the headers of pages behind it
			// can show beside this page's header.
			this.Region = new Region(path);

			// Taken before the SlopeRight widening below, so the host spaces headers by this value
			// while rect_Tab then covers the whole slant.
			int width = rect_Tab.Width;
			rect_TabPage = rect_Tab;
			rect_TabPage.Y = 0;

			if (slope == TabSlopeStyle.SlopeRight)
			{
				// SlopeRight: the caption area starts height - 4 to the right and is height + 4
				// narrower.
				rect_TabPage.X = rect_TabPage.X + (height - space);
				rect_TabPage.Width = rect_TabPage.Width - (height + space);
				rect_Tab.Width = rect_Tab.Width + height;
			}
			else if (slope == TabSlopeStyle.SlopeLeft)
			{
				rect_TabPage.Width = rect_TabPage.Width - width_Slope;
			}

			if (TabImage != null)
			{
				rect_TabPage.Width = rect_TabPage.Width - rect_Icon.Width;
			}

			Invalidate();
			return width;
		}

		//Tab controller graph
		private GraphicsPath CreateGraphicsPath(TabSlopeStyle Slope)
		{
			// Resetting through the properties also creates either path if it is missing.
			FillPath.Reset();
			BorderPath.Reset();

			// The body is traced from the right edge at the header baseline, down, across the
			// bottom and up the left side.
			path.AddLine(Width - 1, height, Width - 1, Height - 1);//Right upper
			path.AddLine(Width - 1, Height - 1, 0, Height - 1);//right upper left
			path.AddLine(0, Height - 1, 0, height);//bottom Left

			if (Slope == TabSlopeStyle.SlopeRight)
			{
				path.AddArc(position - width_Slope, height - width_Slope, width_Slope, width_Slope, 90, -90);
				path_border.AddArc(position - width_Slope, height - width_Slope, width_Slope, width_Slope, 90, -90);
				path.AddArc(position, 0, width_Slope, width_Slope, 180, 90);
				path_border.AddArc(position, 0, width_Slope, width_Slope, 180, 90);
			}
			else if (Slope == TabSlopeStyle.SlopeLeft)
			{
				path.AddLine(position - height, height, position, 0);
				path_border.AddLine(position - height, height, position, 0);
			}
			else if (Slope == TabSlopeStyle.Square && Name != "")
			{
				path.AddLine(0, height, position - width_Slope, height);
				path_border.AddLine(0, height, position - width_Slope, height);
				path.AddLine(position, height, position, 0);
				path_border.AddLine(position, height, position, 0);
			}

			if (Slope == TabSlopeStyle.SlopeRight)
			{
				// The slant runs from the tab's top right down to the baseline, one header height
				// further right; each border line sits one pixel left of the fill so it stays
				// inside the page.
				path.AddLine(rect_Tab.Right, 0, rect_Tab.Right + height, height);
				path_border.AddLine(rect_Tab.Right - 1, 0, rect_Tab.Right + height - 1, height);
			}
			else if (Slope == TabSlopeStyle.SlopeLeft)
			{
				path.AddArc(rect_Tab.Right - width_Slope, 0, width_Slope, width_Slope, -89, 90);
				path_border.AddArc(rect_Tab.Right - width_Slope - 1, 0, width_Slope, width_Slope, -90, 90);
				path.AddLine(rect_Tab.Right, height, rect_Tab.Right, height);
				path_border.AddLine(rect_Tab.Right - 1, height, rect_Tab.Right - 1, height);
			}
			else
			{
				path.AddLine(rect_Tab.Right, 0, rect_Tab.Right, height);
				path_border.AddLine(rect_Tab.Right - 1, 0, rect_Tab.Right - 1, height);
			}
			// Closing joins the last point back to the start, which draws the baseline to the
			// right of the tab.
			path.CloseFigure();

			return path;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A page removed from its host has nothing to draw from. Mono keeps its window and may still
			// paint it; Windows parks it hidden.
			if (Parent == null)
				return;
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Order matters: the body goes first, then the gradient header, the border and the
			// text on top.
			e.Graphics.FillRegion(BackBrush, BackgroundRegion);

			//Background
			e.Graphics.FillRectangle(GradientBrush, rect_Label);
			if (ShowBorder)
			{
				e.Graphics.DrawPath(BorderPen, path_border);
			}
			//Text color
			TextBrush.Color = mouse ? ActiveTextColor : this.TextColor;

			// Disabled pages draw gray text even while hovered.
			if (!Enabled)
			{
				TextBrush.Color = Color.Gray;
			}
			//Text
			e.Graphics.DrawString(Caption, Font, TextBrush, rect_TabPage, TextFormat);

			if (slope != TabSlopeStyle.SlopeLeft)
			{
				// Baseline left of the header; for SlopeLeft it stops where the slant begins.
				e.Graphics.DrawLine(BorderPen, 0, height, position, height);
			}
			else
			{
				e.Graphics.DrawLine(BorderPen, 0, height, position - height, height);
			}
			// Baseline right of the header, then the body outline at Width - 2 and Height - 2.
			e.Graphics.DrawLine(BorderPen, position + rect_Tab.Width, height, Width - 2, height);

			e.Graphics.DrawLine(this.BorderPen, Width - 2, height, Width - 2, Height - 2);
			e.Graphics.DrawLine(BorderPen, Width - 2, Height - 2, 0, Height - 2);
			e.Graphics.DrawLine(BorderPen, 0, Height - 2, 0, height);
			if (TabImage != null)
			{
				e.Graphics.DrawImage(TabImage, rect_Icon);
			}

			if (Focused)
			{
				// The focus rectangle sits 3 px inside the caption area.
				Rectangle rect = rect_TabPage;
				rect.Inflate(-3, -3);
				ControlPaint.DrawFocusRectangle(e.Graphics, rect);
			}
			// Mono does not cut a page to its Region, so the front page would hide the headers of the
			// pages behind it: it draws them, back to front. On Windows its own Region clips them away.
			if (Parent.Controls.GetChildIndex(this) == 0)
			{
				// Only the page at child index 0 does this, and every page it calls has a higher
				// index, so PaintBehind never recurses.
				for (int i = Parent.Controls.Count - 1; i > 0; i--)
				{
					PaintBehind((TabItem)Parent.Controls[i], e);
				}
			}
		}

		// Draws a page behind this one where it shows: its header, outside this page's Region.
		private void PaintBehind(TabItem page, PaintEventArgs e)
		{
			// The clip is the other page's shape within the header strip, minus this page's own
			// shape.
			using (Region clip = page.Region.Clone())
			{
				clip.Intersect(new Rectangle(0, 0, Width, height));
				clip.Exclude(Region);
				e.Graphics.Clip = clip;
				// The other page draws with this Graphics unshifted; this works because LayoutTabs
				// gives every page the same Location and Size.
				page.OnPaint(e);
				e.Graphics.ResetClip();
			}
		}


		//Background is painted in OnPaint.
		protected override void OnPaintBackground(PaintEventArgs e) { }

		//Redraws the tab header.
		internal void RefreshHeader()
		{
			// Repaints only the header, as the host does for every page when the selection
			// changes.
			Invalidate(rect_Label);
		}
		#endregion

		#region Event

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// Mono gives the front page the clicks on the headers of the pages behind it (see OnPaint):
			// the page shown where the click was, outside this page's Region, is selected.
			Point point = ((MouseEventArgs)e).Location;
			TabItem clicked = this;
			// The loop ends at index 1, and later matches replace earlier ones, so the page
			// nearest the front that shows at the point wins; if none does, this page is selected.
			for (int i = Parent.Controls.Count - 1; i > 0; i--)
			{
				TabItem page = (TabItem)Parent.Controls[i];
				if (page.Region.IsVisible(point) && !Region.IsVisible(point))
					clicked = page;
			}
			((TabHost)Parent).SelectTabItem(clicked);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			TabHost tabContiner = (TabHost)Parent;
			int index = tabContiner.TabPages.IndexOfTab(this);
			if (keyData == Keys.Right)
			{
				// Wraps around: with 3 tabs, Right on index 2 goes to 0, and Left on index 0 goes
				// to 2.
				index = (index == tabContiner.TabPages.Count - 1) ? 0 : index + 1;
				tabContiner.ActivateTab(index, true);
				return true;
			}
			else if (keyData == Keys.Left)
			{
				index = (index == 0) ? tabContiner.TabPages.Count - 1 : index - 1;
				tabContiner.ActivateTab(index, true);
				return true;
			}
			else if (keyData == Keys.Up || keyData == Keys.Down)
			{
				// Up and Down are consumed, so they don't move focus away from the page.
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// Repaints the header so the focus rectangle appears or disappears.
			Invalidate(rect_Label);
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate(rect_Label);
			base.OnLostFocus(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			mouse = false;
			// The header is repainted on every move so the hover color follows the pointer.
			if (rect_Label.Contains(e.X, e.Y))
			{
				mouse = true;
			}
			Invalidate(rect_Label);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mouse = false;
			Invalidate(rect_Label);
		}
		#endregion
	}
}
