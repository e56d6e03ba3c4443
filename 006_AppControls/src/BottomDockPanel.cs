/*
 * Lays out a TabStrip along the bottom edge. The bar is a PinSize-high strip at the foot of the
 * control, and its DockTabButton children run left to right. POut moves vertically in Fill-pixel
 * steps between two positions: resting at the bar's top edge, or sitting fully above the bar.
 * Dragging the 4-pixel grip across POut's top draws a tracking line. EndDrag then clamps the new
 * POut height to MinWidth..MaxWidth and re-lays the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using App.Drawing;
using MapiMail;

namespace App.Controls
{
	public class BottomDockPanel : TabStrip
	{
		#region "Form Data"

		private System.ComponentModel.IContainer components;

		protected override Rectangle BodyBounds
		{
			get
			{
				// Also stores the rectangle in bodyBounds, so each read refreshes that field. The
				// body starts at y 4, just below the grip.
				bodyBounds = new Rectangle(0, 4, POut.Width, Inset);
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
			// Both handlers are attached to POut, so their coordinates are in POut's space.
			POut.MouseMove += new MouseEventHandler(OnSlidePanelMouseMove);
			POut.Paint += new PaintEventHandler(OnSlidePanelPaint);
		}

		protected override void UpdateLayout()
		{
			base.UpdateLayout();

			// For a 300-high control with PinSize 24, the bar spans y 276 to 300.
			Bar.Location = new Point(0, this.Height - PinSize);
			Bar.Size = new Size(this.Width, PinSize);

			// When Expanded, POut's top is at Bar.Top; otherwise POut's bottom touches Bar.Top.
			POut.Location = new Point(0, Expanded ? Bar.Top : Bar.Top -
				POut.Height);
			POut.Size = new Size(this.Width, POut.Height);

			if (Content != null)
			{
				Content.Location = new Point(0, 0);
				// In Vertical mode the content also gives up POut's height.
				Content.Size = new Size(Width, Vertical ? Height - POut.Height -
					Bar.Height : Height - Bar.Height);
			}
		}

		protected override void LayoutSections()
		{
			// With FirstTop 2, extents 60 and 80, and Spacing 3, buttons land at x 2 and x 65.
			// Other children of Bar are left in place.
			int gm = FirstTop;
			foreach (Control c in Bar.Controls)
			{
				if (c is DockTabButton)
				{
					c.Location = new Point(gm, 0);
					c.Size = new Size(((DockTabButton)c).GetPreferredExtent(), PinSize);
					gm += c.Width + Spacing;
				}
			}
		}

		private void OnSlidePanelPaint(object sender, PaintEventArgs e)
		{
			using (HatchBrush hb = new HatchBrush
					   (HatchStyle.SmallCheckerBoard, ColorHelper.AdjustBrightness(HeaderColor, 0.7f), HeaderColor))
			{
				e.Graphics.FillRectangle(hb, GripBounds);
			}
			if (dragging)
			{
				BorderPen.Color = BorderColor;
				e.Graphics.DrawLine(BorderPen, 0, 0, Width, 0);
				e.Graphics.DrawLine(BorderPen, 0, GripBounds.Height + 1, Width, GripBounds.Height + 1);
			}
		}

		protected override void ApplyExpanded()
		{
			Expanded = true;
			POut.Location = new Point(0, Height - Bar.Height);
		}

		protected override void StepSlideIn()
		{
			// Moves POut down Fill pixels per tick. The second check snaps it to Bar.Top so the
			// last step never overshoots.
			if (POut.Top < Bar.Top)
			{
				POut.Location = new Point(0, POut.Location.Y + Fill);
			}
			if (POut.Top >= Bar.Top)
			{
				POut.Location = new Point(0, Bar.Top);
				slideInTimer.Stop();
				Expanded = true;
			}
		}

		protected override void StepSlideOut()
		{
			Point pt = POut.Location;
			// Once POut's top reaches Height - POut.Height, POut is snapped just above the bar and
			// collapseTimer takes over.
			if (pt.Y > Height - POut.Height)
			{
				POut.Location = new Point(0, POut.Location.Y - Fill);
			}
			if (POut.Location.Y <= Height - POut.Height)
			{
				POut.Location = new Point(0, Bar.Top -
					POut.Height);
				slideOutTimer.Stop();
				collapseTimer.Start();
				Expanded = false;
			}
		}

		private void OnSlidePanelMouseMove(object sender, MouseEventArgs e)
		{
			if ((!Expanded && GripBounds.Contains(e.X, e.Y)) || dragging)
			{
				Cursor = POut.Cursor = Cursors.HSplit;
			}
			else
			{
				Cursor = POut.Cursor = Cursors.Default;
			}
			// These bounds keep POut.Height - e.Y, the height EndDrag computes, strictly between
			// MinWidth and MaxWidth. DrawDragFrame runs once with the old dragRect and once with
			// the new one.
			if (dragging && e.Y < POut.Height - MinWidth
				&& e.Y > POut.Height - MaxWidth)
			{
				DrawDragFrame();
				Point p = this.Parent.PointToScreen(this.Location);
				Point p2 = POut.PointToScreen
					(new Point(e.X, e.Y));
				dragRect = new Rectangle(p.X, p2.Y, POut.Width, 3);
				DrawDragFrame();
			}
		}

		protected override void EndDrag(Point e)
		{
			base.EndDrag(e);
			// Dragging above POut gives a negative e.Y: with height 200 and e.Y -50 the result is
			// 250, before clamping.
			int x = POut.Height - e.Y;
			POut.Height = Math.Max(MinWidth, x);
			POut.Height = Math.Min(MaxWidth, POut.Height);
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
