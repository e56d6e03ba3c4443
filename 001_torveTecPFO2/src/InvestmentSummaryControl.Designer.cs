namespace torveTec.PFO2
{
    partial class InvestmentSummaryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvestmentSummaryControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.holdingsGrid = new PortfolioGrid();
            this.pieChart = new Charts.PieChart();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer1";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Panel1.Controls.Add(this.holdingsGrid);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Panel2.Controls.Add(this.pieChart);
            this.splitContainer.Size = new System.Drawing.Size(726, 551);
            this.splitContainer.SplitterDistance = 227;
            this.splitContainer.TabIndex = 0;
            // 
            // invHoldingsCtrl1
            // 
            this.holdingsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.holdingsGrid.TotalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.holdingsGrid.Location = new System.Drawing.Point(8, 8);
            this.holdingsGrid.Name = "invHoldingsCtrl1";
            this.holdingsGrid.IsSingleInvestment = false;
            this.holdingsGrid.Size = new System.Drawing.Size(713, 211);
            this.holdingsGrid.TabIndex = 2;
            // 
            // wdPieChart2D1
            // 
            this.pieChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pieChart.ShowLabels = true;
            this.pieChart.BackgroundAccent = System.Drawing.SystemColors.GradientActiveCaption;
            this.pieChart.CanvasBackColor = System.Drawing.Color.White;
            this.pieChart.CanvasBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pieChart.CanvasMargin = new System.Windows.Forms.Padding(8);
            this.pieChart.SetLegendCollapsed = false;
            this.pieChart.AutoResize = true;
            this.pieChart.HiddenImageIndex = 1;
            this.pieChart.ShownImageIndex = 0;
            this.pieChart.ImageList = this.imageList;
            this.pieChart.Location = new System.Drawing.Point(13, 13);
            this.pieChart.Name = "wdPieChart2D1";
            this.pieChart.Size = new System.Drawing.Size(451, 293);
            this.pieChart.BorderColor = System.Drawing.Color.Gray;
            this.pieChart.Slices = new System.Collections.ArrayList();
            this.pieChart.TabIndex = 1;
            // 
            // imageList1
            // 
            this.imageList.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Open.png");
            this.imageList.Images.SetKeyName(1, "Close.png");
            // 
            // InvestmentSummaryCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "InvestmentSummaryCtrl";
            this.Size = new System.Drawing.Size(726, 551);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;

        private PortfolioGrid holdingsGrid;

        private System.Windows.Forms.ImageList imageList;

        private CategorySelection database;

        private int parentId;

        public int ParentId
        {
            get { return this.parentId; }
            set { this.parentId = value; }
        }

        internal PortfolioGrid Holdings
        {
            get { return holdingsGrid; }
        }

        public InvestmentSummaryControl()
        {
            InitializeComponent();
        }
        internal void BindDatabase(ref CategorySelection db)
        {
            database = db;
            holdingsGrid.BindLedger(ref database);
        }

        internal void RefreshHoldings()
        {
            holdingsGrid.RefreshData();
        }

        internal void ShowParent(int id)
        {
            this.BringToFront();
            this.Visible = true;
            this.ParentId = id;
            holdingsGrid.ShowAccount(id);
            UpdateChart();
        }

        private void UpdateChart()
        {
            string filter = string.Format("PARENT_ID = {0} AND ACTYPE >= {1}", this.ParentId, 10);

            System.Data.DataView view = new System.Data.DataView(database.Accounts, filter, "NAME", System.Data.DataViewRowState.CurrentRows);

            System.Collections.ArrayList slices = new System.Collections.ArrayList();
            foreach (System.Data.DataRowView rowView in view)
            {
                CategorySelection.TransactionRow row = rowView.Row as CategorySelection.TransactionRow;
                Charts.Measurement slice;
                decimal value;
                if (row.AccountType == (int)AccountKind.InvestmentGroup)
                {
                    value = (this.TopLevelControl as FinanceForm).SchedulePanel.ComputeBalance(row.Id, true);
                    slice = new Charts.Measurement(row.Name, (double)value);
                }
                else
                {
                    slice = new Charts.Measurement(row.Name, (double)row.Balance);
                }
                slices.Add(slice);
            }
            view.Dispose();
            // The legend is collapsed while there are no slices and shown again when there are.
            pieChart.SetLegendCollapsed = slices.Count == 0;
            pieChart.LoadSlices(slices);
        }
    }
}
