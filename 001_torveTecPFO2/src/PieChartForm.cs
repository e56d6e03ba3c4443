/*
 * Shows a pie chart of one account's transactions for one month, with two levels whose slices are
 * held in m_dile. The top level has one slice per category, plus uncategorised and split, each
 * summing amounts of one sign. Clicking a slice drills into that category's single transactions,
 * and clicking outside any slice returns to the top. LoadData must run first: it stores the
 * ledger, account, month start and sign choice, builds the shared m_dataView and draws the top
 * level. IsDrillDown is true at the top level, where slices can be drilled into, and false inside
 * a category.
 */
namespace torveTec.PFO2 {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Globalization;
    using Charts;
    
    public partial class PieChartForm : Form {
        private const string m_UNCATEGORISED = "UnCategorised";
        private const string m_SPLIT = "Split";

        private IContainer components;
        private ImageList imageList1;

        private FinanceForm m_owner;			//Keep track of the owner
        private CategorySelection m_pFODataSet;			//Keep track of data to use
        private int m_accountFilterId;	//Keep track of the account filter
        private DateTime m_startDate;
        private DateTime m_endDate;
        /// <summary>
        /// True selects positive amounts and false selects negative ones, in both filters.
        /// </summary>
        private bool m_showPart;
        /// <summary>
        /// Backing field of IsDrillDown.
        /// </summary>
        private bool m_showing;
        /// <summary>
        /// Text captured in LoadData; SetFormText appends the category name to it.
        /// </summary>
        private string m_title;

        //This controls will hold the pie chart total as slices of pie we get from drilling down the chart as a sortof query analizer
        //m_dile is a collection of slices IncomeExpenseLists in the form of slices witch represent groupped transactions
        private ArrayList m_dile;

