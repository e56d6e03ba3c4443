/*
 * Drives the cash register and the windows around it through their own menu items, buttons and
 * handlers, then checks the stored rows, balances and control states. A menu click that opens a
 * modal dialog does not return until that dialog closes, so each dialog is answered in advance:
 * Answer starts a 20 ms Windows Forms timer whose tick runs inside the dialog's own message loop.
 * The tick finds the visible dialog of the wanted type, fills it and closes it with OK. NewFile
 * gives every test a fresh file whose first cash account is already shown. Every timer made by
 * Answer goes into the static waiting list, which Dispose empties after each test.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ShadowDialogs;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    public class RegisterTests : UiTest
    {
        // Answers still waiting when a test ends are dropped, so none answers the next test's dialog.
        static readonly System.Collections.Generic.List<Timer> waiting = new System.Collections.Generic.List<Timer>();

        /// <summary>
        /// Disposes every timer still in the list before the base class disposes. A disposed timer
        /// never ticks again, so a dialog the current test never opened cannot be answered during a
        /// later test.
        /// </summary>
        public override void Dispose()
        {
            waiting.ForEach(t => t.Dispose());
            waiting.Clear();
            base.Dispose();
        }

        // The main window behind the licence check, with a new file and the given cash accounts.
        static FinanceForm NewFile(out int[] accounts, params string[] names)
        {
            // Each call builds a separate form and file, so no rows are shared between tests.
            FinanceForm form = new FinanceForm();
            form.NewFile();
            // accounts[i] holds the Id of the account named names[i], in the same order. At least
            // one name is required, because accounts[0] is read below.
            accounts = new int[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                CategorySelection.TransactionRow row = form.Controller.Accounts.NewAccountsRow();
                row.Name = names[i];
                row.AccountType = (int)AccountKind.CashFlowAccount;
                form.Controller.Accounts.AddRow(row);
                // Id is read only after AddRow has put the row into the table.
                accounts[i] = row.Id;
            }
            // Shows the first account, so form.CashPanel.TCMgr in the tests is that account's
            // register.
            form.SelectView(accounts[0]);
            return form;
        }

        // Answers the next modal dialog of type T: fill it, then close it with OK.
        static void Answer<T>(Action<T> fill) where T : Form
        {
            // Polls every 20 ms until a visible T appears, so it does not matter whether the
            // dialog opens before or after the first tick.
            Timer timer = new Timer { Interval = 20 };
            waiting.Add(timer);
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    T dialog = open as T;
                    if (dialog != null && dialog.Visible)
                    {
                        // The timer is disposed before fill runs, because fill can click something
                        // that opens another modal dialog. That dialog's message loop would keep
                        // ticking this timer, and the timer would find the same dialog again. With
                        // null fill the dialog is only confirmed.
                        timer.Dispose();
                        if (fill != null) fill(dialog);
                        // Setting DialogResult on a modal form closes it, and its ShowDialog
                        // returns OK.
                        dialog.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Enters one transaction through menuItem1's entry dialog. The answer is scheduled first
        /// because PerformClick blocks until the dialog closes. The splits are added to the
        /// dialog's Splits list before OK.
        /// </summary>
        static void Enter(RegisterControl register, string description, decimal amount, params Split[] splits)
        {
            Answer<RegisterForm>(d => { d.Description = description; d.Amount = amount; d.Splits.AddRange(splits); });
            Ui.Field<ToolStripMenuItem>(register, "menuItem1").PerformClick();
        }

        // Adds a split line through the entry dialog's own Add Split item.
        static void AddLine(RegisterForm entry, decimal amount)
        {
            // Called from inside an outer fill. The line dialog's own message loop runs this new
            // timer, so nested dialogs are answered one after another.
            Answer<SplitTransactionForm>(d => d.Amount = amount);
            Ui.Field<ToolStripMenuItem>(entry, "mnu_Add").PerformClick();
        }

        [Fact]
        public void EnteredTransactionsMoveTheBalanceAndRunningBalance()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            // After these two entries, the grid's Amount column holds the running balance: 100
            // after Salary, then 100 - 30 = 70 after Rent.
            Enter(register, "Salary", 100m);
            Enter(register, "Rent", -30m);
            Assert.Equal(2, register.Grid.Items.Count);
            Assert.Equal(70m, register.Balance);
            Assert.Equal(70m, form.Controller.Accounts.FindById(ids[0]).Balance);
            Assert.Equal(100m, ((CategoryBase)register.Grid.Items[0]).Amount);
            Assert.Equal(70m, ((CategoryBase)register.Grid.Items[1]).Amount);
        }

        [Fact]
        public void DeletingRowsSelectedBottomUpDeletesThoseRows()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            // Amounts 10, 20, 40 and 80 give a total of 150.
            Enter(register, "A", 10m);
            Enter(register, "B", 20m);
            Enter(register, "C", 40m);
            Enter(register, "D", 80m);
            register.Grid.SelectedIndex = 3;
            register.Grid.SelectedIndices.Add(1); // Ctrl+click on a row above: the selection keeps click order
            // A grid item's Quantity holds the transaction Id that Trans.FindById looks up. Here
            // lower is D's Id and upper is B's Id.
            int lower = ((CategoryBase)register.Grid.Items[3]).Quantity, upper = ((CategoryBase)register.Grid.Items[1]).Quantity;
            // The expected balance is 150 - 80 - 20 = 50.
            decimal left = 150m - form.Controller.Trans.FindById(lower).Amount - form.Controller.Trans.FindById(upper).Amount;
            // The delete confirmation is answered with OK.
            Answer<MessageDialog>(null);
            Ui.Field<ToolStripMenuItem>(register, "menuItem5").PerformClick();
            Assert.Null(form.Controller.Trans.FindById(lower));
            Assert.Null(form.Controller.Trans.FindById(upper));
            Assert.Equal(2, register.Grid.Items.Count);
            Assert.Equal(left, register.Balance);
            // This line has no assertion. The test only requires that moving up from the deleted
            // focus row does not throw.
            Ui.Call(register.Grid.List, "OnKeyDown", new KeyEventArgs(Keys.Up)); // from the deleted focus row
        }

        [Fact]
        public void CancelTakesTheClickWhileTheAmountIsRefused()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            // Set inside the tick and read after the click returns, once the dialog has closed.
            bool cancelFocused = false;
            // The test uses its own timer instead of Answer, because it must close the dialog
            // through Cancel, not by setting DialogResult to OK. This timer is not in the waiting
            // list; it disposes itself on the first visible RegisterForm it finds.
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    RegisterForm d = open as RegisterForm;
                    if (d == null || !d.Visible) continue;
                    timer.Dispose();
                    TextBox amount = Ui.Field<TextBox>(d, "message1");
                    amount.Focus();
                    // An amount that does not parse, so the Cancel button must win focus against
                    // the refused amount box.
                    amount.Text = "12abc";
                    d.CancelButton.Focus(); // as the mouse press on Cancel does
                    cancelFocused = d.CancelButton.Focused;
                    d.CancelButton.PerformClick();
                    return;
                }
            };
            timer.Start();
            Ui.Field<ToolStripMenuItem>(form.CashPanel.TCMgr, "menuItem1").PerformClick();
            Assert.True(cancelFocused);
            // Nothing is stored after Cancel.
            Assert.Empty(form.CashPanel.TCMgr.Grid.Items);
        }

        [Fact]
        public void SplitTransactionKeepsItsLinesAndShowsAsSplit()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            // The category Food is created under -1.
            CategorySelection.AccountRow food = form.Controller.Category.AddCategoryRow(-1, "Food");
            RegisterControl register = form.CashPanel.TCMgr;
            // Split lines take their category from the third argument. The line passed -2 is
            // stored with a null category, as the assertion on lines[1] checks.
            Enter(register, "Shop", -60m, new Split(-1, "Bread", food.Id, 40m), new Split(-1, "Fuel", -2, 20m));
            CategorySelection.SummaryRow row = form.Controller.Trans.FindById(((CategoryBase)register.Grid.Items[0]).Quantity);
            // A split entry keeps -1 as its own category, and the register shows it with
            // Localizer.SplitLabel.
            Assert.Equal(-1, row.Category);
            Assert.Equal(Localizer.SplitLabel, register.GetCategoryText(row));
            CategorySelection.TransSplitRow[] lines = row.GetTransSplitRows();
            Assert.Equal(2, lines.Length);
            Assert.Equal(food.Id, lines[0].Category);
            Assert.True(lines[1].IsCategoryNull());
            // The lines are stored unsigned: 40 + 20 = 60 against the entry's -60.
            Assert.Equal(60m, lines[0].Amount + lines[1].Amount);
            Assert.Equal(-60m, register.Balance);

            // Opened again for editing, the lines still add up to the amount, so OK is offered.
            bool okEnabled = false;
            register.Grid.SelectedIndex = 0;
            Answer<RegisterForm>(d => okEnabled = d.OkButton.Enabled);
            // menuItem4 opens the selected entry in a RegisterForm for editing.
            Ui.Field<ToolStripMenuItem>(register, "menuItem4").PerformClick();
            Assert.True(okEnabled);

            // Clear Splits on the saved entry deletes its lines, so the Cash Flow Summary runs.
            Answer<RegisterForm>(d => Ui.Field<Button>(d, "btnReset").PerformClick());
            Ui.Field<ToolStripMenuItem>(register, "menuItem4").PerformClick();
            Assert.Empty(row.GetTransSplitRows());
            // Once the splits are gone, the entry has no category, instead of the split marker -1.
            Assert.True(row.IsCategoryNull());
            // The Cash Flow Summary report is run in its own host window for the shown account. A
            // non-empty list means the report ran over the now plain entry.
            using (ReportHost host = new ReportHost(form.Controller, form))
            {
                host.Show();
                host.Settings.ReportList.SelectedIndex = (int)ReportType.IESummary;
                host.Settings.Accounts.AccountId = ids[0];
                host.Settings.RunEnabled = true;
                Ui.Field<Button>(host.Settings, "btnRun").PerformClick();
                Assert.NotEmpty(host.ReportList.Items);
            }
        }

        [Fact]
        public void ClearSplitsThenMatchingLinesLetTheEntryBeSaved()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            bool useTotalShown = false, okEnabled = false, clearedOk = false;
            Answer<RegisterForm>(d =>
            {
                // The 30 line below does not match 100, so the entry is out of balance.
                d.Amount = -100m;
                AddLine(d, 30m);
                Button useTotal = Ui.Field<Button>(d, "btn_Clear");
                // btn_Clear must be visible and lie fully inside the dialog's client area, not cut
                // off at its edge.
                useTotalShown = useTotal.Visible && d.ClientRectangle.Contains(useTotal.Bounds);
                Ui.Field<Button>(d, "btnReset").PerformClick();
                // Clear Splits drops the unmatched 30 line.
                clearedOk = d.OkButton.Enabled && !useTotal.Visible; // a plain entry again
                AddLine(d, 60m);
                // 60 + 40 = 100 matches the amount's size, so OK comes back on.
                AddLine(d, 40m);
                okEnabled = d.OkButton.Enabled;
            });
            Ui.Field<ToolStripMenuItem>(form.CashPanel.TCMgr, "menuItem1").PerformClick();
            Assert.True(useTotalShown);
            Assert.True(clearedOk);
            Assert.True(okEnabled);
            // Only the two matching lines are stored; the cleared 30 line is gone.
            Assert.Equal(2, form.Controller.TransSplit.Rows.Count);
        }

        [Fact]
        public void ReplaceChangesTheMatchFindNextHighlighted()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Shop A", -10m);
            Enter(register, "Shop B", -20m);
            // With no row selected, Find Next starts from the first row.
            register.Grid.SelectedIndex = -1;
            Ui.Field<ToolStripMenuItem>(register, "findMenuItem").PerformClick();
            FindReplaceForm find = Ui.Field<FindReplaceForm>(register, "findReplace");
            Ui.Field<TextBox>(find, "tbFind").Text = "Shop";
            Ui.Field<TextBox>(find, "tbReplace").Text = "Store";
            // ckField is switched off for this search.
            Ui.Field<CheckBox>(find, "ckField").Checked = false;
            Ui.Field<Button>(find, "btnNext").PerformClick();
            // Replace acts on the match that Find Next highlighted. That is the first entry, so
            // "Shop A" becomes "Store A" while "Shop B" stays.
            Ui.Field<Button>(find, "btnReplace").PerformClick();
            Assert.Equal("Store A", form.Controller.Trans.FindById(((CategoryBase)register.Grid.Items[0]).Quantity).Description);
        }

        [Fact]
        public void FindsPickButtonsAreOffWhileNoRowIsSelected()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Shop", -10m);
            // With nothing selected, btnPickF starts disabled.
            register.Grid.SelectedIndex = -1;
            Ui.Field<ToolStripMenuItem>(register, "findMenuItem").PerformClick();
            Button pick = Ui.Field<Button>(Ui.Field<FindReplaceForm>(register, "findReplace"), "btnPickF");
            Assert.False(pick.Enabled);
            // Selecting a row enables the button straight away, with no further call.
            register.Grid.SelectedIndex = 0;
            Assert.True(pick.Enabled);
            // Deleting the selected row leaves nothing to pick from.
            Answer<MessageDialog>(null);
            Ui.Field<ToolStripMenuItem>(register, "menuItem5").PerformClick();
            Assert.False(pick.Enabled);
        }

        [Fact]
        public void FilterToDateKeepsThatDaysEntriesAndItsButtonsFitTheSlideOut()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Shop", -20m);
            // The filter belongs to the cash panel and is loaded by calling its OnLoad handler
            // directly.
            FilterControl filter = Ui.Field<FilterControl>(form.CashPanel, "filterBinder");
            Ui.Call(filter, "OnLoad", EventArgs.Empty);
            // The To Date picker starts at today, the day the entry was made.
            ((ComboBox)Ui.Field<App.Drawing.ListingControl>(filter, "criteriaTable").GetControl(1, 4)).SelectedIndex = 1;
            Ui.Call(filter, "OnApplyClick", filter, EventArgs.Empty);
            // The single entry, made today, stays in the filtered register.
            Assert.Single(register.Grid.Items);
            // The buttons must fit a 130-pixel-wide slide-out: each right edge is at most 130.
            filter.Width = 130;
            Assert.True(Ui.Field<Button>(filter, "applyButton").Right <= 130 && Ui.Field<Button>(filter, "clearButton").Right <= 130);
        }

        [Fact]
        public void FilterTakesTheTypedDescriptionAndTheCategoryClickedInItsPopup()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            // Car is added first so that Food is the second row in the popup's list.
            form.Controller.Category.AddCategoryRow(-1, "Car");
            CategorySelection.AccountRow food = form.Controller.Category.AddCategoryRow(-1, "Food");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Shop A", -20m);
            Enter(register, "Shop B", -30m);
            // Only this entry gets a category, so the category criterion below can tell it apart.
            Answer<RegisterForm>(d => { d.Description = "Shop C"; d.Amount = -5m; d.CategoryId = food.Id; });
            Ui.Field<ToolStripMenuItem>(register, "menuItem1").PerformClick();
            FilterControl filter = Ui.Field<FilterControl>(form.CashPanel, "filterBinder");
            // The filter is placed in a host form, which is closed at the end.
            Form host = Ui.Host(filter);
            App.Drawing.ListingControl table = Ui.Field<App.Drawing.ListingControl>(filter, "criteriaTable");
            // A click in the Description box leaves the focus there for the typing.
            Control text = table.GetControl(2, 0);
            text.Focus();
            // The mouse-up after the click must not take focus away from the box.
            Ui.Call(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(text.Focused);
            text.Text = "Shop";
            ((ComboBox)table.GetControl(1, 0)).SelectedIndex = 2; // Contains
            // Food, the second category of the popup's headerless tree, is clicked and accepted.
            CategoryPicker2 picker = (CategoryPicker2)table.GetControl(2, 1);
            CategoryPopup popup = Ui.Field<CategoryPopup>(picker, "popup");
            popup.Show();
            App.Drawing.VirtualListBox rows = Ui.Field<CategoryTreeView>(popup, "catListCtrl1").arListBox.List;
            Rectangle second = rows.GetItemBounds(1);
            // The click lands at x = 30 on the vertical middle of item 1's bounds, which is Food.
            Ui.Call(rows, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 30, second.Y + second.Height / 2, 0));
            Ui.Field<Button>(popup, "btnAccept").PerformClick();
            ((ComboBox)table.GetControl(1, 1)).SelectedIndex = 2; // Not Equal
            Ui.Call(filter, "OnApplyClick", filter, EventArgs.Empty);
            // Description contains "Shop" matches all three entries, and Category not equal Food
            // drops Shop C, so 2 remain.
            Assert.Equal(2, register.Grid.Items.Count);
            host.Close();
        }

        [Fact]
        public void CalculatorResultOverAThousandReachesTheAmountBox()
        {
            NumericInputBox amount = new NumericInputBox();
            // The calculator is read from the amount box and shown on its own.
            CalculatorForm calculator = Ui.Field<CalculatorForm>(amount, "calculator");
            calculator.Show();
            // Keys 1, 2, 5, 0, ×, 2, = compute 1250 × 2 = 2500. m_buttonLet then sends the result
            // to the amount box.
            foreach (string key in new[] { "m_button1", "m_button2", "m_button5", "m_button0", "m_buttonMultiply", "m_button2", "m_buttonCalculate", "m_buttonLet" })
                Ui.Field<Button>(calculator, key).PerformClick();
            // The box must accept the four-digit result that the calculator wrote into it.
            Assert.True(Ui.Field<SmallInputControl>(amount, "inputBox").ValidateInput());
            Assert.Equal(2500m, amount.Value);
            // A shown result goes on into the next sum unrounded: 1 / 3 = then * 3 = gives 1.
            foreach (string key in new[] { "m_buttonClear", "m_button1", "m_buttonDivide", "m_button3", "m_buttonCalculate", "m_buttonMultiply", "m_button3", "m_buttonCalculate", "m_buttonLet" })
                Ui.Field<Button>(calculator, key).PerformClick();
            Assert.Equal(1m, amount.Value);
        }

        [Fact]
        public void TransferCreatesTheTwinAndDeletingItRemovesBoth()
        {
            int[] ids;
            // Cash is shown, and Savings is the only other account.
            FinanceForm form = NewFile(out ids, "Cash", "Savings");
            // The transfer texts come from the configuration, which is read only behind the licence.
            form.Config.TxFromBegin = "<From";
            // Only the "from" prefix is left non-empty, so the twin's description can be checked
            // by its start.
            form.Config.TxFromEnd = form.Config.TxToEnd = "";
            form.Config.TxToBegin = ">To";
            RegisterControl register = form.CashPanel.TCMgr;
            // Index 0 of the target list selects Savings, as the AccountId assertion checks. The
            // 50 is entered positive.
            Answer<TransferForm>(d => { Ui.Field<ComboBox>(d, "cbToAccount").SelectedIndex = 0; d.Description = "Move"; d.Amount = 50m; });
            Ui.Field<ToolStripMenuItem>(register, "menuItem3").PerformClick();

            CategorySelection.SummaryRow from = form.Controller.Trans.FindById(((CategoryBase)register.Grid.Items[0]).Quantity);
            // Each half's TxId holds the other half's Id, so the pair points both ways.
            CategorySelection.SummaryRow to = form.Controller.Trans.FindById(from.TxId);
            Assert.Equal(ids[1], to.AccountId);
            Assert.Equal(from.Id, to.TxId);
            // The shown account pays: -50 here and +50 in Savings.
            Assert.Equal(-50m, from.Amount);
            Assert.Equal(50m, form.Controller.Accounts.FindById(ids[1]).Balance);
            Assert.Equal(-50m, register.Balance);
            // The twin's description is TxFromBegin, a space, then the paying account's name.
            Assert.StartsWith("<From Cash", to.Description);

            register.Grid.SelectedIndex = 0;
            Answer<MessageDialog>(null);
            // Deleting the Cash half also removes the twin: no transaction rows remain and both
            // balances go back to 0.
            Ui.Field<ToolStripMenuItem>(register, "menuItem5").PerformClick();
            Assert.Empty(register.Grid.Items);
            Assert.Empty(form.Controller.Trans.Select());
            Assert.Equal(0m, register.Balance);
            Assert.Equal(0m, form.Controller.Accounts.FindById(ids[1]).Balance);
        }

        [Fact]
        public void ReconcileClearsTheTickedRowsAndDatesTheAccount()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Salary", 100m);
            Enter(register, "Rent", -30m);
            string difference = null;
            // Both answers are set up before the click. The start dialog's fill schedules the
            // reconcile dialog's answer, and the OK on the start dialog leads on to that dialog.
            Answer<ReconcileStartForm>(start =>
            {
                // 70 is the statement balance, 100 - 30 from the two entries.
                Ui.Field<NumericTextBox>(start, "endingBalanceBox").Value = 70m;
                Answer<ReconcileForm>(rec =>
                {
                    Ui.Field<Button>(rec, "selectAllPaymentsButton").PerformClick();
                    Ui.Field<Button>(rec, "selectAllDepositsButton").PerformClick();
                    difference = Ui.Field<Label>(rec, "differenceLabel").Text;
                    rec.OkButton.PerformClick();
                });
            });
            Ui.Field<ToolStripMenuItem>(register, "menuItem6").PerformClick();
            // The difference label is compared with 0 formatted by "F" in the current culture,
            // instead of with a fixed string.
            Assert.Equal((0m).ToString("F"), difference);
            foreach (CategorySelection.SummaryRow row in form.Controller.Trans)
            {
                // Every ticked row is stored with Cleared 2.
                Assert.Equal((byte)2, row.Cleared);
            }
            // The account's last reconcile date becomes today.
            Assert.Equal(DateTime.Today, form.Controller.Accounts.FindById(ids[0]).LastRecon);
        }

        [Fact]
        public void QifImportKeepsTheReconciledStatusAndUncategorisedSplitsThatOpenWithOkOn()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            // The file lives in the temp folder under a fixed name and is written fresh by each
            // run.
            string path = Path.Combine(Path.GetTempPath(), "register.qif");
            // One bank record paying 60 with cleared status X and a single split line that has an
            // empty category and -60, then a category list holding Food.
            File.WriteAllText(path, "!Type:Bank\nD12/25/2020\nT-60.00\nCX\nPShop\nS\nEBread\n$-60.00\n^\n!Type:Cat\nNFood\n^\n");
            // Mono's open dialog is a plain form: type the file name and press Open.
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    // The dialog is found by its type name instead of its type.
                    if (!open.Visible || open.GetType().Name != "DialogForm") continue;
                    timer.Dispose();
                    foreach (Control c in open.Controls) if (c is ComboBox) c.Text = path;
                    foreach (Control c in open.Controls) if (c.Text == "Open") ((Button)c).PerformClick();
                    return;
                }
            };
            timer.Start();
            RegisterControl register = form.CashPanel.TCMgr;
            // menuItem7 starts the import and opens the file dialog.
            Ui.Field<ToolStripMenuItem>(register, "menuItem7").PerformClick();

            CategorySelection.SummaryRow row = form.Controller.Trans.FindById(((CategoryBase)Assert.Single(register.Grid.Items)).Quantity);
            // The X status is imported as Cleared 2, the same value reconciling stores.
            Assert.Equal((byte)2, row.Cleared);
            // The empty split category is kept as a null category, not matched to Food.
            Assert.True(Assert.Single(row.GetTransSplitRows()).IsCategoryNull());
            Assert.Equal(-60m, register.Balance);

            // The split line is stored unsigned, as the split dialog stores a line: opened for editing, the
            // entry adds up, and its line shows its amount in the line dialog, whose amount box takes no sign.
            bool okEnabled = false;
            decimal shown = 0;
            Answer<RegisterForm>(d =>
            {
                okEnabled = d.OkButton.Enabled;
                Ui.Field<App.Drawing.ListingControl>(d, "splitList1").SelectedIndex = 0;
                // The line dialog is answered from inside the entry dialog's fill and only reports
                // the amount it shows.
                Answer<SplitTransactionForm>(line => shown = line.Amount);
                Ui.Field<ToolStripMenuItem>(d, "mnu_Edit").PerformClick();
            });
            Ui.Field<ToolStripMenuItem>(register, "menuItem4").PerformClick();
            Assert.True(okEnabled);
            Assert.Equal(60m, shown);
            Assert.Equal(60m, Assert.Single(row.GetTransSplitRows()).Amount);
        }

        [Fact]
        public void RecurringTransfersMoveTheirOwnAccountsAndAreListedWhenEnteredNow()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash", "Current", "Savings");
            // All transfer texts are emptied before the items are posted.
            form.Config.TxFromBegin = form.Config.TxFromEnd = form.Config.TxToBegin = form.Config.TxToEnd = "";
            CategorySelection.RecurDataTable recur = form.Controller.Recur;
            // A transfer of 40 from Current to Savings, due today and marked to post itself.
            recur.AddRecurRow(form.Controller.Accounts.FindById(ids[1]), DateTime.Today, "", "Save", -2, 0, 40m, ids[2], 0, "", 0, (int)RecurrenceInterval.Monthly, -1, true);
            form.CashPanel.TransShortcut.ProcessDueItems();
            // Posting must not touch the shown account: Cash stays at 0, Current goes to -40 and
            // Savings to +40.
            Assert.Equal(0m, form.Controller.Accounts.FindById(ids[0]).Balance);
            Assert.Equal(-40m, form.Controller.Accounts.FindById(ids[1]).Balance);
            Assert.Equal(40m, form.Controller.Accounts.FindById(ids[2]).Balance);

            // Entered now from the shown account's list, the transfer shows in its register.
            recur.AddRecurRow(form.Controller.Accounts.FindById(ids[0]), DateTime.Today, "", "Pay", -2, 0, 10m, ids[2], 0, "", 0, (int)RecurrenceInterval.Monthly, -1, false);
            // The views are switched away and back before item 0 of the recurring list is used.
            form.SelectView(ids[1]);
            form.SelectView(ids[0]);
            Ui.Field<App.Drawing.ListingControl>(form.CashPanel.TransShortcut, "m_vtop").SelectedIndex = 0;
            Answer<RecurringEditForm>(null);
            // btnNew_Click is called directly, and its RecurringEditForm is confirmed unchanged.
            Ui.Call(form.CashPanel.TransShortcut, "btnNew_Click", form, EventArgs.Empty);
            Assert.Single(form.CashPanel.TCMgr.Grid.Items);
            // Only the 10 paid out by the shown account appears in its register.
            Assert.Equal(-10m, form.CashPanel.TCMgr.Balance);
        }

        [Fact]
        public void RecurringItemsPostedWithNoCategoryAreFoundByTheNoCategoryFilter()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            RecurringTransactionsControl recurring = form.CashPanel.TransShortcut;
            // The item is set up with no category, due today and marked to post itself.
            Answer<RecurringEditForm>(d => { d.DescriptionText = "Gym"; d.Amount = 15m; d.DueDate = DateTime.Today; d.AutoProcess = true; });
            // menuItem2 opens the dialog for a new recurring item.
            Ui.Field<ToolStripMenuItem>(form.CashPanel.TCMgr, "menuItem2").PerformClick();
            // The first posted copy comes from the due-item run.
            recurring.ProcessDueItems();
            // Entered now as well, from the account's list.
            Ui.Field<App.Drawing.ListingControl>(recurring, "m_vtop").SelectedIndex = 0;
            Answer<RecurringEditForm>(null);
            Ui.Call(recurring, "btnNew_Click", form, EventArgs.Empty);

            FilterControl filter = Ui.Field<FilterControl>(form.CashPanel, "filterBinder");
            Ui.Call(filter, "OnLoad", EventArgs.Empty);
            ((ComboBox)Ui.Field<App.Drawing.ListingControl>(filter, "criteriaTable").GetControl(1, 1)).SelectedIndex = 1; // Category Equals (none)
            Ui.Call(filter, "OnApplyClick", filter, EventArgs.Empty);
            // Both copies, the posted one and the one entered by hand, match a search for no
            // category.
            Assert.Equal(2, form.CashPanel.TCMgr.Grid.Items.Count);
        }

        [Fact]
        public void ASplitMadeRecurringAndEnteredKeepsItsUncategorisedLineWithNone()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            CategorySelection.AccountRow food = form.Controller.Category.AddCategoryRow(-1, "Food");
            RegisterControl register = form.CashPanel.TCMgr;
            Enter(register, "Shop", -60m, new Split(-1, "Bread", food.Id, 40m), new Split(-1, "Misc", -2, 20m));
            // The split entry is selected so that menuItem2 builds the recurring item from it.
            register.Grid.SelectedIndex = 0;
            Answer<RecurringEditForm>(null);
            Ui.Field<ToolStripMenuItem>(register, "menuItem2").PerformClick();
            Ui.Field<App.Drawing.ListingControl>(form.CashPanel.TransShortcut, "m_vtop").SelectedIndex = 0;
            Answer<RecurringEditForm>(null);
            Ui.Call(form.CashPanel.TransShortcut, "btnNew_Click", form, EventArgs.Empty);
            // The entry's, the recurring item's and the entered copy's Misc lines all stay with no category.
            Assert.Equal(3, form.Controller.TransSplit.Select("CAT IS NULL").Length);
            // Each of the three copies also keeps its Bread line with Food.
            Assert.Equal(3, form.Controller.TransSplit.Select("CAT = " + food.Id).Length);
        }

        [Fact]
        public void TheOverdueReminderStaysShutOnceNothingIsOverdue()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            form.Config.ShowOverDueReminder = true;
            // A monthly item for Cash, overdue by seven days and not set to post itself.
            CategorySelection.RecurRow item = form.Controller.Recur.AddRecurRow(form.Controller.Accounts.FindById(ids[0]), DateTime.Today.AddDays(-7), "", "Phone", -2, 0, -20m, -1, 0, "", 0, (int)RecurrenceInterval.Monthly, -1, false);
            Timer reminder = Ui.Field<Timer>(Ui.Field<RecurringTransactionsControl>(form.PanelTop, "recurringList"), "timer1");
            // The view selected by -255 turns on the reminder timer while an item is overdue.
            form.SelectView(-255);
            Assert.True(reminder.Enabled);
            // The timer is stopped by hand so the next check only sees whether the view turns it
            // on again.
            reminder.Stop();
            // Moving the due date a month ahead leaves nothing overdue.
            item.DueDate = DateTime.Today.AddMonths(1);
            form.SelectView(ids[0]);
            form.SelectView(-255);
            // Coming back to the view must leave the reminder stopped.
            Assert.False(reminder.Enabled);
        }

        [Fact]
        public void TheAnalysisFitsTheViewBesideItsSlideOut()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            Control content = Ui.Field<Control>(form.CashPanel, "containerPanel");
            // summaryPanel must be exactly as wide as containerPanel.
            Assert.Equal(content.Width, Ui.Field<Control>(form.CashPanel, "summaryPanel").Width);
        }

        [Fact]
        public void TheAnalysisTabCountsTransactionsEnteredSinceTheAccountWasShown()
        {
            int[] ids;
            FinanceForm form = NewFile(out ids, "Cash");
            // The rent is entered after the account was shown.
            Enter(form.CashPanel.TCMgr, "Rent", -30m);
            Control analysis = Ui.Field<Control>(form.CashPanel, "analysisTab");
            Rectangle header = Ui.Field<Rectangle>(analysis, "rect_Tab");
            // The click lands 5 pixels inside the tab header's rectangle.
            Ui.Call(analysis, "OnClick", new MouseEventArgs(MouseButtons.Left, 1, header.X + 5, 5, 0));
            // Item 11 of chartItems must carry the rent's 30 as Value2.
            BarCharts.BarItem month = (BarCharts.BarItem)Ui.Field<System.Collections.ArrayList>(form.CashPanel, "chartItems")[11];
            Assert.Equal(30d, month.Value2);
        }

        [Fact]
        public void TheFirstBudgetItemIsAddedFromTheEmptyLedgersMenu()
        {
            FinanceForm form = new FinanceForm();
            form.NewFile();
            CategorySelection.TransactionRow food = form.Controller.Accounts.NewAccountsRow();
            food.Name = "Food";
            food.AccountType = (int)AccountKind.Budget;
            form.Controller.Accounts.AddRow(food);
            // The budget account starts with a row of 120 and no ledger items.
            form.Controller.Budget.AddBudgetRow(food, 0, 120m, 0, DateTime.Today);
            form.SelectView(food.Id);
            LedgerGrid ledger = form.BudgetPanel.LedgerView;

            // The opening handler is called directly, as when the context menu is about to open.
            Ui.Call(ledger, "bar_ContextMenuStrip_Opening", ledger, new CancelEventArgs());
            // With no item to act on, Delete is hidden and New is offered.
            Assert.False(Ui.Field<ToolStripMenuItem>(ledger, "itemDelete").Available);
            ToolStripMenuItem newItem = Ui.Field<ToolStripMenuItem>(ledger, "itemNew");
            Assert.True(newItem.Available);
            Answer<frm_NewLedgerItem>(d => { d.Description = "Bread"; d.AmountValue = -30m; });
            newItem.PerformClick();
            // The new item's -30 reaches the budget indicator as the actual amount.
            Assert.Equal(-30m, form.BudgetPanel.Indicator.Actual);
        }
    }
}
