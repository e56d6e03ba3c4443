using System;
using System.Data;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// The home view (SelectView(-255)): a summary of the top-level accounts and investment sets
    /// with their totals and the net worth, under a header panel that stays centred, and the
    /// recurring transactions of all accounts with their overdue reminder.
    /// </summary>
    public class TopPanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DropDownPanel summaryPanel;
        private ListView summaryList;
        private ColumnHeader nameColumn;
        private ColumnHeader totalColumn;
        private RecurringTransactionsControl recurringList;
        private CategorySelection database;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.summaryPanel = new DropDownPanel();
            this.summaryList = new ListView();
            this.nameColumn = new ColumnHeader();
            this.totalColumn = new ColumnHeader();
            this.recurringList = new RecurringTransactionsControl();
            this.summaryPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // summaryPanel
            // 
            this.summaryPanel.AccentColor = System.Drawing.Color.SteelBlue;
            this.summaryPanel.AutoCollapse = true;
            this.summaryPanel.Controls.Add(this.summaryList);
            this.summaryPanel.ExpandedHeight = 300;
            this.summaryPanel.HeaderHeight = 27;
            this.summaryPanel.IsExpanded = true;
            this.summaryPanel.Location = new System.Drawing.Point(12, 3);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.ShowDropButton = false;
            this.summaryPanel.Size = new System.Drawing.Size(510, 300);
            this.summaryPanel.TabIndex = 0;
            this.summaryPanel.Title = "SUMMARY";
            // 
            // summaryList
            // 
            this.summaryList.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.totalColumn });
            this.summaryList.Dock = DockStyle.Fill;
            this.summaryList.FullRowSelect = true;
            this.summaryList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.summaryList.Name = "summaryList";
            this.summaryList.TabIndex = 0;
            this.summaryList.View = View.Details;
            this.nameColumn.Text = "Account";
            this.nameColumn.Width = 300;
            this.totalColumn.Text = "Total";
            this.totalColumn.TextAlign = HorizontalAlignment.Right;
            this.totalColumn.Width = 180;
            // 
            // recurringList
            // 
            this.recurringList.Location = new System.Drawing.Point(12, 313);
            this.recurringList.Name = "recurringList";
            this.recurringList.Size = new System.Drawing.Size(510, 190);
            this.recurringList.TabIndex = 1;
            // 
            // TopPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.summaryPanel);
            this.Controls.Add(this.recurringList);
            this.Name = "TopPanel";
            this.Size = new System.Drawing.Size(594, 514);
            this.summaryPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public TopPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The recurring list fills the height below the summary, which follows its collapsing.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            summaryPanel.Location = new System.Drawing.Point(Math.Max(0, (this.Width - summaryPanel.Width) / 2), 3);
            recurringList.SetBounds(summaryPanel.Left, summaryPanel.Bottom + 10, summaryPanel.Width, Math.Max(0, this.Height - summaryPanel.Bottom - 20));
        }

        internal void LoadDataSet(ref CategorySelection data)
        {
            database = data;
            // Not filtered by account: the home view lists every account's items.
            recurringList.Bind(ref database, false);
        }

        /// <summary>
        /// Lists each top-level account and investment set with its total, the sets' own balance
        /// plus everything below them, and puts the net worth in the header.
        /// </summary>
        internal void RefreshView()
        {
            summaryList.Items.Clear();
            if (database == null)
                return;
            AccountTreeControl tree = ((FinanceForm)TopLevelControl).SchedulePanel;
            decimal netWorth = 0;
            foreach (int rootId in new int[] { -1, -2 })
            {
                DataView view = new DataView(database.Accounts, string.Format("PARENT_ID = {0}", rootId), "NAME", DataViewRowState.CurrentRows);
                foreach (DataRowView rowView in view)
                {
                    CategorySelection.TransactionRow row = (CategorySelection.TransactionRow)rowView.Row;
                    // Accounts with bit 1 of FLAGS set are left out, as in the tree's totals.
                    if ((row.Flags & 1) == 1)
                        continue;
                    decimal total = row.Balance + tree.ComputeBalance(row.Id, rootId == -2);
                    netWorth += total;
                    summaryList.Items.Add(new ListViewItem(new string[] { row.Name, total.ToString("N") }));
                }
                view.Dispose();
            }
            summaryPanel.Value = netWorth.ToString("N");
            recurringList.RebuildView();
        }

        internal void ShowPanel(int id)
        {
            RefreshView();
            this.BringToFront();
            this.Visible = true;
            recurringList.NotifyOverdue(id);
        }

        internal void SaveLayout()
        {
            ((FinanceForm)TopLevelControl).Config.TcSummaryExpanded = summaryPanel.IsExpanded;
            recurringList.SaveWindowState();
        }

        internal void ExpandCollapsedSections()
        {
            // A summary saved as collapsed starts collapsed, without animating.
            if (!((FinanceForm)TopLevelControl).Config.TcSummaryExpanded)
                summaryPanel.CollapseImmediately();
        }
    }
}
