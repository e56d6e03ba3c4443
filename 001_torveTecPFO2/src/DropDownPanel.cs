/*
 * A panel that draws its own header strip and can shrink to the header height or grow back to a
 * remembered body height. Each paint first recomputes all layout rectangles in CalculatePositions,
 * then draws the header and body. The header draws a gradient outline, expand button, drop arrow,
 * title, value, image and focus rectangle. Button clicks, the keypad + and - keys and IsExpanded
 * all go through Expand and Collapse. These refuse while locked or read-only; otherwise they
 * resize the control, show or hide child controls and raise Expanded or Collapsed. Pens, brushes
 * and the string format are created on first use and reused.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using System.ComponentModel; 
using System.Drawing.Drawing2D; 
using System.Drawing.Text; 

namespace torveTec.PFO2 {
public partial class DropDownPanel : Panel {
      private IContainer components;
      private Image image;
      /// <summary>
      /// Layout rectangles, all recomputed by CalculatePositions at the start of every paint; the
      /// mouse handlers hit-test against whatever the last paint produced, so before the first
      /// paint they are all empty.
      /// </summary>
      private Rectangle headerBounds;
      private Rectangle buttonBounds;
      private Rectangle bodyBounds;
      private Rectangle textBounds;
      private Rectangle valueBounds;
      private Rectangle imageBounds;
      /// <summary>
      /// True while the pointer is over the header; it switches the title to HoverTextColor and the
      /// button and arrow outlines to ButtonHoverColor.
      /// </summary>
      private bool headerHot;
      /// <summary>
      /// Set only through IsOpen; while true, Expand and Collapse do nothing, the expand button
      /// gets empty bounds, and each paint forces the height back to the header.
      /// </summary>
      private bool locked;
      private bool readOnly;
      private HotkeyPrefix hotkeyPrefix;
      private string title;
      private string value;
      private StringAlignment textAlignment;
      /// <summary>
      /// Child control placed over the drop arrow; ChildrenVisible leaves it out so its visibility
      /// is managed separately.
      /// </summary>
      private ResizeHandle resizeHandle;
      private Rectangle dropBounds;

      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      private void InitializeComponent() {
         this.SuspendLayout();
         // 
         // selriTro
         // 
         this.Name="selriTro";
         this.Size=new System.Drawing.Size(243, 146);
         this.ResumeLayout(false);
      }
      /// <summary>
      /// Routes through Expand and Collapse, so while locked or read-only assigning this changes
      /// nothing and raises no event.
      /// </summary>
      public bool IsExpanded
      {
          set
          {
              if(value)
                  Expand();
              else Collapse();
          }
          get
          {
              return expanded;
          }
      }
        /// <summary>
        /// Unlike IsExpanded, writes the flag directly with no resize, child toggling or event, and
        /// locks the panel whenever it opens it; setting false unlocks it.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
                locked = expanded;
            }
        }
        public bool IsLocked
        {
            get { return locked; }
        }
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                Invalidate(headerBounds);
            }
        }
        public string Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                Invalidate(valueBounds);
            }
        }
        /// <summary>
        /// Only stores the value; CalculatePositions reads it at the next paint.
        /// </summary>
        public int TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }
        public int HeaderHeight
        {
            get { return headerHeight; }
            set { headerHeight = value; }
        }
        /// <summary>
        /// Disposes the cached background path before the header is repainted.
        /// </summary>
        public Borders.BorderEdges ArrowPlacement
        {
            get { return arrowPlacement; }
            set
            {
                arrowPlacement = value;
                ResetPathCache(null);
                Invalidate(headerBounds);
            }
        }
        public int TextPadding
        {
            get { return textPadding; }
            set
            {
                textPadding = value;
                ResetPathCache(null);
                Invalidate();
            }
        }
        public StringAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Read only when TextFormat is first built, so a value set after the first paint does not
        /// reach the format.
        /// </summary>
        public HotkeyPrefix HotkeyPrefix
        {
            get { return hotkeyPrefix; }
            set { hotkeyPrefix = value; }
        }
        /// <summary>
        /// GradientAngle and BlendPosition are baked into GradientBrush when it is built; a change
        /// shows only after GradientBrush is set to null.
        /// </summary>
        public float GradientAngle
        {
            get { return gradientAngle; }
            set { gradientAngle = value; }
        }
        public float BlendPosition
        {
            get { return blendPosition; }
            set { blendPosition = value; }
        }
    public bool ShowBorder
    {
        get
        {
            return showBorder;
        }

        set
        {
            showBorder = value;
            Invalidate(headerBounds);
        }
    }
    public Image Image
    {
        get
        {
            return image;
        }

        set
        {
            image = value;
        }
    }
    public bool ShowContentBorder
    {
        get
        {
            return showContentBorder;
        }

        set
        {
            showContentBorder = value;
            Invalidate(bodyBounds);
        }
    }
    public bool AutoCollapse
    {
        get
        {
            return autoCollapse;
        }

        set
        {
            autoCollapse = value;
        }
    }
    public bool IsReadOnly
    {
        get
        {
            return readOnly;
        }

        set
        {
            readOnly = value;
        }
    }
    public int ExpandedHeight
    {
        get
        {
            return expandedHeight;
        }

        set
        {
            expandedHeight = value;
        }
    }
        public bool ShowDropButton
        {
            get { return showDropButton; }
            set { showDropButton = value; }
        }
        public int BodyHeight
        {
            get { return bodyHeight; }
            set { bodyHeight = value; }
        }
        public int PreviewHeight
        {
            get { return previewHeight; }
            set { previewHeight = value; }
        }
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }
        public Color AccentColor
        {
            get { return accentColor; }
            set { accentColor = value; }
        }
        /// <summary>
        /// Header bottom plus body height; with the defaults 10 + 31 + 150 = 191.
        /// </summary>
        internal int TotalBodyHeight
        {
            get { return topMargin + headerHeight + bodyHeight;}
        }
        /// <summary>
        /// With the defaults 10 + 31 + 30 = 71.
        /// </summary>
        internal int TotalPreviewHeight
        {
            get
            { return topMargin + headerHeight + previewHeight; }
        }
        /// <summary>
        /// ButtonBorderColor and ButtonFillColor are the two ends of the cached header gradient, so
        /// a change needs GradientBrush reset to appear.
        /// </summary>
        public Color ButtonBorderColor
        {
            get { return buttonBorderColor; }
            set { buttonBorderColor = value; }
        }
        public Color ButtonFillColor
        {
            get { return buttonFillColor; }
            set { buttonFillColor = value; }
        }
        public Color ButtonHoverColor
        {
            get { return buttonHoverColor; }
            set { buttonHoverColor = value; }
        }
        protected virtual Color HoverTextColor
        {
            get { return hoverTextColor; }
            set { hoverTextColor = value; }
        }

        public virtual Color DisabledTextColor
        {
            get { return disabledTextColor; }
            set { disabledTextColor = value; }
        }

        public virtual Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        public Color HoverBorderColor
        {
            get { return hoverBorderColor; }
            set { hoverBorderColor=value; }
        }
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor=value; }
        }
        /// <summary>
        /// Defaults. expandedHeight is the height Expand restores and is overwritten with the
        /// current height on each collapse from the expanded state.
        /// </summary>
        int topMargin = 10;
        int headerHeight = 31;
        int expandedHeight = 120;
        Size buttonSize = new Size(8, 8);
        int textPadding = 4;
        Borders.BorderEdges arrowPlacement = Borders.BorderEdges.All;
        float gradientAngle = -90.0f;
        float blendPosition = .3f;
        bool expanded = true;
        bool autoCollapse = true;
        bool showBorder = true;
        bool showContentBorder = true;
        Color highlightColor = Color.FromArgb(128, Color.WhiteSmoke);
        Color accentColor = Color.SteelBlue;
        bool showDropButton = true;
        int bodyHeight = 150;
        int previewHeight = 30;
        Color buttonBorderColor = Color.Silver;
        Color buttonFillColor = Color.White;
        Color borderColor = Color.Gainsboro;
        Color buttonHoverColor = Color.LightSlateGray;
        Color hoverBorderColor = Color.LightSlateGray;
        Color backgroundColor = SystemColors.Control;
        Color hoverTextColor = Color.MediumBlue;
        Color disabledTextColor = Color.Gray;
        /// <summary>
        /// Keeps the startup collapse in OnLayout to a single time.
        /// </summary>
        bool pendingCollapse = true;

        /// <summary>
        /// User paint with double buffering lets OnPaint draw everything itself, and Selectable
        /// with TabStop lets the panel take focus for the + and - keys and the focus rectangle. The
        /// resize handle joins Controls here, which is why ChildrenVisible has to skip it.
        /// </summary>
        public DropDownPanel() {
            InitializeComponent();
            this.TabStop = true;
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.Selectable |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer,
                          true);
            this.Font = new Font("Tahoma", 8.25F);
            Padding = new Padding(3);
            resizeHandle = new ResizeHandle(this);
            Controls.Add(resizeHandle);
        }

        /// <summary>
        /// Child controls are laid out below the header, inset by Padding, with one extra pixel off
        /// the height. With the designer size 243x146 and Padding 3, this gives X 3, Y 10 + 31 + 3
        /// = 44, width 237, and height 146 - (10 + 31 + 1 + 6) = 98.
        /// </summary>
        public override Rectangle DisplayRectangle {
            get {
                Rectangle rec = ClientRectangle;
                Padding pad = Padding;
                rec.X = pad.Left;
                rec.Y = topMargin + headerHeight + Padding.Top;
                rec.Width -= Padding.Horizontal;
                rec.Height -= topMargin + headerHeight + 1 + Padding.Vertical;
                return rec;
            }
        }
        /// <summary>
        /// With AutoCollapse off, the first layout outside the designer collapses the panel once
        /// without raising Collapsed. Clearing pendingCollapse stops later layouts from collapsing
        /// it again.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            if (!DesignMode && !this.AutoCollapse && pendingCollapse) {
                CollapseImmediately();
                pendingCollapse = false;
            }
        }
        /// <summary>
        /// Falls back to the control's Name when no title was set before the handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            if (this.Title == null) {
                this.Title = this.Name;
            }
        }
        /// <summary>
        /// A size change moves every rectangle and the header outline, so the path cache is dropped
        /// and the whole control repainted.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            ResetPathCache(null);
            Invalidate();
        }
        /// <summary>
        /// Hot tracking is skipped when read-only, and the header is repainted only when the hot
        /// state actually flips. The drop area is tested before the button and only counts while
        /// expanded with the drop button shown.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            bool hot = headerBounds.Contains(e.X, e.Y);
            if (!this.IsReadOnly && hot != headerHot) {
                headerHot = hot;
                Invalidate(headerBounds);
            }
            if (expanded && this.ShowDropButton && dropBounds.Contains(e.X, e.Y)) {
                this.Cursor = Cursors.SizeNS;
            } else if (buttonBounds.Contains(e.X, e.Y)) {
                this.Cursor = Cursors.Hand;
            } else {
                this.Cursor = Cursors.Default;
            }
        }

        protected override void OnMouseLeave(EventArgs e) {
            headerHot = false;
            Invalidate(headerBounds);
            this.Cursor = Cursors.Default;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// A left click on the button toggles the panel. A click on the drop area, while expanded,
        /// shows the resize handle and gives it focus.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                if (buttonBounds.Contains(e.X, e.Y)) {
                    if (expanded) {
                        Collapse();
                    } else {
                        Expand();
                    }
                } else if (expanded && this.ShowDropButton && dropBounds.Contains(e.X, e.Y)) {
                    resizeHandle.Show();
                    resizeHandle.Focus();
                }
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Takes focus on any click so keyboard toggling works, and repaints the header to draw the
        /// focus rectangle.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            this.Focus();
            Invalidate(headerBounds);
            base.OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e) {
            Invalidate(headerBounds);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e) {
            Invalidate(headerBounds);
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Keypad Add and Subtract expand or collapse only while the panel itself has focus. They
        /// return true, consuming the key, even when the panel is already in that state or the call
        /// is refused.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
         if (this.Focused) {
            if (keyData == Keys.Add) {
                  if (!expanded) {
                     Expand();
                  }
                  return true;
               }
            if (keyData == Keys.Subtract) {
                  if (expanded) {
                     Collapse();
                  }
                  return true;
               }
         }
         return base.ProcessDialogKey(keyData);
      }
        /// <summary>
        /// Expand and Collapse are the guarded, event-raising paths; the Immediately variants
        /// change state without checks or events.
        /// </summary>
        private void Expand() {
            if (IsLocked || IsReadOnly) {
                return;
            }
            ExpandImmediately();
            Invalidate();
            OnExpanded();
        }

        private void Collapse() {
            if (IsLocked || IsReadOnly) {
                return;
            }

            CollapseImmediately();
            Invalidate();
            OnCollapsed();
        }

        /// <summary>
        /// Saving Height only when expanded keeps a repeated collapse from overwriting the
        /// remembered height with the header height. With the defaults, a 146-pixel panel shrinks
        /// to 10 + 31 = 41 and stores 146.
        /// </summary>
        public void CollapseImmediately() {
            if (expanded) {
                expandedHeight = Height;
            }
            expanded = false;
            Height = topMargin + headerHeight;
            ChildrenVisible = false;
        }

        private void ExpandImmediately() {
            expanded = true;
            Height = expandedHeight;
            ChildrenVisible = true;
        }

        /// <summary>
        /// Shows or hides every child except the resize handle.
        /// </summary>
        private bool ChildrenVisible {
            set {
                foreach (Control control in Controls) {
                    if (!control.Equals(resizeHandle)) {
                        control.Visible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Makes the current height the one the next expand restores, and raises Expanded so
        /// listeners see the new size.
        /// </summary>
        internal void NotifyExpandedHeightChanged() {
            ExpandedHeight = Height;
            OnExpanded();
        }

        /// <summary>
        /// Example with the defaults on a 243-wide panel. The button is 8x8 at (6, 10 + ((31 - 8)
        /// &gt;&gt; 1) = 21), and the drop area is 8x5 at (6, 31). With no image, the title starts
        /// at 14 + 5 + 0 + 5 = 24 and is 242 - (24 + 4 + 5) = 209 wide. When locked or read-only,
        /// the button is empty, so the title starts at 10.
        /// </summary>
        private void CalculatePositions(Graphics g) {
            headerBounds = new Rectangle(0, topMargin, Width - 1, headerHeight);
            if (IsLocked || IsReadOnly) {
                buttonBounds = Rectangle.Empty;
            } else {
                buttonBounds = new Rectangle(
                    TextPadding + 2,
                    TopMargin + ((this.headerBounds.Height - buttonSize.Height) >> 1),
                    buttonSize.Width,
                    buttonSize.Height);
            }
            dropBounds = buttonBounds;
            dropBounds.Height = 5;
            dropBounds.Y = buttonBounds.Bottom + 2;

            if (Image == null) {
                imageBounds = Rectangle.Empty;
            } else {
                // The image sits at the top edge (Y 0), just right of the button, at its natural
                // size.
                imageBounds = new Rectangle(buttonBounds.Right + 5, 0, Image.Width, Image.Height);
            }

            textBounds = headerBounds;
            textBounds.X = buttonBounds.Right + 5 + imageBounds.Width + 5;
            textBounds.Width -= textBounds.X + TextPadding + 5;

            valueBounds = headerBounds;
            valueBounds.Width -= TextPadding + 6;

            // The body starts one pixel above the header bottom so their borders share a line.
            bodyBounds = new Rectangle(0, headerBounds.Bottom - 1, Width - 1, Height - 1 - headerBounds.Bottom);
            resizeHandle.Location = new Point(dropBounds.Left,
                 dropBounds.Top);
            resizeHandle.Size = new Size(dropBounds.Width, 20);

            // Runs on every paint, so a locked or collapsed panel outside the designer cannot keep
            // a larger height.
            if (locked || !expanded) {
                if (!DesignMode) {
                    Height = topMargin + headerHeight;
                }
            }
        }

        public event EventHandler Expanded;
        public event EventHandler Collapsed;

        private GraphicsPath backgroundPath;

        protected virtual void OnExpanded() { if (Expanded != null) Expanded(this, EventArgs.Empty);
        }
        protected virtual void OnCollapsed() { if (Collapsed != null) Collapsed(this, EventArgs.Empty);    }
        /// <summary>
        /// Only a null argument acts: it disposes and clears the cached background path. A non-null
        /// argument leaves the cache untouched.
        /// </summary>
        protected void ResetPathCache(GraphicsPath gp) { if (gp==null && backgroundPath !=null) { backgroundPath.Dispose(); backgroundPath = gp; } }
        StringFormat textFormat;
        /// <summary>
        /// Built once with center vertical alignment. PaintHeader overwrites Alignment for each
        /// string, so the stored TextAlignment is replaced on every paint.
        /// </summary>
        protected StringFormat TextFormat
        {
         get { if (textFormat == null) { textFormat = new StringFormat();
                    textFormat.LineAlignment = StringAlignment.Center;
                    textFormat.HotkeyPrefix = HotkeyPrefix;
                    textFormat.Alignment = TextAlignment;
               }
               return textFormat;
         }
        }
        Pen borderPen;
        /// <summary>
        /// Setting null disposes the current pen; the next get creates a new gray one.
        /// </summary>
        protected Pen BorderPen
        {
         get { if (borderPen == null) { borderPen = new Pen(Color.Gray, 1f);
               } return borderPen;
            }
            set { if (value ==null && borderPen != null) borderPen.Dispose(); borderPen = value; }
        }

        LinearGradientBrush gBrush;
        /// <summary>
        /// Sized to headerBounds at first use, so CalculatePositions must have run before. The
        /// blend puts the half-way color at BlendPosition (0.3 by default) instead of the middle.
        /// Setting null disposes it so it is rebuilt with current values.
        /// </summary>
        protected LinearGradientBrush GradientBrush
        {
            get {
                if (gBrush == null) {
                    System.Drawing.Rectangle headerRect = headerBounds;
                    gBrush = new LinearGradientBrush(headerRect,
                         ButtonBorderColor,
                         ButtonFillColor,
                         GradientAngle);
                    Blend blend = new Blend();
                    blend.Positions = new float[] {
                                                      0.0f,
                                                      BlendPosition,
                                                      1.0f};
                    blend.Factors = new float[] {
                                                    0.0f,
                                                    0.5f,
                                                    1.0f};
                    gBrush.Blend = blend;
                }
                return gBrush;
            }
            set { if (value == null && gBrush != null) gBrush.Dispose(); gBrush = value; }
        }
        SolidBrush textBrush;
        /// <summary>
        /// One brush reused for the disabled header fill and every string; its color is set before
        /// each use.
        /// </summary>
        protected SolidBrush TextBrush
        { get {
                if (textBrush == null) {
                    textBrush = new SolidBrush(Color.Black);
                }
                return textBrush;
            }
        }

        SolidBrush backgroundBrush;
        /// <summary>
        /// PaintBody resets this brush's color on every paint, so BackgroundColor changes show
        /// without clearing the cache.
        /// </summary>
        protected SolidBrush BackgroundBrush
        { get {
                if (backgroundBrush == null) {
                    backgroundBrush = new SolidBrush(BackgroundColor); }
                return backgroundBrush;
            }
        }

        /// <summary>
        /// Layout must come first: painting and the gradient brush read the rectangles
        /// CalculatePositions sets.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            CalculatePositions(e.Graphics);
            PaintHeader(e.Graphics);
            PaintBody(e.Graphics);
            base.OnPaint(e);
        }

        private void PaintHeader(Graphics graphics) {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            TextBrush.Color = BorderColor;
            // A disabled panel fills the header flat with BorderColor instead of the gradient.
            graphics.FillPath(Enabled ? (Brush)GradientBrush : TextBrush, BackgroundPath);

            if (ShowBorder) {
                BorderPen.Color = ButtonHoverColor;
                graphics.DrawPath(BorderPen, BackgroundPath);
            }
            if (!IsReadOnly && !IsLocked) {
                DrawExpandButton(graphics);
            }
            if (expanded && ShowDropButton && !IsReadOnly) {
                DrawDropArrow(graphics);
            }


         // Hover color first, then disabled overrides it.
         TextBrush.Color = headerHot ? HoverTextColor : ForeColor;
         TextBrush.Color = Enabled ? TextBrush.Color : DisabledTextColor;
         TextFormat.Alignment = StringAlignment.Near;
         graphics.DrawString(Title, this.Font, TextBrush, textBounds, TextFormat);

         // The value is right-aligned and drawn in WhiteSmoke, then Silver, then Silver again one
         // pixel up and left. That offset stays in valueBounds until the next CalculatePositions.
         TextFormat.Alignment = StringAlignment.Far;
         TextBrush.Color = Color.WhiteSmoke;
         graphics.DrawString(Value, this.Font, TextBrush, valueBounds, TextFormat);

         TextBrush.Color = Color.Silver;
         graphics.DrawString(Value, this.Font, TextBrush, valueBounds, TextFormat);
         valueBounds.Offset(-1, -1);
         graphics.DrawString(Value, this.Font, TextBrush, valueBounds, TextFormat);

         if (Image != null) {
                graphics.DrawImage(Image, imageBounds);
            }
            // The focus rectangle hugs the measured title plus 4 pixels. Shift binds looser than
            // subtraction, so for a 31-pixel box and a 17-pixel string Y moves down (31 - 17) >> 1
            // = 7. An empty title gives the box less 5 pixels top and bottom.
            if (Focused && !IsReadOnly) {
                Rectangle adjustedTextBounds = textBounds;
                if (Title == "") {
                    adjustedTextBounds.Inflate(0, -5);
                } else {
                    SizeF stringSize = graphics.MeasureString(Title, this.Font);
                    stringSize.Height += 4;
                    adjustedTextBounds.Y += textBounds.Height - (int)stringSize.Height >> 1;
                    adjustedTextBounds.Height = (int)stringSize.Height;
                }
                ControlPaint.DrawFocusRectangle(graphics, adjustedTextBounds);
            }
        }

        /// <summary>
        /// Draws a minus, adding the vertical stroke to make a plus while collapsed. For the
        /// default 8x8 button at (6, 21), the bar runs from x 8 to 12 at y 25, and the stroke from
        /// y 23 to 27 at x 10.
        /// </summary>
        private void DrawExpandButton(Graphics graphics) {
            BorderPen.Color = headerHot ? ButtonHoverColor : Color.Silver;
            graphics.DrawRectangle(BorderPen, buttonBounds);

            int centerX = buttonBounds.Left + (buttonBounds.Width >> 1);
            int centerY = buttonBounds.Top + (buttonBounds.Height >> 1);

            graphics.DrawLine(BorderPen, buttonBounds.Left + 2, centerY,
                buttonBounds.Right - 2, centerY);

            if (!expanded) {
                graphics.DrawLine(BorderPen, centerX, buttonBounds.Top + 2,
                    centerX, buttonBounds.Bottom - 2);
            }
        }

        /// <summary>
        /// Draws a downward triangle 8 pixels wide centred on the drop area. For the default (6,
        /// 31, 8, 5) it has corners (6, 31), (14, 31) and tip (10, 35).
        /// </summary>
        private void DrawDropArrow(Graphics graphics) {
            int centerX = dropBounds.X + (dropBounds.Width >> 1);
            BorderPen.Color = headerHot ? ButtonHoverColor : Color.Silver;
            graphics.DrawLine(BorderPen, centerX, dropBounds.Bottom - 1,
                centerX - 4, dropBounds.Top);
            graphics.DrawLine(BorderPen, centerX - 4, dropBounds.Top,
                centerX + 4, dropBounds.Top);
            graphics.DrawLine(BorderPen, centerX + 4, dropBounds.Top,
                centerX, dropBounds.Bottom - 1);
        }

        /// <summary>
        /// A collapsed panel paints no body; the header alone fills its height.
        /// </summary>
        private void PaintBody(Graphics graphics) {
            if (expanded) {
                BackgroundBrush.Color = BackgroundColor;
                graphics.FillRectangle(BackgroundBrush, bodyBounds);
                if (ShowContentBorder) {
                    BorderPen.Color = HoverBorderColor;
                    graphics.DrawRectangle(BorderPen, bodyBounds);
                }
            }
        }
    }
}
