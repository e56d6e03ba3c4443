/*
 * Lists the transactions that match the report criteria, sorted by date, with separate spend and
 * receive columns and footer totals. ConfigureGrid sets which settings panes apply, and
 * PrepareRows builds the columns and the view once and reapplies the criteria on each run.
 * RefreshRows fills the rows either flat or grouped by category, then rebuilds the chart from the
 * group subtotals. Grouped output mixes marker items into the list: Id -1 is a group heading and
 * Id -2 the group's spend and receive subtotal, and DrawItem and UpdateChart both rely on these
 * ids. SaveToFile writes the settings as text lines and ApplyGroupBy reads them back in the same
 * order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using App.Drawing;
using Charts;
using AmountCategory = torveTec.PFO2.DetailedRecord;
using CategoryGroup = torveTec.PFO2.SortItem;
using Ledger = torveTec.PFO2.CategorySelection;
using ReportDialog = torveTec.PFO2.ReportHost;

namespace torveTec.PFO2
{
	public partial class TransactionListReport : GridReport
	{
		/// <summary>
		/// Running totals for the footer, kept as positive amounts; RefreshRows resets them and
		/// SumAmounts adds to them.
		/// </summary>
		protected decimal TotalSpend = 0, TotalReceive = 0;
		/// <summary>
		/// Period settings captured on each refresh so GetReportTitle can add the date range.
		/// </summary>
		private PeriodPreset rangeMode;
		private DateTime rangeStart;
		private DateTime rangeEnd;

		public TransactionListReport(Ledger ledger, ReportDialog host) : base(ledger, host)
		{
		}

		
		/// <summary>
		/// Hands the Tags pane the report's current filter text whenever it asks for it.
		/// </summary>
		private void OnFilterRequested(object sender, FilterChangedEventArgs e) {
			e.FilterText = GetFilterText();
		}

		protected override void ConfigureGrid() {
			base.ConfigureGrid();

			Host.Settings.RunEnabled = false;

			((ReportPickerBase)Host.Settings.Accounts).IsSelected = true;

			Host.Settings.Accounts.IsSelected = false;
			((ReportPickerBase)Host.Settings.Categories).IsSelected = true;
			Host.Settings.Period.IsSelected = true;
			Host.Settings.Options.IsSelected = false;

			Host.Settings.GroupBy.Active = true;
			Host.Settings.GroupBy.GroupCombo.Items.Clear();
			Host.Settings.GroupBy.GroupCombo.Items.AddRange(new object[] { "", "Category" });
			Host.Settings.GroupBy.GroupCombo.SelectedIndex = 0;

			Host.Settings.Tags.IsSelected = true;

			ArrayList columns;

			columns = new ArrayList();
			// The columns the Tags pane can filter on, each with the kind of value it holds.
			columns.AddRange(new FilterRow[] {
									 new FilterRow("DESCRIPTION", "Description", ValueKind.String),
									 new FilterRow("REF", "Ref", ValueKind.String),
									 new FilterRow("AMOUNT", "Amount", ValueKind.Numeric),
								 });
			Host.Settings.Tags.SetColumns(columns);
			Host.Settings.Tags.SetFilterHandler(new SelectionHandler(OnFilterRequested));
		}
		protected override void PrepareRows()
		{
			ReportList.ClearItems();
			ApplyToolbarState(true);

			// Columns and view are made only on the first run. The first argument of each column
			// is what FindIndexByTitle matches, and the second is what FindIndexByText matches, as
			// in the lookups of "+CAT", "Spend" and "Receive" below.
			if(titleSet == false) {
				ColumnCollection columns = ReportList.Columns;

				columns.AddRange(new ColumnHeaderButton[] { new ColumnHeaderButton("TRDATE", "Date", true, true, true, 65, StringAlignment.Center),
					new ColumnHeaderButton("REF", "Ref", true, true, true, 45, StringAlignment.Near),
					new ColumnHeaderButton("DESCRIPTION", "Description", true, true, true, 125, StringAlignment.Near),
					new ColumnHeaderButton("+CAT", "Category", true, true, true, 125, StringAlignment.Near),
					new ColumnHeaderButton("AMOUNT DESC", "Spend", true, true, true, -1, StringAlignment.Far),
					new ColumnHeaderButton("AMOUNT", "Receive", true, true, true, -1, StringAlignment.Far) });

				View = new DataView(Grid.Trans, Criteria, "TRDATE", DataViewRowState.CurrentRows);
				titleSet = true;
			}

			Host.Settings.Message = "";

			// The criteria is reapplied on every run, and a string DataView cannot parse is caught
			// and shown as a message instead.
			try {
				View.RowFilter = Criteria;
			} catch {
				Host.Settings.Message = "Error : Please check your criteria";
			}
		}

		protected override void RefreshRows() {
			base.RefreshRows();

			rangeMode = Host.Settings.Period.Period;
			rangeStart = Host.Settings.Period.StartDate;
			rangeEnd = Host.Settings.Period.EndDate;

			TotalSpend = TotalReceive = 0;
			decimal ignored;
			// Group index 1 is the Category entry set in ConfigureGrid; otherwise every matching
			// row is listed flat and the group sums are discarded.
			if(Host.Settings.GroupBy.GroupIndex == 1)
				AddGroupedRows();
			else
				SumAmounts(out ignored, out ignored);

			int categoryColumn = ReportList.Columns.FindIndexByTitle("+CAT");
			// The category column is hidden when grouping, because each group already has a
			// heading naming its category.
			ReportList.Columns[categoryColumn].Visible = Host.Settings.GroupBy.GroupIndex != 1;

			UpdateChart();
			ReportList.Refresh();
		}

		/// <summary>
		/// For each group, narrows the view to that category plus the criteria, then adds a
		/// heading, the group's transactions and a subtotal; a group with no matching rows adds
		/// nothing. For example, a group holding -30.00 and +50.00 gives a heading, two transaction
		/// rows and a subtotal with spend 30.00 and receive 50.00.
		/// </summary>
		protected virtual void AddGroupedRows() {
			decimal spend, receive;

			ArrayList groups = BuildGroupItems();
			foreach(CategoryGroup group in groups) {
				string filter;

				// Order -2 stands for transactions without a category and is matched with IS NULL;
				// any other order, including -1, is compared with the CAT column.
				if (group.Order == -2) {
					filter = string.Format("CAT IS NULL AND {0}", Criteria);
				} else {
					filter = string.Format("CAT = {0} AND {1}", group.Order, Criteria);
				}

				View.RowFilter = filter;

				decimal zero = 0;
				receive = zero;
				spend = zero;

				Host.Progress.BusyBar.Maximum = View.Count;

				if (View.Count > 0) {
					Host.Progress.AdvanceProgress(group.Order);

					// The heading caption is the uncategorised label for -2, the split label for
					// -1, and otherwise the group's own text.
					string caption = group.Order == -2 ? Localizer.UncategorisedLabel : group.Order == -1 ? Localizer.SplitLabel : group.Text;
					AmountCategory item = new AmountCategory(-1, caption);
					item.Kind = RowFlags.SkipItem;
					ReportList.Items.Add(item);

					SumAmounts(out spend, out receive);

					// The subtotal marker carries the group's spend and receive for UpdateChart
					// and DrawItem.
					item = new AmountCategory(-2, "", spend, receive);
					item.Kind = RowFlags.SkipItem;
					ReportList.Items.Add(item);

					Host.Progress.BusyBar.PerformStep();

				}
			}
		}

		/// <summary>
		/// Adds one row per transaction in the current view and splits amounts by sign: positives
		/// count as received, while zero and negatives count as spent, by absolute value, so -12.50
		/// adds 12.50 to spend. The group sums go out through the parameters, and the report-wide
		/// totals grow at the same time.
		/// </summary>
		protected virtual void SumAmounts(out decimal spend, out decimal receive) {
			decimal spent = 0;
			decimal received = 0;

			foreach(DataRowView rowView in View) {
				CategorySelection.SummaryRow transaction = rowView.Row as CategorySelection.SummaryRow;

				ReportList.Items.Add(new AmountCategory(transaction.Id));

				if (transaction.Amount > 0) {
					TotalReceive += transaction.Amount;
					received += transaction.Amount;
				} else {
					TotalSpend += System.Math.Abs(transaction.Amount);
					spent += System.Math.Abs(transaction.Amount);
				}

				Host.Progress.BusyBar.PerformStep();
			}

			spend = spent;
			receive = received;
		}

		/// <summary>
		/// The path is not read; loading only re-sorts the rows already in the list.
		/// </summary>
		protected override void LoadFromFile(string path) {
			SortItems();
		}

		/// <summary>
		/// Pairs each row's transaction id with its category text, sorts the pairs with
		/// SortItemComparer and rebuilds the list from the ids, so the result holds only plain
		/// transaction rows.
		/// </summary>
		private void SortItems() {
			ArrayList groups = new ArrayList();

			foreach(AmountCategory item in ReportList.Items) {
				CategorySelection.SummaryRow transaction = Grid.Trans.FindById(item.Id);

				string categoryText = GetCategoryText(transaction);

				groups.Add(new CategoryGroup(categoryText, transaction.Id));
			}

			groups.Sort(new SortItemComparer());

			ReportList.ClearItems();

			foreach (CategoryGroup group in groups) {
				AmountCategory item = new AmountCategory(group.Order);
				ReportList.Items.Add(item);
			}

			ReportList.Refresh();
		}

		protected override void SaveToFile(string path) {
			using(StreamWriter writer = new StreamWriter(path)) {
				// Writes a leading 1, then one line per setting: accounts, categories, period,
				// grouping and tags.
				writer.WriteLine(1);
				writer.WriteLine(Host.Settings.Accounts.GetValueText());
				writer.WriteLine(Host.Settings.Categories.GetValueText());
				writer.WriteLine(Host.Settings.Period.GetValueText());
				writer.WriteLine(Host.Settings.GroupBy.GetGroupText());
				writer.WriteLine(Host.Settings.Tags.GetValueText());
			}
		}


		/// <summary>
		/// Entries are taken in the order SaveToFile writes the settings; when the list is shorter,
		/// the later settings are left as they are.
		/// </summary>
		protected override void ApplyGroupBy(ArrayList values) {
			Host.Settings.Accounts.LoadValueText(values[0] as string);

			if (values.Count > 1) Host.Settings.Categories.LoadValueText(values[1] as string);
			if (values.Count > 2) Host.Settings.Period.LoadValueText(values[2] as string);
			if (values.Count > 3) Host.Settings.GroupBy.SetGroupIndexFromText(values[3] as string);
			if (values.Count > 4) Host.Settings.Tags.LoadValueText(values[4] as string);
		}

		/// <summary>
		/// Only subtotal markers make slices, each named after the heading seen before it, so an
		/// ungrouped list gives an empty chart.
		/// </summary>
		private void UpdateChart() {
			ArrayList slices = new ArrayList();

			string caption = "";
			Measurement slice;

			foreach (AmountCategory item in ReportList.Items) {
				if (item.Id == -1) {
					caption = item.Text;
				}

				if (item.Id == -2) {
					// The slice size is the gap between receive and spend, so spend 30.00 and
					// receive 50.00 give a slice of 20.00.
					slice = new Measurement(caption, Math.Abs((double)(item.Amount - ((CategoryBase)item).Amount)));
					slices.Add(slice);
				}
			}

			Host.Progress.Chart.LoadSlices(slices);
		}

		protected override void DrawItem(DrawItemEventArgs e) {
			string text = string.Empty;
			Rectangle bounds = Rectangle.Empty;
			Color textColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				textColor = SystemColors.HighlightText;
				TextBrush.Color = ReportList.ListSelectedRowColor;
				e.Graphics.FillRectangle(TextBrush, e.Bounds);
			} else {
				textColor = ReportList.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}

			AmountCategory item = ReportList.Items[e.Index] as AmountCategory;
			CategorySelection.SummaryRow transaction = Grid.Trans.FindById(item.Id);

			string amountText;
			// Negative ids are group markers: -1 draws a shaded, framed heading across all
			// columns, and -2 draws the bracketed spend and receive subtotals.
			if (item.Id < 0) {
				TextBrush.Color = ReportList.ForeColor;
				if (item.Id == -1) {
					bounds = e.Bounds;
					bounds.Width = ReportList.ColumnsWidth;
					
					CellFormat.Alignment = StringAlignment.Near;

					e.Graphics.FillRectangle(Brushes.WhiteSmoke, bounds);
					e.Graphics.DrawString(item.Text.ToUpper(), ReportList.Font, TextBrush, bounds, CellFormat);
					
					bounds.Height -= 1;
					e.Graphics.DrawRectangle(Pens.Gray, bounds);
				} else {
					CellFormat.Alignment = StringAlignment.Near;
					e.Graphics.DrawString(item.Text.ToUpper(), ReportList.Font, TextBrush, bounds, CellFormat);

					CellFormat.Alignment = StringAlignment.Far;

					bounds = ReportList.CalculateColumnRect(ReportList.Columns.FindIndexByText("Spend"), e.Bounds);
					// Subtotals use the fixed "F" format in square brackets, for example [30.00].
					amountText = string.Format("[{0}]", ((CategoryBase)item).Amount.ToString("F"));
					e.Graphics.DrawString(amountText, ReportList.Font, TextBrush, bounds, CellFormat);

					bounds = ReportList.CalculateColumnRect(ReportList.Columns.FindIndexByText("Receive"), e.Bounds);
					amountText = string.Format("[{0}]", item.Amount.ToString("F"));
					e.Graphics.DrawString(amountText, ReportList.Font, TextBrush, bounds, CellFormat);
				}
			} else {
				for (int column = 0; column < ReportList.Columns.Count; column++) {
					ColumnHeaderButton definition = ReportList.Columns[column];
					
					if(definition.Visible) {
						bounds = ReportList.CalculateColumnRect(column, e.Bounds);
						CellFormat.Alignment = StringAlignment.Far;
	
						// A transaction amount goes under Spend when it is zero or below and under
						// Receive when it is zero or above. So -12.50 shows 12.50 under Spend
						// only, and a zero amount shows 0.00 in both.
						if (column == ReportList.Columns.FindIndexByText("Spend")) {
							text = transaction.Amount > 0 ? "" : Math.Abs(transaction.Amount).ToString("F");
							e.Graphics.DrawString(text, ReportList.Font, TextBrush, bounds, CellFormat);
						} else if(column == ReportList.Columns.FindIndexByText("Receive")) {
							text = transaction.Amount < 0 ? "" : transaction.Amount.ToString("F");
							e.Graphics.DrawString(text, ReportList.Font, TextBrush, bounds, CellFormat);
						} else if(column == ReportList.Columns.FindIndexByTitle("+CAT")) {
							CellFormat.Alignment = StringAlignment.Near;
							e.Graphics.DrawString(GetCategoryText(transaction), ReportList.Font, TextBrush, bounds, CellFormat);
						} else {
							// Every other visible column is drawn by DrawCell, chosen by the
							// column title.
							DrawCell(definition.Title, transaction, bounds, e.Graphics, textColor);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the category label: empty for no category or an unknown id, the split label for
		/// -1, and otherwise the name with its parent in front (for example Home:Rent), or the bare
		/// name when there is no parent.
		/// </summary>
		private string GetCategoryText(CategorySelection.SummaryRow transaction) {
			string text = "";

			if (transaction.IsCategoryNull()) {
				text = "";
			} else if(transaction.Category == -1) {
				text = Localizer.SplitLabel;
			} else {
				CategorySelection.AccountRow category = Grid.Category.FindById(transaction.Category);
				if(category != null) {
					CategorySelection.AccountRow parent = Grid.Category.FindById(category.ParentId);
					text = string.Format("{0}{1}{2}", parent != null ? parent.Name : "", parent != null ? ":" : "", category.Name);
				}
			}

			return text;
		}

		protected override void PaintGrid(PaintEventArgs e)
		{
			e.Graphics.Clear(ReportList.Footer.BackColor);

			// The totals follow the rows sideways (printed, they stand where the page puts the columns).
			Rectangle bounds = ReportList.Footer.ClientRectangle;
			bounds.X += ReportList.List.AutoScrollPosition.X;
			DrawTotals(e.Graphics, bounds);

			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, ReportList.Width, 0);

		}

		private void DrawTotals(Graphics graphics, Rectangle bounds)
		{
			CellFormat.Alignment = StringAlignment.Far;
			// Totals are drawn as positive "F" numbers under Spend and Receive, and a total of
			// zero leaves the cell empty.
			Rectangle cell = ReportList.CalculateColumnRect(ReportList.Columns.FindIndexByText("Spend"), bounds);

			decimal total;
			total = Math.Abs(TotalSpend);
			string text = total != 0 ? total.ToString("F") : "";
			graphics.DrawString(text, ReportList.Font, TextBrush, cell, CellFormat);

			cell = ReportList.CalculateColumnRect(ReportList.Columns.FindIndexByText("Receive"), bounds);

			total = Math.Abs(TotalReceive);
			text = total != 0 ? total.ToString("F") : "";
			
			graphics.DrawString(text, ReportList.Font, TextBrush, cell, CellFormat);
		}

		protected override void PrintFooterNote(Graphics graphics, Rectangle bounds) {
			DrawTotals(graphics, bounds);
		}

		protected override int PrintDetailPage(System.Drawing.Printing.PrintPageEventArgs e) {
			// Grouped, the report prints its chart 500 units high at the top margin, as the other
			// grouped reports do.
			Host.Progress.Chart.PrintChart(e, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, 500);
			return 500;
		}

		protected override string GetReportTitle() {
			// A period other than None adds the start and end dates on a second line of the title.
			string title = string.Format("Transaction List for {0}", selectedName);
			if (rangeMode != PeriodPreset.None)
				title = string.Format("{0}\n{1} - {2}", title, rangeStart.ToShortDateString(), rangeEnd.ToShortDateString());

			return title;
		}
	}
}
