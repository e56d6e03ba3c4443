/*
 * UI tests for the main finance window. Each test builds a window with a new data file, adds
 * account rows directly to the controller's Accounts table, and then drives menus, views, tree
 * drawing and drag-and-drop. Private handlers are reached by reflection, so renaming them breaks
 * these tests without a compile error.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using App.Drawing;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    /// <summary>
    /// Each test builds its own FinanceForm, so no test shares a window or a data file with
    /// another.
    /// </summary>
    public class ShellTests : UiTest
    {
        /// <summary>A main window behind the licence check, with a new file holding one account.</summary>
        static FinanceForm NewFile(out int accountId)
        {
            FinanceForm form = new FinanceForm();
            // The file is created first because AddAccount writes into form.Controller.Accounts.
            form.NewFile();
            accountId = AddAccount(form, "Bank", -1, 1, 100m, 0);
            // The tree is loaded after the row is added so that it lists Bank. Tests that add more
            // accounts reload it themselves.
            form.SchedulePanel.LoadTree();
            return form;
        }

        /// <summary>
        /// Fills every column the tests rely on, adds the row to the Accounts table and returns the
        /// Id read after the add.
        /// </summary>
        static int AddAccount(FinanceForm form, string name, int parentId, int type, decimal balance, int flags)
        {
            CategorySelection.TransactionRow row = form.Controller.Accounts.NewAccountsRow();
            row.AccountType = type;
            row.Name = name;
            row.ParentId = parentId;
            row.Balance = balance;
            row.Flags = flags;
            row.LastTrans = System.DateTime.Today;
            form.Controller.Accounts.Rows.Add(row);
            return row.Id;
        }

        [Fact]
        public void MenuItemsCallTheirHandlers()
        {
            FinanceForm form = new FinanceForm();
            // Backup, restore and the period-end copy are offered only with a data file open.
            MethodInfo fileOpening = typeof(FinanceForm).GetMethod("mnuFile_DropDownOpening", BindingFlags.Instance | BindingFlags.NonPublic);
            // The opening handler is called directly with a null sender because no menu is dropped
            // down in the test. Enabled states are only refreshed by this call, which is why it
            // runs again after File > New.
            fileOpening.Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.False(Ui.Field<ToolStripMenuItem>(form, "mnuFilePeriodEnd").Enabled);
            Ui.Field<ToolStripMenuItem>(form, "mnuFileNew").PerformClick();
            Assert.NotNull(form.Controller);
            Assert.True(form.PanelTop.Enabled);
            Assert.False(form.CashPanel.Enabled);
            // After File > New, the schedule panel holds the same controller instance as the form.
            Assert.Same(form.Controller, Ui.Field<CategorySelection>(form.SchedulePanel, "m_pfo"));
            fileOpening.Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.True(Ui.Field<ToolStripMenuItem>(form, "mnuFileBackup").Enabled);

            // Switching views enables the chosen view's panel and disables the home panel.
            Ui.Field<ToolStripMenuItem>(form, "mnuViewAssets").PerformClick();
            Assert.True(form.InvestItemsPanel.Enabled);
            Assert.False(form.PanelTop.Enabled);
        }

        [Fact]
        public void ChoosingAnAccountInTheTreeShowsItsView()
        {
            int id;
            FinanceForm form = NewFile(out id);
            // The tree rows here are Accounts, Bank and Investments, so Bank's value is found at
            // row 1. Selecting it also switches to the cash view and records the id in the config.
            Assert.Equal(1, form.SchedulePanel.Tree.SelectByValue(id));
            Assert.True(form.CashPanel.Enabled);
            Assert.False(form.PanelTop.Enabled);
            Assert.Equal(id, form.Config.DataActiveAccountID);
        }

        [Fact]
        public void HomeViewTotalsTheTopLevelAccountsAndSets()
        {
            int id;
            FinanceForm form = NewFile(out id);
            int set = AddAccount(form, "Shares", -2, 10, 0m, 0);
            AddAccount(form, "Fund", set, 11, 50m, 0);
            AddAccount(form, "Closed", -1, 1, 7m, 1);
            // Bank 100 and Fund 50 inside the Shares set are counted, while Closed with flags 1 is
            // left out. That gives two list rows and a total of 100 + 50 = 150.
            form.PanelTop.RefreshView();

            ListView list = Ui.Field<ListView>(form.PanelTop, "summaryList");
            Assert.Equal(2, list.Items.Count);
            Assert.Equal("Bank", list.Items[0].Text);
            Assert.Equal(50m.ToString("N"), list.Items[1].SubItems[1].Text);
            Assert.Equal(150m.ToString("N"), Ui.Field<DropDownPanel>(form.PanelTop, "summaryPanel").Value);
        }

        [Fact]
        public void FileNewWithHomeListingARecurringItemDropsTheOldLedgersRows()
        {
            int id;
            FinanceForm form = NewFile(out id);
            // The recurring row belongs to Bank and is due ten days from today.
            form.Controller.Recur.AddRecurRow(form.Controller.Accounts.FindById(id), DateTime.Today.AddDays(10), "", "Phone", -2, 0, -20m, -1, 0, "", 0, (int)RecurrenceInterval.Monthly, -1, false);
            // The account view is shown before -255, and the recurring list read afterwards holds
            // this one row.
            form.SelectView(id);
            form.SelectView(-255);
            ListingControl home = Ui.Field<ListingControl>(Ui.Field<RecurringTransactionsControl>(form.PanelTop, "recurringList"), "m_vtop");
            Assert.Single(home.Items);
            // File > New; the save dialog for the unnamed file is cancelled.
            Timer cancel = new Timer { Interval = 20 };
            cancel.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open.Visible && open.GetType().Name == "DialogForm") { cancel.Dispose(); open.Close(); return; }
            };
            cancel.Start();
            Ui.Field<ToolStripMenuItem>(form, "mnuFileNew").PerformClick();
            // Stops the timer in case no dialog was shown.
            cancel.Dispose();
            Assert.Empty(home.Items); // the old ledger's row, painted, ended the program
        }

        [Fact]
        public void TreeTotalOfAnAccountCountsItsOwnBalanceAndItsSubAccounts()
        {
            int id;
            FinanceForm form = NewFile(out id);
            int sub = AddAccount(form, "Sub", id, 1, 20m, 0);
            form.SchedulePanel.LoadTree(); // rows: Accounts, Bank, Investments
            Ui.Host(form.SchedulePanel); // columns have their place once shown
            // Paints row 1 (Bank) into a 240 by 18 bitmap through the tree's private draw handler.
            Func<Bitmap> drawBank = () =>
            {
                Bitmap row = new Bitmap(240, 18);
                using (Graphics g = Graphics.FromImage(row))
                    Ui.Call(form.SchedulePanel, "m_tree_DrawItem", form.SchedulePanel.Tree, new DrawItemEventArgs(g, form.Font, new Rectangle(0, 0, 240, 18), 1, DrawItemState.None));
                return row;
            };
            // Bank shows 100 + 20 from Sub = 120.
            Bitmap withSub = drawBank();
            // The same 120.00 held by Bank alone draws the same row.
            form.Controller.Accounts.FindById(id).Balance = 120m;
            form.Controller.Accounts.FindById(sub).Balance = 0m;
            Bitmap alone = drawBank();
            // Every pixel must match, so the drawn total for Bank with Sub equals that for Bank
            // holding 120 alone.
            for (int x = 0; x < 240; x++)
                for (int y = 0; y < 18; y++)
                    Assert.Equal(alone.GetPixel(x, y), withSub.GetPixel(x, y));
        }

        [Fact]
        public void DraggingAnAccountOntoAGroupMovesItThere()
        {
            int id;
            FinanceForm form = NewFile(out id);
            // Type 0 at the top level. It appears as row 2 of the reloaded tree.
            int group = AddAccount(form, "Group", -1, 0, 0m, 0);
            AccountTreeControl panel = form.SchedulePanel;
            panel.LoadTree(); // rows: Accounts, Bank, Group, Investments
            // Shown on its own, so the pointer can be over its rows.
            panel.Parent.Controls.Remove(panel);
            Form window = new Form();
            window.Controls.Add(panel);
            window.Show();
            TreeListView tree = panel.Tree;
            tree.SelectByValue(id);
            // Runs ListingControl's private FireColumnDragEnd on the tree before the drag starts.
            typeof(ListingControl).GetMethod("FireColumnDragEnd", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, null);
            // Places the cursor and the drag event at the same screen point, 5 pixels into the
            // given row. For row 2 that is y = 2 × ListItemHeight + 5.
            Func<int, DragEventArgs> over = row =>
            {
                Point screen = tree.List.PointToScreen(new Point(30, row * tree.ListItemHeight + 5));
                Cursor.Position = screen;
                DragEventArgs e = new DragEventArgs(new DataObject(1), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
                typeof(Control).GetMethod("OnDragOver", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree.List, new object[] { e });
                return e;
            };

            Assert.Equal(DragDropEffects.None, over(3).Effect); // a bank account never goes to the investments
            DragEventArgs onGroup = over(2);
            Assert.Equal(DragDropEffects.Move, onGroup.Effect);
            // The drop reuses the event whose effect was Move over Group.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree.List, new object[] { onGroup });
            // The drop sets Bank's parent to the group's id.
            Assert.Equal(group, form.Controller.Accounts.FindById(id).ParentId);
        }
    }
}
