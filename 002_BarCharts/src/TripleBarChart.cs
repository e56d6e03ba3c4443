/*
 * Draws a chart with two bars per BarItem, showing Value1 and Value2 side by side around a shared
 * x position. LoadSeries finds the extremes over both values before scaling. DrawSeries calls
 * DrawBar once for each side and steps left by two bar widths plus both spacings. DrawBar stores
 * the left bar in TopRect and the right bar in BottomRect. OnMouseMove and OnMouseDown read those
 * rectangles back to show a currency tooltip or to raise SelectionChanged. DrawOverlay puts one
 * label and a tick under each pair, using the same step as DrawSeries.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BarCharts
{
    public class TripleBarChart : BarChart
    {
        private System.ComponentModel.IContainer components = null;

        private Color cLightOneColor = Color.GhostWhite;
        private Color cDarkOneColor = Color.RoyalBlue;

        private Color cLightTwoColor = Color.LemonChiffon;
        private Color cDarkTwoColor = Color.Gold;

        /// <summary>
        /// The gap in pixels between the two bars of a pair. DrawBar splits it in half with integer
        /// division, so an odd value such as 5 gives 2 on each side.
        /// </summary>
        private int nSpacing = 0;
        public int Spacing
        {
            get { return nSpacing; }
            set { nSpacing = value; }
        }
        public Color PositiveStartColor
        {
            get { return cLightOneColor; }
            set { cLightOneColor = value; }
        }
        public Color PositiveEndColor
        {
            get { return cDarkOneColor; }
            set { cDarkOneColor = value; }
        }
        public Color NegativeStartColor
        {
            get { return cLightTwoColor; }
            set { cLightTwoColor = value; }
        }
        public Color NegativeEndColor
        {
            get { return cDarkTwoColor; }
            set { cDarkTwoColor = value; }
        }
        
        #region Constructors and Destructors
        public TripleBarChart()
            : base()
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
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // telneVioTriple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "telneVioTriple";
            this.Size = new System.Drawing.Size(270, 200);
            this.ResumeLayout(false);
        }
        #endregion

        #region Content
        /// <summary>
        /// An empty list returns early and keeps the previous series. Each item updates MaxValue
        /// and MinValue with both Value1 and Value2, so the scale covers every bar that will be
        /// drawn.
        /// </summary>
        public override void LoadSeries(ArrayList data)
        {
            if (data.Count == 0)
                return;

            ClearSeries();
            MaxValue = int.MinValue;
            MinValue = int.MaxValue;

            float nValue;
            foreach (BarItem td in data)
            {
                Series.Add(td);
                nValue = (float)td.Value1;
                MaxValue = nValue > MaxValue ? nValue : MaxValue;
                MinValue = nValue < MinValue ? nValue : MinValue;
                nValue = (float)td.Value2;
                MaxValue = nValue > MaxValue ? nValue : MaxValue;
                MinValue = nValue < MinValue ? nValue : MinValue;
            }

            // These resets only apply when no value moved a bound off its starting value.
            if (MinValue == int.MaxValue)
                MinValue = 0;
            if (MaxValue == int.MinValue)
                MaxValue = 0;
            
            UpdateScale();
            UpdatePadding();
        }
        /// <summary>
        /// x is the centre of a pair in plot coordinates. Each step covers two bars, BarSpacing and
        /// nSpacing. For example, BarWidth 10, BarSpacing 6 and Spacing 4 move x left by 30 per
        /// item.
        /// </summary>
        protected override void DrawSeries(Graphics g)
        {
            RectangleF rBar = RectangleF.Empty;
            int i = Series.Count - 1;
            float x = ChartArea.Width - BarWidth;
            while (i >= 0)
            {
                BarItem	td = Series[i] as BarItem;
                DrawBar(g, x, td, false);
                DrawBar(g, x, td, true);
                i--;
                x -= ((BarWidth * 2) + BarSpacing + nSpacing);
            }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Builds one bar rectangle, records it on the BarItem for hit testing, picks its gradient
        /// colours and, when it is visible, fills and outlines it. bRightBar selects Value2 placed
        /// right of x; otherwise Value1 is placed left of x.
        /// </summary>
        private void DrawBar(Graphics g, float x, BarItem d, bool bRightBar)
        {
            RectangleF rBar = RectangleF.Empty;
            bool bDrawTops;
            double val = 0;

            if (bRightBar)
            {
                val = d.Value2;
                bDrawTops = (x > 0);
            }
            else
            {
                val = d.Value1;
                // For the left bar, this test equals checking that the bar's own left edge,
                // rBar.X, is above 0. The right bar only needs x itself to be above 0.
                bDrawTops = (x - (BarWidth + (nSpacing / 2)) > 0);
            }

            // Bars go up from the zero line (Y = -height) for positive values and down from it
            // otherwise. For example, a value of 50 at a VerticalUnitSeparation of 2 gives a 100-pixel bar at
            // Y = -100.
            float height = (float)Math.Abs(val * VerticalUnitSeparation);
            rBar.Height = height;

            if (val > 0)
                rBar.Y = -height;
            else
                rBar.Y = 0;
            rBar.Width = BarWidth;
            rBar.X = x;

            // With x at 100, BarWidth 10 and Spacing 4, the left bar spans 88 to 98 and the right
            // bar spans 102 to 112.
            if (bRightBar)
                rBar.X += nSpacing / 2;
            else
                rBar.X -= BarWidth + (nSpacing / 2);

            // The right-edge lines below are drawn in the shadow colour.
            AxisPen.Color = ShadowColor;

            LinearGradientBrush b;

            if (val > 0)
            {
                upperBand = rBar;
                upperBand.Height = Math.Max(0.001f, upperBand.Height);

                UpperGradient = null;
                b = UpperGradient;

                if (bRightBar)
                {
                    // The rectangle is stored whether or not the bar is drawn, so hit tests see
                    // bars left of the chart area too.
                    d.BottomRect = rBar;
                    // The right bar's positive gradient comes from PositiveStartColor and
                    // PositiveEndColor. The left bar uses HoverColor and PositiveColor.
                    Palette[0] = PositiveStartColor;
                    Palette[1] = PositiveEndColor;
                    UpperGradient.LinearColors = Palette;
                }
                else
                {
                    d.TopRect = rBar;
                    Palette[0] = HoverColor;
                    Palette[1] = PositiveColor;
                    UpperGradient.LinearColors = Palette;
                }

                if (bDrawTops && ShowAxis)
                {
                    g.DrawLine(AxisPen, rBar.Right + 1, rBar.Top + 5, rBar.Right + 1, rBar.Bottom);
                }
            }
            else
            {
                // A value of exactly zero takes this branch. Its band is kept at least 0.001 high.
                lowerBand = rBar;
                lowerBand.Height = Math.Max(0.001f, lowerBand.Height);

                LowerGradient = null;
                b = LowerGradient;

                if (bRightBar)
                {
                    d.BottomRect = rBar;
                    Palette[0] = NegativeStartColor;
                    Palette[1] = NegativeEndColor;
                    LowerGradient.LinearColors = Palette;
                }
                else
                {
                    d.TopRect = rBar;
                    Palette[0] = BackdropColor;
                    Palette[1] = NegativeColor;
                    LowerGradient.LinearColors = Palette;
                }

                if (bDrawTops && ShowAxis && val != 0)
                {
                    g.DrawLine(AxisPen, rBar.Right + 1, rBar.Top, rBar.Right + 1, rBar.Bottom + 1);
                    g.DrawLine(AxisPen, rBar.Right, rBar.Bottom, rBar.Left + 3, rBar.Bottom);
                }
            }

            // Zero-valued bars and bars left of the chart area are neither filled nor outlined.
            if (bDrawTops && val != 0)
            {
                g.FillRectangle(b, rBar);
                
                LinePen.Color = SeparatorColor;
                g.DrawRectangle(LinePen, Rectangle.Truncate(rBar));
            }
        }
        #endregion

        /// <summary>
        /// Places one label per pair, centred on the pair's x in control coordinates. The loop
        /// stops at the left padding or when the items run out.
        /// </summary>
        protected override void DrawOverlay(Graphics g)
        {
            RectangleF rText = RectangleF.Empty;
            int i = Series.Count - 1;
            float x = ChartArea.Width - BarWidth + ChartPadding.Left;
            string s;
            
            while (x > ChartPadding.Left && i >= 0)
            {
                s = ((BarItem)Series[i]).Label;
                SizeF sz = g.MeasureString(s, LabelFont);
                // If a centred label would cross the control's right edge, it is shifted so 80
                // percent of its width lies left of x instead of half.
                if (x + labelOffset + (sz.Width / 2) > ClientRectangle.Width)
                    rText.X = x - sz.Width * 0.8f;
                else
                    rText.X = x - sz.Width / 2;
                
                rText.Y = ClientRectangle.Height - ChartPadding.Bottom + 2;
                rText.Width = sz.Width;
                rText.Height = sz.Height;
                // Even-indexed labels drop one text height, giving two alternating rows.
                if (ShowLabels)
                {
                    if (i % 2 == 0)
                        rText.Y += sz.Height;
                }
                g.DrawString(s, LabelFont, Brushes.Black, rText);

                LinePen.Color = AxisColor;
                // A 2-pixel tick rises from the top of the label at the pair's centre.
                g.DrawLine(LinePen, x, rText.Y, x, rText.Y - 2);
                
                i--;
                x -= ((BarWidth * 2) + BarSpacing + nSpacing);
            }
        }
        #region Mouse Events
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            string sToolText = string.Empty;
            double nMouseValue = 0;
            bool bFound = false;
            // Turns the mouse position into plot coordinates: x from the left padding and y from
            // the zero line (ZeroLevel), matching the stored bar rectangles.
            Point p = new Point(e.X - ChartPadding.Left, e.Y - (int)ZeroLevel);

            // TopRect, the Value1 bar, is tested before BottomRect. The first item with a hit sets
            // a currency-formatted tooltip and returns. If nothing is hit, all tooltips are
            // removed.
            foreach (BarItem b in Series)
            {
                RectangleF r = b.TopRect;
                if (r.Contains(p))
                {
                    nMouseValue = b.Value1;
                    bFound = true;
                }
                else if (b.BottomRect.Contains(p))
                {
                    nMouseValue = b.Value2;
                    bFound = true;
                }
                if (bFound)
                {
                    sToolText = string.Format("{0:C}", nMouseValue);
                    toolTipHelper.SetToolTip(this, sToolText);
                    return;
                }
            }
            toolTipHelper.RemoveAll();
        }
        /// <summary>
        /// Uses the same plot-coordinate hit test as OnMouseMove. It raises SelectionChanged only
        /// when a bar is hit, passing true for the Value1 bar and false for the Value2 bar.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            BarItem btHit = null;
            bool bTopBar = false;

            Point p = new Point(e.X - ChartPadding.Left, e.Y - (int)ZeroLevel);

            foreach (BarItem b in Series)
            {
                RectangleF r = b.TopRect;
                if (r.Contains(p))
                {
                    btHit = b;
                    bTopBar = true;
                    break;
                }
                else if (b.BottomRect.Contains(p))
                {
                    btHit = b;
                    bTopBar = false;
                    break;
                }
            }
            if (btHit != null)
            {
                SelectionEventArgs args = new SelectionEventArgs(btHit, bTopBar);
                OnSelectionChanged(args);
            }
        }
        #endregion
        #region Events
        public event SelectionChangedHandler SelectionChanged;
        protected virtual void OnSelectionChanged(SelectionEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }
        #endregion
    }
}
