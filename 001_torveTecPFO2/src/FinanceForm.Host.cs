using System;
using System.Windows.Forms;
using ShadowDialogs;

namespace torveTec.PFO2
{
	/// <summary>
	/// Members the panels and dialogs call on the main form: messages and the view refresh.
	/// </summary>
	public partial class FinanceForm
	{
		/// <summary>
		/// Shows a message; a fatal one is titled as an application error and says PFO will exit.
		/// </summary>
		internal void ShowMessage(string m, bool fatal)
		{
			using (MessageDialog dlg = new MessageDialog())
				dlg.Show(fatal ? m + MSG_APPERR2 : m, fatal ? MSG_APPERR : Application.ProductName, MessageButtons.OK, fatal ? MessageIcon.Sad : MessageIcon.Info);
		}

		/// <summary>
		/// Asks whether to go on with what the message describes; OK means go on.
		/// </summary>
		internal DialogResult AskConfirmation(string m, string title)
		{
			using (MessageDialog dlg = new MessageDialog())
				return dlg.Show(m + MSG_PROMPT2, title, MessageButtons.OKCancel, MessageIcon.Question);
		}

		/// <summary>
		/// Refills the account tree and shows the current view again; a view whose account is gone
		/// (a restored backup may lack it) falls back to the home view, and the panels let go of its
		/// rows as when a ledger is loaded.
		/// </summary>
		internal void RefreshView()
		{
			if (_Controller == null)
				return;
			int view = curr_selection;
			curr_selection = -999;
			_panel_schedule.LoadTree();
			if (view >= 0 && _Controller.Accounts.FindById(view) == null)
			{
				view = -255;
				CashPanel.TCMgr.Bind(ref _Controller);
				BudgetPanel.LedgerView.LoadLedger(ref _Controller);
				InvestPanel.SubscribeLedger();
				InvestPanel.BalanceView.Grid.ClearItems();
				NetWorthPanel.ShowAccount(-1);
				InvestItemsPanel.ShowSet(-2);
			}
			SelectView(view);
		}

		private void mnuToolsPasswords_Click(object sender, EventArgs e)
		{
			Document.ChangePassword();
		}

		private void mnuToolsCategories_Click(object sender, EventArgs e)
		{
			_panel_schedule.OpenCategoriesWindow();
		}
	}
}
