using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace torveTec.PFO2
{
	public partial class TransactionListReport : GridReport
	{
		protected decimal TotalSpend = 0, TotalReceive = 0;
		private DateRangeMode rangeMode;
		private DateTime rangeStart;
		private DateTime rangeEnd;

		public TransactionListReport(Ledger ledger, ReportDialog host) : base(ledger, host)
		{
		}

		
		/// <summary>
		/// Filter requests from the toolbar are answered with this report's current filter text.
		/// </summary>
		private void OnFilterRequested(object sender, FilterChangedEventArgs e) {
			e.FilterText = GetFilterText();
		}

		protected override void ConfigureGrid() {
			base.ConfigureGrid();

			Host.Toolbar.ShowChart = false;

			((ReportPickerBase)Host.Toolbar.AccountPicker).IsSelected = true;

			Host.Toolbar.Chart.SetActive(false);
			((ReportPickerBase)Host.Toolbar.CategoryPicker).IsSelected = true;
			Host.Toolbar.DateRange.SetActive(true);
			Host.Toolbar.SearchBox.SetActive(false);

			Host.Toolbar.GroupBy.SetEnabled(true);
			Host.Toolbar.GroupBy.Combo.Items.Clear();
			Host.Toolbar.GroupBy.Combo.Items.AddRange(new object[] { "", "Category" });
			Host.Toolbar.GroupBy.Combo.SelectedIndex = 0;

			Host.Toolbar.Filter.SetActive(true);

			ArrayList columns;

			columns = new ArrayList();
			columns.AddRange(new FilterRow[] {
									 new FilterRow("DESCRIPTION", "Description", ColumnInfo.String),
									 new FilterRow("REF", "Ref", ColumnInfo.String),
									 new FilterRow("AMOUNT", "Amount", ColumnInfo.Numeric),
								 });
			Host.Toolbar.Filter.SetColumns(columns);
			// Only description, ref and amount can be used in the filter.
			Host.Toolbar.Filter.SetFilterHandler(new ExportHandler(OnFilterRequested));
		}
		protected override void PrepareRows()
		{
			ReportList.ClearItems();
			ApplyToolbarState(true);

			if(titleSet == false) {
				BaseForm.ColumnCollection columns = ReportList.Columns;

				// Spend and Receive both draw from AMOUNT; which one shows a value depends on the
				// sign of each row.
				columns.AddRange(new BaseForm.ColumnDefinition("TRDATE", "Date", true, true, true, 65, StringAlignment.Center),
					new BaseForm.ColumnDefinition("REF", "Ref", true, true, true, 45, StringAlignment.Near),
					new BaseForm.ColumnDefinition("DESCRIPTION", "Description", true, true, true, 125, StringAlignment.Near),
					new BaseForm.ColumnDefinition("+CAT", "Category", true, true, true, 125, StringAlignment.Near),
					new BaseForm.ColumnDefinition("AMOUNT DESC", "Spend", true, true, true, -1, StringAlignment.Far),
					new BaseForm.ColumnDefinition("AMOUNT", "Receive", true, true, true, -1, StringAlignment.Far));

				// The view is built once; later calls only change its RowFilter.
				View = new DataView(Grid.Transactions, Criteria, "TRDATE", DataViewRowState.CurrentRows);
				titleSet = true;
			}

			Host.Toolbar.StatusText = "";

			// Criteria may be user-typed and fail to parse; the error goes to the status text and
			// the old filter stays.
			try {
				View.RowFilter = Criteria;
			} catch {
				Host.Toolbar.StatusText = "Error : Please check your criteria";
			}
		}

		protected override void RefreshRows() {
			base.RefreshRows();

			rangeMode = Host.Toolbar.DateRange.Mode;
			rangeStart = Host.Toolbar.DateRange.From;
			rangeEnd = Host.Toolbar.DateRange.To;

			// Running totals reset on each refresh, since SumAmounts adds into them for every row.
			TotalSpend = TotalReceive = 0;
			decimal ignored;
			// Group-by index 1 is "Category"; index 0, the empty entry, lists rows ungrouped.
			if(Host.Toolbar.GroupBy.SelectedIndex == 1)
				AddGroupedRows();
			else
				SumAmounts(out ignored, out ignored);

			int categoryColumn = ReportList.Columns.IndexOfField("+CAT");
			// When grouped by category the category column is hidden, since the group header
			// already names it.
			ReportList.Columns[categoryColumn].SetVisible(Host.Toolbar.GroupBy.SelectedIndex != 1);

			ReportList.Refresh();
		}

		/// <summary>
		/// Adds a header row, then the group's transactions, then a subtotal row for each category
		/// that has rows.
		/// </summary>
		protected virtual void AddGroupedRows() {
			decimal spend, receive;

			ArrayList groups = BuildGroupItems();
			foreach(CategoryGroup group in groups) {
				string filter;

				// Group id -2 collects transactions with no category; -1 is captioned as split.
				if (group.Id == -2) {
					filter = string.Format("CAT IS NULL AND {0}", Criteria);
				} else {
					filter = string.Format("CAT = {0} AND {1}", group.Id, Criteria);
				}

				// Each group narrows the shared view; the plain Criteria filter is only set back
				// on the next PrepareRows.
				View.RowFilter = filter;

				decimal zero = 0;
				receive = zero;
				spend = zero;

				Host.Toolbar.Progress.Maximum = View.Count;

				if (View.Count > 0) {
					Host.Toolbar.ReportProgress(group.Id);

					string caption = group.Id == -2 ? CaptionText.Uncategorized : group.Id == -1 ? CaptionText.Split : group.Name;
					// Item ids -1 and -2 mark header and subtotal rows; real transaction ids are
					// never negative here.
					AmountCategory item = new AmountCategory(-1, caption);
					item.SetLevel(BaseForm.ItemLevel.Group);
					ReportList.Items.Add(item);

					// SumAmounts adds the transaction rows, so they land between the header and
					// the subtotal.
					SumAmounts(out spend, out receive);

					item = new AmountCategory(-2, "", spend, receive);
					item.SetLevel(BaseForm.ItemLevel.Group);
					ReportList.Items.Add(item);

					Host.Toolbar.Progress.PerformStep();

				}
			}
		}

		protected virtual void SumAmounts(out decimal spend, out decimal receive) {
			decimal spent = 0;
			decimal received = 0;

			foreach(DataRowView rowView in View) {
				Ledger.TransactionRow2 transaction = rowView.Row as Ledger.TransactionRow2;

				ReportList.Items.Add(new AmountCategory(transaction.Id));

				// Positive amounts count as receive, zero and negative as spend; spend is stored
				// as a positive value.
				if (transaction.Amount > 0) {
					TotalReceive += transaction.Amount;
					received += transaction.Amount;
				} else {
					TotalSpend += System.Math.Abs(transaction.Amount);
					spent += System.Math.Abs(transaction.Amount);
				}

				Host.Toolbar.Progress.PerformStep();
			}

			spend = spent;
			receive = received;
		}

		protected override void LoadFromFile(string path) {
			SortItems();
		}

		private void SortItems() {
			ArrayList groups = new ArrayList();

			foreach(AmountCategory item in ReportList.Items) {
				Ledger.TransactionRow2 transaction = Grid.Transactions.FindById(item.Id);

				string categoryText = GetCategoryText(transaction);

				// Each row keeps its category text and transaction id for sorting.
				groups.Add(new CategoryGroup(categoryText, transaction.Id));
			}

			groups.Sort(new DateComparer());

			ReportList.ClearItems();

			foreach (CategoryGroup group in groups) {
				AmountCategory item = new AmountCategory(group.Id);
				ReportList.Items.Add(item);
			}

			ReportList.Refresh();
		}

		protected override void SaveToFile(string path) {
			using(StreamWriter writer = new StreamWriter(path)) {
				// The first line is 1, ahead of the picker values in a fixed order that
				// ApplyGroupBy reads back.
				writer.WriteLine(1);
				writer.WriteLine(Host.Toolbar.AccountPicker.GetValueText());
				writer.WriteLine(Host.Toolbar.CategoryPicker.GetValueText());
				writer.WriteLine(Host.Toolbar.PeriodPicker.GetValueText());
				writer.WriteLine(Host.Toolbar.SearchBox.GetText());
				writer.WriteLine(Host.Toolbar.TypePicker.GetValueText());
			}
		}


		/// <summary>
		/// Restores pickers in the same order SaveToFile wrote them; missing trailing values leave
		/// those pickers as they are.
		/// </summary>
		protected override void ApplyGroupBy(ArrayList values) {
			Host.Toolbar.AccountPicker.SetValueText(values[0] as string);

			if (values.Count > 1) Host.Toolbar.CategoryPicker.SetValueText(values[1] as string);
			if (values.Count > 2) Host.Toolbar.PeriodPicker.SetValueText(values[2] as string);
			if (values.Count > 3) Host.Toolbar.SearchBox.SetText(values[3] as string);
			if (values.Count > 4) Host.Toolbar.TypePicker.SetValueText(values[4] as string);
		}

		private void UpdateChart() {
			ArrayList slices = new ArrayList();

			string caption = "";
			BaseForm.BaseForm slice;

			// Every subtotal row (-2) takes its caption from the last header row (-1) before it.
			foreach (AmountCategory item in ReportList.Items) {
				if (item.Id == -1) {
					caption = item.GetText();
				}

				if (item.Id == -2) {
					slice = new BaseForm.BaseForm(caption, (double)(item.GetAmount() - item.GetBaseAmount()));
					slices.Add(slice);
				}
			}

			Host.Toolbar.Chart.SetData(slices);
		}

		protected override void DrawItem(DrawItemEventArgs e) {
			string text = string.Empty;
			Rectangle bounds = Rectangle.Empty;
			Color textColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				textColor = ReportList.SelectionForeColor;
				TextBrush.Color = ReportList.SelectionBackColor;
				e.Graphics.FillRectangle(TextBrush, e.Bounds);
			} else {
				textColor = ReportList.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}

			AmountCategory item = ReportList.Items[e.Index] as AmountCategory;
			Ledger.TransactionRow2 transaction = Grid.Transactions.FindById(item.Id);

			string amountText;
			// Negative ids are header or subtotal rows and have no transaction of their own.
			if (item.Id < 0) {
				TextBrush.Color = ReportList.ForeColor;
				if (item.Id == -1) {
					bounds = e.Bounds;
					// Headers span the full width of all columns, not just one cell.
					bounds.Width = ReportList.TotalWidth;
					
					CellFormat.Alignment = StringAlignment.Near;

					e.Graphics.FillRectangle(Brushes.WhiteSmoke, bounds);
					e.Graphics.DrawString(item.GetText().ToUpper(), ReportList.Font, TextBrush, bounds, CellFormat);
					
					bounds.Height -= 1;
					e.Graphics.DrawRectangle(Pens.Gray, bounds);
				} else {
					CellFormat.Alignment = StringAlignment.Near;
					// Bounds is still empty here, so this text has no area to draw in.
					e.Graphics.DrawString(item.GetText().ToUpper(), ReportList.Font, TextBrush, bounds, CellFormat);

					CellFormat.Alignment = StringAlignment.Far;

					bounds = ReportList.GetColumnBounds(ReportList.Columns.IndexOfCaption("Spend"), e.Bounds);
					// The subtotal's Spend cell shows the base amount and the Receive cell the
					// amount, both in brackets.
					amountText = string.Format("[{0}]", item.GetBaseAmount().ToString("F"));
					e.Graphics.DrawString(amountText, ReportList.Font, TextBrush, bounds, CellFormat);

					bounds = ReportList.GetColumnBounds(ReportList.Columns.IndexOfCaption("Receive"), e.Bounds);
					amountText = string.Format("[{0}]", item.GetAmount().ToString("F"));
					e.Graphics.DrawString(amountText, ReportList.Font, TextBrush, bounds, CellFormat);
				}
			} else {
				for (int column = 0; column < ReportList.Columns.Count; column++) {
					BaseForm.ColumnDefinition definition = ReportList.Columns[column];
					
					if(definition.Visible) {
						bounds = ReportList.GetColumnBounds(column, e.Bounds);
						CellFormat.Alignment = StringAlignment.Far;
	
						if (column == ReportList.Columns.IndexOfCaption("Spend")) {
							// Zero shows under Spend as 0.00 and Receive stays blank, matching how
							// SumAmounts counts it.
							text = transaction.Amount > 0 ? "" : Math.Abs(transaction.Amount).ToString("F");
							e.Graphics.DrawString(text, ReportList.Font, TextBrush, bounds, CellFormat);
						} else if(column == ReportList.Columns.IndexOfCaption("Receive")) {
							text = transaction.Amount < 0 ? "" : transaction.Amount.ToString("F");
							e.Graphics.DrawString(text, ReportList.Font, TextBrush, bounds, CellFormat);
						} else if(column == ReportList.Columns.IndexOfField("+CAT")) {
							CellFormat.Alignment = StringAlignment.Near;
							e.Graphics.DrawString(GetCategoryText(transaction), ReportList.Font, TextBrush, bounds, CellFormat);
						} else {
							DrawCell(definition.FieldName, transaction, bounds, e.Graphics, textColor);
						}
					}
				}
			}
		}

		private string GetCategoryText(Ledger.TransactionRow2 transaction) {
			string text = "";

			if (transaction.IsCategoryNull()) {
				text = "";
			} else if(transaction.CategoryId == -1) {
				text = CaptionText.Split;
			} else {
				Ledger.CategoryItem category = Grid.Categories.FindById(transaction.CategoryId);
				if(category != null) {
					Ledger.CategoryItem parent = Grid.Categories.FindById(category.ParentId);
					// Shown as "Parent:Child" when a parent exists, else just the category name;
					// unknown ids give an empty string.
					text = string.Format("{0}{1}{2}", parent != null ? parent.Name : "", parent != null ? ":" : "", category.Name);
				}
			}

			return text;
		}

		protected override void PaintGrid(PaintEventArgs e)
		{
			e.Graphics.Clear(ReportList.ItemPanel.BackColor);

			DrawTotals(e.Graphics, ReportList.ItemPanel.ClientRectangle);

			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, ReportList.Width, 0);

		}

		private void DrawTotals(Graphics graphics, Rectangle bounds)
		{
			CellFormat.Alignment = StringAlignment.Far;
			Rectangle cell = ReportList.GetColumnBounds(ReportList.Columns.IndexOfCaption("Spend"), bounds);
			cell.X += ReportList.ItemPanel.AutoScrollPosition.X;

			decimal total;
			total = Math.Abs(TotalSpend);
			// A zero total draws nothing instead of 0.00.
			string text = total != 0 ? total.ToString("F") : "";
			graphics.DrawString(text, ReportList.Font, TextBrush, cell, CellFormat);

			cell = ReportList.GetColumnBounds(ReportList.Columns.IndexOfCaption("Receive"), bounds);
			cell.X += ReportList.ItemPanel.AutoScrollPosition.X;

			total = Math.Abs(TotalReceive);
			text = total != 0 ? total.ToString("F") : "";
			
			graphics.DrawString(text, ReportList.Font, TextBrush, cell, CellFormat);
		}

		protected override void PrintFooterNote(Graphics graphics, Rectangle bounds) {
			DrawTotals(graphics, bounds);
		}

		protected override string GetReportTitle() {
			string title = string.Format("Transaction List for {0}", selectedName);
			// The title adds the date range on a second line unless the range is All.
			if (rangeMode != DateRangeMode.All)
				title = string.Format("{0}\n{1} - {2}", title, rangeStart.ToShortDateString(), rangeEnd.ToShortDateString());

			return title;
		}
	}
}
