/*
 * Lists the transactions of one investment in an owner-drawn grid with a running balance, and
 * adds, edits and deletes them through InvestmentTransactionForm. BindData builds a DataView over
 * the Itrans table sorted by TRDATE, FilterByInvoice narrows it to one INV_ID, and RefreshRows
 * rebuilds the grid items from that view. BindSummary must supply the editor before any refresh,
 * since RefreshRows updates the editor's balance view and totals. Each grid item keeps only a row
 * id, so painting, tooltips, editing and deleting look the row up again in Itrans. Transfers and
 * dividends keep a linked Trans row whose amount is mirrored into the schedule panel's account
 * balances.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace torveTec.PFO2
{

	public partial class TransactionGrid : UserControl
	{
		#region Added members

		private ToolTip toolTip;

		private int selectedRow;
		/// <summary>
		/// Holds the investment id set by FilterByInvoice; new rows take it as their InvId.
		/// </summary>
		public int SelectedRow
        {
			get { return selectedRow ; }
			set { selectedRow = value ; }
		}

        private CategorySelection data;

		private DataView view;

		private TransactionEditor editor;
		/// <summary>
		/// Only the editor is kept here; the dataset reaches this control through BindData.
		/// </summary>
		internal void BindSummary(ref CategorySelection dataSet, TransactionEditor transactionEditor)
        {
			editor = transactionEditor ;
		}
		#endregion Added members

		public TransactionGrid() : base()
        {
			toolTip = new ToolTip( );
			InitializeComponent();
			Grid.ColumnItemPaint += new App.Drawing.PaintItemHandler( PaintRow );
			Grid.HeaderColumnEvent += new App.Drawing.RowEventHandler( OnCellHover );
			Grid.List.KeyDown +=  new KeyEventHandler( OnGridKeyDown ) ;
			Grid.ListItemSelected += new App.Drawing.RowChangeHandler( OnRowActivated );
		}

		private void OnMenuOpening(object sender, System.ComponentModel.CancelEventArgs e){
			// Edit and Delete appear only when at least one row is selected; New is always shown.
			int n = Grid.SelectedIndices.Count;
			editMenuItem.Visible = n > 0;
			deleteMenuItem.Visible = n > 0;
		}

        private void OnCellHover(object sender, App.Drawing.TargetMouseEventArgs e)
        {
			// A null target or a Delta of -1 hides the tip; otherwise Delta is passed on as the
			// row index.
			if ( e.Target == null || e.Delta == -1 )
			{
				toolTip.Hide( this ) ;
				return ;
			}
			ShowTruncatedTip( e.Target, e.Delta );
		}

        private void OnRowActivated(object sender, App.Drawing.IndexEventArgs e){
			if ( Grid.SelectedIndices.Count > 0 )
			{
				OnEditClick( null, null ) ;
			}
		}

		private void OnDeleteClick(object sender, EventArgs e){ DeleteSelected(); }

		private void OnAddClick(object sender, EventArgs e){ AddTransaction(); }

		/// <summary>
		/// Delete removes the selected rows and Ctrl+A selects all rows; both mark the key as
		/// handled.
		/// </summary>
		private void OnGridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e){ if ( e.KeyCode == Keys.Delete && Grid.SelectedIndices.Count > 0 ) { DeleteSelected(); e.Handled = true ; }
            if (e.KeyCode == Keys.A && e.Control) { Grid.SelectAll(); e.Handled = true; } }

		private void OnEditClick(object sender, EventArgs e){ EditSelected(); }

        private void AddTransaction()
        {
			InvestmentTransactionForm dialog = new InvestmentTransactionForm( data, SelectedRow, false );
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				DataRowView rowView = (DataRowView)view.AddNew();
				CategorySelection.ItransRow row = rowView.Row as CategorySelection.ItransRow;
				row.InvId = SelectedRow;
				row.TrDate = dialog.GetDate();
				row.Description = dialog.GetDescription();

				// A transfer stores a negative value on the investment row and creates a linked
				// Trans row with reference TXFR for the other account, each row holding the
				// other's id in ItxId and CftxId. The other account's balance is then raised by
				// the positive amount.
				if ( dialog.GetTransactionType() == TransactionType.Transfer )
				{
					decimal value;
					row.TrValue = value = -dialog.GetAmount();
					row.Amount = value;
					row.Description = string.Format( ">To {0}> {1}", dialog.GetAccountName(), dialog.GetDescription() );
					CategorySelection.SummaryRow summary = data.Trans.NewTransRow();
					summary.TrDate = dialog.GetDate();
					summary.Reference = "TXFR";
					CategorySelection.TransactionRow account = data.Accounts.FindById( SelectedRow );
					summary.Description = string.Format( "{0} {1}{2} {3}", ((FinanceForm)TopLevelControl).Config.TxFromBegin.Trim(), account.Name, ((FinanceForm)TopLevelControl).Config.TxFromEnd, dialog.GetDescription() );
					summary.Amount = dialog.GetAmount();
					summary.AccountId = dialog.GetAccountId();
					summary.Category = ((FinanceForm)TopLevelControl).Config.RptInvestmentTransferCategoryID;
					summary.ItxId = row.Id;
					row.CftxId = summary.Id;
					summary.EndEdit();
					data.Trans.Rows.Add( summary );
					((FinanceForm)TopLevelControl).SchedulePanel.AdjustBalance( dialog.GetAmount(), dialog.GetAccountId() );
				}
				else if ( (int)dialog.GetTransactionType() >= 2 )
				{
					// Amount-only types store the same signed value in TrValue and Amount:
					// negative for a withdrawal, positive for the rest.
					decimal value = dialog.GetTransactionType() == TransactionType.Withdrawal ? -dialog.GetAmount() : dialog.GetAmount();
					row.TrValue = value;
					row.Amount = value;
				}
				else
				{
					// Quantity types get a negative quantity when the type is 0, so 10 units at
					// 5.00 give Qty -10 and TrValue -50.
					row.Qty = (int)dialog.GetTransactionType() == 0 ? -dialog.GetQuantity() : dialog.GetQuantity();
					row.Price = dialog.GetUnitPrice();
					row.TrValue = row.Qty * row.Price;
				}
				row.TrType = (int)dialog.GetTransactionType();

				rowView.EndEdit();
				RefreshRows();
			}
		}

		private void EditSelected()
        {
			// Only the first selected item is edited; the id stored on the item is used to find
			// the Itrans row.
			CategoryBase node = Grid.Items[ (int)Grid.SelectedIndices[0] ] as CategoryBase;
            CategorySelection.ItransRow row = this.data.Itrans.FindById( node.Quantity );
			// Type 5 rows are routed to EditDividend, which also updates the linked Trans row.
			if ( row.TrType == 5 ) // dividend or interest rec'd - special case
			{
				EditDividend( row );
				return ;
			}

			InvestmentTransactionForm dialog = new InvestmentTransactionForm( this.data, this.SelectedRow, true );
			dialog.SetDate( row.TrDate );
			dialog.SetDescription( row.Description );
			dialog.SetTransactionType( (TransactionType)row.TrType );
			dialog.SetQuantity( row.IsQtyNull() ? 0 : row.Qty );
			dialog.SetUnitPrice( row.IsPriceNull() ? 0 : row.Price );
			// The dialog always gets a positive amount; on save the sign is set again from the
			// chosen type.
			dialog.SetAmount( row.IsAmountNull() ? 0 : Math.Abs( row.Amount ) );
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				row.TrDate = dialog.GetDate();
				row.TrType = (int)dialog.GetTransactionType();
                row.Description = dialog.GetDescription();
				// Changing the type clears the fields the new kind does not use: amount types null
				// Qty and Price, and quantity types null Amount.
				if ( (int)dialog.GetTransactionType() >= 2 )
				{
					decimal value = dialog.GetTransactionType() == TransactionType.Withdrawal ? -dialog.GetAmount() : dialog.GetAmount();
					row.TrValue = value;
					row.Amount = value;
                    row.SetQtyNull();
                    row.SetPriceNull();
                }
				else
				{
					row.Qty = row.TrType == 0 ? -dialog.GetQuantity() : dialog.GetQuantity();
					row.Price = dialog.GetUnitPrice();
					row.TrValue = row.Qty * row.Price;
                    row.SetAmountNull();
				}

				row.EndEdit();
				RefreshRows();
			}
		}

        private void EditDividend(CategorySelection.ItransRow row)
        {
			InvestmentTransactionForm dialog = new InvestmentTransactionForm( data, SelectedRow, true );
			dialog.SetDate( row.TrDate );
			dialog.SetDescription( row.Description );
			dialog.SetTransactionType( (TransactionType)row.TrType );
			dialog.SetQuantity( row.IsQtyNull() ? 0 : row.Qty );
			dialog.SetUnitPrice( row.IsPriceNull() ? 0 : row.Price );
			// The stored amount is negative, so the dialog shows it negated and the saved value is
			// negated back.
			dialog.SetAmount( row.IsAmountNull() ? 0 : - row.Amount );

			CategorySelection.SummaryRow summary = data.Trans.FindById( row.CftxId );
			if ( summary != null )
				dialog.SetAccountId( summary.AccountId );
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				row.TrDate = dialog.GetDate();
				row.Description = dialog.GetDescription();
				decimal value;
				row.TrValue = value = - dialog.GetAmount();
				row.Amount = value;
				row.EndEdit();
				summary = data.Trans.FindById( row.CftxId );
				((FinanceForm)TopLevelControl).SchedulePanel.AdjustBalance( - ( summary.Amount - dialog.GetAmount() ), summary.AccountId );
				summary.Amount = dialog.GetAmount();
				summary.TrDate = dialog.GetDate();
				RefreshRows();
			}
		}

		private void DeleteSelected()
        {
			string message = Localizer.Bold( Localizer.Italic( Localizer.DeleteTransactionCaption ) ) + "\\n" ;
			if ( ((FinanceForm)TopLevelControl).AskConfirmation( message, "" ) == DialogResult.OK )
			{
				// delete transactions
				((FinanceForm)TopLevelControl).SetProgressStatus( "Deleting transactions ...", true, true );
				((FinanceForm)TopLevelControl).ProgressBar.Maximum = Grid.SelectedIndices.Count;
				
				// Indices are sorted and walked from highest to lowest, so removing an item never
				// shifts an index that is still waiting to be processed.
				Grid.SelectedIndices.Sort();
				for ( int i = Grid.SelectedIndices.Count - 1 ; i >= 0 ; i-- )
				{
					int n = (int)Grid.SelectedIndices[ i ] ;
					CategoryBase node = Grid.Items[ n ] as CategoryBase ;
					CategorySelection.ItransRow row = data.Itrans.FindById( node.Quantity ) ;
					// A linked Trans row has its amount taken back out of its account balance and
					// is deleted along with the investment row.
					if ( !row.IsCftxIdNull() )
					{
						CategorySelection.SummaryRow summary = data.Trans.FindById( row.CftxId );
						if ( summary != null )
						{
							((FinanceForm)TopLevelControl).SchedulePanel.AdjustBalance( - summary.Amount, summary.AccountId );
							summary.Delete( );
						}
					}
					row.Delete( );
					Grid.Items.Remove( node ) ;
					Grid.SelectedIndices.RemoveAt( i ) ;
					((FinanceForm)TopLevelControl).ProgressBar.PerformStep();
				}
				((FinanceForm)TopLevelControl).ClearProgress();
				RefreshRows();
			}
		}

		private void RefreshRows()
        {
			Grid.ClearItems();

			// The balance accumulates over the view in TRDATE order and counts a null TrValue as
			// 0: values 100 and -30 give the two items balances of 100 and 70.
			decimal balance = 0 ;
			foreach ( DataRowView rowView in view )
			{
				CategorySelection.ItransRow row = rowView.Row as CategorySelection.ItransRow ;
				balance += row.IsTrValueNull() ? 0 : row.TrValue ;

				CategoryBase node = new CategoryBase( row.Id );
				node.Amount = balance;
				Grid.Items.Add( node );
			}
			editor.BalanceView.Refresh();
			editor.BalanceView.UpdateBalance();
			editor.UpdateTotals();
		}

		/// <summary>
		/// Any earlier view is disposed before a new one is built over the current rows of Itrans.
		/// </summary>
		internal void BindData(ref CategorySelection dataSet){ data = dataSet ; Grid.ClearItems() ; if ( view != null ) { view.Dispose() ; } view = new System.Data.DataView( (DataTable)data.Itrans, "", "TRDATE", DataViewRowState.CurrentRows ); }

        internal void FilterByInvoice(int investmentId)
        {
			SelectedRow = investmentId;
			view.RowFilter = "INV_ID = " + investmentId ;
			RefreshRows();
			// Scrolls to the last item, which is the latest date under the TRDATE sort.
			Grid.ScrollToItem( Grid.Items.Count - 1, true );
		}

        private void ShowTruncatedTip(App.Drawing.ColumnHeaderButton column, int rowIndex)
        {
			string text = column.Title ;
			// A column with no Title gets no tip; the switch matches Title against the column
			// keys, and any other key leaves the tip empty.
			if ( text == null || text.Length == 0 ) { return ; }

			string tip = "" ;
			int width = column.Width ;
			CategoryBase node = Grid.Items[ rowIndex ] as CategoryBase;
			CategorySelection.ItransRow row = data.Itrans.FindById( node.Quantity );
			switch ( column.Title )
			{
			case "TRDATE":
				tip = row.TrDate.ToShortDateString();
				break;
			case "DESCRIPTION":
				tip = row.Description;
				break;
			case "QTY":
				tip = row.IsQtyNull() ? "" : row.Qty.ToString( "#,#.######" ) ;
				break;
			case "PRICE":
				tip = row.IsPriceNull() ? "" : row.Price.ToString( "#,0.00####" ) ;
				break;
			case "TRVALUE":
				tip = row.TrValue.ToString( "N" );
				break;
			}

			Graphics graphics = Graphics.FromHwnd( Grid.List.Handle );
			SizeF size ;
            try
            {
                size = graphics.MeasureString(tip, Grid.List.Font);
            }
            finally
            {
                if (graphics != null)
                    ((IDisposable)(graphics)).Dispose();
            }

            // The tip shows at the cell for 1.5 seconds only when the measured text plus 2 pixels
            // is wider than the column: a 90-pixel string in an 80-pixel column is shown, while a
            // 70-pixel one hides any open tip.
            if (size.Width + 2f > (float)width)
            {
                Rectangle bounds = Grid.CalculateColumnRectByCol(Grid.Columns.IndexOf(column), Grid.List.GetItemBounds(rowIndex));
                toolTip.Show(tip, Grid.List, bounds.X, bounds.Y, 1500);
                return;
            }

			toolTip.Hide( this );
		}

		private void PaintRow(object sender, DrawItemEventArgs e){
			if ( e.Index == -1 ) { return ; }

			CategoryBase node = grid.Items[ e.Index ] as CategoryBase ;
			CategorySelection.ItransRow row = data.Itrans.FindById( node.Quantity );
			decimal val = 0 ;

			// One shared StringFormat serves every cell, so its Alignment is set again before each
			// column is drawn.
			StringFormat format = TextFormat;
			format.Alignment = StringAlignment.Far ;
			
			// draw the background
			if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
            {
				BackBrush.Color = Grid.ListSelectedRowColor;
				TextBrush.Color = Grid.ForeColor;
			}
            else
            {
				// Unselected rows alternate between the even and odd row colours by index parity.
				BackBrush.Color = (e.Index % 2 == 0) ? Grid.ListEvenRowColor : Grid.ListOddRowColor ;
				TextBrush.Color = Grid.ForeColor;
			}
			e.Graphics.FillRectangle( BackBrush, e.Bounds );

			Rectangle bounds = CellBounds( 0 , e.Bounds );
			e.Graphics.DrawString( row.TrDate.ToShortDateString(), Font, TextBrush, bounds, format );
			format.Alignment = StringAlignment.Center ;
			bounds = CellBounds( 1, e.Bounds );
			e.Graphics.DrawString( Enum.GetName( typeof( TransactionType ), row.TrType ), Font, TextBrush, bounds, format );
			format.Alignment = StringAlignment.Near ;
			bounds = CellBounds( 2, e.Bounds );
			e.Graphics.DrawString( row.Description, Font, TextBrush, bounds, format );
			format.Alignment = StringAlignment.Far ;

			// Qty and Price cells stay blank when null; Qty is drawn as its absolute value, so a
			// negative stored quantity shows without a minus sign.
			if ( ! row.IsQtyNull() )
			{
				bounds = CellBounds( 3, e.Bounds );
				val = Math.Abs(row.Qty);
				e.Graphics.DrawString( val.ToString( "#,#.######" ), Font, TextBrush, bounds, format );
			}
			if ( ! row.IsPriceNull() )
			{
				bounds = CellBounds( 4, e.Bounds );
				val = row.Price;
				e.Graphics.DrawString( val.ToString( "#,0.00####" ), Font, TextBrush, bounds, format );
			}
			bounds = CellBounds( 5, e.Bounds );
			bounds = CellBounds( 5, e.Bounds );
			val = row.TrValue;
			e.Graphics.DrawString( val.ToString( "N" ), Font, TextBrush, bounds, format );
			// The last column shows the running balance that RefreshRows stored on the item.
			bounds = CellBounds( 6, e.Bounds );
			e.Graphics.DrawString( node.Amount.ToString( "N" ), Font, TextBrush, bounds, format );
		}
		
		private Rectangle CellBounds(int column, Rectangle bounds)
        {
			// When column lines are shown, each cell loses 2 pixels of width.
			Rectangle result = Grid.CalculateColumnRect( column, bounds ) ;
			if ( Grid.ListShowColumnLines )
			{
				result.Width -= 2 ;
			}
			return result ;
		}
	}
}
