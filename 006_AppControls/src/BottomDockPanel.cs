using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using App.Drawing;

namespace App.Controls
{
	/// <summary>
	/// Docks at the bottom: TagBarPanel is a BarWidth-high row at the bottom edge, and TabBarPanel
	/// slides vertically above it.
	/// </summary>
	public class BottomDockPanel : TabStrip
	{
		#region "Form Data"

		private System.ComponentModel.IContainer components;

		protected override Rectangle BodyBounds
		{
			get
			{
				// The header starts at y 4, just below the 4-pixel grip along the top edge.
				bodyBounds = new Rectangle(0, 4, TabBarPanel.Width, Inset);
				return bodyBounds;
			}
		}

		protected override Rectangle GripBounds
		{
			get { return new Rectangle(0, 0, Width, 4); }
		}

		#endregion Form Data

		#region Base Class Members

		public BottomDockPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			TabBarPanel.MouseMove += new MouseEventHandler(OnSlidePanelMouseMove);
			TabBarPanel.Paint += new PaintEventHandler(OnSlidePanelPaint);
		}

		protected override void UpdateLayout()
		{
			base.UpdateLayout();

			TagBarPanel.Location = new Point(0, this.Height - BarWidth);
			TagBarPanel.Size = new Size(this.Width, BarWidth);

			// Expanded puts the TabBarPanel top at the tag bar's top, so it is hidden behind it;
			// collapsed stacks it right above the bar.
			TabBarPanel.Location = new Point(0, Expanded ? TagBarPanel.Top : TagBarPanel.Top -
				TabBarPanel.Height);
			TabBarPanel.Size = new Size(this.Width, TabBarPanel.Height);

			if (TargetPanel != null)
			{
				TargetPanel.Location = new Point(0, 0);
				// The target area fills the top and shrinks by the TabBarPanel height while the
				// page shows.
				TargetPanel.Size = new Size(Width, TargetVisible ? Height - TabBarPanel.Height -
					TagBarPanel.Height : Height - TagBarPanel.Height);
			}
		}

		protected override void LayoutSections()
		{
			int gm = FirstTop;
			foreach (Control c in TagBarPanel.Controls)
			{
				if (c is DockTabButton)
				{
					// Buttons run left from FirstTop, each as wide as its own text and icon need.
					c.Location = new Point(gm, 0);
					c.Size = new Size(((DockTabButton)c).GetPreferredExtent(), BarWidth);
					gm += c.Width + Spacing;
				}
			}
		}

		private void OnSlidePanelPaint(object sender, PaintEventArgs e)
		{
			using (HatchBrush hb = new HatchBrush
					   (HatchStyle.SmallCheckerBoard, ColorUtil.Blend(HeaderColor, 0.7f), HeaderColor))
			{
				e.Graphics.FillRectangle(hb, GripBounds);
			}
			if (IsDragging)
			{
				BorderPen.Color = BorderColor;
				e.Graphics.DrawLine(BorderPen, 0, 0, Width, 0);
				e.Graphics.DrawLine(BorderPen, 0, GripBounds.Height + 1, Width, GripBounds.Height + 1);
			}
		}

		protected override void ApplyExpanded()
		{
			Expanded = true;
			TabBarPanel.Location = new Point(0, Height - TagBarPanel.Height);
		}

		protected override void StepSlideIn()
		{
			if (TabBarPanel.Top < TagBarPanel.Top)
			{
				TabBarPanel.Location = new Point(0, TabBarPanel.Location.Y + Slide);
			}
			if (TabBarPanel.Top >= TagBarPanel.Top)
			{
				TabBarPanel.Location = new Point(0, TagBarPanel.Top);
				slideInTimer.Stop();
				Expanded = true;
			}
		}

		protected override void StepSlideOut()
		{
			Point pt = TabBarPanel.Location;
			// Rises Slide pixels per tick, then is clamped just above the tag bar.
			if (pt.Y > Height - TabBarPanel.Height)
			{
				TabBarPanel.Location = new Point(0, TabBarPanel.Location.Y - Slide);
			}
			if (TabBarPanel.Location.Y <= Height - TabBarPanel.Height)
			{
				TabBarPanel.Location = new Point(0, TagBarPanel.Top -
					TabBarPanel.Height);
				slideOutTimer.Stop();
				collapseTimer.Start();
				Expanded = false;
			}
		}

		private void OnSlidePanelMouseMove(object sender, MouseEventArgs e)
		{
			if ((!Expanded && GripBounds.Contains(e.X, e.Y)) || dragging)
			{
				Cursor = TabBarPanel.Cursor = Cursors.HSplit;
			}
			else
			{
				Cursor = TabBarPanel.Cursor = Cursors.Default;
			}
			// e.Y is negative above the panel, so TabBarPanel.Height - e.Y is the new height, and
			// it must stay strictly between MinWidth and MaxWidth.
			if (dragging && e.Y < TabBarPanel.Height - MinWidth
				&& e.Y > TabBarPanel.Height - MaxWidth)
			{
				DrawDragFrame();
				Point p = this.Parent.PointToScreen(this.Location);
				Point p2 = TabBarPanel.PointToScreen
					(new Point(e.X, e.Y));
				dragRect = new Rectangle(p.X, p2.Y, TabBarPanel.Width, 3);
				DrawDragFrame();
			}
		}

		protected override void EndDrag(Point e)
		{
			base.EndDrag(e);
			// Dragging up by 50 pixels from a height of 200 gives e.Y of -50 and a new height of
			// 250.
			int x = TabBarPanel.Height - e.Y;
			TabBarPanel.Height = Math.Max(MinWidth, x);
			TabBarPanel.Height = Math.Min(MaxWidth, TabBarPanel.Height);
			OnPinChanged();
			UpdateLayout();
			GradientBrush = null;
			Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion Base Class Members
	}
}
