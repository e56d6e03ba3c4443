/*
 * Defines the dock sides and a tab button bound to one TabPage. The button paints a gradient
 * outline, the page text, an optional icon and a focus rectangle. Its colours come from the page's
 * Strip; the brush and pen are cached and recoloured on each paint. Hovering, Space or Enter
 * selects the page. GetPreferredExtent gives the length the owning panel uses to place the button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App.Controls
{
	public enum DockSide { Left = 0, Top = 1, Right = 2, Bottom = 3 };

	public partial class DockTabButton : ButtonBase
	{
		#region "Data Define"

		private TabPage WC;

		internal TabPage GetPage()
		{ return WC; }

		private DockSide _Align;

		public DockSide GetDockSide()
		{ return _Align; }

		public void SetDockSide(DockSide value)
		{
			_Align = value;
		}

		/// <summary>
		/// True for Left and Right, where the text is drawn with DirectionVertical.
		/// </summary>
		internal bool IsHorizontal()
		{ return GetDockSide() == DockSide.Left ||
			GetDockSide() == DockSide.Right; }

		private Rectangle _ClientRectangle;

		public Rectangle GetBounds()
		{ return _ClientRectangle; }

		public void SetBounds(Rectangle value)
		{ _ClientRectangle = value; }

		private LinearGradientBrush LinearBrush = null;

		/// <summary>
		/// Built once from the current ClientRectangle. OnResize clears it so the next paint
		/// rebuilds it at the new size.
		/// </summary>
		protected LinearGradientBrush GetGradientBrush()
		{
			if (LinearBrush == null)
			{
				LinearBrush = new LinearGradientBrush
					(ClientRectangle, WC.Strip.GradientStart,
						 WC.Strip.GradientEnd, WC.Strip.Shade);
			}
			return LinearBrush;
		}

		protected void SetGradientBrush(LinearGradientBrush b)
		{
			// Only null is accepted: it disposes the cached object so the getter creates a fresh
			// one.
			if (LinearBrush != null && b == null)
			{
				LinearBrush.Dispose();
				LinearBrush = b;
			}
		}

		private SolidBrush _FontBrush = null;

		public SolidBrush GetSolidBrush()
		{
			if (_FontBrush == null)
			{
				_FontBrush = new SolidBrush(WC.Strip.TextColor);
			}
			return _FontBrush;
		}

		public void SetSolidBrush(SolidBrush b)
		{
			if (_FontBrush != null && b == null)
			{
				_FontBrush.Dispose();
				_FontBrush = b;
			}
		}

		private Pen _OutlinePen = null;

		public Pen GetBorderPen()
		{
			if (_OutlinePen == null)
			{
				_OutlinePen = new Pen(WC.Strip.FrameColor);
			}
			return _OutlinePen;
		}

		public void SetBorderPen(Pen b)
		{
			if (_OutlinePen != null && b == null)
			{
				_OutlinePen.Dispose();
				_OutlinePen = b;
			}
		}

		private int BorderPadding = 4;
		private System.Drawing.Drawing2D.GraphicsPath OutlinePath;

		public DockTabButton(TabPage TargetProperty)
		{
			WC = TargetProperty;
			ResizeRedraw = true;
		}

		#endregion "Data Define"

		#region Event Handle

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			WC.Select();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetGradientBrush(null);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Space || e.KeyData == Keys.Return)
			{
				WC.Select();
			}
			base.OnKeyDown(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			if (Parent != null)
			{
				e.Graphics.Clear(Parent.BackColor);
			}

			//画背景
			e.Graphics.FillPath(GetGradientBrush(), GetOutline());
			// The cached pen and brush are recoloured on every paint, so changes to the Strip's
			// colours show without rebuilding them.
			GetBorderPen().Color = WC.Strip.FrameColor;
			e.Graphics.DrawPath(GetBorderPen(), GetOutline());

			StringFormat stringformat = new StringFormat();
			stringformat.Alignment = StringAlignment.Center;
			stringformat.LineAlignment = StringAlignment.Center;

			if (IsHorizontal())
			{
				stringformat.FormatFlags = StringFormatFlags.DirectionVertical;
			}
			GetSolidBrush().Color = WC.Strip.TextColor;
			e.Graphics.DrawString(Text, Font, GetSolidBrush(), GetBounds(), stringformat);


			//画图
			Point imagepoint;
			if (WC.Icon != null)
			{
				if (IsHorizontal())
				{
					if (GetDockSide() == DockSide.Left)
					{
						// Left and Right centre the icon across the bounds' width with its top at
						// BorderPadding; Right shifts it one more pixel. For width 20 and a
						// 16-pixel icon, x is Left + 2.
						imagepoint = new Point(
							GetBounds().Left +
							(GetBounds().Width - WC.Icon.Width) / 2, BorderPadding);
					}
					else
					{
						imagepoint = new Point(
							GetBounds().Left + 1 +
							(GetBounds().Width - WC.Icon.Width) / 2, BorderPadding);
					}
				}
				else
				{
					// Top and Bottom put the icon at x BorderPadding, centred vertically in the
					// bounds.
					imagepoint = new Point(BorderPadding,
						GetBounds().Top +
						(GetBounds().Height - WC.Icon.Height) / 2);
				}
				Rectangle rect = new Rectangle(imagepoint, WC.Icon.Size);
				e.Graphics.DrawImage(WC.Icon, rect);
			}
			if (Focused)
			{
				Rectangle focusrc = GetBounds();
				focusrc.Inflate(-4, -4);
				ControlPaint.DrawFocusRectangle(e.Graphics, focusrc);
			}
			stringformat.Dispose();
		}

		#endregion Event Handle

		#region OutLinePath

		private System.Drawing.Drawing2D.GraphicsPath GetOutline()
		{
			// Each call disposes the last path and builds a new one. OnPaint calls this twice, so
			// DrawPath gets a fresh path.
			if (OutlinePath != null)
			{
				OutlinePath.Dispose();
				OutlinePath = null;
			}

			switch (GetDockSide())
			{
			case DockSide.Left:
				RightDiamond();
				break;
			case DockSide.Right:
				LeftDiamond();
				break;
			case DockSide.Bottom:
				TopDiamond();
				break;
			}
			return OutlinePath;
		}

		internal int GetPreferredExtent()
		{
			int size = Height;
			using (Graphics g = CreateGraphics())
			{
				SizeF textsize = g.MeasureString(Text, Font);
				// The 12-pixel base plus icon height, plus text width: a 16-pixel icon and
				// 50.6-wide text give 78. A nonzero TabWidth replaces the text width so the total
				// equals TabWidth.
				int extent = 12;
				if (WC.Icon != null)
				{
					extent += WC.Icon.Height;
				}
				if (WC.TabWidth != 0)
				{
					textsize.Width = WC.TabWidth - extent;
				}
				if (IsHorizontal())
				{
					size = (int)textsize.Width + extent;
				}
				else
				{
					size = (int)textsize.Width + extent;
				}
			}
			return size;
		}
		#endregion
	}
}
