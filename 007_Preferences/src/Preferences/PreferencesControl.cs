/*
 * Builds a preferences dialog body from two split containers. The left panel stacks OptionButtons
 * above a positioned picture, and the right side shows the selected GradientPanel above an RTF
 * info box. Pages and buttons are added through their collections, which parent them into PnlUp
 * and PnlDown. A button click calls SelectPage, which enables only that page and brings it
 * forward. Pages push help text through ShowInfo, which rebuilds the info box's RTF; on load the
 * first page is selected, and a nested designer mirrors button selection at design time.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Preferences
{
    [Designer(typeof(PreferencesControl.PreferencesControlDesigner))]
    public class PreferencesControl   : UserControl 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;




        #region "Propiedades"
        /// <summary>
        /// Replacing the collection only swaps the reference, so a replacement must be built with
        /// this control as owner for inserts to still land in PnlUp.
        /// </summary>
        public GradientPanelCollection Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        public OptionButtonCollection Buttons
        {
            get { return buttons ; }
            set { buttons = value; }
        }

         /// <summary>
         /// Padding of the button panel; changing it restacks the buttons.
         /// </summary>
         public Padding  PagePadding 
        {
            get {return this.PnlDown.Padding; }
            set {this.PnlDown .Padding =value ; this.LayoutPages ();}
        
        }
        
        public int MainSplitterDistance
        {
            get { return this.splitContainer1 .SplitterDistance;  }
            set { this.splitContainer1.SplitterDistance = value; }
        }
        /// <summary>
        /// Height of the info area below the page area. A height of 353 with the splitter at 278
        /// gives 75; setting 100 moves the splitter to 253.
        /// </summary>
        public int InfoPanelHeight
        {
            get { return this.splitContainer2.Height - this.splitContainer2.SplitterDistance; }
            set {splitContainer2.SplitterDistance   =splitContainer2 .Height -value;  }
        }




        public Color InfoBackColor
        {
            get { return this.richTextBox1.BackColor; }
            set {this.richTextBox1 .BackColor = value;}
        }
        /// <summary>
        /// Each write replaces the whole content of the info box with the text converted to RTF.
        /// </summary>
        public string ShowInfo
        {
            set {this.DateDarft (value); }
        }
        
        public Image PictureImage
        {
            get { return this.pictureBox1.BackgroundImage; }
            set { this.pictureBox1.BackgroundImage = value; }
        }
        public Color PictureBackColor 
        {
            get { return this.pictureBox1.BackColor; }
            set {this.pictureBox1 .BackColor = value;this.pictureBox1.Invalidate (); }
        
        }
        public ImageLayout PictureLayout 
        {
            get { return this.pictureBox1.BackgroundImageLayout; }
            set {this.pictureBox1 .BackgroundImageLayout = value; }
        
        }

        /// <summary>
        /// Repositions the picture immediately; PictureSize does the same.
        /// </summary>
        public PictureAlignment ImagePosition
        {
            get { return this.imagePosition; }
            set { this.imagePosition = value ; this.PositionPicture(); }
        }

        public Size PictureSize
        {
            get { return this.pictureBox1.Size; }
            set { this.pictureBox1.Size = value; this.PositionPicture(); }
        }

        public Point PictureLocation
        {
            get{return this.pictureBox1.Location; } 
            set{this.pictureBox1.Location = value; }
        }
        /// <summary>
        /// Left panel of splitContainer1, holding the option buttons and the picture.
        /// </summary>
        public Panel PnlDown
        {
            get { return this.splitContainer1.Panel1 ; }
        }
        /// <summary>
        /// Top panel of the right-hand split, where the pages are docked.
        /// </summary>
        public Panel PnlUp
        {
            get { return this.splitContainer2.Panel1; }
        }
      
        #endregion



        #region "Pointers"
        /// <summary>
        /// The fixed RTF prologue, color table, body start and closing that DateDarft uses; the
        /// text goes between RtfBodyStart and RtfEnd.
        /// </summary>
        private const string RtfHeader = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Verdana;}{\\f1\\fmodern\\fprq1\\fcharset0 Courier New;}}";
        private const string RtfColorTable = "{\\colortbl ;\\red255\\green0\\blue0;\\red0\\green128\\blue0;\\red0\\green0\\blue255;}";
        private const string RtfBodyStart = "\\viewkind4\\uc1\\pard\\f0\\fs16\\cf0";
        private const string RtfEnd = "\\cf0\\fs16}";
        GradientPanelCollection pages;
        OptionButtonCollection buttons;
        #endregion
      

        #region "Controles"
        SplitContainer splitContainer1;
        SplitContainer splitContainer2;
        PictureBox pictureBox1;
        RichTextBox richTextBox1;
        Panel panelInfo;


        /// <summary>
        /// Centers the picture horizontally in PnlDown: with a width of 158 and a 75-wide picture,
        /// X is (158 - 75) / 2 = 41. Bottom puts its lower edge on the panel's bottom, and Top puts
        /// it 2 pixels below PnlDown.Top.
        /// </summary>
        void PositionPicture()
        {
            if (this.ImagePosition == PictureAlignment.Bottom)
            {
                this.pictureBox1.Location = new Point((this.PnlDown.Width - this.pictureBox1.Size.Width) / 2, this.PnlDown.Height - this.pictureBox1.Size.Height);
                return;
            }
            if (this.ImagePosition == PictureAlignment.Top)
            {
                this.pictureBox1.Location = new Point((this.PnlDown.Width - this.pictureBox1.Size.Width) / 2, this.PnlDown.Top + 2);
            }
        }





        #endregion

        #region "Constructos"
        PictureAlignment imagePosition;
        public PreferencesControl()
        {
           InitializeComponent();
           this.pages = new GradientPanelCollection(this);
           this.buttons = new OptionButtonCollection(this);
           Dock = DockStyle.Fill;
           this.Padding = new Padding(2);

           // Double-buffered user painting keeps repaints from flickering.
           this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
           // The info panel and the page area share one handler, so both get the same 1-pixel gray
           // border.
           panelInfo.Paint += new PaintEventHandler(panelInfo_Paint);
           splitContainer2.Panel1.Paint += new PaintEventHandler(panelInfo_Paint);
           richTextBox1.MouseDown += new MouseEventHandler(this.richTextBox1_MouseDown);
            }

        /// <summary>
        /// Clicking the info box moves focus on to the next tab-stop control, wrapping around, so
        /// the box does not keep focus.
        /// </summary>
        private void richTextBox1_MouseDown(object sender, MouseEventArgs e)
        {

            this.SelectNextControl(this, true, true, true, true);
           
        }

        /// <summary>
        /// Moving the splitter changes PnlDown's width, so the button widths are recomputed.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            this.LayoutPages();
        }

  
        private void panelInfo_Paint(object sender, PaintEventArgs e)
        {

            // DrawRectangle covers width + 1 by height + 1 pixels, so the rectangle is shrunk by
            // one to keep the right and bottom edges inside the control.
            Rectangle r1 = ((Control )sender).ClientRectangle;
            r1.Height -=1;r1.Width -=1;
            e.Graphics.DrawRectangle(SystemPens.GrayText, r1);
        }

        #endregion

        #region "On"

        /// <summary>
        /// Shows the first page if there is one; an empty Pages collection leaves nothing selected.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            this.SelectPageAt(0);


        }

        #endregion





        /// <summary>
        /// Stacks buttons in list order at the panel's left padding, each as wide as the client
        /// width minus the horizontal padding. Y is the top padding plus the heights of earlier
        /// buttons plus the index times the current button's vertical margin. With top padding 2,
        /// 30-pixel buttons and Margin.Vertical 6, the buttons land at 2, 38 and 74.
        /// </summary>
        internal void LayoutPages()
        {
            int indicate = 0;
            int top = 0;
            Padding pdg = this.PnlDown.Padding;
            top = pdg.Top ;
            if (Buttons == null)
                return;

            foreach (OptionButton ctrl in this.Buttons)
            {
                ctrl.Location = new Point(this.PnlDown.Padding.Left, top + indicate  * ctrl.Margin.Vertical );
                    ctrl.Width = this.PnlDown.ClientSize.Width - this.PnlDown.Padding.Horizontal;
                    top += ctrl.Height;
                    indicate  ++;
            }
        }
        /// <summary>
        /// Builds the full RTF document for the info box. The literal two-character sequence
        /// backslash-n in the text becomes an RTF paragraph break, and the rest of the text is
        /// inserted without further conversion.
        /// </summary>
        void DateDarft(string text)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(RtfHeader);


            sb.Append(RtfColorTable);
            sb.Append(RtfBodyStart);
            sb.Append(" ");





            string Escape = text;

            sb.Append(Escape.Replace (@"\n" ,@"\par " ));

            sb.Append(RtfEnd);
            this.richTextBox1.Rtf = sb.ToString();
        }
        /// <summary>
        /// An index past the end is ignored.
        /// </summary>
        void SelectPageAt(int index)
        {
            if (index < this.Pages.Count )
            {
              
                this.SelectPage(this.Pages[index]);

            }
        }

        #region "Helpers"

        /// <summary>
        /// Only the chosen page stays enabled, so controls on the pages stacked behind it cannot
        /// take focus. Bringing it to the front makes it visible, and the info box is then cleared.
        /// </summary>
        internal void SelectPage(GradientPanel menu)
        {
            foreach (GradientPanel obj in this.Pages)

                obj.Enabled = obj.Equals(menu);
            menu.BringToFront();
            this.ShowInfo = "";
        }
      
        #endregion

        #region "Dispose"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            panelInfo = new System.Windows.Forms.Panel();
            richTextBox1 = new System.Windows.Forms.RichTextBox();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(pictureBox1);
            splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(2);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new System.Drawing.Size(382, 353);
            splitContainer1.SplitterDistance =158;
            splitContainer1.TabIndex = 0;

            splitContainer1.SplitterMoved += new SplitterEventHandler (splitContainer1_SplitterMoved);
            // 
            // pictureBox1
            //
            pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            pictureBox1.Location = new System.Drawing.Point(42, 278);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(75, 75);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitContainer2.IsSplitterFixed = true;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;    
            splitContainer2.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(panelInfo);
            splitContainer2.Size = new System.Drawing.Size(220, 353);
            splitContainer2.SplitterDistance = 278;
            splitContainer2.TabIndex = 0;

            // 
            // panelInfo
            // 
            
            panelInfo.Controls.Add(richTextBox1);
            panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            panelInfo.Location = new System.Drawing.Point(0, 0);
            panelInfo.Name = "panelInfo";
            panelInfo.Padding = new System.Windows.Forms.Padding(1);
            panelInfo.Size = new System.Drawing.Size(220, 71);
            panelInfo.TabIndex = 1;
            // 
            // richTextBox1
            // 
            richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            richTextBox1.Cursor = System.Windows.Forms.Cursors.Arrow;
            richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            richTextBox1.Location = new System.Drawing.Point(1, 1);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new System.Drawing.Size(218, 69);
            richTextBox1.TabIndex = 0;
            richTextBox1.TabStop = false;
            richTextBox1.Text = "";
            // 
            // wdPreferencesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(splitContainer1);
            this.Name = "wdPreferencesCtrl";
            this.Size = new System.Drawing.Size(382, 353);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            panelInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region "Diseñador"

        /// <summary>
        /// At design time, selecting an OptionButton brings its page to the front, so the page
        /// being edited is the one shown.
        /// </summary>
        public class PreferencesControlDesigner : ParentControlDesigner
        { 
             
            
            #region "Init"

            /// <summary>
            /// Subscribes to the designer's selection changes when that service is available.
            /// </summary>
            public override void Initialize(IComponent component)
            {
                base.Initialize(component);
                ISelectionService s = (ISelectionService)GetService(typeof(ISelectionService));
                if (s != null)
                {

                    s.SelectionChanged += new EventHandler(s_SelectionChanged);
                }
            }

            #endregion
            /// <summary>
            /// Detaches the handler that Initialize attached.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {

                    ISelectionService s = (ISelectionService)GetService(typeof(ISelectionService));
                    if (s != null)
                    {

                        s.SelectionChanged -= new EventHandler(s_SelectionChanged);
                    }
                }
                base.Dispose(disposing);

            }
            /// <summary>
            /// Selections other than OptionButtons, and buttons without a Page, are ignored.
            /// </summary>
            void s_SelectionChanged(object sender, EventArgs e)
            {
                ISelectionService s = (ISelectionService)sender;
                if (s.PrimarySelection is OptionButton)
                {
                    OptionButton m = (OptionButton)s.PrimarySelection;
                    if (m.Page != null)
                        m.Page.BringPageToFront();

                }
            }

        }

        #endregion
    }
}
