/*
 * Shows one account's transactions in an owner-drawn grid and lets the user add, edit, delete,
 * sort, reconcile, import from QIF and turn rows into transfers, writing each change straight into
 * the shared ledger data set. Bind must run first to create the date-sorted DataView over the
 * ledger's transaction table, and Attach must supply the LedgerControl whose filter strings, icons
 * and transaction shortcut are used by ShowAccount, painting and the menus. ShowAccount filters
 * the view, LoadRows turns each visible row into a grid node built from the row's Id, and
 * UpdateRunningBalances stores a cumulative total on each node for the balance column. Account
 * totals live both in the account row and in the Balance property, which repaints the footer;
 * edits recompute them, while adds, deletes and transfers shift them by the amount involved. Every
 * cell is painted from the ledger row behind its node, reusing one pair of brushes and one
 * StringFormat whose settings change from column to column.
 */
namespace torveTec.PFO2 {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DataView = System.Data.DataView;
	using DataRowView = System.Data.DataRowView;
	using System.Data.OleDb;
	using System.Data;
	using App.Drawing;
	using Ledger = torveTec.PFO2.CategorySelection;
	using ColumnDefinition = App.Drawing.ColumnHeaderButton;
	using ActivationEventArgs = App.Drawing.IndexEventArgs;
	using GridEventArgs = App.Drawing.TargetMouseEventArgs;
	using AccountNode = torveTec.PFO2.CategoryBase;
	using CategoryGroup = torveTec.PFO2.SortItem;
	using DateComparer = torveTec.PFO2.SortItemComparer;
	using RecurringEditDialog = torveTec.PFO2.ReconcileForm;
	using RecurringTransactionDialog = torveTec.PFO2.TransferForm;
	using Microsoft.Win32;
	using System.IO;
	using Config = System.Configuration;
	using System.Drawing.Drawing2D;

	public partial class RegisterControl : System.Windows.Forms.UserControl {
		/// <summary>
		/// Holds one split line read from a QIF record until AddPendingSplits turns it into a split
		/// row; TransactionId is the parent transaction row's Id.
		/// </summary>
		private struct PendingEntry {
			internal int TransactionId;
			internal int CategoryId;
			internal string Memo;
			internal decimal Amount;
		}

		/// <summary>
		/// Orders CategoryGroup items by their Text with the culture-aware string comparison; both
		/// arguments are cast with "as" and then used directly.
		/// </summary>
		public class TransactionComparer : IComparer {
			int IComparer.Compare(object x, object y) {
				CategoryGroup first = x as CategoryGroup;
				CategoryGroup second = y as CategoryGroup;
				return first.Text.CompareTo(second.Text);
			}
		}

		/// <summary>
		/// Shared ledger data set; every read and write in this control goes through it, so Bind
		/// must set it before any other member runs.
		/// </summary>
		Ledger ledger;
		/// <summary>
		/// View over the ledger's transaction table; its RowFilter picks the shown account and its
		/// Sort sets the grid order that LoadRows follows.
		/// </summary>
		DataView transactionView;
		/// <summary>
		/// Total shown in the footer by OnGridPaint; write it through Balance so that the footer
		/// repaints.
		/// </summary>
		decimal accountBalance;
		LedgerControl ledgerControl;
		int accountId;
		/// <summary>
		/// Index into Grid.Columns of the column that sets the order; 1 is the date column,
		/// matching the TRDATE sort that Bind gives the view.
		/// </summary>
		int sortColumn;
		System.Windows.Forms.ToolTip toolTip;
		DetailPopup detailPopup;
		/// <summary>
		/// Header lines added to qifLines at the start of each import.
		/// </summary>
		string[] qifHeaders = new string[] {"!Type:Invst", "!Type:Oth A", "!Type:Oth L",
									   "!Type:Cat", "!Type:CCard", "!Type:Class",
									   "!Type:Memorized", "!Option:AutoSwitch"};
		System.Collections.ArrayList qifLines = new ArrayList();
		StringFormat format;
		SolidBrush foreBrush;
		SolidBrush backBrush;
		System.ComponentModel.IContainer components;
		private ColumnDefinition markerColumn;
		private ColumnDefinition dateColumn;
		private ColumnDefinition numberColumn;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private ColumnDefinition descriptionColumn;
		private ColumnDefinition categoryColumn;
		private ColumnDefinition decreaseColumn;
		private ColumnDefinition increaseColumn;
		private ColumnDefinition statusColumn;
		private ColumnDefinition balanceColumn;
		private System.Windows.Forms.ToolStripMenuItem menuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuItem3;
		private ToolStripMenuItem menuItem4, menuItem5;
		private ToolStripSeparator menuSeparator;
		private ToolStripMenuItem menuItem6;
		private ToolStripMenuItem menuItem7;
		private ToolStripMenuItem menuItem8;

		#region Properties

		internal Ledger CurrentLedger {
			get { return ledger; }
			set { ledger = value; }
		}

		internal int AccountId {
			get { return accountId; }
			set { accountId = value; }
		}
		/// <summary>
		/// Assigning the property, rather than the field, forces the footer to redraw the new
		/// total.
		/// </summary>
		internal decimal Balance {
			get { return accountBalance; }
			set {
				accountBalance = value;

				Grid.Footer.Refresh();
			}
		}

		#endregion

		/// <summary>
		/// The user-paint and double-buffer styles keep the owner-drawn grid from flickering while
		/// rows are repainted one by one.
		/// </summary>
		public RegisterControl() {
			sortColumn = 1;
			toolTip = new ToolTip();

			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// The handlers below wire the grid's painting, header tooltip, sort clicks, footer
			// painting, row activation and keyboard shortcuts to this control.
			Grid.ColumnItemPaint += new PaintItemHandler(OnDrawRow);
			Grid.HeaderColumnEvent += new RowEventHandler(OnRowClick);
			Grid.ColumnClick += new RowSelectHandler(OnColumnClick);
			Grid.CustomPaint += new PaintEventHandler(OnGridPaint);
			Grid.ListItemSelected += new RowChangeHandler(OnRowActivated);
			Grid.List.KeyDown += new KeyEventHandler(OnGridKeyDown);

			// Starts with the date column highlighted, in step with sortColumn.
			Grid.ColMouseOver = sortColumn;

			detailPopup = new DetailPopup(this);
		}

		#region Events

		/// <summary>
		/// Clicking a header makes that column the sort column and re-sorts at once.
		/// </summary>
		void OnColumnClick(object sender, ActivationEventArgs e) {
			sortColumn = e.Index;
			ApplySort();
		}

		/// <summary>
		/// Delta carries the row index under the mouse; a null target or -1 means the pointer is
		/// not over a cell, so the tooltip is hidden. The column titled "?" shows the row's note;
		/// any other column shows the cell text only when it is too wide.
		/// </summary>
		void OnRowClick(object sender, GridEventArgs e) {
			if (e.Target == null || e.Delta == -1) {
				toolTip.Hide(this);
				return;
			}

			if (e.Target.Text.Equals("?")) {
				ShowNoteTip(e.Target, e.Delta);
				return;
			}

			ShowCellTip(e.Target, e.Delta);
		}

