using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using torveTec.wdBC;
using torveTec.wdLC;
using torveTec.wdTabs;
using torveTec.wdCLib;
using torveTec.wdPO;
using System.Globalization;
using System.Collections;
using torveTec.wdWizard;
using System.Security;
using System.ComponentModel;

namespace torveTec.PFO2
{
    /// <summary>
    /// Grid report with one row per category and one column per month, counting back from
    /// startMonth, with income and expenditure in separate blocks, each ending in a totals row.
    /// </summary>
    public class MonthlyCashFlowReport : GridReport
    {
        /// <summary>
        /// Settings changed by the options dialog and stored by SaveToFile; monthCount sets both
        /// the number of month columns and how many months back are read.
        /// </summary>
        int monthCount = 12;
        ArrayList categoryGroups;
        bool includeIncome = true, includeExpenses = true, greyZeros = true, hideEmptyRows = true,
            showTotals = false;
        DateTime startMonth = DateTime.Today;
        bool includeSplits = true;

        public MonthlyCashFlowReport(Ledger source, ReportHost parent) : base(source, parent)
        {
            //Print page is landscape
            PrintDocument.DefaultPageSettings.Landscape = true;
            //Attach to the options request
            Grid.A().A().a(new PickerHandler(OnOptionsClicked));
        }

        private void OnOptionsClicked(object sender, PickerEventArgs e)
        {
            ReportOptionsPanel f = new ReportOptionsPanel();

            f.Location = e.Location;

            //Determine location of dialog
            int visibleHeight = Screen.PrimaryScreen.Bounds.Height;
            // When the panel would run past the bottom of the primary screen, it is placed above
            // the anchor control instead of below it.
            if (f.Location.Y + f.Size.Height > visibleHeight)
            {
                f.Location = e.AnchorControl.PointToScreen(
                                    new Point(
                                        e.AnchorControl.Left,
                                        18 - f.Height));
            }

            // The panel's fields are reused under other names; each one carries the report setting
            // it is paired with, and the reads after OK must keep the same pairing.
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
                Grid.k();
            }
        }

        protected override void PrepareRows()
        {
            //Reset totals & refresh Report
            Grid.k();

            // Columns and the DataView are built only on first preparation; later changes to
            // monthCount take effect through RefreshRows, which rebuilds the columns.
            if (!titleSet)
            {
                BuildColumns();
                // The view is sorted by TRDATE and filtered by Criteria; its RowFilter is replaced
                // for every category and month in AddCategoryRows.
                View = new DataView(Grid.A(), Criteria, "TRDATE", DataViewRowState.CurrentRows);

                titleSet = true;
            }
        }

        protected override void ConfigureGrid()
        {
            base.ConfigureGrid();
            ApplyToolbarState(false);
            Grid.A().A(false);

            ((ReportPickerBase)Grid.A().A()).IsSelected = true;
            Grid.A().A().IsSelected = false;

            ((ReportPickerBase)Grid.A().A()).IsSelected = false;
            Grid.A().A().IsSelected = true;
            Grid.A().A().IsSelected = true;

            Grid.A().A().A(false);

            Grid.A().A().IsSelected = false;

        }

        protected override void DetachEvents()
        {
            base.DetachEvents();
            Grid.A().A().B(new PickerHandler(OnOptionsClicked));
        }

        private void BuildColumns()
        {
            //Clear the controls
            Grid.J().Clear();

            //Add Report column
            Grid.J().A(new BaseForm.ColumnDefinition("CAT", "Category", false, true, false, 175, StringAlignment.Near));

            //Add month columns
            for (int i = 0; i < monthCount; i++)
            {
                Grid.J().A(new BaseForm.ColumnDefinition("", "", false, true, false, 65, StringAlignment.Far));
            }

            //Add total column
            Grid.J().A(new BaseForm.ColumnDefinition("", "Total", false, true, false, -1, StringAlignment.Far));
        }

