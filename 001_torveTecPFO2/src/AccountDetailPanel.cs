/*
 * Shows one account's detail: a collapsible budget header above a centred indicator, ledger grid
 * and end-period button, with the account's recurring transactions in a slide-out page.
 * BindDataSet must run before SubscribeEvents, because it stores the dataset that SubscribeEvents
 * hooks and passes to the child views. ShowRow then points every child view at one account. Header
 * expand and collapse, resizing and panel selection changes all rerun LayoutControls, and any
 * change to the recurring list reloads the ledger entries.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace torveTec.PFO2
{
	
	public partial class AccountDetailPanel : UserControl
	{
		#region Added methods

		internal int SelectedRow
		{
			get { return selectedRow; }
			set { selectedRow = value; }
		}

		internal DropDownPanel AccountHeader{ get { return headerPanel ; } }
		internal BudgetIndicator Indicator{ get { return budgetIndicator ; } }
		internal LedgerGrid LedgerView{ get { return ledgerGrid ; } }
		internal RecurringTransactionsControl RecurringView{ get { return recurringList ; } }

		#endregion Added methods

		#region Additional members

		private int selectedRow;

		private CategorySelection data;
		#endregion Additional members

		public AccountDetailPanel() : base()
		{
			// -1 marks that no account is shown yet, so OnAccountColumnChanged matches no row
			// until ShowRow stores a real account id.
			selectedRow = -1;
			InitializeComponent( );
			accountsPanel.SelectionChanged +=  new EventHandler( OnTreeChanged ) ;
			this.AccountHeader.Expanded += new EventHandler( OnHeaderExpanded );
			this.AccountHeader.Collapsed += new EventHandler( OnHeaderCollapsed );
			this.closePeriodButton.Click +=  new EventHandler( OnClosePeriodClick ) ;
			recurringList.Changed += new EventHandler( OnRecurringChanged );
		}

		private void OnHeaderCollapsed(object sender, EventArgs e){ LayoutControls(); }
		private void OnHeaderExpanded(object sender, EventArgs e){ LayoutControls(); }
		private void OnTreeChanged(object sender, EventArgs e){ LayoutControls(); }
		private void OnClosePeriodClick(object sender, EventArgs e){ this.ClosePeriod(); }

		private void OnAccountColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			CategorySelection.TransactionRow row = e.Row as CategorySelection.TransactionRow;
			// The header is refreshed only when the changed row is the account now shown and the
			// NAME column changed; edits to other accounts or other columns are ignored.
			if ( row.Id == this.SelectedRow && e.Column.ColumnName.Equals( "NAME" ) )
			{
				this.SetHeader( row.Name, ((AccountKind)row.AccountType).ToString() );
			}
		}
		private void OnRecurringChanged(object sender, EventArgs e){ ledgerGrid.ReloadEntries(); }
		
		/// <summary> 
		/// Raises the System.Windows.Forms.Control.Resize event.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e ) ;
			LayoutControls();
		}

		private void SetHeader(string title, string value)
		{
			headerPanel.Title = title.ToUpper ( );
			headerPanel.Value = value;
		}
		internal void SelectRow(int accountId)
		{
			this.LedgerView.UpdateAccountBalance( accountId );
		}

		internal void SaveHeader()
		{
			// Both header-state methods cast TopLevelControl to FinanceForm, so they only work
			// once the panel sits inside that form; the expanded state is kept in its Config.
			FinanceForm form = (FinanceForm)this.TopLevelControl;
			form.Config.CfCtrlBudgetExpanded = headerPanel.IsExpanded;
		}

		internal void ValidateAndPrompt()
		{
			FinanceForm form = (FinanceForm)this.TopLevelControl;
			// When the saved header state is collapsed, the header starts collapsed without
			// animating.
			if ( !form.Config.CfCtrlBudgetExpanded )
			{
				headerPanel.CollapseImmediately();
			}
		}

        /// <summary>
        /// Stores the shared dataset and hands this panel to the budget detail and ledger before
        /// SubscribeEvents does the data-driven binding.
        /// </summary>
        internal void BindDataSet(ref CategorySelection dataSet)
        {
			data = dataSet ;
			budgetDetail.SetController( this );
			ledgerGrid.SetWorkspace( this );
			recurringList.Bind( ref data, true );
		}

        internal void SubscribeEvents()
        {
			data.Accounts.ColumnChanged +=  new DataColumnChangeEventHandler( OnAccountColumnChanged ) ;
			budgetDetail.BindBudget( ref data );
			ledgerGrid.LoadLedger( ref data );
			recurringList.RebuildView();
		}

		internal void ShowRow(int accountId)
		{
			this.BringToFront();
			this.Visible = true ;
			this.SelectedRow = accountId;
			CategorySelection.TransactionRow account = data.Accounts.FindById( accountId );
			// n is the account's position in the Accounts table, which budgetDetail uses as a
			// row position.
			int n = data.Accounts.Rows.IndexOf( account );
			SetHeader( account.Name, ((FinanceForm)TopLevelControl).GetGroupName( (AccountKind)account.AccountType ) );

			// The code reads budgets[0], so the account needs at least one budget row; that first
			// row alone sets the indicator goal, the budget detail position and the budget id
			// given to the ledger.
			CategorySelection.BudgetRow[] budgets = account.GetBudgetRows();
			int budgetIndex = data.Budget.Rows.IndexOf( budgets[ 0 ] );
			this.Indicator.Budget = budgets[ 0 ].Goal;
			budgetDetail.SetPositions( n, budgetIndex );
			ledgerGrid.ShowAccount( accountId, budgets[ 0 ].Id );
			recurringList.NotifyOverdue( accountId );
		}

		private void LayoutControls()
		{
			// Header, indicator, grid and button panel are centred horizontally and clamped at 0
			// when the control is narrower than the child: with Width 640 and a 510-wide header, x
			// = (640 - 510) / 2 = 65. The content panel starts 20 pixels below the header, the
			// grid takes the height left between the indicator and the button panel, and the
			// button panel sits on the content panel's bottom edge.
			headerPanel.Location = new Point( Math.Max( 0, ( Width - headerPanel.Width ) / 2 ), 0 ) ;
			contentPanel.Location = new Point( 0, headerPanel.Bottom + 20 );
			contentPanel.Size = new Size( Width, outerPanel.Height - contentPanel.Top - 2 );
			budgetIndicator.Location = new Point( Math.Max( 0, (Width - budgetIndicator.Width) / 2 ), 0 );
			ledgerGrid.Location = new Point( Math.Max( 0, (Width - ledgerGrid.Width) / 2 ), budgetIndicator.Bottom + 20 );
			ledgerGrid.Size = new Size( ledgerGrid.Width, contentPanel.Height - ledgerGrid.Top - buttonPanel.Height - 10 );
			buttonPanel.Location = new Point( Math.Max( 0, ( Width - buttonPanel.Width ) / 2 ), contentPanel.Height - buttonPanel.Height );
		}

		private void ClosePeriod()
		{
			// The budget start date moves to today only when the ledger reports that the period
			// was closed.
			if ( ledgerGrid.ClosePeriod() )
				budgetDetail.SetStartDate( DateTime.Today );
		}
	}
}
