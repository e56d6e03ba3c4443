/*
 * Hosts a centred header panel above an investment summary and passes calls through to the
 * summary. BindDatabase hands it the data, ShowSet brings the page forward and shows the chosen
 * set, and RefreshSummary reloads the holdings. The header's expanded state is written to and read
 * from the FinanceForm configuration, so those two methods need the control to sit inside a
 * FinanceForm window.
 */
using System;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public class InvestmentSetControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvestmentSetControl));
            this.summaryControl = new InvestmentSummaryControl();
            this.headerPanel = new DropDownPanel();
            this.SuspendLayout();
            // 
            // investmentSummaryCtrl1
            // 
            this.summaryControl.ParentId = 0;
            this.summaryControl.Location = new System.Drawing.Point(8, 46);
            this.summaryControl.Name = "investmentSummaryCtrl1";
            this.summaryControl.Size = new System.Drawing.Size(722, 525);
            this.summaryControl.TabIndex = 4;
            // 
            // wdDropDown1
            // 
            this.headerPanel.ShowDropButton = false;
            this.headerPanel.AccentColor = System.Drawing.Color.SteelBlue;
            this.headerPanel.Title = "Investments";
            this.headerPanel.HeaderHeight = 27;
            this.headerPanel.IsOpen = true;
            this.headerPanel.ButtonHoverColor = System.Drawing.Color.LightSlateGray;
            this.headerPanel.BorderColor = System.Drawing.Color.Gainsboro;
            this.headerPanel.ExpandedHeight = 120;
            this.headerPanel.IsExpanded = true;
            this.headerPanel.Value = null;
            this.headerPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.headerPanel.ButtonBorderColor = System.Drawing.Color.Silver;
            this.headerPanel.ButtonFillColor = System.Drawing.Color.White;
            this.headerPanel.Image = new System.Drawing.Bitmap(16, 16);
            this.headerPanel.Location = new System.Drawing.Point(91, 3);
            this.headerPanel.Name = "wdDropDown1";
            this.headerPanel.Padding = new System.Windows.Forms.Padding(3);
            this.headerPanel.BackgroundColor = System.Drawing.SystemColors.Control;
            this.headerPanel.HoverBorderColor = System.Drawing.Color.LightSlateGray;
            this.headerPanel.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.headerPanel.Size = new System.Drawing.Size(510, 37);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.TabStop = true;
            this.headerPanel.DisabledTextColor = System.Drawing.Color.Gray;
            // 
            // InvestmentSetCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.summaryControl);
            this.Controls.Add(this.headerPanel);
            this.Name = "InvestmentSetCtrl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(740, 585);
            this.ResumeLayout(false);

        }

        #endregion

        private DropDownPanel headerPanel;
        private InvestmentSummaryControl summaryControl;
        private CategorySelection database;


        public int SetId { get; set; }

        internal PortfolioGrid Holdings
        {
            get { return summaryControl.Holdings; }
        }

        public InvestmentSetControl()
        {
            InitializeComponent();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Centres the header and clamps x at 0 on narrow widths; for example, width 740 and
            // header 510 give x 115. Y follows AutoScrollPosition.Y, so the header stays at the
            // top of the scrolled content.
            headerPanel.Location = new System.Drawing.Point(Math.Max(0, (this.Width - headerPanel.Width) / 2), this.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Must run before ShowSet, because the summary's chart reads the data bound here.
        /// </summary>
        internal void BindDatabase(ref CategorySelection db)
        {
            database = db;
            summaryControl.BindDatabase(ref database);
        }

        internal void RefreshSummary()
        {
            summaryControl.RefreshHoldings();
        }

        internal void ShowSet(int setId)
        {
            this.BringToFront();
            this.Visible = true;
            this.SetId = setId;
            summaryControl.ShowParent(setId);
        }

        /// <summary>
        /// Keeps the header's expanded state in the configuration; ExpandIfCollapsed restores it.
        /// </summary>
        internal void PersistGroupState()
        {
            ((FinanceForm)TopLevelControl).Config.InvGroupDetailsExpanded = headerPanel.IsExpanded;
        }

        internal void ExpandIfCollapsed()
        {
            // Assigns the stored value whatever it is, so a header saved as collapsed stays
            // collapsed.
            headerPanel.IsExpanded = ((FinanceForm)TopLevelControl).Config.InvGroupDetailsExpanded;
        }
    }
}
