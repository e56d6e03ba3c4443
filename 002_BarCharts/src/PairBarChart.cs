/*
 * Draws a single-series bar chart where each DataPoint becomes one bar that rises above or hangs
 * below a zero line. LoadSeries copies the points into Series, sets MaxValue and MinValue, then
 * calls UpdateScale and UpdatePadding. DrawSeries and DrawOverlay then place the bars and their
 * labels from right to left, using the same x step. DrawSeries stores each bar's rectangle in
 * DataPoint.Bounds, and OnMouseMove tests the mouse against those bounds to choose tooltip text.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BarCharts
{
    public class PairBarChart : BarChart
    {
        private System.ComponentModel.IContainer components = null;

        #region Constructors and Destructors
        public PairBarChart() : base()
        {
            InitializeComponent();
        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // telneVioPair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "telneVioPair";
            this.Size = new System.Drawing.Size(270, 200);
            this.ResumeLayout(false);
        }
        #endregion
        #region Content
        /// <summary>
        /// An empty list returns at once, so the current series and scale stay as they were.
        /// Otherwise MaxValue and MinValue start at the opposite int extremes, so the first value
        /// replaces both.
        /// </summary>
        public override void LoadSeries(ArrayList data)
        {
            if (data.Count == 0)
                return;

            ClearSeries();
            MaxValue = int.MinValue;
            MinValue = int.MaxValue;

            foreach (DataPoint bp in data)
            {
                Series.Add(bp);
                float nValue = (float)bp.Value;
                MaxValue = nValue > MaxValue ? nValue : MaxValue;
                MinValue = nValue < MinValue ? nValue : MinValue;
            }

            // These resets only apply when no value moved a bound off its starting value.
            if (MinValue == int.MaxValue)
                MinValue = 0;
            if (MaxValue == int.MinValue)
                MaxValue = 0;

            // When every value is positive, the minimum is pulled down to zero so bars start at
            // the zero line. For example, values 3 and 7 give a range of 0 to 7 rather than 3 to
            // 7.
            if (MaxValue > 0 && MinValue > 0)
            {
                MinValue = 0;
            }
            // Likewise, when every value is negative the maximum is pulled up to zero, so the bars
            // hang from a zero line at the top and one value still spans a range.
            if (MaxValue < 0 && MinValue < 0)
            {
                MaxValue = 0;
            }
            
            UpdateScale();
            UpdatePadding();
        }
        /// <summary>
        /// Walks the series from the last point to the first, from right to left. For example, with
        /// a chart width of 200, BarWidth 10 and BarSpacing 5, x runs 190, 175, 160 and so on.
        /// Rectangles are in plot coordinates, with y measured from the zero line, so negative y
        /// lies above it.
        /// </summary>
        protected override void DrawSeries(Graphics g)
        {
            RectangleF rBar = RectangleF.Empty;
            int i = Series.Count - 1;
            float x = ChartArea.Width - BarWidth;

            while (i >= 0)
            {
                DataPoint bp = Series[i] as DataPoint;
                float height = (float)Math.Abs(bp.Value * VerticalUnitSeparation);
                
                rBar.Height = height;

                if (bp.Value > 0)
                    rBar.Y = -height;
                else
                    rBar.Y = 0;

                rBar.Width = BarWidth;
                rBar.X = x;
                // Bounds is set even for bars left of the chart area, which are not drawn.
                bp.Bounds = rBar;

                if (x >= 0)
                {
                    if (bp.Value > 0)
                    {
                        upperBand = rBar;
                        // A zero value still gives a band at least 0.001 high.
                        upperBand.Height = Math.Max(0.001f, upperBand.Height);

                        UpperGradient = null;
                        
                        if (ShowAxis)
                        {
                            g.DrawLine(AxisPen, rBar.Right + 1, rBar.Top + 5, rBar.Right + 1, rBar.Bottom);
                        }
                            
                        g.FillRectangle(UpperGradient, rBar);
                    }
                    else
                    {
                        lowerBand = rBar;
                        lowerBand.Height = Math.Max(0.001f, lowerBand.Height);

                        LowerGradient = null;
                        
                        if (ShowAxis)
                        {
                            g.DrawLine(AxisPen, rBar.Right + 1, rBar.Top, rBar.Right + 1, rBar.Bottom + 1);
                            g.DrawLine(AxisPen, rBar.Right, rBar.Bottom, rBar.Left + 3, rBar.Bottom);
                        }
                        
                        g.FillRectangle(LowerGradient, rBar);
                    }

                    LinePen.Color = SeparatorColor;
                    g.DrawRectangle(LinePen, Rectangle.Truncate(rBar));
                }

                i--;
                x -= (BarWidth + BarSpacing);
            }
        }
        /// <summary>
        /// Uses the same right-to-left step as DrawSeries, but x includes ChartPadding.Left, so
        /// labels are placed in control coordinates. The loop ends at the left padding or when the
        /// points run out.
        /// </summary>
        protected override void DrawOverlay(Graphics g)
        {
            RectangleF rText = RectangleF.Empty;
            int i = Series.Count - 1;
            float x = ChartArea.Width - BarWidth + ChartPadding.Left;
            string s;
            
            while (x > ChartPadding.Left && i >= 0)
            {
                s = ((DataPoint)Series[i]).Label;
                SizeF sz = g.MeasureString(s, LabelFont);
                
                // Centres the label under its bar.
                rText.X = x + (BarWidth / 2) - sz.Width / 2;
                rText.Y = ClientRectangle.Height - ChartPadding.Bottom + 2;
                rText.Width = sz.Width;
                rText.Height = sz.Height;
                
                if (ShowLabels)
                {
                    // Even-indexed labels drop one text height, so neighbouring labels fall into
                    // two alternating rows.
                    if (i % 2 == 0)
                        rText.Y += sz.Height;
                }
                
                g.DrawString(s, LabelFont, Brushes.Black, rText);

                i--;
                x -= (BarWidth + BarSpacing);
            }
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// The mouse position is turned into the same plot coordinates as Bounds. The first bar
        /// that contains it wins. If a handler accepts RaiseItemClicked, its ToolText is shown;
        /// otherwise the value is shown in currency format. When no bar is hit, all tooltips are
        /// removed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            string sToolText;

            Point p = new Point(e.X - ChartPadding.Left, e.Y - (int)ZeroLevel);

            int i;
            DataPoint bp;
            
            for (i = 0; i < Series.Count; i ++)
            {
                bp = Series[i] as DataPoint;
                if (bp.Bounds.Contains(p))
                {
                    ItemClickEventArgs args = new ItemClickEventArgs(i);

                    if (RaiseItemClicked(args))
                    {
                        sToolText = args.ToolText;
                    }
                    else
                    {
                        sToolText = string.Format("{0:C}", bp.Value);
                    }
                    toolTipHelper.SetToolTip(this, sToolText);
                    return;
                }
            }
            toolTipHelper.RemoveAll();
        }
        #endregion
    }
}
