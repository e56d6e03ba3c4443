/*
 * Draws the shared frame of a WinForms bar chart (border, zero line, dotted grid, min and max
 * scale captions and y-axis) and leaves the bars to overridable hooks such as DrawSeries,
 * DrawOverlay and DrawPrintContent. MinValue, MaxValue and ChartArea give VerticalUnitSeparation
 * in pixels per unit, and ZeroLevel and the grid spacing follow from it. UpdatePadding and
 * UpdateScale set the padding and TickExponent that painting reads. OnPaint and PrintPage draw the
 * frame in control coordinates, then shift the origin onto the zero line for DrawSeries. Pens,
 * brushes and the font are built lazily and cached, and a draggable legend panel sits on top.
 */
namespace BarCharts
{
    #region namespace using

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Design.Behavior;

    #endregion ;

    /// <summary>
    /// The attribute makes the designer use the nested BarChartDesigner, so the properties it
    /// filters never appear in the property grid for this control.
    /// </summary>
    [Designer(typeof(BarChart.BarChartDesigner))]
    public class BarChart: UserControl
    {
        #region public class BarChartDesigner : ControlDesigner

        /// <summary>
        /// Hides three inherited UserControl properties at design time; the control paints its own
        /// background and border in OnPaint.
        /// </summary>
        public class BarChartDesigner: ControlDesigner
        {
            #region protected override void PostFilterProperties(IDictionary properties)

            protected override void PostFilterProperties(IDictionary properties)
            {
                // The keys are removed before the base call runs; IDictionary.Remove ignores a key
                // that is not present.
                properties.Remove("BorderStyle");
                properties.Remove("BackgroundImage");
                properties.Remove("BackgroundImageLayout");

                base.PostFilterProperties(properties);
            }

            #endregion ;
        }        

        #endregion ;

        #region Viariables

        /// <summary>
        /// Defaults to true; OnLoad sizes the legend panel only when it is set, and OnResize copies
        /// it to the panel's visibility.
        /// </summary>
        private bool bolFlagShowFloater = true;
        /// <summary>
        /// Created in Init before InitializeComponent runs; OnResize and OnPaint dereference it, so
        /// it must exist before the first resize.
        /// </summary>
        private Floater m_LegendFloater;
        /// <summary>
        /// True while the left button is held on the legend panel; Floater_MouseMove moves the
        /// panel only while it is set.
        /// </summary>
        private bool m_bolFlip;
        /// <summary>
        /// Cursor position inside the legend panel at the moment of the press, kept so the grabbed
        /// point stays under the cursor during a drag.
        /// </summary>
        private Point m_ptDiff;
        private System.ComponentModel.IContainer components;
        private Button m_btnShowFloater;
        private ToolTip m_BarChartToolTip;

        /// <summary>
        /// Left 10, top 10, right 10, bottom 15; the constructor copies it into ChartPadding and
        /// OnLoad reads its bottom value.
        /// </summary>
        protected Padding defaultPadding = new Padding(10, 10, 10, 15);
        private Padding m_Margin;
        private ArrayList m_ArrBarChart = new ArrayList();
        protected int labelOffset = 10;

        private int _maxAxisYLabelLength = 20;
        private int _ySectionCount = 5;
        private bool bolShowAxis;
        private bool bolDrawGrid = true;
        private bool showEditingStyle = true;
        private bool bolShowLabels;
        private bool BAR_CHART_bolShowUnitLine = true;
        private bool BAR_CHART_bolShowAxisUnitStamp;

        /// <summary>
        /// Used as the point size of LabelFont, so scale captions are drawn in a 7 pt sans serif
        /// font.
        /// </summary>
        private float zeroline_position = 7.0f;

        /// <summary>
        /// Together with minValue this bounds the value scale; ValueRange, ZeroLevel, UpdateScale
        /// and DrawGridLines all derive from the pair.
        /// </summary>
        private float maxValue;
        private float minValue;
        /// <summary>
        /// Power of ten for the grid step, set by UpdateScale and read by DrawGridLines as 10
        /// raised to this value.
        /// </summary>
        private float inc_units;
        private int data_pos;
        /// <summary>
        /// Reused by the ChartArea getter, which overwrites all four of its fields on every read.
        /// </summary>
        private Rectangle rectChart;
        /// <summary>
        /// Two entries by default, each Color.Empty until assigned through Palette.
        /// </summary>
        private Color[] m_arrColors = new Color[2];

        protected ToolTip toolTipHelper = new ToolTip();
        private string m_XAxis_CaptionPrefix = "N";

        /// <summary>
        /// While true, ChartArea sizes the plot from printWidth and printHeight instead of the
        /// client rectangle; PrintPage sets it for the duration of one page.
        /// </summary>
        protected bool printing;
        protected int printWidth, printHeight; /* size of the chart if it is on the printer */

        /// <summary>
        /// These GDI+ objects are created on first use by the Resources properties below and cached
        /// across paints.
        /// </summary>
        private Pen penLine;
        private Pen penAxis;
        private Pen penGrid;
        private Font fontText;
        private SolidBrush brushText;
        private LinearGradientBrush brushPositive;
        private LinearGradientBrush brushNegative;

