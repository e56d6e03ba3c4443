/*
 * Shows one account from a shared CategorySelection dataset: a title bar, a register,
 * recurring-transaction shortcuts and an analysis panel with charts. BindLedgerTable must run
 * first to hand the dataset to the register, recurring and filter controls. SubscribeToTable then
 * hooks account-row changes and binds the detail and register views. ShowAccount sets AcctID and
 * the "AC_ID = n" filter, fills the title bar, passes the account to each child and re-runs the
 * analysis. Layout is recomputed on resize and data refresh, and SaveViewState/RestoreViewState
 * round-trip the list panel's width and pin state and the detail bar's expansion through the
 * owning FinanceForm's Config.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AccountBar = torveTec.PFO2.DropDownPanel;
using FilterBinder = torveTec.PFO2.FilterControl;

namespace torveTec.PFO2
{
    /// <summary>
    /// LedgerControl provides the PFO Account Tab Control.
    /// </summary>
    public partial class LedgerControl : System.Windows.Forms.UserControl
    {
        #region Private fields

        /// <summary>
        /// Set by BindLedgerTable and passed by ref to each child control there and in
        /// SubscribeToTable.
        /// </summary>
        private CategorySelection _DataSet;
        /// <summary>
        /// Compared with changed Accounts rows so that only a rename of the account on show
        /// refreshes the title.
        /// </summary>
        private int _AcctID;
        /// <summary>
        /// Popup filled and shown by Chart_BarClicked, and hidden by AConAccountID when this
        /// control is disabled.
        /// </summary>
        private PieChartForm _ToolTip;
        private String _AccountFilter;
        private String _FilterKey;
        private String _FilterValue;

        private System.Windows.Forms.Panel containerPanel;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private AccountBar accountBar;
        private AccountDetailControl accountDetail;
        private RegisterControl registerControl;
        private RecurringTransactionsControl recurringControl;
        private System.Windows.Forms.Panel topPanel;

        private System.Windows.Forms.Panel bottomPanel;
        private AccountBar upperBar;
        private AccountBar lowerBar;
        private FilterBinder filterBinder;

        internal System.Windows.Forms.ImageList iconList;

        private System.Collections.ArrayList chartItems;
        /// <summary>
        /// Indexed by the hover index in Chart_CatHover, so its order must match the category
        /// chart's items.
        /// </summary>
        private System.Collections.ArrayList categoryTotals;

        private System.ComponentModel.IContainer components;

        #endregion
        #region Public properties
        /// <summary>
        /// (Read/Write) The account ID specifying the account to process
        /// </summary>
        internal int AcctID
        {
            get { return _AcctID; }
            set { _AcctID = value; }
        }

        /// <summary>
        /// Account data
        /// </summary>
        public String AccountFilter
        {
            get { return this._AccountFilter; }
            set { this._AccountFilter = value; }
        }
        public String FilterKey
        {
            get { return this._FilterKey; }
            set { this._FilterKey = value; }
        }
        public String FilterValue
        {
            get { return this._FilterValue; }
            set { this._FilterValue = value; }
        }

        internal AccountBar AcctDetailPanel
        { get { return accountBar; } }

        internal RegisterControl TCMgr
        { get { return registerControl; } }

        internal RecurringTransactionsControl TransShortcut
        { get { return recurringControl; } }

        private BarCharts.PairBarChart Cat_Panel
        { get { return accountTree; } }
        private BarCharts.TripleBarChart CF_Panel
        { get { return pieChart; } }

        #endregion

        #region Init processes

        private void LedgerControl_DataRefresh(object sender, EventArgs e)
        {
            AdjustForSize();
        }

        /// <summary>
        /// DataColumnChangeEventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataColumnChangeEventHandler
            (object sender, System.Data.DataColumnChangeEventArgs e)
        {
            // The cast relies on SubscribeToTable attaching this handler to the Accounts table
            // only.
            CategorySelection.TransactionRow accRow = (CategorySelection.TransactionRow)e.Row;

            if (accRow.Id ==
                _AcctID
                && e.Column.ColumnName.Equals("NAME"))
            {
                // The type label here is the enum member's own name, while ShowAccount uses
                // FinanceForm.GetGroupName for the same slot.
                InitAcctDetails(accRow.Name, ((AccountKind)accRow.AccountType).ToString());
            }
        }

        void Ac_BalanceDataUpdate(object sender, EventArgs e)
        {
            TCMgr.UpdateBalance(AcctID);
        }
        void AConAccountID(object sender, EventArgs e)
        {
            // Fires whatever changed, but only acts while the control is disabled.
            if (!Enabled)
            {
                _ToolTip.Hide();
            }
        }

        private void this_elseForeColourChange(object sender, System.EventArgs e)
        {
            // Only tab index 1 of summaryPanel triggers a redraw.
            if (summaryPanel.SelectedIndex == 1)
            {
                // The analysis is loaded again as it is shown, so it counts rows entered since.
                PresentDataAnalysis();
                RefreshColour();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #endregion
        #region Processes

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            AdjustForSize();
        }


        internal void SaveViewState()
        {
            // The cast requires this control to be hosted on a FinanceForm.
            FinanceForm form = ((FinanceForm)TopLevelControl);
            // Stored as "width,flag" with the flag inverted from Vertical: width 250 and Vertical
            // false gives "250,True", which RestoreViewState reads back as a request to toggle the
            // pin.
            form.Config.CfCtrlPoutState
                = listPanel.BarWidth
                + "," + !listPanel.Vertical;
            form.Config.AccountsDetailPanelExpanded = accountBar.IsExpanded;
        }
        internal void RestoreViewState()
        {
            FinanceForm form = ((FinanceForm)TopLevelControl);
            if (form.Config.CfCtrlPoutState == null)
                return;

            string[] widthArray
                = form.Config.CfCtrlPoutState.Split(',');
            int listVisibleWidth;
            // A failed parse yields 0, and the config default "-1,false" yields -1; both keep the
            // current width unless MinWidth is lower.
            int.TryParse(widthArray[0], out listVisibleWidth);
            if (listVisibleWidth > listPanel.MinWidth)
            {
                listPanel.BarWidth = listVisibleWidth;
            }

            // Needs a comma in the stored value; with no second element this index throws
            // IndexOutOfRangeException.
            if (widthArray[1].ToLower() == "true")
            {
                listPanel.TogglePin();
                listPanel.SelectTabAt(0);
            }
            if (!form.Config.AccountsDetailPanelExpanded)
            {
                accountBar.CollapseImmediately();
            }
        }


        /// <summary>
        /// (Friend) Initializes TC data for the AC
        /// </summary>
        /// <param name="oDs"> (In) Dataset being initialised ( a file open on data create new)</param>
        internal void BindLedgerTable(ref CategorySelection oDs)
        {
            _DataSet = oDs;

            // The order matters: the dataset must be stored before the children receive it by ref.
            registerControl.Attach(ref _DataSet, this);
            TransShortcut.Bind(ref _DataSet, true);

            filterBinder.Initialize(ref _DataSet, this);

        }

        /// <summary>
        /// Requires BindLedgerTable to have run. Each call adds another ColumnChanged handler, so
        /// two calls refresh the title twice per rename.
        /// </summary>
        internal void SubscribeToTable()
        {
            _DataSet.Accounts.ColumnChanged
                += new System.Data.DataColumnChangeEventHandler(DataColumnChangeEventHandler);

            accountDetail.SetAccounts(ref _DataSet);

            registerControl.Bind(ref _DataSet);

            TransShortcut.RebuildView();

        }

        private void AdjustForSize()
        {
            // Centres the bar horizontally. Math.Max pins it to the left edge when the content is
            // narrower than the bar.
            accountBar.Location = new Point(Math.Max(0, (listPanel.Content.Width - accountBar.Width) / 2), 0);
            // The summary panel sits under the bar and takes the remaining height: content 600×400
            // with a 200×40 bar puts the bar at (200,0) and the panel at (0,40), sized 600×360.
            summaryPanel.Location = new Point(0, accountBar.Bottom);
            summaryPanel.Size = new Size(listPanel.Content.Width, listPanel.Content.Height - accountBar.Height);

        }




        #endregion
        #region Ledger methods

        /// <summary>
        /// (public) Display Account data
        /// </summary>
        /// <param name="noAc"></param>
        internal void ShowAccount(int noAc)
        {
            // The default cursor is restored only at the end, so an exception below leaves the
            // wait cursor showing.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            AcctID = noAc;
            // For example, noAc 7 gives the filter "AC_ID = 7".
            AccountFilter = String.Format("AC_ID = {0}", noAc);
            CategorySelection.TransactionRow dataItem = _DataSet.Accounts.FindById(noAc);

            int acRowIndex = _DataSet.Accounts.Rows.IndexOf((DataRow)dataItem);

            InitAcctDetails(dataItem.Name,
                             ((FinanceForm)TopLevelControl)
                                 .GetGroupName
                                 ((AccountKind)dataItem.AccountType));

            // The detail view is positioned by the row's index in Accounts.Rows, not by its Id.
            accountDetail.SetPosition(acRowIndex);
            registerControl.ShowAccount(noAc);

            TransShortcut.NotifyOverdue(noAc);

            // Runs after the register shows the account, so the analysis covers the new AcctID.
            PresentDataAnalysis();
            RefreshColour();

            this.BringToFront();
            this.Visible = true;

            this.Cursor = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// Keeps the current AcctID and re-filters it by key and value. Unlike ShowAccount, this
        /// does not call RefreshColour.
        /// </summary>
        internal void ShowAccountByKey(string key, string value)
        {
            FilterKey = key;
            FilterValue = value;
            registerControl.ShowAccount(AcctID);
            PresentDataAnalysis();
        }

        internal void ResetView()
        {
            // Empty key and value clear the extra filter on the current account.
            ShowAccountByKey("", "");
        }


        /// <summary>
        /// (protected) Releases the components of the control
        /// </summary>
        /// <param name="disposing">(In) whether or not the control is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Private methods

        /// <summary>
        /// (private)
        /// 
        /// Initialise account details
        /// </summary>
        /// <param name="name">(In)Account Name</param>
        /// <param name="type">(In)Account Type</param>
        private void InitAcctDetails(string name, string type)
        {
            // The title is always shown upper-cased.
            accountBar.Title = name.ToUpper();
            accountBar.Value = type;
        }

        /// <summary>
        /// (Private) Analyses Transaction data for the given Account
        /// </summary>
        /// 
        private void AnalyseTransactions(DataView dv, out decimal payments, out decimal deposits)
        {
            // Negative amounts are summed as deposits and zero or positive ones as payments, and
            // deposits are returned positive: amounts 50, -20 and -30 give payments 50 and
            // deposits 50.
            payments = deposits = 0;
            foreach (DataRowView Transaction in dv)
            {
                CategorySelection.SummaryRow dataItem = (CategorySelection.SummaryRow)Transaction.Row;
                if (dataItem.Amount < 0)
                    deposits += dataItem.Amount;
                else payments += dataItem.Amount;
            }
            deposits = Math.Abs(deposits);
        }

        /// <summary>
        /// shows analysis data supporting the bar the user clicked on
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Chart_BarClicked(object o, BarCharts.SelectionEventArgs e)
        {
            // Only a left-button click opens the popup.
            if (Control.MouseButtons != MouseButtons.Left)
                return;

            DateTime regularBegin;
            // Only bars whose label parses as a date open the popup, and that date is passed as
            // the period start.
            if (DateTime.TryParse(e.Item.Label, out regularBegin))
            {
                _ToolTip.Text = e.Item.Label + " - "
                    + (e.IsIncome ? "Income" : "Expenditure");

                _ToolTip.LoadData(ref _DataSet, AcctID, ((FinanceForm)TopLevelControl),
                    regularBegin, e.IsIncome);

                // LoadData refreshes the popup's contents in place, so Show is only needed when it
                // is hidden.
                if (!_ToolTip.Visible)
                {
                    _ToolTip.Show();
                }
            }
        }

        /// <summary>
        /// returns the incomings for the view
        /// </summary>
        /// <param name="dataView"></param>
        /// <returns></returns>
        private double RegularIncome(DataView dataView)
        {
            // Sums every row's signed Amount as a double, so 50 and -20 give 30.
            double result = 0;
            foreach (DataRowView transaction in dataView)
            {
                CategorySelection.SummaryRow transactionRow = (CategorySelection.SummaryRow)transaction.Row;
                result += (double)transactionRow.Amount;
            }
            return result;
        }


        /// <summary>
        /// Analysis zone category hover
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        void Chart_CatHover(object o, BarCharts.ItemClickEventArgs e)
        {
            // An index beyond categoryTotals throws, and an entry that is not an AccountTotal
            // becomes null, so Data.Name then throws.
            AccountTotal Data =
                categoryTotals[e.Index] as AccountTotal;

            // "C" formats the total as currency in the current culture.
            e.SetText(Data.Name
                    + "\n" + Data.Total.ToString("C"));
        }

        #endregion


        internal enum RowKind : int
        {
            Note = 4
        }
    }
}