		/// <summary>
		/// Index -1 means the activation was not on a row, so the edit dialog is not opened.
		/// </summary>
		void OnRowActivated(object sender, ActivationEventArgs e) {
			if (e.Index != -1) {
				EditTransaction();
			}
		}

		/// <summary>
		/// Delete removes the selected rows only when something is selected; Ctrl+A selects every
		/// row. Both mark the key as handled so the list does not act on it too.
		/// </summary>
		void OnGridKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete && Grid.SelectedIndices.Count > 0) {
				DeleteSelected();
				e.Handled = true;
			}
			if (e.KeyCode == Keys.A && e.Control) {
				Grid.SelectAll();
				e.Handled = true;
			}
		}

		/// <summary>
		/// A disabled register hides the detail popup so it does not float over a control the user
		/// cannot use.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);

			if (!Enabled) {
				detailPopup.Visible = false;
			}
		}

		#endregion

		/// <summary>
		/// Stores the LedgerControl that ShowAccount, DrawNoteMarker and OnRecurringClick read; it
		/// must be set before any of them runs.
		/// </summary>
		internal void Attach(ref Ledger data, LedgerControl control) {
			ledgerControl = control;
		}

		/// <summary>
		/// Resets the sort to the date column and rebuilds the view, disposing the old one, so a
		/// new ledger never shows rows through a view of the old table.
		/// </summary>
		internal void Bind(ref Ledger data) {
			ledger = data;
			sortColumn = 1;
			Grid.ClearItems();

			if (transactionView != null) {
				transactionView.Dispose();
			}

			transactionView = new DataView(ledger.Trans, "", "TRDATE", DataViewRowState.CurrentRows);
		}

		/// <summary>
		/// The row filter is the three LedgerControl strings joined by spaces, so they must
		/// together form a valid DataView expression. After loading, the grid scrolls to the last
		/// row, which under the default TRDATE sort is the latest entry.
		/// </summary>
		internal void ShowAccount(int id) {
			AccountId = id;

			transactionView.RowFilter = string.Format("{0} {1} {2}", ledgerControl.AccountFilter, ledgerControl.FilterKey, ledgerControl.FilterValue);
			LoadRows();
			UpdateBalance();

			Grid.ScrollToItem(Grid.Items.Count - 1, true);
		}

		/// <summary>
		/// Grid nodes are rebuilt in the view's current order, and running balances are recomputed
		/// because they depend on that order.
		/// </summary>
		void LoadRows() {
			Grid.ClearItems();

			CategorySelection.SummaryRow row;
			AccountNode node;
			foreach (DataRowView dataRow in transactionView) {
				row = dataRow.Row as CategorySelection.SummaryRow;
				node = new AccountNode(row.Id);

				Grid.Items.Add(node);
			}

			UpdateRunningBalances();
		}

		/// <summary>
		/// Lets other parts of the program re-sort after they change the ledger.
		/// </summary>
		internal void RefreshSort() {
			ApplySort();
		}

		// Update ACCOUNT total balance
		void UpdateBalance() {
			UpdateBalance(AccountId);
		}

		// Update ACCOUNT total balance
		internal void UpdateBalance(int id) {
			// Budget accounts have no summed balance here: the budget panel of the main form
			// selects the account instead, and nothing is summed or stored.
			CategorySelection.TransactionRow account = ledger.Accounts.FindById(id);

			if (account.AccountType == (int)AccountKind.Budget) {
				((FinanceForm)TopLevelControl).BudgetPanel.SelectRow(id);
				return;
			}

			// Sums every current row with this account id, not only those passing the register's
			// filter, so the total ignores any search filter.
			decimal sum = 0;
			string expr = string.Format("AC_ID = {0}", id);
			DataView dataView = new DataView(ledger.Trans, expr, "", DataViewRowState.CurrentRows);
			CategorySelection.SummaryRow dataRow;

			foreach (DataRowView dr in dataView) {
				dataRow = dr.Row as CategorySelection.SummaryRow;
				sum += dataRow.Amount;
			}

			dataView.Dispose();

			CategorySelection.TransactionRow accountRow = GetAccount(id);

			// Writes only when the sum differs, so an unchanged account row is not edited.
			if (accountRow.Balance != sum) {
				accountRow.Balance = sum;
			}

			// The footer total changes only when the recomputed account is the one on screen;
			// another account, such as a transfer partner, only gets its row updated.
			if (id == AccountId) {
				Balance = sum;
			}
		}

		// Update each transaction REalTIME balance
		void UpdateRunningBalances() {
			// Adds amounts in grid order from zero, so each node holds the total of all rows above
			// it plus itself; for amounts 100, -30 and 20 the nodes get 100, 70 and 90. Re-sorting
			// changes these values.
			decimal balance = 0;
			CategorySelection.SummaryRow dataRow;

			foreach (AccountNode node in Grid.Items) {
				dataRow = ledger.Trans.FindById(node.Quantity);
				balance += dataRow.Amount;
				node.Amount = balance;
			}
		}

		/// <summary>
		/// CategoryId -2 opens the dialog with no category chosen, the same code used elsewhere for
		/// a null category.
		/// </summary>
		void AddTransaction() {
			RegisterForm edt = new RegisterForm((FinanceForm)TopLevelControl, ref ledger);
			edt.Text = string.Format("New {0}", edt.Text);
			edt.CategoryId = -2;

			// The new row comes from the view, is filled by CopyFromDialog and committed by
			// EndEdit before SaveSplits and UpdateCategory, so those steps work on the committed
			// row and its Id. The balance is then shifted by the new amount instead of being
			// recomputed.
			if (edt.ShowDialog() == DialogResult.OK) {
				DataRowView n = transactionView.AddNew();
				CategorySelection.SummaryRow dataRow = n.Row as CategorySelection.SummaryRow;
				CopyFromDialog(dataRow, edt);
				n.EndEdit();
				SaveSplits(dataRow, edt);
				UpdateCategory(dataRow, edt);
				Grid.Items.Add(new AccountNode(dataRow.Id));
				// The dialog amount is positive. Kind 0 keeps it as an increase; any other
				// value makes it a decrease. CopyFromDialog uses the same rule.
				AddToBalance(edt.Kind == 0 ? edt.Amount : -edt.Amount);

				// Records today as the account's last transaction date before the grid is
				// re-sorted.
				TouchAccount();

				ApplySort();
			}
		}

		// Edit da transaction
		void EditTransaction() {
			// Uses the first selected row; the callers only reach here with a row selected or
			// activated.
			RegisterForm edt = new RegisterForm((FinanceForm)TopLevelControl, ref ledger);
			edt.Text = string.Format("Edit {0}", edt.Text);

			AccountNode node = Grid.Items[(int)Grid.SelectedIndices[0]] as AccountNode;
			CategorySelection.SummaryRow dataRow = ledger.Trans.FindById(node.Quantity);

			edt.TransactionId = dataRow.Id;
			edt.EntryDate = dataRow.TrDate;
			edt.AccountName = dataRow.Reference;
			edt.Description = dataRow.Description;
			edt.Amount = dataRow.Amount;
			edt.Number = dataRow.Note;
			edt.ColorIndex = dataRow.Flags;
			edt.ClearStatus = dataRow.Cleared;
			edt.CategoryId = dataRow.IsCategoryNull() ? -2 : dataRow.Category;

			// A full recompute is used after an edit because the old amount is not kept, so the
			// balance cannot simply be shifted by the change.
			if (edt.ShowDialog() == DialogResult.OK) {
				CopyFromDialog(dataRow, edt);
				SaveSplits(dataRow, edt);
				UpdateCategory(dataRow, edt);
				UpdateBalance();
				ApplySort();

				// Transfer Transaction
				if (dataRow.TxId != -1) {
					CategorySelection.SummaryRow secondTransRow = ledger.Trans.FindById(dataRow.TxId);

					if (secondTransRow != null) {
						secondTransRow.Amount = -dataRow.Amount;
						secondTransRow.EndEdit();

						UpdateBalance(secondTransRow.AccountId);
					}
				}

				// When the row is linked to an investment entry, that entry takes the new date from
				// the dialog and both of its amount fields are set to the negated row amount.
				if (!dataRow.IsItxIdNull()) {
					CategorySelection.ItransRow scheduleRow = ledger.Itrans.FindById(dataRow.ItxId);

					if (scheduleRow != null) {
						scheduleRow.TrDate = edt.EntryDate;
						decimal remaining = -dataRow.Amount;
						scheduleRow.Amount = remaining;
						scheduleRow.TrValue = remaining;
					}
				}
			}
		}

		/// <summary>
		/// Kind 0 keeps the positive dialog amount, any other value stores it negated, so 25 with a
		/// non-zero Kind becomes -25. The account is always the one on screen.
		/// </summary>
		void CopyFromDialog(CategorySelection.SummaryRow row, RegisterForm dialog) {
			row.AccountId = AccountId;
			row.TrDate = dialog.EntryDate;
			row.Reference = dialog.AccountName;
			row.Description = dialog.Description;
			row.Amount = dialog.Kind == 0 ? dialog.Amount : -dialog.Amount;
			row.Note = dialog.Number;
			row.Flags = dialog.ColorIndex;
			row.Cleared = dialog.ClearStatus;
			row.EndEdit();
		}

		/// <summary>
		/// Splits take priority over the chosen category: m, the dialog's split count minus its
		/// SortOrder, above zero marks the row as split with category -1. A row that was split and
		/// has m equal to zero loses its category; otherwise -2 clears the category and any other
		/// value is stored.
		/// </summary>
		void UpdateCategory(CategorySelection.SummaryRow row, RegisterForm dialog) {
			int m = dialog.Splits.Count - dialog.SortOrder;
			if (!row.IsCategoryNull() && row.Category == -1 && m == 0) {
				row.SetCategoryNull();
			} else if (m > 0) {
				// If splits are added, "Split" the "Category" :)
				row.Category = -1;
			} else if (dialog.CategoryId == -2) {
				row.SetCategoryNull();
			} else {
				row.Category = dialog.CategoryId;
			}
			row.EndEdit();
		}

		/// <summary>
		/// Each split line from the dialog is added, updated or deleted according to its LineId and
		/// Cleared flag; a split category of -2 is stored as a null category.
		/// </summary>
		void SaveSplits(CategorySelection.SummaryRow row, RegisterForm dialog) {
			CategorySelection.TransSplitRow newSplit;
			CategorySelection.TransSplitRow existing;

			foreach (Split split in dialog.Splits) {
				// New!
				if (split.LineId == -1) {
					// Not Deleted! Valid to Save
					if (!split.Cleared) {
						// The new split points at the transaction through TrId, so the parent row
						// must already have its Id.
						newSplit = ledger.TransSplit.NewTransSplitRow();
						newSplit.TrId = row.Id;
						newSplit.Note = split.Memo;
						newSplit.Amount = split.Amount;
						if (split.AccountId == -2) {
							newSplit.SetCategoryNull();
						} else {
							newSplit.Category = split.AccountId;
						}

						ledger.TransSplit.Rows.Add(newSplit);
					}
				}
				// Not New!
				else {
					// Existing split rows are looked up by LineId; deleting marks the row as
					// deleted in the data set rather than removing it from the table at once.
					existing = ledger.TransSplit.FindById(split.LineId);

					// Deleted!
					if (split.Cleared) {
						existing.Delete();
					} else {
						existing.Note = split.Memo;
						if (split.AccountId == -2) {
							existing.SetCategoryNull();
						} else {
							existing.Category = split.AccountId;
						}

						existing.Amount = split.Amount;
						existing.EndEdit();
					}
				}
			}
		}

		// Delete da Transaction
		internal void DeleteSelected() {
			// Deletes every selected row after one confirmation, showing progress with one step
			// per row.
			string recordDel = string.Format("{0}\\n", Localizer.Bold(Localizer.Italic(Localizer.DeleteTransactionCaption)));
			if (((FinanceForm)TopLevelControl).AskConfirmation(recordDel, "") == DialogResult.OK) {
				decimal sum = 0;

				((FinanceForm)TopLevelControl).SetProgressStatus("Deleting transactions ...", true, true);

				((FinanceForm)TopLevelControl).ProgressBar.Maximum = Grid.SelectedIndices.Count;

				// Sorting the indices and walking them backwards means removing a grid item never
				// shifts an index still waiting; with selection 2, 5 and 7 the order is 7, 5, 2.
				Grid.SelectedIndices.Sort();
				for (int i = Grid.SelectedIndices.Count - 1; i >= 0; i--) {
					int n = (int)Grid.SelectedIndices[i];

					AccountNode node = Grid.Items[n] as AccountNode;

					CategorySelection.SummaryRow dataRow = ledger.Trans.FindById(node.Quantity);

					// Transfer Transaction
					if (dataRow.TxId != -1) {
						CategorySelection.SummaryRow secondTransRow = ledger.Trans.FindById(dataRow.TxId);

						if (secondTransRow != null) {
							int secondAccountId = secondTransRow.AccountId;

							// update non-current account balance
							AddToBalance(-secondTransRow.Amount, secondAccountId);

							secondTransRow.Delete();
						}
					}

					// A linked investment entry is deleted together with the transaction.
					if (!dataRow.IsItxIdNull()) {
						CategorySelection.ItransRow scheduleRow = ledger.Itrans.FindById(dataRow.ItxId);

						if (scheduleRow != null) {
							scheduleRow.Delete();
						}
					}

					// Collects the negated amounts so the current account is adjusted once, after
					// the loop: deleting rows of -20 and +50 gives sum -30.
					sum -= dataRow.Amount;

					dataRow.Delete();

					Grid.Items.Remove(node);
					Grid.SelectedIndices.RemoveAt(i);

					((FinanceForm)TopLevelControl).ProgressBar.PerformStep();
				}
				// The focus row may be among the deleted ones: no row keeps the focus, and the emptied
				// selection is announced, so the find window's pick buttons follow it.
				Grid.SelectedIndex = -1;

				// Running balances are recomputed because each remaining node's total depended on
				// the removed rows.
				UpdateRunningBalances();

				AddToBalance(sum);
			}

			((FinanceForm)TopLevelControl).ClearProgress();
			Grid.List.Refresh();
		}

		#region Event Handles
		/// <summary>
		/// Edit and delete items appear only with a selection, and the recurring item reads "Make
		/// Recurring" or "New Recurring" accordingly.
		/// </summary>
		void OnContextMenuOpening(object sender, CancelEventArgs e) {
			int c = Grid.SelectedIndices.Count;

			menuItem4.Visible = c > 0;
			menuItem5.Visible = c > 0;

			menuItem2.Text = string.Format("{0} Recurring", c > 0 ? "Make" : "New");
		}

		void OnNewClick(object sender, EventArgs e) {
			AddTransaction();
		}

		void OnEditClick(object sender, EventArgs e) {
			EditTransaction();
		}

		void OnDeleteClick(object sender, EventArgs e) {
			DeleteSelected();
		}

		void OnMakeRecurringClick(object sender, EventArgs e) {
			CreateRecurring();
		}

		/// <summary>
		/// Passes -1 as the transaction id when nothing is selected.
		/// </summary>
		void OnRecurringClick(object sender, EventArgs e) {
			int transactionId = -1;

			if (Grid.SelectedIndices.Count > 0) {
				AccountNode node = Grid.Items[(int)Grid.SelectedIndices[0]] as AccountNode;
				transactionId = node.Quantity;
			}

			ledgerControl.TransShortcut.OpenTransactionDialog(AccountId, transactionId);
		}

		void OnReconcileClick(object sender, EventArgs e) {
			Reconcile();
		}

		void OnImportClick(object sender, EventArgs e) {
			ImportQif();
		}

		/// <summary>
		/// Shows the first selected row, or row 0 without a selection, and then toggles the popup,
		/// so a second click hides it.
		/// </summary>
		void OnDetailsClick(object sender, EventArgs e) {
			detailPopup.Owner = (FinanceForm)TopLevelControl;

			if (Grid.SelectedIndices.Count > 0) {
				detailPopup.ShowRow((int)Grid.SelectedIndices[0]);
			} else {
				detailPopup.ShowRow(0);
			}

			detailPopup.Visible = !detailPopup.Visible;
		}
		#endregion

		CategorySelection.TransactionRow GetCurrentAccount() {
			return ledger.Accounts.FindById(AccountId);
		}

		CategorySelection.TransactionRow GetAccount(int id) {
			return ledger.Accounts.FindById(id);
		}

		/// <summary>
		/// Returns an empty string for an unknown account id, so transfer texts still build.
		/// </summary>
		string GetAccountName(int id) {
			string s = "";
			CategorySelection.TransactionRow account = ledger.Accounts.FindById(id);

			if (account != null) {
				s = account.Name;
			}

			return s;
		}

		// Update ACCOUNT modified time
		void TouchAccount() {
			TouchAccount(AccountId);
		}

		// Update ACCOUNT modified time
		internal void TouchAccount(int id) {
			// Stores only the date part of today.
			GetAccount(id).LastTrans = DateTime.Today;
		}

		// Update ACCOUNT total balance, yeah :o
		void AddToBalance(decimal amount) {
			AddToBalance(amount, AccountId);
		}

		// Update ACCOUNT total balance, yeah :o
		internal void AddToBalance(decimal amount, int id) {
			// The account row always changes; the footer total follows only for the account on
			// screen, as in UpdateBalance.
			CategorySelection.TransactionRow account = GetAccount(id);
			account.Balance = account.Balance + amount;

			if (id == AccountId) {
				Balance = Balance + amount;
			}
		}

		/// <summary>
		/// Scans every node and keeps the last match; if none matches, -1 is passed on to
		/// ScrollToItem.
		/// </summary>
		void SelectTransaction(int transactionId) {
			int j = -1;

			for (int i = 0; i < Grid.Items.Count; i++) {
				AccountNode node = Grid.Items[i] as AccountNode;

				if (node.Quantity == transactionId) {
					j = i;
				}
			}

			Grid.ScrollToItem(j, true);
		}

		//sorting

		int FindRowIndex(int transactionId) {
			// -1 stands for "nothing selected" and returns at once; otherwise the first matching
			// index is returned, or -1 if none matches.
			if (transactionId == -1) {
				return -1;
			}

			int index = -1;

			for (int i = 0; i < transactionView.Count; i++) {
				AccountNode node = Grid.Items[i] as AccountNode;

				if (node.Quantity == transactionId) {
					index = i;
					break;
				}
			}

			return index;
		}

		/// <summary>
		/// Hidden columns are not sorted. The selected transaction is remembered by id, not by
		/// index, because sorting moves it, and the grid then scrolls to its new place, or to the
		/// last row when nothing was selected.
		/// </summary>
		void ApplySort() {
			ColumnDefinition column = Grid.Columns[sortColumn];

			if (column.IsVisible) {
				int selectedId = -1;
				if (Grid.SelectedIndices.Count > 0) {
					int k = (int)Grid.SelectedIndices[0];
					AccountNode node = Grid.Items[k] as AccountNode;
					selectedId = node.Quantity;
				}
				// The category column shows text built from other tables, so it cannot be a
				// DataView sort and is sorted in memory instead.
				if (column.Equals(categoryColumn)) {
					SortByCategory();
				} else {
					// Every other column's Title doubles as the view's sort expression, such as
					// "TRDATE" or "AMOUNT DESC", so renaming a title changes the sort.
					string sort = column.Title;
					transactionView.Sort = sort;
					LoadRows();
				}

				if (selectedId == -1) {
					Grid.ScrollToItem(Grid.Items.Count - 1, true);
					return;
				}

				Grid.ScrollToItem(FindRowIndex(selectedId), true);
			}
		}

		/// <summary>
		/// Builds one (category text, id) pair per grid node, sorts the pairs with the comparer,
		/// and rebuilds the nodes from each pair's Order value; the view's own sort is left
		/// unchanged.
		/// </summary>
		void SortByCategory() {
			ArrayList items = new ArrayList();
			CategorySelection.SummaryRow row;
			string categoryText;

			foreach (AccountNode node in Grid.Items) {
				row = ledger.Trans.FindById(node.Quantity);
				categoryText = GetCategoryText(row);
				items.Add(new CategoryGroup(categoryText, row.Id));
			}

			items.Sort(new DateComparer());

			Grid.ClearItems();
			AccountNode newNode;
			foreach (CategoryGroup group in items) {
				newNode = new AccountNode(group.Order);
				Grid.Items.Add(newNode);
			}

			UpdateRunningBalances();

			Grid.Refresh();
		}

		// Each time Item get clicked...
		void ShowCellTip(ColumnDefinition column, int rowIndex) {
			// The tooltip appears only when the cell's text is wider than the column width minus a
			// 2-pixel margin; columns with empty titles or titles not listed below return without
			// changing the tooltip.
			string s = "";
			SizeF stringSize;
			int col = column.Width;
			string columnName = column.Title;
			if (columnName == null || columnName.Length == 0) {
				return;
			}

			AccountNode node = Grid.Items[rowIndex] as AccountNode;
			CategorySelection.SummaryRow dRow = ledger.Trans.FindById(node.Quantity);

			switch (column.Title) {
				case "TRDATE":
					s = dRow.TrDate.ToShortDateString();
					break;
				case "REF":
					s = dRow.Reference;
					break;
				case "DESCRIPTION":
					s = dRow.Description;
					break;
				case "CAT":
					s = GetCategoryText(dRow);
					break;
				// The decrease column shows a negative amount without its sign, so -12.5 shows as
				// "12.50", and shows 0.00 for zero or positive amounts; the increase column below
				// does the opposite.
				case "AMOUNT DESC":
					if (dRow.Amount >= 0) {
						s = "0.00";
						break;
					}

					decimal a1 = Math.Abs(dRow.Amount);
					s = a1.ToString("F");
					break;
				case "AMOUNT":
					if (dRow.Amount <= 0) {
						s = "0.00";
						break;
					}

					s = dRow.Amount.ToString("F");
					break;
				default:
					return;
			}

			// Text is measured with the list's own font and window so the width matches what is
			// painted.
			using (Graphics g = Graphics.FromHwnd(Grid.List.Handle)) {
				stringSize = g.MeasureString(s, Grid.List.Font);
			}

			if (stringSize.Width + 2 > col) {
				// The tip is placed at the top-left of the cell and disappears after 1500
				// milliseconds.
				Rectangle r = Grid.CalculateColumnRect(Grid.Columns.IndexOf(column), Grid.List.GetItemBounds(rowIndex));
				toolTip.Show(s, Grid.List, r.X, r.Y, 1500);
				return;
			}

			toolTip.Hide(this);
		}

		/// <summary>
		/// Empty notes show nothing. A note that would run past the right edge of the first
		/// screen's working area is moved left so it ends at that edge: at screen x 1800, a
		/// 300-pixel note and a 1920-pixel-wide area, it starts at screen x 1620, converted back to
		/// client coordinates.
		/// </summary>
		void ShowNoteTip(ColumnDefinition column, int rowIndex) {
			AccountNode node = Grid.Items[rowIndex] as AccountNode;
			CategorySelection.SummaryRow row = ledger.Trans.FindById(node.Quantity);
			string note = row.Note;

			if (note == "") {
				return;
			}

			Rectangle r = Grid.CalculateColumnRect(Grid.Columns.IndexOf(column), Grid.List.GetItemBounds(rowIndex));
			SizeF stringSize;

			using (Graphics g = Graphics.FromHwnd(Grid.List.Handle)) {
				stringSize = g.MeasureString(note, Grid.List.Font);
			}

			Screen[] sc = Screen.AllScreens;
			int workingAreaWidth = sc[0].WorkingArea.Width;
			Point rl = this.PointToScreen(new Point(r.X, r.Y));

			if (rl.X + (int)stringSize.Width > workingAreaWidth) {
				r.X = this.PointToClient(new Point((int)(workingAreaWidth - stringSize.Width), rl.Y)).X;
			}

			toolTip.Show(note, Grid.List, r.X, r.Y, 1500);
		}

		/// <summary>
		/// The start dialog opens with the sum of reconciled rows as its statement balance; the
		/// value it returns becomes the opening balance of the reconcile dialog, and its
		/// ReconciledBalance becomes the statement balance.
		/// </summary>
		void Reconcile() {
			ReconcileStartForm startDialog = new ReconcileStartForm();
			CategorySelection.TransactionRow dRow = GetCurrentAccount();

			startDialog.LastReconciledText = dRow.IsLastReconNull() ? "" : dRow.LastRecon.ToLongDateString();
			startDialog.StatementBalance = GetClearedTotal();

			if (startDialog.ShowDialog() == DialogResult.OK) {
				RecurringEditDialog rec = new RecurringEditDialog(ref ledger, AccountId);
				rec.Text = string.Format("{0} {1}", rec.Text, dRow.Name);

				rec.StatementDate = startDialog.StatementDate;
				rec.StatementBalance = startDialog.ReconciledBalance;
				rec.OpeningBalance = startDialog.StatementBalance;

				// Only a confirmed reconciliation stamps today as the account's last reconcile
				// date.
				if (rec.ShowDialog() == DialogResult.OK) {
					dRow.LastRecon = DateTime.Today;
					Grid.Refresh();
				}
			}
		}

		/// <summary>
		/// Adds up only this account's rows with status 2, the status an "X" from QIF also gives.
		/// </summary>
		decimal GetClearedTotal() {
			decimal sum = 0;

			string expr = string.Format("AC_ID = {0} AND CLR = {1}", AccountId, 2);
			DataView dataView = new DataView(ledger.Trans, expr, "", DataViewRowState.CurrentRows);
			CategorySelection.SummaryRow dataRow;

			foreach (DataRowView dr in dataView) {
				dataRow = dr.Row as CategorySelection.SummaryRow;
				sum += dataRow.Amount;
			}

			dataView.Dispose();

			return sum;
		}

		/// <summary>
		/// The progress bar's maximum is the number of QIF records, counted by their "^" terminator
		/// lines, so that one step can be taken per record.
		/// </summary>
		void ImportQif() {
			OpenFileDialog seekQIFDialog = new OpenFileDialog();

			seekQIFDialog.Filter = "QIF Transaction files (*.qif)|*.qif";
			if (seekQIFDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			((FinanceForm)TopLevelControl).SetProgressStatus("Importing QIF transactions ...", true, true);
			((FinanceForm)TopLevelControl).ProgressBar.Maximum = GetLinesCount(seekQIFDialog.FileName);
			((FinanceForm)TopLevelControl).Refresh();
			// Set QIF file header(s)

			qifLines.AddRange(qifHeaders);

			ImportQifFile(seekQIFDialog.FileName);

			// Importing adds rows straight to the ledger table, so the grid is re-sorted, which
			// reloads it, and the total recomputed afterwards.
			ApplySort();

			UpdateBalance();

			((FinanceForm)TopLevelControl).ClearProgress();
		}

		/// <summary>
		/// Builds one transaction from the lines of one QIF record, read by their first letter;
		/// letters not handled here are ignored. Split lines are only collected in pendingSplits,
		/// which AddPendingSplits later turns into split rows.
		/// </summary>
		void ParseQifRecord(ArrayList lines, ArrayList pendingSplits) {
			string s, line;

			CategorySelection.SummaryRow dRow1;

			dRow1 = ledger.Trans.NewTransRow();
			dRow1.AccountId = AccountId;

			for (int i = 0; i < lines.Count; i++) {
				line = lines[i].ToString();

				char v = line[0];
				s = line.Substring(1);
				switch (v) {
					case 'O': continue;
					case 'Q': continue;
					case 'R': continue;
					// A date that cannot be parsed becomes today, as ParseQifDate decides.
					case 'D': dRow1.TrDate = ParseQifDate(s); break;
					case 'C':
						// "X" (reconciled) sets status 2 (shown as •) and anything else sets 1
						// (shown as †).
						if (s.StartsWith("X")) {
							dRow1.Cleared = (byte)2;
						} else {
							dRow1.Cleared = (byte)1;
						}
						break;
					// The check number, payee and memo are cut to 10, 40 and 256 characters.
					case 'N': dRow1.Reference = s.Substring(0, Math.Min(s.Length, 10)); break;
					case 'P': dRow1.Description = s.Substring(0, Math.Min(s.Length, 40)); break;
					case 'M': dRow1.Note = s.Substring(0, Math.Min(s.Length, 256)); break;
					// FindCategoryId's -2 result means no category, so it is stored as null.
					case 'L':
						dRow1.Category = ((FinanceForm)TopLevelControl).FindCategoryId(s);

						if (dRow1.Category == -2) {
							dRow1.SetCategoryNull();
						}
						break;
					// An S line marks the transaction as split (category -1) and is read together
					// with the next two lines: the first has its leading letter dropped and
					// becomes the memo, and the second sets the amount only if it starts with "$".
					case 'S':
						dRow1.Category = -1;

						// A split line with no category is stored as a null category (-2).
						PendingEntry splitData = new PendingEntry { CategoryId = -2 };

						splitData.TransactionId = dRow1.Id;

						if (s.Length > 0) {
							splitData.CategoryId = ((FinanceForm)TopLevelControl).FindCategoryId(s);
						}

						s = lines[++i].ToString();
						if (s.Length > 0) {
							splitData.Memo = s.Substring(1);
						}

						s = lines[++i].ToString();
						if (s.StartsWith("$")) {
							splitData.Amount = ParseAmount(s.Substring(1));
						}

						pendingSplits.Add(splitData);
						break;
					// T lines hold the transaction amount, parsed with the current culture.
					case 'T': string o = s;
						dRow1.Amount = ParseAmount(o);
						break;
				}
			}

			// The row is committed and added only after every line of the record is read.
			dRow1.EndEdit();

			ledger.Trans.AddRow(dRow1);
		}

		void AddPendingSplits(ArrayList entries) {
			for (int a = 0; a < entries.Count; a++) {
				PendingEntry splitData = (PendingEntry)entries[a];

				CategorySelection.TransSplitRow sr = ledger.TransSplit.NewTransSplitRow();

				sr.Category = splitData.CategoryId;
				// A category of -2 from the import is stored as a null category.
				if (sr.Category == -2) {
					sr.SetCategoryNull();
				}
				sr.TrId = splitData.TransactionId;
				sr.Note = splitData.Memo;
				// Unsigned, as the split dialog stores a line: the parent's sign says spent or received.
				sr.Amount = Math.Abs(splitData.Amount);

				sr.EndEdit();

				ledger.TransSplit.Rows.Add(sr);
			}
		}

		/// <summary>
		/// Counts lines starting with "^", the QIF record terminator; the file is read once here
		/// and again by the import.
		/// </summary>
		int GetLinesCount(string path) {
			int count = 0;
			string s;
			using (StreamReader reader = new StreamReader(path)) {
				while ((s = reader.ReadLine()) != null) {
					if (s.StartsWith("^")) {
						count++;
					}
				}
			}

			return count;
		}

		/// <summary>
		/// Text containing a space or an apostrophe is split on "/" and "'" and rearranged as the
		/// second, first and third parts with two digits each, so "12/ 5'03" gives "05/12/03". The
		/// result is parsed with the current culture, and any failure gives today's date.
		/// </summary>
		DateTime ParseQifDate(string text) {
			DateTime date;
			string s = text;
			string v = text;

			if (v.IndexOfAny(new char[] { ' ', '\'' }) != -1) {
				string[] x = text.Split(new char[] { '/', '\'' });
				s = String.Format("{0:00}/{1:00}/{2:00}", Convert.ToInt32(x[1]), Convert.ToInt32(x[0]), Convert.ToInt32(x[2]));
			}

			try {
				date = DateTime.Parse(s);
			} catch {
				date = DateTime.Today;
			}

			return date;
		}

		/// <summary>
		/// Parses with the current culture's number rules, so "1,234.56" under en-US gives 1234.56;
		/// text that fails to parse gives 0.
		/// </summary>
		decimal ParseAmount(string text) {
			double a = 0;
			Double.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out a);
			return (decimal)a;
		}

		#region DrawItem Painting

		// Back & Fores & SELECTED
		SolidBrush ForeBrush {
			// Created on first use and reused for every cell; painting code changes its Color
			// instead of making new brushes. Assigning null disposes it, and the next read creates
			// a new one.
			get {
				if (foreBrush == null) {
					foreBrush = new SolidBrush(Grid.ForeColor);
				}
				return foreBrush;
			}
			set {
				if (value == null && foreBrush != null) {
					foreBrush.Dispose();
					foreBrush = value;
				}
			}
		}

		/// <summary>
		/// Same lazy reuse as ForeBrush; its Color is switched between row background and flag
		/// color during painting.
		/// </summary>
		SolidBrush BackBrush {
			get {
				if (backBrush == null) {
					backBrush = new SolidBrush(Color.Black);
				}
				return backBrush;
			}
			set {
				if (value == null && backBrush != null) {
					backBrush.Dispose();
					backBrush = value;
				}
			}
		}

		// Column text DRAWING Manipulation
		StringFormat stringFormat {
			// One shared format, centered vertically, without wrapping and with an ellipsis for
			// long text; its Alignment is changed for each column, so every drawing step must set
			// the alignment it needs.
			get {
				if (format == null) {
					format = new StringFormat();

					format.LineAlignment = StringAlignment.Center;
					format.Alignment = StringAlignment.Near;
					format.Trimming = StringTrimming.EllipsisCharacter;
					format.FormatFlags = StringFormatFlags.NoWrap;
				}

				return format;
			}
			set { format = value; }
		}

		/// <summary>
		/// Draws one grid row from the ledger row behind its node. Column positions 0 to 8 are
		/// fixed here: markers, date, number, description, category, decrease, increase, status and
		/// running balance.
		/// </summary>
		void OnDrawRow(object sender, DrawItemEventArgs e) {
			if (e.Index == -1) {
				return;
			}

			AccountNode node = grid.Items[e.Index] as AccountNode;
			CategorySelection.SummaryRow row = ledger.Trans.FindById(node.Quantity);

			// Selected rows use the selection color; other rows alternate between the even and odd
			// row colors by index.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				BackBrush.Color = Grid.ListSelectedRowColor;
				ForeBrush.Color = Grid.ForeColor;
			} else {
				// ITEM INDEX
				BackBrush.Color = (e.Index % 2 == 0) ? Grid.ListEvenRowColor : Grid.ListOddRowColor;
				ForeBrush.Color = Grid.ForeColor;
			}

			e.Graphics.FillRectangle(BackBrush, e.Bounds);

			// Draws Desc, Category, etc
			stringFormat.Alignment = StringAlignment.Far;
			// Column 0 carries the note icon at its right edge and the color flag at its left
			// edge.
			Rectangle bounds = GetBounds(0, e.Bounds);

			// Notes ?
			if (!row.IsNoteNull() && (row.Note != "")) {
				DrawNoteMarker(e.Graphics, bounds);
			}

			if (row.Flags != 0) {
				DrawColorFlag(e.Graphics, bounds, (ItemColor)row.Flags);
			}

			// Draw "DATE" colomn
			bounds = GetBounds(1, e.Bounds);
			e.Graphics.DrawString(row.TrDate.ToShortDateString(), Font, ForeBrush, bounds, stringFormat);
			stringFormat.Alignment = StringAlignment.Near;

			// Draw "NUM" column
			bounds = GetBounds(2, e.Bounds);
			e.Graphics.DrawString(row.Reference, Font, ForeBrush, bounds, stringFormat);

			// Draw "DESCPRTION" column
			bounds = GetBounds(3, e.Bounds);
			e.Graphics.DrawString(row.Description, Font, ForeBrush, bounds, stringFormat);

			bounds = GetBounds(4, e.Bounds);
			e.Graphics.DrawString(GetCategoryText(row), Font, ForeBrush, bounds, stringFormat);

			// AMOUNT Columns...
			stringFormat.Alignment = StringAlignment.Far;

			// "Decrease"
			bounds = GetBounds(5, e.Bounds);
			// A row shows a value in only one of the two amount columns; for -12.5 the decrease
			// column shows 12.50 and the increase column 0.00.
			decimal amt = Math.Abs(row.Amount < 0 ? row.Amount : 0);
			e.Graphics.DrawString(amt.ToString("F"), Font, ForeBrush, bounds, stringFormat);

			//"Increase"
			amt = row.Amount > 0 ? row.Amount : 0;
			bounds = GetBounds(6, e.Bounds);
			e.Graphics.DrawString(amt.ToString("F"), Font, ForeBrush, bounds, stringFormat);

			stringFormat.Alignment = StringAlignment.Center;

			bounds = GetBounds(7, e.Bounds);
			DrawStatusMarker(e.Graphics, bounds, row.Cleared);

			//BALANCE Column
			stringFormat.Alignment = StringAlignment.Far;
			// The running balance is drawn without its sign and in red when negative, so -30 shows
			// as a red "30.00".
			amt = node.Amount;
			ForeBrush.Color = amt < 0 ? Color.Red : ForeBrush.Color;
			bounds = GetBounds(8, e.Bounds);
			e.Graphics.DrawString(Math.Abs(amt).ToString("F"), Font, ForeBrush, bounds, stringFormat);
		}

		/// <summary>
		/// When column lines are shown, the cell is narrowed by 2 pixels so text does not touch the
		/// line.
		/// </summary>
		Rectangle GetBounds(int column, Rectangle rowBounds) {
			Rectangle cellBounds = Grid.CalculateColumnRect(column, rowBounds);

			if (Grid.ListShowColumnLines) {
				cellBounds.Width -= 2;
			}

			return cellBounds;
		}

		// Display the note marker
		void DrawNoteMarker(Graphics graphics, Rectangle bounds) {
			// Draws image 4 of the LedgerControl's icon list in a 20-pixel box at the cell's
			// right, centered on the list's item height.
			ImageList m = ledgerControl.iconList;
			Rectangle imageBounds;
			Image image = m.Images[4];
			imageBounds = new Rectangle(bounds.Right - 20, bounds.Top + (Grid.ListItemHeight - image.Height) / 2, 20, 20);
			graphics.DrawImage(image, imageBounds);
		}

		// Display the status marker
		void DrawStatusMarker(Graphics graphics, Rectangle bounds, byte status) {
			// Status 1 shows "†", status 2 shows "•", and any other value draws an empty string.
			string marker = "";

			if (status == 1) {
				marker = "†";
			} else if (status == 2) {
				marker = "•";
			}

			graphics.DrawString(marker, Font, ForeBrush, bounds, stringFormat);
		}

		//Display whatever COLOR in srs col
		void DrawColorFlag(Graphics graphics, Rectangle bounds, ItemColor color) {
			// Recolors BackBrush for the flag; this happens after the row background is filled, so
			// the background is not affected.
			switch (color) {
				case ItemColor.None: return;
				case ItemColor.Red: BackBrush.Color = Color.Red; break;
				case ItemColor.Green: BackBrush.Color = Color.DarkSeaGreen; break;
				case ItemColor.Blue: BackBrush.Color = Color.CornflowerBlue; break;
				case ItemColor.Yellow: BackBrush.Color = Color.Yellow; break;
			}

			using (GraphicsPath dp = CreateFlagPath(bounds)) {
				graphics.FillPath(BackBrush, dp);
				graphics.DrawPath(Pens.Gray, dp);
			}
		}

		// Create(e) A Path for COLORed column
		GraphicsPath CreateFlagPath(Rectangle bounds) {
			// Outlines a small pennant: a pole at x+2 from y+13 up to y+3, then a triangle out to
			// x+8 at y+6 and back to the pole at y+9.
			GraphicsPath path = new GraphicsPath();

			path.AddLine(bounds.Left + 2, bounds.Top + 13, bounds.Left + 2, bounds.Top + 3);
			path.AddLine(bounds.Left + 2, bounds.Top + 3, bounds.Left + 8, bounds.Top + 6);
			path.AddLine(bounds.Left + 8, bounds.Top + 6, bounds.Left + 2, bounds.Top + 9);

			return path;
		}

		/// <summary>
		/// A null category gives an empty string, -1 gives the localized split label, and any other
		/// id gives "Parent:Child", or just the name when there is no parent; an unknown id also
		/// gives an empty string.
		/// </summary>
		internal string GetCategoryText(CategorySelection.SummaryRow row) {
			string text = "";

			if (row.IsCategoryNull()) {
				text = "";
			} else if (row.Category == -1) {
				text = Localizer.SplitLabel;
			} else {
				CategorySelection.AccountRow category = ledger.Category.FindById(row.Category);
				if (category != null) {
					CategorySelection.AccountRow parent = ledger.Category.FindById(category.ParentId);
					text = string.Format("{0}{1}{2}", (parent != null) ? parent.Name : "", (parent != null) ? ":" : "", category.Name);
				}
			}

			return text;
		}

		/// <summary>
		/// Draws the account total under the balance column in the footer; adding the list's
		/// horizontal scroll offset, which is negative when scrolled, keeps it aligned with the
		/// column as it moves.
		/// </summary>
		void OnGridPaint(object sender, PaintEventArgs e) {
			e.Graphics.Clear(Grid.Footer.BackColor);

			Rectangle c = Grid.CalculateColumnRect(8, Grid.Footer.ClientRectangle);
			c.X += Grid.List.AutoScrollPosition.X;

			stringFormat.Alignment = StringAlignment.Far;
			ForeBrush.Color = accountBalance < 0 ? Color.Red : Color.Black;
			e.Graphics.DrawString(Math.Abs(accountBalance).ToString("F"), this.Font, ForeBrush, c, stringFormat);
			e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, this.Width, 0);
		}

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The dialog is prefilled from the first selected row, with the amount unsigned, since
		/// CreateTransfer sets the signs itself. After a confirmed dialog the grid is reloaded and
		/// this account's side of the new transfer is selected.
		/// </summary>
		void CreateRecurring() {
			RecurringTransactionDialog rec = new RecurringTransactionDialog(ledger, (FinanceForm)TopLevelControl);

			if (Grid.SelectedIndices.Count != 0) {
				AccountNode node = Grid.Items[(int)Grid.SelectedIndices[0]] as AccountNode;
				CategorySelection.SummaryRow dataRow = ledger.Trans.FindById(node.Quantity);

				rec.Date = dataRow.TrDate;
				rec.CategoryId = dataRow.IsCategoryNull() ? -2 : dataRow.Category;
				rec.Description = dataRow.Description;
				rec.Amount = Math.Abs(dataRow.Amount);

				rec.Note = dataRow.Note;
				rec.FlagIndex = dataRow.Flags;
			}

			if (rec.ShowDialog() == DialogResult.OK) {
				int transID = CreateTransfer(rec.GetToAccountID, AccountId, rec.Date, rec.Reference, rec.Description,
								rec.CategoryId, rec.Note, rec.FlagIndex, rec.Amount, -1);
				LoadRows();
				SelectTransaction(transID);
			}
		}

		/// <summary>
		/// Adds two cross-linked rows through TxId: the to-account gets +|amount| and the
		/// from-account -|amount|, so -75 or 75 both give +75 and -75. Both account totals are
		/// shifted and stamped with today's date, and the id of the from-account row is returned.
		/// </summary>
		internal int CreateTransfer(int toAccountId, int fromAccountId, DateTime date, string number, string description, int categoryId, string note, int color, decimal amount, int recurringId) {
			CategorySelection.SummaryRow upPerson, downPerson;

			upPerson = ledger.Trans.NewTransRow();
			downPerson = ledger.Trans.NewTransRow();

			upPerson.AccountId = toAccountId;
			downPerson.AccountId = fromAccountId;
			downPerson.TrDate = date;
			upPerson.TrDate = date;
			downPerson.Reference = number;
			upPerson.Reference = number;
			if (recurringId != -1) {
				upPerson.Description = BuildTransferText(true, description, fromAccountId);
				downPerson.Description = BuildTransferText(false, description, toAccountId);
			} else {
				upPerson.Description = BuildTransferText(true, description, fromAccountId);
				downPerson.Description = BuildTransferText(false, description, toAccountId);
			}

			downPerson.Note = note;
			upPerson.Note = note;
			downPerson.Flags = color;
			upPerson.Flags = color;
			if (categoryId == -2) {
				downPerson.SetCategoryNull();
				upPerson.SetCategoryNull();
			} else {
				upPerson.Category = categoryId;
				downPerson.Category = categoryId;
			}

			amount = Math.Abs(amount);
			upPerson.Amount = amount;
			downPerson.Amount = -amount;
			// The Ids are read from rows that are not yet in the table, so each side refers to the
			// other from the start.
			upPerson.TxId = downPerson.Id;
			downPerson.TxId = upPerson.Id;

			ledger.Trans.Rows.Add(upPerson);
			ledger.Trans.Rows.Add(downPerson);

			AddToBalance(upPerson.Amount, upPerson.AccountId);
			AddToBalance(downPerson.Amount, downPerson.AccountId);

			TouchAccount(downPerson.AccountId);

			TouchAccount(upPerson.AccountId);

			// With a recurring id, its stored splits are copied to both sides; with -1, the splits
			// of the selected row are copied.
			if (recurringId != -1) {
				CopyRecurringSplits(recurringId, upPerson.Id, downPerson.Id);
			} else {
				CopySelectedSplits(upPerson.Id, downPerson.Id);
			}

			return downPerson.Id;
		}

		/// <summary>
		/// Joins the trimmed configured prefix, the other account's name, the trimmed suffix and
		/// the description with single spaces; with prefix "From", account "Savings", an empty
		/// suffix and "Rent" the result is "From Savings  Rent". The first row uses the TxFrom
		/// strings, the second the TxTo strings.
		/// </summary>
		string BuildTransferText(bool isFirst, string description, int otherAccountId) {
			string pw;

			if (isFirst) {
				pw = string.Format("{0} {1} {2} {3}",
								((FinanceForm)TopLevelControl).Config.TxFromBegin.Trim(),
								GetAccountName(otherAccountId),
								((FinanceForm)TopLevelControl).Config.TxFromEnd.Trim(),
								description);
			} else {
				pw = string.Format("{0} {1} {2} {3}",
								((FinanceForm)TopLevelControl).Config.TxToBegin.Trim(),
								GetAccountName(otherAccountId),
								((FinanceForm)TopLevelControl).Config.TxToEnd.Trim(),
								description);
			}

			return pw;
		}

		/// <summary>
		/// Each split with this RECUR_ID is copied twice, once for each side of the transfer,
		/// keeping the note, amount and category; a null category stays null.
		/// </summary>
		void CopyRecurringSplits(int recurringId, int firstId, int secondId) {
			string filter = string.Format("RECUR_ID = {0}", recurringId);
			DataView dataview = new DataView(ledger.TransSplit, filter, "", DataViewRowState.CurrentRows);
			CategorySelection.TransSplitRow original, first, second;

			foreach (DataRowView dr in dataview) {
				original = dr.Row as CategorySelection.TransSplitRow;

				first = ledger.TransSplit.NewTransSplitRow();
				second = ledger.TransSplit.NewTransSplitRow();

				first.TrId = firstId;
				second.TrId = secondId;

				second.Note = original.Note;
				first.Note = original.Note;
				second.Amount = original.Amount;
				first.Amount = original.Amount;

				if (original.IsCategoryNull()) {
					first.SetCategoryNull();
					second.SetCategoryNull();
				} else {
					second.Category = original.Category;
					first.Category = original.Category;
				}

				ledger.TransSplit.Rows.Add(first);
				ledger.TransSplit.Rows.Add(second);
			}

			dataview.Dispose();
		}

		/// <summary>
		/// Copies the splits of the first selected row to both transfer rows; with no selection
		/// nothing is copied.
		/// </summary>
		void CopySelectedSplits(int firstId, int secondId) {
			if (Grid.SelectedIndices.Count == 0) {
				return;
			}

			AccountNode node = Grid.Items[(int)Grid.SelectedIndices[0]] as AccountNode;
			CategorySelection.SummaryRow dataRow = ledger.Trans.FindById(node.Quantity);
			CategorySelection.TransSplitRow[] splits = dataRow.GetTransSplitRows();

			CategorySelection.TransSplitRow first, second;
			foreach (CategorySelection.TransSplitRow split in splits) {
				first = ledger.TransSplit.NewTransSplitRow();
				second = ledger.TransSplit.NewTransSplitRow();

				first.TrId = firstId;
				second.TrId = secondId;

				second.Note = split.Note;
				first.Note = split.Note;
				second.Amount = split.Amount;
				first.Amount = split.Amount;

				if (split.IsCategoryNull()) {
					first.SetCategoryNull();
					second.SetCategoryNull();
				} else {
					second.Category = split.Category;
					first.Category = split.Category;
				}

				ledger.TransSplit.Rows.Add(first);
				ledger.TransSplit.Rows.Add(second);
			}
		}
	}
}
