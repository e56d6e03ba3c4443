/*
 * Shows a borderless form whose right and bottom edges carry a soft drop shadow. When the form
 * loads, Render grows it by the shadow depth and copies the screen pixels under the new right and
 * bottom strips into two bitmaps. OnPaint draws those bitmaps back so the strips look see-through,
 * then fills a rounded path, offset down and right by the depth, with a gradient that fades from
 * the shadow colour to transparent. MainPanel covers the rest of the form from the top left and
 * hides the part of the shadow under it. The path, its rectangle and the brush are built on first
 * use and then kept, so set depth and colour before the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ColorCycling;

namespace ShadowDialogs
{
    /// <summary>
    /// Borderless form that paints a drop shadow behind its content.
    /// </summary>
    public class ShadowForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Panel MainPanel;
        /// <summary>
        /// Screen snapshot of the strip along the right edge, _depth wide and as tall as the client
        /// area; Render fills it and OnPaint draws it.
        /// </summary>
        private Bitmap imgRight;
        /// <summary>
        /// Screen snapshot of the strip along the bottom edge, as wide as the client area and
        /// _depth tall.
        /// </summary>
        private Bitmap imgBottom;
        /// <summary>
        /// Cached shadow path, content rectangle and brush; each is built once by its property and
        /// reused on every paint.
        /// </summary>
        private GraphicsPath _sr;
        private Rectangle _cr;
        private PathGradientBrush _br;

        #region "Dispose"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Designer"
        private void InitializeComponent()
        {
            this.MainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.MainPanel.Name = "_panelMain";
            this.MainPanel.Size = new System.Drawing.Size(270, 240);
            this.MainPanel.TabIndex = 0;
            // 
            // ShadowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.Controls.Add(this.MainPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wdShadowedForm";
            this.ShowInTaskbar = false;
            this.Text = "wdShadowedForm";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Shadow depth in pixels: the width of the right and bottom strips and the offset of the
        /// shadow path from the top left.
        /// </summary>
        private int _depth = 12;
        private Color _shadowBase = Color.Black;


        public ShadowForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // All painting, background included, happens during WM_PAINT and is double-buffered,
            // so the strips and shadow appear in one pass without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            FormBorderStyle = FormBorderStyle.None;
            Text = "";
            // The panel covers most of the form, so clicks on it must close the form just as
            // clicks on the form do.
            MainPanel.Click += new EventHandler(MainPanel_Click);
        }


        /// <summary>
        /// Gets the depth of the shadow in pixels.
        /// </summary>
        public int ShadowSize
        {
            get { return _depth; }
        }

        /// <summary>
        /// Sets the depth of the shadow in pixels.
        /// </summary>
        public void SetShadowSize(int size)
        {
            // Only stores the value; Render reads it at load, and ContentRegion and ShadowBrush
            // read it once and cache the result, so set it before the form loads.
            _depth = size;
        }


        /// <summary>
        /// Gets the base colour of the shadow.
        /// </summary>
        public Color ShadowColor
        {
            get { return _shadowBase; }
        }

        /// <summary>
        /// Sets the base colour of the shadow.
        /// </summary>
        public void SetShadowColor(Color color)
        {
            // Read only when ShadowBrush first builds the brush, so it takes effect only if set
            // before the first paint.
            _shadowBase = color;
        }


        /// <summary>
        /// Rounded path covering the shadow area.
        /// </summary>
        private GraphicsPath ShadowRegion
        {
            get
            {
                // Built on first access from ContentRegion; every later read returns the same
                // path.
                if (_sr == null)
                    _sr = GetShadowRegion();
                return _sr;
            }
            set
            {
                // Assigning null disposes the cached path; any other value is ignored.
                if (value == null)
                    if (_sr != null)
                        _sr.Dispose();
            }
        }


        /// <summary>
        ///Returns the rectangle where the shadow should be.
        /// </summary>
        private Rectangle ContentRegion
        {
            get
            {
                // Computed once, while _cr is still empty: the client area shifted right and down
                // by _depth and shrunk to match. A 300 by 200 client area with depth 12 gives (12,
                // 12, 287, 187).
                if (_cr == Rectangle.Empty)
                    _cr = new Rectangle(_depth, _depth,
                        ClientSize.Width - _depth - 1,
                        ClientSize.Height - _depth - 1);
                return _cr;
            }
        }


        /// <summary>
        /// Gradient brush used to fill the shadow.
        /// </summary>
        private PathGradientBrush ShadowBrush
        {
            get
            {
                if (_br == null)
                {
                    // The centre colour fills a copy of the path scaled by this factor, and the
                    // fade runs from there to the edge; a deeper shadow gets a smaller core. Depth
                    // 12 and width 287 give 0.95 - 24/287, about 0.866.
                    float adjust = 0.95f - ((_depth * 2f) / ContentRegion.Width);
                    _br = new PathGradientBrush(ShadowRegion);
                    // Centre of the content rectangle in client coordinates; integer division
                    // drops halves, so width 287 gives 143 + 12 = 155.
                    _br.CenterPoint = (PointF)new Point(ContentRegion.Width / 2 + _depth, ContentRegion.Height / 2 + _depth);
                    _br.CenterColor = _shadowBase;
                    _br.FocusScales = new PointF(adjust, adjust);
                    // A single surround colour applies to the whole boundary, so the shadow fades
                    // to transparent evenly at every edge.
                    _br.SurroundColors = new Color[] { Color.Transparent };
                }
                return _br;
            }
            set
            {
                if (value == null)
                    if (_br != null)
                        _br.Dispose();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The Load event comes before the form is first shown, so the screen copy does not
            // include the form itself. Render also grows the form, and the panel is then sized to
            // leave the new strips uncovered.
            Render();
            MainPanel.Size = new Size(Width - _depth, Height - _depth);
        }


        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Close();
        }


        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape and Enter close the form; returning true marks the key as handled.
            if (keyData == Keys.Escape || keyData == Keys.Return)
            {
                Close();
                return true;
            }
            else
                return base.ProcessDialogKey(keyData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Right strip: the last _depth columns of the client area, drawn from the whole right
            // snapshot.
            Rectangle _rect = ClientRectangle;
            _rect.X = _rect.Width - _depth;
            _rect.Width = _depth;
            e.Graphics.DrawImage(imgRight, _rect, 0, 0, _depth, ClientSize.Height, GraphicsUnit.Pixel);
            _rect = ClientRectangle;
            // Bottom strip: the last _depth rows, drawn from the bottom snapshot.
            _rect.Y = ClientSize.Height - _depth;
            _rect.Height = _depth;
            e.Graphics.DrawImage(imgBottom, _rect, 0, 0, ClientSize.Width, _depth, GraphicsUnit.Pixel);
            // The shadow is filled last, over both snapshots, so it blends on top of the captured
            // background.
            e.Graphics.FillPath(ShadowBrush, ShadowRegion);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // At run time OnLoad sizes the panel; this keeps the panel in step with the form only
            // in the designer.
            if (DesignMode)
            {
                MainPanel.Size = new Size(Width - _depth, Height - _depth);
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Private Methods
        private void MainPanel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Render()
        {
            // The form grows first, so the ClientSize values below already include the strips; a
            // borderless form's client area equals its size.
            Size = new Size(Size.Width + _depth, Size.Height + _depth);
            // A zero window handle gives a device context for the whole screen; it is released
            // after both copies.
            IntPtr _desktopHDD = NativeMethods.GetDC(IntPtr.Zero);
            imgRight = new Bitmap(_depth, ClientSize.Height);
            Graphics _g = Graphics.FromImage(imgRight);
            IntPtr _destDC = _g.GetHdc();
            // Copies the screen area the right strip will cover: starting at column Location.X +
            // ClientSize.Width - _depth and at row Location.Y, across the full client height.
            NativeMethods.BitBlt(_destDC, 0, 0, _depth, ClientSize.Height, _desktopHDD, Location.X + ClientSize.Width - _depth, Location.Y, NativeMethods.SrcCopy);
            _g.ReleaseHdc(_destDC);
            _g.Dispose();
            imgBottom = new Bitmap(ClientSize.Width, _depth);
            _g = Graphics.FromImage(imgBottom);
            _destDC = _g.GetHdc();
            // Copies the area under the bottom strip: the full client width, starting at row
            // Location.Y + ClientSize.Height - _depth.
            NativeMethods.BitBlt(_destDC, 0, 0, ClientSize.Width, _depth, _desktopHDD, Location.X, Location.Y + ClientSize.Height - _depth, NativeMethods.SrcCopy);
            _g.ReleaseHdc(_destDC);
            _g.Dispose();
            NativeMethods.ReleaseDC(IntPtr.Zero, _desktopHDD);
        }

        private GraphicsPath GetShadowRegion()
        {
            _sr = new GraphicsPath();
            // Radius 6; the builder also insets the rectangle by one pixel on each side.
            _sr = RoundedPathBuilder.CreateRoundedPathFromRectangle(ContentRegion, 6);
            return _sr;
        }

        #region "NativeMethods"
        private class NativeMethods
        {
            /// <summary>
            /// Raster operation that copies source pixels unchanged.
            /// </summary>
            internal const int SrcCopy = 0xCC0020;

            [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
            public static extern IntPtr GetDC(IntPtr hWnd);

            [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true)]
            public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            [System.Runtime.InteropServices.DllImport("gdi32")]
            public static extern int BitBlt(IntPtr DeshDC, int Deshx, int DeshY, int DeshW, int DeshH,
               IntPtr SrcDC, int Srcx, int Srcy, int Rop);
        }
        #endregion
    }
} // ShadowDialogs
