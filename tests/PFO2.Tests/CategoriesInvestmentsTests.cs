/*
 * Drives the finance program's category manager, recurring items and investment views through
 * their own handlers and dialogs, then checks the rows, balances and drawings they leave behind.
 * Each test builds its own form with NewFile and adds accounts through AddAccount. Modal dialogs
 * are handled by WithDialog: its timer fills the first visible dialog of the wanted type and
 * closes it with OK while the handler that opened it is still blocked in the modal loop. Checks of
 * what is on the screen or in a bitmap go through HasText.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    public class CategoriesInvestmentsTests : UiTest
    {
        // The program as it starts (its licence check fails quietly) with a new, empty file.
        static FinanceForm NewFile()
        {
            var form = new FinanceForm();
            form.NewFile();
            return form;
        }

        // Runs a handler that opens a modal dialog of type T; fill sets it up before OK.
        static void WithDialog<T>(Action open, Action<T> fill) where T : Form
        {
            // This is a Windows Forms timer, so Tick runs on this thread's message loop, which the
            // modal dialog's own loop keeps pumping while open() blocks; every 50 ms it looks for
            // the dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible);
                // Ticks that come before the dialog is shown do nothing, so the timer keeps
                // polling.
                if (dialog == null) return;
                // Stopped before fill runs, so a fill that pumps messages itself, as the Dividend
                // check's DoEvents loop does, cannot reenter this handler and fill the dialog a
                // second time.
                timer.Stop();
                fill(dialog);
                // Setting DialogResult on a modal form ends its ShowDialog with OK without
                // clicking the dialog's OK button, and control returns to open().
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            // If open() returns without entering a modal loop, the timer is disposed before it can
            // tick, so fill never runs.
            open();
            timer.Dispose();
        }

        /// <summary>
        /// Returns the added row so tests can read its Id and Balance after the program has worked
        /// on it.
        /// </summary>
        static CategorySelection.TransactionRow AddAccount(CategorySelection data, string name, int type, int parent)
        {
            var account = data.Accounts.NewAccountsRow();
            account.AccountType = type;
            account.ParentId = parent;
            account.Name = name;
            data.Accounts.Rows.Add(account);
            return account;
        }

        // Text drawn in gray or black: a pixel darker than the light backgrounds and lines around it.
        static bool HasText(Bitmap image)
        {
            // Scans every pixel in row-major order: index i maps to x = i % Width and y = i /
            // Width, so on a 10-wide bitmap i = 23 is (3, 2). Only the green channel is compared
            // with 200, Any stops at the first darker pixel, and a bitmap with none returns false.
            return Enumerable.Range(0, image.Width * image.Height).Any(i => image.GetPixel(i % image.Width, i / image.Width).G < 200);
        }

        [Fact]
        public void CategoryManager_AddsACategoryAndRenamesIt()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var manager = new CategoryManagerControl();
            var host = new Form();
            host.Controls.Add(manager);
            host.Show();
            // The manager sits on a shown host form and is loaded before the picker is bound, so
            // both work on the same data before any category exists.
            manager.LoadCategories(ref data);
            var picker = new CategoryPicker2();
            picker.BindLedger(ref data);

            // OnAddClick opens CategoryEditForm modally; with no category chosen yet, the new Food
            // row is expected to get ParentId -1.
            WithDialog<CategoryEditForm>(() => Ui.Call(manager, "OnAddClick", manager, EventArgs.Empty), d => d.Name = "Food");
            CategorySelection.AccountRow row = data.Category.Cast<CategorySelection.AccountRow>().Single(r => r.Name == "Food");
            Assert.Equal(-1, row.ParentId);
            // A picker bound before the category was added lists it when it opens.
            var popup = Ui.Field<CategoryPopup>(picker, "popup");
            popup.Show();
            // Items[0] is the tree's first NodeItem and its node's Tag holds the row itself, so
            // Assert.Same checks identity, not an equal copy.
            Assert.Same(row, ((App.Drawing.NodeItem)Ui.Field<CategoryTreeView>(popup, "catListCtrl1").arListBox.Items[0]).Node.Tag);
            popup.Dispose();

            // Renaming goes through the manager's inline edit box; the text is written to the row
            // when CommitEdit runs.
            Ui.Field<TextBox>(manager, "tbEdit").Text = "Groceries";
            Ui.Call(manager, "CommitEdit");
            Assert.Equal("Groceries", row.Name);

            // Added under the chosen Groceries, promoted, then made its sub category again.
            WithDialog<CategoryEditForm>(() => Ui.Call(manager, "OnAddClick", manager, EventArgs.Empty), d => d.Name = "Bread");
            CategorySelection.AccountRow bread = data.Category.Cast<CategorySelection.AccountRow>().Single(r => r.Name == "Bread");
            var tree = Ui.Field<CategoryTreeView>(manager, "categoryTree").arListBox;
            tree.SelectByValue(bread);
            Ui.Call(manager, "OnPromoteClick", manager, EventArgs.Empty);
            Assert.Equal(-1, bread.ParentId);
            Ui.Call(manager, "OnMakeSubClick", manager, EventArgs.Empty);
            // Bread is now the second item at the top level, so making it a sub category puts it
            // under the item above it, Groceries, and its ParentId becomes Groceries' Id.
            Assert.Equal(row.Id, bread.ParentId);
            tree.SelectByValue(row);
            Ui.Call(manager, "OnMakeSubClick", manager, EventArgs.Empty); // the first one has nothing above it
            Assert.Equal(-1, row.ParentId);

            // Opened again, Shopping is added at the top and Groceries made its sub category, so
            // Groceries sorts after its own Bread.
            manager.LoadCategories(ref data);
            WithDialog<CategoryEditForm>(() => Ui.Call(manager, "OnAddClick", manager, EventArgs.Empty), d => d.Name = "Shopping");
            tree.SelectByValue(row);
            tree.MoveDown();
            Ui.Call(manager, "OnMakeSubClick", manager, EventArgs.Empty);

            // Opened again, the window lists them all, nested.
            manager.LoadCategories(ref data);
            // Single() fails unless exactly one item remains at the top, so Shopping must hold
            // Groceries in Childs, and Groceries must hold Bread one level further down.
            App.Drawing.TreeNode shopping = ((App.Drawing.NodeItem)tree.Items.Cast<object>().Single()).Node;
            Assert.Equal("Shopping", shopping.Name);
            Assert.Same(row, shopping.Childs[0].Tag);
            Assert.Same(bread, shopping.Childs[0].Childs[0].Tag);
            // Promoted from there, Bread goes up one level, to Shopping.
            tree.SelectByValue(bread);
            Ui.Call(manager, "OnPromoteClick", manager, EventArgs.Empty);
            // The expected parent is read from the Shopping node's Tag row, the level just above
            // Groceries.
            Assert.Equal(((CategorySelection.AccountRow)shopping.Tag).Id, bread.ParentId);
            host.Dispose();
        }

        [Fact]
        public void RecurringItem_CreatedDueToday_IsPostedAndItsDueDateMovesOn()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var account = AddAccount(data, "Bank", (int)AccountKind.CashFlowAccount, -1);
            RecurringTransactionsControl recurring = program.CashPanel.TransShortcut;
            // AddNewRow opens RecurringEditForm, where a 25 amount on Bank due today is entered
            // with AutoProcess set, so the next ProcessDueItems call finds it due.
            WithDialog<RecurringEditForm>(() => Ui.Call(recurring, "AddNewRow"), d =>
            {
                d.SelectedAccountName = "Bank";
                d.DescriptionText = "Rent";
                d.TypeIndex = 1;
                d.Amount = 25m;
                d.DueDate = DateTime.Today;
                d.AutoProcess = true;
            });

            recurring.ProcessDueItems();

            CategorySelection.SummaryRow posted = data.Trans.Cast<CategorySelection.SummaryRow>().Single(t => t.AccountId == account.Id);
            Assert.Equal("Rent", posted.Description);
            // The entered 25 is posted as -25, and since it is the account's only posting, Bank's
            // Balance ends at -25 as well.
            Assert.Equal(-25m, posted.Amount);
            Assert.Equal(-25m, account.Balance);
            // The one recurring row is kept and its due date moves from today to one month later;
            // only the Date part is compared, so a time of day on DueDate does not matter.
            Assert.Equal(DateTime.Today.AddMonths(1), data.Recur.Cast<CategorySelection.RecurRow>().Single().DueDate.Date);
        }

        [Fact]
        public void InvestmentBuy_UpdatesTheHoldingsValue_AndADividendKeepsItsAmount()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var shares = AddAccount(data, "Shares", (int)AccountKind.Investment, -2);
            // A price of 5 is stored for today before the buy, so the holding is valued at 5, not
            // at the purchase price of 4: 10 units × 5 = 50, as asserted below.
            data.Iprices.AddIpricesRow(shares, DateTime.Today, 5m, 0m);
            program.SelectView(shares.Id);

            object grid = Ui.Field<object>(program.InvestPanel, "transactionGrid");
            WithDialog<InvestmentTransactionForm>(() => Ui.Call(grid, "OnAddClick", grid, EventArgs.Empty), d =>
            {
                d.SetTransactionType(TransactionType.Buy);
                d.SetQuantity(10m);
                d.SetUnitPrice(4m);
            });

            // The bought quantity of 10 is stored with a negative sign in Qty.
            Assert.Equal(-10m, data.Itrans.Cast<CategorySelection.ItransRow>().Single().Qty);
            Assert.Equal(50m, shares.Balance);

            // Choosing Dividend in the open dialog shows its Amount box: its text is on the screen.
            bool amountShown = false;
            WithDialog<InvestmentTransactionForm>(() => Ui.Call(grid, "OnAddClick", grid, EventArgs.Empty), d =>
            {
                d.SetTransactionType(TransactionType.Dividend);
                Control box = Ui.Field<Control>(d, "wdGroupBoxDiv");
                // Polls up to 50 times and pumps messages before each capture, so the group box
                // can repaint after the type change; the loop stops at the first capture that
                // shows text.
                using (var screen = new Bitmap(box.Width, box.Height))
                using (Graphics g = Graphics.FromImage(screen))
                    for (int i = 0; i < 50 && !amountShown; i++)
                    {
                        Application.DoEvents();
                        // CopyFromScreen reads what is really on the display at the box's screen
                        // position, so a box that stays hidden or undrawn yields no text.
                        g.CopyFromScreen(d.PointToScreen(box.Location), Point.Empty, screen.Size);
                        amountShown = HasText(screen);
                    }
                // The amount is set after the check; WithDialog then closes the dialog with OK,
                // and 12.5 is stored as the Dividend row's TrValue.
                d.SetAmount(12.5m);
            });
            Assert.True(amountShown);
            Assert.Equal(12.5m, data.Itrans.Cast<CategorySelection.ItransRow>().Single(t => t.TrType == (int)TransactionType.Dividend).TrValue);
        }

        [Fact]
        public void InvestmentTransfer_WaitsForItsAccountThenMovesTheAmount()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var bank = AddAccount(data, "Bank", (int)AccountKind.CashFlowAccount, -1);
            program.Config.TxFromBegin = "<From";
            program.SelectView(AddAccount(data, "Shares", (int)AccountKind.Investment, -2).Id);

            object grid = Ui.Field<object>(program.InvestPanel, "transactionGrid");
            bool keptOpen = false;
            int tries = 0;
            // Polls like WithDialog, but it drives the dialog through its real OK button twice
            // instead of setting DialogResult.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                InvestmentTransactionForm d = Application.OpenForms.OfType<InvestmentTransactionForm>().FirstOrDefault(f => f.Visible);
                if (d == null) return;
                // First tick: a Transfer of 30 with no account is submitted, and the handler
                // returns without stopping the timer, so a later tick finds the dialog still open.
                if (tries++ == 0)
                {
                    d.SetTransactionType(TransactionType.Transfer);
                    d.SetAmount(30m);
                    d.OkButton.PerformClick(); // no account chosen yet
                    return;
                }
                timer.Stop();
                // A DialogResult still at None on the second tick shows that the first OK click
                // did not close the dialog.
                keptOpen = d.DialogResult == DialogResult.None;
                d.SetAccountId(bank.Id);
                d.OkButton.PerformClick();
            };
            timer.Start();
            Ui.Call(grid, "OnAddClick", grid, EventArgs.Empty);
            timer.Dispose();
            Assert.True(keptOpen);
            // The transfer is stored as -30 on the investment side and adds 30 to Bank's balance.
            Assert.Equal(-30m, data.Itrans.Cast<CategorySelection.ItransRow>().Single().TrValue);
            Assert.Equal(30m, bank.Balance);
        }

        [Fact]
        public void InvestmentsView_DrawsItsTotalsInsideTheFooter()
        {
            FinanceForm program = NewFile();
            AddAccount(program.Controller, "Shares", (int)AccountKind.Investment, -2);
            // A group with no accounts collapses the pie's legend; the next group with accounts shows it again.
            Control pie = Ui.Field<Control>(Ui.Field<object>(program.InvestItemsPanel, "summaryControl"), "pieChart");
            // An investment group with no accounts is selected first, so the pie collapses; its
            // width here is the baseline for the check below.
            program.SelectView(AddAccount(program.Controller, "Empty", (int)AccountKind.InvestmentGroup, -2).Id);
            int collapsed = pie.Width;
            PortfolioGrid holdings = program.InvestItemsPanel.Holdings;
            Ui.Call(holdings, "OnLoad", EventArgs.Empty); // as when the view is first shown
            App.Drawing.CanvasPanel footer = holdings.Grid.Footer;
            int repaints = 0;
            // Only invalidations raised after this handler is added are counted, which are those
            // caused by the next SelectView.
            footer.Invalidated += delegate { repaints++; };
            // Reading Handle also creates the footer's window, which Control.Invalidate needs
            // before it raises Invalidated.
            Assert.NotEqual(IntPtr.Zero, footer.Handle);
            program.SelectView(-2);
            Assert.NotEqual(0, repaints); // the totals of the group shown before are not left there
            Assert.True(pie.Width > collapsed);

            using (var bitmap = new Bitmap(footer.Width, footer.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // OnPaint is called directly with a Graphics on the bitmap, so the check sees what
                // the footer draws, whatever is on the screen.
                Ui.Call(footer, "OnPaint", new PaintEventArgs(g, footer.ClientRectangle));
                Assert.True(HasText(bitmap)); // the gray totals, on the footer's white
            }
        }

        [Fact]
        public void EditingAWithdrawalShowsItsAmountAndKeepsItWithdrawn()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            program.SelectView(AddAccount(data, "Shares", (int)AccountKind.Investment, -2).Id);
            TransactionGrid grid = Ui.Field<TransactionGrid>(program.InvestPanel, "transactionGrid");
            WithDialog<InvestmentTransactionForm>(() => Ui.Call(grid, "OnAddClick", grid, EventArgs.Empty), d =>
            {
                d.SetTransactionType(TransactionType.Withdrawal);
                d.SetAmount(40m);
            });
            // The single withdrawal row is selected so that OnEditClick opens the edit dialog on
            // it.
            grid.Grid.SelectedIndex = 0;
            decimal shown = 0;
            // The dialog shows the stored -40 as a positive 40, and closing the edit with OK
            // leaves the row at -40.
            WithDialog<InvestmentTransactionForm>(() => Ui.Call(grid, "OnEditClick", grid, EventArgs.Empty), d => shown = d.GetAmount());
            Assert.Equal(40m, shown);
            Assert.Equal(-40m, data.Itrans.Cast<CategorySelection.ItransRow>().Single().TrValue);
        }

        [Fact]
        public void DeletingInvestmentRowsAndQuotesSelectedBottomUpDeletesThose()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var shares = AddAccount(data, "Shares", (int)AccountKind.Investment, -2);
            program.SelectView(shares.Id);
            TransactionGrid grid = Ui.Field<TransactionGrid>(program.InvestPanel, "transactionGrid");
            foreach (decimal amount in new[] { 10m, 20m, 40m, 80m })
                WithDialog<InvestmentTransactionForm>(() => Ui.Call(grid, "OnAddClick", grid, EventArgs.Empty), d =>
                {
                    d.SetTransactionType(TransactionType.Deposit);
                    d.SetAmount(amount);
                });
            // Rows 3 and 0, holding 80 and 10, are selected in that order, bottom first; deleting
            // both must leave 20 and 40.
            grid.Grid.SelectedIndex = 3;
            grid.Grid.SelectedIndices.Add(0); // Ctrl+click on a row above: the selection keeps click order
            // The MessageDialog is closed with OK, which lets the delete go ahead.
            WithDialog<ShadowDialogs.MessageDialog>(() => Ui.Call(grid, "OnDeleteClick", grid, EventArgs.Empty), d => { });
            // DataTable.Select() returns only current rows, so rows marked deleted are not
            // counted.
            Assert.Equal(new[] { 20m, 40m }, data.Itrans.Select().Cast<CategorySelection.ItransRow>().Select(r => r.TrValue));

            foreach (decimal price in new[] { 1m, 2m, 3m })
                data.Iprices.AddIpricesRow(shares, DateTime.Today.AddDays((double)-price), price, 0m);
            var prices = new TransactionEditorForm(ref data, shares.Id, program); // newest first: 1, 2, 3
            App.Drawing.ListingControl quotes = Ui.Field<App.Drawing.ListingControl>(prices, "lbItems");
            // Index 2 and then index 0 selects prices 3 and 1, leaving price 2 as the only quote
            // after the delete.
            quotes.SelectedIndex = 2;
            quotes.SelectedIndices.Add(0);
            WithDialog<ShadowDialogs.MessageDialog>(() => Ui.Call(prices, "btnDelete_Click", prices, EventArgs.Empty), d => { });
            Assert.Equal(2m, ((CategorySelection.TransactionRecord)data.Iprices.Select().Single()).Price);
        }

        [Fact]
        public void KeysOnAnEmptyInvestmentGridSelectNothing()
        {
            FinanceForm program = NewFile();
            program.SelectView(AddAccount(program.Controller, "Shares", (int)AccountKind.Investment, -2).Id);
            App.Drawing.ListingControl grid = Ui.Field<TransactionGrid>(program.InvestPanel, "transactionGrid").Grid;
            // End and Ctrl+A are sent straight to the list's OnKeyDown while it has no rows, and
            // neither may leave an index selected.
            foreach (Keys key in new[] { Keys.End, Keys.Control | Keys.A })
                Ui.Call(grid.List, "OnKeyDown", new KeyEventArgs(key));
            Assert.Empty(grid.SelectedIndices);
        }
    }
}