        #region Light scheme

        private Color colBackground = SystemColors.GradientActiveCaption;
        private Color colArea = Color.MintCream;
        private Color colPositiveFilling = Color.Green;
                                                   
        private Color colNegtiveFilling = Color.Snow;

        #endregion ;

        #region Dark scheme

        private Color colNegativeEdge = Color.Red;
        private Color colPositiveEdge = Color.Silver;
        private Color colRatingLine = Color.LightGray; //line separate rating sections        
        /// <summary>
        /// An alpha of 64 makes this a semi-transparent gray; it becomes AxisPen's initial color.
        /// </summary>
        private Color colBorder = Color.FromArgb(64, 128, 128, 128);
        private Color colZeroLine = Color.Blue;

        private Color colTextCaption = Color.Gray;
        #endregion ;

        #region Defines Positions of the chart arenas

        /// <summary>
        /// Bounds from which UpperGradient and LowerGradient build their brushes; a brush keeps the
        /// band it was built with until it is discarded, as OnResize does.
        /// </summary>
        protected RectangleF upperBand;
        protected RectangleF lowerBand;
        #endregion ;

        #endregion ;

        #region Constructors

        public BarChart()
        {
            // Together these flags make OnPaint draw into an off-screen buffer and repaint on
            // every resize, so the chart neither flickers nor keeps stale pixels.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                true);

            ChartPadding = defaultPadding;

            Init();
            // Font scaling in InitializeComponent resizes the chart, and OnResize moves the legend.
            InitializeComponent();
        }      
        #endregion

        #region Floater

        /// <summary>
        /// Creates the legend panel as a child control and wires its mouse events for dragging; a
        /// back color with alpha 200 lets the chart show faintly through it.
        /// </summary>
        private void Init()
        {
            this.Floater = new Floater();
            this.Controls.Add(this.Floater);
            this.Floater.BackColor = Color.FromArgb(200, 250, 250, 250);
            this.Floater.MouseEnter += new EventHandler(this.Floater_MouseEnter);
            this.Floater.MouseLeave += new EventHandler(this.Floater_MouseLeave);
            this.Floater.MouseDown += new MouseEventHandler(this.Floater_MouseDown);
            this.Floater.MouseUp += new MouseEventHandler(this.Floater_MouseUp);
            this.Floater.MouseMove += new MouseEventHandler(this.Floater_MouseMove);
            this.Floater.Click += new EventHandler(this.Floater_Click);
        }

