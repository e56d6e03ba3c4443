using A;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Lists account balances, either flat or grouped by account type. The grand total is drawn in
	/// the footer, with one chart point per listed account.
	/// </summary>
	public class TotalWorthReport : GridReport
	{
		private decimal totalWorth;

		private ArrayList chartPoints = new ArrayList();

		public TotalWorthReport(Ledger ledger, ReportDialog dialog) : base(ledger, dialog)
		{
		}

		protected override void ConfigureGrid()
		{
			base.ConfigureGrid();
			((ReportPickerBase)base.Dialog.A().A()).c(false);
			((ReportPickerBase)base.Dialog.A().A()).c(false);
			base.Dialog.A().A().c(false);
			base.Dialog.A().A().c(false);
			// The group list offers only index 0 (no grouping) and index 1 ("Type"). RefreshRows
			// treats index 1 as grouped.
			base.Dialog.A().A().A(true);
			base.Dialog.A().A().A().Items.Clear();
			base.Dialog.A().A().A().Items.AddRange(new object[]
			{
				"",
				"Type"
			});
			base.Dialog.A().A().A().SelectedIndex = 0;
			base.Dialog.A().A().c(false);
			base.Dialog.A().a(true);
			base.Dialog.A().A(true);
			base.Dialog.A().a(true);
		}

		protected override void PrepareRows()
		{
			this.ApplyToolbarState(true);
			base.ReportGrid.k();
			// Columns and the view are built once per report; the view is sorted by NAME.
			if (!this.titleSet)
			{
				base.ReportGrid.J().Clear();
				ColumnCollection columns = base.ReportGrid.J();
				ColumnDefinition[] array = new ColumnDefinition[2];
				array[0] = new ColumnDefinition("NAME", "Name", false, true, true, 225, StringAlignment.Near);
				array[1] = new ColumnDefinition("BALANCE", "Balance", false, true, true, -1, StringAlignment.Far);
				columns.A(array);
				this.View = new DataView(base.Grid.A(), "", "NAME", DataViewRowState.CurrentRows);
				this.titleSet = true;
			}
			base.Dialog.A().a("");
		}

		protected override void RefreshRows()
		{
			base.RefreshRows();
			// Chart points and the total are reset on every refresh, so they never carry over from
			// one refresh to the next.
			this.chartPoints.Clear();
			this.totalWorth = 0m;
			if (base.Dialog.A().A().A() == 1)
			{
				this.AddGroupedRows();
			}
			else
			{
				// Grouped mode leaves the last type's filter on the view, so flat mode clears it.
				base.View.RowFilter = "";
				this.AddAccountRows();
			}
			base.Dialog.A().A().C(this.chartPoints);
		}

		private void AddGroupedRows()
		{
			this.totalWorth = 0m;
			foreach (int value in Enum.GetValues(typeof(AccountKind)))
			{
				decimal groupTotal = 0m;
				base.View.RowFilter = string.Format("ACTYPE = {0}", value);
				switch (value)
				{
				// Types 0 and 10 get no group, and AddAccountRows skips them too.
				case 0:
				case 10:
					break;
				default:
					if (base.View.Count != 0)
					{
						// Each group adds a header row (id -1), its accounts, a subtotal row (id
						// -2) and a spacer row (id -3). Type 1 is labelled Cash Flow Accounts and
						// any other type Investments. DrawItem treats any id of 0 or more as an
						// account.
						AccountNode node = new AccountNode(-1, (value == 1) ? "Cash Flow Accounts" : "Investments");
						((IGridRow)node).A(ItemLevel.Group);
						base.ReportGrid.J().A(node);
						groupTotal = this.AddAccountRows();
						node = new AccountNode(-2, "");
						((IGridRow)node).A(ItemLevel.Group);
						node.A(groupTotal);
						base.ReportGrid.J().A(node);
						node = new AccountNode(-3, "");
						((IGridRow)node).A(ItemLevel.Group);
						base.ReportGrid.J().A(node);
					}
					break;
				}
			}
			base.ReportGrid.Refresh();
		}

		/// <summary>
		/// Adds rows from the current view, skipping types 0 and 10 and rows where row.a() has bit
		/// 2 set. Returns their sum and also adds it to totalWorth.
		/// </summary>
		private decimal AddAccountRows()
		{
			decimal total = new decimal(0);
			base.Dialog.A().A().Maximum = base.View.Count;
			foreach (DataRowView dataRowView in base.View)
			{
				Ledger.AccountRow row = dataRowView.Row as Ledger.AccountRow;
				if ((row.a() & 2) != 2 && row.b() != 0 && row.b() != 10)
				{
					AccountNode node = new AccountNode(row.A(), row.A());
					node.A(row.A());
					BaseForm point = new BaseForm(row.A(), (double)row.A());
					this.chartPoints.Add(point);
					this.totalWorth += row.A();
					total += row.A();
					base.ReportGrid.J().A(node);
					base.Dialog.A().A().PerformStep();
				}
			}
			return total;
		}

		protected override void SaveToFile(string path)
		{
			string text = base.Dialog.A().A().bbi();
			using (StreamWriter streamWriter = new StreamWriter(path))
			{
				streamWriter.WriteLine(4);
				streamWriter.WriteLine(text);
			}
		}

		protected override void ApplyGroupBy(ArrayList settings)
		{
			base.Dialog.A().A().A((string)settings[0]);
		}

		protected override void DrawItem(DrawItemEventArgs e)
		{
			Rectangle rectangle = Rectangle.Empty;
			Color forColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				forColor = base.ReportGrid.O();
				base.TextBrush.Color = base.ReportGrid.n();
				e.Graphics.FillRectangle(base.TextBrush, e.Bounds);
			}
			else
			{
				forColor = base.ReportGrid.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}
			decimal balance;
			AccountNode node = base.ReportGrid.J().A(e.Index) as AccountNode;
			// Account row: the name is aligned left and the balance right. Negative balances are
			// red and zero is left blank.
			if (node.A() >= 0)
			{
				base.TextBrush.Color = forColor;
				base.CellFormat.Alignment = StringAlignment.Near;
				rectangle = base.ReportGrid.j(0, e.Bounds);
				e.Graphics.DrawString(node.A(), base.ReportGrid.Font, base.TextBrush, rectangle, base.CellFormat);
				base.CellFormat.Alignment = StringAlignment.Far;
				rectangle = base.ReportGrid.j(base.ReportGrid.J().A("Balance"), e.Bounds);
				balance = node.A();
				base.TextBrush.Color = ((balance < new decimal(0)) ? Color.Red : forColor);
				string s = string.Format("{0}", (balance != new decimal(0)) ? balance.ToString("N") : "");
				e.Graphics.DrawString(s, base.ReportGrid.Font, base.TextBrush, rectangle, base.CellFormat);
				return;
			}
			// Group header: the label is upper-cased on a WhiteSmoke band. Spacer rows (-3) get
			// only the background.
			if (node.A() == -1)
			{
				rectangle = e.Bounds;
				rectangle.Width = base.ReportGrid.K();
				base.CellFormat.Alignment = StringAlignment.Near;
				e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle);
				e.Graphics.DrawString(node.A().ToUpper(), base.ReportGrid.Font, base.TextBrush, rectangle, base.CellFormat);
				rectangle.Height--;
				e.Graphics.DrawRectangle(Pens.Gray, rectangle);
				return;
			}
			if (node.A() == -2)
			{
				base.CellFormat.Alignment = StringAlignment.Far;
				base.TextBrush.Color = base.ReportGrid.ForeColor;
				rectangle = base.ReportGrid.j(base.ReportGrid.J().A("Balance"), e.Bounds);
				e.Graphics.DrawString(node.A().ToString("N"), base.ReportGrid.Font, base.TextBrush, rectangle, base.CellFormat);
			}
		}

		protected override void PaintGrid(PaintEventArgs e)
		{
			e.Graphics.Clear(base.ReportGrid.J().BackColor);
			this.DrawTotal(e.Graphics, base.ReportGrid.J().ClientRectangle);
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, base.ReportGrid.Width, 0);
		}

		private void DrawTotal(Graphics graphics, Rectangle bounds)
		{
			base.CellFormat.Alignment = StringAlignment.Far;
			base.TextBrush.Color = base.ReportGrid.ForeColor;
			Rectangle layoutRectangle = base.ReportGrid.j(base.ReportGrid.J().A("Balance"), bounds);
			// AutoScrollPosition.X is zero or negative, so adding it keeps the total under the
			// Balance column when the grid is scrolled.
			layoutRectangle.X += base.ReportGrid.J().AutoScrollPosition.X;
			// The total is printed as an absolute value, so a negative total worth has no sign and
			// is not red.
			decimal value = Math.Abs(this.totalWorth);
			string s = (value != new decimal(0)) ? value.ToString("N") : "";
			graphics.DrawString(s, base.ReportGrid.Font, base.TextBrush, layoutRectangle, base.CellFormat);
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
			// The returned 500 matches the height passed in here, measured from the top margin.
			base.Dialog.A().A().b(e, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, 500);
			return 500;
		}
	}
}
