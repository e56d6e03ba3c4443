/*
 * Lists every account with its balance and puts the total worth in the footer, with an option to
 * group accounts by type under headings and subtotals. ConfigureGrid narrows the settings panel to
 * the grouping choice. PrepareRows builds the columns and a name-sorted view of the accounts once,
 * and RefreshRows refills the list and the chart slices. Rows are AccountNode items whose Id tells
 * DrawItem how to paint them: zero or more for an account, -1 for a heading, -2 for a subtotal and
 * -3 for a blank spacer. Printing puts the chart on the detail page and the total in the footer.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using App.Drawing;
using Charts;
using AccountNode = torveTec.PFO2.CategoryBase;
using ColumnDefinition = App.Drawing.ColumnHeaderButton;
using Ledger = torveTec.PFO2.CategorySelection;
using ReportDialog = torveTec.PFO2.ReportHost;

namespace torveTec.PFO2
{
	public class TotalWorthReport : GridReport
	{
		/// <summary>
		/// Reset on each refresh and summed over every included account, grouped or not.
		/// </summary>
		private decimal totalWorth;

		/// <summary>
		/// Holds one Measurement per included account, handed to the chart after each refresh.
		/// </summary>
		private ArrayList chartPoints = new ArrayList();

		public TotalWorthReport(Ledger ledger, ReportDialog dialog) : base(ledger, dialog)
		{
		}

		/// <summary>
		/// Turns off the account, category, period, option and tag pickers; grouping offers a blank
		/// entry at index 0 and Type at index 1.
		/// </summary>
		protected override void ConfigureGrid()
		{
			base.ConfigureGrid();
			((ReportPickerBase)base.Host.Settings.Accounts).IsSelected = false;
			((ReportPickerBase)base.Host.Settings.Categories).IsSelected = false;
			base.Host.Settings.Period.IsSelected = false;
			base.Host.Settings.Options.IsSelected = false;
			base.Host.Settings.GroupBy.Active = true;
			base.Host.Settings.GroupBy.GroupCombo.Items.Clear();
			base.Host.Settings.GroupBy.GroupCombo.Items.AddRange(new object[]
			{
				"",
				"Type"
			});
			base.Host.Settings.GroupBy.GroupCombo.SelectedIndex = 0;
			base.Host.Settings.Tags.IsSelected = false;
			base.Host.Settings.SetRunButtonEnabled = true;
			base.Host.Settings.RunEnabled = true;
			base.Host.Settings.SetRunButtonEnabled = true;
		}

		protected override void PrepareRows()
		{
			this.ApplyToolbarState(true);
			base.ReportList.ClearItems();
			// Columns and the view are made on the first run only; the Balance column is given
			// width -1.
			if (!this.titleSet)
			{
				base.ReportList.Columns.Clear();
				ColumnCollection columns = base.ReportList.Columns;
				ColumnDefinition[] array = new ColumnDefinition[2];
				array[0] = new ColumnDefinition("NAME", "Name", false, true, true, 225, StringAlignment.Near);
				array[1] = new ColumnDefinition("BALANCE", "Balance", false, true, true, -1, StringAlignment.Far);
				columns.AddRange(array);
				this.View = new DataView(base.Grid.Accounts, "", "NAME", DataViewRowState.CurrentRows);
				this.titleSet = true;
			}
			base.Host.Settings.Message = "";
		}

		protected override void RefreshRows()
		{
			base.RefreshRows();
			this.chartPoints.Clear();
			this.totalWorth = 0m;
			if (base.Host.Settings.GroupBy.GroupIndex == 1)
			{
				this.AddGroupedRows();
			}
			else
			{
				// Cleared because grouped runs leave a type filter on the shared view.
				base.View.RowFilter = "";
				this.AddAccountRows();
			}
			base.Host.Progress.Chart.LoadSlices(this.chartPoints);
		}

		private void AddGroupedRows()
		{
			this.totalWorth = 0m;
			foreach (int value in Enum.GetValues(typeof(AccountKind)))
			{
				decimal groupTotal = 0m;
				// Filters the view to one type. Types 0 and 10 get no section. Any other type with
				// rows gets a heading, then its accounts, a subtotal row and a blank row; the
				// heading reads Cash Flow Accounts for type 1 and Investments otherwise.
				base.View.RowFilter = string.Format("ACTYPE = {0}", value);
				switch (value)
				{
				case 0:
				case 10:
					break;
				default:
					if (base.View.Count != 0)
					{
						AccountNode node = new AccountNode(-1, (value == 1) ? "Cash Flow Accounts" : "Investments");
						node.Kind = RowFlags.SkipItem;
						base.ReportList.Items.Add(node);
						groupTotal = this.AddAccountRows();
						node = new AccountNode(-2, "");
						node.Kind = RowFlags.SkipItem;
						node.Amount = groupTotal;
						base.ReportList.Items.Add(node);
						node = new AccountNode(-3, "");
						node.Kind = RowFlags.SkipItem;
						base.ReportList.Items.Add(node);
					}
					break;
				}
			}
			base.ReportList.Refresh();
		}

		/// <summary>
		/// Adds rows from the current view, skipping types 0 and 10 and rows where row.Flags has bit
		/// 2 set. Returns their sum and also adds it to totalWorth.
		/// </summary>
		private decimal AddAccountRows()
		{
			decimal total = new decimal(0);
			// The maximum counts every row in the view, but steps are taken only for included
			// rows, so the bar can stop short.
			base.Host.Progress.BusyBar.Maximum = base.View.Count;
			foreach (DataRowView dataRowView in base.View)
			{
				CategorySelection.TransactionRow row = dataRowView.Row as CategorySelection.TransactionRow;
				if ((row.Flags & 2) != 2 && row.AccountType != (int)AccountKind.CashFlowGroup && row.AccountType != (int)AccountKind.InvestmentGroup)
				{
					AccountNode node = new AccountNode(row.Id, row.Name);
					node.Amount = row.Balance;
					// A slice is the size of the balance, overdrawn or not.
					Measurement point = new Measurement(row.Name, Math.Abs((double)row.Balance));
					this.chartPoints.Add(point);
					// Each balance goes into both the report total and this section's sum:
					// balances of 100 and -30 add 70 to each, while the chart gets slices of 100
					// and 30.
					this.totalWorth += row.Balance;
					total += row.Balance;
					base.ReportList.Items.Add(node);
					base.Host.Progress.BusyBar.PerformStep();
				}
			}
			return total;
		}

		protected override void SaveToFile(string path)
		{
			string text = base.Host.Settings.GroupBy.GetGroupText();
			using (StreamWriter streamWriter = new StreamWriter(path))
			{
				// Writes two lines, the number 4 and the grouping text; ApplyGroupBy restores the
				// grouping from the first setting it is given.
				streamWriter.WriteLine(4);
				streamWriter.WriteLine(text);
			}
		}

		protected override void ApplyGroupBy(ArrayList settings)
		{
			base.Host.Settings.GroupBy.SetGroupIndexFromText((string)settings[0]);
		}

		protected override void DrawItem(DrawItemEventArgs e)
		{
			Rectangle rectangle = Rectangle.Empty;
			Color forColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				forColor = SystemColors.HighlightText;
				base.TextBrush.Color = base.ReportList.ListSelectedRowColor;
				e.Graphics.FillRectangle(base.TextBrush, e.Bounds);
			}
			else
			{
				forColor = base.ReportList.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}
			decimal balance;
			AccountNode node = base.ReportList.Items[e.Index] as AccountNode;
			// Account rows show the name on the left and the balance on the right, in red when
			// negative and blank when zero.
			if (node.Id >= 0)
			{
				base.TextBrush.Color = forColor;
				base.CellFormat.Alignment = StringAlignment.Near;
				rectangle = base.ReportList.CalculateColumnRect(0, e.Bounds);
				e.Graphics.DrawString(node.Text, base.ReportList.Font, base.TextBrush, rectangle, base.CellFormat);
				base.CellFormat.Alignment = StringAlignment.Far;
				rectangle = base.ReportList.CalculateColumnRect(base.ReportList.Columns.FindIndexByText("Balance"), e.Bounds);
				balance = node.Amount;
				base.TextBrush.Color = ((balance < new decimal(0)) ? Color.Red : forColor);
				string s = string.Format("{0}", (balance != new decimal(0)) ? balance.ToString("N") : "");
				e.Graphics.DrawString(s, base.ReportList.Font, base.TextBrush, rectangle, base.CellFormat);
				return;
			}
			// Headings span every column, in upper case on a light fill with a gray outline.
			if (node.Id == -1)
			{
				rectangle = e.Bounds;
				rectangle.Width = base.ReportList.ColumnsWidth;
				base.CellFormat.Alignment = StringAlignment.Near;
				e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle);
				e.Graphics.DrawString(node.Text.ToUpper(), base.ReportList.Font, base.TextBrush, rectangle, base.CellFormat);
				rectangle.Height--;
				e.Graphics.DrawRectangle(Pens.Gray, rectangle);
				return;
			}
			// Subtotals are printed even when zero; -3 rows get only the background.
			if (node.Id == -2)
			{
				base.CellFormat.Alignment = StringAlignment.Far;
				base.TextBrush.Color = base.ReportList.ForeColor;
				rectangle = base.ReportList.CalculateColumnRect(base.ReportList.Columns.FindIndexByText("Balance"), e.Bounds);
				e.Graphics.DrawString(node.Amount.ToString("N"), base.ReportList.Font, base.TextBrush, rectangle, base.CellFormat);
			}
		}

		protected override void PaintGrid(PaintEventArgs e)
		{
			e.Graphics.Clear(base.ReportList.Footer.BackColor);
			Rectangle bounds = base.ReportList.Footer.ClientRectangle;
			// Shifted by the list's horizontal scroll offset so the total lines up under the
			// scrolled Balance column.
			bounds.X += base.ReportList.List.AutoScrollPosition.X;
			this.DrawTotal(e.Graphics, bounds);
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, base.ReportList.Width, 0);
		}

		private void DrawTotal(Graphics graphics, Rectangle bounds)
		{
			base.CellFormat.Alignment = StringAlignment.Far;
			Rectangle layoutRectangle = base.ReportList.CalculateColumnRect(base.ReportList.Columns.FindIndexByText("Balance"), bounds);
			// The total is printed with its sign, and a negative total worth is red.
			decimal value = this.totalWorth;
			base.TextBrush.Color = ((value < new decimal(0)) ? Color.Red : base.ReportList.ForeColor);
			// A zero total leaves the footer blank.
			string s = (value != new decimal(0)) ? value.ToString("N") : "";
			graphics.DrawString(s, base.ReportList.Font, base.TextBrush, layoutRectangle, base.CellFormat);
		}

		protected override string GetReportTitle()
		{
			return "Total Worth Report";
		}

		protected override void PrintFooterNote(Graphics graphics, Rectangle bounds)
		{
			this.DrawTotal(graphics, bounds);
		}

		protected override int PrintDetailPage(PrintPageEventArgs e)
		{
			// Draws the chart 500 units tall at the top-left of the margins and returns that same
			// 500.
			base.Host.Progress.Chart.PrintChart(e, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, 500);
			return 500;
		}
	}
}