        /// <summary>
        /// Converts the cursor position from panel to chart coordinates by way of screen
        /// coordinates, so the move is measured against the chart and not against the panel that is
        /// itself moving.
        /// </summary>
        private void Floater_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bolFlip)
            {
                Point ptLocation = this.Floater.PointToScreen(new Point(e.X, e.Y));
                ptLocation = this.PointToClient(ptLocation);

                // A cursor outside the chart leaves the panel where it is, so the panel cannot be
                // dragged out of view.
                if (!this.ClientRectangle.Contains(ptLocation))
                    return;

                // Example: grabbed at (10,5) in the panel with the cursor now at (120,40) in the
                // chart, the panel's top-left corner goes to (110,35).
                this.Floater.Location = ptLocation - new Size(m_ptDiff);
            }
        }

        /// <summary>
        /// Only the left button starts a drag; the offset recorded here is in the panel's own
        /// coordinates.
        /// </summary>
        private void Floater_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_ptDiff = new Point(e.X, e.Y);
                m_bolFlip = true;
            }
        }

        private void Floater_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            m_bolFlip = false;

            // A right click hides and reshows the panel, forcing it to repaint in place, as
            // Floater_Click does.
            if (e.Button == MouseButtons.Right)
            {
                this.Floater.Visible = false;
                this.Floater.Visible = true;
            }
        }

        private void Floater_MouseLeave(object sender, EventArgs e)
        {
            this.Floater.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The size-all cursor shows that the panel can be dragged.
        /// </summary>
        private void Floater_MouseEnter(object sender, EventArgs e)
        {
            this.Floater.Cursor = Cursors.SizeAll;
        }

        private void Floater_Click(object sender, EventArgs e)
        {
            // Hiding and then showing the panel redraws it where a drag left it.
            this.Floater.Visible = false;
            this.Floater.Visible = true;
        }

        #endregion ;

        #region Component

        /// <summary>
        /// Disposes the container that holds the tooltip before the base UserControl cleans up its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a hidden 5×5 button with a "Show Legend" tooltip and sets font-based autoscaling;
        /// the tooltip is owned by components, so Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnShowFloater = new Button();
            this.m_BarChartToolTip = new ToolTip(this.components);
            this.SuspendLayout();

            this.m_btnShowFloater.Cursor = Cursors.Hand;
            this.m_btnShowFloater.FlatAppearance.BorderColor = Color.Silver;
            this.m_btnShowFloater.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.m_btnShowFloater.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.m_btnShowFloater.FlatStyle = FlatStyle.Flat;
            this.m_btnShowFloater.Location = new Point(126, 3);
            this.m_btnShowFloater.Name = "_btnShowFloater";
            this.m_btnShowFloater.Size = new Size(5, 5);
            this.m_btnShowFloater.TabIndex = 0;
            this.m_BarChartToolTip.SetToolTip(this.m_btnShowFloater, "Show Legend");
            this.m_btnShowFloater.UseVisualStyleBackColor = false;
            this.m_btnShowFloater.Visible = false;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_btnShowFloater);
            this.Name = "wdBarChart";
            this.ResumeLayout(false);
        }

        #endregion ;

        #region Properties

        /// <summary>
        /// Design-only and hidden from the property grid; OnLoad and OnResize read it.
        /// </summary>
        [DesignOnly(true)]
        [Browsable(false)]
        public bool ShowFloater
        {
            get { return bolFlagShowFloater; }
            set { bolFlagShowFloater = value; }
        }

        /// <summary>
        /// UpdatePadding uses this value as the numeric format string, so with the default "N" the
        /// max and min captions are measured in number format with group separators.
        /// </summary>
        public string Title
        {
            get
            {
                return m_XAxis_CaptionPrefix;
            }
            set
            {
                m_XAxis_CaptionPrefix = value;
            }
        }

        /// <summary>
        /// The list of series; MeasureLabelWidth expects element 0 to be an ArrayList of
        /// VisibleDataPoint, and an empty list makes OnPaint show "No Data".
        /// </summary>
        protected ArrayList Series
        {
            get
            {
                return m_ArrBarChart;
            }
            set
            {
                m_ArrBarChart = value;
            }
        }

        public int BarWidth
        {
            get
            {
                return _maxAxisYLabelLength;
            }
            set
            {
                _maxAxisYLabelLength = value;
            }
        }

        public int BarSpacing
        {
            get
            {
                return _ySectionCount;
            }
            set
            {
                _ySectionCount = value;
            }
        }

        /// <summary>
        /// Margins between the control edge and the plot; ChartArea subtracts them from the control
        /// size, and UpdatePadding rewrites the left and bottom values.
        /// </summary>
        public Padding ChartPadding
        {
            get
            {
                return m_Margin;
            }
            set
            {
                m_Margin = value;
            }
        }

        public bool ShowAxis
        {
            get { return bolShowAxis; }
            set { bolShowAxis = value; }
        }

        /// <summary>
        /// Gets and sets a value determining whether the grid is made visible.
        /// </summary>     
        public bool ShowGrid
        {
            get { return bolDrawGrid; }
            set { bolDrawGrid = value; }
        }

        public bool ShowLabels
        {
            get { return bolShowLabels; }
            set { bolShowLabels = value; }
        }

        /// <summary>
        /// When true, drawDataChart calls the DrawOverlay hook after drawing the zero line.
        /// </summary>
        public bool ShowValues
        {
            get { return BAR_CHART_bolShowUnitLine; }
            set { BAR_CHART_bolShowUnitLine = value; }
        }

        /// <summary>
        /// When true, UpdatePadding sizes the bottom margin from the widest data label instead of
        /// the caption text height.
        /// </summary>
        public bool AutoFitLabels
        {
            get { return BAR_CHART_bolShowAxisUnitStamp; }
            set { BAR_CHART_bolShowAxisUnitStamp = value; }
        }

        protected float MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        protected float MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// Gets the vertical position of the zero line.
        /// </summary>
        protected float ZeroLevel
        {
            get
            {
                float offset = 0.0f;

                // With both bounds negative, zero sits at the top edge of the plot, because
                // ValueRange then spans from 0 down to MinValue.
                if (MinValue < 0.0f && MaxValue < 0.0f)
                {
                    return ChartPadding.Top;
                }

                offset = Math.Max(MaxValue, 0.0f) * VerticalUnitSeparation;
                return ChartPadding.Top + offset;
            }
        }

        /// <summary>
        /// The span of values that the plot height represents; when all values share a sign the
        /// span is measured from zero, so bars start at the zero line.
        /// </summary>
        protected virtual float ValueRange
        {
            get
            {
                float range = 0.0f;

                // Example: MaxValue 80 and MinValue 20 give a range of 80, not 60.
                if (MaxValue > 0.0f && MinValue > 0.0f)
                {
                    range = Math.Max(0.001f, MaxValue);
                }
                else if (MaxValue < 0.0f && MinValue < 0.0f)
                {
                    // Math.Min yields MinValue here and the Abs below makes it positive, so
                    // MaxValue −5 and MinValue −40 give 40.
                    range = Math.Min(0.001f, MinValue);
                }
                else
                {
                    // Mixed signs or a zero bound span the full distance, kept at 0.001 or more so
                    // that VerticalUnitSeparation stays finite; bounds of 50 and −50 give 100.
                    range = Math.Max(0.001f, MaxValue - MinValue);
                }

                return Math.Abs(range);
            }
        }

        /// <summary>
        /// Pixels per value unit: the plot height divided by ValueRange, for example 200 / 100 = 2.
        /// </summary>
        protected float VerticalUnitSeparation
        {
            get
            {
                return ChartArea.Height / ValueRange;
            }
        }

        protected float TickExponent
        {
            get { return inc_units; }
            set { inc_units = value; }
        }

        /// <summary>
        /// Recomputed on every read from the current padding and either the client size or, while
        /// printing, the print size.
        /// </summary>
        protected Rectangle ChartArea
        {
            get
            {
                int iWidth, iHeight;

                if (!printing)
                {
                    iWidth = ClientRectangle.Width - ChartPadding.Horizontal;
                    iHeight = ClientRectangle.Height - ChartPadding.Vertical;
                }
                else
                {
                    iWidth = printWidth - ChartPadding.Horizontal;
                    iHeight = printHeight - ChartPadding.Vertical;
                }

                rectChart.X = ChartPadding.Left;
                rectChart.Y = ChartPadding.Top;
                rectChart.Width = iWidth;
                rectChart.Height = iHeight;

                return rectChart;
            }
        }

        public Floater Floater
        {
            get { return m_LegendFloater; }
            set { m_LegendFloater = value; }
        }

        protected Button FloaterButton
        {
            get { return m_btnShowFloater; }
            set { m_btnShowFloater = value; }
        }

        /// <summary>
        /// Determines whether the border around the control must be drawn.
        /// </summary>
        public Boolean ShowBorder
        {       
            get { return showEditingStyle; }
            set 
            { 
                showEditingStyle = value;
    
                // Turning the border on shrinks the client area by one system border size from the
                // current outer size; turning it off only repaints.
                if (showEditingStyle)
                    this.ClientSize = new Size(
                        this.Width - SystemInformation.BorderSize.Width,
                        this.Height - SystemInformation.BorderSize.Height);
            
                this.Invalidate();
            }
        }

        #endregion ;

        #region Colors

        /// <summary>
        /// Feeds the border pen: OnPaint assigns it to AxisPen whenever ShowBorder is on, and
        /// setting it repaints at once.
        /// </summary>
        public Color BorderColor
        {
            get { return colBackground; }
            set { colBackground = value; this.Invalidate(); }
        }

        /// <summary>
        /// Start color of UpperGradient; the cached brush keeps the old color until OnResize
        /// discards it.
        /// </summary>
        public Color HoverColor
        {
            get { return colArea; }
            set { colArea = value; }
        }

        /// <summary>
        /// End color of UpperGradient, applied when that brush is next rebuilt.
        /// </summary>
        public Color PositiveColor
        {
            get { return colPositiveFilling; }
            set { colPositiveFilling = value; }
        }

        /// <summary>
        /// Start color of LowerGradient; like the other gradient colors, it takes effect only when
        /// the brush is rebuilt.
        /// </summary>
        public Color BackdropColor
        {
            get { return colNegtiveFilling; }
            set { colNegtiveFilling = value; }
        }

        /// <summary>
        /// End color of LowerGradient.
        /// </summary>
        public Color NegativeColor
        {
            get { return colNegativeEdge; }
            set { colNegativeEdge = value; }
        }

        public Color SeparatorColor
        {
            get { return colPositiveEdge; }
            set { colPositiveEdge = value; }
        }

        /// <summary>
        /// GridPen takes this color only when the pen is created, so a later change needs GridPen
        /// set to null first.
        /// </summary>
        public Color ScaleColor
        {
            get { return colRatingLine; }
            set { colRatingLine = value; }
        }

        /// <summary>
        /// Initial color of AxisPen; OnPaint replaces it with BorderColor once it draws a border.
        /// </summary>
        public Color ShadowColor
        {
            get { return colBorder; }
            set { colBorder = value; }
        }

        /// <summary>
        /// Applied to LinePen before the zero line is drawn in each paint.
        /// </summary>
        public Color AxisColor
        {
            get { return colZeroLine; }
            set { colZeroLine = value; }
        }

        /// <summary>
        /// Applied to LinePen for the y-axis in each paint, and used when LinePen is first created.
        /// </summary>
        public Color LabelColor
        {
            get { return colTextCaption; }
            set { colTextCaption = value; }
        }

        public Color[] Palette
        {
            get { return m_arrColors; }
            set { m_arrColors = value; }
        }

        #endregion ;

        #region Root Abstraction

        /// <summary>
        /// Empty hook for subclasses that take a list of series; the base does nothing with the
        /// list.
        /// </summary>
        public virtual void LoadSeries(ArrayList alistSeries)
        {           
        }
        #endregion ;

        #region Reset

        /// <summary>
        /// After clearing, the repaint finds no series, so it shows "No Data" and hides the legend.
        /// </summary>
        protected virtual void ClearSeries()
        {    
            Series.Clear();
            Invalidate();
        }
        #endregion ;

        #region UpdatePadding

        /// <summary>
        /// Derives the left and bottom margins from text sizes; reading Handle creates the window
        /// handle if it does not exist yet.
        /// </summary>
        protected void UpdatePadding()
        {
            using (Graphics graphicsDevice = Graphics.FromHwnd(Handle))
            {
                double dMaxValue = MaxValue;
                // Title serves as the format string, so the captions are measured as they would be
                // formatted with it.
                string stringMaxRating = dMaxValue.ToString(Title);
                string stringMinRating = ((double)MinValue).ToString(Title);

                SizeF sizefMaxRating = graphicsDevice.MeasureString(stringMaxRating, LabelFont);
                SizeF sizefMinRating = graphicsDevice.MeasureString(stringMinRating, LabelFont);

                int iBottomPadding;

                if (AutoFitLabels)
                {
                    // Takes the widest label plus 15 px of spacing from MeasureLabelWidth,
                    // truncated to whole pixels; this path needs at least one series.
                    iBottomPadding = (int)MeasureLabelWidth();
                }
                else
                {
                    // Example: a caption 11 px high gives 11 × 2 + 5 = 27 px with ShowLabels on
                    // and 16 px with it off.
                    iBottomPadding = (int)(Math.Max(sizefMaxRating.Height, sizefMinRating.Height) *
                        (ShowLabels? 2: 1)) + 5;
                }

                // The left margin is the wider of the two captions plus 2 px, so they fit left of
                // the y-axis; top and right are kept.
                ChartPadding =
                   new Padding(2 + (int)Math.Max(sizefMaxRating.Width, sizefMinRating.Width),
                          ChartPadding.Top,
                          ChartPadding.Right,
                          iBottomPadding);
            }
        }

        #endregion ;

        #region MeasureLabelWidth

        /// <summary>
        /// Returns the width of the widest label in the first series plus 15 px; an empty first
        /// series yields 15.
        /// </summary>
        protected float MeasureLabelWidth()
        {
            float f = 0.0f;

            using (Graphics g = Graphics.FromHwnd(this.Handle))
            {
                // Series[0] must be an ArrayList of VisibleDataPoint items that can be cast to
                // DataPoint; an empty Series throws on the index.
                foreach (VisibleDataPoint sT in (ArrayList)Series[0])
                {
                    string s = ((DataPoint)sT).Label;
                    SizeF sf = g.MeasureString(s, LabelFont);

                    f = Math.Max(f, sf.Width);
                }
            }
            return f + 15 /*space between bar chart area and x-axis text area*/; 
        }

        #endregion ;

        #region UpdateScale

        /// <summary>
        /// Chooses TickExponent, the power of ten between grid lines, from the value bounds.
        /// </summary>
        protected void UpdateScale()
        {
            // With bars on both sides of zero, each side gets its own exponent and the larger one
            // wins. Example: MaxValue 250 and MinValue −30 give 2 and 1, so TickExponent is 2 and
            // lines fall every 100 units.
            if (MaxValue > 0.0f && MinValue < 0.0f)//positive unit and negative unit
            {                
                float yUnitsAtPosSide = MaxValue - Math.Max(0.0f, MinValue);
                float yNoOfAdditionalDigitsAtPositiveSide = CalculateExponent(yUnitsAtPosSide);

                float yUnitsAtNegativeSide = Math.Abs(MinValue - Math.Min(0, MaxValue));
                float yNoOfAdditionalDigitsAtNegativeSide = CalculateExponent(yUnitsAtNegativeSide);

                TickExponent = Math.Max(yNoOfAdditionalDigitsAtNegativeSide, yNoOfAdditionalDigitsAtPositiveSide);
            }
            else // either on +ve side or -ve side
            {              
                // Same-sign bounds use the full span, so MaxValue 80 and MinValue 20 give
                // CalculateExponent(60) = 1.
                TickExponent = CalculateExponent(MaxValue + (-MinValue));
            }
        }

        #endregion ;

        #region CalculateExponent

        /// <summary>
        /// Returns one less than the digit count of x's integer part, lowered by one more when x is
        /// below 1.15 times that power of ten; values under 1 give −1.
        /// </summary>
        protected float CalculateExponent(float x)
        {

            if (x < 1) return -1; // fraction?

            float s = 0.0f;
            // Stops at the first power of ten that exceeds x; for x of 10^7 or more no tried power
            // exceeds it, and s stays 0.
            for (int i = 1; i < 8; i++)
            {
                int n = (int)(x / Math.Pow((double)10, (double)i));
                if (n == 0)
                {
                    s = i - 1;
                    break;
                }
            }            
            float d = (float)Math.Pow((double)10, (double)s) * 1.15f;
            // Example: 100 gives s = 2 and d = 115, so the result drops to 1 and the grid steps by
            // 10 rather than 100; 250 stays at 2.
            if (x < d) s--;

            return s;
        }

        #endregion ;
     

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // data_pos gets the default bottom margin, 15.
            data_pos = defaultPadding.Bottom;

            if (ShowFloater)
            {
                this.m_LegendFloater.Size = new Size(100, 50); ;
                // The vertical term is always zero, so the panel moves to the top edge, 5 px right
                // of where it was.
                this.m_LegendFloater.Location = new Point(this.m_LegendFloater.Left + 5, (this.m_LegendFloater.Height - this.m_LegendFloater.Height) / 2);
            }
        }

        protected override void OnResize(EventArgs eventArgs)
        {
            base.OnResize(eventArgs);
            // Assigning the gradient properties disposes the cached brushes, so the next paint
            // rebuilds them from the current bands.
            UpperGradient = null; // reset the gradient brushes
            LowerGradient = null;            

            // Pins the legend 2 px from the top and right edges, so a 300 px wide chart puts a 100
            // px panel at x = 198; a position set by dragging is replaced on each resize.
            this.m_LegendFloater.Location = new Point(this.ClientSize.Width - this.m_LegendFloater.Width - 2, 2);
            this.m_LegendFloater.Visible = ShowFloater;            
        }

        protected override void OnMouseLeave(EventArgs eventArgs)
        {
            base.OnMouseLeave(eventArgs);

            // Clears the tooltips once the pointer leaves the control.
            toolTipHelper.RemoveAll();
        }

        /// <summary>
        /// Subclasses raise this event through RaiseItemClicked.
        /// </summary>
        public event ItemClickHandler ItemClicked;

        /// <summary>
        /// Returns false when nothing is subscribed, so the caller knows no handler ran; otherwise
        /// raises the event and returns true.
        /// </summary>
        protected bool RaiseItemClicked(ItemClickEventArgs e)
        {
            if (ItemClicked == null)
            {
                return false;
            }

            OnItemClicked(e);

            return true;
        }

        protected virtual void OnItemClicked(ItemClickEventArgs e)
        {
            if (ItemClicked != null)
            {
                ItemClicked(this, e);
            }
        }   

        #region Drawing

        #region Resources 

        /// <summary>
        /// Gets the reference to pen using it to draw the zero line and the y-axis. The resource 
        /// is created only on demand, when you first invoke this property.
        /// </summary>
        protected Pen LinePen
        {
            get
            {
                if (penLine == null)
                    penLine = new Pen(LabelColor);
                return penLine;
            }
            set
            {
                // Only null is acted on: it disposes the cached pen so the next read builds a
                // fresh one, and any other value is ignored.
                if (value == null && penLine != null)
                {
                    penLine.Dispose();
                    penLine = value;
                }
            }
        }

        /// <summary>
        /// Gets the reference to pen using it to draw the border around the control. 
        /// The resource is created only on demand, when you first invoke this property.
        /// </summary>
        protected Pen AxisPen
        {
            get
            {
                // Starts 3 px wide in ShadowColor; OnPaint changes it to 1 px in BorderColor when
                // it draws the border, and the pen keeps those settings afterwards.
                if (penAxis == null)
                    penAxis = new Pen(ShadowColor, 3);
                return penAxis;
            }
            set
            {
                if (value == null && penAxis != null)
                {
                    penAxis.Dispose();
                    penAxis = value;
                }
            }
        }

        /// <summary>
        /// Gets the reference to linear gradarient brush using filling 
        /// the positive data presentation. The resource is created only 
        /// on demand, when you first invoke this property.
        /// </summary>
        protected LinearGradientBrush UpperGradient
        {
            get
            {
                if (brushPositive == null)
                {
                    // An angle of 90° runs the gradient top to bottom across upperBand, from
                    // HoverColor to PositiveColor.
                    brushPositive = new LinearGradientBrush(
                        upperBand, HoverColor, PositiveColor, 90.0f);

                    Blend blnd = new Blend();
                    // Factors equal to the positions give a plain linear ramp.
                    blnd.Positions = new float[] { 0.0f, 0.5f, 1.0f };
                    blnd.Factors = new float[] { 0.0f, 0.5f, 1.0f };
                    brushPositive.Blend = blnd;
                }
                return brushPositive;
            }
            set
            {
                // Any assigned value, not only null, discards the brush; the getter then recreates
                // it.
                if (brushPositive != null)
                {
                    brushPositive.Dispose();
                    brushPositive = null;
                }

            }
        }

        /// <summary>
        /// Gets the reference to linear gradarient brush using filling 
        /// the negative data presentation. The resource is created only 
        /// on demand, when you first invoke this property.
        /// </summary>
        protected LinearGradientBrush LowerGradient
        {
            get
            {
                if (brushNegative == null)
                {
                    // The same vertical gradient over lowerBand, from BackdropColor to
                    // NegativeColor.
                    brushNegative = new LinearGradientBrush(
                        lowerBand, BackdropColor, NegativeColor, 90.0f);
                    Blend blend = new Blend();
                    blend.Positions = new float[] { 0.0f, 0.5f, 1.0f };
                    blend.Factors = new float[] { 0.0f, 0.5f, 1.0f };
                    brushNegative.Blend = blend;
                }
                return brushNegative;
            }
            set
            {
                if (brushNegative != null)
                {
                    brushNegative.Dispose();
                    brushNegative = null;
                }
            }
        }


        /// <summary>
        /// Gets the reference to pen defining the dashed lines on plot area
        /// The resource is created only on demand, when you first invoke this property.
        /// </summary>
        protected Pen GridPen
        {
            get
            {
                if (penGrid == null)
                {
                    penGrid = new Pen(ScaleColor);
                    penGrid.DashStyle = DashStyle.Dot;
                }
                return penGrid;

            }
            set
            {
                if (value == null && penGrid != null)
                {
                    penGrid.Dispose();
                    penGrid = value;
                }
            }
        }

        /// <summary>
        /// Gets the reference to brush using filling captions on the plot area
        /// The resource is created only on demand, when you first invoke this property.
        /// </summary>
        protected SolidBrush TextBrush
        {
            get
            {                
                if (brushText == null)
                {
                    // ForeColor is read only at creation, so a later ForeColor change shows only
                    // after TextBrush is assigned.
                    brushText = new SolidBrush(this.ForeColor);
                }               
                return brushText;
            }
            set
            {
                if (brushText != null)
                {
                    brushText.Dispose();
                    brushText = null;
                }
            }
        }

        /// <summary>
        /// Gets the reference to font used when drawing the captions on the plot area
        /// The resource is created only on demand, when you first invoke this property.
        /// </summary>
        protected Font LabelFont
        {
            get
            {
                if (fontText == null)
                {
                    // The font size comes from zeroline_position, which is 7 points.
                    fontText = new Font(FontFamily.GenericSansSerif, zeroline_position);
                }
                return fontText;
            }
            set
            {
                if (fontText != null)
                {
                    fontText.Dispose();
                    fontText = null;
                }
            }
        }

        #endregion Resources

        #region OnPaint

        protected override void OnPaint(PaintEventArgs paintEventArgs)
        {
            paintEventArgs.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            paintEventArgs.Graphics.Clear(this.BackColor); //this color the background color

            if (ShowBorder)
            {                
                Rectangle rectBounds = this.ClientRectangle;

                // Width and height shrink by one because DrawRectangle covers one pixel more than
                // the rectangle's size, which would put the right and bottom edges outside the
                // client area.
                rectBounds.Width -= 1;
                rectBounds.Height -= 1;

                this.AxisPen.Color = this.BorderColor;
                this.AxisPen.Width = 1;

                paintEventArgs.Graphics.DrawRectangle(this.AxisPen, rectBounds);

            }
            // With no series, shows a centered "No Data", hides the legend and skips all chart
            // drawing.
            if (this.Series.Count == 0)
            {
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = stringFormat.LineAlignment = StringAlignment.Center;                    
                    paintEventArgs.Graphics.DrawString("No Data", this.Font, Brushes.Black, this.ClientRectangle, stringFormat);
                }

                this.m_LegendFloater.Visible = false;
                return;
            }

            // Frame, zero line, overlay and grid are drawn in control coordinates first.
            DrawBarChart(paintEventArgs.Graphics);

            // Moves the origin to the left edge of the plot on the zero line, so DrawSeries draws
            // bars with x measured from the axis and y relative to zero, where upward is negative
            // y.
            paintEventArgs.Graphics.TranslateTransform(ChartPadding.Left, ZeroLevel, MatrixOrder.Append);

            DrawSeries(paintEventArgs.Graphics);

            // Resets the transform so later drawing on this Graphics is not shifted.
            paintEventArgs.Graphics.ResetTransform();

        }
        #endregion OnPaint

        /// <summary>
        /// Hook for subclasses to draw the bars; it is called with the origin on the zero line.
        /// </summary>
        protected virtual void DrawSeries(Graphics graphics)
        {
        }

        #region DrawBarchart

        private void DrawBarChart(Graphics graphics)
        {
            // Grid and captions are drawn after the zero line and overlay, so they appear on top
            // of them.
            drawDataChart(graphics);
            DrawGridLines(graphics);
        }
        #region drawDataChart

        private void drawDataChart(Graphics graphics)
        {            
            LinePen.Color = AxisColor;
            // Draws the zero line only when it lies no lower than the bottom edge of the plot,
            // measured from the control height.
            if (ZeroLevel < Height - ChartPadding.Bottom + 1)
                graphics.DrawLine(LinePen, ChartPadding.Left, ZeroLevel, this.ChartArea.Width + ChartPadding.Left, ZeroLevel);
            
            if (ShowValues)      
                DrawOverlay(graphics);
        }
        #endregion drawDataChart

        /// <summary>
        /// Hook drawn over the zero line and under the grid.
        /// </summary>
        protected virtual void DrawOverlay(Graphics graphics)
        {
        }

        #region DrawGridLines
        /// <summary>
        /// Draws the grid lines, the scale captions and the y-axis.
        /// </summary>
        protected virtual void DrawGridLines(Graphics graphics)
        {
            // A scale of zero or less, from a plot no taller than its padding, draws nothing.
            if (VerticalUnitSeparation <= 0)
                return;

            // Tick step in value units; for example, TickExponent 1 gives 10.
            float x = (float)Math.Pow((double)10, (double)TickExponent);
            float yMaxInPixel = Math.Abs(MaxValue + (-MinValue)) * VerticalUnitSeparation;

            // xCoefficint reduces to the number of ticks across the span, and yCoefficient to the
            // pixel gap between ticks, which is the step times the pixels per unit. Example:
            // MaxValue 50, MinValue −50, 2 px per unit and a step of 10 give 200 px, 10 ticks and
            // 20 px between them.
            float xCoefficint = yMaxInPixel / VerticalUnitSeparation / x;
            float yCoefficient = yMaxInPixel / xCoefficint;
            int iNoOfUnitPos = 0;
            //draw horiontal lines on the bar chart (above the x axis)
            if (MaxValue > 0.0f)
            {
                // The count of lines above zero is MaxValue in pixels divided by the gap, rounded
                // half away from zero; 50 × 2 / 20 gives 5.
                iNoOfUnitPos = (int)Decimal.Round((decimal)(MaxValue * VerticalUnitSeparation / yCoefficient), MidpointRounding.AwayFromZero);
            }

            // The first line sits one gap above the zero line, so no grid line covers the zero
            // line itself.
            float y = ZeroLevel - yCoefficient;

            for (int i = 0; i < iNoOfUnitPos; i++)
            {
                // Lines whose y is at or below the bottom of the plot are skipped.
                if (y < ChartPadding.Top + ChartArea.Height && ShowGrid)
                    graphics.DrawLine(GridPen, ChartPadding.Left, y, ChartPadding.Left + ChartArea.Width, y);

                y -= yCoefficient;
            }
            // draw the axis captions            
            String s = String.Format("{0:f}", MaxValue < 0.0f && MinValue < 0.0f ? 0.0f : MaxValue);
            // The top caption shows MaxValue, or 0 when both bounds are negative and zero is at
            // the top; {0:f} uses the culture's default number of fixed-point decimals.
            SizeF sf = graphics.MeasureString(s, LabelFont);
            float f = ChartPadding.Top - sf.Height / 2;
            // Right-aligned against the y-axis and centered vertically on the top edge of the
            // plot.
            graphics.DrawString(s, LabelFont, TextBrush, ChartPadding.Left - sf.Width, f);

            int iNoofUnitNeg = 0;
            // Lines below zero are counted like those above, so MinValue −50 with a 20 px gap
            // gives 5.
            if (MinValue < 0.0f)
                iNoofUnitNeg = (int)Decimal.Round((decimal)(Math.Abs(MinValue * VerticalUnitSeparation / yCoefficient)), MidpointRounding.AwayFromZero);

            // Starts one gap below the zero line and moves down.
            y = ZeroLevel + yCoefficient;
            for (int i = 0; i < iNoofUnitNeg; i++)
            {
                if (ShowGrid)
                    graphics.DrawLine(GridPen, ChartPadding.Left, y, ChartPadding.Left + ChartArea.Width, y);

                y += yCoefficient;
            }

            // The bottom caption shows MinValue, or 0 when both bounds are positive and zero is at
            // the bottom.
            s = String.Format("{0:f}", MinValue > 0.0f && MaxValue > 0.0f ? 0.0f : MinValue);
            sf = graphics.MeasureString(s, LabelFont);

            // Centered vertically on the bottom edge of the plot.
            f = ChartPadding.Top + ChartArea.Height - sf.Height / 2;

            graphics.DrawString(s, LabelFont, TextBrush, ChartPadding.Left - sf.Width, f);

            // The y-axis and its two 2 px end ticks are drawn in LabelColor.
            LinePen.Color = LabelColor;
            // y-axis line
            graphics.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top + ChartArea.Height, ChartPadding.Left, ChartPadding.Top);
            // y-axis arrow - up
            graphics.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top, ChartPadding.Left + 2, ChartPadding.Top);
            // y-axis arrow - dn
            graphics.DrawLine(LinePen, ChartPadding.Left, ChartPadding.Top + ChartArea.Height, ChartPadding.Left + 2, ChartPadding.Top + ChartArea.Height);

        }
        #endregion DrawGridLines
        #endregion DrawBarchart

        #region PRINT_BarChart

        /// <summary>
        /// Draws the chart onto a printer page within the rectangle given by X, Y, width and
        /// height; the printing flag makes ChartArea use printWidth and printHeight.
        /// </summary>
        public void PrintPage(PrintPageEventArgs e, int X, int Y, int width, int height)
        {
            printing = true;
            // ChartArea subtracts the horizontal and vertical padding again from these values.
            // Example: a width of 600 with 10 px padding on each side gives a printWidth of 590
            // and a plot 570 wide.
            printWidth = width - ChartPadding.Right;
            printHeight = height - ChartPadding.Vertical;

            // The frame stops ChartPadding.Bottom above the bottom of the given rectangle.
            e.Graphics.DrawRectangle(Pens.Silver, X, Y, width, height - ChartPadding.Bottom);
            // Offsets everything that follows by the page position; the appended translation below
            // adds the padding and zero-line shift on top of it, as in OnPaint.
            e.Graphics.TranslateTransform(X, Y);
            DrawBarChart(e.Graphics);
            e.Graphics.TranslateTransform(ChartPadding.Left, ZeroLevel, MatrixOrder.Append);

            DrawSeries(e.Graphics);
            // The print-only hook runs with the same translated Graphics as DrawSeries.
            DrawPrintContent(e);
            e.Graphics.ResetTransform();
            // Clears the flag so that on-screen painting goes back to the client size.
            printing = false;
        }

        /// <summary>
        /// Hook for extra content on the printed page; it is called with the origin on the zero
        /// line.
        /// </summary>
        protected virtual void DrawPrintContent(PrintPageEventArgs e)
        {
        }
        #endregion PRINT_BarChart
        #endregion drawing
    }
}
