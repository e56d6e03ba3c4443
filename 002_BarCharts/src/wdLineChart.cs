/*
 * Draws a multi-line chart. Series holds one ArrayList of VisibleDataPoint per line, and every
 * line shares the x spacing taken from the first line. LoadSeries stores the lines and calls
 * UpdateExtremes, which sets MaxValue and MinValue from visible points and then updates padding
 * and scale. DrawSeries draws each visible line with DrawStagger and DrawSegment, saving each
 * point's small Bounds square. OnMouseMove hit-tests those squares for tooltips, and
 * DrawPrintContent places value labels beside them. DrawOverlay draws x labels from the first
 * line, either rotated or level, and DrawGridLines draws value grid lines above and below the zero
 * line. DataPoint and VisibleDataPoint carry the label, value, drawn bounds and visibility flag.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace BarCharts
{
	public class LineChart : BarChart
	{
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Index of the line drawn last so it sits on top; -1 means none.
        /// </summary>
        private int nHighlightedIndex = -1;
        public int HighlightedIndex
        {
            get { return nHighlightedIndex; }
            set { nHighlightedIndex = value; }
        }

        /// <summary>
        /// Added to each line's index to choose its colour from ColorCycling.ColorPalette.
        /// </summary>
        private int nPaletteOffset;
        public int PaletteOffset
        {
            get { return nPaletteOffset; }
            set { nPaletteOffset = value; }
        }

        /// <summary>
        /// Cached brush behind HighlightBrush. It is created lazily from ForeColor.
        /// </summary>
        private SolidBrush _Brush;

        #region Constructors and Destructors
        public LineChart()
            : base()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // wdLineChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "wdLineChart";
            this.Size = new System.Drawing.Size(250, 150);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Divides the chart width by the number of gaps in the first line, using at least 1. For
        /// example, a width of 200 with 5 points gives 50 pixels between points. Series must hold
        /// at least one line.
        /// </summary>
        private float PointSpacing
        {
            get
            {
                decimal spacing = decimal.Divide((decimal)ChartArea.Width, (decimal)Math.Max(1, ((ArrayList)Series[0]).Count - 1));
                return (float)spacing;
            }
        }

        /// <summary>
        /// When both extremes are negative, Math.Min returns MinValue, so the range is
        /// abs(MinValue). For example, -40 to -5 gives 40. Otherwise the range is MaxValue -
        /// MinValue, at least 0.001; for example, 10 to -30 gives 40.
        /// </summary>
        protected override float ValueRange
        {
            get
            {
                float range = 0;
                if (MaxValue < 0 && MinValue < 0)
                {
                    range = Math.Min(0.001f, MinValue);
                }
                else
                {
                    range = Math.Max(0.001f, MaxValue - MinValue);
                }
                return Math.Abs(range);
            }
        }

        private SolidBrush HighlightBrush
        {
            get
            {
                if (_Brush == null)
                {
                    _Brush = new SolidBrush(ForeColor);
                }
                return _Brush;
            }
            // Any assignment disposes and drops the cached brush, whatever value is given. The
            // next read makes a new one from ForeColor.
            set
            {
                if (_Brush != null)
                {
                    _Brush.Dispose();
                    _Brush = null;
                }
            }
        }
        #region Data
        /// <summary>
        /// The series is cleared before the empty check, so an empty list leaves the chart with no
        /// lines. Each element must be an ArrayList of VisibleDataPoint.
        /// </summary>
        public override void LoadSeries(ArrayList data)
        {
            ClearSeries();
            if (data.Count == 0)
                return;

            foreach (ArrayList al in data)
            {
                Series.Add(al);
            }
            UpdateExtremes();
        }
        /// <summary>
        /// Public so the extremes can be recomputed after point visibility changes. Within each
        /// line, scanning stops at the first hidden point, so later points in that line do not
        /// count toward MaxValue or MinValue.
        /// </summary>
        public void UpdateExtremes()
        {
            MaxValue = int.MinValue;
            MinValue = int.MaxValue;
            float nValue;
            foreach (ArrayList aLine in Series)
            {
                foreach (VisibleDataPoint series in aLine)
                {
                    if (!series.IsVisible)
                        break;
                    nValue = (float)series.Value;
                    MaxValue = nValue > MaxValue ? nValue : MaxValue;
                    MinValue = nValue < MinValue ? nValue : MinValue;
                }
            }

            if (MinValue == int.MaxValue)
                MinValue = 0;
            if (MaxValue == int.MinValue)
                MaxValue = 0;
            UpdatePadding();
            UpdateScale();
        }
        #endregion
        #region Drawing
        protected override void DrawSeries(Graphics g)
        {
            RectangleF rBar = RectangleF.Empty;

            //	The Line Chart can easily make use of anti-alias
            g.SmoothingMode = SmoothingMode.AntiAlias;

            ArrayList dataLine;

            // Whether a line is visible is judged only by its first point. The highlighted line is
            // skipped here and drawn after the loop, so it paints over the others.
            for (int i = 0; i < Series.Count; i++)
            {
                if (i != HighlightedIndex)
                {
                    dataLine = (ArrayList)Series[i];
                    if (((VisibleDataPoint)dataLine[0]).IsVisible)
                        DrawStagger(g, dataLine, i);
                }
            }
            if (HighlightedIndex != -1)
            {
                dataLine = (ArrayList)Series[HighlightedIndex];
                if (((VisibleDataPoint)dataLine[0]).IsVisible)
                    DrawStagger(g, dataLine, HighlightedIndex);
            }
        }
        /// <summary>
        /// Walks a line from x = 0 in PointSpacing steps until the chart's right edge or the line's
        /// end. Each value is negated after scaling, so larger values plot higher above the zero
        /// line. A black end dot is drawn at the last point reached.
        /// </summary>
        private void DrawStagger(Graphics g, ArrayList dataLine, int nStaggerIndex)
        {
            float nPointWidth = PointSpacing;
            PointF ptLast = PointF.Empty;
            PointF ptCurrent = PointF.Empty;
            Color cPen = ColorCycling.ColorPalette.Instance.ColorAt(PaletteOffset + nStaggerIndex);

            int i = 0;
            float x = 0;
            
            while (x < ChartArea.Right && i < dataLine.Count)
            {
                VisibleDataPoint sc = dataLine[i] as VisibleDataPoint;
                float Value = (float)(sc.Value * VerticalUnitSeparation) * -1;

                ptCurrent = new PointF(x, Value);
                // Only points at or right of the plot's left edge are drawn.
                if(x >= 0)
                {
                    DrawSegment(g, ptLast, ptCurrent, cPen, i, sc);
                }
                ptLast = ptCurrent;
                x += nPointWidth;
                ++i;
            }
            int o = 2;
            RectangleF rDot = new RectangleF(ptCurrent.X-o, ptCurrent.Y-o, o*2,o*2);
            g.FillEllipse(Brushes.Black, rDot);
        }
        /// <summary>
        /// For the first point (index 0), only its shadow dot and Bounds are produced. Later points
        /// also draw the segment from the previous point and a black dot on that previous point, so
        /// the last point's dot comes from DrawStagger.
        /// </summary>
        private void DrawSegment(Graphics g, PointF ptLast, PointF ptCurrent, Color ctPen, int nPointIndex, VisibleDataPoint sc)
        {
            RectangleF rBar = RectangleF.Empty;
            int diameter = 2;

            // The width set here stays on the shared AxisPen after this call.
            AxisPen.Width = 2;
            if (ShowAxis)
            {
                // The shadow copies the segment and point shifted 3 pixels right and down.
                SizeF shadow = new SizeF(3, 3);
                PointF ptLOffset = ptLast + shadow;
                PointF ptCOffset = ptCurrent + shadow;
                AxisPen.Color = ShadowColor;

                if (nPointIndex > 0)
                {
                    g.DrawLine(AxisPen, ptLOffset, ptCOffset);
                }

                HighlightBrush.Color = ShadowColor;
                g.FillEllipse(HighlightBrush, ptCOffset.X - diameter, ptCOffset.Y - diameter, diameter * 2, diameter * 2);
            }
            if (nPointIndex > 0)
            {
                AxisPen.Color = ctPen;
                g.DrawLine(AxisPen, ptLast, ptCurrent);
                rBar = new RectangleF(ptLast.X - diameter, ptLast.Y - diameter, diameter * 2, diameter * 2);
                g.FillEllipse(Brushes.Black, rBar);
            }
            // A 4-by-4 square around the point in plot coordinates. OnMouseMove inflates it by 2
            // on each side for hit testing.
            sc.Bounds = new RectangleF(ptCurrent.X - diameter, ptCurrent.Y - diameter, diameter * 2, diameter * 2);
        }
        protected override void DrawOverlay(Graphics g)
        {
            if (AutoFitLabels)
            {
                DrawXRotatedScale(g);
                return;
            }
            DrawXVertScale(g);
        }
        /// <summary>
        /// Labels come from the first line only. Vertical text swaps the measured width and height,
        /// so each label is centred on x by half its height. A short tick is drawn across the zero
        /// line at each point.
        /// </summary>
        private void DrawXRotatedScale(Graphics g)
        {
            RectangleF rText = RectangleF.Empty;
            int i = 0;
            float width = PointSpacing;

            StringFormat drawFormat = new StringFormat();
            drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;

            float x = ChartPadding.Left;

            while (x < ChartArea.Right + 1 && i < ((ArrayList)Series[0]).Count)
            {
                string s = ((DataPoint)((ArrayList)Series[0])[i]).Label;
                SizeF sz = g.MeasureString(s, LabelFont);
                rText.X = x - sz.Height / 2;
                rText.Y = ClientRectangle.Height - ChartPadding.Bottom + 2;
                rText.Width = sz.Height;
                rText.Height = sz.Width;

                if (ShowLabels)
                {
                    if (i % 2 == 0)
                        rText.Y += sz.Height;
                }
                g.DrawString(s, LabelFont, Brushes.Black, rText, drawFormat);

                g.DrawLine(LinePen, x, ZeroLevel + 1, x, ZeroLevel - 1);
                x += width;
                ++i;
            }
            drawFormat.Dispose();
        }
        /// <summary>
        /// When not printing, a label that would cross the control's right edge is pulled back
        /// inside it. When printing, the vertical position comes from printHeight instead of the
        /// client height.
        /// </summary>
        private void DrawXVertScale(Graphics g)
        {
            RectangleF rText = RectangleF.Empty;
            int i = 0;
            float width = PointSpacing;

            float x = ChartPadding.Left;

            while (x <= ChartArea.Right + ChartPadding.Left && i < ((ArrayList)Series[0]).Count)
            {
                string s = ((DataPoint)((ArrayList)Series[0])[i]).Label;
                SizeF sz = g.MeasureString(s, LabelFont);
                rText.X = x - sz.Width / 2;

                if (!printing)
                {
                    if (rText.X + sz.Width > Width)
                        rText.X = Width - sz.Width;
                }
                if (printing)
                {
                    rText.Y = printHeight - ChartPadding.Bottom + 2;
                }
                else
                {
                    rText.Y = ClientRectangle.Height - ChartPadding.Bottom + 2;
                }
                rText.Width = sz.Width;
                rText.Height = sz.Height;

                if (ShowLabels)
                {
                    // Even-indexed labels drop one text height, giving two alternating rows.
                    if (i % 2 == 0)
                        rText.Y += sz.Height;
                }

                g.DrawString(s, LabelFont, Brushes.Black, rText);

                // Ticks are drawn only while the zero line lies above the bottom padding.
                if (ZeroLevel < Height - ChartPadding.Bottom)
                {
                    g.DrawLine(LinePen, x, ZeroLevel + 1, x, ZeroLevel - 1);
                }
                x += width;
                ++i;
            }
        }

        /// <summary>
        /// Draws horizontal grid lines every 10^TickExponent value units, upward and downward from
        /// the zero line (ZeroLevel), then labels the top and bottom of the axis and draws the y
        /// axis.
        /// </summary>
        protected override void DrawGridLines(Graphics g)
        {
            if (VerticalUnitSeparation <= 0)
                return;

            float intervalStep = (float)Math.Pow(10, TickExponent);

            // The pixel height of the value range. A zero range is set to 1 so the step below is
            // not computed as 0/0.
            float f = Math.Abs(MaxValue - MinValue) * VerticalUnitSeparation;

            if (f == 0) f = 1;

            // outStep works out to intervalStep * VerticalUnitSeparation pixels per grid step. For example, an
            // exponent of 1 with a scale of 2 gives a line every 20 pixels.
            float outPixels = f / VerticalUnitSeparation / intervalStep;
            float outStep = f / outPixels;

            // UpperSlots is MaxValue divided by the value step. Rounding to one decimal and then
            // casting truncates, so a maximum of 47 with an exponent of 1 gives 4.7 and then 4
            // lines.
            int UpperSlots = 0;
            if (MaxValue > 0)
                UpperSlots = (int)decimal.Round((decimal)(float)(MaxValue * VerticalUnitSeparation / outStep), 1);


            float line = ZeroLevel - outStep;

            int i;

            for (i = 0; i < UpperSlots; i++)
            {
                // Upper lines are drawn only while they stay inside the chart area.
                if (line < ChartPadding.Top + ChartArea.Height)
                {
                    if (decimal.Ceiling((decimal)(float)line) >= ChartPadding.Top)
                    {
                        if (ShowGrid)
                        {
                            g.DrawLine(GridPen, ChartPadding.Left, line, ChartPadding.Left + ChartArea.Width, line);
                        }
                    }
                }
                line -= outStep;
            }

            // The top label shows MaxValue, or 0 when every value is negative. Title is used as
            // the numeric format string.
            double scaleBase = (MaxValue < 0 && MinValue < 0) ? 0 : MaxValue;
            string s = scaleBase.ToString(Title);
            SizeF sz = g.MeasureString(s, LabelFont);
            float y = ChartPadding.Top - sz.Height / 2;
            g.DrawString(s, LabelFont, TextBrush, ChartPadding.Left - sz.Width, y);


            // Lower lines are counted the same way from abs(MinValue) and drawn downward from the
            // zero line, with no bounds check.
            int LowerSlots = 0;
            if (MinValue < 0)
                LowerSlots = (int)decimal.Round((decimal)(float)Math.Abs(MinValue * VerticalUnitSeparation / outStep), 1);


            line = ZeroLevel + outStep;

            for (i = 0; i < LowerSlots; i++)
            {
                if (ShowGrid)
                {
                    g.DrawLine(GridPen, ChartPadding.Left, line, ChartPadding.Left + ChartArea.Width, line);
                }
                line += outStep;
            }
            s = ((double)MinValue).ToString(Title);
            sz = g.MeasureString(s, LabelFont);
            y = ChartPadding.Top + ChartArea.Height - sz.Height / 2;
            g.DrawString(s, LabelFont, TextBrush, ChartPadding.Left - sz.Width, y);

            //	Draw y-axis
            LinePen.Color = LabelColor;

            //	Vertical Line
            g.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top + ChartArea.Height, ChartPadding.Left, ChartPadding.Top);
            //	Upper Marker
            g.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top, ChartPadding.Left + 2, ChartPadding.Top);
            //	Lower Marker
            g.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top + ChartArea.Height, ChartPadding.Left + 2, ChartPadding.Top + ChartArea.Height);
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// Tests only lines whose first point is visible, in series order, against each point's
        /// inflated Bounds. The first hit shows its value formatted with Title; with no hit, all
        /// tooltips are removed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            string sToolText;

            Point p = new Point(e.X - ChartPadding.Left, e.Y - (int)ZeroLevel);

            RectangleF r;

            foreach (ArrayList aLine in Series)
            {
                if (((VisibleDataPoint)aLine[0]).IsVisible)
                {
                    foreach (VisibleDataPoint sc in aLine)
                    {
                        r = sc.Bounds;
                        r.Inflate(2, 2);
                        if (r.Contains(p))
                        {
                            sToolText = sc.Value.ToString(Title);
                            toolTipHelper.SetToolTip(this, sToolText);
                            return;
                        }
                    }
                }
            }
            toolTipHelper.RemoveAll();
        }
        /// <summary>
        /// Labels every point of the first line whose value differs from MinValue. Each label is
        /// placed 2 pixels right of and below the point's Bounds.
        /// </summary>
        protected override void DrawPrintContent(PrintPageEventArgs e)
        {
            string sText;

            RectangleF rText;
            SizeF sz;
            foreach (VisibleDataPoint sc in ((ArrayList)Series[0]))
            {
                if ((float)sc.Value != MinValue)
                {
                    sText = sc.Value.ToString(Title);
                    rText = sc.Bounds;
                    rText.Offset(2, 2);
                    sz = e.Graphics.MeasureString(sText, Font);
                    rText.Width = sz.Width;
                    rText.Height = sz.Height;
                    e.Graphics.DrawString(sText, LabelFont, Brushes.Black, rText);

                }
            }
        }
        #endregion
    }
    #region Data points
    /// <summary>
    /// A labelled value. Bounds is written during drawing in plot coordinates (x from the left
    /// padding, y from the zero line) and is read back for hit testing.
    /// </summary>
    public class DataPoint
    {
        protected string label;
        protected double value;
        protected RectangleF bounds;

        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        public RectangleF Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }
        public DataPoint()
        {
        }
        public DataPoint(string sLabel, double nValue)
        {
            this.label = sLabel;
            this.value = nValue;
        }
    }
    /// <summary>
    /// A DataPoint with a visibility flag that defaults to true. LineChart checks it per line and
    /// per point.
    /// </summary>
    public class VisibleDataPoint : DataPoint
    {
        private bool bVisible = true;
        public bool IsVisible
        {
            get { return bVisible; }
            set { bVisible = value; }
        }
        public VisibleDataPoint()
        {
        }
        public VisibleDataPoint(string sLabel, double nValue)
        {
            this.label = sLabel;
            this.value = nValue;
            this.bVisible = true;
        }
        public VisibleDataPoint(string sLabel, double nValue, bool bVisible)
        {
            this.label = sLabel;
            this.value = nValue;
            this.bVisible = bVisible;
        }
    }
    #endregion
}
