/*
 * Produces a grid report of monthly totals per category for a run of months, with an income
 * section and an expenditure section, each closed by a totals row. RefreshRows builds the columns
 * and picks the category groups. It then adds rows through AddCategoryRows, which repeatedly
 * narrows a date-sorted DataView to one category and month and also adds split amounts from
 * SumSplits. AddTotals then sums the section just added. The option fields are shared by the
 * options panel, the save/load pair SaveToFile and ApplyGroupBy, and DrawItem, which formats cells
 * from them. monthCount must agree between building rows and drawing them, because rows carry
 * exactly that many month values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using BarCharts;
using App.Drawing;
using TabControls;
using ShadowDialogs;
using App.Controls;
using System.Globalization;
using System.Collections;
using CategoryGroup = torveTec.PFO2.SortItem;
using Ledger = torveTec.PFO2.CategorySelection;
using System.Security;
using System.ComponentModel;

namespace torveTec.PFO2
{
    public class MonthlyCashFlowReport : GridReport
    {
        int monthCount = 12;
        ArrayList categoryGroups;
        bool includeIncome = true, includeExpenses = true, greyZeros = true, hideEmptyRows = true,
            showTotals = false;
        DateTime startMonth = DateTime.Today;
        bool includeSplits = true;

        /// <summary>
        /// Prints landscape to fit the month columns, and listens for the Options picker;
        /// DetachEvents removes this handler.
        /// </summary>
        public MonthlyCashFlowReport(Ledger source, ReportHost parent) : base(source, parent)
        {
            //Print page is landscape
            PrintDocument.DefaultPageSettings.Landscape = true;
            //Attach to the options request
            Host.Settings.Options.Picked += new PickerHandler(OnOptionsClicked);
        }

        private void OnOptionsClicked(object sender, PickerEventArgs e)
        {
            ReportOptionsPanel f = new ReportOptionsPanel();

            f.Location = e.Location;

            //Determine location of dialog
            int visibleHeight = Screen.PrimaryScreen.Bounds.Height;
            // If the panel would run past the bottom of the primary screen, it is placed above the
            // anchor control instead. The y offset 18 - f.Height puts the panel's bottom near the
            // anchor.
            if (f.Location.Y + f.Size.Height > visibleHeight)
            {
                f.Location = e.AnchorControl.PointToScreen(
                                    new Point(
                                        e.AnchorControl.Left,
                                        18 - f.Height));
            }

            // Each field round-trips through a panel property, e.g. includeIncome via IncludeChart
            // and greyZeros via IncludeTransactions; the pairs must match in both directions.
            f.IncludeChart = includeIncome;
            f.IncludeSummary = includeExpenses;
            f.IncludeTransactions = greyZeros;
            f.IncludeQuotes = hideEmptyRows;
            f.ColumnCount = monthCount;
            f.ShowTotals = showTotals;
            f.StartDate = startMonth;
            f.IncludeNotes = includeSplits;

            if (f.ShowDialog() == DialogResult.OK)
            {
                includeIncome = f.IncludeChart;
                includeExpenses = f.IncludeSummary;
                greyZeros = f.IncludeTransactions;
                hideEmptyRows = f.IncludeQuotes;
                monthCount = f.ColumnCount;
                showTotals = f.ShowTotals;
                startMonth = f.StartDate;
                includeSplits = f.IncludeNotes;
                // Clearing the list after OK drops rows built with the old options until the
                // report is refreshed.
                ReportList.ClearItems();
            }
        }

        protected override void PrepareRows()
        {
            //Reset totals & refresh Report
            ReportList.ClearItems();

            // The columns and the DataView, sorted by TRDATE and filtered by Criteria, are built
            // once per report instance; later refreshes reuse the view and only change its
            // RowFilter.
            if (!titleSet)
            {
                BuildColumns();
                View = new DataView(Grid.Trans, Criteria, "TRDATE", DataViewRowState.CurrentRows);

                titleSet = true;
            }
        }

        protected override void ConfigureGrid()
        {
            base.ConfigureGrid();
            ApplyToolbarState(false);
            Host.Settings.RunEnabled = false;

            ((ReportPickerBase)Host.Settings.Accounts).IsSelected = true;
            Host.Settings.Accounts.IsSelected = false;

            ((ReportPickerBase)Host.Settings.Period).IsSelected = false;
            Host.Settings.Categories.IsSelected = true;
            Host.Settings.Options.IsSelected = true;

            Host.Settings.GroupBy.Active = false;

            Host.Settings.Tags.IsSelected = false;

        }

        protected override void DetachEvents()
        {
            base.DetachEvents();
            Host.Settings.Options.Picked -= new PickerHandler(OnOptionsClicked);
        }

        /// <summary>
        /// Layout is column 0 for the category, then monthCount month columns at 65 px, then one
        /// Total column. AddCategoryRows and DrawItem index months as 1..monthCount and the total
        /// as monthCount + 1. Month headers start blank and AddCategoryRows fills them in.
        /// </summary>
        private void BuildColumns()
        {
            //Clear the controls
            ReportList.Columns.Clear();

            //Add Report column
            ReportList.Columns.Add(new ColumnHeaderButton("CAT", "Category", false, true, false, 175, StringAlignment.Near));

            //Add month columns
            for (int i = 0; i < monthCount; i++)
            {
                ReportList.Columns.Add(new ColumnHeaderButton("", "", false, true, false, 65, StringAlignment.Far));
            }

            //Add total column
            ReportList.Columns.Add(new ColumnHeaderButton("", "Total", false, true, false, -1, StringAlignment.Far));
        }

        private string BuildDateFilter(DateTime startDate, DateTime endDate, CultureInfo format)
        {
            // The caller passes the en-US culture (1033), so the dates inside the # delimiters are
            // written month-first whatever the user's culture is. The range is half-open, so a
            // transaction on the first day of the next month is excluded.
            string start = startDate.ToString(format),
                    end = endDate.ToString(format);
            string dateFilter =
                string.Format(
                    "(TRDATE >= #{0}# AND TRDATE < #{1}#)",
                    start,
                    end);

            return dateFilter;
        }

        /// <summary>
        /// A divider has no Items, so AddTotals skips it when summing.
        /// </summary>
        private void AddDivider()
        {
            //Add divider
            DetailedRecord r = new DetailedRecord(-1, "");
            r.Kind = RowFlags.Total;
            ReportList.Items.Add(r);
        }

        protected override void RefreshRows()
        {
            base.RefreshRows();

            //Clear the current data table
            ReportList.ClearItems();
            BuildColumns();

            // With no categories picked, every group from BuildGroupItems is reported; otherwise
            // only the picked ones are.
            if (Host.Settings.Categories.Categories.Count == 0)
            {
                categoryGroups = BuildGroupItems();
            }
            else
            {
                categoryGroups = BuildSelectedGroups();
            }

            // There is one progress step per group per month per section. For example, 10 groups,
            // both sections and 12 months give 240 steps.
            Host.Progress.BusyBar.Maximum = categoryGroups.Count *
                                    ((includeIncome && includeExpenses) ? 2 : 1) *
                                        monthCount;

            DetailedRecord r;
            //Generate the income report
            if (includeIncome)
            {
                //Add Header
                r = new DetailedRecord(-1, "Income");
                r.Kind = RowFlags.Total | RowFlags.Title;
                ReportList.Items.Add(r);
                AddDivider();

                //Add all income categories
                AddCategoryRows(true);

                //Add the totals
                AddTotals(0);
            }

            //Generate the expense report
            if (includeExpenses)
            {
                // Remembers where the expenditure section begins, so AddTotals(j) does not include
                // the income rows or the income Total row, which also carries Items.
                int j = ReportList.Items.Count;

                if (includeIncome)
                {
                    //Add spacer
                    r = new DetailedRecord(-1, "");
                    r.Kind = RowFlags.Total | RowFlags.PageBreak;
                    ReportList.Items.Add(r);
                }

                //Add Header
                r = new DetailedRecord(-1, "Expenditure");
                r.Kind = RowFlags.Total | RowFlags.Title;
                ReportList.Items.Add(r);
                AddDivider();

                //Add all expense categories
                AddCategoryRows(false);

                //Add the totals
                AddTotals(j);
            }

            ReportList.Refresh();
        }

        /// <summary>
        /// Builds one row per category group, holding monthCount month totals in Items and their
        /// sum in Amount. A row is skipped when hideEmptyRows is set and the sum is zero.
        /// </summary>
        private void AddCategoryRows(bool income)
        {
            ArrayList cats;
            string category;
            string header;
            decimal catTotal;

            CultureInfo ci = new CultureInfo(1033, false);

            for (int i = 0; i < categoryGroups.Count; i++)
            {
                catTotal = new decimal(0);
                // Despite the names, in the month loop endDate holds the first day of the month
                // being summed and startDate the first day of the following month. Columns walk
                // backwards in time: if startMonth falls in month M, column 1 covers M, column 2
                // covers M-1, and so on.
                DateTime endDate = new DateTime(startMonth.Year, startMonth.Month, 1);
                DateTime startDate = endDate.AddMonths(1);
                CategoryGroup b = categoryGroups[i] as CategoryGroup;
                cats = new ArrayList();
                category = string.Format("CAT = {0}", b.Order);
                header = b.Text;
                // Group -2 matches rows whose CAT is null and is shown as Uncategorised. Group -1
                // keeps the filter CAT = -1 but takes the split label.
                if (b.Order == -2)
                {
                    category = "CAT IS NULL";
                    header = Localizer.UncategorisedLabel;
                }
                else if (b.Order == -1)
                {
                    header = Localizer.SplitLabel;
                }

                for (int j = 0; j < monthCount; j++)
                {
                    decimal monthTotal = new decimal(0);
                    DateTime monthEnd = startDate;
                    endDate = startDate.AddMonths(-1);
                    ((Control)ReportList.Columns[j + 1]).Text =
                                        endDate.ToString("MMM yy");

                    string dateFilter = BuildDateFilter(endDate, monthEnd, ci);
                    //Filter the dataview by date and category
                    View.RowFilter =
                        string.Format("{0} AND {1} AND ({2})",
                            Criteria,
                            dateFilter, category);

                    //Add the split amounts
                    if (includeSplits)
                    {
                        if (income)
                        {
                            monthTotal += SumSplits(b.Order, endDate, startDate, true);
                        }
                        else
                        {
                            // Split amounts for expenses are summed with their sign and then made
                            // positive, so an expense column always shows positive numbers.
                            monthTotal += Math.Abs(SumSplits(b.Order, endDate, startDate, false));
                        }
                    }

                    // When splits are included, the -1 group skips its view rows. Parent split
                    // transactions are then counted only through their pieces, not on top of them.
                    if (!includeSplits || b.Order != -1)
                    {
                        CategorySelection.SummaryRow transaction;
                        foreach (DataRowView rowView in View)
                        {
                            transaction = rowView.Row as CategorySelection.SummaryRow;

                            // Income counts only positive amounts and expenditure only the
                            // absolute value of negative ones; zero amounts add nothing to either.
                            if (income)
                            {
                                if (transaction.Amount > new decimal(0))
                                {
                                    monthTotal += transaction.Amount;
                                }
                            }
                            else
                            {
                                if (transaction.Amount < new decimal(0))
                                {
                                    monthTotal += Math.Abs(transaction.Amount);
                                }
                            }
                        }
                    }

                    cats.Add(monthTotal);
                    catTotal += monthTotal;

                    startDate = startDate.AddMonths(-1);
                    //Increment progress bar.
                    Host.Progress.BusyBar.PerformStep();
                }

                //Add row
                if (!hideEmptyRows || catTotal != new decimal(0))
                {
                    DetailedRecord o = new DetailedRecord(b.Order, header, true);
                    o.Amount = catTotal;
                    o.Items = cats;
                    ReportList.Items.Add(o);
                }
            }
        }

        /// <summary>
        /// Sums split lines whose parent transaction belongs to selectedRow, is itself categorised
        /// -1 and is dated in [startDate, endDate). The parent's sign decides whether it counts as
        /// income or expense. A split matches when its category equals categoryId, or when it has
        /// no category and categoryId is -2.
        /// </summary>
        private decimal SumSplits(int categoryId, DateTime startDate, DateTime endDate, bool income)
        {
            decimal monthTotal = new decimal(0);
            CategorySelection.SummaryRow transaction;
            //Iterate over the split transactions
            foreach (CategorySelection.TransSplitRow split in Grid.TransSplit)
            {
                transaction = split.GetParentRow("FK_TRANS_TRANS_SPLIT") as CategorySelection.SummaryRow;
                if (transaction != null &&
                        transaction.AccountId == selectedRow &&
                        transaction.Category == -1 &&
                        !(transaction.TrDate < startDate.Date) &&
                        !(transaction.TrDate >= endDate.Date))
                {
                    //Find income & expenses
                    if (income && transaction.Amount < new decimal(0))
                        continue;
                    if (!income && transaction.Amount > new decimal(0))
                        continue;

                    //Split must match the category
                    if ((!split.IsCategoryNull() && split.Category == categoryId) ||
                            (split.IsCategoryNull() && categoryId == -2))
                    {
                        monthTotal += split.Amount;
                    }
                }
            }

            return monthTotal;
        }

        /// <summary>
        /// Adds a divider and a Total row covering every row from start to the end of the list.
        /// Rows without Items (titles, dividers, spacers) are skipped, so only category rows are
        /// summed. The month arrays are added position by position into totals.
        /// </summary>
        private void AddTotals(int start)
        {
            ArrayList cats = new ArrayList();
            decimal[] totals = new decimal[monthCount];
            decimal gTotal = new decimal(0);

            //Sum the rows in the range
            for (int i = start; i < ReportList.Items.Count; i++)
            {
                DetailedRecord r = ReportList.Items[i] as DetailedRecord;
                if (r.Items == null)
                    continue;

                for (int j = 0; j < monthCount; j++)
                {
                    totals[j] += (decimal)r.Items[j];
                }

                gTotal += r.Amount;
            }

            // The Total row stores its month values in the same ArrayList form as category rows,
            // so DrawItem and a later AddTotals can read it alike.
            cats.AddRange(totals);

            //Add divider
            AddDivider();

            //Add the totals row
            DetailedRecord total = new DetailedRecord(-1, "Total");
            total.Kind = RowFlags.Total;
            total.Amount = gTotal;
            total.Items = cats;
            ReportList.Items.Add(total);
        }

        private ArrayList BuildSelectedGroups()
        {
            ArrayList groups = new ArrayList();
            string t;

            foreach (int i in Host.Settings.Categories.Categories)
            {
                if (i == -2)
                {
                    t = Localizer.UncategorisedLabel;
                }
                else
                {
                    // A subcategory is labelled "Parent:Child"; a ParentId of -1 marks a top-level
                    // category, which keeps its own name.
                    CategorySelection.AccountRow sd = Grid.Category.FindById(i);
                    t = sd.Name;
                    if (sd.ParentId != -1)
                    {
                        CategorySelection.AccountRow temp = Grid.Category.FindById(sd.ParentId);
                        t = string.Format("{0}:{1}", temp.Name, t);
                    }
                }

                groups.Add(new CategoryGroup(t, i));
            }

            return groups;
        }


        protected override void SaveToFile(string file)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file))
            {
                // The file holds a leading 3, the accounts value, the categories value and then
                // one comma-separated options line. ApplyGroupBy reads those last three back in
                // the same order.
                sw.WriteLine(3);
                sw.WriteLine(Host.Settings.Accounts.GetValueText());
                sw.WriteLine(Host.Settings.Categories.GetValueText());

                string s, str = "{0},{1},{2},{3},{4},{5},{6},{7}";
                s = string.Format(
                        str,
                        includeIncome.ToString(),
                        includeExpenses.ToString(),
                        greyZeros.ToString(),
                        hideEmptyRows.ToString(),
                        showTotals.ToString(),
                        monthCount.ToString(),
                        startMonth.ToShortDateString(),
                        includeSplits
                        );

                sw.WriteLine(s);
            }
        }

        protected override void ApplyGroupBy(ArrayList list)
        {
            Host.Settings.Accounts.LoadValueText(list[0] as string);
            if (list.Count > 1)
                Host.Settings.Categories.LoadValueText(list[1] as string);
            if (list.Count > 2)
            {
                string[] sg = ((string)list[2]).Split(',');
                includeIncome = sg[0].StartsWith("T");
                includeExpenses = sg[1].StartsWith("T");
                greyZeros = sg[2].StartsWith("T");
                hideEmptyRows = sg[3].StartsWith("T");
                showTotals = sg[4].StartsWith("T");
                int mon;
                // A month count or date that fails to parse keeps the current value instead of
                // overwriting it.
                if (int.TryParse(sg[5], out mon)) monthCount = mon;
                DateTime start;
                if (DateTime.TryParse(sg[6], out start)) startMonth = start;
                includeSplits = sg[7].StartsWith("T");
            }
        }

        protected override void DrawItem(DrawItemEventArgs e)
        {
            Rectangle r = Rectangle.Empty;

            Color padColor;
            // A selected row gets the list's highlight fill and highlight text for its
            // description; other rows are drawn on white.
            if ((e.State & DrawItemState.Selected)
                == DrawItemState.Selected)
            {
                padColor = SystemColors.HighlightText;
                TextBrush.Color = ReportList.ListSelectedRowColor;
                e.Graphics.FillRectangle(TextBrush, e.Bounds);
            }
            else
            {
                padColor = ReportList.ForeColor;
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }

            DetailedRecord row = ReportList.Items[e.Index] as DetailedRecord;

            if (IsPrinting && showTotals && ((int)row.Kind & (int)RowFlags.PageBreak) ==
                (int)RowFlags.PageBreak)
            {
                throw new Exception();
            }

            //Check if it's a heading row
            if (((int)row.Kind & (int)RowFlags.Title) ==
                (int)RowFlags.Title)
            {
                r = e.Bounds;
                r.Width = ReportList.ColumnsWidth;
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, r);
            }

            TextBrush.Color = padColor;
            //Draw the first cell - the description
            CellFormat.Alignment = StringAlignment.Near;
            r = ReportList.CalculateColumnRect(0, e.Bounds);
            e.Graphics.DrawString(row.Text,
                                ReportList.Font,
                                TextBrush,
                                r,
                                CellFormat);
            //Draw the remainder of the cells
            if (row.Items != null)
            {
                CellFormat.Alignment = StringAlignment.Far;
                for (int i = 0; i < monthCount; i++)
                {
                    r = ReportList.CalculateColumnRect(i + 1, e.Bounds);

                    decimal cell = (decimal)row.Items[i];
                    // With greyZeros set, zero cells are drawn in silver; "F" formats each value
                    // with two decimals.
                    TextBrush.Color = greyZeros && cell == new decimal(0) ?
                                Color.Silver :
                                ReportList.ForeColor;
                    e.Graphics.DrawString(cell.ToString("F"),
                                        ReportList.Font,
                                        TextBrush,
                                        r,
                                        CellFormat);
                }

                //Draw the total column
                TextBrush.Color = ReportList.ForeColor;
                r = ReportList.CalculateColumnRect(monthCount + 1, e.Bounds);
                e.Graphics.DrawString(row.Amount.ToString("F"),
                            ReportList.Font,
                            TextBrush,
                            r,
                            CellFormat);
            }
        }

        protected override string GetReportTitle()
        {
            string header = string.Format("Monthly Cash Flow for {0}",
                                                selectedName);
            return header;
        }
    }
}