        /// <summary>
        /// I keep track of the dataview from the PFO data I use to decide what to do for drilling down
        /// </summary>
        private DataView m_dataView;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PieChartForm));
            this.wdPieChart2D1 = new PieChart();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // wdPieChart2D1
            // 
            this.wdPieChart2D1.BackgroundAccent = System.Drawing.SystemColors.GradientActiveCaption;
            this.wdPieChart2D1.CanvasBackColor = System.Drawing.Color.White;
            this.wdPieChart2D1.CanvasBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.wdPieChart2D1.CanvasMargin = new System.Windows.Forms.Padding(3);
            this.wdPieChart2D1.ShowBorder = true;
            this.wdPieChart2D1.HiddenImageIndex = 1;
            this.wdPieChart2D1.ShownImageIndex = 0;
            this.wdPieChart2D1.ImageList = this.imageList1;
            this.wdPieChart2D1.InnerMargin = 2;
            this.wdPieChart2D1.Location = new System.Drawing.Point(5, 5);
            this.wdPieChart2D1.Name = "wdPieChart2D1";
            this.wdPieChart2D1.Size = new System.Drawing.Size(360, 198);
            this.wdPieChart2D1.BorderColor = System.Drawing.Color.Gray;
            this.wdPieChart2D1.Slices = new System.Collections.ArrayList();
            this.wdPieChart2D1.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new Image[] { new Bitmap(16, 16), new Bitmap(16, 16) });
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Open.png");
            this.imageList1.Images.SetKeyName(1, "Close.png");
            // 
            // IEPieForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 218);
            this.Controls.Add(this.wdPieChart2D1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "IEPieForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IEPieForm";
            this.ResumeLayout(false);
        }

        #region startDate

        private int AccountFilterID
        {
            get { return m_accountFilterId; }
            set { m_accountFilterId = value; }
        }

        private DateTime MonthStart
        {
            get { return m_startDate; }
            set { m_startDate = value; }
        }

        private DateTime MonthEnd
        {
            get { return m_endDate; }
            set { m_endDate = value; }
        }

        private bool ShowPartBalance
        {
            get { return m_showPart; }
            set { m_showPart = value; }
        }

        /// <summary>
        /// If displaying Incomes or Expenses
        /// </summary>
        public bool IsDrillDown
        {
            get { return m_showing; }
            set { m_showing = value; }
        }

        #endregion

        private void AutoSizeHandler(object sender, EventArgs e) {
            AutoSizeBox();
        }

        /// <summary>
        /// A user close is turned into Hide, so the same instance can be loaded and shown again.
        /// Closes for any other reason go ahead.
        /// </summary>
        private void wdPieChart2D1_Closing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// Only left clicks act. At the top level a slice drills into its category ID, and outside
        /// any slice, at either level, the top level is rebuilt. A slice click inside a category
        /// does nothing. DrillDownData runs before SetFormText because SetFormText only adds the
        /// category name once IsDrillDown is false.
        /// </summary>
        private void wdPieChart2D1_SliceClicked(object sender, SliceEventArgs e)
        {
            if (MouseButtons != MouseButtons.Left) return;
            if (IsDrillDown && e.SliceIndex != -1)
            {
                // At the top level m_dile holds IntegerSetting items in the order the slices were
                // loaded, so the slice index picks the matching category entry.
                IntegerSetting appCat = m_dile[e.SliceIndex] as IntegerSetting;
                DrillDownData(appCat.GetStoredValue());
                SetFormText(appCat.GetStoredValue());
            }
            else if (e.SliceIndex == -1)
            {
                ShowIncomeExpenseCategories();
                SetFormText(-3);
            }
        }

        /// <summary>
        /// The cursor hints at what a click would do: PanSouth over a category slice to drill in,
        /// and PanNorth off any slice inside a category to go back.
        /// </summary>
        private void wdPieChart2D1_MouseOver(object sender, SliceEventArgs e)
        {
            if (IsDrillDown)
            {
                if (e.SliceIndex != -1)
                    Cursor = Cursors.PanSouth;
                else
                    Cursor = Cursors.Default;
            }
            else
            {
                if (e.SliceIndex == -1)
                    Cursor = Cursors.PanNorth;
                else
                    Cursor = Cursors.Default;
            }
        }

        private void wdPieChart2D1_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        internal void LoadData(ref CategorySelection dataSet, int acId, FinanceForm owner, DateTime startDate, bool showPart) {
            m_pFODataSet = dataSet;
            m_accountFilterId = acId;
            m_owner = owner;
            m_startDate = startDate;
            m_showPart = showPart;
            m_title = Text;
            Owner = owner;

            // Any earlier view is disposed and replaced with one over all current transactions
            // sorted by date; its filter is set per category later.
            if (m_dataView != null)
            {
                m_dataView.Dispose();
                m_dataView = null;
            }
            m_dataView = new DataView(m_pFODataSet.Trans, "", "TRDATE", DataViewRowState.CurrentRows);

            ShowIncomeExpenseCategories();
        }

        private void ShowIncomeExpenseCategories()
        {
            IsDrillDown = true;
            GetIncomesExpensesSlices();
            wdPieChart2D1.LoadSlices(m_dile);
            AutoSizeBox();
        }

        private void DrillDownData(int catID)
        {
            IsDrillDown = false;
            GetTransactionSlices(catID);
            wdPieChart2D1.LoadSlices(m_dile);
            AutoSizeBox();
        }

        /// <summary>
        /// Sizes the form to the chart's right and bottom edges plus a 10 pixel margin, adding the
        /// tool window caption height vertically.
        /// </summary>
        private void AutoSizeBox()
        {
            Size = new Size(wdPieChart2D1.Right + 10, wdPieChart2D1.Bottom + SystemInformation.ToolWindowCaptionHeight + 10);
        }

        /// <summary>
        /// Inside a category the title becomes "title : name". The name is empty for -3,
        /// UnCategorised for -2, Split for -1, and otherwise the category row's Name. At the top
        /// level only the stored title is shown.
        /// </summary>
        private void SetFormText(int catId)
        {
            if (!IsDrillDown)
            {
                string catName = "";
                if (catId == -3) 
                    catName = "";
                else if (catId == -2) 
                    catName = m_UNCATEGORISED;
                else if (catId == -1) 
                    catName = m_SPLIT;
                else
                {
                    // FindById returns null for an unknown ID, which would make row.Name throw.
                    CategorySelection.AccountRow row = m_pFODataSet.Category.FindById(catId);
                    catName = row.Name;
                }

                Text = string.Format("{0} : {1}", m_title, catName);
            }
            else
            {
                Text = m_title;
            }
        }

        /// <summary>
        /// Rebuilds m_dile with one Measurement per matching transaction. Each is labelled with its
        /// day and abbreviated month followed by its description, and sized by the amount without
        /// its sign. MonthEnd is not recomputed here, so this relies on the range set by the last
        /// top-level pass.
        /// </summary>
        private void GetTransactionSlices(int catID) {
            //delete all filtered slices
            m_dile.Clear();

            // do a bit of data filtering using dataviews
            System.IFormatProvider memberformatter = new System.Globalization.CultureInfo(1033, true);

            //work out the filter for category
            string catFilter = "";
            // -2 matches rows whose CAT is null as well as rows with CAT -2. Any other ID,
            // including -1 for splits, is a plain equality test.
            if (catID == -2) catFilter = string.Format("ISNULL(CAT,-2) = -2");
            else catFilter = string.Format("CAT = {0}", catID);

            // calcaulate dataview filter to used
            string df = String.Format("AC_ID = {0} AND (TRDATE >= #{1}# AND TRDATE < #{2}#) AND {3} AND AMOUNT {4} 0 {5}",
                AccountFilterID, MonthStart.Date.ToString(memberformatter), MonthEnd.Date.ToString(memberformatter),
                catFilter, (ShowPartBalance) ? ">" : "<", m_owner.CashPanel.FilterKey
                );

            // build Dataview signifying transaction level
            DataView dv = new DataView(m_pFODataSet.Trans,
                        df,
                        "TRDATE",
                        DataViewRowState.CurrentRows);

            foreach (DataRowView view in dv)
            {
                CategorySelection.SummaryRow row = view.Row as CategorySelection.SummaryRow;
                Measurement des = new Measurement(string.Format("{1} {0}",
                    row.Description, row.TrDate.ToString("dd MMM")), Math.Abs((double)row.Amount));
                m_dile.Add(des);
            }

            dv.Dispose();
        }

        /// <summary>
        /// Builds the top level: one pass per category in name order, then uncategorised and split,
        /// each adding at most one slice. MonthEnd is set here to one month after MonthStart, and
        /// drill-down reuses it.
        /// </summary>
        private void GetIncomesExpensesSlices() {
            m_dile.Clear();
            DataView dvAc = new DataView(m_pFODataSet.Category,
                        "",
                        "NAME", //ordered by name
                        DataViewRowState.CurrentRows);

            MonthEnd = MonthStart.AddMonths(1);
            // built m_dile list from account list
            foreach (DataRowView view in dvAc) {
                CategorySelection.AccountRow row = view.Row as CategorySelection.AccountRow;
                GetIncomesExpensesSlices(row.Id, row.Name);
            }

            GetIncomesExpensesSlices(-2, m_UNCATEGORISED);	//Uncategorised
            GetIncomesExpensesSlices(-1, m_SPLIT);			//Split transactions
            dvAc.Dispose();
        }

        /// <summary>
        /// Sets the shared m_dataView's RowFilter for this category and sums the Amount of the rows
        /// it then shows; the view stays filtered to the last category processed. A zero total adds
        /// no slice. A nonzero total is stored as its absolute value with the category ID, so
        /// amounts -20 and -15 give a slice of 35. Because the filter keeps one sign, the rows
        /// never cancel each other.
        /// </summary>
        private void GetIncomesExpensesSlices(int catId, string catName) {
            // do a bit of data filtering using dataviews, variables
            System.IFormatProvider memberformatter = new System.Globalization.CultureInfo(1033, true);

            //work out the filter for category
            string catFilter = "";
            if (catId == -2) catFilter = string.Format("ISNULL(CAT,-2) = -2");
            else catFilter = string.Format("CAT = {0}", catId);

            // calcaulate dataview filter to used
            DataView dvFilter = m_dataView;
            string df =
            String.Format("AC_ID = {0} AND (TRDATE >= #{1}# AND TRDATE < #{2}#) AND {3} AND AMOUNT {4} 0 {5}",
                AccountFilterID, MonthStart.Date.ToString(memberformatter), MonthEnd.Date.ToString(memberformatter),
                catFilter, (ShowPartBalance) ? ">" : "<", m_owner.CashPanel.FilterKey //applie da filter
                );

            dvFilter.RowFilter = df;

            //Sum up amount and new slices for each category, catID . -1 for SPLITS
            double total = 0;

            foreach ( DataRowView view in m_dataView)
            {
                CategorySelection.SummaryRow row = view.Row as CategorySelection.SummaryRow;
                total += (double)row.Amount;
            }
            {
                if (total != 0) {
                    IntegerSetting cat = new IntegerSetting(catName, Math.Abs(total), catId);
                    m_dile.Add(cat);
                }
            }
        }
    }
}
