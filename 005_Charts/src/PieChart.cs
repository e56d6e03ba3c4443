/*
 * Draws a pie chart on an owner-drawn square canvas panel with a legend list beside it, and
 * reports slice hover and click through events. LoadSlices turns the measurements into PieSlice
 * entries with fractions of the total and sizes the legend columns from measured text; AdjustSize
 * then lays out the panel and legend and can resize the control itself. Every canvas paint
 * rebuilds the slice paths in ComputeSlices, optionally draws offset shadows, then fills each
 * slice with a radial gradient brush rebuilt from the shared _ourColors, _ourPositions and
 * _backBounds fields. Mouse movement hit-tests those last-built paths to choose the highlighted
 * slice, which is pushed outward on the next paint. PrintChart reuses the same drawing on a
 * printer page after laying the controls out for the page box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using App.Drawing;
using ColorPalette = ColorCycling.ColorPalette;
using MapiMail;
using LegendColumn = App.Drawing.ColumnHeaderButton;
using LegendRow = App.Drawing.ItemBase;

namespace Charts
{
  /// <summary>
  /// Displays a pie chart.
  /// </summary>
  [Designer(typeof(PieChart.PieChartDesigner))]
  public partial class PieChart : UserControl
  {
    #region PieChartDesigner Nested Type

    /// <summary>
    /// Designer for the pie control. Hides BorderStyle, BackgroundImage, BackgroundImageLayout and Padding.
    /// </summary>
    public class PieChartDesigner : ControlDesigner
    {
      /// <summary>
      /// Removes these four entries from the designer's property list before the base designer
      /// finishes filtering, so they do not appear in the property grid for this control.
      /// </summary>
      protected override void PostFilterProperties(IDictionary properties)
      {
        properties.Remove("BorderStyle");
        properties.Remove("BackgroundImage");
        properties.Remove("BackgroundImageLayout");
        properties.Remove("Padding");
        base.PostFilterProperties(properties);
      }
    }
    #endregion

    // data
    private ArrayList _data;
    /// <summary>
    /// Widest measured text for legend column 0 (labels), set by SetSliceColors and used for the
    /// column width in LoadSlices.
    /// </summary>
    private float _lx;
    /// <summary>
    /// Height of the last measured slice label.
    /// </summary>
    private float _py;
    /// <summary>
    /// Widest measured text for legend column 1 (percentages).
    /// </summary>
    private float _sx;
    /// <summary>
    /// Widest measured text for legend column 2 (values).
    /// </summary>
    private float _tx;

    /// <summary>
    /// Palette index that slice and legend colours start from; passed to ColorPalette.SetIndex and
    /// added to the row index in PieControl_DrawItem.
    /// </summary>
    private int _innerMargin;
    /// <summary>
    /// Index into _data of the slice under the mouse, or -1 for none; the pie draws this slice
    /// highlighted or pushed out.
    /// </summary>
    private int _selectedSlice;
    private bool _showBorder;
    private bool _showLabels;
    /// <summary>
    /// True while the legend is shown; toggled by Legend_Click.
    /// </summary>
    private bool _primaryCtl;
    private bool _autoResize;
    /// <summary>
    /// The distance in pixels that CoordFromPolar returns, so it sets how far the selected slice is
    /// pushed out from the centre.
    /// </summary>
    private int _legendItemWidth;
    private float _highlightRatio;
    private float _shadowRatio;
    private float _lightOffset;
    private Color _borderColor;
    private Point _center;
    private Rectangle _backBounds;
    private GraphicsPath _slicePath;
    private PathGradientBrush _sliceBrush;
    private Pen _borderPen;
    private SolidBrush _labelBrush;
    /// <summary>
    /// _ourColors and _ourPositions are reused for every slice and shadow; they only reach the
    /// brush when SliceBrush rebuilds it and copies them into this blend.
    /// </summary>
    private ColorBlend _ourBlend;
    private Color[] _ourColors;
    private float[] _ourPositions;
    private ToolTip toolTip1;
    private ImageList _flags;
    private int _hiddenImageIndex;
    private int _shownImageIndex;
    private bool _adjustSize;
    /// <summary>
    /// Count of slices with non-zero weight from the last LoadSlices; the selected slice is only
    /// pushed out when this is above 1.
    /// </summary>
    private int _flagWidth;
    private bool _compactMode;
    private Color _backgroundAccent;
    private bool _mouseHover;
    /// <summary>
    /// Colour matrix and attributes used to tint and fade the legend button image in Legend_Paint.
    /// </summary>
    private ImageAttributes _imgAttrib;
    private ColorMatrix _imgMatrix;
    private IContainer components;
    private CanvasPanel _primaryPanel;
    public Button legendButton;
    private LegendColumn _nameColumn;
    private LegendColumn _percentColumn;
    private LegendColumn _valueColumn;


    // attributes 

    public Panel Canvas
    {
      get { return _primaryPanel; }
    }

    public BorderStyle CanvasBorderStyle
    {
      get { return _primaryPanel.BorderStyle; }
      set { _primaryPanel.BorderStyle = value; }
    }

    public Padding CanvasMargin
    {
      get { return _primaryPanel.Margin; }
      set { _primaryPanel.Margin = value; }
    }

    public int InnerMargin
    {
      get { return _innerMargin; }
      set { _innerMargin = value; }
    }

    public Color CanvasBackColor
    {
      get { return _primaryPanel.BackColor; }
      set { _primaryPanel.BackColor = value; }
    }

    public Color BorderColor
    {
      get { return _borderColor; }
      set { _borderColor = value; }
    }

    public bool ShowBorder
    {
      get { return _showBorder; }
      set { _showBorder = value; }
    }

    public int LegendItemWidth
    {
      get { return _legendItemWidth; }
      set { _legendItemWidth = value; }
    }

    public bool AutoResize
    {
      get { return _autoResize; }
      set { _autoResize = value; }
    }

    public float HighlightRatio
    {
      get { return _highlightRatio; }
      set { _highlightRatio = value; }
    }

    public float ShadowRatio
    {
      get { return _shadowRatio; }
      set { _shadowRatio = value; }
    }

    public float LightOffset
    {
      get { return _lightOffset; }
      set { _lightOffset = value; }
    }

    public bool ShowLabels
    {
      get { return _showLabels; }
      set { _showLabels = value; }
    }

    public int HiddenImageIndex
    {
      get { return _hiddenImageIndex; }
      set { _hiddenImageIndex = value; }
    }

    public int ShownImageIndex
    {
      get { return _shownImageIndex; }
      set { _shownImageIndex = value; }
    }

    public ArrayList Slices
    {
      get { return _data; }
      set { _data = value; }
    }

    private Rectangle BackBounds
    {
      get
      {
        // Margin values are read as percentages of the panel size, not pixels: for a 200 by 200
        // panel with a margin of 10 on each side, X and Y become 20 and the width and height 200 -
        // 200 * 0.2 = 160.
        RectangleF temp = _primaryPanel.ClientRectangle;
        Rectangle parent = _primaryPanel.ClientRectangle;
        temp.X = parent.Height * (_primaryPanel.Margin.Left / 100f);
        temp.Y = _primaryPanel.ClientRectangle.Height * (_primaryPanel.Margin.Top / 100f);
        // Max keeps the ellipse at least one pixel wide and high even when the margins add up to
        // 100 percent or more.
        temp.Width = System.Math.Max(1, _primaryPanel.Width - (_primaryPanel.Width * (_primaryPanel.Margin.Horizontal / 100f)));
        temp.Height = System.Math.Max(1, _primaryPanel.Height - (_primaryPanel.Height * (_primaryPanel.Margin.Vertical / 100f)));
        // Ceiling rounds the position and size up to whole pixels.
        return Rectangle.Ceiling(temp);
      }
    }

    private Point Center
    {
      get
      {
        // Recomputed on each read from BackBounds, halving width and height with a shift; with the
        // 160-pixel example above the centre is (100, 100).
        _center = new Point(BackBounds.X + (BackBounds.Width >> 1), BackBounds.Y + (BackBounds.Height >> 1));
        return _center;
      }
    }

    public ImageList ImageList
    {
      get { return _flags; }
      set { _flags = value; }
    }

    private int FlagWidth
    {
      get { return _flagWidth; }
      set { _flagWidth = value; }
    }

    /// <summary>
    /// Gets or sets the color for the Border
    /// </summary>
    public Color BackgroundAccent
    {
      get { return _backgroundAccent; }
      set
      {
        _backgroundAccent = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets whether to display the border.
    /// </summary>
    public bool CompactMode
    {
      get { return _compactMode; }
      set
      {
        _compactMode = value;
        if (_compactMode)
        {
          // Entering compact mode sets the client size to the outer size minus one system border
          // and adds 4 pixels of padding, leaving room for Draw3dBorder.
          ClientSize = new Size(Width - SystemInformation.BorderSize.Width,
                 Height - SystemInformation.BorderSize.Height);
          Padding = new Padding(4);
        }
        else
        {
          Padding = new Padding(0);
        }
        Invalidate();
      }
    }

    // draws the border
    private void Draw3dBorder(PaintEventArgs e)
    {
      Rectangle rec = ClientRectangle;
      // DrawRectangle outlines one pixel beyond the given width and height, so they are reduced to
      // keep the right and bottom edges visible.
      rec.Width -= 1;
      rec.Height -= 1;
      // The shared BorderPen is recoloured here; GraphicsContext sets it back to BorderColor
      // before outlining slices.
      BorderPen.Color = BackgroundAccent;
      e.Graphics.DrawRectangle(BorderPen, rec);
    }

    public override Rectangle DisplayRectangle
    {
      get
      {
        Rectangle rect = ClientRectangle;
        if (CompactMode)
        {
          Size borderSize = SystemInformation.BorderSize;
          // In compact mode the area given to child layout is inset by the system border size on
          // every side.
          rect.Inflate(-borderSize.Width, -SystemInformation.BorderSize.Height);
        }
        return rect;
      }
    }

    public bool SetLegendCollapsed
    {
      set
      {
        // Legend_Click inverts _primaryCtl, so passing true ends with the legend hidden and
        // passing false ends with it shown.
        _primaryCtl = value;
        Legend_Click(null, null);
      }
    }

    public PieChart()
    {
      _data = new ArrayList();
      _selectedSlice = -1;
      _primaryCtl = true;
      _autoResize = true;
      _legendItemWidth = 10;
      _highlightRatio = .35F;
      _shadowRatio = .6F;
      _lightOffset = -.2F;
      _borderColor = Color.Gray;
      _ourBlend = new ColorBlend();
      _ourColors = new Color[] { Color.Red, Color.Red, Color.White };
      // Position 0.35 matches the default HighlightRatio; GraphicsContext overwrites it per slice.
      _ourPositions = new float[] { 0, (float)0.35, 1 };
      toolTip1 = new ToolTip();
      _backgroundAccent = SystemColors.GradientActiveCaption;
      _imgAttrib = new ImageAttributes();
      _imgMatrix = new ColorMatrix();
      InitializeComponent();

      // set up the viewable area, fix resizing
      _primaryPanel.Paint += new PaintEventHandler(PrimaryPanel_Paint);
      // All chart drawing and hit testing happen on the inner canvas panel, not on this control's
      // own surface.
      _primaryPanel.MouseMove += new MouseEventHandler(PrimaryPanel_MouseMove);
      _primaryPanel.MouseDown += new MouseEventHandler(PrimaryPanel_MouseDown);
      // Repaints the whole control on resize so OnPaint reruns AdjustSize.
      ResizeRedraw = true;

      // subscribe to events
      legendList.Footer.Visible = false;
      // The footer stays hidden; every legend row is drawn by PieControl_DrawItem.
      legendList.ColumnItemPaint += new PaintItemHandler(PieControl_DrawItem);

      legendButton.Click += new EventHandler(Legend_Click);
      legendButton.Paint += new PaintEventHandler(Legend_Paint);
      legendButton.MouseMove += new MouseEventHandler(Legend_MouseMove);
      legendButton.MouseLeave += new EventHandler(Legend_MouseLeave);
      // Starts the legend image matrix before the first Legend_Paint, which replaces the scale
      // values.
      InitColorMatrix();
    }

    private PathGradientBrush SliceBrush
    {
      get
      {
        if (_sliceBrush == null)
        {
          // The brush is built on the full ellipse of _backBounds, not on one slice, so each slice
          // shows its part of a single radial gradient across the pie.
          _sliceBrush = new PathGradientBrush(SlicePath);
          // The arrays take effect only when the brush is built here, so callers must fill
          // _ourColors and _ourPositions and set _backBounds before clearing and rereading this
          // property.
          _ourBlend.Colors = _ourColors;
          _ourBlend.Positions = _ourPositions;
          // In a PathGradientBrush blend, position 0 is the ellipse edge and 1 its centre, so
          // _ourColors[0] lies on the rim and _ourColors[2] in the middle.
          _sliceBrush.InterpolationColors = _ourBlend;
        }
        return _sliceBrush;
      }
      set
      {
        // Assigning null disposes the cached brush so the next read rebuilds it; any other value
        // is ignored.
        if (value == null && _sliceBrush != null)
        {
          _sliceBrush.Dispose();
          _sliceBrush = null;
        }
      }
    }

    private GraphicsPath SlicePath
    {
      get
      {
        // Each read disposes the previous ellipse path and builds a new one from the current
        // _backBounds.
        if (_slicePath != null)
          _slicePath.Dispose();
        _slicePath = new GraphicsPath();
        _slicePath.AddArc(_backBounds, 0, 360);
        return _slicePath;
      }
    }

    private Pen BorderPen
    {
      get
      {
        // Created once with the colour at first use; later colour changes go through Pen.Color
        // instead of recreating it.
        if (_borderPen == null)
          _borderPen = new Pen(_borderColor);
        return _borderPen;
      }
      set
      {
        if (value == null && _borderPen != null)
        {
          _borderPen.Dispose();
          _borderPen = null;
        }
      }
    }

    private SolidBrush LabelBrush
    {
      get
      {
        if (_labelBrush == null)
          _labelBrush = new SolidBrush(Color.White);
        return _labelBrush;
      }
      set { _labelBrush = value; }
    }

    public void LoadSlices(ArrayList children)
    {
      // Reloading discards earlier slices and their legend rows, so the legend keeps one row per
      // slice.
      if (_data.Count > 0)
      {
        _data.Clear();
        legendList.Items.Clear();
      }

      double total = 0.0;
      FlagWidth = 0;

      foreach (Measurement child in children)
      {
        // Zero-weight measurements get neither a slice nor a legend row; the rest are summed for
        // the fractions.
        if (child.Weight != 0)
        {
          FlagWidth++;
          total += child.Weight;
          PieSlice temp = new PieSlice(child.Label, child.Weight);
          _data.Add(temp);
          // Rows carry no text; PieControl_DrawItem paints each from the slice at the same index.
          legendList.Items.Add(new LegendRow(""));
        }
      }

      SetSliceColors(total);

      // Each column gets its widest measured text plus 10 pixels.
      legendList.Columns[0].Width = (int)_lx + 10;
      legendList.Columns[1].Width = (int)_sx + 10;
      legendList.Columns[2].Width = (int)_tx + 10;


      // Forces AdjustSize to re-square the canvas and clears any highlight, since old indexes no
      // longer match the new list.
      _adjustSize = true;
      _selectedSlice = -1;
      AdjustSize();
      Refresh();
    }

    private void SetSliceColors(double total)
    {
      // Computes each slice's Fraction of the total and measures header and cell text to find the
      // widest entry per legend column.
      _tx = _sx = _lx = 0;

      // compute text heights.
      Graphics g = Graphics.FromHwnd(Handle);
      try
      {
        // Headers are measured first so a column is never narrower than its title.
        SizeF textBound = g.MeasureString(legendList.Columns[0].Text, Font);
        _lx = _lx > textBound.Width ? _lx : textBound.Width;
        textBound = g.MeasureString(legendList.Columns[1].Text, Font);
        _sx = _sx > textBound.Width ? _sx : textBound.Width;
        textBound = g.MeasureString(legendList.Columns[2].Text, Font);
        _tx = _tx > textBound.Width ? _tx : textBound.Width;

        foreach (PieSlice di in _data)
        {
          double value = di.Value;
          // Example: values 30 and 10 give total 40 and fractions 0.75 and 0.25, which
          // ComputeSlices turns into sweeps of 270 and 90 degrees.
          di.Fraction = (float)(value / total);
          textBound = g.MeasureString(di.Label, Font);
          di.LabelWidth = textBound.Width;
          _py = textBound.Height;
          _lx = _lx > textBound.Width ? _lx : textBound.Width;
          // Values are measured with the N format and percentages with P, using the control's
          // current Font.
          string txt = string.Format("{0:N}", di.Value);
          textBound = g.MeasureString(txt, Font);
          di.ValueWidth = textBound.Width;
          _tx = _tx > textBound.Width ? _tx : textBound.Width;
          txt = string.Format("{0:P}", di.Fraction);
          textBound = g.MeasureString(txt, Font);
          _sx = _sx > textBound.Width ? _sx : textBound.Width;
        }
      }
      finally
      {
        if (g != null)
          g.Dispose();
      }
    }

    private void DrawEmptyMessage(Graphics g)
    {
      string sMessage = "No Data";
      SizeF Size = g.MeasureString(sMessage, Font);
      // Centres the text horizontally on the canvas, 10 pixels below its top.
      PointF top = new PointF((_primaryPanel.Width / 2) - (Size.Width / 2), 10);
      g.DrawString(sMessage, Font, Brushes.Black, top);
    }

    /// <summary>
    /// this functions calculates the path for each pie slice, applying any
    /// translations necessary to keep the chart's size consistent.
    /// </summary>
    /// <param name="g"></param>
    private void ComputeSlices(Graphics g)
    {
      // With no data only the message is drawn and no paths are built.
      if (_data == null || _data.Count == 0)
      {
        DrawEmptyMessage(g);
        return;
      }

      float sweep;
      float start = 0.0f;
      int colorCount = 0;
      foreach (PieSlice di in _data)
      {
        sweep = di.Fraction * 360f;
        // Slices with zero or negative sweep get no new path and leave start unchanged.
        if (sweep <= 0)
          continue;

        GraphicsPath tpath = new GraphicsPath();
        // Arcs start at 0 degrees (the positive x axis) and advance clockwise on screen by each
        // sweep; a 0.25 slice after a 0.75 one runs from 270 to 360.
        tpath.AddArc(BackBounds, start, sweep);
        PointF last = tpath.GetLastPoint();
        // Closing back to the centre turns the arc into a wedge.
        tpath.AddLine(last, Center);
        tpath.CloseFigure();
        // MidAngle is the wedge's bisector, used to push the selected slice outward: 0 + 270 / 2 =
        // 135 for the first slice in the example above.
        di.MidAngle = start + (sweep / 2);
        // Assigning Path disposes the slice's previous path.
        di.Path = tpath;

        // check if we need to adjust the position of the slice
        if (ShowBorder &&
          colorCount == _selectedSlice &&
          FlagWidth > 1)
          ApplySelectionTransforms(di);
        
        start += sweep;
        colorCount++;
      }
    }

    private void ApplySelectionTransforms(PieSlice di)
    {
      // push the slice out a bit 
      Matrix translate = new Matrix();
      // CoordFromPolar uses the 0.1 scale only to test for zero, so the slice moves the full
      // LegendItemWidth along its MidAngle.
      SizeF Vector = CoordFromPolar(di.MidAngle, 0.1f);
      translate.Translate(Vector.Width, Vector.Height);
      di.Path.Transform(translate);
      translate.Dispose();
    }

    private SizeF CoordFromPolar(float angle, float scale)
    {
      // A zero scale gives no offset; any other scale returns LegendItemWidth pixels along the
      // angle.
      if (scale == 0)
        return SizeF.Empty;

      // Degrees become radians; with LegendItemWidth 10 and angle 45 the result is about (7.07,
      // 7.07), down and to the right because screen y grows downward.
      float pointx = (float)(LegendItemWidth * System.Math.Cos((angle * System.Math.PI) / 180f));
      float pointy = (float)(LegendItemWidth * System.Math.Sin((angle * System.Math.PI) / 180f));
      return new SizeF(pointx, pointy);
    }

    private PieSlice PointInSlice(System.Drawing.Point Point)
    {
      // Tests the paths from the last paint, including the shifted selected slice, and returns the
      // first one containing the point, or null.
      foreach (PieSlice di in _data)
      {
        if (di.Path != null)
          using (Region region = new Region(di.Path))
            if (region.IsVisible(Point))
              return di;
      }
      return null;
    }

    // should modify the pie control size based on the legend visibility
    private void AdjustSize()
    {
      // The canvas is made square, with a side equal to the client height minus vertical padding,
      // after a load or resize sets _adjustSize, or while ShowBorder is set.
      if (_adjustSize || ShowBorder)
      {
        _primaryPanel.Location = new System.Drawing.Point(Padding.Left, Padding.Top);
        Size Window = ClientSize;
        int size = Window.Height - Padding.Vertical;
        _primaryPanel.Size = new Size(size, size);
        _adjustSize = false;
      }

      // Legend width is the column total plus 4, plus a scroll bar width when its rows are taller
      // than the list.
      int width = legendList.Columns.TotalWidth + 4 + (legendList.List.TotalItemHeight() > legendList.List.Height ? SystemInformation.VerticalScrollBarWidth : 0);
      // The legend sits 5 pixels right of the canvas and padding, aligned with its top.
      legendList.Location = new System.Drawing.Point(_primaryPanel.Width + Padding.Horizontal + 5, _primaryPanel.Location.Y);
      legendList.Size = new Size(width, _primaryPanel.Size.Height);
      if (_autoResize)
      {
        if (_primaryCtl)
        {
          // With the legend shown, the control widens to fit canvas, gap and legend, adding
          // padding only when there is data; with it hidden, just the canvas and padding.
          Width = (_primaryPanel.Right) + 5 + legendList.Width + (_data.Count > 0 ? Padding.Horizontal : 0);
        }
        else
        {
          Width = _primaryPanel.Width + Padding.Horizontal;
        }
        // DataChanged is raised on every auto-resize pass, and AdjustSize runs on each paint of
        // the control.
        OnDataChanged();
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (CompactMode)
        Draw3dBorder(e);
      // Layout is redone on each paint of the control, after the compact border is drawn.
      AdjustSize();
    }

    private void PrimaryPanel_Paint(object sender, PaintEventArgs e)
    {
      GraphicsContext(e.Graphics);
    }

    private void GraphicsContext(Graphics g)
    {
      // Paths must be rebuilt first because both the shadow and fill passes read them.
      ComputeSlices(g);
      g.SmoothingMode = SmoothingMode.AntiAlias;
      // ShowLabels switches on the shadow pass; shadows are drawn before the fills so the slices
      // cover them.
      if (_showLabels)
      {
        for (int i = 0; i < _data.Count; i++)
        {
          DrawPieShadow(g, (PieSlice)_data[i], i);
        }
      }

      // register color manager
      ColorPalette.Instance.SetIndex(InnerMargin);
      // slice colors:
      for (int i = 0; i < _data.Count; i++)
      {
        PieSlice di = _data[i] as PieSlice;
        if (di.Path == null)
          continue;
        // The palette is restarted at InnerMargin before this loop, so slice colours follow
        // palette order; slices without a path take no colour.
        _ourColors[0] = ColorPalette.Instance.NextColour;
        // Entries 1 and 2 are brightness-adjusted variants of the base colour for the other
        // gradient stops.
        _ourColors[1] = ColorHelper.AdjustBrightness(_ourColors[0], -ShadowRatio);
        _ourColors[2] = ColorHelper.AdjustBrightness(_ourColors[0], -LightOffset);
        // The middle stop's position comes from HighlightRatio, restored each pass because the
        // shadow pass and the selected branch overwrite it.
        _ourPositions[1] = HighlightRatio;
        // _backBounds is reset per slice since EnlargeBounds may have shifted it for a previous
        // selected slice or shadow.
        _backBounds = BackBounds;
        // The selected slice either gets a gradient moved with its pushed-out wedge or, when it is
        // not pushed out, a middle stop at 0.3.
        if (i == _selectedSlice)
        {
          if (ShowBorder && FlagWidth > 1)
            EnlargeBounds(di);
          else
            _ourPositions[1] = .3f;
        }

        // Clearing first forces SliceBrush to rebuild from the colours, positions and bounds just
        // set.
        SliceBrush = null;
        g.FillPath(SliceBrush, di.Path);
        BorderPen.Color = BorderColor;
        g.DrawPath(BorderPen, di.Path);

      }
    }

    // grow the bounds to compensate for a
    // drop shaddow that is from a translate.
    private void EnlargeBounds(PieSlice di)
    {
      // Moves the gradient ellipse by the same truncated LegendItemWidth vector the wedge was
      // pushed, then grows it one pixel on each side, so the gradient follows the moved slice; for
      // 45 degrees and width 10 the offset is (7, 7).
      if (_data.Count > 1)
      {
        SizeF Vector = CoordFromPolar(di.MidAngle, 1);
        _backBounds.Offset((int)Vector.Width, (int)Vector.Height);
        _backBounds.Inflate(1, 1);
      }
    }

    /// <summary>
    /// this method merely draws a shadow under a slice that is translated.
    /// the colors are background -> gray -> dim gray for the 
    /// shadow's brush.
    /// </summary>
    /// <param name="g">the graphics object to draw with</param>
    /// <param name="di">the PieSlice to draw.</param>
    /// <param name="i">slice number.</param>
    private void DrawPieShadow(Graphics g, PieSlice di, int i)
    {
      // Starts from the unshifted bounds; later steps offset them to match the shadow.
      _backBounds = BackBounds;
      if (di.Path == null)
        return;

      // The clone is moved so the slice's own path stays where it is for the fill pass.
      GraphicsPath tpath = (GraphicsPath)di.Path.Clone();
      // The shadow drops down and right by 3 percent of the pie width, truncated: 160 pixels give
      // an offset of 4.
      int offset = (int)(BackBounds.Width * .03);
      Matrix translate = new Matrix();
      translate.Translate(offset, offset);
      tpath.Transform(translate);
      translate.Dispose();
      // Transparent at the rim fading to dim gray at the centre, with gray at position 0.25.
      _ourColors[0] = Color.Transparent;
      _ourColors[1] = Color.Gray;
      _ourColors[2] = Color.DimGray;
      _backBounds.Offset(offset, offset);
      _ourPositions[1] = .25f;
      // A pushed-out selected slice gets its shadow gradient moved the same way as its fill.
      if (i == _selectedSlice && ShowBorder && FlagWidth > 1)
        EnlargeBounds(di);
      SliceBrush = null;
      g.FillPath(SliceBrush, tpath);
      tpath.Dispose();
    }

    /// <summary>
    /// renders a drop shadow for each slice in the pie chart.
    /// </summary>
    /// <param name="e">main paint event.</param>
    /// <param name="i">slice number.</param>
    private void BigShadowEffect(PaintEventArgs e, PieSlice di, int i)
    {
      // Expects a slice whose Path has been built; draws a black-centred shadow fading to
      // transparent, offset 3 percent of the pie width like DrawPieShadow.
      GraphicsPath tpath = (GraphicsPath)di.Path.Clone();
      int offset = (int)(BackBounds.Width * .03);
      Matrix translate = new Matrix();
      translate.Translate(offset, offset);
      tpath.Transform(translate);
      translate.Dispose();
      PathGradientBrush shadow = new PathGradientBrush(tpath);
      shadow.CenterColor = Color.Black;
      shadow.SurroundColors = new Color[] { Color.Transparent };
      e.Graphics.FillPath(shadow, tpath);
      shadow.Dispose();
      tpath.Dispose();
    }

    private void PrimaryPanel_MouseMove(object sender, MouseEventArgs e)
    {
      // IndexOf returns -1 when no slice is hit, so the event and selection use -1 for empty
      // space.
      PieSlice di = PointInSlice(new Point(e.X, e.Y));
      int index = _data.IndexOf(di);
      SliceEventArgs em = new SliceEventArgs(index);
      // SliceHovered is raised on every mouse move, before the check for an unchanged slice.
      OnSliceHovered(em);
      // Staying on the same slice, or in empty space, skips the tooltip update and repaint.
      if (_selectedSlice == index)
        return;

      if (di != null)
      {
        if (_selectedSlice != index)
        {
          // Tooltip shows the label, the value in currency format and the fraction with the P
          // format.
          string sToolTip = string.Format("{0}\n{1:C} {2:P}",
            di.Label, di.Value, di.Fraction);
          toolTip1.SetToolTip(_primaryPanel, sToolTip);
        }
        _selectedSlice = index;
      }
      else
      {
        _selectedSlice = -1;
        toolTip1.SetToolTip(_primaryPanel, "");
      }
      // Repaint moves the pushed-out slice to the new selection.
      _primaryPanel.Invalidate();
    }

    private void PrimaryPanel_MouseDown(object sender, MouseEventArgs e)
    {
      // Only the left button raises SliceSelected; the index is -1 when the click misses every
      // slice.
      if (MouseButtons.Left == e.Button)
      {
        PieSlice di = PointInSlice(new Point(e.X, e.Y));
        SliceEventArgs em = new SliceEventArgs();
        if (di != null)
        {
          em.SliceIndex = _data.IndexOf(di);
        }
        else
        {
          em.SliceIndex = -1;
        }
        OnSliceSelected(em);
      }
    }

    private void PieControl_DrawItem(object sender, DrawItemEventArgs e)
    {
      // Also called by DrawColumns for printing with a null sender; e.Index is the slice index.
      PieSlice pi = _data[e.Index] as PieSlice;
      StringFormat align = new StringFormat();
      align.Alignment = StringAlignment.Near;
      align.LineAlignment = StringAlignment.Center;
      align.FormatFlags = StringFormatFlags.NoWrap;
      align.Trimming = StringTrimming.EllipsisCharacter;
      // The row background is the palette colour at half alpha, taken at InnerMargin plus the row
      // index.
      LabelBrush.Color = Color.FromArgb(128, ColorPalette.Instance.ColorAt(InnerMargin + e.Index));
      e.Graphics.FillRectangle(LabelBrush, e.Bounds);
      // The same brush is reused for black text after the fill.
      LabelBrush.Color = Color.Black;
      e.Graphics.DrawString(pi.Label, Font, LabelBrush, legendList.CalculateColumnRect(0, e.Bounds), align);
      align.Alignment = StringAlignment.Far;
      // Percent column shows Fraction times 100 with the N format, so 0.25 becomes 25 before
      // formatting.
      e.Graphics.DrawString(string.Format("{0:N}", pi.Fraction * 100), Font, LabelBrush, legendList.CalculateColumnRect(1, e.Bounds), align);
      e.Graphics.DrawString(string.Format("{0:N}", pi.Value), Font, LabelBrush, legendList.CalculateColumnRect(2, e.Bounds), align);
      align.Dispose();
    }

    private void Legend_Paint(object sender, PaintEventArgs e)
    {
      // With an ImageList, the button shows the shown or hidden image according to legend
      // visibility; without one it falls back to arrow text.
      if (_flags != null)
      {
        Image image;
        if (_primaryCtl)
          image = _flags.Images[ShownImageIndex];
        else
          image = _flags.Images[HiddenImageIndex];

        // Hover tints the image slightly toward blue at full alpha; otherwise it is drawn at 30
        // percent alpha.
        if (_mouseHover)
          SetUpColorScale(0.92f, .92f, 0.98f, 1.0f);
        else
          SetUpColorScale(1.0f, 1.0f, 1.0f, 0.30f);

        // The whole image is stretched over the button's client area through the colour matrix.
        e.Graphics.DrawImage(image,
          legendButton.ClientRectangle,
          0, 0, image.Width, image.Height,
          GraphicsUnit.Pixel,
          _imgAttrib);
      }
      else
        legendButton.Text = _primaryCtl ? "<" : ">";
    }

    private void Legend_MouseMove(object sender, MouseEventArgs e)
    {
      _mouseHover = true;
      // Tooltip text flips between Hide Legend and Show Legend with the legend state.
      toolTip1.SetToolTip(legendButton,
        string.Format("{0} Legend",
        _primaryCtl ? "Hide" : "Show"));
      legendButton.Invalidate();
    }

    private void Legend_MouseLeave(object sender, EventArgs e)
    {
      _mouseHover = false;
      legendButton.Invalidate();
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // Drops the cached gradient brush and asks the next AdjustSize to re-square the canvas.
      SliceBrush = null;
      _adjustSize = true;
    }

    private void SetUpColorMaxTrix(float r, float g, float b, float a)
    {
      // Row 4 of a ColorMatrix adds a constant to each channel, so r, g and b here are offsets,
      // while a scales alpha.
      _imgMatrix.Matrix40 = r;
      _imgMatrix.Matrix41 = g;
      _imgMatrix.Matrix42 = b;
      _imgMatrix.Matrix33 = a;
      _imgAttrib.SetColorMatrix(_imgMatrix);
    }

    private void SetUpColorScale(float r, float g, float b, float a)
    {
      // The diagonal scales red, green, blue and alpha; other entries keep what earlier calls set.
      _imgMatrix.Matrix00 = r;
      _imgMatrix.Matrix11 = g;
      _imgMatrix.Matrix22 = b;
      _imgMatrix.Matrix33 = a;
      _imgAttrib.SetColorMatrix(_imgMatrix);
    }

    private void InitColorMatrix()
    {
      // Starts with red scaled by 1.75 and the other channels unchanged.
      _imgMatrix.Matrix00 = 1.75f;
      _imgMatrix.Matrix11 = 1F;
      _imgMatrix.Matrix22 = 1F;
      _imgMatrix.Matrix33 = 1F;
      _imgMatrix.Matrix44 = 1F;
      _imgAttrib.SetColorMatrix(_imgMatrix);
    }

    private void Legend_Click(object sender, EventArgs e)
    {
      // Toggles legend visibility and sets the control width directly: canvas plus padding, and
      // with the legend shown also its width and the right padding again.
      _primaryCtl = !_primaryCtl;
      legendList.Visible = _primaryCtl;

      if (_primaryCtl)
        Width = _primaryPanel.Width + Padding.Horizontal + legendList.Width + Padding.Right;
      else
        Width = _primaryPanel.Width + Padding.Horizontal;
    }

    public void PrintChart(PrintPageEventArgs ev, int x, int y, int width, int height)
    {
      // Drawing below uses coordinates relative to (x, y) until the transform is reset.
      ev.Graphics.TranslateTransform(x, y);
      // Moves and resizes the live canvas and legend to fit the page box, since the chart and
      // legend drawing read their positions.
      AdjustRect(width, height);
      // Draws the pie onto the printer graphics with the same code as the screen paint.
      GraphicsContext(ev.Graphics);
      int columnHeight = DrawColumns(ev.Graphics);
      ev.Graphics.ResetTransform();
      // Frame height is the canvas height plus its margin, or the legend rows plus padding when
      // those are taller; the width passed in is kept.
      height = _primaryPanel.Height + _primaryPanel.Margin.Vertical;
      if (columnHeight > height)
        height = columnHeight + Padding.Vertical;
      ev.Graphics.DrawRectangle(Pens.Silver, new Rectangle(x, y, width, height));
    }

    //adjusts the columns and control size to print
    private void AdjustRect(int width, int height)
    {
      // Example: width 600, height 300, padding 4 on each side and columns totalling 196 put a
      // 200-wide legend at x 392; the canvas side is then max(292, rows times row height) capped
      // at 600 - 200 - 8 = 392.
      int legWidth = legendList.Columns.TotalWidth + 4;
      legendList.Size = new Size(legWidth, height - Padding.Vertical);
      legendList.Location = new System.Drawing.Point(width - Padding.Horizontal - legWidth, Padding.Top);
      _primaryPanel.Location = new System.Drawing.Point(Padding.Left, Padding.Top);
      int size = Math.Max(height - Padding.Vertical, legendList.ListItemHeight * legendList.Items.Count);
      size = Math.Min(size, width - legWidth - Padding.Horizontal);
      _primaryPanel.Size = new Size(size, size);
    }

    private int DrawColumns(Graphics gr)
    {
      Rectangle drawRect = new Rectangle(legendList.Left, legendList.Top, legendList.Width, legendList.ListItemHeight);
      for (int count = 0; count < legendList.Items.Count; count++)
      {
        // Rows are stacked from the legend's top, one ListItemHeight apart, ignoring any scrolling
        // of the live list.
        drawRect.Y = legendList.Top + count * legendList.ListItemHeight;
        DrawItemEventArgs e = new DrawItemEventArgs(gr, Font, drawRect, count, DrawItemState.None);
        PieControl_DrawItem(null, e);
      }
      // Returns the total height of the drawn rows, used for the frame in PrintChart.
      return legendList.ListItemHeight * legendList.Items.Count;
    }

    /// <summary>
    /// raised when a slice is clicked
    /// </summary>
    public event ChangeNotifier SliceSelected;

    protected virtual void OnSliceSelected(SliceEventArgs e)
    {
      if (SliceSelected != null)
        SliceSelected(this, e);
    }

    /// <summary>
    /// raised when the mouse moves over the chart
    /// </summary>
    public event ChangeHandler SliceHovered;

    protected virtual void OnSliceHovered(SliceEventArgs e)
    {
      if (SliceHovered != null)
        SliceHovered(this, e);
    }

    /// <summary>
    /// raised when the control resizes itself
    /// </summary>
    public event EventHandler DataChanged;

    protected virtual void OnDataChanged()
    {
      if (DataChanged != null)
        DataChanged(this, EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
  }
}
