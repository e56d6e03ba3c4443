/*
 * Shows the child accounts of one parent account in an owner-drawn grid with a chart, and keeps a
 * running total in the grid footer. BindLedger must run first: it stores the ledger and builds a
 * DataView over its accounts, sorted by name. ShowAccounts then filters that view by PARENT_ID,
 * rebuilds the grid rows in view order and updates the chart. Grid events feed back into the data:
 * checkbox clicks set flag bits on the account row and recompute the total through the form's
 * schedule panel, header clicks re-sort, and selection highlights the matching chart entry. Paint
 * objects are cached in fields and reused for each row drawn.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
	public partial class AccountListControl : UserControl
	{
		/// <summary>
		/// Bits in an account row's Flags, which can combine; for example, hidden plus closed is 1
		/// | 4 = 5.
		/// </summary>
		const int HiddenFlag = 1;
		const int LockedFlag = 2;
		const int ClosedFlag = 4;
		/// <summary>
		/// Top-level lists (a negative parent id) include only rows whose ACTYPE is below this
		/// value.
		/// </summary>
		const int AccountTypeLimit = 10;

		Ledger db;
		DataView accountView;
		int selectedParentId = -1;
		decimal total = 0;
		/// <summary>
		/// Holds one ArrayList per grid row; the closed checkbox toggles the visibility of the
		/// first data point held for that row.
		/// </summary>
		ArrayList rowGroups = new ArrayList();
		IContainer components;
		private SplitContainer wdSplitContainer;
		private App.Drawing.ColumnHeaderButton wdColumnDef2;
		private App.Drawing.ColumnHeaderButton wdColumnDef3;
		private App.Drawing.ColumnHeaderButton wdColumnDef22;
		private App.Drawing.ColumnHeaderButton wdColumnDef1;
		private App.Drawing.ColumnHeaderButton wdColumnDef4;
		private App.Drawing.ColumnHeaderButton wdColumnDef5;
		private BarCharts.LineChart wdBarControl1;
		private StringFormat instringFormat = null;
		private SolidBrush textBrush = null;
		private SolidBrush backBrush = null;
		private Pen linePen = null;

		internal int SelectedParentId
		{
			get
			{
				return selectedParentId;
			}

			set
			{
				selectedParentId = value;
			}
		}

		public decimal Total
		{
			get
			{
				return total;
			}

			set
			{
				// Assigning the total also repaints the footer, which draws this value.
				total = value;
				AccountGrid.Footer.Refresh();
			}
		}

        public AccountListControl() 
		{
			InitializeComponent();

			// Double buffering with all painting done in WM_PAINT keeps the custom-drawn control
			// from flickering.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			AccountGrid.ColumnItemPaint += new App.Drawing.PaintItemHandler(this.AccountGrid_DrawItem);
			AccountGrid.SelectionChanged += new EventHandler(this.AccountGrid_SelectionChanged);
			AccountGrid.HeaderColumnClick += new App.Drawing.HeaderEventHandler(this.AccountGrid_ItemChecked);
			AccountGrid.ColumnClick += new App.Drawing.RowSelectHandler(this.AccountGrid_ColumnClick);
			AccountGrid.CustomPaint += new PaintEventHandler(this.AccountGrid_FooterPaint);
		}

		/// <summary>
		/// Handles a checkbox click in the grid, where e.X is the column and e.Y the row; the
		/// column decides which flag bit is set or cleared. For example, flags 2 with the hidden
		/// box checked become 2 | 1 = 3, and unchecking hidden on 3 gives 3 &amp; ~1 = 2.
		/// </summary>
		void AccountGrid_ItemChecked(object sender, App.Drawing.PositionEventArgs e)
		{
			AccountRowItem item = AccountGrid.Items[e.Y] as AccountRowItem;
            CategorySelection.TransactionRow internalRow = db.Accounts.FindById(item.AccountID);

			int flags = internalRow.Flags;
            
			CheckBox checkBox = AccountGrid.GetControl(e.X, e.Y) as CheckBox;

            if (e.X == AccountGrid.Columns.IndexOf(this.wdColumnDef1))
            {
                if (checkBox.Checked)
                    flags |= HiddenFlag;
                else
                    flags &= ~HiddenFlag;
            }
            else if (e.X == AccountGrid.Columns.IndexOf(this.wdColumnDef4))
            {
                if (checkBox.Checked)
                    flags |= LockedFlag;
                else
                    flags &= ~LockedFlag;
            }
            else if (e.X == AccountGrid.Columns.IndexOf(this.wdColumnDef22))
            {
                if (checkBox.Checked)
                    flags |= ClosedFlag;
                else
                    flags &= ~ClosedFlag;

                ((BarCharts.VisibleDataPoint)((ArrayList)rowGroups[e.Y])[0]).IsVisible = !checkBox.Checked;
                // The closed bit is stored before UpdateBar so the chart rebuild sees the new
                // state; while the account is closed, its chart point is hidden.
                internalRow.Flags = flags;
                this.UpdateBar();
                this.wdBarControl1.Refresh();
            }

            internalRow.Flags = flags;
			
			// The total is recomputed by the schedule panel for the current parent rather than
			// summed here, and the panel is repainted so its figures follow the changed flags.
			Total = ((FinanceForm)TopLevelControl).SchedulePanel.ComputeBalance(SelectedParentId, false);
			((FinanceForm)TopLevelControl).SchedulePanel.Refresh();
		}

		void AccountGrid_SelectionChanged(object sender, EventArgs e)
		{
			if (AccountGrid.SelectedIndices.Count > 0)
			{
				// The grid row index is used directly as the chart index.
				wdBarControl1.HighlightedIndex = (int)AccountGrid.SelectedIndices[0];
				wdBarControl1.Refresh();
			}
			else
				wdBarControl1.HighlightedIndex = -1;
		}

		void AccountGrid_ColumnClick(object sender, App.Drawing.IndexEventArgs e)
		{
			SortBy(e.Index);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Centers the grid horizontally; when the control is narrower than the grid, the left
			// edge is clamped to 0.
			AccountGrid.Location = new Point(Math.Max(0, (this.Width - AccountGrid.Width)/2), AccountGrid.Location.Y);
		}

		// Sums the balances of all listed accounts that are not hidden
		decimal CalculateTotal()
		{
			decimal sum = 0;

			foreach (DataRowView row in accountView)
			{
				CategorySelection.TransactionRow account = (CategorySelection.TransactionRow)row.Row;
				// Only the hidden bit matters here, so locked or closed accounts still count
				// toward the sum.
				if ((account.Flags & HiddenFlag) != HiddenFlag)
				    sum += account.Balance;
			}
			Total = sum;
			return sum;
		}

		internal void OnLedgerAttached(ref Ledger ledger)
		{
		}
		
		internal void BindLedger(ref Ledger ledger)
		{
			this.db = ledger;
			AccountGrid.RemoveAllControls(); AccountGrid.ClearItems();
			
			if (accountView != null)
				accountView.Dispose();

			// With an empty filter and a NAME sort, rows are listed alphabetically until
			// ShowAccounts sets a filter; the previous view is disposed before it is replaced.
			accountView = new System.Data.DataView(db.Accounts, "", "NAME", DataViewRowState.CurrentRows);
		}

		internal void ShowAccounts(int account)
		{
			SelectedParentId = account;

			// Negative ids select the top level, which also excludes account types at or above
			// AccountTypeLimit; for example, -1 gives the filter " PARENT_ID = -1 AND ACTYPE <
			// 10".
			if (account < 0)
                accountView.RowFilter = " PARENT_ID = " + account + " AND ACTYPE < " + AccountTypeLimit;
            else
				accountView.RowFilter = " PARENT_ID = " + account;

			Populate();
			UpdateBar();

			BringToFront();
			Visible = true;
		}

		/// <summary>
		/// Rebuilds every grid row from the current view in view order, so a grid row index equals
		/// the view index passed to AddRow.
		/// </summary>
		void Populate()
		{
			AccountGrid.RemoveAllControls(); AccountGrid.ClearItems();
			// Zeroing the total first clears the footer while the rows are rebuilt.
			Total = 0;

			for (int i=0; i < accountView.Count; i++)
			{
				AddRow(i);
			}

			Total = ((FinanceForm)TopLevelControl).SchedulePanel.ComputeBalance(SelectedParentId, false);
		}

		/// <summary>
		/// Adds up the Amount of every row in the given view; the rows must be SummaryRow, or the
		/// cast throws.
		/// </summary>
		decimal GetSum(DataView dataView)
		{
			decimal sum = 0;

			foreach (DataRowView row in dataView)
			{
				CategorySelection.SummaryRow transaction = (CategorySelection.SummaryRow)row.Row;
                sum += transaction.Amount;
			}

			return sum;
		}

		void SortBy(int column)
		{
			// Column 0 sorts by name and any other column sorts by balance; the grid is then
			// rebuilt because its rows follow view order.
			accountView.Sort = column == 0 ? "NAME" : "BALANCE";
			Populate();
			UpdateBar();
		}

		protected override void Dispose(bool disposing)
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

		/// <summary>
		/// A 2-pixel pen is created lazily and reused for the colour lines; assigning null disposes
		/// the cached pen so the next read creates a new one.
		/// </summary>
		Pen Pen
		{
			get
			{
				if (linePen == null)
					linePen = new Pen(Color.Black, 2);
				
				return linePen;
			}
			
			set
			{
				if (value == null)
				{
					if (linePen != null)
					{
						linePen.Dispose();
						linePen = value;
					}
				}
			}
		}

		/// <summary>
		/// The text brush is created from the grid's fore colour on first use, and its Color is
		/// changed per cell during painting; assigning null disposes it.
		/// </summary>
		SolidBrush SolidBrush
		{
			get
			{
				if (textBrush == null)
					textBrush = new SolidBrush(AccountGrid.ForeColor);

				return textBrush;
			}

			set
			{
				if (value == null)
				{
					if (textBrush != null)
					{
						textBrush.Dispose();
						textBrush = value;
					}
				}
			}
		}

		/// <summary>
		/// Row background brush; painting sets its colour before each fill.
		/// </summary>
		SolidBrush BackBrush
		{
			get
			{
				if (backBrush == null)
					backBrush = new SolidBrush(Color.Black);
				
				return backBrush;
			}

			set
			{
				if (value == null)
				{
					if (backBrush != null)
					{
						backBrush.Dispose();
						backBrush = value;
					}
				}
			}
		}

		/// <summary>
		/// Shared single-line format: vertically centered, no wrapping, with an ellipsis when text
		/// is too long. Callers set Alignment before each draw, because the same instance serves
		/// left-aligned names and right-aligned amounts.
		/// </summary>
		StringFormat TextFormat
		{
			get
			{
				if (instringFormat == null)
				{
					this.instringFormat = new StringFormat();
					this.instringFormat.LineAlignment = StringAlignment.Center;
					this.instringFormat.Alignment = StringAlignment.Near;
					this.instringFormat.Trimming = StringTrimming.EllipsisCharacter;
					this.instringFormat.FormatFlags = StringFormatFlags.NoWrap;
				}
				return this.instringFormat;
			}

			set
			{
				this.instringFormat = value;
			}
		}

		/// <summary>
		/// Paints one grid row in three cells: the account name, the balance, and a line in that
		/// row's palette colour. An index of -1 means there is no item, and nothing is drawn.
		/// </summary>
		private void AccountGrid_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

			AccountRowItem item = accountGrid.Items[e.Index] as AccountRowItem;
			
			CategorySelection.TransactionRow internalAccount =  db.Accounts.FindById(item.AccountID);

			TextFormat.Alignment = StringAlignment.Near;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				BackBrush.Color = AccountGrid.ListSelectedRowColor;
				SolidBrush.Color = SystemColors.HighlightText;
			}
			else
			{
				// Unselected rows alternate colours by index parity: row 0 takes the even colour
				// and row 1 the odd one.
				BackBrush.Color = (e.Index % 2 == 0)? AccountGrid.ListEvenRowColor : AccountGrid.ListOddRowColor;
				SolidBrush.Color = AccountGrid.ForeColor;
			}

			e.Graphics.FillRectangle(BackBrush, e.Bounds);
			Rectangle bounds = GetCellBounds(0, e.Bounds);

			e.Graphics.DrawString(internalAccount.Name, Font, SolidBrush, bounds, TextFormat);

			TextFormat.Alignment = StringAlignment.Far;
			bounds = GetCellBounds(1, e.Bounds);
			// The amount is drawn without a sign, and red marks negatives. Hidden accounts keep
			// that colour but at alpha 60, so a hidden negative balance draws as faded red.
			decimal bal = item.Amount;

			if (bal < 0)
				SolidBrush.Color = Color.Red;

			if ((internalAccount.Flags & HiddenFlag) == HiddenFlag)
				SolidBrush.Color = Color.FromArgb(60, SolidBrush.Color);

			e.Graphics.DrawString(Math.Abs(bal).ToString("N"), Font, SolidBrush, bounds, TextFormat);

			bounds = GetCellBounds(AccountGrid.Columns.IndexOf(this.wdColumnDef5), e.Bounds);
			// Takes the palette colour at the chart's PaletteOffset plus the row index; for
			// example, offset 3 and row 2 take colour 5.
			Pen.Color = ColorCycling.ColorPalette.Instance.ColorAt(wdBarControl1.PaletteOffset + e.Index);
			int y = bounds.Top + bounds.Height/2;
			// The line spans the cell at its vertical middle, inset 5 px on each side.
			e.Graphics.DrawLine(Pen, bounds.Left + 5, y, bounds.Right - 5, y);
		}

        /// <summary>
        /// Returns the cell rectangle for a column; when the list's items are taller than the list
        /// itself, 2 px are taken off the width.
        /// </summary>
        Rectangle GetCellBounds(int index, Rectangle rectangle)
		{
			Rectangle r = AccountGrid.CalculateColumnRect(index, rectangle);			
			if (AccountGrid.List.TotalItemHeight() > AccountGrid.List.Height)
				r.Width-=2;

			return r;
		}

		private void AccountGrid_FooterPaint(object sender, PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			e.Graphics.Clear(AccountGrid.Footer.BackColor);

            if (AccountGrid.Items.Count > 0)
            {
                Rectangle r = GetCellBounds(1, AccountGrid.Footer.ClientRectangle);
				// Shifts by the list's horizontal scroll offset so the total stays under the
				// balance column.
				r.X += AccountGrid.List.AutoScrollPosition.X;
				TextFormat.Alignment = StringAlignment.Far;
				// Same sign rule as the rows: shown unsigned, red when negative, otherwise gray.
				SolidBrush.Color = Total < 0 ? Color.Red : Color.Gray;
				e.Graphics.DrawString(Math.Abs(Total).ToString("N"), Font, SolidBrush, r, TextFormat);
			}

			// Draws a separator along the footer's top edge, even when the grid is empty.
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, AccountGrid.Footer.Right, 0);
		}
	}
}
