/*
 * A user control that paints an optional gradient header with an image and caption, and routes
 * per-control help text into its owner's info box. Header geometry is recomputed from the client
 * size on every read. The gradient brush is cached and dropped whenever the colors, angle, header
 * height or size change, so the next paint rebuilds it. On load every descendant control gets
 * Enter and MouseMove handlers that look up its integer Tag in HelpTexts and push the matching
 * text through Owner.ShowInfo. Moving over the panel itself clears the text, and Owner must be set
 * before any of this help routing runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Collections ;
using System.Drawing.Drawing2D;

namespace Preferences
{
    [Designer(typeof(GradientPanel.GradientPanelDesigner))]
    public class GradientPanel   : UserControl 
    {
        # region "propes"
        /// <summary>
        /// Setting the angle discards the cached gradient brush and repaints only the header strip;
        /// StartColor and EndColor follow the same pattern.
        /// </summary>
        public float GradientAngle
        {
            get { return this.gradientAngle; }

            set {
                this.gradientAngle = value;
                this.HeaderBrush = null;
                this.Invalidate  (this.HeaderRectangle);
            }
        }
        public Color StartColor
        {
            get { return this.startColor ;  }
            set {
                this.startColor = value;
                this.HeaderBrush = null;
                this.Invalidate (this.HeaderRectangle);
            }
        }
        public Color EndColor
        {
            get { return this.endColor; }
            set {
                this.endColor = value;
                this.HeaderBrush = null;
                this.Invalidate(this.HeaderRectangle);
            }
        }

        /// <summary>
        /// Also decides whether DisplayRectangle reserves the top HeaderHeight pixels for the
        /// header.
        /// </summary>
        public bool ShowHeader 
        {
            get { return this.showHeader; }
            set {
                this.showHeader = value;

            }
        }
        /// <summary>
        /// Changes both the extent of the gradient brush and the layout area that DisplayRectangle
        /// reports to docked children.
        /// </summary>
        public int HeaderHeight
        {
            get { return this.headerHeight; }
            set 
            {
                this.headerHeight = value;
                this.HeaderBrush = null;
                this.Invalidate(this.HeaderRectangle);
              

            }
        }
        /// <summary>
        /// Only the caption text changes, so the cached brush is kept and just the header area is
        /// repainted.
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                this.Invalidate (this.HeaderRectangle);
            }
        }

        /// <summary>
        /// The image's pixel size sets ImageRectangle and therefore where the caption starts.
        /// </summary>
        public Image HeaderImage
        {
            get { return this.headerImage; }
            set
            {
                this.headerImage = value;
            }
        }


        #endregion

        #region "Propeis"
        int headerHeight = 32;
        Rectangle headerRectangle;
        bool showHeader = true;
        string caption;
        Image headerImage;
        Color startColor = Color.WhiteSmoke;
        Color endColor = Color.Silver;
        float gradientAngle = 90f;
        Rectangle imageRectangle;
        Rectangle textRectangle;
        /// <summary>
        /// Assigned by GradientPanelCollection when the page is added; ShowHelp writes through it.
        /// </summary>
        PreferencesControl owner;
        #endregion

        #region "Read Only"
        /// <summary>
        /// Spans the full client width from the top edge and is HeaderHeight pixels high; the
        /// backing field is refreshed on every read.
        /// </summary>
        Rectangle HeaderRectangle
        {
            get { return this.headerRectangle  = new Rectangle (0,0, this.ClientSize .Width , this.HeaderHeight); }
        }
        /// <summary>
        /// Starts 5 pixels right of the image and ends 1 pixel before the header's right edge.
        /// Without an image ImageRectangle.Right is 6, so on a 200-wide panel the caption gets X 11
        /// and width 200 - 6 - 6 = 188.
        /// </summary>
        Rectangle TextRectangle
        {
            get { return this.textRectangle = new Rectangle(this.ImageRectangle.Right + 5, 0, this.HeaderRectangle.Width  - this.ImageRectangle.Right - 6, this.HeaderHeight); }
        }
        Rectangle ImageRectangle
        {
            get
            {
                // Without an image, a 1x1 placeholder at X 5 keeps the caption offset the same.
                Rectangle retorno = new Rectangle(5, 0, 1,1);
                if (this.HeaderImage != null)
                {
                  
                    retorno.Width = this.HeaderImage.Width ;
                    retorno.Height = this.HeaderImage.Height ;
                    // Centers the image vertically: a 16-pixel image in a 32-pixel header gets Y
                    // (32 - 16) / 2 = 8, and an image taller than the header gets a negative Y.
                    retorno.Y = (this.HeaderHeight - this.HeaderImage.Height) / 2;

                }
                return this.imageRectangle = retorno;
            }
        }

        LinearGradientBrush headerBrush = null;
        /// <summary>
        /// Built lazily from the header rectangle current at the first read after a reset. The
        /// setter acts only on null and disposes the current brush, so the next read creates one
        /// that matches the current size, colors and angle.
        /// </summary>
        LinearGradientBrush HeaderBrush
        {
            get
            {
                if (headerBrush == null)
                {
                    this.headerBrush = new LinearGradientBrush ( this.HeaderRectangle, this.StartColor, this.EndColor, this.GradientAngle);
                }
                return this.headerBrush;
            }
            set
            {
                if (value == null && headerBrush != null)
                {
                    this.headerBrush.Dispose();
                    this.headerBrush = value;
                }
            }
        }

        #endregion

        #region "Pinta"
        SolidBrush textBrush = null;
        /// <summary>
        /// Created from ForeColor on first use and kept afterwards.
        /// </summary>
        SolidBrush TextBrush
        {
            get
            {
                if (textBrush == null)
                {
                    this.textBrush = new SolidBrush (this.ForeColor );
                }
                return this.textBrush;
            }
            set
            {
                if (value == null && textBrush != null)
                {
                    this.textBrush.Dispose();
                    this.textBrush = value;
                }
            }
        }

        StringFormat textFormat = null;
        /// <summary>
        /// The caption is vertically centered and left-aligned within TextRectangle.
        /// </summary>
        StringFormat TextFormat
        {
            get
            {
                if (textFormat == null)
                {
                    this.textFormat = new StringFormat();
                    this.textFormat.LineAlignment  = StringAlignment .Center ;
                    this.textFormat.Alignment = StringAlignment.Near;
                }
                return this.textFormat;
            }
            set
            {
                if (value == null && textFormat != null)
                {
                    this.textFormat.Dispose();
                    this.textFormat = value;
                }
            }
        }

        #endregion
        #region "On"


        /// <summary>
        /// Paints the fill, the image, the caption and a separator line at y = HeaderHeight. That
        /// line sits just below the last header row, because HeaderRectangle covers rows 0 to
        /// HeaderHeight - 1.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.ShowHeader)
            {
                e.Graphics.FillRectangle(this.HeaderBrush, this.HeaderRectangle);
                if (this.HeaderImage != null)
                {
                    e.Graphics.DrawImage(this.HeaderImage, this.ImageRectangle);
                }
 
                e.Graphics.DrawString(this.Caption, this.Font , this.TextBrush,(RectangleF)this.TextRectangle, this.TextFormat);
                e.Graphics.DrawLine(SystemPens.GrayText, 0, this.HeaderHeight, this.HeaderRectangle.Right, this.HeaderHeight);
            }
        }
        /// <summary>
        /// Hooks the help handlers into every control present at load time, recursively; controls
        /// added later are not hooked.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LoadChild(this.Controls);
        }
         /// <summary>
         /// The gradient depends on the client width, so the cached brush is released here and
         /// rebuilt on the next paint.
         /// </summary>
         protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
          
          
            this.HeaderBrush = null;

        }
        /// <summary>
        /// A pointer over the panel's own surface, rather than over a child, clears the info box.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.ShowHelp = "";

        }
        void Child_Enter(object sender, EventArgs e)
        {
            this.ChildGotFocus(sender as Control);

        }
        /// <summary>
        /// The layout area for docked children starts below the header. With a 300-high client and
        /// HeaderHeight 32 it becomes Y 32 and height 268, so a Fill-docked child never covers the
        /// header.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = this.ClientRectangle;
                if (this.ShowHeader)
                {
                    rect.Y += this.HeaderHeight;
                    rect.Height -= this.HeaderHeight;
                }
                return rect;
            }
        }
        #endregion

        #region "fields"
        /// <summary>
        /// Indexed by the integer stored in each child's Tag; entries are only appended, so index n
        /// holds the n-th message added.
        /// </summary>
        protected ArrayList HelpTexts = new ArrayList();
        private IContainer components;

        #endregion

        #region "Constructor"
        public GradientPanel()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Removes the handlers that LoadChild attached to the direct children before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Enter -= new EventHandler(Child_Enter);
                ctrl.MouseMove -= new MouseEventHandler(this.Child_MouseMove);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region "Helper"
        /// <summary>
        /// Hovering a child shows its help text, just as focusing it does.
        /// </summary>
        void Child_MouseMove(object sender, MouseEventArgs e)
        {
           
            this.ChildGotFocus(sender as Control);
        }

        #endregion
        internal PreferencesControl Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>
        /// A write-only relay into the owner's info box, which renders the text as RTF.
        /// </summary>
        protected string ShowHelp
        {
            set { this.Owner.ShowInfo = value; }
        }

        /// <summary>
        /// Called by the owner's designer when an OptionButton is selected.
        /// </summary>
        public void BringPageToFront()
        {
            this.BringToFront();
        }

        /// <summary>
        /// Stores tag on the control and appends msg only when tag is past the current last index.
        /// The message always lands at index Count, so tags must be handed out as 0, 1, 2, and so
        /// on for lookups to find the right text. A tag of -1 stores no text and makes the control
        /// fall back to its parent's help.
        /// </summary>
        protected  void SetHelpText(Control ctrl, int tag, string msg)
        {
            ctrl.Tag = tag;
            if (tag != -1)
            {
                if (tag > HelpTexts.Count - 1)
                {
                    HelpTexts.Add(msg);
                }
            }
        }

        /// <summary>
        /// Resolves the help text for c, whose Tag must hold a boxed int. A value of -1 defers to
        /// the parent's Tag. A missing or out-of-range tag yields an empty string, which still
        /// clears the info box.
        /// </summary>
        void ChildGotFocus(Control c)
        {
            string txt = "";
            if (c.Tag != null)
            {
                int tag = (int)c.Tag;
                if (tag == -1)
                {//this get the parent;
                    tag = c.Parent.Tag != null ? (int)c.Parent.Tag : -1;
                }
                if (tag >= 0 && tag < this.HelpTexts.Count)
                {
                    txt = HelpTexts[tag] as string;
                }
            }

            this.ShowHelp = txt;
        }

        /// <summary>
        /// Walks the control tree depth first, so controls nested inside containers also report
        /// focus and hover.
        /// </summary>
        void LoadChild(Control.ControlCollection controls)
        {
            foreach (Control item in controls)
            {
                item.Enter += new EventHandler(Child_Enter);
                item.MouseMove += new MouseEventHandler(Child_MouseMove);

                if (item.Controls.Count > 0)
                {
                    this.LoadChild(item.Controls);
                }
            }
        }


        /// <summary>
        /// Lets the designer treat the panel as a container that accepts child controls.
        /// </summary>
        public class GradientPanelDesigner : ParentControlDesigner
        {
            

        }

    }
}
