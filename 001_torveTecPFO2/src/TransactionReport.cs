/*
 * Lists the rows of the ledger's Itrans table for the chosen account and period as a six-column
 * grid built on GridReport. The base constructor calls ConfigureGrid to choose which pickers are
 * shown. Each RefreshRows call runs PrepareRows, which builds the columns and a view sorted by
 * TRDATE on the first call only and then applies Criteria as the view's row filter. RefreshRows
 * then adds one DetailedRecord per filtered row, holding only the row id, and DrawItem looks that
 * row up again to paint it on screen or on a printed page. SaveToFile and ApplyGroupBy store and
 * restore the account and period picker values in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using App.Drawing;
using AmountCategory = torveTec.PFO2.DetailedRecord;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
    /// <summary>
    /// Ledger display
    /// </summary>
    public class TransactionReport : GridReport
    {
        /// <summary>
        /// Current card id
        /// </summary>
        private int cardId = -1;

        /// <summary>
        /// CTOR as indiciate
        /// </summary>
        /// <param name="db">
        /// Database from where data is to be retrieved
        /// </param>
        /// <param name="mc">
        /// Report host
        /// </param>
        public TransactionReport(Ledger db, ReportHost mc) : base(db, mc) { }

        /// <summary>
        /// Grid setup
        /// </summary>
        protected override void ConfigureGrid()
        {
            // The base call clears the pickers, the group-by entries, the columns and the rows.
            // This report then switches on only the account and period pickers.
            base.ConfigureGrid();           // Reset grid

            // Further customization
            this.Host.Settings.ResetPickers();      // Hide criteria
            ((ReportPickerBase)this.Host.Settings.Accounts).IsSelected = true;
            this.Host.Settings.Accounts.IsSelected = true;
            ((ReportPickerBase)this.Host.Settings.Period).IsSelected = true;
            this.Host.Settings.Categories.IsSelected = false;
            this.Host.Settings.Options.IsSelected = false;
            // The group-by combo is left empty by the base, so GroupIndex stays -1 and PrintPage
            // takes its ungrouped path (-1 <= 0), printing these rows with column headers.
            this.Host.Settings.GroupBy.Active = false;
            this.Host.Settings.Tags.IsSelected = false;
        }

        /// <summary>
        /// Prepare grid with fresh data
        /// </summary>
        protected override void PrepareRows()
        {
            // Base functionality
            this.ApplyToolbarState(false);
            // Items are cleared on every refresh because RefreshRows appends a fresh item for each
            // filtered row.
            this.ReportList.ClearItems();

            // Set up columns and data once
            if (!titleSet)
            {
                this.ReportList.Columns.Clear();   // Remove all columns
                // The order of these columns fixes the column indexes 0 to 5 that DrawItem passes
                // to CalculateColumnRect, so reordering here means reordering the drawing code
                // too.
                ColumnHeaderButton[] fields =
                 {
                    // Date
                    new ColumnHeaderButton(
                    "TRDATE",                   // Field name
                    "Date",                     // Column text
                    false,
                    true,
                    false,
                    -1,
                    StringAlignment.Far),       // Text alignment

                    // Type
                    new ColumnHeaderButton(
                    "TRTYPE",                   // Field name
                    "Type",                     // Column text
                    false,
                    true,
                    false,
                    -1,
                    StringAlignment.Center),       // Text alignment

                    // Description
                    new ColumnHeaderButton(
                    "DESCRIPTION",              // Row field name
                    "Description",              // Column text
                    false,
                    true,
                    false,
                    150,
                    StringAlignment.Near),       // Text alignment

                    // Quantity
                    new ColumnHeaderButton(
                    "QTY",                      // Field name for this column
                    "Qty",                      // Column text
                    false,
                    true,
                    false,
                    -1,
                    StringAlignment.Far),       // Text alignment

                    // Unit price
                    new ColumnHeaderButton(
                    "PRICE",                    // Field name for this column
                    "Unit Price",               // Column text
                    false,
                    true,
                    false,
                    -1,
                    StringAlignment.Far),       // Text alignment

                    // Value
                    new ColumnHeaderButton(
                    "trvalue",                     // Row field name
                    "Value",                    // Column text
                    false,
                    true,
                    false,
                    -1,
                    StringAlignment.Far),       // Text alignment
                };

                this.ReportList.Columns.AddRange(fields);

                // Initialize data..should be invoked once
                this.View = new DataView(
                    this.Grid.Itrans,
                    "",
                    "TRDATE",
                    DataViewRowState.CurrentRows);

                // Set only after the columns and the view exist, so later refreshes reuse both and
                // change only the filter.
                titleSet = true;
            }

            // Perform filtering..revert back if not possible
            this.Host.Settings.Message = "";
            // The message is cleared before the filter is applied, so an earlier error text goes
            // away once valid criteria are given.
            try
            {
                // DataView throws for a filter expression it cannot parse or evaluate. The
                // exception is caught here and shown as a message rather than passed up to the
                // caller.
                this.View.RowFilter = this.Criteria;
            }
            catch (System.Exception)
            {
                // Report invalid criteria
                this.Host.Settings.Message = "Error : Please check your criteria";
            }
        }

        /// <summary>
        /// The base version runs PrepareRows and, when the account picker is enabled, resolves
        /// selectedName. Only after that does the view hold the filtered rows counted and walked
        /// below.
        /// </summary>
        protected override void RefreshRows()
        {
            // Basic functionality
            base.RefreshRows();

            // Extended functionality
            this.Host.Progress.BusyBar.Maximum = this.View.Count;                // Max step value
            cardId = this.Host.Settings.Accounts.AccountId;

            CategorySelection.ItransRow entry;
            AmountCategory item;

            foreach (DataRowView currentItem in this.View)
            {
                entry = currentItem.Row as CategorySelection.ItransRow;
                // Only the row id is kept. DrawItem reads the row's current values from the table
                // each time the item is painted.
                item = new AmountCategory(entry.Id);
                this.ReportList.Items.Add(item);              // Add to collection
                // The bar's maximum was set to the view count above, so one step per row brings
                // the bar to its end.
                this.Host.Progress.BusyBar.PerformStep();       // Update progress bar
            }
            ((Control)this.Host).Refresh();
        }

        protected override void SaveToFile(string fileName)
        {
            // Save report state
            using (System.IO.StreamWriter fp = new System.IO.StreamWriter(fileName))
            {
                // The file holds three lines: the version number, then the account picker text,
                // then the period picker text.
                fp.WriteLine(5);           // File version
                fp.WriteLine(this.Host.Settings.Accounts.GetValueText());
                fp.WriteLine(this.Host.Settings.Period.GetValueText());
            }
        }

        protected override void ApplyGroupBy(System.Collections.ArrayList state)
        {
            // state[0] and state[1] are read as the account and period texts, the same order
            // SaveToFile writes them in after its version line.
            this.Host.Settings.Accounts.LoadValueText(state[0] as string);
            this.Host.Settings.Period.LoadValueText(state[1] as string);
        }

        /// <summary>
        /// Serves both the grid and printing. PrintPage passes DrawItemState.None and the running
        /// printedRowCount as the index, so printed rows never take the selected branch.
        /// </summary>
        protected override void DrawItem(DrawItemEventArgs e)
        {
            Rectangle rectDraw = Rectangle.Empty;
            Color foreColor;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                foreColor = SystemColors.HighlightText;                            // Paint selection color
                // The shared brush is borrowed to fill the selection background. It is set back to
                // the text colour before any text is drawn.
                this.TextBrush.Color = this.ReportList.ListSelectedRowColor;
                e.Graphics.FillRectangle(this.TextBrush, e.Bounds);
            }
            else
            {
                foreColor = this.Host.ForeColor;
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            decimal f;
            AmountCategory currentRow = this.ReportList.Items[e.Index] as AmountCategory;
            CategorySelection.ItransRow entry = this.Grid.Itrans.FindById(currentRow.Id);
            // Every cell below is drawn with this colour: the highlight text colour for a selected
            // row, otherwise the host's fore colour.
            this.TextBrush.Color = foreColor;

            // DueDate right aligned
            this.CellFormat.Alignment = StringAlignment.Far;
            rectDraw = this.ReportList.CalculateColumnRect(0, e.Bounds);
            e.Graphics.DrawString(
                entry.TrDate.ToShortDateString(),
                this.Host.Font,
                this.TextBrush,
                rectDraw,
                this.CellFormat);

            // Type centered
            this.CellFormat.Alignment = StringAlignment.Center;
            rectDraw = this.ReportList.CalculateColumnRect(1, e.Bounds);
            e.Graphics.DrawString(
                Enum.GetName(typeof(TransactionType), entry.TrType),
                this.Host.Font,
                this.TextBrush,
                rectDraw,
                this.CellFormat);

            // Description left aligned
            this.CellFormat.Alignment = StringAlignment.Near;
            rectDraw = this.ReportList.CalculateColumnRect(2, e.Bounds);
            e.Graphics.DrawString(
                entry.Description,
                this.Host.Font,
                this.TextBrush,
                rectDraw,
                this.CellFormat);

            // Quantity display if exists..right aligned
            this.CellFormat.Alignment = StringAlignment.Far;
            if (!entry.IsQtyNull())
            {
                rectDraw = this.ReportList.CalculateColumnRect(3, e.Bounds);
                // Quantity is shown without its sign. With "#,#.######", -1234.5 prints as
                // "1,234.5", and zero prints as an empty string because every digit in the pattern
                // is optional.
                f = Math.Abs(entry.Qty);
                e.Graphics.DrawString(
                    f.ToString("#,#.######"),
                    this.Host.Font,
                    this.TextBrush,
                    rectDraw,
                    this.CellFormat);
            }

            // Unit price display if exists..right aligned
            if (!entry.IsPriceNull())
            {
                rectDraw = this.ReportList.CalculateColumnRect(4, e.Bounds);
                // The pattern "#,0.00####" always shows at least two decimals and at most six: 3.5
                // gives "3.50", and 0.123456 gives "0.123456".
                f = entry.Price;
                e.Graphics.DrawString(
                    f.ToString("#,0.00####"),
                    this.Host.Font,
                    this.TextBrush,
                    rectDraw,
                    this.CellFormat);
            }

            // Value of transaction
            rectDraw = this.ReportList.CalculateColumnRect(5, e.Bounds);
            f = entry.TrValue;
            // "N" groups thousands and uses the current culture's default number of decimals. In
            // an English (US) culture, 1234.5 shows as "1,234.50".
            e.Graphics.DrawString(
                f.ToString("N"),
                this.Host.Font,
                this.TextBrush,
                rectDraw,
                this.CellFormat);
        }

        protected override string GetReportTitle()
        {
            // selectedName is filled by the base RefreshRows only while the account picker is
            // enabled. PrintDocument_BeginPrint takes this text as the page header.
            string header = String.Format("Transactions for {0}", this.selectedName);
            return header;
        }
    }
}
