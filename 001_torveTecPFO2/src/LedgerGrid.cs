/*
 * Shows one account's transactions as an owner-drawn list, with a running balance on every row,
 * and passes the resulting totals on to the account and its controller. LoadLedger must run first:
 * it binds the transaction table and builds a view sorted by date. ShowAccount then filters that
 * view to one account, rebuilds the list items in CalculateBarData and updates balances in
 * UpdateAccountBalance. Each list item keeps only a row id (Quantity) and a running total
 * (Amount), so painting, tooltips and the menu handlers look the row up again by id. Handlers that
 * change rows end in ReloadEntries, which re-sorts, rebuilds the items and restores the selection
 * by id.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BudgetController = torveTec.PFO2.AccountDetailPanel;

namespace torveTec.PFO2
{
	[Designer(typeof(LedgerGrid.LedgerGridDesigner))]
	public partial class LedgerGrid : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private App.Drawing.ColumnHeaderButton amountLC;
		private App.Drawing.ColumnHeaderButton amountDescLC;
		private App.Drawing.ColumnHeaderButton refLC;
		private App.Drawing.ColumnHeaderButton descLC;
		private App.Drawing.ColumnHeaderButton tranDateLC;
		private App.Drawing.ColumnHeaderButton balanceLC;
		/// <summary>
		/// Removes these three properties from the designer's property grid before the base filter
		/// runs; the border comes from ShowBorder and BorderColor instead.
		/// </summary>
		public class LedgerGridDesigner : ControlDesigner
		{
			protected override void PostFilterProperties(IDictionary properties)
			{
				properties.Remove("BorderStyle");
				properties.Remove("BackgroundImage");
				properties.Remove("BackgroundImageLayout");
				base.PostFilterProperties(properties);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private ContextMenuStrip bar_ContextMenuStrip;
		private ToolStripMenuItem itemBudget;
		private ToolStripMenuItem itemNew;
		private ToolStripMenuItem itemEdit;
		private ToolTip bar_ToolTip;
		private ToolStripMenuItem itemDelete;
		private StringFormat stringFormat;

		private SolidBrush foreColorBrush;
		private SolidBrush backColorBrush;

		/// <summary>
		/// Created on first use, then recoloured for every painted cell. The setter only acts on
		/// null: it disposes the current brush so the next get builds a new one. A non-null value
		/// is ignored.
		/// </summary>
		private SolidBrush ForeColorBrush
		{
			get 
			{
				if (foreColorBrush == null)
				{
					foreColorBrush = new SolidBrush(List1.ForeColor);
				}
				return foreColorBrush;
			}
			set 
			{
				if (value == null && foreColorBrush != null)
				{
					foreColorBrush.Dispose();
					foreColorBrush = value;
				}
			}
		}

		/// <summary>
		/// The initial black is never drawn, because ledger_DrawItem sets Color before each fill.
		/// </summary>
		private SolidBrush BackColorBrush
		{
			get 
			{
				if (backColorBrush == null)
				{
					backColorBrush = new SolidBrush(Color.Black);
				}
				return backColorBrush;
			}
			set 
			{
				if (value == null && backColorBrush != null)
				{
					backColorBrush.Dispose();
					backColorBrush = value;
				}
			}
		}



		/// <summary>
		/// One shared format that is centred vertically, never wraps and trims with an ellipsis.
		/// ledger_DrawItem changes its Alignment cell by cell, so the last value set stays for the
		/// next user.
		/// </summary>
		private StringFormat LabelStringFormat
		{
			get
			{
				if (stringFormat == null)
				{
					stringFormat = new StringFormat();
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;
					stringFormat.FormatFlags = StringFormatFlags.NoWrap;
				}
				return stringFormat;
			}
			set
			{
				stringFormat = value;
			}
		}


		/// <summary>
		/// With ShowBorder set, only a one-pixel frame is drawn and base.OnPaint (and so the Paint
		/// event) is skipped. Width and height shrink by one because DrawRectangle covers width+1
		/// pixels, which would put the right and bottom edges outside the client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if(ShowBorder)
			{
				Rectangle rec = ClientRectangle;
				rec.Width -=1;
				rec.Height -=1;

				Pen p = new Pen(BorderColor);
				e.Graphics.DrawRectangle(p, rec);
				p.Dispose();
			}
			else
			{
				base.OnPaint(e);
			}
		}


		#region OwnerDrawnBar

		/// <summary>
		/// Paints one row from the transaction found by the item's Quantity id. The date is
		/// right-aligned, reference and description are left-aligned, and the two amount columns
		/// and the balance are right-aligned. A row amount of -25.50 shows 25.50 in column 3 and
		/// 0.00 in column 4; an amount of 40 shows 0.00 and 40.00.
		/// </summary>
		private void ledger_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to draw.
			if (e.Index == -1)
				return;

			CategoryBase li = ledger.Items[e.Index] as CategoryBase;
			CategorySelection.SummaryRow dr = budgetdb.Trans.FindById(li.Quantity);
			Rectangle rec;
			Rectangle rc = e.Bounds;

			LabelStringFormat.Alignment = StringAlignment.Far;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				BackColorBrush.Color = List1.ListSelectedRowColor;
				ForeColorBrush.Color = List1.ForeColor;
				// The selected background is one pixel shorter than the row bounds.
				rc.Height -= 1;
			}
			else
			{
				// Unselected rows alternate colours by index parity.
				BackColorBrush.Color = (e.Index % 2 == 0)?List1.ListEvenRowColor:List1.ListOddRowColor;
				ForeColorBrush.Color = List1.ForeColor;
			}

			e.Graphics.FillRectangle(BackColorBrush, rc);

			LabelStringFormat.Alignment = StringAlignment.Far;

			rec = GetCell(0, e.Bounds);
			e.Graphics.DrawString(dr.TrDate.ToShortDateString(), this.Font, ForeColorBrush, rec, LabelStringFormat);
			
			LabelStringFormat.Alignment = StringAlignment.Near;

			rec = GetCell(1, e.Bounds);
			e.Graphics.DrawString(dr.Reference,		this.Font, ForeColorBrush, rec, LabelStringFormat);

			rec = GetCell(2, e.Bounds);
			e.Graphics.DrawString(dr.Description,  this.Font, ForeColorBrush, rec, LabelStringFormat);

			LabelStringFormat.Alignment = StringAlignment.Far;
			rec = GetCell(3, e.Bounds);
			decimal val = Math.Abs((dr.Amount < 0)?dr.Amount:0);
			e.Graphics.DrawString(val.ToString("F"),  this.Font, ForeColorBrush, rec, LabelStringFormat);
			                                       
			val = (dr.Amount > 0)?dr.Amount:0;
			rec = GetCell(4, e.Bounds);
			e.Graphics.DrawString(val.ToString("F"),  this.Font, ForeColorBrush, rec, LabelStringFormat);
			                                       
			val = li.Amount;

			// A negative running total is printed as its absolute value in red, so -12.3 shows as
			// "12.30" in red.
			ForeColorBrush.Color = (val < 0)?Color.Red:ForeColorBrush.Color;
			rec = GetCell(5, e.Bounds);
			e.Graphics.DrawString(Math.Abs(val).ToString("F"),  this.Font, ForeColorBrush, rec, LabelStringFormat);

			// The focus rectangle is drawn only while the inner list itself has focus, and it is
			// inset one pixel vertically.
			if(ledger.List.Focused && (e.State & DrawItemState.Focus) == DrawItemState.Focus)
			{
				rc.Inflate(0, -1);
				ControlPaint.DrawFocusRectangle(e.Graphics, rc);
			}
		}

		/// <summary>
		/// When column lines are shown, the cell is narrowed by 2 pixels so text stops short of the
		/// line.
		/// </summary>
		private Rectangle GetCell(int col, Rectangle rec)
		{
			Rectangle rc = List1.CalculateColumnRect(col, rec);
			if (List1.ListShowColumnLines)
			{
				rc.Width -= 2;		
			}
			return rc;
		}
		#endregion

		internal int LedgerId {
			get {
				return _LedgerId;
			}
			set {
				_LedgerId = value;
			}
		}
		
		int _LedgerId;
		
		public int PeriodId {
			get {
				return _PeriodId;
			}
			set {
				_PeriodId = value;
			}
		}
		int _PeriodId;
		
		/// <summary>
		/// The transaction dataset given to LoadLedger; every id lookup goes through its Trans and
		/// Accounts tables.
		/// </summary>
		private CategorySelection budgetdb;
		/// <summary>
		/// A view over Trans filtered to the current account by ShowAccount. Its row order drives
		/// both the list items and the running totals.
		/// </summary>
		private DataView periodview;
		private BudgetController panelselector;
		
		bool _ShowBorder;
		
		public bool ShowBorder {
			get {
				return _ShowBorder;
			}
			set {
				_ShowBorder = value;
			}
		}
		Color _BorderColor;
		
		public Color BorderColor {
			get {
				return _BorderColor;
			}
			set {
				_BorderColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Final running total from the last CalculateBarData, copied to the controller's
		/// Indicator.Actual.
		/// </summary>
		decimal period_bal;
		public LedgerGrid()
		{
			// The border defaults are set before InitializeComponent, which can then overwrite
			// them with designer values.
			ShowBorder = true;
            BorderColor = System.Drawing.SystemColors.GradientActiveCaption;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Enables full user painting with double buffering and a repaint on resize.
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint|
					System.Windows.Forms.ControlStyles.ResizeRedraw|
					System.Windows.Forms.ControlStyles.AllPaintingInWmPaint|
					System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

			this.List1.ColumnItemPaint += new App.Drawing.PaintItemHandler(this.ledger_DrawItem);
			this.List1.ColumnClick += new App.Drawing.RowSelectHandler(this.ledger_ColumnClick);
			this.List1.HeaderColumnEvent += new App.Drawing.RowEventHandler(this.ledger_ToolTip);
			this.List1.ListItemSelected += new App.Drawing.RowChangeHandler(this.ledger_ItemActivate);
		}
		
		/// <summary>
		/// A header click reloads, which sorts by the column at List1.ColMouseOver.
		/// </summary>
		void ledger_ColumnClick (object sender, App.Drawing.IndexEventArgs e) {
			if (e.Index != -1)
			{
				ReloadEntries();
			}
		}
		
		/// <summary>
		/// Delta is used as the row index; a missing header target or a Delta of -1 hides any open
		/// tooltip.
		/// </summary>
		void ledger_ToolTip (object sender, App.Drawing.TargetMouseEventArgs e) {
			if (e.Target == null || e.Delta == -1)
			{
				bar_ToolTip.Hide(this);
			}
			else
			{
                ShowCellToolTip(e.Target, e.Delta);
			}
		}
		
		/// <summary>
		/// Activating a row opens the edit dialog. budget_ClickEdit reads only the selection, so
		/// null arguments are accepted.
		/// </summary>
		void ledger_ItemActivate (object sender, App.Drawing.IndexEventArgs e) {
			if (e.Index != -1)
			{
				budget_ClickEdit(null, null);
			}
		}

		/// <summary>
		/// Linear search of List1.Items for the item whose Quantity equals id. It returns -1 for an
		/// id of -1 or when nothing matches. It walks periodview.Count entries, relying on
		/// CalculateBarData having built one item per view row.
		/// </summary>
		private int GetLedgerIndexFromId(int id)
		{
			if (id == -1)
				return -1;

			int index = -1;
			for (int n = 0; n < periodview.Count; n++)
			{
				CategoryBase li = List1.Items[n] as CategoryBase;
				if (li.Quantity == id)
				{
					index = n;
					break;
				}
			}
			return index;
		}

		/// <summary>
		/// After confirmation, deletes every row in the filtered view, then adds a single "Period
		/// Opening Balance" row dated today, whose amount is the controller's current
		/// Indicator.Actual. Returns false if the user declines.
		/// </summary>
		internal bool ClosePeriod()
		{
			string msg = string.Format("{0}\\n All budget items will be removed.", Localizer.Bold(Localizer.Italic("End Period")));
			if (((FinanceForm)TopLevelControl).AskConfirmation(msg, "") == DialogResult.OK)
			{
				CategorySelection.TransactionRow ac = budgetdb.Accounts.FindById(LedgerId);

				// Deleted rows drop out of a CurrentRows view, so the loop runs backwards to keep
				// the indices still to visit valid.
				for (int n = periodview.Count - 1; n >= 0; n--)
				{
					periodview[n].Delete();
				}

				DataRowView drv = periodview.AddNew();
				CategorySelection.SummaryRow dr = drv.Row as CategorySelection.SummaryRow;
				dr.AccountId = LedgerId;
				dr.TrDate = DateTime.Today;
				dr.Description = "Period Opening Balance";
				dr.Amount = panelselector.Indicator.Actual;
				drv.EndEdit();
				ReloadEntries();
				return true;
			}
			return false;
		}

		internal void SetWorkspace(BudgetController controller)
		{
			panelselector = controller;
		}

		/// <summary>
		/// Clears the list and replaces any earlier view with a new one over Trans, with no filter
		/// yet, sorted by TRDATE and holding current (undeleted) rows only.
		/// </summary>
		internal void LoadLedger(ref CategorySelection db)
		{
			budgetdb = db;
			List1.ClearItems();
			if (periodview != null)
			{
				periodview.Dispose();
			}
			periodview = new DataView(budgetdb.Trans, "", "TRDATE", DataViewRowState.CurrentRows);
		}

		internal void ShowAccount(int accountId, int periodId)
		{
			LedgerId = accountId;
			PeriodId = periodId;
			// Only rows whose AC_ID matches stay in the view, so every later rebuild and running
			// total covers this account alone.
			periodview.RowFilter = string.Format("AC_ID = {0}", accountId);
			CalculateBarData();
			UpdateBar();
		}
		
		/// <summary>
		/// Shows the full cell text only when it would not fit: the text width plus 2 pixels must
		/// exceed the column width. For example, in an 80-pixel column, text measuring 79 gives 81
		/// &gt; 80, so it is shown. Header titles that match no case return without hiding an
		/// existing tooltip.
		/// </summary>
		private void ShowCellToolTip(App.Drawing.ColumnHeaderButton lp, int bar)
		{
			string field = lp.Title;
			if (field == null || field.Length == 0)
				return;

			string text = "";
			SizeF textSize;
			int ledwid = lp.Width;
			CategoryBase li = List1.Items[bar] as CategoryBase;
			CategorySelection.SummaryRow dr = budgetdb.Trans.FindById(li.Quantity);

			switch (field)
			{
				case "TRDATE":
					text = dr.TrDate.ToShortDateString();
					break;
				case "REF":
					text = dr.Reference;
					break;
				case "DESCRIPTION":
					text = dr.Description;
					break;
				// The debit column shows the absolute value of negative amounts; zero and positive
				// amounts show 0.00.
				case "AMOUNT DESC":
					if (dr.Amount >= 0)
					{
						text = "0.00";
						break;
					}
					decimal val = Math.Abs(dr.Amount);
					text = val.ToString("F");
					break;
				case "AMOUNT":
					if (dr.Amount <= 0)
					{
						text = "0.00";
					}
					else
					{
						text = dr.Amount.ToString("F");
					}
					break;
				default:
					return;
			}

			// Text is measured with a Graphics taken from the inner list's handle and that list's
			// font; the finally block releases it even if measuring throws.
			Graphics grfx = System.Drawing.Graphics.FromHwnd(this.List1.List.Handle);
			try
			{
				textSize = grfx.MeasureString(text, this.List1.List.Font);
			}
			finally
			{
				grfx.Dispose();
			}
			
			if ((textSize.Width + 2) > ledwid)
			{
				// The tooltip is anchored at the top-left corner of the hovered cell.
				Rectangle rc = List1.CalculateColumnRect(List1.Columns.IndexOf(lp), List1.List.GetItemBounds(bar));
				bar_ToolTip.Show(text, this.List1.List, rc.X, rc.Y);
			}
			else
			{
				bar_ToolTip.Hide(this);
			}
		}


		void bar_ContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Edit and Delete are shown only while a row is selected.
			itemDelete.Visible = itemEdit.Visible = List1.SelectedIndices.Count > 0;
		}

		void budget_ClickNew(object sender, System.EventArgs e)
		{
			frm_NewLedgerItem frm = new frm_NewLedgerItem();
			frm.Text = string.Format("New {0}", frm.Value);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// The row is added through the view, and its AccountId is set to the current
				// ledger so it passes the AC_ID filter. The item added here is replaced when
				// ReloadEntries rebuilds the list.
				DataRowView drv = periodview.AddNew();
				CategorySelection.SummaryRow dr = drv.Row as CategorySelection.SummaryRow;
				dr.AccountId = LedgerId;
				dr.TrDate = frm.DateValue;
				dr.Reference = frm.Reference;
				dr.Description = frm.Description;
				dr.Amount = frm.AmountValue;
				drv.EndEdit();
				List1.Items.Add(new CategoryBase(dr.Id));
				ReloadEntries();
			}
		}

		void budget_ClickEdit(object sender, System.EventArgs e)
		{
			frm_NewLedgerItem frm = new frm_NewLedgerItem();
			frm.Text = string.Format("Edit {0}", frm.Value);

            // Uses the first selected index; the context menu hides Edit when nothing is selected.
            CategoryBase li = List1.Items[(int)List1.SelectedIndices[0]] as CategoryBase;
            CategorySelection.SummaryRow dr = budgetdb.Trans.FindById(li.Quantity);
            frm.DateValue = dr.TrDate;
            frm.Reference = dr.Reference;
            frm.Description = dr.Description;
            frm.AmountValue = dr.Amount;
			if (frm.ShowDialog() == DialogResult.OK)
			{
				dr.TrDate = frm.DateValue;
				dr.Reference = frm.Reference;
				dr.Description = frm.Description;
				dr.Amount = frm.AmountValue;
				dr.EndEdit();

                // TxId links the row to a counterpart row, which gets the negated amount. Editing
                // to 50 sets the linked row to -50, and that row's account balance is then
                // recalculated.
                if (dr.TxId != -1)
                {
                    CategorySelection.SummaryRow tra = budgetdb.Trans.FindById(dr.TxId);
                    if (tra != null)
                    {
                        tra.Amount = -dr.Amount;
                        tra.EndEdit();
                        UpdateAccountBalance(tra.AccountId);
                    }
                }

				ReloadEntries();
			}
		}

		void budget_ClickDelete(object sender, System.EventArgs e)
		{
			string msg = string.Format("{0}\\n", Localizer.Bold(Localizer.Italic(Localizer.DeleteTransactionCaption)));
			if (((FinanceForm)TopLevelControl).AskConfirmation(msg, "") == DialogResult.OK)
			{
				CategoryBase li = List1.Items[(int)List1.SelectedIndices[0]] as CategoryBase;
				CategorySelection.SummaryRow dr = budgetdb.Trans.FindById(li.Quantity);
				// The row is removed from the table by id, not by list position.
				dr.Delete();
				
				List1.Items.Remove(li);

				ReloadEntries();

			}
		}
			
		void budget_ClickViewInbuilt(object sender, System.EventArgs e)
		{
			int budid = -1;
			if (List1.SelectedIndices.Count > 0)
			{
				CategoryBase li = List1.Items[(int)List1.SelectedIndices[0]] as CategoryBase;
				budid = li.Quantity;
			}

			// Passes the selected row's id, or -1 when nothing is selected.
			panelselector.RecurringView.OpenTransactionDialog(LedgerId, budid);
		}

		internal void ReloadEntries()
		{
			//recalculate bar data after a change
			App.Drawing.ColumnHeaderButton lp = List1.Columns[List1.ColMouseOver];

			// Does nothing while the column at ColMouseOver is hidden. Otherwise it saves the
			// selected row's id, clamping a stale index to the last item, and re-sorts the view.
			if (lp.IsVisible)
			{
				int ledid = -1;
				int index;
				CategoryBase li;
				if (List1.SelectedIndices.Count > 0)
				{
					index = (int)List1.SelectedIndices[0];
					if (index > List1.Items.Count - 1)
					{
						index = List1.Items.Count - 1;
					}
					li = List1.Items[index] as CategoryBase;
					ledid = li.Quantity;
				}

				// The column title doubles as the DataView sort expression, so a title such as
				// "AMOUNT DESC" sorts by AMOUNT in descending order.
				string sort = lp.Title;
				periodview.Sort = sort;
				CalculateBarData();
				UpdateBar();
				// Selects the same transaction again by id, or clears the selection with -1 when
				// none was selected or it is gone.
				List1.SelectedIndex = GetLedgerIndexFromId(ledid);
			}
		}

		/// <summary>
		/// Rebuilds the items in the view's current order, giving each one the cumulative sum so
		/// far. Amounts 10, -4 and 7 produce totals 10, 6 and 13, and period_bal becomes 13. An
		/// empty view leaves period_bal at 0. Because the totals follow the sort order, re-sorting
		/// changes them.
		/// </summary>
		private void CalculateBarData()
		{
			List1.ClearItems();
			//automaticly calculate the running totals
			decimal amt = 0;
			foreach (DataRowView drv in periodview)
			{
				CategorySelection.SummaryRow dr = drv.Row as CategorySelection.SummaryRow;
				CategoryBase li = new CategoryBase(dr.Id);

				amt += dr.Amount;

				li.Amount = amt;
				List1.Items.Add(li);
			}

			period_bal = amt;
		}

		internal void UpdateAccountBalance(int Id)
		{
            CategorySelection.TransactionRow ac = budgetdb.Accounts.FindById(Id);
            // Cash-flow accounts are handled by the main form's cash panel, and the method returns
            // before any local calculation.
            if (ac.AccountType == (int)AccountKind.CashFlowAccount)
			{
				((FinanceForm)TopLevelControl).CashPanel.TCMgr.UpdateBalance(Id);
				return;
			}

			decimal inv_bal = 0;
            decimal open_bal = 0;
			string criteria = string.Format("AC_ID = {0}", Id);
            // Sums every current row of the account in a separate view, so neither the grid's sort
            // nor its period filter applies here.
            DataView acpview = new DataView(budgetdb.Trans, criteria, "", DataViewRowState.CurrentRows);
			foreach (DataRowView dr in acpview)
			{
				CategorySelection.SummaryRow ld = dr.Row as CategorySelection.SummaryRow;
				inv_bal += ld.Amount;
			}
			acpview.Dispose();

            CategorySelection.BudgetRow[] budgets = ac.GetBudgetRows();
            // The Goal is subtracted only when exactly one budget row exists; otherwise the
            // opening value stays 0. Row amounts totalling 150 with a Goal of 100 give a Balance
            // of 50.
            if (budgets.Length == 1)
            {
                open_bal = budgets[0].Goal;
            }

            decimal dif = inv_bal - open_bal;

            // Assigns only when the value differs, so an unchanged balance leaves the account row
            // untouched.
            if (ac.Balance != dif)
            {
                ac.Balance = dif;
            }
            // Always publishes the displayed ledger's period_bal, even when Id is a different
            // account.
            panelselector.Indicator.Actual = period_bal;

 		}

 		private void UpdateBar()
		{
			UpdateAccountBalance(LedgerId);
		}

		internal void RefreshEntries ()
		{
			ReloadEntries();
		}

	}
}
