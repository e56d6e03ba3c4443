/*
 * Lays out a TabStrip along the left edge. The bar spans the full height at x 0, and
 * DockTabButtons stack downward in it. POut slides horizontally in Fill-pixel steps between two
 * positions: hidden behind the bar, or just to the right of it. A 4-pixel grip on POut's right
 * side resizes POut's width by dragging, clamped to MinWidth..MaxWidth.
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
	public class LeftDockPanel : TabStrip
	{
		protected override Rectangle BodyBounds
		{
			get
			{
				// Writes bodyBounds as a side effect; one pixel narrower than POut so the right
				// border shows.
				bodyBounds = new Rectangle(0, 0, POut.Width - 1, Inset);
				return bodyBounds;
			}
		}

		protected override Rectangle GripBounds
		{
			// The grip starts 5 pixels in from POut's right edge and is 4 pixels wide.
			get { return new Rectangle(POut.Width - 5, 0, 4, Height); }
		}

		private System.ComponentModel.IContainer components;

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
			this.SuspendLayout();
			// 
			// syriLiaLeft
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "syriLiaLeft";
			this.Size = new System.Drawing.Size(282, 254);
			this.ResumeLayout(false);

		}

		public LeftDockPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Starts pinned.
			Pinned = true;
			POut.Paint += new PaintEventHandler(OnSlidePanelPaint);
			POut.MouseMove += new MouseEventHandler(OnSlidePanelMouseMove);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected override void UpdateLayout()
		{
			base.UpdateLayout();

			Bar.Location = new Point(0, 0);
			// Keeps the bar's width and stretches it to the full height.
			Bar.Size = new Size(Bar.Width, Height);

			// Expanded puts POut's right edge at the bar's right edge; otherwise POut starts at x
			// = Bar.Width.
			POut.Location = new Point
				(Expanded ? Bar.Width - POut.Width : Bar.Width,
				0);
			POut.Size = new Size(POut.Width, Height);

			if (Content != null)
			{
				// In Vertical mode the content starts at POut's right edge; otherwise it starts at
				// the bar's right edge.
				Content.Location = new Point(Vertical ? POut.Right : Bar.Width, 0);
				Content.Size = new Size(Vertical ? Width - POut.Right : Width - Bar.Width,
					Height);
			}
		}

		protected override void LayoutSections()
		{
			int gm = FirstTop;

			foreach (Control c in Bar.Controls)
			{
				if (c is DockTabButton)
				{
					// Buttons stack from y FirstTop, each PinSize wide and as tall as its
					// preferred extent, plus Spacing between them.
					c.Location = new Point(0, gm);
					c.Size = new Size(PinSize, ((DockTabButton)c).GetPreferredExtent());
					gm += c.Height + Spacing;
				}
			}
		}

		private void OnSlidePanelPaint(object sender, PaintEventArgs e)
		{
			using (HatchBrush hb = new HatchBrush
					   (HatchStyle.SmallCheckerBoard, ColorHelper.AdjustBrightness(HeaderColor, 0.7f), HeaderColor))
			{
				Rectangle rc = GripBounds;
				// The hatch starts at y Inset, leaving the body area above it unhatched.
				rc.Y = Inset;
				rc.Height -= Inset;
				e.Graphics.FillRectangle(hb, rc);
			}
			if (dragging)
			{
				BorderPen.Color = BorderColor;
				e.Graphics.DrawLine(BorderPen, POut.Width - 1, POut.Top
					, POut.Width - 1, POut.Bottom);
				e.Graphics.DrawLine(Pens.DarkGray, POut.Width - GripBounds.Width - 1, BodyBounds.Bottom
					, POut.Width - GripBounds.Width - 1, POut.Bottom);
			}
		}

		protected override void ApplyExpanded()
		{
			Expanded = true;
			POut.Location = new Point(Bar.Width - POut.Width, 0);
		}

		protected override void StepSlideIn()
		{
			// Moves POut left Fill pixels per tick, then snaps it fully behind the bar and stops
			// the timer.
			if (POut.Right > Bar.Width)
			{
				POut.Location = new Point
					(POut.Location.X - Fill,
					 POut.Location.Y);
			}
			if (POut.Right <= Bar.Width)
			{
				POut.Location = new Point(Bar.Width - POut.Width, 0);
				slideInTimer.Stop();
				Expanded = true;
			}
		}

		protected override void StepSlideOut()
		{
			Point pt = POut.Location;
			// Moves POut right until its left edge reaches Bar.Width, where it is snapped.
			if (pt.X < Bar.Width)
			{
				POut.Location = new Point(POut.Location.X + Fill, 0);
			}
			if (POut.Location.X >= Bar.Width)
			{
				POut.Location = new Point(Bar.Width, 0);
				slideOutTimer.Stop();
				collapseTimer.Start();
				Expanded = false;
				// A panel pinned while slid in now leaves the content the room beside it.
				UpdateLayout();
			}
		}

		private void OnSlidePanelMouseMove(object sender, MouseEventArgs e)
		{
			if ((!Expanded && GripBounds.Contains(e.X, e.Y)) || dragging)
			{
				Cursor = POut.Cursor = Cursors.VSplit;
			}
			else
			{
				Cursor = POut.Cursor = Cursors.Default;
			}
			// Only mouse x values strictly between MinWidth and MaxWidth move the 3-pixel tracking
			// line. The line runs the control's full height, at the mouse's screen X.
			if (dragging && e.X > MinWidth && e.X < MaxWidth)
			{
				DrawDragFrame();

				Point p = this.Parent.PointToScreen(this.Location);
				Point p2 = POut.PointToScreen
					(new Point(e.X, e.Y));
				dragRect = new Rectangle(p2.X, p.Y, 3, this.Size.Height);
				DrawDragFrame();
			}
		}

		protected override void EndDrag(Point e)
		{
			base.EndDrag(e);
			// With e.X 150, MinWidth 100 and MaxWidth 300, the width becomes 152.
			POut.Width = Math.Max(MinWidth, e.X + 2);
			POut.Width = Math.Min(MaxWidth, POut.Width);
			OnPinChanged();
			UpdateLayout();
			GradientBrush = null;
			Refresh();
		}
	}
}
