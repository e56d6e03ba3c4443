using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public partial class AccountListControl
	{
		private App.Drawing.ListingControl accountGrid;

		internal App.Drawing.ListingControl AccountGrid
		{
			get
			{
				return accountGrid;
			}
		}

		private partial class AccountRowItem
		{
			private decimal amount;
			private int count;
			private int accountID;

			internal int AccountID
			{
				get
				{
					return accountID;
				}
			}

			public AccountRowItem(int accountID, string name) : base(name)
			{
				this.accountID = accountID;
			}
		}

		/// <summary>
		/// Lists the account at this position of accountView, with its balance (its own and its
		/// sub-accounts') and check boxes for the Hidden, Locked and Closed flags.
		/// </summary>
		void AddRow(int index)
		{
			CategorySelection.TransactionRow account = (CategorySelection.TransactionRow)accountView[index].Row;
			AccountRowItem item = new AccountRowItem(account.Id, account.Name);
			item.Amount = account.Balance + ((FinanceForm)TopLevelControl).SchedulePanel.ComputeBalance(account.Id, false);
			AccountGrid.Items.Add(item);
			AddCheckBox(wdColumnDef1, index, (account.Flags & HiddenFlag) == HiddenFlag);
			AddCheckBox(wdColumnDef4, index, (account.Flags & LockedFlag) == LockedFlag);
			AddCheckBox(wdColumnDef22, index, (account.Flags & ClosedFlag) == ClosedFlag);
		}

		void AddCheckBox(App.Drawing.ColumnHeaderButton column, int row, bool isChecked)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Checked = isChecked;
			checkBox.BackColor = Color.Transparent;
			checkBox.Size = new Size(15, 15);
			AccountGrid.AddControl(checkBox, AccountGrid.Columns.IndexOf(column), row, App.Drawing.CellAlignment.Centre | App.Drawing.CellAlignment.VCentre);
		}

		/// <summary>
		/// Draws one line per listed account, in grid order, through the month-end balances of the
		/// last twelve months; a closed account's line is hidden.
		/// </summary>
		void UpdateBar()
		{
			rowGroups.Clear();
			DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-11);
			foreach (DataRowView row in accountView)
			{
				CategorySelection.TransactionRow account = (CategorySelection.TransactionRow)row.Row;
				bool visible = (account.Flags & ClosedFlag) != ClosedFlag;
				ArrayList line = new ArrayList();
				for (DateTime month = first; month <= DateTime.Today; month = month.AddMonths(1))
				{
					DataView view = new DataView(db.Trans, string.Format(CultureInfo.InvariantCulture, "AC_ID = {0} AND TRDATE < #{1:MM/dd/yyyy}#", account.Id, month.AddMonths(1)), "", DataViewRowState.CurrentRows);
					line.Add(new BarCharts.VisibleDataPoint(month.ToString("MMM"), (double)GetSum(view), visible));
					view.Dispose();
				}
				rowGroups.Add(line);
			}
			wdBarControl1.LoadSeries(rowGroups);
		}

		private void InitializeComponent()
		{
			this.wdSplitContainer = new SplitContainer();
			this.wdBarControl1 = new BarCharts.LineChart();
			this.accountGrid = new App.Drawing.ListingControl();
			this.wdColumnDef2 = new App.Drawing.ColumnHeaderButton("NAME", "Account", true, true, false, 200, StringAlignment.Near);
			this.wdColumnDef3 = new App.Drawing.ColumnHeaderButton("BALANCE", "Balance", true, true, false, 100, StringAlignment.Far);
			this.wdColumnDef5 = new App.Drawing.ColumnHeaderButton("", "", false, false, false, 40, StringAlignment.Center);
			this.wdColumnDef1 = new App.Drawing.ColumnHeaderButton("", "Hidden", false, false, false, 60, StringAlignment.Center);
			this.wdColumnDef4 = new App.Drawing.ColumnHeaderButton("", "Locked", false, false, false, 60, StringAlignment.Center);
			this.wdColumnDef22 = new App.Drawing.ColumnHeaderButton("", "Closed", false, false, false, 60, StringAlignment.Center);
			this.wdSplitContainer.Panel1.SuspendLayout();
			this.wdSplitContainer.Panel2.SuspendLayout();
			this.wdSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// wdSplitContainer: the balance lines above, the accounts below
			// 
			this.wdSplitContainer.Dock = DockStyle.Fill;
			this.wdSplitContainer.Orientation = Orientation.Horizontal;
			this.wdSplitContainer.Panel1.Controls.Add(this.wdBarControl1);
			this.wdSplitContainer.Panel2.Controls.Add(this.accountGrid);
			this.wdSplitContainer.Size = new Size(574, 322);
			this.wdSplitContainer.SplitterDistance = 130;
			this.wdBarControl1.Dock = DockStyle.Fill;
			this.wdBarControl1.Name = "wdBarControl1";
			this.accountGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
			this.accountGrid.Columns.AddRange(new App.Drawing.ColumnHeaderButton[] {
				this.wdColumnDef2, this.wdColumnDef3, this.wdColumnDef5, this.wdColumnDef1, this.wdColumnDef4, this.wdColumnDef22});
			this.accountGrid.FooterVisible = true;
			this.accountGrid.Location = new Point(0, 0);
			this.accountGrid.Name = "accountGrid";
			this.accountGrid.Size = new Size(524, 188);
			this.accountGrid.TabIndex = 0;
			this.Controls.Add(this.wdSplitContainer);
			this.Name = "AccountListControl";
			this.Size = new Size(574, 322);
			this.wdSplitContainer.Panel1.ResumeLayout(false);
			this.wdSplitContainer.Panel2.ResumeLayout(false);
			this.wdSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
