/*
 * Builds a cash-flow report that sums income and expenditure per category for one account, plus
 * dialogs for reconciling an account against a statement, sending a registration request, and
 * editing one split of a transaction. In the report, RefreshRows snapshots the period and resets
 * the running totals. LoadCategoryTotals then filters the shared DataView once per category and
 * adds matching split rows, and DrawItem and DrawTotals paint the rows and the footer from those
 * results. The reconcile dialog lists uncleared payments and deposits up to the statement date,
 * recomputes balances from the checked boxes, and writes cleared flags back on OK.
 */
namespace torveTec.PFO2
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Xml;
	using App.Drawing;
	using ColumnDefinition = App.Drawing.ColumnHeaderButton;
	using AmountCategory = torveTec.PFO2.DetailedRecord;

	/// <summary>
	/// Per-category income and expenditure report for the account chosen in the host settings,
	/// shown as one list row per category with a totals footer.
	/// </summary>
	public class CashFlowSummaryView : GridReport
	{
		/// <summary>
		/// Running totals across every category row. They are reset in RefreshRows and grown by
		/// both SumViewRows and the split sums in LoadCategoryTotals, so the footer equals the sum
		/// of the listed rows.
		/// </summary>
		private decimal totalExpenditure;

		// Fields
		private decimal totalIncome;
		/// <summary>
		/// Period settings copied in RefreshRows so that SumSplits and GetReportTitle use the same
		/// range the row filters were built for.
		/// </summary>
		private PeriodPreset period;
		private DateTime startDate;
		private DateTime endDate;

		// Methods
		public CashFlowSummaryView(CategorySelection selection, ReportHost host) : base(selection, host)
		{
		}

		/// <summary>
		/// Turns on the period and category pickers and turns off options, grouping and tags. The
		/// report therefore only filters by account, period and category.
		/// </summary>
		protected override void ConfigureGrid()
		{
			base.ConfigureGrid();
			this.Host.Settings.RunEnabled = false;
			((ReportPickerBase)this.Host.Settings.Accounts).IsSelected = true;
			this.Host.Settings.Accounts.IsSelected = false;
			((ReportPickerBase)this.Host.Settings.Period).IsSelected = true;
			this.Host.Settings.Categories.IsSelected = true;
			this.Host.Settings.Options.IsSelected = false;
			this.Host.Settings.GroupBy.Active = false;
			this.Host.Settings.Tags.IsSelected = false;
		}

		/// <summary>
		/// Clears the list and, only on the first call, builds the three columns and a date-sorted
		/// view over the transaction table. After that it re-applies the criteria filter.
		/// </summary>
		protected override void PrepareRows()
		{
			this.ApplyToolbarState(false);
			this.ReportList.ClearItems();
			if (!base.titleSet)
			{
				this.ReportList.Columns.Clear();
				this.ReportList.Columns.AddRange(new ColumnDefinition[] { new ColumnDefinition("+CAT", "Category", false, true, false, 0xaf, StringAlignment.Near), new ColumnDefinition("AMOUNT", "Income", false, true, false, -1, StringAlignment.Far), new ColumnDefinition("AMOUNT DESC", "Expenditure", false, true, false, -1, StringAlignment.Far) });
				// The view is created once and reused. LoadCategoryTotals later replaces its
				// RowFilter for each category.
				this.View = new DataView(this.Grid.Trans, base.Criteria, "TRDATE", DataViewRowState.CurrentRows);
				base.titleSet = true;
			}
			this.Host.Settings.Message = "";
			// Setting RowFilter parses the expression and throws if it is invalid. The catch turns
			// a bad criteria string into a message in the settings panel instead of an exception.
			try
			{
				base.View.RowFilter = base.Criteria;
				return;
			}
			catch
			{
				this.Host.Settings.Message = "Error : Please check your criteria";
				return;
			}
		}

		/// <summary>
		/// Order matters here: the period snapshot and the zeroed totals must be in place before
		/// LoadCategoryTotals runs, because SumSplits reads the period and both summing steps add
		/// to the totals.
		/// </summary>
		protected override void RefreshRows()
		{
			base.RefreshRows();
			this.period = this.Host.Settings.Period.Period;
			this.startDate = this.Host.Settings.Period.StartDate;
			this.endDate = this.Host.Settings.Period.EndDate;
			this.totalExpenditure = this.totalIncome = 0M;
			this.LoadCategoryTotals();
			this.Host.Refresh();
		}

		/// <summary>
		/// For each category item, Order -2 selects rows whose CAT is null and any other value
		/// selects CAT equal to that Order, each ANDed with the criteria. A list row is added only
		/// when plain rows or split amounts exist. Example: rows +40 and -15 plus a split row of 10
		/// under a negative parent give spent 15 + 10 = 25 and earned 40.
		/// </summary>
		private void LoadCategoryTotals()
		{
			ArrayList codes = this.BuildGroupItems();
			// The bar gets one step per category, and PerformStep runs for every item, including
			// ones that add no row.
			this.Host.Progress.BusyBar.Maximum = codes.Count;
			foreach (SortItem c in codes)
			{
				string str;
				decimal spent;
				decimal earned;
				decimal splitSpent;
				decimal splitEarned;
				if (c.Order == -2)
				{
					str = string.Format("CAT IS NULL AND {0}", base.Criteria);
				}
				else
				{
					str = string.Format("CAT = {0} AND {1}", c.Order, base.Criteria);
				}
				base.View.RowFilter = str;
				earned = spent = 0M;
				this.SumSplits(c.Order, out splitSpent, out splitEarned);
				// The split sums are taken before this test, so a category that has only split
				// portions still gets a row.
				if ((base.View.Count > 0) || (splitSpent > 0M) || (splitEarned > 0M))
				{
					// For Order -1 the view rows are the split parent transactions themselves.
					// They are skipped so only their split portions, which belong to other
					// categories, are counted.
					if (c.Order != -1)
					{
						this.SumViewRows(out spent, out earned);
					}
					this.totalExpenditure += splitSpent;
					spent += splitSpent;
					this.totalIncome += splitEarned;
					earned += splitEarned;
					// No list row is added for -1. Its split amounts still go into the totals
					// above.
					if (c.Order != -1)
					{
						this.Host.Progress.AdvanceProgress(c.Order);
						string label = (c.Order == -2) ? Localizer.UncategorisedLabel : ((c.Order == -1) ? Localizer.SplitLabel : c.Text);
						AmountCategory b = new AmountCategory(-2, label, spent, earned);
						this.ReportList.Items.Add(b);
					}
				}
				this.Host.Progress.BusyBar.PerformStep();
			}
		}

		/// <summary>
		/// Adds split rows whose category matches the argument (or whose category is null when the
		/// argument is -2). The parent must belong to the selected account, have category -1, and
		/// fall in the period. The split's own Amount is added as stored, to spent or earned
		/// depending on the parent's sign.
		/// </summary>
		private void SumSplits(int category, out decimal spent, out decimal earned)
		{
			spent = earned = 0M;
			foreach (CategorySelection.TransSplitRow row in this.Grid.TransSplit)
			{
				CategorySelection.SummaryRow parentRow = row.GetParentRow("FK_TRANS_TRANS_SPLIT") as CategorySelection.SummaryRow;
				// Split rows count only when their parent transaction is in the selected account,
				// is split (category -1) and is dated in the period, and the split's category is picked
				// (or none is). The parent's sign decides the column, so a zero parent counts in neither.
				if (((parentRow != null) && (parentRow.AccountId == base.selectedRow)) && (parentRow.Category == -1)
					&& ((this.period == PeriodPreset.None) || ((parentRow.TrDate >= this.startDate) && (parentRow.TrDate < this.endDate.AddDays(1.0))))
					&& ((this.Host.Settings.Categories.Categories.Count == 0) || this.Host.Settings.Categories.Categories.Contains(category)))
				{
					if ((!row.IsCategoryNull() && (row.Category == category)) || (row.IsCategoryNull() && (category == -2)))
					{
						if (parentRow.Amount < 0M)
						{
							spent += row.Amount;
						}
						else if (parentRow.Amount > 0M)
						{
							earned += row.Amount;
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the rows the current filter leaves. A positive amount counts as income, and
		/// anything else is taken as an absolute value into expenditure, so zero adds nothing. Both
		/// the per-category outputs and the report totals are updated.
		/// </summary>
		private void SumViewRows(out decimal spent, out decimal earned)
		{
			decimal spentSum = 0M;
			decimal earnedSum = 0M;
			foreach (DataRowView view in base.View)
			{
				CategorySelection.SummaryRow row = (CategorySelection.SummaryRow) view.Row;
				if (row.Amount > 0M)
				{
					this.totalIncome += row.Amount;
					earnedSum += row.Amount;
				}
				else
				{
					this.totalExpenditure += Math.Abs(row.Amount);
					spentSum += Math.Abs(row.Amount);
				}
			}
			spent = spentSum;
			earned = earnedSum;
		}

		/// <summary>
		/// Writes the number 2 and then the account, period and category values, one per line, in
		/// the same order ApplyGroupBy assigns them.
		/// </summary>
		protected override void SaveToFile(string path)
		{
			using (StreamWriter writer = new StreamWriter(path))
			{
				writer.WriteLine(2);
				writer.WriteLine(this.Host.Settings.Accounts.GetValueText());
				writer.WriteLine(this.Host.Settings.Period.GetValueText());
				writer.WriteLine(this.Host.Settings.Categories.GetValueText());
			}
		}

		/// <summary>
		/// Only the first value is required. The period and category values are applied only when
		/// the list is long enough to hold them.
		/// </summary>
		protected override void ApplyGroupBy(ArrayList values)
		{
			this.Host.Settings.Accounts.LoadValueText(values[0] as string);
			if (values.Count > 1)
			{
				this.Host.Settings.Period.LoadValueText(values[1] as string);
			}
			if (values.Count > 2)
			{
				this.Host.Settings.Categories.LoadValueText(values[2] as string);
			}
		}

		/// <summary>
		/// Paints one list row: a selection-colored or white background, the category text in upper
		/// case, and both amounts right-aligned. A zero amount is drawn blank.
		/// </summary>
		protected override void DrawItem(DrawItemEventArgs e)
		{
			Rectangle empty = Rectangle.Empty;
			Color foreColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				foreColor = SystemColors.HighlightText;
				base.TextBrush.Color = this.ReportList.ListSelectedRowColor;
				e.Graphics.FillRectangle(base.TextBrush, e.Bounds);
			}
			else
			{
				foreColor = this.Host.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}
			AmountCategory item = this.ReportList.Items[e.Index] as AmountCategory;
			base.TextBrush.Color = foreColor;
			base.CellFormat.Alignment = StringAlignment.Near;
			empty = this.ReportList.CalculateColumnRect(0, e.Bounds);
			e.Graphics.DrawString(item.Text.ToUpper(), this.Host.Font, base.TextBrush, (RectangleF) empty, base.CellFormat);
			base.CellFormat.Alignment = StringAlignment.Far;
			empty = this.ReportList.CalculateColumnRect(this.ReportList.Columns.FindIndexByText("Expenditure"), e.Bounds);
			// The Expenditure column reads Amount through the CategoryBase cast, while the Income
			// column below reads it through the AmountCategory reference.
			decimal amount = ((CategoryBase)item).Amount;
			string s = string.Format("{0}", (amount != 0M) ? amount.ToString("F") : "");
			e.Graphics.DrawString(s, this.Host.Font, base.TextBrush, (RectangleF) empty, base.CellFormat);
			empty = this.ReportList.CalculateColumnRect(this.ReportList.Columns.FindIndexByText("Income"), e.Bounds);
			amount = item.Amount;
			s = string.Format("{0}", (amount != 0M) ? amount.ToString("F") : "");
			e.Graphics.DrawString(s, this.Host.Font, base.TextBrush, (RectangleF) empty, base.CellFormat);
		}

		/// <summary>
		/// Footer paint: clears to the footer color, draws the totals, and draws a separator line
		/// along the top edge.
		/// </summary>
		protected override void PaintGrid(PaintEventArgs e)
		{
			e.Graphics.Clear(this.ReportList.Footer.BackColor);
			this.DrawTotals(e.Graphics, this.ReportList.Footer.ClientRectangle);
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, this.Host.Width, 0);
		}

		/// <summary>
		/// Shared by the on-screen footer and the printed footer. Totals are shown as absolute
		/// values and left blank when zero.
		/// </summary>
		private void DrawTotals(Graphics graphics, Rectangle area)
		{
			base.CellFormat.Alignment = StringAlignment.Far;
			base.TextBrush.Color = this.Host.ForeColor;
			Rectangle bounds2 = this.ReportList.CalculateColumnRect(this.ReportList.Columns.FindIndexByText("Expenditure"), area);
			// AutoScrollPosition shifts the rectangle by the list's horizontal scroll, so the
			// footer figures stay under their columns when the list is scrolled.
			bounds2.X += this.ReportList.List.AutoScrollPosition.X;
			decimal d = Math.Abs(this.totalExpenditure);
			string s = (d != 0M) ? d.ToString("F") : "";
			graphics.DrawString(s, this.Host.Font, base.TextBrush, (RectangleF) bounds2, base.CellFormat);
			bounds2 = this.ReportList.CalculateColumnRect(this.ReportList.Columns.FindIndexByText("Income"), area);
			bounds2.X += this.ReportList.List.AutoScrollPosition.X;
			d = Math.Abs(this.totalIncome);
			s = (d != 0M) ? d.ToString("F") : "";
			graphics.DrawString(s, this.Host.Font, base.TextBrush, (RectangleF) bounds2, base.CellFormat);
		}

		/// <summary>
		/// The period line is added only when a period is set. It uses the dates captured by the
		/// last RefreshRows.
		/// </summary>
		protected override string GetReportTitle()
		{
			string s = string.Format("Cash Flow Summary for {0}", base.selectedName);
			if (this.period != PeriodPreset.None)
			{
				s = string.Format("{0}\n{1} - {2}", new object[] { s, this.startDate.ToShortDateString(), this.endDate.ToShortDateString() });
			}
			return s;
		}

		/// <summary>
		/// Printing reuses DrawTotals so the printed totals match the screen footer.
		/// </summary>
		protected override void PrintFooterNote(Graphics graphics, Rectangle area)
		{
			this.DrawTotals(graphics, area);
		}
	}

	public partial class ReconcileForm : OptionsFormBase
	{
		private IContainer components;
		private ColumnDefinition paymentColumn1;
		private ColumnDefinition paymentColumn2;
		private ColumnDefinition paymentColumn3;
		private ColumnDefinition paymentColumn4;
		private ColumnDefinition paymentColumn5;
		private ColumnDefinition depositColumn1;
		private Label label1;
		private Label label2;
		private Label clearedBalanceLabel;
		private Label label3;
		private Label differenceLabel;
		private Label statementBalanceLabel;
		private Label label4;
		private Label label5;
		private Button selectAllPaymentsButton;
		private Button clearPaymentsButton;
		private Button selectAllDepositsButton;
		private Button clearDepositsButton;
		/// <summary>
		/// Ledger whose transaction table both views filter and whose rows SaveClearedFlags
		/// updates.
		/// </summary>
		private CategorySelection ledger;
		private int accountId;
		private DataView paymentsView;
		private DataView depositsView;
		private ColumnDefinition depositColumn2;
		private ColumnDefinition depositColumn3;
		private ColumnDefinition depositColumn4;
		private ColumnDefinition depositColumn5;
		/// <summary>
		/// Balance inputs and results. UpdateBalances computes cleared as opening + cleared
		/// deposits - cleared payments, and the difference as statement - cleared.
		/// </summary>
		private decimal openingBalance;
		private decimal clearedBalance;
		private decimal statementBalance;
		private decimal depositsTotal;
		private decimal paymentsTotal;
		private DateTime statementDate;
		/// <summary>
		/// Sums of the checked rows, rebuilt from scratch by RecalculateCleared. Before it first
		/// runs they are zero, so the first UpdateBalances in OnLoad shows the opening balance as
		/// cleared.
		/// </summary>
		private decimal clearedPayments;
		private decimal clearedDeposits;
		private Panel panel1;
		private Panel panel2;
		private ToolTip toolTip;
		private SolidBrush textBrush;
		private SolidBrush highlightBrush;
		private StringFormat cellFormat;
		private ImageList imageList;
		private System.Globalization.CultureInfo culture;

		// Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds two independent views over the same transaction table so payments and deposits
		/// can keep separate filters. Both grids share one set of paint, header, click and resize
		/// handlers.
		/// </summary>
		public ReconcileForm(ref CategorySelection ledger, int accountId)
		{
			// A fixed culture is used when formatting the statement date into the filter text.
			this.culture = new System.Globalization.CultureInfo(0x409);
			this.InitializeComponent();
			this.ledger = ledger;
			this.accountId = accountId;
			this.paymentsView = new DataView(this.ledger.Trans, "", "TRDATE", DataViewRowState.CurrentRows);
			this.depositsView = new DataView(this.ledger.Trans, "", "TRDATE", DataViewRowState.CurrentRows);
			this.paymentsGrid.ColumnItemPaint += new PaintItemHandler(this.OnGridDraw);
			this.depositsGrid.ColumnItemPaint += new PaintItemHandler(this.OnGridDraw);
			this.paymentsGrid.CustomPaint += new PaintEventHandler(this.OnGridPaint);
			this.depositsGrid.CustomPaint += new PaintEventHandler(this.OnGridPaint);
			this.paymentsGrid.HeaderColumnClick += new HeaderEventHandler(this.OnGridMeasure);
			this.depositsGrid.HeaderColumnClick += new HeaderEventHandler(this.OnGridMeasure);
			this.paymentsGrid.HeaderColumnEvent += new RowEventHandler(this.OnGridClick);
			this.depositsGrid.HeaderColumnEvent += new RowEventHandler(this.OnGridClick);
			this.paymentsGrid.ColumnResized += new ResizeHandler(this.OnGridLayout);
			this.depositsGrid.ColumnResized += new ResizeHandler(this.OnGridLayout);
			this.selectAllPaymentsButton.Click += new EventHandler(this.OnSelectAllPayments);
			this.clearPaymentsButton.Click += new EventHandler(this.OnClearPayments);
			this.selectAllDepositsButton.Click += new EventHandler(this.OnSelectAllDeposits);
			this.clearDepositsButton.Click += new EventHandler(this.OnClearDeposits);
			this.OkButton.Click += new EventHandler(this.OnOk);
		}

		/// <summary>
		/// Created lazily on first use. Assigning null disposes the current brush.
		/// </summary>
		private SolidBrush TextBrush
		{
			get
			{
				if (this.textBrush == null)
				{
					this.textBrush = new SolidBrush(Color.Black);
				}
				return this.textBrush;
			}
			set
			{
				if ((value == null) && (this.textBrush != null))
				{
					this.textBrush.Dispose();
					this.textBrush = value;
				}
			}
		}

		private SolidBrush HighlightBrush
		{
			get
			{
				if (this.highlightBrush == null)
				{
					this.highlightBrush = new SolidBrush(Color.Black);
				}
				return this.highlightBrush;
			}
			set
			{
				if ((value == null) && (this.highlightBrush != null))
				{
					this.highlightBrush.Dispose();
					this.highlightBrush = value;
				}
			}
		}

		internal decimal ClearedBalance
		{
			get
			{
				return this.clearedBalance;
			}
			set
			{
				this.clearedBalance = value;
				this.clearedBalanceLabel.Text = value.ToString("F");
			}
		}

		internal decimal OpeningBalance
		{
			get
			{
				return this.openingBalance;
			}
			set
			{
				this.openingBalance = value;
				this.clearedBalanceLabel.Text = value.ToString("F");
			}
		}

		internal decimal StatementBalance
		{
			get
			{
				return this.statementBalance;
			}
			set
			{
				this.statementBalance = value;
				this.statementBalanceLabel.Text = value.ToString("F");
			}
		}

		/// <summary>
		/// Returns the day after the stored date. The filters use TRDATE less than this value, so
		/// every transaction on the statement day itself is included.
		/// </summary>
		public DateTime StatementDate
		{
			get
			{
				return this.statementDate.AddDays(1.0);
			}
			set
			{
				this.statementDate = value;
			}
		}

		private void OnClearPayments(object sender, EventArgs e)
		{
			this.SetAllChecked(this.paymentsGrid, false);
		}

		private void OnSelectAllPayments(object sender, EventArgs e)
		{
			this.SetAllChecked(this.paymentsGrid, true);
		}

		private void OnClearDeposits(object sender, EventArgs e)
		{
			this.SetAllChecked(this.depositsGrid, false);
		}

		private void OnSelectAllDeposits(object sender, EventArgs e)
		{
			this.SetAllChecked(this.depositsGrid, true);
		}

		/// <summary>
		/// OK writes the checkbox states back to the ledger rows. Cancel leaves them untouched.
		/// </summary>
		private void OnOk(object sender, EventArgs e)
		{
			this.SaveClearedFlags();
		}

		/// <summary>
		/// Deposits and payments are loaded before UpdateBalances so the grids are filled before
		/// the balance labels are computed.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.LoadDeposits();
			this.LoadPayments();
			this.UpdateBalances();
		}

		/// <summary>
		/// Lists this account's negative-amount transactions dated up to the statement day whose
		/// CLR is not 2, and sums their absolute amounts into paymentsTotal. Each grid row is
		/// created from the transaction Id.
		/// </summary>
		private void LoadPayments()
		{
			this.paymentsGrid.ClearItems();
			this.paymentsTotal = 0M;
			// CLR 2 is the value SaveClearedFlags writes for checked rows, so transactions cleared
			// in an earlier session do not appear again.
			string rowFilter = string.Format("AC_ID = {0} AND TRDATE < #{1}# AND CLR <> 2 AND AMOUNT < 0", this.accountId, this.StatementDate.ToString(this.culture));
			int rowIndex = 0;
			this.paymentsView.RowFilter = rowFilter;
			foreach (DataRowView drv in this.paymentsView)
			{
				CategorySelection.SummaryRow row = drv.Row as CategorySelection.SummaryRow;
				this.paymentsTotal += Math.Abs(row.Amount);
				this.AddGridRow(row.Id, rowIndex++, this.paymentsGrid);
			}
			this.paymentsGrid.List.Refresh();
		}

		/// <summary>
		/// Same as LoadPayments but for positive amounts. Zero-amount transactions match neither
		/// filter and appear in neither grid.
		/// </summary>
		private void LoadDeposits()
		{
			this.depositsGrid.ClearItems();
			this.depositsTotal = 0M;
			string rowFilter = string.Format("AC_ID = {0} AND TRDATE < #{1}# AND CLR <> 2 AND AMOUNT > 0", this.accountId, this.StatementDate.ToString(this.culture));
			int rowIndex = 0;
			this.depositsView.RowFilter = rowFilter;
			foreach (DataRowView drv in this.depositsView)
			{
				CategorySelection.SummaryRow row = drv.Row as CategorySelection.SummaryRow;
				this.depositsTotal += Math.Abs(row.Amount);
				this.AddGridRow(row.Id, rowIndex++, this.depositsGrid);
			}
			this.depositsGrid.List.Refresh();
		}

		/// <summary>
		/// Example: opening 100.00, cleared deposits 50.00 and cleared payments 30.00 give cleared
		/// 120.00. A statement balance of 150.00 then shows a difference of 30.00.
		/// </summary>
		private void UpdateBalances()
		{
			this.ClearedBalance = (this.OpeningBalance + this.clearedDeposits) - this.clearedPayments;
			decimal d = this.StatementBalance - this.ClearedBalance;
			this.differenceLabel.Text = d.ToString("F");
		}

		/// <summary>
		/// Recomputes both cleared sums from the checkbox in column 0 of each grid row. Each item's
		/// Quantity is looked up as the transaction Id, and the balances are then refreshed.
		/// </summary>
		private void RecalculateCleared()
		{
			this.clearedPayments = 0M;
			for (int i = 0; i < this.paymentsGrid.Items.Count; i++)
			{
				CategoryBase item = this.paymentsGrid.Items[i] as CategoryBase;
				CategorySelection.SummaryRow row = this.ledger.Trans.FindById(item.Quantity);
				CheckBox box = (CheckBox) this.paymentsGrid.GetControl(0, i);
				if (box.Checked)
				{
					this.clearedPayments += Math.Abs(row.Amount);
				}
			}
			this.clearedDeposits = 0M;
			for (int i = 0; i < this.depositsGrid.Items.Count; i++)
			{
				CategoryBase item = this.depositsGrid.Items[i] as CategoryBase;
				CategorySelection.SummaryRow row = this.ledger.Trans.FindById(item.Quantity);
				CheckBox box = (CheckBox) this.depositsGrid.GetControl(0, i);
				if (box.Checked)
				{
					this.clearedDeposits += Math.Abs(row.Amount);
				}
			}
			this.UpdateBalances();
		}

		/// <summary>
		/// Checked rows get Cleared 2 and unchecked rows get 0, for every row listed in either
		/// grid.
		/// </summary>
		private void SaveClearedFlags()
		{
			for (int i = 0; i < this.paymentsGrid.Items.Count; i++)
			{
				CategoryBase item = this.paymentsGrid.Items[i] as CategoryBase;
				CategorySelection.SummaryRow row = this.ledger.Trans.FindById(item.Quantity);
				CheckBox box = (CheckBox) this.paymentsGrid.GetControl(0, i);
				row.Cleared = box.Checked ? ((byte) 2) : ((byte) 0);
			}
			for (int i = 0; i < this.depositsGrid.Items.Count; i++)
			{
				CategoryBase item = this.depositsGrid.Items[i] as CategoryBase;
				CategorySelection.SummaryRow row = this.ledger.Trans.FindById(item.Quantity);
				CheckBox box = (CheckBox) this.depositsGrid.GetControl(0, i);
				row.Cleared = box.Checked ? ((byte) 2) : ((byte) 0);
			}
		}

		/// <summary>
		/// Created lazily with vertical centering, no wrapping and ellipsis trimming. Callers
		/// change Alignment per cell.
		/// </summary>
		private StringFormat CellFormat
		{
			get
			{
				if (this.cellFormat == null)
				{
					this.cellFormat = new StringFormat();
					this.cellFormat.LineAlignment = StringAlignment.Center;
					this.cellFormat.Alignment = StringAlignment.Near;
					this.cellFormat.Trimming = StringTrimming.EllipsisCharacter;
					this.cellFormat.FormatFlags = StringFormatFlags.NoWrap;
				}
				return this.cellFormat;
			}
			set
			{
				this.cellFormat = value;
			}
		}
	}

	public partial class RegistrationForm : Form
	{
		private IContainer components;
		private TextBox emailTextBox;
		private Label emailLabel;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Label infoLabel;
		private RichTextBox requestTextBox;
		private Button sendButton;
		/// <summary>
		/// Full path of the saved request file. WriteRequest sets it, ShowRequest reads it, and
		/// OnSendClicked passes it to the mail sender.
		/// </summary>
		private string requestPath;
		private string userName;
		private string userEmail;
		private string productId;
		private string registeredOwner;

		private const string RegistrationAddress = "register@vendor.example";
		private const string RegistrationSubject = "PFO Registration Request";

		// Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads the owner and product id values once through Localizer.Store for use in the
		/// request, then wires input validation, wizard page changes and the send button.
		/// </summary>
		public RegistrationForm()
		{
			this.InitializeComponent();
			this.registeredOwner = Localizer.Store.ReadRegistryValue("RegisteredOwner");
			this.productId = Localizer.Store.ReadRegistryValue("ProductID");
			base.CancelButton = this.wizard.CancelButton;
			this.nameTextBox.TextChanged += new EventHandler(this.OnInputChanged);
			this.emailTextBox.TextChanged += new EventHandler(this.OnInputChanged);
			this.wizard.BackRestrict += new PageChangedHandler(this.OnPageChanged);
			this.wizard.ForthRestrict += new StepChangedHandler(this.OnStepChanged);
			this.sendButton.Click += new EventHandler(this.OnSendClicked);
		}

		/// <summary>
		/// Next is enabled only when the name has at least 3 characters and the email passes
		/// IsValidEmail. It is re-checked on every keystroke in either box.
		/// </summary>
		private void OnInputChanged(object sender, EventArgs e)
		{
			this.wizard.NextEnabled = (this.nameTextBox.TextLength >= 3) && this.IsValidEmail(this.emailTextBox.Text);
		}

		/// <summary>
		/// Next is enabled again after sending, which was disabled on arrival at step 1 by
		/// OnStepChanged.
		/// </summary>
		private void OnSendClicked(object sender, EventArgs e)
		{
			MapiMail.MailSender.SendMail(RegistrationAddress, RegistrationSubject, "", this.requestPath);
			this.wizard.NextEnabled = true;
		}

		/// <summary>
		/// Leaving the first page captures the name and email, writes the request file, and shows
		/// its text. So the file always reflects the values present when the user moved on.
		/// </summary>
		private void OnPageChanged(object sender, PageEventArgs e)
		{
			if (((StepEventArgs) e).FromIndex == 0)
			{
				this.userName = this.nameTextBox.Text;
				this.userEmail = this.emailTextBox.Text;
				this.WriteRequest();
				this.ShowRequest();
			}
		}

		private void OnStepChanged(object sender, StepEventArgs e)
		{
			if (e.Index == 1)
			{
				this.wizard.NextEnabled = false;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.wizard.NextEnabled = false;
		}

		/// <summary>
		/// The pattern needs a local part, an @, and either a dotted domain or a bracketed numeric
		/// host, ending in 2 to 4 letters or 1 to 3 digits.
		/// </summary>
		private bool IsValidEmail(string address)
		{
			return Regex.IsMatch(address, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
		}

		/// <summary>
		/// Builds an XML document holding the name, email, request time, product version, owner
		/// value and a hash of the product id. It saves this in the user's personal folder under a
		/// name made from the email.
		/// </summary>
		private void WriteRequest()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml("<PFO_Licence/>");
			XmlNode documentElement = document.DocumentElement;
			XmlElement newChild = document.CreateElement("name");
			newChild.InnerText = this.userName;
			documentElement.AppendChild(newChild);
			newChild = document.CreateElement("email");
			newChild.InnerText = this.userEmail;
			documentElement.AppendChild(newChild);
			newChild = document.CreateElement("requestDate");
			// The "s" format gives a sortable, culture-independent timestamp.
			newChild.InnerText = DateTime.Now.ToString("s");
			documentElement.AppendChild(newChild);
			newChild = document.CreateElement("version");
			newChild.InnerText = Application.ProductVersion;
			documentElement.AppendChild(newChild);
			newChild = document.CreateElement("wru");
			newChild.InnerText = this.registeredOwner;
			documentElement.AppendChild(newChild);
			newChild = document.CreateElement("wid");
			newChild.InnerText = Localizer.Store.ComputeHash(this.productId);
			documentElement.AppendChild(newChild);
			this.requestPath = string.Format(@"{0}\{1}.PFO.Request", Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.userEmail);
			document.Save(this.requestPath);
		}

		/// <summary>
		/// Loads the saved request file into the text box so the user sees exactly what will be
		/// attached.
		/// </summary>
		private void ShowRequest()
		{
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(this.requestPath);
				this.requestTextBox.Text = reader.ReadToEnd();
			}
			finally
			{
				reader.Close();
			}
		}
	}

	/// <summary>
	/// Dialog for one split line: description, category and amount, exposed through internal
	/// properties that read and write the controls directly.
	/// </summary>
	public class SplitTransactionForm : OptionsFormBase
	{
		private IContainer components;
		private CategoryPicker2 catPickerCtrl1;
		private NumericInputBox tbAmount;
		private Label label5;
		private Label label4;
		private TextBox tbDescription;
		private Label label3;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the labels, description box, category picker and amount box, with the category
		/// defaulting to -2.
		/// </summary>
		private void InitializeComponent()
		{
			this.catPickerCtrl1 = new CategoryPicker2();
			this.tbAmount = new NumericInputBox();
			this.label5 = new Label();
			this.label4 = new Label();
			this.tbDescription = new TextBox();
			this.label3 = new Label();
			base.SuspendLayout();
			this.OkButton.TabIndex = 0;
			this.CancelButton.TabIndex = 1;
			this.catPickerCtrl1.BackColor = Color.Transparent;
			this.catPickerCtrl1.CatID = -2;
			this.catPickerCtrl1.Location = new Point(0x4c, 0x26);
			this.catPickerCtrl1.Name = "catPickerCtrl1";
			this.catPickerCtrl1.Size = new Size(0x68, 0x15);
			this.catPickerCtrl1.TabIndex = 2;
			this.tbAmount.Location = new Point(0x4c, 0x42);
			this.tbAmount.Name = "tbAmount";
			this.tbAmount.Size = new Size(0x68, 0x15);
			this.tbAmount.TabIndex = 3;
			NumericInputBox amountBox = this.tbAmount;
			int[] bits = new int[] { 0, 0, 0, 0x20000 };
			amountBox.Value = new decimal(bits);
			this.label5.AutoSize = true;
			this.label5.Location = new Point(12, 70);
			this.label5.Name = "label5";
			this.label5.Size = new Size(0x2b, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "&Amount";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 0x2a);
			this.label4.Name = "label4";
			this.label4.Size = new Size(0x31, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "&Category";
			this.tbDescription.Location = new Point(0x4c, 12);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new Size(0xed, 20);
			this.tbDescription.TabIndex = 1;
			this.tbDescription.WordWrap = false;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 0x10);
			this.label3.Name = "label3";
			this.label3.Size = new Size(60, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "&Description";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			this.ClientSize = new Size(0x14b, 0x80);
			base.Controls.Add(this.catPickerCtrl1);
			base.Controls.Add(this.tbAmount);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.tbDescription);
			base.Controls.Add(this.label3);
			base.Name = "CFEditTransSplitForm";
			this.Text = "Split Transaction";
			base.Controls.SetChildIndex(this.label3, 0);
			base.Controls.SetChildIndex(this.tbDescription, 0);
			base.Controls.SetChildIndex(this.label4, 0);
			base.Controls.SetChildIndex(this.label5, 0);
			base.Controls.SetChildIndex(this.tbAmount, 0);
			base.Controls.SetChildIndex(this.catPickerCtrl1, 0);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		internal string Description
		{
			get
			{
				return this.tbDescription.Text;
			}
			set
			{
				this.tbDescription.Text = value;
			}
		}

		internal decimal Amount
		{
			get
			{
				return this.tbAmount.Value;
			}
			set
			{
				this.tbAmount.Value = value;
			}
		}

		internal int CategoryId
		{
			get
			{
				return this.catPickerCtrl1.CatID;
			}
			set
			{
				this.catPickerCtrl1.CatID = value;
			}
		}

		/// <summary>
		/// The category picker is bound to the ledger after InitializeComponent has created it, and
		/// the amount is reset to zero.
		/// </summary>
		public SplitTransactionForm(ref CategorySelection ledger)
		{
			this.InitializeComponent();
			this.catPickerCtrl1.BindLedger(ref ledger);
			this.tbAmount.Value = 0M;
		}
	}
}
