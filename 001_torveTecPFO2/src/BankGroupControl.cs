/*
 * Hosts a collapsible header panel that holds an account detail view, with the account list for
 * the selected group below it. SetLedger stores the ledger, InitializeBindings subscribes to the
 * accounts table and passes the ledger to both children, and ShowAccount then fills the list, sets
 * the header caption and points the detail view at the account's row. Table events keep the
 * caption and the list current, and every layout pass, expand or collapse re-centers the children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using AccountBar = torveTec.PFO2.DropDownPanel;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
	public class BankGroupControl : UserControl
	{
		private IContainer components;
		private AccountListControl accountList;
		private AccountBar accountBar;
		private AccountDetailControl accountDetail;
		private Ledger db;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing );
		}

		private void InitializeComponent()
		{
			this.accountBar = new AccountBar();
			this.accountDetail = new AccountDetailControl();
			this.accountList = new AccountListControl();
			this.accountBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// wdXPInline1
			// 
			this.accountBar.ShowDropButton = false;
			this.accountBar.AccentColor = System.Drawing.Color.SteelBlue;
			this.accountBar.Title = "Bank Group";
			this.accountBar.HeaderHeight = 27;
			this.accountBar.ButtonHoverColor = System.Drawing.Color.LightSlateGray;
			this.accountBar.Controls.Add(this.accountDetail);
			this.accountBar.BorderColor = System.Drawing.Color.Gainsboro;
			this.accountBar.ExpandedHeight = 120;
			this.accountBar.IsExpanded = true;
			this.accountBar.Value = null;
			this.accountBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.accountBar.ButtonBorderColor = System.Drawing.Color.Silver;
			this.accountBar.ButtonFillColor = System.Drawing.Color.White;
			this.accountBar.Location = new System.Drawing.Point(12, 0);
			this.accountBar.Name = "wdXPInline1";
			this.accountBar.Padding = new System.Windows.Forms.Padding(3);
			this.accountBar.BackgroundColor = System.Drawing.Color.Transparent;
			this.accountBar.HoverBorderColor = System.Drawing.Color.LightSlateGray;
			this.accountBar.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.accountBar.Size = new System.Drawing.Size(510, 173);
			this.accountBar.TabIndex = 2;
			this.accountBar.TabStop = true;
			this.accountBar.DisabledTextColor = System.Drawing.Color.Gray;
			// 
			// cfAccountDetailCtrl1
			// 
			this.accountDetail.BackColor = System.Drawing.SystemColors.ControlLight;
			this.accountDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this.accountDetail.InfoMode = false;
			this.accountDetail.Location = new System.Drawing.Point(3, 40);
			this.accountDetail.Name = "cfAccountDetailCtrl1";
			this.accountDetail.ReconciliationVisible = false;
			this.accountDetail.Size = new System.Drawing.Size(504, 130);
			this.accountDetail.TabIndex = 1;
			// 
			// cfSummaryCtrl1
			// 
			this.accountList.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			this.accountList.Total = new decimal(new int[] {
				0,
				0,
				0,
				0});
			this.accountList.Location = new System.Drawing.Point(10, 183);
			this.accountList.Name = "cfSummaryCtrl1";
			this.accountList.Size = new System.Drawing.Size(574, 322);
			this.accountList.TabIndex = 1;
			// 
			// BankGroupCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.accountBar);
			this.Controls.Add(this.accountList);
			this.Name = "BankGroupCtrl";
			this.Size = new System.Drawing.Size(594, 514);
			this.accountBar.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        int selectedAccountId = -1;

		internal int SelectedAccountId
		{
			get
			{
				return selectedAccountId;
			}

			set
			{
				selectedAccountId = value;
			}
		}

		public BankGroupControl()
		{
			InitializeComponent();
			accountBar.Expanded += new EventHandler(this.AccountBar_Expanded);
			accountBar.Collapsed += new EventHandler(this.AccountBar_Collapsed);
		}

		private void AccountBar_Collapsed(object sender, EventArgs e)
		{
			this.LayoutChildren();
		}

		private void AccountBar_Expanded(object sender, EventArgs e)
		{
			this.LayoutChildren();
		}

		/// <summary>
		/// Reacts only to a NAME change on the selected account, refreshing the caption with the
		/// new name and the name of the account's kind.
		/// </summary>
		private void Db_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			CategorySelection.TransactionRow r = (CategorySelection.TransactionRow)e.Row;

			if (r.Id != SelectedAccountId)
				return;

			if (e.Column.ColumnName.Equals("NAME"))
				this.SetCaption(r.Name, ((AccountKind)r.AccountType).ToString());
		}

		/// <summary> reloads the shown account when accounts are added or deleted </summary>
		private void DataTable_EventHandler(object sender, CategorySelection.AccountsRowChangeEvent e)
		{
			if (!this.Enabled)
				return;

			// Changes to rows of any other account type are ignored.
			if (e.Row.AccountType != (int)AccountKind.CashFlowGroup)
				return;

			if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete)
				ShowAccount(SelectedAccountId);
		}

		protected override void OnLayout(LayoutEventArgs c)
		{
			base.OnLayout (c);
			LayoutChildren();
		}

		void SetCaption(string name, string text)
		{
			// The title is shown upper-cased; Value carries the secondary text.
			accountBar.Title = name.ToUpper();
			accountBar.Value = text;
		}
	
		/// <summary> set the account data </summary>
		/// <param name="ledger">The ledger we are using to draw this control.</param>
		internal void SetLedger(ref Ledger ledger)
		{
			this.db = ledger;
		}

		internal void InitializeBindings()
		{
			// Link in the column-changed area in the datatable
			db.Accounts.ColumnChanged += new DataColumnChangeEventHandler(Db_ColumnChanged);
			db.Accounts.AccountsRowChanged += new CategorySelection.AccountsRowChangeEventHandler(this.DataTable_EventHandler);
			// The list must have the ledger bound before ShowAccount filters and fills it.
			accountList.BindLedger(ref db);
			accountDetail.SetAccounts(ref db);
		}

		internal void UpdateMainFormHeader()
		{
			((FinanceForm)TopLevelControl).Config.BankGrpDetailsExpanded = accountBar.IsExpanded;
		}

		internal void RefreshHeaderIfVisible()
		{
			// Collapses the header at once when the saved setting says it was collapsed; an
			// expanded setting leaves it unchanged.
			if (!((FinanceForm)TopLevelControl).Config.BankGrpDetailsExpanded)
				accountBar.CollapseImmediately();
		}

		/// <summary> shows the given account and its sub accounts </summary>
		internal void ShowAccount(int position)
		{
			SelectedAccountId = position;
			accountList.ShowAccounts(position);
			
			// The row is looked up after the list is filled; the root id -1 has no row and shows
			// as "Accounts".
			CategorySelection.TransactionRow i = db.Accounts.FindById(position);
			// IndexOf gives -1 when no row was found.
			int start = db.Accounts.Rows.IndexOf(i);
			SetCaption(i != null ? i.Name : "Accounts", ((FinanceForm)TopLevelControl).GetGroupName(i != null ? (AccountKind)i.AccountType : AccountKind.CashFlowGroup));
			accountDetail.SetPosition(start);
			// The root has no details of its own; the table's first account would show instead.
			accountDetail.Visible = i != null;

			BringToFront();
			Visible = true;
		}

		/// <summary>
		/// Centers the header at the top and places the list 10 px below it, leaving 10 px at the
		/// bottom; for example, a height of 514 and a header bottom of 173 put the list at y 183
		/// with a height of 321.
		/// </summary>
		void LayoutChildren()
		{
			accountBar.Location = new Point(Math.Max(0,(Width - accountBar.Width)/2), 0);

			accountList.Location = new Point(Math.Max(0, (Width - accountList.Width) / 2), accountBar.Bottom + 10);
			accountList.Size = new Size(accountList.Width, Height - accountBar.Bottom - 10 - 10);
		}
	}
}
