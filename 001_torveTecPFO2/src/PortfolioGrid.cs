/*
 * Draws an investment grid from ledger tables. Each row shows price, quantity, market value, cost,
 * gain, day change and percent change for one investment, or rolled-up totals for a group account.
 * BindLedger must supply the ledger first, and IsSingleInvestment must be set before load, because
 * OnLoad uses it to add the name column and footer. ShowAccount fills the rows; in multi mode
 * LoadInvestments also computes footer totals through SumHoldings, which walks child accounts
 * recursively. Row figures come from GetHoldings, GetPrice and GetQuantity and are recalculated on
 * every paint.
 */
namespace torveTec.PFO2
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Data;
	using global::System.Drawing;
	using global::System.Globalization;
	using global::System.Windows.Forms;
	using Ledger = global::torveTec.PFO2.CategorySelection;
	using AccountNode = global::torveTec.PFO2.CategoryBase;

	public partial class PortfolioGrid : UserControl
	{
		private const string QuantityFormat = "#,0.######";

		/// <summary>
		/// Drawing objects created on first use and shared by all painting; their color and
		/// alignment are set before each use, so painting code must set them rather than rely on
		/// earlier values.
		/// </summary>
		private StringFormat textFormat;

		private SolidBrush textBrush;

		private SolidBrush backBrush;

		private IContainer components;

		private App.Drawing.ColumnHeaderButton column1;

		private App.Drawing.ColumnHeaderButton column2;

		private App.Drawing.ColumnHeaderButton column3;

		private App.Drawing.ColumnHeaderButton column4;

		private App.Drawing.ColumnHeaderButton column5;

		private App.Drawing.ColumnHeaderButton column6;

		private App.Drawing.ColumnHeaderButton column7;

		private ImageList arrowImages;

		/// <summary>
		/// The dataset every lookup reads; painting and loading need it bound first.
		/// </summary>
		private Ledger ledger;

		private bool isSingleInvestment;

		private int accountId;

		/// <summary>
		/// Footer totals, filled by LoadInvestments and UpdateTotals and drawn by OnPaintFooter.
		/// </summary>
		private decimal totalValue;

		private decimal totalCost;

		private decimal previousValue;

		private decimal dayChange;

		private decimal changePercent;

		/// <summary>
		/// Creates the brush on first use from the grid's ForeColor; assigning null disposes and
		/// clears it, so the next get makes a new one.
		/// </summary>
		private SolidBrush TextBrush
		{
			get
			{
				if (this.textBrush == null)
				{
					this.textBrush = new SolidBrush(this.Grid.ForeColor);
				}
				return this.textBrush;
			}
			set
			{
				if (value == null && this.textBrush != null)
				{
					this.textBrush.Dispose();
					this.textBrush = value;
				}
			}
		}

		private SolidBrush BackBrush
		{
			get
			{
				if (this.backBrush == null)
				{
					this.backBrush = new SolidBrush(Color.Black);
				}
				return this.backBrush;
			}
			set
			{
				if (value == null && this.backBrush != null)
				{
					this.backBrush.Dispose();
					this.backBrush = value;
				}
			}
		}

		/// <summary>
		/// Single-line text, centered vertically and cut with an ellipsis when too wide for its
		/// cell; each caller switches Alignment between Near and Far.
		/// </summary>
		private StringFormat TextFormat
		{
			get
			{
				if (this.textFormat == null)
				{
					this.textFormat = new StringFormat();
					this.textFormat.LineAlignment = StringAlignment.Center;
					this.textFormat.Alignment = StringAlignment.Near;
					this.textFormat.Trimming = StringTrimming.EllipsisCharacter;
					this.textFormat.FormatFlags = StringFormatFlags.NoWrap;
				}
				return this.textFormat;
			}
			set
			{
				this.textFormat = value;
			}
		}

		/// <summary>
		/// Paints one row. In multi-investment mode column 0 holds the name, so numeric columns
		/// start at index 1 there and at 0 otherwise.
		/// </summary>
		private void OnDrawRow(object sender, DrawItemEventArgs e)
		{
			// Index -1 carries no item, so nothing is drawn.
			if (e.Index == -1)
			{
				return;
			}
			decimal amount = new decimal(0);
			decimal price = new decimal(0);
			decimal previousPrice = new decimal(0);
			decimal quantityToDate = new decimal(0);
			Rectangle bounds = e.Bounds;
			int column = this.IsSingleInvestment ? 0 : 1;
			AccountNode node = this.Grid.Items[e.Index] as AccountNode;
			CategorySelection.TransactionRow account = this.ledger.Accounts.FindById(node.Id);
			// Alternates backgrounds: even indexes use ListEvenRowColor and odd ones
			// ListOddRowColor.
			this.BackBrush.Color = ((e.Index % 2 == 0) ? this.Grid.ListEvenRowColor : this.Grid.ListOddRowColor);
			this.TextBrush.Color = this.Grid.ForeColor;
			e.Graphics.FillRectangle(this.BackBrush, bounds);
			decimal quantity;
			decimal cost;
			this.GetHoldings(node.Id, out quantity, out cost);
			// Using tomorrow as the cutoff makes every price and trade dated today count, whatever
			// its time of day.
			DateTime tomorrow = DateTime.Today.AddDays(1.0);
			price = this.GetPrice(account.Id, tomorrow, out previousPrice);
			quantityToDate = this.GetQuantity(tomorrow, account.Id);
			if (!this.IsSingleInvestment)
			{
				Rectangle nameBounds = this.GetColumnBounds(0, e.Bounds);
				this.TextFormat.Alignment = StringAlignment.Near;
				e.Graphics.DrawString(account.Name, this.Font, this.TextBrush, nameBounds, this.TextFormat);
				// Group rows show rolled-up folder figures instead of per-share ones and leave
				// price and quantity blank.
				if (account.AccountType == (int)AccountKind.InvestmentGroup)
				{
					this.DrawFolderTotals(e.Graphics, account.Id, column, e.Bounds);
					return;
				}
			}
			this.TextFormat.Alignment = StringAlignment.Far;
			bounds = this.GetColumnBounds(column, e.Bounds);
			e.Graphics.DrawString(price.ToString("#,0.00####"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(column + 1, e.Bounds);
			e.Graphics.DrawString(quantity.ToString("#,0.######"), this.Font, this.TextBrush, bounds, this.TextFormat);
			amount = quantity * price;
			bounds = this.GetColumnBounds(column + 2, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(column + 3, e.Bounds);
			e.Graphics.DrawString(cost.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			amount = quantity * price - cost;
			bounds = this.GetColumnBounds(column + 4, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			// Day change compares today's value with the value at the previous price: quantity 10
			// at price 12 against quantityToDate 10 at previousPrice 11 gives 120 − 110 = 10.
			amount = quantity * price - previousPrice * quantityToDate;
			bounds = this.GetColumnBounds(column + 5, e.Bounds);
			e.Graphics.DrawString(amount.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			decimal currentValue = quantity * price;
			decimal lastValue = quantityToDate * previousPrice;
			amount = this.ComputeChange(currentValue, lastValue, cost);
			bounds = this.GetColumnBounds(column + 6, e.Bounds);
			e.Graphics.DrawString(amount.ToString("P"), this.Font, this.TextBrush, bounds, this.TextFormat);
			// Arrow 0 marks a gain and arrow 1 a loss, drawn just inside the left edge of the
			// percent cell; a zero change gets no arrow.
			if (amount != new decimal(0))
			{
				Image image;
				if (amount > new decimal(0))
				{
					image = this.arrowImages.Images[0];
				}
				else
				{
					image = this.arrowImages.Images[1];
				}
				e.Graphics.DrawImageUnscaled(image, bounds.Left + 5, bounds.Top + 2);
			}
		}

		/// <summary>
		/// Fills a group row. Market value comes from the schedule panel's balance for the folder,
		/// while SumHoldings sums cost, previous value and day change over all descendant
		/// investments. The percent is then recomputed from these totals.
		/// </summary>
		internal void DrawFolderTotals(Graphics graphics, int folderId, int column, Rectangle rowBounds)
		{
			this.TextFormat.Alignment = StringAlignment.Far;
			Rectangle bounds = this.GetColumnBounds(column + 2, rowBounds);
			decimal value = ((FinanceForm)base.TopLevelControl).SchedulePanel.ComputeBalance(folderId, true);
			graphics.DrawString(value.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			decimal zero = new decimal(0);
			decimal cost = zero;
			decimal previous = zero;
			decimal change = zero;
			decimal percent = zero;
			this.SumHoldings(folderId, ref cost, ref previous, ref change, ref percent);
			bounds = this.GetColumnBounds(column + 3, rowBounds);
			graphics.DrawString(cost.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			decimal gain = value - cost;
			bounds = this.GetColumnBounds(column + 4, rowBounds);
			graphics.DrawString(gain.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(column + 5, rowBounds);
			graphics.DrawString(change.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(column + 6, rowBounds);
			percent = this.ComputeChange(value, previous, cost);
			graphics.DrawString(percent.ToString("P"), this.Font, this.TextBrush, bounds, this.TextFormat);
			if (percent != new decimal(0))
			{
				Image image;
				if (percent > new decimal(0))
				{
					image = this.arrowImages.Images[0];
				}
				else
				{
					image = this.arrowImages.Images[1];
				}
				graphics.DrawImageUnscaled(image, bounds.Left + 5, bounds.Top + 2);
			}
		}

		/// <summary>
		/// Trims 2 pixels from the cell width when column lines are shown, so right-aligned text
		/// stays clear of the line.
		/// </summary>
		private Rectangle GetColumnBounds(int column, Rectangle rowBounds)
		{
			Rectangle bounds = this.Grid.CalculateColumnRect(column, rowBounds);
			if (this.Grid.ListShowColumnLines)
			{
				bounds.Width -= 2;
			}
			return bounds;
		}

		/// <summary>
		/// Footer indexes 3 to 7 match the multi-investment layout, where the name column moves
		/// value, cost, gain, day change and percent to columns 3 to 7. Adding the list's
		/// AutoScrollPosition.X, which is zero or negative, keeps footer cells under their scrolled
		/// columns.
		/// </summary>
		private void OnPaintFooter(object sender, PaintEventArgs e)
		{
			e.Graphics.Clear(this.Grid.List.BackColor);
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, this.Grid.List.Right, 0);
			Rectangle bounds = this.GetColumnBounds(3, this.Grid.Footer.ClientRectangle);
			bounds.X += this.Grid.List.AutoScrollPosition.X;
			this.TextFormat.Alignment = StringAlignment.Far;
			// This color applies to every footer figure; the total value is shown without its
			// sign, with red marking a negative total.
			this.TextBrush.Color = (this.TotalValue < new decimal(0)) ? Color.Red : Color.Gray;
			e.Graphics.DrawString(Math.Abs(this.TotalValue).ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(4, this.Grid.Footer.ClientRectangle);
			bounds.X += this.Grid.List.AutoScrollPosition.X;
			e.Graphics.DrawString(this.TotalCost.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(5, this.Grid.Footer.ClientRectangle);
			bounds.X += this.Grid.List.AutoScrollPosition.X;
			decimal gain = this.TotalValue - this.TotalCost;
			e.Graphics.DrawString(gain.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(6, this.Grid.Footer.ClientRectangle);
			bounds.X += this.Grid.List.AutoScrollPosition.X;
			e.Graphics.DrawString(this.DayChange.ToString("N"), this.Font, this.TextBrush, bounds, this.TextFormat);
			bounds = this.GetColumnBounds(7, this.Grid.Footer.ClientRectangle);
			bounds.X += this.Grid.List.AutoScrollPosition.X;
			e.Graphics.DrawString(this.ChangePercent.ToString("P"), this.Font, this.TextBrush, bounds, this.TextFormat);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		public bool IsSingleInvestment
		{
			get
			{
				return this.isSingleInvestment;
			}
			set
			{
				this.isSingleInvestment = value;
			}
		}

		internal int AccountID
		{
			get
			{
				return this.accountId;
			}
			set
			{
				this.accountId = value;
			}
		}

		public decimal TotalValue
		{
			get
			{
				return this.totalValue;
			}
			set
			{
				this.totalValue = value;
			}
		}

		private decimal TotalCost
		{
			get
			{
				return this.totalCost;
			}
			set
			{
				this.totalCost = value;
			}
		}

		private decimal PreviousValue
		{
			get
			{
				return this.previousValue;
			}
			set
			{
				this.previousValue = value;
			}
		}

		private decimal DayChange
		{
			get
			{
				return this.dayChange;
			}
			set
			{
				this.dayChange = value;
			}
		}

		private decimal ChangePercent
		{
			get
			{
				return this.changePercent;
			}
			set
			{
				this.changePercent = value;
			}
		}

		/// <summary>
		/// Starts in single-investment mode; it must be switched before the control loads for the
		/// name column and footer to appear.
		/// </summary>
		public PortfolioGrid()
		{
			this.isSingleInvestment = true;
			this.InitializeComponent();
			this.Grid.ColumnItemPaint += new App.Drawing.PaintItemHandler(this.OnDrawRow);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The inserted column shifts every later index by one, which is why OnDrawRow offsets
			// its columns by 1 in this mode.
			if (!this.IsSingleInvestment)
			{
				this.Grid.Columns.Insert(0, new App.Drawing.ColumnHeaderButton("", "Investment", false, true, false, 150, StringAlignment.Near));
				this.Grid.FooterVisible = true;
				this.Grid.CustomPaint += new PaintEventHandler(this.OnPaintFooter);
			}
		}

		/// <summary>
		/// Only transaction types 0 and 1 count. The quantity is negated, so a Qty of -5 (a buy) at
		/// Price 20 adds 5 to quantity and 100 to cost. An unknown ID yields zeros.
		/// </summary>
		internal void GetHoldings(int investmentId, out decimal quantity, out decimal cost)
		{
			quantity = cost = new decimal(0);
			CategorySelection.TransactionRow account = this.ledger.Accounts.FindById(investmentId);
			if (account == null)
			{
				return;
			}
			CategorySelection.ItransRow[] transactions = account.GetItransRows();
			for (int i = 0; i < transactions.Length; i++)
			{
				CategorySelection.ItransRow transaction = transactions[i];
				if (transaction.TrType == 0 || transaction.TrType == 1)
				{
					decimal amount = -transaction.Qty;
					quantity += amount;
					cost += amount * transaction.Price;
				}
			}
		}

		/// <summary>
		/// Returns the latest price dated on or before date, and through previousPrice the one
		/// before it. With 10 on Monday, 12 on Tuesday and date Wednesday, it returns 12 with
		/// previousPrice 10. A single price leaves previousPrice 0; no price returns 0.
		/// </summary>
		internal decimal GetPrice(int investmentId, DateTime date, out decimal previousPrice)
		{
			decimal price = new decimal(0);
			previousPrice = new decimal(0);
			// Writes the date with US English formatting (LCID 1033), so the #...# literal in the
			// filter parses the same under any user culture.
			CultureInfo culture = new CultureInfo(1033);
			string filter = string.Format("INV_ID = {0} AND TRDATE <= #{1}#", investmentId, date.ToString(culture));
			DataView view = new DataView(this.ledger.Iprices, filter, "TRDATE DESC", DataViewRowState.CurrentRows);
			if (view.Count > 0)
			{
				CategorySelection.TransactionRecord latest = view[0].Row as CategorySelection.TransactionRecord;
				price = latest.Price;
			}
			if (view.Count > 1)
			{
				CategorySelection.TransactionRecord previous = view[1].Row as CategorySelection.TransactionRecord;
				previousPrice = previous.Price;
			}
			view.Dispose();
			return price;
		}

		/// <summary>
		/// Works like GetHoldings but counts only type 0 and 1 transactions dated on or before
		/// date, giving the quantity held at that cutoff.
		/// </summary>
		internal decimal GetQuantity(DateTime date, int investmentId)
		{
			CultureInfo culture = new CultureInfo(1033);
			decimal quantity = new decimal(0);
			string filter = string.Format("INV_ID = {0} AND TRDATE <= #{1}#", investmentId, date.ToString(culture));
			DataView view = new DataView(this.ledger.Itrans, filter, "TRDATE DESC", DataViewRowState.CurrentRows);
			foreach (DataRowView rowView in view)
			{
				CategorySelection.ItransRow transaction = rowView.Row as CategorySelection.ItransRow;
				if (transaction.TrType == 0 || transaction.TrType == 1)
				{
					decimal amount = -transaction.Qty;
					quantity += amount;
				}
			}
			view.Dispose();
			return quantity;
		}

		/// <summary>
		/// Stores the current account's market value, held quantity times latest price, in its
		/// Balance, writing only when the value differs.
		/// </summary>
		internal decimal UpdateBalance()
		{
			decimal quantity;
			decimal cost;
			this.GetHoldings(this.AccountID, out quantity, out cost);
			decimal previousPrice;
			decimal price = this.GetPrice(this.AccountID, DateTime.Today.AddDays(1.0), out previousPrice);
			decimal value = quantity * price;
			CategorySelection.TransactionRow account = this.ledger.Accounts.FindById(this.AccountID);
			if (account.Balance != value)
			{
				account.Balance = value;
			}
			return value;
		}

		/// <summary>
		/// Keeps the dataset that every query here reads; it must be bound before rows are shown or
		/// painted.
		/// </summary>
		internal void BindLedger(ref Ledger ledger)
		{
			this.ledger = ledger;
		}

		internal void RefreshData()
		{
		}

		/// <summary>
		/// Single mode adds one row for id; otherwise the child investments are listed and the
		/// footer totals computed.
		/// </summary>
		internal void ShowAccount(int id)
		{
			this.Grid.ClearItems();
			this.AccountID = id;
			if (this.IsSingleInvestment)
			{
				this.Grid.Items.Add(new AccountNode(id));
				return;
			}
			this.LoadInvestments();
		}

		internal void LoadInvestments()
		{
			// Children are accounts whose PARENT_ID is this account and whose ACTYPE is at least
			// 10, sorted by name.
			string filter = string.Format("PARENT_ID = {0} AND ACTYPE >= {1}", this.AccountID, 10);
			DataView view = new DataView(this.ledger.Accounts, filter, "NAME", DataViewRowState.CurrentRows);
			foreach (DataRowView rowView in view)
			{
				CategorySelection.TransactionRow account = rowView.Row as CategorySelection.TransactionRow;
				this.Grid.Items.Add(new AccountNode(account.Id));
			}
			view.Dispose();
			this.TotalValue = ((FinanceForm)base.TopLevelControl).SchedulePanel.ComputeBalance(this.AccountID, true);
			this.UpdateTotals(this.AccountID);
		}

		/// <summary>
		/// Gives percent change from previous to value, and 0 when either is zero. Above cost it
		/// divides by previous: value 110, previous 100, cost 90 gives 0.10. Otherwise it divides
		/// by the larger of value and previous: value 90, previous 100, cost 120 gives −10/100 =
		/// −0.10.
		/// </summary>
		internal decimal ComputeChange(decimal value, decimal previous, decimal cost)
		{
			decimal change = value - previous;
			if (value == new decimal(0) || previous == new decimal(0))
			{
				change = new decimal(0);
			}
			else if (value > cost)
			{
				change = (value - previous) / previous;
			}
			else
			{
				change = (value - previous) / Math.Max(value, previous);
			}
			return change;
		}

		/// <summary>
		/// Resets the footer fields and lets SumHoldings add straight into them through ref. It
		/// then derives the percent from TotalValue and repaints the list and footer.
		/// </summary>
		private void UpdateTotals(int parentId)
		{
			this.totalCost = this.dayChange = this.changePercent = this.previousValue = new decimal(0);
			this.SumHoldings(parentId, ref this.totalCost, ref this.previousValue, ref this.dayChange, ref this.changePercent);
			this.changePercent = this.ComputeChange(this.TotalValue, this.previousValue, this.totalCost);
			this.Grid.List.Invalidate();
			this.Grid.Footer.Invalidate();
		}

		/// <summary>
		/// Walks child accounts depth first, adding each one's cost, previous value and day change
		/// to the ref totals before recursing into its own children. A child holding 5 shares with
		/// cost 100, previous price 10 and price 12 adds 100 to cost, 50 to previous and 10 to
		/// change.
		/// </summary>
		internal void SumHoldings(int parentId, ref decimal cost, ref decimal previous, ref decimal change, ref decimal percent)
		{
			string filter = string.Format("PARENT_ID = {0} AND ACTYPE >= {1}", parentId, 10);
			DataView view = new DataView(this.ledger.Accounts, filter, "NAME", DataViewRowState.CurrentRows);
			if (view.Count > 0)
			{
				foreach (DataRowView rowView in view)
				{
					CategorySelection.TransactionRow account = rowView.Row as CategorySelection.TransactionRow;
					decimal quantity;
					decimal holdingCost;
					this.GetHoldings(account.Id, out quantity, out holdingCost);
					cost += holdingCost;
					DateTime tomorrow = DateTime.Today.AddDays(1.0);
					decimal previousPrice;
					decimal price = this.GetPrice(account.Id, tomorrow, out previousPrice);
					decimal quantityToDate = this.GetQuantity(tomorrow, account.Id);
					decimal lastValue = previousPrice * quantityToDate;
					previous += lastValue;
					decimal holdingChange = quantity * price - lastValue;
					change += holdingChange;
					this.SumHoldings(account.Id, ref cost, ref previous, ref change, ref percent);
				}
			}
			view.Dispose();
		}
	}
}
