/*
 * Lays out a reconcile dialog with payments on the left and deposits on the right, plus cleared,
 * statement and difference labels underneath. Each side is an owner-drawn, multi-select grid with
 * a check box in its first column. A row stores only a transaction id, so drawing and tooltips
 * look the transaction up in the ledger each time. Check-box changes made through SetAllChecked or
 * OnGridMeasure end in RecalculateCleared.
 */
namespace torveTec.PFO2
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using App.Drawing;

	public partial class ReconcileForm
	{
		private ListingControl paymentsGrid;
		private ListingControl depositsGrid;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ToolTip(this.components);
			this.panel1 = new Panel();
			this.panel2 = new Panel();
			this.paymentsGrid = new ListingControl();
			this.depositsGrid = new ListingControl();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.clearedBalanceLabel = new Label();
			this.statementBalanceLabel = new Label();
			this.differenceLabel = new Label();
			this.selectAllPaymentsButton = new Button();
			this.clearPaymentsButton = new Button();
			this.selectAllDepositsButton = new Button();
			this.clearDepositsButton = new Button();
			this.paymentColumn1 = new ColumnHeaderButton("", "", true, false, false, 22, StringAlignment.Center);
			this.paymentColumn2 = new ColumnHeaderButton("TRDATE", "Date", true, true, false, 85, StringAlignment.Far);
			this.paymentColumn3 = new ColumnHeaderButton("REF", "Num", true, true, false, 50, StringAlignment.Near);
			this.paymentColumn4 = new ColumnHeaderButton("DESCRIPTION", "Description", true, true, false, 140, StringAlignment.Near);
			this.paymentColumn5 = new ColumnHeaderButton("AMOUNT", "Amount", true, true, false, 75, StringAlignment.Far);
			this.depositColumn1 = new ColumnHeaderButton("", "", true, false, false, 22, StringAlignment.Center);
			this.depositColumn2 = new ColumnHeaderButton("TRDATE", "Date", true, true, false, 85, StringAlignment.Far);
			this.depositColumn3 = new ColumnHeaderButton("REF", "Num", true, true, false, 50, StringAlignment.Near);
			this.depositColumn4 = new ColumnHeaderButton("DESCRIPTION", "Description", true, true, false, 140, StringAlignment.Near);
			this.depositColumn5 = new ColumnHeaderButton("AMOUNT", "Amount", true, true, false, 75, StringAlignment.Far);
			this.SuspendLayout();
			this.paymentsGrid.Columns.AddRange(new ColumnHeaderButton[] { this.paymentColumn1, this.paymentColumn2, this.paymentColumn3, this.paymentColumn4, this.paymentColumn5 });
			this.depositsGrid.Columns.AddRange(new ColumnHeaderButton[] { this.depositColumn1, this.depositColumn2, this.depositColumn3, this.depositColumn4, this.depositColumn5 });
			Panel[] panels = { this.panel1, this.panel2 };
			ListingControl[] grids = { this.paymentsGrid, this.depositsGrid };
			Label[] titles = { this.label1, this.label2 };
			Button[] selectButtons = { this.selectAllPaymentsButton, this.selectAllDepositsButton };
			Button[] clearButtons = { this.clearPaymentsButton, this.clearDepositsButton };
			string[] texts = { "Payments", "Deposits" };
			for (int i = 0; i < 2; i++)
			{
				titles[i].AutoSize = true;
				titles[i].Location = new Point(0, 0);
				titles[i].Text = texts[i];
				grids[i].Location = new Point(0, 18);
				grids[i].Size = new Size(380, 220);
				grids[i].ListSelectionMode = App.Drawing.SelectionMode.Multiple;
				selectButtons[i].Location = new Point(0, 244);
				selectButtons[i].Size = new Size(75, 23);
				selectButtons[i].Text = "Select &All";
				clearButtons[i].Location = new Point(81, 244);
				clearButtons[i].Size = new Size(75, 23);
				clearButtons[i].Text = "C&lear";
				panels[i].Controls.Add(titles[i]);
				panels[i].Controls.Add(grids[i]);
				panels[i].Controls.Add(selectButtons[i]);
				panels[i].Controls.Add(clearButtons[i]);
				panels[i].Location = new Point(12 + i * 392, 12);
				panels[i].Size = new Size(380, 270);
				this.Controls.Add(panels[i]);
			}
			Label[] captions = { this.label3, this.label4, this.label5 };
			Label[] values = { this.clearedBalanceLabel, this.statementBalanceLabel, this.differenceLabel };
			string[] captionTexts = { "Cleared balance", "Statement balance", "Difference" };
			for (int i = 0; i < 3; i++)
			{
				captions[i].AutoSize = true;
				captions[i].Location = new Point(12 + i * 200, 296);
				captions[i].Text = captionTexts[i];
				values[i].AutoSize = true;
				values[i].Location = new Point(120 + i * 200, 296);
				this.Controls.Add(captions[i]);
				this.Controls.Add(values[i]);
			}
			this.OkButton.Text = "&Finish";
			this.ClientSize = new Size(796, 360);
			this.Text = "Reconcile";
			this.ResumeLayout(false);
		}

		// Each listed transaction gets a row holding its id and a check box in the first column.
		private void AddGridRow(int transactionId, int rowIndex, ListingControl grid)
		{
			// The CategoryBase carries the transaction id, which OnGridDraw and OnGridClick read
			// back as its Quantity.
			grid.Items.Add(new CategoryBase(transactionId));
			CheckBox box = new CheckBox();
			box.BackColor = Color.Transparent;
			// rowIndex must equal the index of the item just added, because SetAllChecked finds
			// each box with GetControl(0, i).
			grid.AddControl(box, 0, rowIndex, CellAlignment.Fill);
		}

		private void SetAllChecked(ListingControl grid, bool value)
		{
			// Every row must hold a check box in column 0, as AddGridRow gives it, or the cast
			// fails.
			for (int i = 0; i < grid.Items.Count; i++)
			{
				((CheckBox)grid.GetControl(0, i)).Checked = value;
			}
			this.RecalculateCleared();
		}

		// A click on a check box changes the cleared totals.
		private void OnGridMeasure(object sender, PositionEventArgs e)
		{
			this.RecalculateCleared();
		}

		private void OnGridLayout(object sender, EventArgs e)
		{
			((ListingControl)sender).Footer.Refresh();
		}

		// Shows the full description when the hovered cell cuts it off.
		private void OnGridClick(object sender, TargetMouseEventArgs e)
		{
			ListingControl grid = (ListingControl)sender;
			// Delta is the hovered row index, and -1 means no row; only the DESCRIPTION column
			// gets a tooltip.
			if (e.Target == null || e.Delta == -1 || e.Target.Title != "DESCRIPTION")
			{
				this.toolTip.Hide(this);
				return;
			}
			CategoryBase item = grid.Items[e.Delta] as CategoryBase;
			string text = this.ledger.Trans.FindById(item.Quantity).Description;
			using (Graphics g = grid.List.CreateGraphics())
			{
				// The 2-pixel margin means a 138-pixel description fits a 140-pixel column and
				// hides the tooltip, while a 139-pixel one shows it.
				if (g.MeasureString(text, grid.List.Font).Width + 2 <= e.Target.Width)
				{
					this.toolTip.Hide(this);
					return;
				}
			}
			Rectangle r = grid.CalculateColumnRect(grid.Columns.IndexOf(e.Target), grid.List.GetItemBounds(e.Delta));
			this.toolTip.Show(text, grid.List, r.X, r.Y, 1500);
		}

		private void OnGridDraw(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
			{
				return;
			}
			ListingControl grid = (ListingControl)sender;
			CategoryBase item = grid.Items[e.Index] as CategoryBase;
			CategorySelection.SummaryRow row = this.ledger.Trans.FindById(item.Quantity);
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			// Selected rows take the selection colour, and other rows alternate between the even
			// and odd colours by index.
			this.HighlightBrush.Color = selected ? grid.ListSelectedRowColor : ((e.Index % 2 == 0) ? grid.ListEvenRowColor : grid.ListOddRowColor);
			e.Graphics.FillRectangle(this.HighlightBrush, e.Bounds);
			this.TextBrush.Color = grid.ForeColor;
			// Cells 0 to 3 map to columns 1 to 4, skipping the check-box column. The amount is
			// shown as an absolute value, so -12.5 and 12.5 draw the same.
			string[] cells = { row.TrDate.ToShortDateString(), row.Reference, row.Description, Math.Abs(row.Amount).ToString("F") };
			for (int i = 0; i < cells.Length; i++)
			{
				this.CellFormat.Alignment = grid.Columns[i + 1].Alignment;
				e.Graphics.DrawString(cells[i], grid.Font, this.TextBrush, grid.CalculateColumnRect(i + 1, e.Bounds), this.CellFormat);
			}
		}

		// The footer shows the total of the listed rows under the amount column.
		private void OnGridPaint(object sender, PaintEventArgs e)
		{
			ListingControl grid = (ListingControl)sender;
			e.Graphics.Clear(grid.Footer.BackColor);
			// Column 4 holds the amounts. Adding the list's AutoScrollPosition.X, which is zero or
			// negative, keeps the total under that column when the list scrolls sideways.
			Rectangle r = grid.CalculateColumnRect(4, grid.Footer.ClientRectangle);
			r.X += grid.List.AutoScrollPosition.X;
			decimal total = grid == this.paymentsGrid ? this.paymentsTotal : this.depositsTotal;
			this.CellFormat.Alignment = StringAlignment.Far;
			this.TextBrush.Color = grid.ForeColor;
			e.Graphics.DrawString(total.ToString("F"), grid.Font, this.TextBrush, r, this.CellFormat);
		}
	}
}