        /// <summary>
        /// The dates are formatted with the culture passed in so the #date# literals in the
        /// DataView expression can be parsed; the range is half-open, taking the start and leaving
        /// out the end.
        /// </summary>
        private string BuildDateFilter(DateTime startDate, DateTime endDate, CultureInfo format)
        {
            string start = startDate.ToString(format),
                    end = endDate.ToString(format);
            string dateFilter =
                string.Format(
                    "(TRDATE >= #{0}# AND TRDATE < #{1}#)",
                    start,
                    end);

            return dateFilter;
        }

        private void AddDivider()
        {
            //Add divider
            J r = new J(-1, "");
            ((BaseForm.IGridRow)r).A(BaseForm.ItemLevel.Bold);
            Grid.J().A(r);
        }

        protected override void RefreshRows()
        {
            base.RefreshRows();

            //Clear the current data table
            Grid.k();
            BuildColumns();

            // With no categories picked, every group is reported; otherwise only the picked ones
            // are.
            if (Grid.A().A().c().Count == 0)
            {
                categoryGroups = BuildGroupItems();
            }
            else
            {
                categoryGroups = BuildSelectedGroups();
            }

            // One progress step per category per month per block, e.g. 10 groups, both blocks, 12
            // months gives 240 steps, which matches the PerformStep calls in AddCategoryRows.
            Grid.A().A().Maximum = categoryGroups.Count *
                                    ((includeIncome && includeExpenses) ? 2 : 1) *
                                        monthCount;

            J r;
            //Generate the income report
            if (includeIncome)
            {
                //Add Header
                r = new J(-1, "Income");
                ((BaseForm.IGridRow)r).A(BaseForm.ItemLevel.Bold | BaseForm.ItemLevel.Heading);
                Grid.J().A(r);
                AddDivider();

                //Add all income categories
                AddCategoryRows(true);

                //Add the totals
                AddTotals(0);
            }

            //Generate the expense report
            if (includeExpenses)
            {
                // Row index where the expenditure block starts, taken before the spacer, so its
                // totals leave out the income rows above.
                int j = Grid.J().Count;

                if (includeIncome)
                {
                    //Add spacer
                    r = new J(-1, "");
                    ((BaseForm.IGridRow)r).A(BaseForm.ItemLevel.Bold | BaseForm.ItemLevel.Spacer);
                    Grid.J().A(r);
                }

                //Add Header
                r = new J(-1, "Expenditure");
                ((BaseForm.IGridRow)r).A(BaseForm.ItemLevel.Bold | BaseForm.ItemLevel.Heading);
                Grid.J().A(r);
                AddDivider();

                //Add all expense categories
                AddCategoryRows(false);

                //Add the totals
                AddTotals(j);
            }

            Grid.Refresh();
        }

        private void AddCategoryRows(bool income)
        {
            ArrayList cats;
            string category;
            string header;
            decimal catTotal;

            // The fixed culture 1033 keeps the date format in filter expressions the same on any
            // system locale.
            CultureInfo ci = new CultureInfo(1033, false);

            for (int i = 0; i < categoryGroups.Count; i++)
            {
                catTotal = new decimal(0);
                // The walk starts at the first day of startMonth and moves back one month per
                // column, so column 1 is startMonth and later columns are earlier months.
                DateTime endDate = new DateTime(startMonth.Year, startMonth.Month, 1);
                DateTime startDate = endDate.AddMonths(1);
                CategoryGroup b = categoryGroups[i] as CategoryGroup;
                cats = new ArrayList();
                category = string.Format("CAT = {0}", b.cs);
                header = b.A;
                // Id -2 stands for uncategorised rows, which are matched with IS NULL; id -1 keeps
                // the equality filter but gets its own header.
                if (b.cs == -2)
                {
                    category = "CAT IS NULL";
                    header = Localizer.b;
                }
                else if (b.cs == -1)
                {
                    header = Localizer.C;
                }

                // Each pass covers the half-open range from endDate to startDate, and startDate
                // then moves back one month.
                for (int j = 0; j < monthCount; j++)
                {
                    decimal monthTotal = new decimal(0);
                    DateTime monthEnd = startDate;
                    endDate = startDate.AddMonths(-1);
                    ((Control)Grid.J().A(j + 1)).Text =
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
                            monthTotal += SumSplits(b.cs, endDate, startDate, true);
                        }
                        else
                        {
                            // Expense splits are added as absolute values so every figure in the
                            // expenditure block is positive.
                            monthTotal += Math.Abs(SumSplits(b.cs, endDate, startDate, false));
                        }
                    }

                    // With splits included, category -1 takes its amount from the splits alone, so
                    // the parent transactions are not counted a second time.
                    if (!includeSplits || b.cs != -1)
                    {
                        Ledger.TransactionRow2 transaction;
                        foreach (DataRowView rowView in View)
                        {
                            transaction = rowView.Row as Ledger.TransactionRow2;

                            if (income)
                            {
                                // Only the sign of each amount decides which block it goes to;
                                // rows with amount zero add nothing to either block.
                                if (transaction.A() > new decimal(0))
                                {
                                    monthTotal += transaction.A();
                                }
                            }
                            else
                            {
                                if (transaction.A() < new decimal(0))
                                {
                                    monthTotal += Math.Abs(transaction.A());
                                }
                            }
                        }
                    }

                    cats.Add(monthTotal);
                    catTotal += monthTotal;

                    startDate = startDate.AddMonths(-1);
                    //Increment progress bar.
                    Grid.A().A().PerformStep();
                }

