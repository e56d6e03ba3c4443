/*
 * Implements a tabbed side panel built from two WinForms controls, a page class and a strip that
 * hosts the pages. TabStrip owns three child controls: a narrow Bar panel that holds the pages'
 * tab buttons, a POut panel that shows the selected page, and a pin Button drawn inside POut.
 * Three timers drive POut's motion: a one-second collapse timer checks whether the mouse has left,
 * and two 8 ms timers move POut a few pixels per tick through the virtual StepSlideIn and
 * StepSlideOut hooks. The base class leaves layout and motion empty, and SlideTabStrip fills them
 * in for a bar docked on the right edge. Brushes, pens and bounds are cached in fields and rebuilt
 * when a resize or a property change clears them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace App.Controls
{
    /// <summary>
    /// A page shown in a TabStrip; it creates its own header button, passing itself to it, and
    /// leaves selection to the owning strip through Strip.
    /// </summary>
    public class TabPage : Panel
    {
        #region Variables
        private DockTabButton _header;
        private TabStrip _pOut;

        private string _text;

        private int _iconIndex;
        private Image _iconImage = null;
        private int _tabWidth;
        #endregion

        #region Internals
        /// <summary>
        /// Set by the owning strip; Select dereferences it, so it must be assigned before Select is
        /// called.
        /// </summary>
        internal TabStrip Strip
        {
            get { return _pOut; }
            set { _pOut = value; }
        }

        internal DockTabButton Header
        {
            get { return _header; }
        }
        #endregion

        #region Proprieties
        /// <summary>
        /// Kept here and copied into the strip's Text by SelectTab, which then draws it as the
        /// title; it is separate from Caption, which writes straight to the header button.
        /// </summary>
        public string Title
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Caption
        {
            get { return this.Header.Text; }
            set { this.Header.Text = value; }
        }

        public int Index
        {
            get { return _iconIndex; }
            set { _iconIndex = value; }
        }

        public Image Icon
        {
            get { return _iconImage; }
            set { _iconImage = value; }
        }

        /// <summary>
        /// Fixed length of the page's tab button along the bar; 0 sizes the button to its text
        /// and icon.
        /// </summary>
        public int TabWidth
        {
            get { return _tabWidth; }
            set { _tabWidth = value; }
        }
        #endregion

        #region Constructors
        public TabPage()
        {
            // The header exists from construction on, so Caption and the strip's hit tests can use
            // Header without a null check.
            _header = new DockTabButton(this);

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

        }
        #endregion

        #region Overrides
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Resets the cursor on every move so that a split cursor set by the strip during a
            // drag does not stay over the page.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hides Control.Select so that selecting a page goes through the strip, which brings the
        /// page to the front and enables it alone.
        /// </summary>
        internal new void Select()
        {
            this.Strip.SelectTab(this);
        }
        #endregion

    }

    /// <summary>
    /// Base strip holding the shared state, the timers, painting and mouse handling; layout and
    /// motion come from virtual members that do nothing here and are overridden by SlideTabStrip.
    /// </summary>
    [Designer(typeof(ParentPanelDesigner))]
    public class TabStrip : UserControl
    {
        #region Variables
        #region Collection
        /// <summary>
        /// Page collection built with this strip as its owner; PinHandler exposes it, and the
        /// layout, paint and timer code index it with selectedIndex.
        /// </summary>
        private DockPageCollection _poc;
        private Panel _pPanel;
        private Padding _margin;
        #endregion

        #region Drawing
        /// <summary>
        /// Index into PinHandler of the current page, set by SelectTab; paint and the collapse tick
        /// read the page at this index whenever the collection is not empty.
        /// </summary>
        protected int selectedIndex;
        protected Rectangle bodyBounds;
        protected Rectangle gripBounds;
        /// <summary>
        /// True from a left press inside GripBounds until the button is released; while set, the
        /// collapse tick does nothing and mouse moves draw the drag frame.
        /// </summary>
        protected bool dragging;
        /// <summary>
        /// Screen rectangle of the reversible drag frame last drawn; DrawDragFrame uses it both to
        /// draw the frame and to erase it.
        /// </summary>
        protected Rectangle dragRect;
        private Rectangle _buttonsRect;
        /// <summary>
        /// Set to the primary screen's width in pixels and used only to derive the slide step in
        /// Fill.
        /// </summary>
        protected int width;
        private int _fill;

        private bool _pinned;
        private bool _expanded;
        private bool _vertical;
        private bool _over;

        /// <summary>
        /// One-second timer that checks whether the mouse has left the strip; the two timers below
        /// tick every 8 ms to move POut one step.
        /// </summary>
        protected Timer collapseTimer;
        protected Timer slideInTimer;
        protected Timer slideOutTimer;

        private Pen _p;
        private LinearGradientBrush _b;
        private StringFormat _strFormat;
        #endregion

        #region Objects
        protected DockablePanelBase poutPanel;
        private Button _button;
        private Panel _bar;
        #endregion

        #region Settings
        private int _inset;
        private int _spacing;
        private int _firstTop;
        private Color _borderColor;
        private Color _shadowColor;
        private int _minWidth;
        private int _maxWidth;
        private Color _hoverColor;
        private Color _backgroundColor;
        private float _opacity;
        private float _gradientStop;
        private bool _autoHide;
        private Color _gradientStart;
        private Color _gradientEnd;
        private float _shade;
        private Color _textColor;
        private Color _frameColor;
        private ImageList _imageList;
        private int _expandedImageIndex;
        private int _collapsedImageIndex;
        #endregion
        #endregion

        #region Internals
        public Panel Bar
        {
            get { return _bar; }
        }

        public Panel POut
        {
            get { return poutPanel; }
        }

        protected Button Button
        {
            get { return _button; }
        }

        public bool Pinned
        {
            get { return _pinned; }
            set { _pinned = value; }
        }

        protected bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; }
        }

        public bool Vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        /// <summary>
        /// Each change repaints POut and the pin button, so UpdateImage picks the hover image on
        /// the next paint.
        /// </summary>
        protected bool Highlighted
        {
            get { return _over; }
            set 
            { 
                _over = value;
                POut.Invalidate();
                Button.Invalidate();
            }
        }

        /// <summary>
        /// Slide step per timer tick, 2% of the screen width rounded down; a 1920-pixel screen
        /// gives (int)38.4 = 38 pixels. The getter also stores the value in _fill.
        /// </summary>
        protected int Fill
        {
            get { return (_fill = (int)(width * 0.02)); }
        }

        protected virtual Rectangle BodyBounds
        {
            get { return bodyBounds; }
        }

        protected Rectangle ThumbBounds
        {
            get { return _buttonsRect; }
            set { _buttonsRect = value; }
        }

        protected virtual Rectangle GripBounds 
        {
            get { return gripBounds; }
            set { gripBounds = value; }
        }

        /// <summary>
        /// Created on first use with the BorderColor of that moment; SlideTabStrip sets its colour
        /// again before each draw.
        /// </summary>
        protected Pen BorderPen
        {
            get 
            {
                if (_p == null)
                {
                    _p = new Pen(BorderColor);
                }

                return _p;
            }
            set { _p = value; }
        }

        /// <summary>
        /// Built on first use over BodyBounds, from HoverColor to BackgroundColor, with Opacity
        /// passed as the gradient angle in degrees. The blend shows HoverColor at the start,
        /// reaches BackgroundColor at GradientStop and holds it to the end; with the default 0.8,
        /// the last 20% of the band is flat BackgroundColor.
        /// </summary>
        protected LinearGradientBrush GradientBrush 
        {
            get
            {
                if (_b == null)
                {
                    _b = new LinearGradientBrush(this.BodyBounds, HoverColor, BackgroundColor, Opacity);

                    Blend blend = new Blend();
                    blend.Factors = new float[] { 0, 1, 1 };
                    blend.Positions = new float[] { 0, GradientStop, 1 };
                    _b.Blend = blend;
                }

                return _b;
            }
            set 
            {
                // Only null is taken: it disposes the cached brush so the next get rebuilds it
                // with the current bounds and colours. A non-null value is ignored.
                if (_b != null && value == null)
                {
                    _b.Dispose();
                    _b = value;
                }
            }
        }

        /// <summary>
        /// Lazily built format for the title: vertically centred, left-aligned, on one line, and
        /// cut with an ellipsis when too long.
        /// </summary>
        protected StringFormat TextFormat
        {
            get 
            {
                if (_strFormat == null)
                {
                    _strFormat = new StringFormat();
                    _strFormat.LineAlignment = StringAlignment.Center;
                    _strFormat.Alignment = StringAlignment.Near;
                    _strFormat.Trimming = StringTrimming.EllipsisCharacter;
                    _strFormat.FormatFlags = StringFormatFlags.NoWrap;
                }

                return _strFormat;
            }
            set { _strFormat = value; }
        }
        #endregion

        #region Constructors
        public TabStrip()
        {
            this.collapseTimer = new Timer();
            this.slideInTimer = new Timer();
            this.slideOutTimer = new Timer();

            this._margin = new Padding(3);
            this._inset = 25;
            this._spacing = 5;
            this._firstTop = 2;

            this._borderColor = Color.LightSlateGray;
            this._shadowColor = Color.FromArgb(128, Color.LightSlateGray);

            this._minWidth = 75;
            this._maxWidth = 150;
            this._hoverColor = Color.Silver;
            this._backgroundColor = Color.White;
            this._gradientStop = 0.8f;
            this._autoHide = true;
            this._gradientStart = Color.Silver;
            this._gradientEnd = Color.White;
            this._textColor = Color.Black;
            this._frameColor = Color.LightSlateGray;

            this._expandedImageIndex = -1;
            this._collapsedImageIndex = -1;

            this.InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Created after InitializeComponent because the collection is built from this strip,
            // and POut and Button must exist before the handlers below attach to them.
            this._poc = new DockPageCollection(this);
            this.width = Screen.PrimaryScreen.Bounds.Width;

            this.collapseTimer.Tick += this.OnTimerTick;
            this.slideOutTimer.Tick += this.OnTimerHideTick;
            this.slideInTimer.Tick += this.OnTimerShowTick;

            this.collapseTimer.Interval = 1000;
            // One 8 ms interval for both directions, so the slide speed depends only on Fill.
            this.slideInTimer.Interval = this.slideOutTimer.Interval = 8;

            this.POut.Resize += this.OnPoutResize;
            this.POut.MouseDown += this.OnPoutMouseDown;
            this.POut.MouseUp += this.OnPoutMouseUp;
            this.POut.MouseLeave += this.OnPoutMouseLeave;
            this.POut.Paint += this.OnPoutPaint;
            this.POut.Layout += this.OnPoutLayout;

            this.Button.Click += this.OnButtonClick;
            this.Button.MouseEnter += this.OnButtonMouseEnter;
            this.Button.MouseLeave += this.OnButtonMouseLeave;
            this.Button.Paint += this.OnButtonPaint;
            // Button.MouseEnter has two handlers: one sets the hover state, the other restarts the
            // collapse countdown.
            this.Button.MouseEnter += this.OnMouseEnter;
        }
        #endregion

        #region Events
        #region Drawing
        /// <summary>
        /// Stopping and then starting restarts the one-second countdown, so the tick comes a full
        /// second after the mouse last entered the button.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (!this.Expanded)
            {
                collapseTimer.Stop();
                collapseTimer.Start();
            }
        }

        private void OnButtonPaint(object sender, PaintEventArgs e)
        {
            // The Bar's tab buttons are laid out again on each paint of the pin button.
            this.LayoutSections();
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // The pin button only flips Vertical; layout code reads that flag to decide whether
            // Content leaves room for POut and whether the strip collapses on its own.
            this.Vertical = !this.Vertical;
            this.POut.Invalidate();
            this.UpdateLayout();
            this.OnSelectionChanged();
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            this.Highlighted = false;
        }

        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            this.Highlighted = true;
            this.Button.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void OnPoutMouseLeave(object sender, EventArgs e)
        {
            this.collapseTimer.Stop();
            this.collapseTimer.Start();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region Animation
        private void OnTimerTick(object sender, EventArgs e)
        {
            // No collapse while Vertical, while Expanded, or during a grip drag.
            if (this.Vertical || this.Expanded || this.dragging)
                return;

            bool _isOnControl = false;

            Point mouse = Control.MousePosition;
            // POut.Location is in this control's client coordinates, so it is turned into screen
            // coordinates before it is compared with the screen mouse position.
            Rectangle pOutRect = new Rectangle(this.PointToScreen(this.POut.Location), this.POut.Size);

            if (pOutRect.Contains(mouse))
            {
                _isOnControl = true;
            }

            if (!_isOnControl)
            {
                // With no pages there is no header to test, and the strip collapses.
                if (this.PinHandler.Count > 0)
                {
                    // The selected page's header lives in the Bar, so its location is converted
                    // through the Bar's coordinates.
                    TabPage thItem = this.PinHandler[this.selectedIndex];
                    pOutRect = new Rectangle(this.Bar.PointToScreen(thItem.Header.Location), thItem.Header.Size);
                }

                if (pOutRect.Contains(mouse))
                {
                    _isOnControl = true;
                }

                if (!_isOnControl)
                {
                    // The mouse is over neither POut nor the selected header, so motion starts at
                    // once instead of waiting for another tick.
                    BeginCollapse();
                }
            }
        }
        #endregion

        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Layout runs before ApplyExpanded so that the subclass places the bar and POut from
            // the loaded size first.
            this.UpdateLayout();

            if (!this.DesignMode && !this.Vertical)
            {
                this.ApplyExpanded();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.UpdateLayout();

            //reset the cache
            this.GradientBrush = null;
            //repaint
            this.POut.Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.Cursor = System.Windows.Forms.Cursors.Default;

            // Any mouse move over the strip's own surface, outside its child panels, starts motion
            // at once unless Vertical is set.
            if (!this.Vertical)
                BeginCollapse();
        }

        /// <summary>
        /// Empty hooks in the base class; without a subclass that overrides them the strip never
        /// places its panels or moves POut.
        /// </summary>
        protected virtual void UpdateLayout()
        {

        }

        protected virtual void LayoutSections()
        {
        }

        protected virtual int SectionHeight(DockTabButton h)
        {
            return 0;
        }

        protected virtual void EndDrag(Point p)
        {
            // Releases the mouse capture and ends the drag; overrides call this first and then
            // apply the new size.
            Capture = dragging = false;
        }
        #endregion

        #region Functions
        public void LayoutTabs()
        {
            // Pages are placed below the body band, and also below the grip band when not Pinned,
            // inside the strip's own Margin. For example, with POut at 150x400, a body height of
            // 25 and Margin 3, a pinned page goes to (3, 28) with size 144x369.
            if (PinHandler == null) return;
            this.LayoutSections();

            foreach (TabPage pOut in PinHandler)
            {
                if (Pinned)
                {
                    pOut.Location = new Point(Margin.Left, this.BodyBounds.Height + Margin.Top);
                    pOut.Size = new Size(POut.Width - Margin.Horizontal, POut.Height - this.BodyBounds.Height - Margin.Vertical);
                }
                else
                {
                    pOut.Location = new Point(Margin.Left, this.GripBounds.Height + this.BodyBounds.Height + Margin.Top);
                    pOut.Size = new Size(POut.Width - Margin.Horizontal, POut.Height - this.GripBounds.Height - this.BodyBounds.Height - Margin.Vertical);
                }
            }
        }

        public void SelectTabAt(int index)
        {
            // Out-of-range indexes are ignored; with no pages Count - 1 is -1, so every index is
            // ignored.
            if (index < 0 || index > PinHandler.Count -1) return;

            TabPage p = this.PinHandler[index];
            this.SelectTab(p);
        }

        public void SelectTab(TabPage p)
        {
            // The chosen page is raised and is the only one left enabled, so other pages stacked
            // at the same place cannot take input.
            p.BringToFront();
            selectedIndex = PinHandler.IndexOf(p);
            this.Text = p.Title;

            this.POut.Invalidate(this.BodyBounds);

            // Changing page while Expanded starts the slide-out timer.
            if (Expanded) this.BeginSlideOut();

            foreach (TabPage pIn in PinHandler)
            {
                pIn.Enabled = pIn == p;
            }
        }

        public void TogglePin()
        {
            // Same as clicking the pin button; the handler uses neither argument, so nulls are
            // passed.
            this.OnButtonClick(null, null);
        }

        public void Expand()
        {
            this.ApplyExpanded();
        }

        /// <summary>
        /// Reversible drawing inverts the screen pixels, so a second call with the same dragRect
        /// erases the frame; callers draw once to erase the old frame and again after moving
        /// dragRect.
        /// </summary>
        protected void DrawDragFrame()
        {
            ControlPaint.FillReversibleRectangle(dragRect, this.ShadowColor);
            ControlPaint.DrawReversibleFrame(dragRect, this.ShadowColor, FrameStyle.Dashed);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Picks the pin button image by state: ExpandedImageIndex when Vertical,
        /// CollapsedImageIndex otherwise, plus one while hovered. With the default -1 no image is
        /// set until hover, when index 0 is used; an index outside the list leaves the button's
        /// current image.
        /// </summary>
        protected virtual void UpdateImage(Graphics e)
        {
            if (this.Images == null || this.Images.Images.Count == 0) return;

            int indexImage;

            if (_vertical)
            {
                indexImage = (_over) ? this.ExpandedImageIndex + 1 : this.ExpandedImageIndex;
            }
            else 
            {
                indexImage = (_over) ? this.CollapsedImageIndex + 1 : this.CollapsedImageIndex;
            }

            if (indexImage >= 0 && indexImage < this.Images.Images.Count)
            {
                this.Button.ImageList = this.Images;
                this.Button.ImageIndex = indexImage;
            }
        }

        private void OnPoutPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            this.UpdateImage(e.Graphics);
            
            //draw back
            e.Graphics.FillRectangle(this.GradientBrush, this.BodyBounds);

            //see if have any item and if the icon have an image than draw the icon
            if (this.PinHandler.Count > 0)
            {
                // Needs selectedIndex to point into the collection; SelectTab keeps it up to date.
                TabPage header = this.PinHandler[this.selectedIndex];

                if (header.Icon != null)
                {
                    // The icon is drawn at the Bar's x position and centred in a band Inset pixels
                    // tall; an Inset of 25 and a 16-pixel icon give a top offset of 9 / 2 = 4.
                    e.Graphics.DrawImage(header.Icon, this.Bar.Left, this.BodyBounds.Top + (this.Inset - header.Icon.Height) / 2);
                    this.ThumbBounds = new Rectangle(header.Icon.Width + 3, this.BodyBounds.Top + 1, this.Button.Left - header.Icon.Width + 3, this.BodyBounds.Height);
                }
                else
                {
                    // Without an icon the title area starts 3 pixels in and ends at the pin
                    // button's left edge.
                    this.ThumbBounds = new Rectangle(3, this.BodyBounds.Top + 1, this.Button.Left - 3, this.BodyBounds.Height);
                }
            }

            //draw the title
            e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, this.ThumbBounds, TextFormat);
        }
        #endregion

        #region Events
        public event EventHandler SelectionChanged;

        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler PinChanged;

        /// <summary>
        /// Public so that subclasses and outside code can raise it; SlideTabStrip raises it after a
        /// drag has resized POut.
        /// </summary>
        public virtual void OnPinChanged()
        {
            if (PinChanged != null)
            {
                PinChanged(this, EventArgs.Empty);
            }
        }

        private void OnPoutResize(object sender, EventArgs e)
        {
        }

        private void OnPoutLayout(object sender, LayoutEventArgs e)
        {
            // Each layout pass of POut places the pages and then the pin button, both from the
            // current BodyBounds.
            this.LayoutTabs();
            this.LayoutPinButton();
        }
        #endregion

        #region Operations

        protected virtual void LayoutPinButton()
        {
            // Right-aligned 5 pixels inside the body and centred in its height; a 149x25 body and
            // a 28x28 button give x = 149 - 28 - 5 = 116 and y = (25 - 28) / 2 = -1, since integer
            // division truncates.
            this._button.Location = new Point(this.BodyBounds.Width - this._button.Width - 5, this.BodyBounds.Top + (this.BodyBounds.Height - this._button.Height) / 2);
        }

        protected virtual void BeginSlideOut()
        {
            slideOutTimer.Start();
        }

        protected virtual void BeginCollapse()
        {
            // Stops the countdown so it does not tick during the motion; StepSlideIn stops the
            // slide timer when POut arrives.
            collapseTimer.Stop();
            slideInTimer.Start();
        }

        protected virtual void ApplyExpanded()
        {

        }

        protected virtual void StepSlideIn()
        {

        }

        protected virtual void StepSlideOut()
        {

        }

        private void OnTimerShowTick(object sender, EventArgs e)
        {
            StepSlideIn();
        }

        private void OnTimerHideTick(object sender, EventArgs e)
        {
            StepSlideOut();
        }
        #endregion

        #region Mouse
        private void OnPoutMouseDown(object sender, MouseEventArgs e)
        {
            // A drag can start only while not Expanded, with the left button, inside GripBounds;
            // dragRect starts empty, so the first erase in a mouse move draws nothing.
            if (!this.Expanded && (e.Button == MouseButtons.Left))
            {
                if (this.GripBounds.Contains(e.X, e.Y))
                {
                    this.dragRect = Rectangle.Empty;
                    this.dragging = true;
                }
            }
        }

        private void OnPoutMouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && dragging)
            {
                // Erases the last frame drawn during the move before the new size is applied.
                this.DrawDragFrame();
                this.EndDrag(new Point(e.X, e.Y));
            }

            // Cleared on any button release, even one that did not end a drag.
            this.dragging = false;
        }
        #endregion

        #region Disposal
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A timer left running would tick on a control that has already been disposed.
            if (disposing)
            {
                // A timer left running would tick on the disposed strip.
                collapseTimer.Dispose();
                slideInTimer.Dispose();
                slideOutTimer.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Generated
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this._bar = new Panel();
            this.poutPanel = new DockablePanelBase();
            this._button = new Button();
            this.poutPanel.SuspendLayout();
            this.SuspendLayout();

            this._bar.BackColor = System.Drawing.Color.Gainsboro;
            this._bar.Location = new System.Drawing.Point(3, 45);
            this._bar.Name = "_bar";
            this._bar.Size = new System.Drawing.Size(25, 25);
            this._bar.TabIndex = 0;

            this.poutPanel.Controls.Add(this._button);
            this.poutPanel.Location = new System.Drawing.Point(29, 57);
            this.poutPanel.Name = "_poutPanel";
            this.poutPanel.Size = new System.Drawing.Size(100, 100);
            this.poutPanel.TabIndex = 1;

            this._button.BackColor = System.Drawing.Color.Transparent;
            this._button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this._button.FlatAppearance.BorderSize = 0;
            this._button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button.ForeColor = System.Drawing.Color.Transparent;
            this._button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._button.Location = new System.Drawing.Point(63, 9);
            this._button.Name = "_btnPin";
            this._button.Size = new System.Drawing.Size(28, 28);
            this._button.TabIndex = 0;
            this._button.UseVisualStyleBackColor = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._bar);
            this.Controls.Add(this.poutPanel);
            this.Name = "syriLiaCtrlBase";
            this.Size = new System.Drawing.Size(144, 236);
            this.poutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Optional panel that the subclass's layout places at the left and sizes next to POut and
        /// the Bar; it stays null unless assigned.
        /// </summary>
        public Panel Content
        {
            get { return _pPanel; }
            set { _pPanel = value; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public Color ShadowColor
        {
            get { return _shadowColor; }
            set { _shadowColor = value; }
        }

        public DockPageCollection PinHandler
        {
            get{ return this._poc; }
            set{ this._poc = value; }
        }

        /// <summary>
        /// Hides Control.Margin with a separate field that starts at 3 on each side; only
        /// LayoutTabs reads it.
        /// </summary>
        public new Padding Margin
        {
            get { return _margin; }
            set{ _margin = value; }
        }

        public int Inset
        {
            get { return _inset; }
            set { _inset = value; }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; }
        }

        public int MaxWidth
        {
            get { return _maxWidth; }
            set { _maxWidth = value; }
        }

        public Color HeaderColor
        {
            // Maps straight to POut's background colour; nothing is stored in the strip.
            get { return POut.BackColor; }
            set { POut.BackColor = value; }
        }

        public Color HoverColor
        {
            get { return _hoverColor; }
            set { _hoverColor = value; }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        public float Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                // Both of these setters clear the cached brush, so the next paint rebuilds the
                // gradient with the new value.
                GradientBrush = null;
            }
        }

        public float GradientStop
        {
            get { return _gradientStop; }
            set
            {
                _gradientStop = value;
                GradientBrush = null;
            }
        }

        public bool AutoHide
        {
            get { return _autoHide; }
            set { _autoHide = value; }
        }

        /// <summary>
        /// Pinned picks the axis: POut's width when Pinned, its height otherwise; PinSize below
        /// does the same for the Bar.
        /// </summary>
        public int BarWidth
        {
            get
            {
                if (Pinned) return POut.Width;
                else return POut.Height;
            }
            set
            {
                if (Pinned)
                {
                    POut.Width = value;
                    return;
                }

                POut.Height = value;
            }
        }

        public int PinSize
        {
            get
            {
                if (Pinned) return Bar.Width;
                else return Bar.Height;
            }
            set
            {
                if (Pinned)
                {
                    Bar.Width = value;
                    return;
                }

                Bar.Height = value;
            }
        }

        public int FirstTop
        {
            get { return _firstTop; }
            set { _firstTop = value; }
        }

        public int Spacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }

        public Color PinBackColor
        {
            get { return _bar.BackColor; }
            set { _bar.BackColor = value; }
        }

        public Color GradientStart
        {
            get { return _gradientStart; }
            set { _gradientStart = value; }
        }

        public Color GradientEnd
        {
            get { return _gradientEnd; }
            set { _gradientEnd = value; }
        }

        public float Shade
        {
            get { return _shade; }
            set
            {
                _shade = value;
                _bar.Invalidate();
            }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                _bar.Invalidate();
            }
        }

        public Color FrameColor
        {
            get { return _frameColor; }
            set
            {
                _frameColor = value;
                _bar.Invalidate();
            }
        }

        public ImageList Images
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        public int ExpandedImageIndex
        {
            get { return _expandedImageIndex; }
            set { _expandedImageIndex = value; }
        }

        public int CollapsedImageIndex
        {
            get { return _collapsedImageIndex; }
            set { _collapsedImageIndex = value; }
        }
        #endregion
    }

    /// <summary>
    /// Strip docked on the right: the Bar sits at the right edge and POut moves horizontally
    /// between the Bar's left edge and the position just left of the Bar.
    /// </summary>
    public class SlideTabStrip : TabStrip
    {
        #region Variables
        private IContainer components;
        #endregion

        #region Drawing
        protected override Rectangle BodyBounds
        {
            get
            {
                // Recomputed on each access as the band along the top of POut, Inset pixels tall
                // and one pixel narrower than POut, and stored back into the base field.
                bodyBounds = new Rectangle(0, 0, this.POut.Width - 1, this.Inset);
                return bodyBounds;
            }
        }

        protected override Rectangle GripBounds
        {
            // A 4-pixel strip along POut's left edge; a press there starts a width drag.
            get { return new Rectangle(0, 0, 4, this.Height); }
        }
        #endregion

        #region Constructors
        public SlideTabStrip()
        {
            this.InitializeComponent();
            // Pinned makes PinSize and BarWidth use widths, which suits a bar standing upright on
            // the right edge.
            this.Pinned = true;

            // Added after the base class's own paint handler, so the border line is drawn over the
            // gradient and the title.
            this.POut.Paint += this.OnPoutPaint;
            this.POut.MouseMove += this.OnPoutMouseMove;
        }
        #endregion

        #region Overrides
        protected override void UpdateLayout()
        {
            base.UpdateLayout();

            // With Width 300, a 25-pixel Bar and a 150-pixel POut, the Bar goes to x = 275, and
            // POut goes to 275 when Expanded or to 300 - 25 - 150 = 125 otherwise.
            this.Bar.Location = new Point(this.Width - this.PinSize, 0);
            this.Bar.Size = new Size(this.Bar.Width, this.Height);
            this.POut.Location = new Point(this.Expanded ? this.Bar.Left : this.Width - this.Bar.Width - this.POut.Width, 0);
            this.POut.Size = new Size(this.POut.Width, this.Height);

            if (this.Content != null)
            {
                this.Content.Location = new Point(0, 0);
                // Content fills the left side: 300 - 150 - 25 = 125 wide when Vertical leaves room
                // for POut, otherwise 275 up to the Bar.
                this.Content.Size = new Size(this.Vertical ? this.Width - this.POut.Width - this.Bar.Width : this.Width - this.Bar.Width, this.Height);
            }
        }

        protected override void LayoutSections()
        {
            // Tab buttons are stacked from FirstTop down with Spacing between them; buttons 60 and
            // 80 tall with the defaults 2 and 5 go to y = 2 and y = 67, and other controls in the
            // Bar are skipped.
            int y = this.FirstTop;
            
            foreach (Control c in this.Bar.Controls)
            {
                if (c is DockTabButton)
                {
                    c.Location = new Point(0, y);
                    c.Size = new Size(this.PinSize, (c as DockTabButton).GetPreferredExtent());
                    y += c.Height + this.Spacing;
                }
            }
        }

        private void OnPoutPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.AutoHide)
            {
                this.BorderPen.Color = this.BorderColor;
                // POut.Bottom is in parent coordinates, but POut sits at y = 0 here, so the line
                // covers its full height.
                e.Graphics.DrawLine(this.BorderPen, 0, 0, 0, this.POut.Bottom);
            }
        }

        protected override void ApplyExpanded()
        {
            this.Expanded = true;
            // Puts POut straight at the Bar's left edge, Width - Bar.Width, without animation;
            // OnLoad calls this.
            this.POut.Location = new Point(this.Width - this.Bar.Width, 0);
        }

        protected override void StepSlideIn()
        {
            // Moves right by Fill each tick and clamps to Bar.Left in the same tick it is passed;
            // from 125 towards 275 with a step of 38 the ticks give 163, 201, 239, then 277
            // clamped to 275.
            if (this.POut.Left < this.Bar.Left)
            {
                this.POut.Location = new Point(this.POut.Location.X + this.Fill, this.POut.Location.Y);
            }

            if (this.POut.Left >= this.Bar.Left)
            {
                this.POut.Location = new Point(this.Bar.Left, 0);
                slideInTimer.Stop();
                // Expanded is set only on arrival, so the collapse tick keeps running while the
                // motion is under way.
                this.Expanded = true;
            }
        }

        protected override void StepSlideOut()
        {
            Point pPos = this.POut.Location;

            // The mirror of StepSlideIn: POut moves left by Fill until its right edge meets the
            // Bar at Bar.Left - POut.Width, and is clamped there.
            if (pPos.X > this.Bar.Left - this.POut.Width)
            {
                this.POut.Location = new Point(this.POut.Location.X - this.Fill, 0);
            }

            if (this.POut.Location.X <= this.Bar.Left - this.POut.Width)
            {
                this.POut.Location = new Point(this.Bar.Left - this.POut.Width, 0);
                this.slideOutTimer.Stop();
                // On arrival the collapse countdown starts again, so the strip checks the mouse
                // one second later.
                this.collapseTimer.Start();
                this.Expanded = false;
            }
        }
        #endregion

        #region Events
        private void OnPoutMouseMove(object sender, MouseEventArgs e)
        {
            if ((!Expanded && this.GripBounds.Contains(e.X, e.Y)) || dragging)
            {
                // The split cursor shows over the grip while not Expanded and stays for the whole
                // drag, even once the mouse leaves the grip.
                this.Cursor = this.POut.Cursor = System.Windows.Forms.Cursors.VSplit;
            }
            else
            {
                this.Cursor = this.POut.Cursor = System.Windows.Forms.Cursors.Default;
            }

            // The frame moves only while the new width POut.Width - e.X stays strictly between
            // MinWidth and MaxWidth; for a 150-pixel POut with limits 75 and 150, e.X must be from
            // 1 to 74.
            if (dragging && e.X < POut.Width - MinWidth && e.X > POut.Width - MaxWidth)
            {
                this.DrawDragFrame();

                Point pnoutBounds = this.Parent.PointToScreen(this.Location);
                Point ctrlBounds = this.POut.PointToScreen(new Point(e.X, e.Y));

                // A 3-pixel vertical line in screen coordinates at the mouse's x position,
                // spanning the strip from its top; the strip must have a Parent here.
                dragRect = new Rectangle(ctrlBounds.X, pnoutBounds.Y, 3, this.Size.Height);
                this.DrawDragFrame();
            }
        }

        protected override void EndDrag(Point p)
        {
            base.EndDrag(p);

            // p is relative to POut, so dragging left of its edge gives a negative X and a wider
            // panel; with a 150-pixel POut, X = 40 gives 110, X = -30 gives 180, which is limited
            // to 150, and X = 100 gives 50, which is raised to 75.
            int tPosX = this.POut.Width - p.X;

            this.POut.Width = Math.Min(this.MaxWidth, tPosX);
            this.POut.Width = Math.Max(this.MinWidth, this.POut.Width);

            // Listeners are told of the new width before layout moves the Bar, POut and Content to
            // fit it.
            this.OnPinChanged();
            this.UpdateLayout();
            //reset the cache
            base.GradientBrush = null;
            //repaint
            this.Refresh();
        }
        #endregion

        #region Disposal
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Generated
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
