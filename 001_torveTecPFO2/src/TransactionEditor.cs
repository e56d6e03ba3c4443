/*
 * Shows one investment account's value in a collapsible header and its transactions in a second
 * collapsible panel, both working on a shared CategorySelection. Callers bind the data with
 * BindLedger, then call SubscribeLedger, then pick an account with ShowTransaction. UpdateTotals,
 * the Prices dialog and the layout methods all reach the owning FinanceForm through
 * TopLevelControl.
 */
using System;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// The investment account view: the holding's value under a header panel, its transactions
    /// below, and the price list behind the Prices button.
    /// </summary>
    public class TransactionEditor : UserControl
    {
        private DropDownPanel headerPanel;
        private PortfolioGrid balanceView;
        private Button btnPrices;
        private DropDownPanel transactionPanel;
        private TransactionGrid transactionGrid;
        private CategorySelection data;
        private int accountId;

        /// <summary>
        /// The transaction panel is added before the header. Because Dock Top places the last-added
        /// control first, the header ends up above the transactions.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel = new DropDownPanel();
            this.balanceView = new PortfolioGrid();
            this.btnPrices = new Button();
            this.transactionPanel = new DropDownPanel();
            this.transactionGrid = new TransactionGrid();
            this.headerPanel.SuspendLayout();
            this.transactionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.balanceView);
            this.headerPanel.Controls.Add(this.btnPrices);
            this.headerPanel.Dock = DockStyle.Top;
            this.headerPanel.ExpandedHeight = 120;
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(600, 120);
            this.headerPanel.TabIndex = 0;
            // 
            // balanceView
            // 
            this.balanceView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.balanceView.Location = new System.Drawing.Point(6, 44);
            this.balanceView.Name = "balanceView";
            this.balanceView.Size = new System.Drawing.Size(500, 68);
            this.balanceView.TabIndex = 0;
            // 
            // btnPrices
            // 
            this.btnPrices.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPrices.Location = new System.Drawing.Point(514, 44);
            this.btnPrices.Name = "btnPrices";
            this.btnPrices.Size = new System.Drawing.Size(75, 23);
            this.btnPrices.TabIndex = 1;
            this.btnPrices.Text = "&Prices...";
            this.btnPrices.Click += new EventHandler(this.OnPricesClick);
            // 
            // transactionPanel
            // 
            this.transactionPanel.Controls.Add(this.transactionGrid);
            this.transactionPanel.Dock = DockStyle.Top;
            this.transactionPanel.ExpandedHeight = 300;
            this.transactionPanel.Name = "transactionPanel";
            this.transactionPanel.Size = new System.Drawing.Size(600, 300);
            this.transactionPanel.TabIndex = 1;
            this.transactionPanel.Title = "Transactions";
            // 
            // transactionGrid
            // 
            this.transactionGrid.Dock = DockStyle.Fill;
            this.transactionGrid.Name = "transactionGrid";
            this.transactionGrid.TabIndex = 0;
            // 
            // TransactionEditor
            // 
            this.AutoScroll = true;
            this.Dock = DockStyle.Fill;
            this.Controls.Add(this.transactionPanel);
            this.Controls.Add(this.headerPanel);
            this.Name = "TransactionEditor";
            this.Size = new System.Drawing.Size(600, 440);
            this.headerPanel.ResumeLayout(false);
            this.transactionPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public TransactionEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The holding's value line; the transaction grid recalculates and redraws it.
        /// </summary>
        internal PortfolioGrid BalanceView
        {
            get { return balanceView; }
        }

        /// <summary>
        /// Stores the shared data first, so that SubscribeLedger, ShowTransaction and UpdateTotals,
        /// which all read data, find it set.
        /// </summary>
        internal void BindLedger(ref CategorySelection db)
        {
            data = db;
            balanceView.BindLedger(ref data);
        }

        internal void SubscribeLedger()
        {
            transactionGrid.BindSummary(ref data, this);
            transactionGrid.BindData(ref data);
        }

        /// <summary>
        /// Shows the investment account id: its value line and its transactions.
        /// </summary>
        internal void ShowTransaction(int id)
        {
            // Kept so that UpdateTotals and the Prices dialog act on the account last shown.
            accountId = id;
            headerPanel.Title = data.Accounts.FindById(id).Name;
            balanceView.ShowAccount(id);
            transactionGrid.FilterByInvoice(id);
            BringToFront();
            Visible = true;
        }

        /// <summary>
        /// Shows the holding's stored value in the header and repaints the account tree's
        /// balances.
        /// </summary>
        internal void UpdateTotals()
        {
            // The N format gives group separators and two decimals in the current culture, so
            // 1234.5 shows as 1,234.50 under en-US. The cast requires this control to sit inside a
            // FinanceForm.
            headerPanel.Value = data.Accounts.FindById(accountId).Balance.ToString("N");
            ((FinanceForm)TopLevelControl).SchedulePanel.Refresh();
        }

        private void OnPricesClick(object sender, EventArgs e)
        {
            // ShowDialog blocks until the price list closes, so the value line is recalculated and
            // repainted only after any price edits.
            new TransactionEditorForm(ref data, accountId, (FinanceForm)TopLevelControl).ShowDialog(this);
            balanceView.UpdateBalance();
            balanceView.Refresh();
            UpdateTotals();
        }

        /// <summary>
        /// Keeps the panels' state in the configuration; RestoreLayout applies it.
        /// </summary>
        internal void ApplySettings()
        {
            PfoConfig config = ((FinanceForm)TopLevelControl).Config;
            config.InvAccDetailsExpanded = headerPanel.IsExpanded;
            config.InvAccTxShortcutExpanded = transactionPanel.IsExpanded;
            // While collapsed, the current Height is not stored; the remembered ExpandedHeight is
            // kept instead, so a later RestoreLayout opens the panel at its last expanded size.
            config.InvAccTxShortcutHeight = transactionPanel.IsExpanded ? transactionPanel.Height : transactionPanel.ExpandedHeight;
        }

        internal void RestoreLayout()
        {
            PfoConfig config = ((FinanceForm)TopLevelControl).Config;
            // The saved height goes into both Height and ExpandedHeight before the expanded flags
            // are set, so an expanded panel opens at that height.
            transactionPanel.Height = transactionPanel.ExpandedHeight = config.InvAccTxShortcutHeight;
            headerPanel.IsExpanded = config.InvAccDetailsExpanded;
            transactionPanel.IsExpanded = config.InvAccTxShortcutExpanded;
        }
    }
}
