/*
 * Lists investment accounts (type above 10 and without flag value 2), one row each, with quote,
 * quantity, market value, cost, gain, latest gain and percent change. It also shows footer totals
 * and a chart of account balances. ConfigureGrid switches off the settings panes the report does
 * not use, and PrepareRows builds the columns and the account view once. RefreshRows then fills
 * the rows and the chart and recomputes the totals. Row figures are not stored: DrawItem asks the
 * main window's holdings panel for them each time a row is painted, and DrawTotals serves both the
 * screen footer and the printed footer note.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using App.Drawing;
using Charts;
using AccountNode = torveTec.PFO2.CategoryBase;
using Ledger = torveTec.PFO2.CategorySelection;
using ReportDialog = torveTec.PFO2.ReportHost;

namespace torveTec.PFO2 {
	internal class InvestmentReport : GridReport {
		/// <summary>
		/// Holds one chart slice per listed account and is rebuilt from scratch on every refresh.
		/// </summary>
		private ArrayList chartData = new ArrayList();

		public InvestmentReport(Ledger ledger, ReportDialog host) : base(ledger, host) {
			ShowHeader = false;
		}

		protected override void ConfigureGrid() {
			base.ConfigureGrid();

			((ReportPickerBase)Host.Settings.Accounts).IsSelected = false;
			((ReportPickerBase)Host.Settings.Categories).IsSelected = false;

			Host.Settings.Period.IsSelected = false;
			Host.Settings.Options.IsSelected = false;

			// Grouping offers a blank entry and Type, and starts on the blank one.
			Host.Settings.GroupBy.Active = false;
			Host.Settings.GroupBy.GroupCombo.Items.Clear();
			Host.Settings.GroupBy.GroupCombo.Items.AddRange(new object[] { "", "Type" });
			Host.Settings.GroupBy.GroupCombo.SelectedIndex = 0;

			Host.Settings.Tags.IsSelected = false;

			Host.Settings.SetRunButtonEnabled = true;
			Host.Settings.RunEnabled = true;
			Host.Settings.SetRunButtonEnabled = true;
		}

		protected override void PrepareRows() {
			ApplyToolbarState(true);
			ReportList.ClearItems();
			ReportList.ListItemHeight = 32;

			// titleSet stays true after the first run, so the columns and the view are built once
			// and later runs only clear the rows.
			if (titleSet == false) {
				ReportList.Columns.Clear();
				ReportList.Columns.AddRange(new ColumnHeaderButton[] { new ColumnHeaderButton("NAME", "Investment", false, true, false, 150, StringAlignment.Near),
					new ColumnHeaderButton("", "Quote", false, true, false, -1, StringAlignment.Far),
					new ColumnHeaderButton("", "Qty", false, true, false, -1, StringAlignment.Far),
					new ColumnHeaderButton("", "Value", false, true, false, -1, StringAlignment.Far),
					new ColumnHeaderButton("", "Cost", false, true, false, -1, StringAlignment.Far),
					new ColumnHeaderButton("", "Gain/Loss", false, true, false, -1, StringAlignment.Center),
					new ColumnHeaderButton("", "Latest Gain/Loss", false, true, false, -1, StringAlignment.Center),
					new ColumnHeaderButton("", "Change", false, true, false, -1, StringAlignment.Far) });

				string filter = string.Format("ACTYPE > {0}", 10);
				View = new DataView(Grid.Accounts, filter, "NAME", DataViewRowState.CurrentRows);
				titleSet = true;
			}

			Host.Settings.Message = "";
		}

		protected override void RefreshRows() {
			base.RefreshRows();

			chartData.Clear();
			AddAccountRows();
			Host.Progress.Chart.LoadSlices(chartData);

			ComputeTotals();
		}

		private decimal AddAccountRows() {
			decimal total = 0;

			// The bar is sized for every account in the view, but it steps once only for each
			// account that gets a row.
			Host.Progress.BusyBar.Maximum = View.Count;
			foreach(DataRowView rowView in View) {
				CategorySelection.TransactionRow account = rowView.Row as CategorySelection.TransactionRow;

				// Accounts with bit value 2 set in Flags get neither a row nor a chart slice.
				if ((account.Flags & 2) != 2) {
					ReportList.Items.Add(new AccountNode(account.Id));

					// The slice uses the stored account balance, not the quote-based value drawn
					// in the row.
					Measurement slice = new Measurement(account.Name, (double)account.Balance);
					chartData.Add(slice);

					Host.Progress.BusyBar.PerformStep();
				}
			}

			return total;
		}

		/// <summary>
		/// Holds the footer figures; ComputeTotals fills them and DrawTotals reads them.
		/// </summary>
		private struct Totals {
			internal decimal Value;
			internal decimal Cost;
			internal decimal Gain;
			internal decimal LatestGain;
			internal decimal GainPercent;
		}
		private Totals totals = new Totals();

		private void ComputeTotals() {
			// Every total is reset, since SumHoldings only adds into them.
			totals.Value = totals.Cost = totals.Gain = totals.LatestGain = totals.GainPercent = 0;

			PortfolioGrid portfolio = Host.MainWindow.ExpensesPanel;

			totals.Value = Host.MainWindow.SchedulePanel.ComputeBalance(-2, true);
			portfolio.SumHoldings(-2, ref totals.Cost, ref totals.Gain, ref totals.LatestGain, ref totals.GainPercent);

			// The GainPercent that SumHoldings produced is replaced here by the change worked out
			// from the total value, gain and cost.
			totals.GainPercent = portfolio.ComputeChange(totals.Value, totals.Gain, totals.Cost);
		}

		protected override void DrawItem(DrawItemEventArgs e) {
			Rectangle bounds = Rectangle.Empty;
			Color textColor;

			// TextBrush is shared: it first carries the selection color to fill the row, and is
			// set to the text color further down before any text is drawn.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				textColor = SystemColors.HighlightText;
				TextBrush.Color = ReportList.ListSelectedRowColor;
				e.Graphics.FillRectangle(TextBrush, e.Bounds);
			} else {
				textColor = ReportList.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}

			AccountNode node = ReportList.Items[e.Index] as AccountNode;
			CategorySelection.TransactionRow account = Grid.Accounts.FindById(node.Id);

			decimal quantity, cost, price, rate, amount, latestCost;
			DateTime quoteDate;

			TextBrush.Color = textColor;

			CellFormat.Alignment = StringAlignment.Near;
			bounds = ReportList.CalculateColumnRect(0, e.Bounds);
			e.Graphics.DrawString(account.Name, ReportList.Font, TextBrush, bounds, CellFormat);

			Host.MainWindow.ExpensesPanel.GetHoldings(account.Id, out quantity, out cost);
			// The quote date is one day after today, and both the price lookup and the rate lookup
			// use it.
			quoteDate = DateTime.Today.AddDays(1);
			price = Host.MainWindow.ExpensesPanel.GetPrice(account.Id, quoteDate, out latestCost);

			rate = Host.MainWindow.ExpensesPanel.GetQuantity(quoteDate, account.Id);

			CellFormat.Alignment = StringAlignment.Far;
			// Cell indexes 1 to 7 follow the column order set in PrepareRows; column 0 holds the
			// name.
			bounds = GetCellBounds(1, e.Bounds);
			e.Graphics.DrawString(price.ToString("#,0.00####"), ReportList.Font, TextBrush, bounds, CellFormat);

			bounds = GetCellBounds(2, e.Bounds);
			e.Graphics.DrawString(quantity.ToString("#,0.######"), ReportList.Font, TextBrush, bounds, CellFormat);

			// Worked example: 10 units at a quote of 12.50 with cost 100 give value 125.00 and
			// gain 25.00. With latest cost 11 and rate 10, the latest gain is 125.00 - 110.00 =
			// 15.00.
			amount = quantity * price;

			bounds = GetCellBounds(3, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), ReportList.Font, TextBrush, bounds, CellFormat);

			bounds = GetCellBounds(4, e.Bounds);
			e.Graphics.DrawString(cost.ToString("N"), ReportList.Font, TextBrush, bounds, CellFormat);

			amount = quantity * price - cost;

			bounds = GetCellBounds(5, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), ReportList.Font, TextBrush, bounds, CellFormat);

			amount = quantity * price - latestCost * rate;

			bounds = GetCellBounds(6, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), ReportList.Font, TextBrush, bounds, CellFormat);

			decimal marketValue = quantity * price, latestValue = rate * latestCost;
			amount = Host.MainWindow.ExpensesPanel.ComputeChange(marketValue, latestValue, cost);
			bounds = GetCellBounds(7, e.Bounds);
			e.Graphics.DrawString(amount.ToString("P"), ReportList.Font, TextBrush, bounds, CellFormat);
		}

		protected override void PaintGrid(PaintEventArgs e) {
			e.Graphics.Clear(ReportList.Footer.BackColor);

			Rectangle bounds = ReportList.Footer.ClientRectangle;
			// AutoScrollPosition.X is zero or negative, so the footer shifts left with the
			// scrolled rows and the totals stay under their columns.
			bounds.X += ReportList.List.AutoScrollPosition.X;

			DrawTotals(e.Graphics, bounds);

			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, ReportList.Width, 0);
		}

		private void DrawTotals(Graphics graphics, Rectangle bounds) {
			CellFormat.Alignment = StringAlignment.Far;

			Rectangle cell = GetCellBounds(3, bounds);

			// On screen, a negative total value turns every footer figure red, otherwise gray;
			// printing uses the list's text color. The value itself is drawn without its sign.
			if (!IsPrinting) {
				TextBrush.Color = totals.Value < 0 ? Color.Red : Color.Gray;
			} else {
				TextBrush.Color = ReportList.ForeColor;
			}

			graphics.DrawString(Math.Abs(totals.Value).ToString("N"), ReportList.Font, TextBrush, cell, CellFormat);

			cell = GetCellBounds(4, bounds);
			graphics.DrawString(totals.Cost.ToString("N"), ReportList.Font, TextBrush, cell, CellFormat);

			cell = GetCellBounds(5, bounds);
			// The footer gain is Value minus Cost, so a value of 5,000 and a cost of 4,200 show
			// 800.00.
			graphics.DrawString((totals.Value - totals.Cost).ToString("N"), ReportList.Font, TextBrush, cell, CellFormat);

			cell = GetCellBounds(6, bounds);
			graphics.DrawString(totals.LatestGain.ToString("N"), ReportList.Font, TextBrush, cell, CellFormat);

			cell = GetCellBounds(7, bounds);
			graphics.DrawString(totals.GainPercent.ToString("P"), ReportList.Font, TextBrush, cell, CellFormat);
		}

		private Rectangle GetCellBounds(int column, Rectangle bounds) {
			Rectangle cell = ReportList.CalculateColumnRect(column, bounds);
			
			// Two pixels come off the width when column lines are shown, keeping right-aligned
			// text clear of the line.
			if (ReportList.ListShowColumnLines) {
				cell.Width -= 2;
			}

			return cell;
		}

		protected override string GetReportTitle() {
			return "Investment Overview Report";
		}

		protected override void PrintFooterNote(Graphics graphics, Rectangle bounds) {
			DrawTotals(graphics, bounds);
		}

		protected override int PrintDetailPage(System.Drawing.Printing.PrintPageEventArgs e) {
			// The chart is printed 500 units high at the top-left margin, and that same 500 is
			// returned.
			Host.Progress.Chart.PrintChart(e, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, 500);
			return 500;
		}

	}
}