                //Add row
                if (!hideEmptyRows || catTotal != new decimal(0))
                {
                    J o = new J(b.cs, header, true);
                    o.A(catTotal);
                    o.A(cats);
                    Grid.J().A(o);
                }
            }
        }

        /// <summary>
        /// Adds up the split lines whose parent is in the selected account, is marked -1, and is
        /// dated within the half-open range; income or expenditure is chosen by the sign of the
        /// parent amount.
        /// </summary>
        private decimal SumSplits(int categoryId, DateTime startDate, DateTime endDate, bool income)
        {
            decimal monthTotal = new decimal(0);
            Ledger.TransactionRow2 transaction;
            //Iterate over the split transactions
            foreach (Ledger.ChildRow split in Grid.A())
            {
                transaction = split.GetParentRow("FK_TRANS_TRANS_SPLIT") as Ledger.TransactionRow2;
                if (transaction != null &&
                        transaction.a() == selectedRow &&
                        transaction.B() == -1 &&
                        !(transaction.A() < startDate.Date) &&
                        !(transaction.A() >= endDate.Date))
                {
                    //Find income & expenses
                    if (income && transaction.A() < new decimal(0))
                        continue;
                    if (!income && transaction.A() > new decimal(0))
                        continue;

                    //Split must match the category
                    if ((!split.biy() && split.B() == categoryId) ||
                            (split.biy() && categoryId == -2))
                    {
                        monthTotal += split.A();
                    }
                }
            }

            return monthTotal;
        }

        /// <summary>
        /// Adds every data row from start to the end of the grid; heading, spacer and divider rows
        /// have no month list and are skipped.
        /// </summary>
        private void AddTotals(int start)
        {
            ArrayList cats = new ArrayList();
            decimal[] totals = new decimal[monthCount];
            decimal gTotal = new decimal(0);

            //Sum the rows in the range
            for (int i = start; i < Grid.J().Count; i++)
            {
                J r = Grid.J().A(i) as J;
                if (r.A() == null)
                    continue;

                for (int j = 0; j < monthCount; j++)
                {
                    // Each month list holds monthCount boxed decimals, so every row must have been
                    // built with the current monthCount.
                    totals[j] += (decimal)r.A()[j];
                }

                gTotal += r.A();
            }

            cats.AddRange(totals);

            //Add divider
            AddDivider();

            //Add the totals row
            J total = new J(-1, "Total");
            ((BaseForm.IGridRow)total).A(BaseForm.ItemLevel.Bold);
            total.A(gTotal);
            total.A(cats);
            Grid.J().A(total);
        }

        private ArrayList BuildSelectedGroups()
        {
            ArrayList groups = new ArrayList();
            string t;

            foreach (int i in Grid.A().A().c())
            {
                if (i == -2)
                {
                    t = Localizer.b;
                }
                else
                {
                    Ledger.CategoryItem sd = Grid.A().a(i);
                    t = sd.A();
                    if (sd.a() != -1)
                    {
                        Ledger.CategoryItem temp = Grid.A().a(sd.a());
                        t = string.Format("{0}:{1}", temp.A(), t);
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
                // The format is a leading 3, two picker value lines, then one comma-separated line
                // of settings; ApplyGroupBy reads the lines back in this order.
                sw.WriteLine(3);
                sw.WriteLine(Grid.A().A().GetValueText());
                sw.WriteLine(Grid.A().A().GetValueText());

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
            Grid.A().A().LoadValueText(list[0] as string);
            if (list.Count > 1)
                Grid.A().A().LoadValueText(list[1] as string);
            if (list.Count > 2)
            {
                // Expects all eight fields; a shorter line throws IndexOutOfRangeException.
                // Booleans are read by their leading "T", matching bool.ToString.
                string[] sg = ((string)list[2]).Split(',');
                includeIncome = sg[0].StartsWith("T");
                includeExpenses = sg[1].StartsWith("T");
                greyZeros = sg[2].StartsWith("T");
                hideEmptyRows = sg[3].StartsWith("T");
                showTotals = sg[4].StartsWith("T");
                int mon;
                // An unreadable month count leaves the current value in place.
                if (int.TryParse(sg[5], out mon)) monthCount = mon;
                DateTime.TryParse(sg[6], out startMonth);
                includeSplits = sg[7].StartsWith("T");
            }
        }

        protected override void DrawItem(DrawItemEventArgs e)
        {
            Rectangle r = Rectangle.Empty;

            Color padColor;
            if ((e.State & DrawItemState.Selected)
                == DrawItemState.Selected)
            {
                padColor = Grid.O();
                TextBrush.Color = Grid.n();
                e.Graphics.FillRectangle(TextBrush, e.Bounds);
            }
            else
            {
                padColor = Grid.ForeColor;
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }

            J row = Grid.J().A(e.Index) as J;

            // When printing with totals shown, reaching a spacer row throws, which ends the draw.
            if (IsPrinting && showTotals && ((int)((BaseForm.IGridRow)row).A() & (int)BaseForm.ItemLevel.Spacer) ==
                (int)BaseForm.ItemLevel.Spacer)
            {
                throw new Exception();
            }

            //Check if it's a heading row
            if (((int)((BaseForm.IGridRow)row).A() & (int)BaseForm.ItemLevel.Heading) ==
                (int)BaseForm.ItemLevel.Heading)
            {
                r = e.Bounds;
                r.Width = Grid.K();
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, r);
            }

            TextBrush.Color = padColor;
            //Draw the first cell - the description
            CellFormat.Alignment = StringAlignment.Near;
            r = Grid.j(0, e.Bounds);
            e.Graphics.DrawString(((BaseForm.IGridRow)row).A(),
                                Grid.Font,
                                TextBrush,
                                r,
                                CellFormat);
            //Draw the remainder of the cells
            if (row.A() != null)
            {
                CellFormat.Alignment = StringAlignment.Far;
                for (int i = 0; i < monthCount; i++)
                {
                    r = Grid.j(i + 1, e.Bounds);

                    decimal cell = (decimal)row.A()[i];
                    // Zero cells are drawn in silver only when greyZeros is set; "F" uses the
                    // current culture with two decimals.
                    TextBrush.Color = greyZeros && cell == new decimal(0) ?
                                Color.Silver :
                                Grid.ForeColor;
                    e.Graphics.DrawString(cell.ToString("F"),
                                        Grid.Font,
                                        TextBrush,
                                        r,
                                        CellFormat);
                }

                //Draw the total column
                TextBrush.Color = Grid.ForeColor;
                r = Grid.j(monthCount + 1, e.Bounds);
                e.Graphics.DrawString(row.A().ToString("F"),
                            Grid.Font,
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
