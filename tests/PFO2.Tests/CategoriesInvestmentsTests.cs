using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    public class CategoriesInvestmentsTests
    {
        // The program as it starts (its licence check fails quietly) with a new, empty file.
        static FinanceForm NewFile()
        {
            var form = new FinanceForm();
            form.NewFile();
            return form;
        }

        static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        // Runs a handler that opens a modal dialog of type T; fill sets it up before OK.
        static void WithDialog<T>(Action open, Action<T> fill) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                fill(dialog);
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            open();
            timer.Dispose();
        }

        static CategorySelection.TransactionRow AddAccount(CategorySelection data, string name, int type, int parent)
        {
            var account = data.Accounts.NewAccountsRow();
            account.AccountType = type;
            account.ParentId = parent;
            account.Name = name;
            data.Accounts.Rows.Add(account);
            return account;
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
            manager.LoadCategories(ref data);
            var picker = new CategoryPicker2();
            picker.BindLedger(ref data);

            WithDialog<CategoryEditForm>(() => Call(manager, "OnAddClick", null, EventArgs.Empty), d => d.Name = "Food");
            CategorySelection.AccountRow row = data.Category.Cast<CategorySelection.AccountRow>().Single(r => r.Name == "Food");
            Assert.Equal(-1, row.ParentId);
            // A picker bound before the category was added lists it when it opens.
            var popup = (CategoryPopup)Field(picker, "popup");
            popup.Show();
            Assert.Same(row, ((CategoryTreeView)Field(popup, "catListCtrl1")).arListBox.Root.Childs[0].Tag);
            popup.Dispose();

            ((TextBox)Field(manager, "tbEdit")).Text = "Groceries";
            Call(manager, "CommitEdit");
            Assert.Equal("Groceries", row.Name);

            // Added under the chosen Groceries, promoted, then made its sub category again.
            WithDialog<CategoryEditForm>(() => Call(manager, "OnAddClick", null, EventArgs.Empty), d => d.Name = "Bread");
            CategorySelection.AccountRow bread = data.Category.Cast<CategorySelection.AccountRow>().Single(r => r.Name == "Bread");
            var tree = (App.Drawing.TreeListView)Field(Field(manager, "categoryTree"), "listBox1");
            tree.SelectByValue(bread);
            Call(manager, "OnPromoteClick", null, EventArgs.Empty);
            Assert.Equal(-1, bread.ParentId);
            Call(manager, "OnMakeSubClick", null, EventArgs.Empty);
            Assert.Equal(row.Id, bread.ParentId);
            tree.SelectByValue(row);
            Call(manager, "OnMakeSubClick", null, EventArgs.Empty); // the first one has nothing above it
            Assert.Equal(-1, row.ParentId);
            host.Dispose();
        }

        [Fact]
        public void RecurringItem_CreatedDueToday_IsPostedAndItsDueDateMovesOn()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var account = AddAccount(data, "Bank", (int)AccountKind.CashFlowAccount, -1);
            RecurringTransactionsControl recurring = program.CashPanel.TransShortcut;
            WithDialog<RecurringEditForm>(() => Call(recurring, "AddNewRow"), d =>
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
            Assert.Equal(-25m, posted.Amount);
            Assert.Equal(-25m, account.Balance);
            Assert.Equal(DateTime.Today.AddMonths(1), data.Recur.Cast<CategorySelection.RecurRow>().Single().DueDate.Date);
        }

        [Fact]
        public void InvestmentBuy_UpdatesTheHoldingsValue()
        {
            FinanceForm program = NewFile();
            CategorySelection data = program.Controller;
            var shares = AddAccount(data, "Shares", (int)AccountKind.Investment, -2);
            data.Iprices.AddIpricesRow(shares, DateTime.Today, 5m, 0m);
            program.SelectView(shares.Id);

            object grid = Field(program.InvestPanel, "transactionGrid");
            WithDialog<InvestmentTransactionForm>(() => Call(grid, "OnAddClick", null, EventArgs.Empty), d =>
            {
                d.SetTransactionType(TransactionType.Buy);
                d.SetQuantity(10m);
                d.SetUnitPrice(4m);
            });

            Assert.Equal(-10m, data.Itrans.Cast<CategorySelection.ItransRow>().Single().Qty);
            Assert.Equal(50m, shares.Balance);
        }
    }
}
