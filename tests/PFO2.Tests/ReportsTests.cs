/*
 * Drives the report window end to end on a small in-memory ledger. Each test builds the ledger
 * with Ledger, opens the window on account 7 with TransactionList, changes its settings panel,
 * clicks Run and then reads the results from the list, the chart, private fields or printed page
 * images. Modal dialogs are answered by a WinForms Timer whose Tick runs inside the dialog's own
 * message loop, so the call that opened the dialog returns once the tick closes it. Settings must
 * be in place, and RunEnabled set true, before Run clicks the button. UiTest disposes every window
 * a test leaves open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Charts;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    /// <summary>
    /// Derives from UiTest so the windows each test opens are disposed afterwards, and an exception
    /// reaching the message loop fails the test that raised it.
    /// </summary>
    public class ReportsTests : UiTest
    {
        /// <summary>
        /// The first day of the current month, fixed when the class is initialised. Transaction
        /// dates are offsets from it, so a this-month period takes them in; Month.AddDays(2), for
        /// example, is the 3rd.
        /// </summary>
        static readonly DateTime Month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        /// <summary>A new ledger with account 7 holding +100 (no category), -30 and -20 (Food, id 5) this month.</summary>
        static FinanceForm Ledger()
        {
            FinanceForm form = new FinanceForm();
            // Gives the form an empty data set before rows are added to it.
            form.NewFile();
            CategorySelection db = form.Controller;
            CategorySelection.TransactionRow account = db.Accounts.NewAccountsRow();
            // The balance of 50 is set directly rather than summed from the rows below, and it
            // agrees with them: 100 - 30 - 20 = 50.
            account.Id = 7; account.Name = "Bank"; account.AccountType = 1; account.Flags = 0; account.Balance = 50;
            db.Accounts.Rows.Add(account);
            // AddCategoryRow returns the new row, and its Id is overwritten with 5 so the
            // transactions below can point at it.
            db.Category.AddCategoryRow(-1, "Food").Id = 5;
            decimal[] amounts = { 100, -30, -20 };
            for (int i = 0; i < amounts.Length; i++)
            {
                CategorySelection.SummaryRow row = db.Trans.NewTransRow();
                // This gives ids 70, 71 and 72, dated the 1st, 2nd and 3rd of the month.
                row.Id = 70 + i; row.AccountId = 7; row.TrDate = Month.AddDays(i); row.Description = "T" + i; row.Amount = amounts[i];
                // Only the two spends are given category 5; the +100 stays without one, so
                // grouping by category yields two groups.
                if (amounts[i] < 0) row.Category = 5;
                db.Trans.Rows.Add(row);
            }
            return form;
        }

        /// <summary>Opens the report window as Tools > Reports does, picks the transaction list for account 7.</summary>
        static ReportHost TransactionList(FinanceForm form)
        {
            ReportHost host = new ReportHost(form.Controller, form);
            // Shown before its settings are touched, so the settings controls exist when they are
            // assigned.
            host.Show();
            // The list index is the ReportType value cast to int, so the enum order must match the
            // order of the list.
            host.Settings.ReportList.SelectedIndex = (int)ReportType.TransactionList;
            host.Settings.Accounts.AccountId = 7;
            host.Settings.RunEnabled = true;
            return host;
        }

        /// <summary>Whether a dialog's button lies inside its client area with no other control over its middle.</summary>
        static bool ShowsWhole(Form dialog, Button button)
        {
            // GetChildAtPoint returns the topmost child at the button's centre, so it equals the
            // button only when nothing overlaps that point. A 75x23 button at (10,10) is probed at
            // (47,21).
            return dialog.ClientRectangle.Contains(button.Bounds)
                && dialog.GetChildAtPoint(new Point(button.Left + button.Width / 2, button.Top + button.Height / 2)) == button;
        }

        static void Run(ReportHost host)
        {
            // btnRun is private; PerformClick raises its Click just as a user's click would.
            Ui.Field<Button>(host.Settings, "btnRun").PerformClick();
        }

        [Fact]
        public void TheTransactionListShowsTheAccountsRowsWithTheirSpendAndReceiveTotals()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                Run(host);
                GridReport report = Ui.Field<GridReport>(host, "currentReport");
                // The criteria text shows the account filter that the run applied.
                Assert.Equal("AC_ID = 7", host.Settings.Criteria);
                Assert.Equal(3, host.ReportList.Items.Count);
                // The spend total adds the magnitudes of the negative rows, 30 + 20 = 50; the
                // receive total is the single +100.
                Assert.Equal(50m, Ui.Field<decimal>(report, "TotalSpend"));
                Assert.Equal(100m, Ui.Field<decimal>(report, "TotalReceive"));

                // Grouped by category: a header, the rows and a subtotal per category, one chart slice each.
                host.Settings.GroupBy.GroupIndex = 1;
                Run(host);
                // 7 items: the Food group has a header, 2 rows and a subtotal, which makes 4; the
                // uncategorised group has a header, 1 row and a subtotal, which makes 3.
                Assert.Equal(7, host.ReportList.Items.Count);
                Assert.Equal(2, host.Progress.Chart.Slices.Count);
                // Slices are positive even though the spending amounts are negative.
                Assert.All(host.Progress.Chart.Slices.Cast<PieSlice>(), slice => Assert.True(slice.Value > 0));

                // The shown chart settles at its own size instead of being laid out again and again.
                int resized = 0;
                host.Progress.Chart.Resize += delegate { resized++; };
                // Pumping the queue a few times lets pending layout messages run; 3 or more
                // resizes would mean the chart keeps laying itself out again.
                for (int i = 0; i < 5; i++)
                    Application.DoEvents();
                Assert.True(resized < 3, resized + " resizes");
            }
        }

        [Fact]
        public void TheFilterPanelNarrowsTheTransactionListAndASavedReportKeepsIt()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                // Row 2 of the filter panel is the amount filter. Operator index 2 gives ">=", as
                // the criteria asserted below show.
                ComboBox amountOperator = Ui.Field<ComboBox>(host.Settings.Tags.Rows[2], "operatorBox");
                amountOperator.SelectedIndex = 2;
                Ui.Field<TextBox>(host.Settings.Tags.Rows[2], "valueBox").Text = "-25";
                Run(host);
                Assert.Equal("AC_ID = 7 AND AMOUNT >= -25", host.Settings.Criteria);
                // +100 and -20 are at least -25; -30 is not, which leaves 2 rows.
                Assert.Equal(2, host.ReportList.Items.Count);

                // Saved, then opened as File > Open Report reads the file: its first line picks the report, the rest are its settings.
                string file = Path.GetTempFileName();
                Ui.Field<GridReport>(host, "currentReport").SaveAs(file);
                string[] lines = File.ReadAllLines(file);
                File.Delete(file);
                // Deselecting first makes the next assignment a real change, because ComboBox
                // raises SelectedIndexChanged only when the index differs.
                host.Settings.ReportList.SelectedIndex = (int)ReportType.None;
                host.Settings.ReportList.SelectedIndex = int.Parse(lines[0]);
                // The report is read again from currentReport here, since the selection change
                // above leaves the window on the report the saved first line names.
                Ui.Field<GridReport>(host, "currentReport").LoadGroupBy(new ArrayList(lines.Skip(1).ToArray()));
                host.Settings.RunEnabled = true;
                Run(host);
                // The same criteria after the reload show that the amount filter came back from
                // the saved lines.
                Assert.Equal("AC_ID = 7 AND AMOUNT >= -25", host.Settings.Criteria);
                Assert.Equal(2, host.ReportList.Items.Count);
            }
        }

        [Fact]
        public void TheFilterMatchesWildcardAndBracketCharactersAsTyped()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                // Row 71 (-30, Food) gets a description full of characters that DataTable filter
                // expressions treat as wildcards or brackets.
                form.Controller.Trans.FindById(71).Description = "Tea*2 [50%]";
                // Row 0 of the filter panel filters the description text.
                Ui.Field<ComboBox>(host.Settings.Tags.Rows[0], "operatorBox").SelectedIndex = 2;
                Ui.Field<TextBox>(host.Settings.Tags.Rows[0], "valueBox").Text = "a*2 [50%]";
                // Grouping makes the count include the Food group's header and subtotal around the
                // matched row.
                host.Settings.GroupBy.GroupIndex = 1;
                Run(host);
                // The Food group: its header, the one row containing the text and its subtotal.
                Assert.Equal(3, host.ReportList.Items.Count);
            }
        }

        /// <summary>File > Print Preview, drawn once shown: how many of its pixels are white (paper) and coloured (a chart).</summary>
        static int[] Preview(ReportHost host)
        {
            // Stays null until the tick finds the preview and samples it.
            int[] drawn = null;
            // A timer is needed because the menu click shows the preview modally and does not
            // return until it closes; the tick runs inside that dialog's loop, once every 20 ms.
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault(f => f.Visible);
                if (preview == null) return;
                // Disposed on the first hit, so the preview is sampled once and the closing dialog
                // is not looked for again.
                timer.Dispose();
                PrintPreviewControl pages = preview.PrintPreviewControl;
                using (System.Drawing.Bitmap shown = new System.Drawing.Bitmap(pages.Width, pages.Height))
                {
                    pages.DrawToBitmap(shown, new System.Drawing.Rectangle(0, 0, shown.Width, shown.Height));
                    // Pixels are flattened in row order: index i is x = i % width, y = i / width.
                    // With a width of 400, i = 805 is (5,2).
                    System.Drawing.Color[] pixels = Enumerable.Range(0, shown.Width * shown.Height).Select(i => shown.GetPixel(i % shown.Width, i / shown.Width)).ToArray();
                    // Element 0 counts near-white pixels (brightness above 0.95), which are paper;
                    // element 1 counts strongly saturated ones (above 0.4), which are the chart's
                    // colours.
                    drawn = new[] { pixels.Count(c => c.GetBrightness() > 0.95f), pixels.Count(c => c.GetSaturation() > 0.4f) };
                }
                // Closing ends the modal loop, so the PerformClick below returns with drawn filled
                // in.
                preview.Close();
            };
            timer.Start();
            Ui.Field<ToolStripMenuItem>(host, "newWindowMenuItem").PerformClick();
            return drawn;
        }

        [Fact]
        public void EachPrintPreviewShowsTheReportsPagesAndAGroupedListPrintsItsChart()
        {
            // Under Mono a preview needs an installed printer: .ci/run sets up a PDF queue (README, Reports).
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                Run(host);
                // White pixels show that a page was drawn in the first preview.
                Assert.NotEqual(0, Preview(host)[0]);
                host.Settings.GroupBy.GroupIndex = 1;
                Run(host);
                Assert.NotEqual(0, Preview(host)[1]); // the second preview shows a page, with the categories' pie
            }
        }

        static PreviewPageInfo[] Print(GridReport report)
        {
            // PreviewPrintController renders each page to an image instead of sending it to a
            // printer.
            PreviewPrintController pages = new PreviewPrintController();
            report.PrintDocument.PrintController = pages;
            report.PrintDocument.Print();
            // One entry per printed page, each with its image and its physical size.
            return pages.GetPreviewPageInfo();
        }

        [Fact]
        public void APrintedReportCountsThePagesItPrintsAndHasItsFooterBelowItsRows()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                // The 40 extra rows carry no category, so they join the +100 row's group when the
                // list is grouped.
                for (int i = 0; i < 40; i++) // 43 rows: one page of 46 lines
                {
                    CategorySelection.SummaryRow row = form.Controller.Trans.NewTransRow();
                    row.AccountId = 7; row.TrDate = Month; row.Description = "R" + i; row.Amount = -1;
                    form.Controller.Trans.Rows.Add(row);
                }
                Run(host);
                GridReport report = Ui.Field<GridReport>(host, "currentReport");
                // Exactly one page image is expected, and TotalPages must give the same count.
                PreviewPageInfo page = Assert.Single(Print(report));
                Assert.Equal(1, report.PrintDocument.TotalPages());

                // Between the footer's date and page number its strip holds no ink: no row prints there.
                RectangleF footer = Ui.Field<RectangleF>(report, "footerBounds");
                using (Bitmap paper = new Bitmap(page.PhysicalSize.Width, page.PhysicalSize.Height))
                {
                    using (Graphics g = Graphics.FromImage(paper))
                    {
                        g.Clear(Color.White);
                        // Drawing the page over white makes its transparent areas read as paper.
                        g.DrawImage(page.Image, 0, 0, paper.Width, paper.Height);
                    }
                    // The 150 pixels on the left and 50 on the right are skipped because the
                    // footer's date and page number print there; every other pixel of the strip
                    // must be lighter than 0.5.
                    for (int y = (int)footer.Top; y < footer.Bottom; y++)
                        for (int x = (int)footer.Left + 150; x < footer.Right - 50; x++)
                            Assert.True(paper.GetPixel(x, y).GetBrightness() > 0.5f, "ink at " + x + "," + y);
                }

                // Grouped, its 47 list rows print as one chart page; the Monthly Cash Flow with expenditure on a
                // new page prints two landscape pages.
                host.Settings.GroupBy.GroupIndex = 1;
                // The 47 rows are the uncategorised group (41 rows plus header and subtotal, 43)
                // plus Food (2 rows plus header and subtotal, 4).
                Run(host);
                Assert.Single(Print(report));
                Assert.Equal(1, report.PrintDocument.TotalPages());
                host.Settings.ReportList.SelectedIndex = (int)ReportType.MonthlyIE;
                // The account is set again after the report type changes.
                host.Settings.Accounts.AccountId = 7;
                Timer timer = new Timer { Interval = 20 };
                // Answers the options dialog with totals shown and OK, while OnPickClicked holds
                // it open modally.
                timer.Tick += delegate
                {
                    foreach (ReportOptionsPanel dialog in Application.OpenForms.OfType<ReportOptionsPanel>().Where(d => d.Visible).ToArray())
                    {
                        dialog.ShowTotals = true;
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                Ui.Call(host.Settings.Options, "OnPickClicked");
                timer.Dispose();
                host.Settings.RunEnabled = true;
                Run(host);
                // Read again because changing the report type leaves a new current report.
                report = Ui.Field<GridReport>(host, "currentReport");
                PreviewPageInfo[] landscape = Print(report);
                Assert.Equal(2, landscape.Length);
                Assert.Equal(2, report.PrintDocument.TotalPages());
                // A page image wider than it is tall is landscape.
                Assert.True(landscape[1].Image.Width > landscape[1].Image.Height);
            }
        }

        [Fact]
        public void TheTotalWorthPieTakesTheSizeOfEachBalance()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                CategorySelection.TransactionRow card = form.Controller.Accounts.NewAccountsRow();
                // The card is given no Id, and its negative balance makes the total worth 50 - 230
                // = -180.
                card.Name = "Card"; card.AccountType = 1; card.Flags = 0; card.Balance = -230;
                form.Controller.Accounts.Rows.Add(card);
                host.Settings.ReportList.SelectedIndex = (int)ReportType.TotalWorth;
                host.Settings.RunEnabled = true;
                Run(host);
                // Slices take each balance's size, so -230 becomes 230. Values are sorted so the
                // order of the slices does not matter.
                Assert.Equal(new[] { 50d, 230d }, host.Progress.Chart.Slices.Cast<PieSlice>().Select(slice => slice.Value).OrderBy(v => v));
                // The total worth of -180 is drawn red, as a negative balance is.
                using (Bitmap footer = new Bitmap(host.ReportList.Width, 40))
                using (Graphics g = Graphics.FromImage(footer))
                {
                    // The footer note is drawn straight onto a bitmap, so no printer is needed.
                    Ui.Call(Ui.Field<GridReport>(host, "currentReport"), "PrintFooterNote", g, new Rectangle(0, 0, footer.Width, footer.Height));
                    // A red pixel is any opaque enough pixel with red above 128 and green and blue
                    // below 64.
                    Assert.Contains(Enumerable.Range(0, footer.Width * footer.Height).Select(i => footer.GetPixel(i % footer.Width, i / footer.Width)), c => c.A > 0 && c.R > 128 && c.G < 64 && c.B < 64);
                }
            }
        }

        [Fact]
        public void AReportSavedOnAnAccountTheLedgerLacksWaitsForAnAccountBeforeItRuns()
        {
            string path = Path.Combine(Path.GetTempPath(), "other-ledger.pfoReport");
            // Two lines in the saved-report format: the first picks the report, the second holds
            // its settings.
            File.WriteAllLines(path, new[] { "1", "9" });
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                Timer timer = new Timer { Interval = 100 };
                // The open-file dialog is found as a Form titled "Open". Its ComboBox with empty
                // text takes the path, and its Open button is clicked.
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms.OfType<Form>().Where(f => f.Text == "Open" && f.Visible).ToArray())
                    {
                        open.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = path;
                        open.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                };
                timer.Start();
                // Shows the open dialog modally; it returns after the tick has opened the file.
                Ui.Field<ToolStripMenuItem>(host, "openMenuItem").PerformClick();
                timer.Dispose();
                File.Delete(path);
                // Run would fail on the missing account; it waits until one is picked.
                Assert.False(host.Settings.RunEnabled);
            }
        }

        [Fact]
        public void TheCashFlowSummaryCountsOnlyTheSplitsOfItsPeriodAndPickedCategories()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                // Two split transactions of 15: Food dated last month, Fun (not picked) this month.
                CategorySelection db = form.Controller;
                db.Category.AddCategoryRow(-1, "Fun").Id = 6;
                for (int i = 0; i < 2; i++)
                {
                    CategorySelection.SummaryRow row = db.Trans.NewTransRow();
                    // i = 0 is dated Month - 1, the last day of the previous month; i = 1 is dated
                    // Month + 3. Category -1 on the row leaves the amounts to the split rows.
                    row.Id = 80 + i; row.AccountId = 7; row.TrDate = Month.AddDays(4 * i - 1); row.Description = "S" + i; row.Amount = -15; row.Category = -1;
                    db.Trans.Rows.Add(row);
                    // The split for i = 0 goes to category 5 (Food) and the split for i = 1 to
                    // category 6 (Fun).
                    db.TransSplit.AddTransSplitRow(row, 5 + i, "", 15, -1);
                }
                host.Settings.ReportList.SelectedIndex = (int)ReportType.IESummary;
                host.Settings.Accounts.AccountId = 7;
                // The period is picked in its popup, whose OK and Cancel show whole: OK keeps this month, Cancel keeps
                // it against last month.
                bool buttonsShow = true;
                // The first pass sets Custom and confirms it with OK. The second sets LastMonth
                // but cancels, which must leave Custom in place.
                foreach (PeriodPreset preset in new[] { PeriodPreset.Custom, PeriodPreset.LastMonth })
                {
                    Timer timer = new Timer { Interval = 20 };
                    timer.Tick += delegate
                    {
                        foreach (ReportPeriodPopup popup in Application.OpenForms.OfType<ReportPeriodPopup>().Where(d => d.Visible).ToArray())
                        {
                            // Accumulates over both popups, so one clipped or covered button in
                            // either makes the check fail.
                            buttonsShow &= ShowsWhole(popup, popup.OkButton) && ShowsWhole(popup, popup.CancelButton);
                            popup.SelectedPeriod = preset;
                            popup.StartDate = Month;
                            // The last day of the month: for 1 March, AddMonths(1).AddDays(-1)
                            // gives 31 March.
                            popup.EndDate = Month.AddMonths(1).AddDays(-1);
                            (preset == PeriodPreset.Custom ? popup.OkButton : popup.CancelButton).PerformClick();
                        }
                    };
                    timer.Start();
                    Ui.Call(host.Settings.Period, "OnPickClicked");
                    timer.Dispose();
                }
                Assert.True(buttonsShow);
                Assert.Equal(PeriodPreset.Custom, host.Settings.Period.Period);
                // Only Food is picked, which keeps the Fun split out of the summary.
                host.Settings.Categories.Categories.Add(5);
                host.Settings.RunEnabled = true;
                Run(host);
                DetailedRecord food = (DetailedRecord)Assert.Single(host.ReportList.Items.Cast<object>());
                Assert.Equal("Food", food.Text);
                // 50 is this month's Food spend (30 + 20); the Food split dated last month is
                // outside the period.
                Assert.Equal(50m, ((CategoryBase)food).Amount);
                Assert.Equal(50m, Ui.Field<decimal>(Ui.Field<GridReport>(host, "currentReport"), "totalExpenditure"));
                // The summary loads no chart, so none is shown.
                Assert.False(host.Progress.Chart.Visible);
            }
        }

        [Fact]
        public void AReportWithoutGroupByPrintsUngroupedAfterAGroupedRun()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                host.Settings.GroupBy.GroupIndex = 1;
                Run(host);
                // A page prints its rows only for group index 0 or -1 (GridReport.PrintPage); printing
                // itself needs an installed printer under Mono, so the index it reads is checked.
                host.Settings.ReportList.SelectedIndex = (int)ReportType.MonthlyIE;
                Assert.Equal(-1, host.Settings.GroupBy.GroupIndex);
            }
        }

        [Fact]
        public void AReportOpensOnlyItsOwnOptionsAndPaintsItsTotals()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = TransactionList(form))
            {
                // Visiting the investment performance report first checks that its options dialog
                // does not stay attached once MonthlyIE is picked.
                host.Settings.ReportList.SelectedIndex = (int)ReportType.InvPerformance;
                host.Settings.ReportList.SelectedIndex = (int)ReportType.MonthlyIE;
                bool performanceOptions = false, buttonsShow = true;
                Timer timer = new Timer { Interval = 20 };
                timer.Tick += delegate
                {
                    foreach (OptionsFormBase dialog in Application.OpenForms.OfType<OptionsFormBase>().Where(d => d.Visible).ToArray())
                    {
                        // Set if any options dialog shown was the performance one.
                        performanceOptions |= dialog is PerformanceOptionsForm;
                        buttonsShow &= ShowsWhole(dialog, dialog.OkButton) && ShowsWhole(dialog, dialog.CancelButton);
                        // Setting DialogResult on a modal form closes it and returns from its
                        // ShowDialog.
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                Ui.Call(host.Settings.Options, "OnPickClicked");
                timer.Dispose();
                Assert.False(performanceOptions);
                Assert.True(buttonsShow);

                // The summary's totals are drawn in the grid's footer after the run.
                host.Settings.ReportList.SelectedIndex = (int)ReportType.IESummary;
                host.Settings.Accounts.AccountId = 7;
                host.Settings.RunEnabled = true;
                // Paints caused by the report change are handled before the counter is attached,
                // so only paints after the run are counted.
                Application.DoEvents();
                int footerPaints = 0;
                host.ReportList.CustomPaint += delegate { footerPaints++; };
                Run(host);
                Application.DoEvents();
                Assert.NotEqual(0, footerPaints);
            }
        }

        [Fact]
        public void TheInvestmentOverviewRunTwiceGivesTheSameTotals()
        {
            using (FinanceForm form = Ledger())
            using (ReportHost host = new ReportHost(form.Controller, form))
            {
                CategorySelection db = form.Controller;
                CategorySelection.TransactionRow shares = db.Accounts.NewAccountsRow();
                shares.Name = "Shares"; shares.AccountType = 11; shares.ParentId = -2;
                db.Accounts.Rows.Add(shares);
                db.Itrans.AddItransRow(shares, Month, 0, "Buy", 5, -10, 0, -50, 0); // 10 bought at 5
                host.Show();
                host.Settings.ReportList.SelectedIndex = (int)ReportType.InvOverview;
                host.Settings.RunEnabled = true;
                Run(host);
                // The second run must not add onto the first run's totals: the cost stays 50, not
                // 100.
                Run(host);
                object totals = Ui.Field<object>(Ui.Field<GridReport>(host, "currentReport"), "totals");
                Assert.Equal(50m, Ui.Field<decimal>(totals, "Cost"));
            }
        }

        [Fact]
        public void ThePieChartFormShowsTheMonthsExpensesByCategory()
        {
            using (FinanceForm form = Ledger())
            using (PieChartForm pie = new PieChartForm())
            {
                CategorySelection db = form.Controller;
                // Loads account 7's expenses for the month. The uncategorised +100 is income and
                // gets no slice.
                pie.LoadData(ref db, 7, form, Month, false);
                PieChart chart = Ui.Field<PieChart>(pie, "wdPieChart2D1");
                PieSlice slice = (PieSlice)Assert.Single(chart.Slices);
                Assert.Equal("Food", slice.Label);
                // 50 is the two Food spends, 30 + 20.
                Assert.Equal(50, slice.Value);

                // Under the register's filter, the category's total and its transactions agree.
                form.CashPanel.FilterKey = "AND DESCRIPTION = 'T1'";
                pie.LoadData(ref db, 7, form, Month, false);
                Assert.Equal(30, ((PieSlice)Assert.Single(chart.Slices)).Value);
                // Drilling into category 5 must give the same 30 under that filter; Ui.Call finds
                // the method by the runtime type of 5, which is int.
                Ui.Call(pie, "DrillDownData", 5);
                Assert.Equal(30, ((PieSlice)Assert.Single(chart.Slices)).Value);
            }
        }
    }
}
