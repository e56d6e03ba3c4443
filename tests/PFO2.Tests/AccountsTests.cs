using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
	public class AccountsTests : UiTest
	{
		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T ?? Find<T>(c);
				if (found != null) return found;
			}
			return null;
		}

		// Adds an account at the top of the account side through the tree's Add dialog, as the
		// new-portfolio wizard does; type is the dialog's index (0 group, 1 account, 2 budget).
		static int AddAccount(FinanceForm form, string name, int type, decimal amount)
		{
			EventHandler fill = null;
			fill = delegate
			{
				AddAccountForm dialog = Application.OpenForms.OfType<AddAccountForm>().FirstOrDefault();
				if (dialog == null || !dialog.Visible) return;
				Application.Idle -= fill;
				Find<TextBox>(dialog).Text = name;
				Find<ComboBox>(dialog).SelectedIndex = type;
				Find<ShadowDialogs.NumericTextBox>(dialog).Value = amount;
				((Button)dialog.AcceptButton).PerformClick();
			};
			Application.DoEvents(); // windows closed before are gone, so none stands as the dialog's owner
			Application.Idle += fill;
			form.SchedulePanel.AddAccount(true);
			Application.Idle -= fill;
			return ((CategorySelection.TransactionRow)form.Controller.Accounts.Select("NAME = '" + name + "'")[0]).Id;
		}

		static FinanceForm NewLedger()
		{
			FinanceForm form = new FinanceForm();
			form.NewFile();
			return form;
		}

		[Fact]
		public void AddedAccountIsListedInTheTreeAndTheAccountsView()
		{
			FinanceForm form = NewLedger();
			int id = AddAccount(form, "Current", 1, 50m);

			Assert.NotNull(form.SchedulePanel.Tree.FindNodeByValue(form.SchedulePanel.Tree.Root, id));
			form.SelectView(-1);
			App.Drawing.ListingControl grid = Find<AccountListControl>(form.NetWorthPanel).AccountGrid;
			Assert.Equal("Current", grid.Items.Cast<App.Drawing.ItemBase>().Single().Text);
		}

		[Fact]
		public void AddAccountCancelTakesTheClickWhileTheAmountIsRefused()
		{
			FinanceForm form = NewLedger();
			bool cancelFocused = false;
			EventHandler fill = null;
			fill = delegate
			{
				AddAccountForm dialog = Application.OpenForms.OfType<AddAccountForm>().FirstOrDefault();
				if (dialog == null || !dialog.Visible) return;
				Application.Idle -= fill;
				ShadowDialogs.NumericTextBox amount = Find<ShadowDialogs.NumericTextBox>(dialog);
				amount.Focus();
				amount.Text = "12abc";
				Button cancel = (Button)dialog.CancelButton;
				cancel.Focus(); // as the mouse press on Cancel does
				cancelFocused = cancel.Focused;
				cancel.PerformClick();
			};
			Application.DoEvents(); // windows closed before are gone, so none stands as the dialog's owner
			Application.Idle += fill;
			form.SchedulePanel.AddAccount(true);
			Application.Idle -= fill;
			Assert.True(cancelFocused);
			Assert.Equal(0, form.Controller.Accounts.Count);
		}

		[Fact]
		public void EditingTheNameInTheDetailsRenamesTheAccount()
		{
			FinanceForm form = NewLedger();
			int id = AddAccount(form, "Bank", 0, 0m);
			form.SelectView(id);

			AccountDetailControl details = Find<AccountDetailControl>(form.NetWorthPanel);
			TextBox name = Find<TextBox>(details);
			Assert.NotEqual(IntPtr.Zero, name.Handle); // bindings write back from created boxes
			name.Text = "Savings";
			details.ValidateChildren();

			Assert.Equal("Savings", form.Controller.Accounts.FindById(id).Name);
			Assert.Equal("SAVINGS", Find<DropDownPanel>(form.NetWorthPanel).Title);
		}

		[Fact]
		public void BudgetGoalShowsOnTheIndicator()
		{
			FinanceForm form = NewLedger();
			AddAccount(form, "Current", 1, 0m);
			int id = AddAccount(form, "Food", 2, 120m);
			AddAccount(form, "Rent", 2, 500m); // budgets have no category yet
			form.SelectView(id);

			Assert.Equal(120m, form.BudgetPanel.Indicator.Budget);
			Assert.Equal(0m, form.BudgetPanel.Indicator.Actual);
			BudgetDetailControl details = Find<BudgetDetailControl>(form.BudgetPanel);
			Assert.Equal("Food", details.Controls["tbName"].Text);
			Assert.Equal("120.00", details.Controls["ntGoal"].Text);
		}

		[Fact]
		public void NarrowingTheBudgetViewLeavesItsEmptyListsAValidScrollRange()
		{
			FinanceForm form = NewLedger();
			AddAccount(form, "Food", 2, 120m); // shown once added
			// The budget's recurring list, shown on its own (the main window stops in OnLoad behind the
			// licence check, and the list's view wants the main window), 9 px high as the budget view leaves it.
			App.Drawing.ListingControl grid = Ui.Field<App.Drawing.ListingControl>(form.BudgetPanel.RecurringView, "m_vtop");
			Ui.Host(grid);
			grid.Height += 9 - grid.List.Height;
			App.Drawing.VirtualListBox list = grid.List;
			list.Refresh(); // it takes its scroll size as it paints
			grid.Width = 200; // the horizontal bar now takes more than the list's 9 px
			Assert.InRange(0, list.VerticalScroll.Minimum, list.VerticalScroll.Maximum);
		}

		[Fact]
		public void EndingTheBudgetPeriodStartsTheNextOneTodayUnlessCancelled()
		{
			FinanceForm form = NewLedger();
			int id = AddAccount(form, "Food", 2, 120m);
			CategorySelection.BudgetRow budget = form.Controller.Accounts.FindById(id).GetBudgetRows()[0];
			budget.StartDate = DateTime.Today.AddMonths(-2);
			AddAccount(form, "Rent", 2, 500m); // shown now; Food's start shows when it is chosen again
			Assert.NotEqual(IntPtr.Zero, Find<BudgetDetailControl>(form.BudgetPanel).Controls["dtpStart"].Handle);
			form.SelectView(id);

			DialogResult answer = DialogResult.Cancel;
			EventHandler confirm = null;
			confirm = delegate
			{
				Form dialog = Application.OpenForms.OfType<ShadowDialogs.MessageDialog>().FirstOrDefault();
				if (dialog == null || !dialog.Visible) return;
				Application.Idle -= confirm;
				dialog.DialogResult = answer;
			};
			MethodInfo endPeriod = typeof(AccountDetailPanel).GetMethod("OnClosePeriodClick", BindingFlags.NonPublic | BindingFlags.Instance);
			Application.Idle += confirm;
			endPeriod.Invoke(form.BudgetPanel, new object[] { null, EventArgs.Empty });
			Assert.Equal(DateTime.Today.AddMonths(-2), budget.StartDate.Date);

			answer = DialogResult.OK;
			Application.Idle += confirm;
			endPeriod.Invoke(form.BudgetPanel, new object[] { null, EventArgs.Empty });
			Assert.Equal(DateTime.Today, budget.StartDate.Date);
			Assert.Equal("Period Opening Balance", form.Controller.Trans.Cast<CategorySelection.SummaryRow>().Single(t => t.AccountId == id).Description);
		}

		[Fact]
		public void HiddenAccountIsLeftOutOfTheGroupTotal()
		{
			FinanceForm form = NewLedger();
			int id = AddAccount(form, "Current", 1, 40m);
			form.SelectView(-1);
			AccountListControl list = Find<AccountListControl>(form.NetWorthPanel);
			Assert.Equal(40m, list.Total);

			Control hidden = list.AccountGrid.GetControl(list.AccountGrid.Columns.FindIndexByText("Hidden"), 0);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hidden, new object[] { EventArgs.Empty });

			Assert.Equal(1, form.Controller.Accounts.FindById(id).Flags);
			Assert.Equal(0m, list.Total);
		}

		[Fact]
		public void PickerSelectsTheGivenAccount()
		{
			FinanceForm form = NewLedger();
			int id = AddAccount(form, "Current", 1, 0m);

			AccountPickerForm picker = new AccountPickerForm(form.Controller, id, false);
			Assert.Equal(id, picker.GetSelectedId());
			Assert.Equal("Current", picker.GetSelectedName());
		}
	}
}
