/*
 * A report settings panel. A combo box lists the report kinds, and the selected index is cast to
 * ReportType and passed to the bound ReportHost. A flow panel holds picker controls, and each one
 * can supply a criteria fragment. Bind must run before the combo selection changes or Run fires,
 * because both use rdata. Bind gives the CategorySelection to the account and category pickers,
 * then hides and disables every control in the flow panel. Run joins the enabled pickers' display
 * texts with " AND ", stores the result in Criteria and passes it to LoadReport, while Reset
 * clears the criteria, the message and each picker's selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public class RptSettingsCtrl : UserControl
    {
        #region members

        private CategorySelection jdata;
        private ReportHost rdata;
        private string filter;

        /// <summary>
        /// Order matters here: ReportTypeChanged casts the combo box position straight to
        /// ReportType, and AccountsCheckChanged treats position 0 as "no report". Inserting or
        /// reordering entries shifts that mapping.
        /// </summary>
        internal string[] ReportNames = new string[] 
        { 
            "None", 
            "Transaction List",
            "Cash Flow Summary",
            "Monthly Cash Flow",
            "Total Worth",
            "Investment Transactions",
            "Investment Performance",
            "Investment Overview"
        };
		
		IContainer components;

        private Button btnRun;
        private Button btnReset;
        private FlowLayoutPanel flowLayoutPanel1;
        private AccountPicker rptPickerAccount1;
        private PeriodPicker rptPickerPeriod1;
        private ComboBox cbReport;
        private Label label1;
        private CategoryPicker rptPickerCategory1;
        private FilterPanel rptPickerMultiField1;
        private Panel panel1;
        private Label lblMsg;
        private GroupByControl rptGroupBy1;
        private ReportPicker rptPickerOptions1;

        #endregion


        #region properties

        internal string Criteria
        {
            get { return this.filter; }
            set { this.filter = value; }
        }

        internal string Message
        {
            get { return this.lblMsg.Text; }
            set { this.lblMsg.Text = value; }
        }

        internal ComboBox ReportList
        {
            get { return this.cbReport; }
        }

        internal AccountPicker Accounts
        {
            get { return this.rptPickerAccount1; }
        }

        internal PeriodPicker Period
        {
            get { return this.rptPickerPeriod1; }
        }

        internal CategoryPicker Categories
        {
            get { return this.rptPickerCategory1; }
        }

        internal FilterPanel Tags
        {
            get { return this.rptPickerMultiField1; }
        }

        internal ReportPicker Options
        {
            get { return this.rptPickerOptions1; }
        }

        internal GroupByControl GroupBy
        {
            get { return this.rptGroupBy1; }
        }

        internal bool RunEnabled
        {
            get { return this.btnRun.Enabled; }
            set { this.btnRun.Enabled = value; }
        }

        /// <summary>
        /// This is a write-only twin of RunEnabled's setter, and both change the same button.
        /// </summary>
        internal bool SetRunButtonEnabled
        {
            set { this.btnRun.Enabled = value; }
        }

        #endregion


        #region constructors

        public RptSettingsCtrl()
        {
            InitializeComponent();
            foreach (string s in ReportNames)
            {
                this.cbReport.Items.Add(s);
            }
            // This is set before the SelectedIndexChanged handler is attached below, so the
            // initial selection does not call ReportTypeChanged while rdata is still null.
            this.cbReport.SelectedIndex = 0;
            this.btnRun.Click += new EventHandler(this.Run);
            this.btnReset.Click += new EventHandler(this.Reset);
            this.cbReport.SelectedIndexChanged += new EventHandler(this.ReportTypeChanged);
            this.Accounts.SelectionChanged += new EventHandler(this.AccountsCheckChanged);
        }

        #endregion


        #region Eventhandlers

        private void ReportTypeChanged(object sender, EventArgs e)
        {
            this.rdata.SwitchView((ReportType)this.cbReport.SelectedIndex);
        }

        private void AccountsCheckChanged(object sender, EventArgs e)
        {
            // Run is enabled only when a real report is chosen and the account picker returns
            // non-null text. For example, index 3 with a null display text leaves the button
            // disabled, and so does index 0 with any text.
            this.btnRun.Enabled = (this.cbReport.SelectedIndex != 0 && this.Accounts.GetDisplayText() != null);
        }

        private void Reset(object sender, EventArgs e)
        {
            this.Criteria = null;
            this.btnRun.Enabled = false;
            this.Message = "";
            // Only the pickers' selections are reset. Their Visible and Enabled states stay as
            // they are.
            foreach (Control c in this.flowLayoutPanel1.Controls)
            {
                if (c is ReportPickerBase)
                {
                    ((ReportPickerBase)c).ResetSelection();
                }
            }
        }

        private void Run(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            // The counter puts " AND " only between fragments. Fragments A, null and B give "A AND
            // B". If no picker yields text, Criteria becomes an empty string rather than null.
            int where = 0;
            string s2 = string.Empty;
            foreach (Control c in this.flowLayoutPanel1.Controls)
            {
                // Disabled pickers are skipped, so after ResetPickers nothing is gathered until
                // something enables them again.
                if (c.Enabled && c is ReportPickerBase)
                {
                    s2 = ((ReportPickerBase)c).GetDisplayText();
                    if (s2 != null)
                    {
                        if (where++ > 0)
                        {
                            sb.Append(" AND ");
                        }
                        sb.Append(s2);
                    }
                }
            }
            this.Criteria = sb.ToString();
            this.rdata.LoadReport(this.Criteria);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The cursor is reset to the default on every mouse move over the control itself.
            this.Cursor = Cursors.Default;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter runs the report only when Run could be clicked. Returning true marks the key
            // as handled so no further dialog processing happens.
            if (keyData == Keys.Return && this.btnRun.Enabled)
            {
                this.Run(null, null);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        #endregion


        #region methods

        /// <summary>
        /// The data sources are set before ResetPickers, so the pickers hold the new data while
        /// hidden.
        /// </summary>
        internal void Bind(CategorySelection data, ReportHost rdata)
        {
            this.jdata = data;
            this.rdata = rdata;
            this.Accounts.SetDataSource(this.jdata);
            this.Categories.SetDataSource(this.jdata);
            this.ResetPickers();
        }

        internal void ResetPickers()
        {
            foreach (Control c in this.flowLayoutPanel1.Controls)
            {
                // After this loop every child of the flow panel is hidden and disabled.
                c.Visible = c.Enabled = false;
            }
            this.btnRun.Enabled = false;
        }

        internal void FocusRunButton()
        {
            this.btnRun.Select();
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RptSettingsCtrl));
            this.btnRun = new Button();
            this.btnReset = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.cbReport = new ComboBox();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.lblMsg = new Label();
            this.rptPickerAccount1 = new AccountPicker();
            this.rptPickerPeriod1 = new PeriodPicker();
            this.rptPickerCategory1 = new CategoryPicker();
            this.rptPickerOptions1 = new ReportPicker();
            this.rptGroupBy1 = new GroupByControl();
            this.rptPickerMultiField1 = new FilterPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRun
            // 
            this.btnRun.Enabled = false;
            this.btnRun.Location = new System.Drawing.Point(49, 25);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = "&Run Report";
            this.btnRun.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(139, 25);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "R&eset";
            this.btnReset.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.rptPickerAccount1);
            this.flowLayoutPanel1.Controls.Add(this.rptPickerPeriod1);
            this.flowLayoutPanel1.Controls.Add(this.rptPickerCategory1);
            this.flowLayoutPanel1.Controls.Add(this.rptPickerOptions1);
            this.flowLayoutPanel1.Controls.Add(this.rptGroupBy1);
            this.flowLayoutPanel1.Controls.Add(this.rptPickerMultiField1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 49);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(281, 331);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // cbReport
            // 
            this.cbReport.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReport.DropDownWidth = 120;
            this.cbReport.FormattingEnabled = true;
            this.cbReport.Location = new System.Drawing.Point(65, 12);
            this.cbReport.Name = "cbReport";
            this.cbReport.Size = new System.Drawing.Size(150, 21);
            this.cbReport.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Report";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblMsg);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnRun);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 383);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(281, 51);
            this.panel1.TabIndex = 7;
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = DockStyle.Top;
            this.lblMsg.Location = new System.Drawing.Point(0, 0);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(281, 13);
            this.lblMsg.TabIndex = 7;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rptPickerAccount1
            // 
            this.rptPickerAccount1.IsSelected = false;
            this.rptPickerAccount1.Location = new System.Drawing.Point(3, 3);
            this.rptPickerAccount1.Name = "rptPickerAccount1";
            this.rptPickerAccount1.Size = new System.Drawing.Size(254, 41);
            this.rptPickerAccount1.TabIndex = 0;
            // 
            // rptPickerPeriod1
            // 
            this.rptPickerPeriod1.Location = new System.Drawing.Point(3, 50);
            this.rptPickerPeriod1.Name = "rptPickerPeriod1";
            this.rptPickerPeriod1.Size = new System.Drawing.Size(254, 41);
            this.rptPickerPeriod1.TabIndex = 1;
            // 
            // rptPickerCategory1
            // 
            this.rptPickerCategory1.Categories = new ArrayList();
            this.rptPickerCategory1.Location = new System.Drawing.Point(3, 97);
            this.rptPickerCategory1.Name = "rptPickerCategory1";
            this.rptPickerCategory1.Size = new System.Drawing.Size(254, 41);
            this.rptPickerCategory1.TabIndex = 2;
            // 
            // rptPickerOptions1
            // 
            this.rptPickerOptions1.Location = new System.Drawing.Point(3, 144);
            this.rptPickerOptions1.Name = "rptPickerOptions1";
            this.rptPickerOptions1.Size = new System.Drawing.Size(254, 41);
            this.rptPickerOptions1.TabIndex = 5;
            // 
            // rptGroupBy1
            // 
            this.rptGroupBy1.Location = new System.Drawing.Point(3, 191);
            this.rptGroupBy1.Name = "rptGroupBy1";
            this.rptGroupBy1.Size = new System.Drawing.Size(177, 35);
            this.rptGroupBy1.TabIndex = 4;
            // 
            // rptPickerMultiField1
            // 
            this.rptPickerMultiField1.Location = new System.Drawing.Point(2, 231);
            this.rptPickerMultiField1.Margin = new Padding(2);
            this.rptPickerMultiField1.Name = "rptPickerMultiField1";
            this.rptPickerMultiField1.Size = new System.Drawing.Size(265, 106);
            this.rptPickerMultiField1.TabIndex = 3;
            // 
            // RptSettingsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbReport);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "RptSettingsCtrl";
            this.Size = new System.Drawing.Size(281, 434);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
