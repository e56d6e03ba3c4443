/*
 * Draws a budget-against-actual gauge: a frame with a centre tick, the budget amount above it, and
 * a bar that grows left in red when the actual is below budget or right in green when above. When
 * the two differ, the actual is printed under the frame and the absolute difference in white on
 * the bar. Every property setter calls Invalidate, so a change repaints. OnPaint calls DrawBar
 * before drawing the difference because DrawBar sets barRect, the area that text is centred in.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torveTec.PFO2
{
	[Designer(typeof(BudgetIndicator.BudgetIndicatorDesigner))]
	public class BudgetIndicator : UserControl
	{
		/// <summary>
		/// Removes the border and background image properties from the designer, since OnPaint
		/// clears to BackColor and draws its own border.
		/// </summary>
		public class BudgetIndicatorDesigner : ControlDesigner
		{
			protected override void PostFilterProperties(IDictionary properties)
			{
				properties.Remove("BorderStyle");
				properties.Remove("BackgroundImage");
				properties.Remove("BackgroundImageLayout");
				base.PostFilterProperties(properties);
			}
		}

		private bool showBorder = true;

		private Color frameColor = SystemColors.GradientActiveCaption;

		private Color penColor = Color.Silver;

		private const string NumberFormat = "N";

		private decimal budget;

		private decimal actual;

		private Pen pen;

		private Rectangle barRect;

		private int barHeight = 20;

		private IContainer components;

		public decimal Budget
		{
			get
			{
				return this.budget;
			}
			set
			{
				this.budget = value;
				this.Invalidate();
			}
		}

		public decimal Actual
		{
			get
			{
				return this.actual;
			}
			set
			{
				this.actual = value;
				this.Invalidate();
			}
		}

		public bool ShowBorder
		{
			get
			{
				return this.showBorder;
			}
			set
			{
				this.showBorder = value;
				this.Invalidate();
			}
		}

		public Color FrameColor
		{
			get
			{
				return this.frameColor;
			}
			set
			{
				this.frameColor = value;
				this.Invalidate();
			}
		}

		public Color PenColor
		{
			get
			{
				return this.penColor;
			}
			set
			{
				this.penColor = value;
				this.Invalidate();
			}
		}

		public BudgetIndicator()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Creates the pen on first use; the setter only acts on null, disposing the current pen,
		/// and ignores any other value.
		/// </summary>
		private Pen DrawingPen
		{
			get
			{
				if (this.pen == null)
				{
					this.pen = new Pen(this.PenColor);
				}
				return this.pen;
			}
			set
			{
				if (value == null && this.pen != null)
				{
					this.pen.Dispose();
					this.pen = value;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The frame is inset by barHeight on each side and centred vertically; at the default
			// 208 by 79 size with barHeight 20 it is x 20, y 29, width 168, height 20.
			Rectangle clientRectangle = new Rectangle(this.barHeight, (base.Height - this.barHeight) / 2, base.Width - this.barHeight * 2, this.barHeight);
			e.Graphics.Clear(this.BackColor);
			this.DrawingPen.Color = this.PenColor;
			e.Graphics.DrawRectangle(this.DrawingPen, clientRectangle);
			int center = base.Width / 2;
			e.Graphics.DrawLine(this.DrawingPen, center, clientRectangle.Top - 2, center, clientRectangle.Bottom + 2);
			this.DrawBar(e.Graphics, clientRectangle, center);
			string text = this.Budget.ToString("N");
			SizeF sizeF = e.Graphics.MeasureString(text, this.Font);
			RectangleF layoutRectangle = new RectangleF((float)center - sizeF.Width / 2f, (float)clientRectangle.Top - sizeF.Height - 5f, sizeF.Width, sizeF.Height);
			e.Graphics.DrawString(text, this.Font, Brushes.Black, layoutRectangle);
			// When actual equals budget, only the budget label is drawn and the bar is one pixel
			// wide.
			if (this.Actual != this.Budget)
			{
				string text2 = this.Actual.ToString("N");
				sizeF = e.Graphics.MeasureString(text2, this.Font);
				RectangleF layoutRectangle2 = new RectangleF((float)center - sizeF.Width / 2f, (float)clientRectangle.Bottom + 5f, sizeF.Width, sizeF.Height);
				e.Graphics.DrawString(text2, this.Font, Brushes.Black, layoutRectangle2);
				decimal value = this.Actual - this.Budget;
				string s = Math.Abs(value).ToString("N");
				sizeF = e.Graphics.MeasureString(s, this.Font);
				Rectangle rectangle = this.barRect;
				// Grows the bar area vertically by half of any height difference between the
				// difference text and the actual label, both measured in the same font.
				rectangle.Inflate(0, (int)((sizeF.Height - layoutRectangle2.Height) / 2f));
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = (stringFormat.LineAlignment = StringAlignment.Center);
				e.Graphics.DrawString(s, this.Font, Brushes.White, rectangle, stringFormat);
				stringFormat.Dispose();
			}
			if (this.ShowBorder)
			{
				Rectangle clientRectangle2 = base.ClientRectangle;
				// Shrunk by one pixel so the outline's right and bottom edges fall inside the
				// client area.
				clientRectangle2.Width--;
				clientRectangle2.Height--;
				this.DrawingPen.Color = this.FrameColor;
				e.Graphics.DrawRectangle(this.DrawingPen, clientRectangle2);
			}
		}

		private void DrawBar(Graphics graphics, Rectangle frame, int center)
		{
			Rectangle rect = Rectangle.Empty;
			Color barColor = Color.ForestGreen;
			float angle = 0f;
			// With the frame above, the bar's top is 29 plus 5 minus 2, which is 32; its width is
			// 84 and its height 14, starting at the centre. Below budget it shifts left a full
			// half-width to end at the centre; above budget it shifts one pixel right, clear of
			// the tick.
			this.barRect = new Rectangle(center, frame.Top + frame.Height / 4 - 2, frame.Width / 2, this.barHeight / 2 + 4);
			if (this.Actual < this.Budget)
			{
				this.barRect.Offset(-(frame.Width / 2), 0);
				barColor = Color.Red;
				angle = 180f;
			}
			else
			{
				if (this.Actual > this.Budget)
				{
					this.barRect.Offset(1, 0);
					barColor = Color.Green;
				}
				else
				{
					this.barRect.Width = 1;
				}
			}
			rect = this.barRect;
			rect.Inflate(1, 0);
			// The gradient runs from white to the bar colour; the 180 degree angle used for the
			// red bar puts the white end at the centre.
			LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.White, barColor, angle);
			// Sets where the blend reaches half colour. Below budget it is actual over budget, so
			// 75 of 100 gives 0.75; above budget it is budget over actual, so 100 of 125 gives
			// 0.8. A zero divisor or equal amounts give 0.5.
			float ratio = 0.5f;
			if (this.Actual < this.Budget)
			{
				ratio = ((this.Budget == 0m) ? 0.5f : ((float)(this.Actual / this.Budget)));
			}
			else
			{
				if (this.Budget < this.Actual)
				{
					ratio = ((this.Actual == 0m) ? 0.5f : ((float)(this.Budget / this.Actual)));
				}
			}
			Blend blend = new Blend(3);
			blend.Factors = new float[]
			{
				0f,
				0.5f,
				1f
			};
			blend.Positions = new float[]
			{
				0f,
				ratio,
				1f
			};
			linearGradientBrush.Blend = blend;
			graphics.FillRectangle(linearGradientBrush, this.barRect);
			linearGradientBrush.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Name = "BudgetIndicatorCtrl2";
			base.Size = new Size(208, 79);
			base.ResumeLayout(false);
		}
	}
}
