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
	using A;
	using Microsoft.Win32;
	using System.IO;
	using Config = System.Configuration;
	using System.Drawing.Drawing2D;

	public partial class RegisterControl : System.Windows.Forms.UserControl {
		private struct PendingEntry {
			internal int TransactionId;
			internal int CategoryId;
			internal string Memo;
			internal decimal Amount;
		}

		public class TransactionComparer : IComparer {
			int IComparer.Compare(object x, object y) {
				CategoryGroup first = x as CategoryGroup;
				CategoryGroup second = y as CategoryGroup;
				return first.A.CompareTo(second.A);
			}
		}

		Ledger ledger;
		DataView transactionView;
		decimal accountBalance;
		LedgerControl ledgerControl;
		int accountId;
		int sortColumn;
		System.Windows.Forms.ToolTip toolTip;
		DetailPopup detailPopup;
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
		internal decimal Balance {
			get { return accountBalance; }
			set {
				accountBalance = value;

				Grid.J().Refresh();
			}
		}

		#endregion

		public RegisterControl() {
			sortColumn = 1;
			toolTip = new ToolTip();

			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			Grid.J(new GridDrawHandler(OnDrawRow));
			Grid.J(new ListClickHandler(OnRowClick));
			Grid.J(new GridLayoutHandler(OnColumnClick));
			Grid.J(new PaintEventHandler(OnGridPaint));
			Grid.J(new GridScrollHandler(OnRowActivated));
			Grid.J().KeyDown += new KeyEventHandler(OnGridKeyDown);

			Grid.J(sortColumn);

			detailPopup = new DetailPopup(this);
		}

		#region Events

		void OnColumnClick(object sender, ActivationEventArgs e) {
			sortColumn = e.A();
			ApplySort();
		}

		void OnRowClick(object sender, GridEventArgs e) {
			// A missing column or row index -1 means the click landed outside the cells, so any
			// open tip is hidden.
			if (e.A() == null || ((HorizontalLine)e).B() == -1) {
				toolTip.Hide(this);
				return;
			}

			if (e.A().Text.Equals("?")) {
				ShowNoteTip(e.A(), ((HorizontalLine)e).B());
				return;
			}

			ShowCellTip(e.A(), ((HorizontalLine)e).B());
		}

		void OnRowActivated(object sender, ActivationEventArgs e) {
			if (e.A() != -1) {
				EditTransaction();
			}
		}

		void OnGridKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete && Grid.j().Count > 0) {
				DeleteSelected();
				e.Handled = true;
			}
			if (e.KeyCode == Keys.A && e.Control) {
				Grid.L();
				e.Handled = true;
			}
		}

		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);

			if (!Enabled) {
				detailPopup.Visible = false;
			}
		}

		#endregion

		internal void Attach(ref Ledger data, LedgerControl control) {
			ledgerControl = control;
		}

		internal void Bind(ref Ledger data) {
			ledger = data;
			sortColumn = 1;
			Grid.k();

			if (transactionView != null) {
				transactionView.Dispose();
			}

			transactionView = new DataView(ledger.A(), "", "TRDATE", DataViewRowState.CurrentRows);
		}

		internal void ShowAccount(int id) {
			AccountId = id;

			// The filter is built from three parts given by the ledger control; for this to work
			// they must form one valid row filter expression.
			transactionView.RowFilter = string.Format("{0} {1} {2}", ledgerControl.A(), ledgerControl.a(), ledgerControl.B());
			LoadRows();
			UpdateBalance();

			// After an account is loaded, the last row is selected.
			Grid.J(Grid.J().Count - 1, true);
		}

		void LoadRows() {
			Grid.k();

			Ledger.TransactionRow2 row;
			AccountNode node;
			foreach (DataRowView dataRow in transactionView) {
				row = dataRow.Row as Ledger.TransactionRow2;
				node = new AccountNode(row.A());

				Grid.J().A(node);
			}

			UpdateRunningBalances();
		}

		internal void RefreshSort() {
			ApplySort();
		}

		// Update ACCOUNT total balance
		void UpdateBalance() {
			UpdateBalance(AccountId);
		}

		// Update ACCOUNT total balance
		internal void UpdateBalance(int id) {
			Ledger.AccountRow account = ledger.A().a(id);

			// Accounts of type 2 are recounted by the main form, not from the transaction rows.
			if (account.b() == 2) {
				((FinanceForm)TopLevelControl).A().a(id);
				return;
			}

			decimal sum = 0;
			string expr = string.Format("AC_ID = {0}", id);
			DataView dataView = new DataView(ledger.A(), expr, "", DataViewRowState.CurrentRows);
			Ledger.TransactionRow2 dataRow;

			foreach (DataRowView dr in dataView) {
				dataRow = dr.Row as Ledger.TransactionRow2;
				sum += dataRow.A();
			}

			dataView.Dispose();

			Ledger.AccountRow accountRow = GetAccount(id);

			// The stored total is written only when it differs from the fresh sum, which avoids
			// marking an unchanged row as modified.
			if (accountRow.A() != sum) {
				accountRow.A(sum);
			}

			if (id == AccountId) {
				Balance = sum;
			}
		}

		// Update each transaction REalTIME balance
		void UpdateRunningBalances() {
			decimal balance = 0;
			Ledger.TransactionRow2 dataRow;

			foreach (AccountNode node in Grid.J()) {
				dataRow = ledger.A().a(node.A());
				balance += dataRow.A();
				node.A(balance);
			}
		}

		void AddTransaction() {
			RegisterForm edt = new RegisterForm((FinanceForm)TopLevelControl, ref ledger);
			edt.Text = string.Format("New {0}", edt.Text);
			edt.CategoryId = -2;

			if (edt.ShowDialog() == DialogResult.OK) {
				DataRowView n = transactionView.AddNew();
				Ledger.TransactionRow2 dataRow = n.Row as Ledger.TransactionRow2;
				CopyFromDialog(dataRow, edt);
				n.EndEdit();
				SaveSplits(dataRow, edt);
				UpdateCategory(dataRow, edt);
				Grid.J().A(new AccountNode(dataRow.A()));
				// The dialog amount is positive. A() being 0 keeps it as an increase; any other
				// value makes it a decrease. CopyFromDialog uses the same rule.
				AddToBalance(edt.A() == 0 ? edt.Amount : -edt.Amount);

				TouchAccount();

				ApplySort();
			}
		}

		// Edit da transaction
		void EditTransaction() {
			RegisterForm edt = new RegisterForm((FinanceForm)TopLevelControl, ref ledger);
			edt.Text = string.Format("Edit {0}", edt.Text);

			AccountNode node = Grid.J().A((int)Grid.j()[0]) as AccountNode;
			Ledger.TransactionRow2 dataRow = ledger.A().a(node.A());

			edt.TransactionId = dataRow.A();
			edt.EntryDate = dataRow.A();
			edt.AccountName = dataRow.A();
			edt.Description = dataRow.a();
			edt.Amount = dataRow.A();
			edt.Number = dataRow.B();
			edt.ColorIndex = dataRow.b();
			edt.ClearStatus = dataRow.A();
			// A category of -2 in the dialog stands for "no category"; it is passed whenever the
			// row's category is null.
			edt.CategoryId = dataRow.bhp() ? -2 : dataRow.B();

			if (edt.ShowDialog() == DialogResult.OK) {
				CopyFromDialog(dataRow, edt);
				SaveSplits(dataRow, edt);
				UpdateCategory(dataRow, edt);
				UpdateBalance();
				ApplySort();

				// Transfer Transaction
				if (dataRow.C() != -1) {
					Ledger.TransactionRow2 secondTransRow = ledger.A().a(dataRow.C());

					if (secondTransRow != null) {
						secondTransRow.A(-dataRow.A());
						secondTransRow.EndEdit();

						UpdateBalance(secondTransRow.a());
					}
				}

				// When the row is linked to a recurring entry, that entry takes the new value from
				// the dialog and both of its amount fields are set to the negated row amount.
				if (!dataRow.F()) {
					Ledger.TransactionRow scheduleRow = ledger.A().a(dataRow.c());

					if (scheduleRow != null) {
						scheduleRow.A(edt.A());
						decimal remaining = -dataRow.A();
						scheduleRow.B(remaining);
						scheduleRow.b(remaining);
					}
				}
			}
		}

		void CopyFromDialog(Ledger.TransactionRow2 row, RegisterForm dialog) {
			row.a(AccountId);
			row.A(dialog.EntryDate);
			row.A(dialog.AccountName);
			row.a(dialog.Description);
			row.A(dialog.A() == 0 ? dialog.Amount : -dialog.Amount);
			row.B(dialog.Number);
			row.b(dialog.ColorIndex);
			row.A(dialog.ClearStatus);
			row.EndEdit();
		}

		void UpdateCategory(Ledger.TransactionRow2 row, RegisterForm dialog) {
			// m is the number of splits left after taking away those marked as deleted. At least
			// one live split makes the category -1, which is shown as a split.
			int m = dialog.Splits.Count - dialog.A();
			// A row that was split (-1) but has no live splits left gets its category cleared, not
			// left as -1.
			if (!row.bhp() && row.B() == -1 && m == 0) {
				row.bhq();
			} else if (m > 0) {
				// If splits are added, "Split" the "Category" :)
				row.B(-1);
			} else if (dialog.CategoryId == -2) {
				row.bhq();
			} else {
				row.B(dialog.CategoryId);
			}
			row.EndEdit();
		}

		void SaveSplits(Ledger.TransactionRow2 row, RegisterForm dialog) {
			Ledger.ChildRow newSplit;
			Ledger.ChildRow existing;

			// LineId -1 marks a split added in the dialog. Cleared marks a split the user removed:
			// a new one is skipped and an existing one is deleted.
			foreach (Split split in dialog.Splits) {
				// New!
				if (split.LineId == -1) {
					// Not Deleted! Valid to Save
					if (!split.Cleared) {
						newSplit = ledger.A().bfw();
						newSplit.a(row.A());
						newSplit.A(split.Memo);
						newSplit.A(split.Amount);
						// Account -2 on a split is stored as a null category.
						if (split.AccountId == -2) {
							newSplit.biz();
						} else {
							newSplit.B(split.AccountId);
						}

						ledger.A().Rows.Add(newSplit);
					}
				}
				// Not New!
				else {
					existing = ledger.A().a(split.LineId);

					// Deleted!
					if (split.Cleared) {
						existing.Delete();
					} else {
						existing.A(split.Memo);
						if (split.AccountId == -2) {
							existing.biz();
						} else {
							existing.B(split.AccountId);
						}

						existing.A(split.Amount);
						existing.EndEdit();
					}
				}
			}
		}

		// Delete da Transaction
		internal void DeleteSelected() {
			string recordDel = string.Format("{0}\\n", Localizer.A(Localizer.a(Localizer.B)));
			if (((FinanceForm)TopLevelControl).A(recordDel, "") == DialogResult.OK) {
				decimal sum = 0;

				((FinanceForm)TopLevelControl).SetProgressStatus("Deleting transactions ...", true, true);

				((FinanceForm)TopLevelControl).A().Maximum = Grid.j().Count;

				// Selected indices are walked from the last to the first so RemoveAt(i) and the
				// grid removal do not shift indices that are still to be read.
				for (int i = Grid.j().Count - 1; i >= 0; i--) {
					int n = (int)Grid.j()[i];

					AccountNode node = Grid.J().A(n) as AccountNode;

					Ledger.TransactionRow2 dataRow = ledger.A().a(node.A());

					// Transfer Transaction
					if (dataRow.C() != -1) {
						Ledger.TransactionRow2 secondTransRow = ledger.A().a(dataRow.C());

						if (secondTransRow != null) {
							int secondAccountId = secondTransRow.a();

							// update non-current account balance
							AddToBalance(-secondTransRow.A(), secondAccountId);

							secondTransRow.Delete();
						}
					}

					if (!dataRow.F()) {
						Ledger.TransactionRow scheduleRow = ledger.A().a(dataRow.c());

						if (scheduleRow != null) {
							scheduleRow.Delete();
						}
					}

					// sum collects the negated amounts of all deleted rows, so one AddToBalance
					// call after the loop corrects this account. Deleting +30 and -10 gives sum
					// -20.
					sum -= dataRow.A();

					dataRow.Delete();

					Grid.J().A(node);
					Grid.j().RemoveAt(i);

					((FinanceForm)TopLevelControl).A().PerformStep();
				}

				// Running balances are worked out again from the rows that remain, in grid order.
				UpdateRunningBalances();

				AddToBalance(sum);
			}

			((FinanceForm)TopLevelControl).ClearProgress();
			Grid.J().Refresh();
		}

		#region Event Handles
		void OnContextMenuOpening(object sender, CancelEventArgs e) {
			int c = Grid.j().Count;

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

		void OnRecurringClick(object sender, EventArgs e) {
			int transactionId = -1;

			if (Grid.j().Count > 0) {
				AccountNode node = Grid.J().A((int)Grid.j()[0]) as AccountNode;
				transactionId = node.A();
			}

			ledgerControl.A().OpenTransactionDialog(AccountId, transactionId);
		}

		void OnReconcileClick(object sender, EventArgs e) {
			Reconcile();
		}

		void OnImportClick(object sender, EventArgs e) {
			ImportQif();
		}

		void OnDetailsClick(object sender, EventArgs e) {
			detailPopup.Owner = (FinanceForm)TopLevelControl;

			if (Grid.j().Count > 0) {
				detailPopup.A((int)Grid.j()[0]);
			} else {
				detailPopup.A(0);
			}

			detailPopup.Visible = !detailPopup.Visible;
		}
		#endregion

		Ledger.AccountRow GetCurrentAccount() {
			return ledger.A().a(AccountId);
		}

		Ledger.AccountRow GetAccount(int id) {
			return ledger.A().a(id);
		}

		string GetAccountName(int id) {
			string s = "";
			Ledger.AccountRow account = ledger.A().a(id);

			if (account != null) {
				s = account.A();
			}

			return s;
		}

		// Update ACCOUNT modified time
		void TouchAccount() {
			TouchAccount(AccountId);
		}

		// Update ACCOUNT modified time
		internal void TouchAccount(int id) {
			GetAccount(id).A(DateTime.Today);
		}

		// Update ACCOUNT total balance, yeah :o
		void AddToBalance(decimal amount) {
			AddToBalance(amount, AccountId);
		}

		// Update ACCOUNT total balance, yeah :o
		internal void AddToBalance(decimal amount, int id) {
			Ledger.AccountRow account = GetAccount(id);
			account.A(account.A() + amount);

			if (id == AccountId) {
				Balance = Balance + amount;
			}
		}

		void SelectTransaction(int transactionId) {
			int j = -1;

			for (int i = 0; i < Grid.J().Count; i++) {
				AccountNode node = Grid.J().A(i) as AccountNode;

				if (node.A() == transactionId) {
					j = i;
				}
			}

			Grid.J(j, true);
		}

		//sorting

		int FindRowIndex(int transactionId) {
			if (transactionId == -1) {
				return -1;
			}

			int index = -1;

			// The loop runs to the view count but reads grid nodes. After a category sort the grid
			// order does not match the view, yet both hold the same number of rows.
			for (int i = 0; i < transactionView.Count; i++) {
				AccountNode node = Grid.J().A(i) as AccountNode;

				if (node.A() == transactionId) {
					index = i;
					break;
				}
			}

			return index;
		}

		void ApplySort() {
			ColumnDefinition column = Grid.J().A(sortColumn);

			if (column.a()) {
				int selectedId = -1;
				if (Grid.j().Count > 0) {
					int k = (int)Grid.j()[0];
					AccountNode node = Grid.J().A(k) as AccountNode;
					selectedId = node.A();
				}
				if (column.Equals(categoryColumn)) {
					SortByCategory();
				} else {
					string sort = column.A();
					transactionView.Sort = sort;
					LoadRows();
				}

				// When nothing was selected, the last row is selected after the sort.
				if (selectedId == -1) {
					Grid.J(Grid.J().Count - 1, true);
					return;
				}

				Grid.J(FindRowIndex(selectedId), true);
			}
		}

		void SortByCategory() {
			ArrayList items = new ArrayList();
			Ledger.TransactionRow2 row;
			string categoryText;

			foreach (AccountNode node in Grid.J()) {
				row = ledger.A().a(node.A());
				categoryText = GetCategoryText(row);
				items.Add(new CategoryGroup(categoryText, row.A()));
			}

			// The groups are built with the category text, but they are sorted with DateComparer.
			items.Sort(new DateComparer());

			Grid.k();
			AccountNode newNode;
			foreach (CategoryGroup group in items) {
				newNode = new AccountNode(group.cs);
				Grid.J().A(newNode);
			}

			UpdateRunningBalances();

			Grid.Refresh();
		}

		// Each time Item get clicked...
		void ShowCellTip(ColumnDefinition column, int rowIndex) {
			string s = "";
			SizeF stringSize;
			int col = column.Width;
			string columnName = column.A();
			if (columnName == null || columnName.Length == 0) {
				return;
			}

			AccountNode node = Grid.J().A(rowIndex) as AccountNode;
			Ledger.TransactionRow2 dRow = ledger.A().a(node.A());

			switch (column.A()) {
				case "TRDATE":
					s = dRow.A().ToShortDateString();
					break;
				case "REF":
					s = dRow.A();
					break;
				case "DESCRIPTION":
					s = dRow.a();
					break;
				case "CAT":
					s = GetCategoryText(dRow);
					break;
				case "AMOUNT DESC":
					if (dRow.A() >= 0) {
						s = "0.00";
						break;
					}

					decimal a1 = Math.Abs(dRow.A());
					s = a1.ToString("F");
					break;
				case "AMOUNT":
					if (dRow.A() <= 0) {
						s = "0.00";
						break;
					}

					s = dRow.A().ToString("F");
					break;
				default:
					return;
			}

			using (Graphics g = Graphics.FromHwnd(Grid.J().Handle)) {
				stringSize = g.MeasureString(s, Grid.J().Font);
			}

			// The tip is shown only when the text plus 2 pixels is wider than the column, which
			// means it was cut off.
			if (stringSize.Width + 2 > col) {
				Rectangle r = Grid.j(Grid.J().A(column), Grid.J().A(rowIndex));
				toolTip.Show(s, Grid.J(), r.X, r.Y, 1500);
				return;
			}

			toolTip.Hide(this);
		}

		void ShowNoteTip(ColumnDefinition column, int rowIndex) {
			AccountNode node = Grid.J().A(rowIndex) as AccountNode;
			Ledger.TransactionRow2 row = ledger.A().a(node.A());
			string note = row.B();

			if (note == "") {
				return;
			}

			Rectangle r = Grid.j(Grid.J().A(column), Grid.J().A(rowIndex));
			SizeF stringSize;

			using (Graphics g = Graphics.FromHwnd(Grid.J().Handle)) {
				stringSize = g.MeasureString(note, Grid.J().Font);
			}

			Screen[] sc = Screen.AllScreens;
			int workingAreaWidth = sc[0].WorkingArea.Width;
			Point rl = this.PointToScreen(new Point(r.X, r.Y));

			// The note is moved left when it would pass the right edge of the first screen's
			// working area.
			if (rl.X + (int)stringSize.Width > workingAreaWidth) {
				r.X = this.PointToClient(new Point((int)(workingAreaWidth - stringSize.Width), rl.Y)).X;
			}

			toolTip.Show(note, Grid.J(), r.X, r.Y, 1500);
		}

		void Reconcile() {
			ReconcileStartForm startDialog = new ReconcileStartForm();
			Ledger.AccountRow dRow = GetCurrentAccount();

			startDialog.LastReconciledText = dRow.f() ? "" : dRow.a().ToLongDateString();
			startDialog.StatementBalance = GetClearedTotal();

			if (startDialog.ShowDialog() == DialogResult.OK) {
				RecurringEditDialog rec = new RecurringEditDialog(ref ledger, AccountId);
				rec.Text = string.Format("{0} {1}", rec.Text, dRow.A());

				rec.a(startDialog.StatementDate);
				rec.B(startDialog.ReconciledBalance);
				rec.A(startDialog.StatementBalance);

				if (rec.ShowDialog() == DialogResult.OK) {
					dRow.a(DateTime.Today);
					Grid.Refresh();
				}
			}
		}

		decimal GetClearedTotal() {
			decimal sum = 0;

			// Status 2 is the cleared state, so this sums only cleared rows as the starting
			// statement balance.
			string expr = string.Format("AC_ID = {0} AND CLR = {1}", AccountId, 2);
			DataView dataView = new DataView(ledger.A(), expr, "", DataViewRowState.CurrentRows);
			Ledger.TransactionRow2 dataRow;

			foreach (DataRowView dr in dataView) {
				dataRow = dr.Row as Ledger.TransactionRow2;
				sum += dataRow.A();
			}

			dataView.Dispose();

			return sum;
		}

		void ImportQif() {
			OpenFileDialog seekQIFDialog = new OpenFileDialog();

			seekQIFDialog.Filter = "QIF Transaction files (*.qif)|*.qif";
			if (seekQIFDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			((FinanceForm)TopLevelControl).SetProgressStatus("Importing QIF transactions ...", true, true);
			((FinanceForm)TopLevelControl).A().Maximum = GetLinesCount(seekQIFDialog.FileName);
			((FinanceForm)TopLevelControl).Refresh();
			// Set QIF file header(s)

			qifLines.AddRange(qifHeaders);

			ImportQifFile(seekQIFDialog.FileName);

			ApplySort();

			UpdateBalance();

			((FinanceForm)TopLevelControl).ClearProgress();
		}

		void ParseQifRecord(ArrayList lines, ArrayList pendingSplits) {
			string s, line;

			Ledger.TransactionRow2 dRow1;

			dRow1 = ledger.A().bfn();
			dRow1.a(AccountId);

			for (int i = 0; i < lines.Count; i++) {
				line = lines[i].ToString();

				// A QIF line starts with a one-letter field code and the rest is its value. An
				// empty line would throw here.
				char v = line[0];
				s = line.Substring(1);
				switch (v) {
					case 'O': continue;
					case 'Q': continue;
					case 'R': continue;
					case 'D': dRow1.A(ParseQifDate(s)); break;
					case 'C':
						// The value after C is checked from its second character; "X" sets status
						// 2 (shown as •) and anything else sets 1 (shown as †).
						if (s.Substring(1).StartsWith("X")) {
							dRow1.A((byte)2);
						} else {
							dRow1.A((byte)1);
						}
						break;
					// Number, payee and memo are cut to 10, 40 and 256 characters.
					case 'N': dRow1.A(s.Substring(0, Math.Min(s.Length, 10))); break;
					case 'P': dRow1.a(s.Substring(0, Math.Min(s.Length, 40))); break;
					case 'M': dRow1.B(s.Substring(0, Math.Min(s.Length, 256))); break;
					case 'L':
						dRow1.B(((FinanceForm)TopLevelControl).FindCategoryId(s));

						// A category that is not found comes back as -2 and is stored as null.
						if (dRow1.B() == -2) {
							dRow1.bhq();
						}
						break;
					// A split takes three lines: S with the category, then the memo line and the $
					// amount line. The index is moved past the last two so the outer loop does not
					// read them again.
					case 'S':
						dRow1.B(-1);

						PendingEntry splitData = new PendingEntry();

						// The split keeps the id of the new row so that AddPendingSplits can
						// attach it after the row is added.
						splitData.TransactionId = dRow1.A();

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
					case 'T': string o = s;
						dRow1.A(ParseAmount(o));
						break;
				}
			}

			dRow1.EndEdit();

			ledger.A().A(dRow1);
		}

		void AddPendingSplits(ArrayList entries) {
			for (int a = 0; a < entries.Count; a++) {
				PendingEntry splitData = (PendingEntry)entries[a];

				Ledger.ChildRow sr = ledger.A().bfw();

				sr.B(splitData.CategoryId);
				if (sr.B() == -2) {
					sr.biz();
				}
				sr.a(splitData.TransactionId);
				sr.A(splitData.Memo);
				sr.A(splitData.Amount);

				sr.EndEdit();

				ledger.A().Rows.Add(sr);
			}
		}

		int GetLinesCount(string path) {
			int count = 0;
			string s;
			using (StreamReader reader = new StreamReader(path)) {
				while ((s = reader.ReadLine()) != null) {
					// Each QIF record ends with a '^' line, so this counts records and sets the
					// progress maximum, not raw lines.
					if (s.StartsWith("^")) {
						count++;
					}
				}
			}

			return count;
		}

		DateTime ParseQifDate(string text) {
			DateTime date;
			string s = text;
			string v = text;

			// A date with a space or an apostrophe is split on '/' and '\'' and rebuilt with its
			// first two parts swapped, so 12/ 3'21 becomes 03/12/21 before DateTime.Parse.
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

		decimal ParseAmount(string text) {
			double a = 0;
			// The amount is parsed in the current culture. If it fails, 0 is used.
			Double.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out a);
			return (decimal)a;
		}

		#region DrawItem Painting

		// Back & Fores & SELECTED
		SolidBrush ForeBrush {
			get {
				if (foreBrush == null) {
					foreBrush = new SolidBrush(Grid.ForeColor);
				}
				return foreBrush;
			}
			// Only setting null has any effect: the brush is disposed and the getter makes a new
			// one on the next use.
			set {
				if (value == null && foreBrush != null) {
					foreBrush.Dispose();
					foreBrush = value;
				}
			}
		}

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

		void OnDrawRow(object sender, DrawItemEventArgs e) {
			if (e.Index == -1) {
				return;
			}

			AccountNode node = grid.J().A(e.Index) as AccountNode;
			Ledger.TransactionRow2 row = ledger.A().a(node.A());

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
				// The row colours are set here for each row, because the shared brushes keep
				// whatever colour the last row used.
				BackBrush.Color = Grid.n();
				ForeBrush.Color = Grid.O();
			} else {
				// ITEM INDEX
				BackBrush.Color = (e.Index % 2 == 0) ? Grid.P() : Grid.o();
				ForeBrush.Color = Grid.ForeColor;
			}

			e.Graphics.FillRectangle(BackBrush, e.Bounds);

			// Draws Desc, Category, etc
			stringFormat.Alignment = StringAlignment.Far;
			Rectangle bounds = GetBounds(0, e.Bounds);

			// Notes ?
			if (!row.e() && (row.B() != "")) {
				DrawNoteMarker(e.Graphics, bounds);
			}

			if (row.b() != 0) {
				DrawColorFlag(e.Graphics, bounds, (ItemColor)row.b());
			}

			// Draw "DATE" colomn
			bounds = GetBounds(1, e.Bounds);
			e.Graphics.DrawString(row.A().ToShortDateString(), Font, ForeBrush, bounds, stringFormat);
			stringFormat.Alignment = StringAlignment.Near;

			// Draw "NUM" column
			bounds = GetBounds(2, e.Bounds);
			e.Graphics.DrawString(row.A(), Font, ForeBrush, bounds, stringFormat);

			// Draw "DESCPRTION" column
			bounds = GetBounds(3, e.Bounds);
			e.Graphics.DrawString(row.a(), Font, ForeBrush, bounds, stringFormat);

			bounds = GetBounds(4, e.Bounds);
			e.Graphics.DrawString(GetCategoryText(row), Font, ForeBrush, bounds, stringFormat);

			// AMOUNT Columns...
			stringFormat.Alignment = StringAlignment.Far;

			// "Decrease"
			bounds = GetBounds(5, e.Bounds);
			decimal amt = Math.Abs(row.A() < 0 ? row.A() : 0);
			e.Graphics.DrawString(amt.ToString("F"), Font, ForeBrush, bounds, stringFormat);

			//"Increase"
			amt = row.A() > 0 ? row.A() : 0;
			bounds = GetBounds(6, e.Bounds);
			e.Graphics.DrawString(amt.ToString("F"), Font, ForeBrush, bounds, stringFormat);

			stringFormat.Alignment = StringAlignment.Center;

			bounds = GetBounds(7, e.Bounds);
			DrawStatusMarker(e.Graphics, bounds, row.A());

			//BALANCE Column
			stringFormat.Alignment = StringAlignment.Far;
			amt = node.A();
			// A negative running balance is drawn in red as its absolute value; the sign is shown
			// only by the colour.
			ForeBrush.Color = amt < 0 ? Color.Red : ForeBrush.Color;
			bounds = GetBounds(8, e.Bounds);
			e.Graphics.DrawString(Math.Abs(amt).ToString("F"), Font, ForeBrush, bounds, stringFormat);
		}

		Rectangle GetBounds(int column, Rectangle rowBounds) {
			Rectangle cellBounds = Grid.j(column, rowBounds);

			if (Grid.L()) {
				cellBounds.Width -= 2;
			}

			return cellBounds;
		}

		// Display the note marker
		void DrawNoteMarker(Graphics graphics, Rectangle bounds) {
			ImageList m = ledgerControl.iconList;
			Rectangle imageBounds;
			Image image = m.Images[4];
			imageBounds = new Rectangle(bounds.Right - 20, bounds.Top + (Grid.L() - image.Height) / 2, 20, 20);
			graphics.DrawImage(image, imageBounds);
		}

		// Display the status marker
		void DrawStatusMarker(Graphics graphics, Rectangle bounds, byte status) {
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
			switch (color) {
				case ItemColor.None: return;
				case ItemColor.Red: BackBrush.Color = Color.Red; break;
				case ItemColor.Green: BackBrush.Color = Color.DarkSeaGreen; break;
				case ItemColor.Blue: BackBrush.Color = Color.CornflowerBlue; break;
				case ItemColor.Yellow: BackBrush.Color = Color.Yellow; break;
			}

			// The flag fills the path with BackBrush, which changes that shared brush's colour;
			// the next row sets it again before use.
			using (GraphicsPath dp = CreateFlagPath(bounds)) {
				graphics.FillPath(BackBrush, dp);
				graphics.DrawPath(Pens.Gray, dp);
			}
		}

		// Create(e) A Path for COLORed column
		GraphicsPath CreateFlagPath(Rectangle bounds) {
			GraphicsPath path = new GraphicsPath();

			// A small triangle 6 pixels wide and 10 high, at the left edge of the cell.
			path.AddLine(bounds.Left + 2, bounds.Top + 13, bounds.Left + 2, bounds.Top + 3);
			path.AddLine(bounds.Left + 2, bounds.Top + 3, bounds.Left + 8, bounds.Top + 6);
			path.AddLine(bounds.Left + 8, bounds.Top + 6, bounds.Left + 2, bounds.Top + 9);

			return path;
		}

		string GetCategoryText(Ledger.TransactionRow2 row) {
			string text = "";

			if (row.bhp()) {
				text = "";
			} else if (row.B() == -1) {
				text = Localizer.C;
			} else {
				Ledger.CategoryItem category = ledger.A().a(row.B());
				if (category != null) {
					Ledger.CategoryItem parent = ledger.A().a(category.a());
					text = string.Format("{0}{1}{2}", (parent != null) ? parent.A() : "", (parent != null) ? ":" : "", category.A());
				}
			}

			return text;
		}

		void OnGridPaint(object sender, PaintEventArgs e) {
			e.Graphics.Clear(Grid.J().BackColor);

			// Column 8 holds the balance. The heading area shows the account total there and
			// follows the horizontal scroll.
			Rectangle c = Grid.j(8, Grid.J().ClientRectangle);
			c.X += Grid.J().AutoScrollPosition.X;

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

		void CreateRecurring() {
			RecurringTransactionDialog rec = new RecurringTransactionDialog(ledger, (FinanceForm)TopLevelControl);

			if (Grid.j().Count != 0) {
				AccountNode node = Grid.J().A((int)Grid.j()[0]) as AccountNode;
				Ledger.TransactionRow2 dataRow = ledger.A().a(node.A());

				rec.A(dataRow.A());
				rec.a(dataRow.bhp() ? -2 : dataRow.B());
				rec.a(dataRow.a());
				rec.A(Math.Abs(dataRow.A()));

				rec.B(dataRow.B());
				rec.A(dataRow.b());
			}

			if (rec.ShowDialog() == DialogResult.OK) {
				int transID = CreateTransfer(rec.A(), AccountId, rec.A(), rec.A(), rec.a(),
								rec.B(), rec.B(), rec.a(), rec.A(), -1);
				LoadRows();
				SelectTransaction(transID);
			}
		}

		/// <summary>
		/// Creates a linked pair of rows: the row for toAccountId gets +|amount| and the row for
		/// fromAccountId gets -|amount|, each storing the other's id so an edit or delete can find
		/// its partner. Returns the id of the from-account row.
		/// </summary>
		internal int CreateTransfer(int toAccountId, int fromAccountId, DateTime date, string number, string description, int categoryId, string note, int color, decimal amount, int recurringId) {
			Ledger.TransactionRow2 upPerson, downPerson;

			upPerson = ledger.A().bfn();
			downPerson = ledger.A().bfn();

			upPerson.a(toAccountId);
			downPerson.a(fromAccountId);
			downPerson.A(date);
			upPerson.A(date);
			downPerson.A(number);
			upPerson.A(number);
			// Both branches build the same text; the recurring id does not change the description.
			if (recurringId != -1) {
				upPerson.a(BuildTransferText(true, description, fromAccountId));
				downPerson.a(BuildTransferText(false, description, toAccountId));
			} else {
				upPerson.a(BuildTransferText(true, description, fromAccountId));
				downPerson.a(BuildTransferText(false, description, toAccountId));
			}

			downPerson.B(note);
			upPerson.B(note);
			downPerson.b(color);
			upPerson.b(color);
			if (categoryId == -2) {
				downPerson.bhq();
				upPerson.bhq();
			} else {
				upPerson.B(categoryId);
				downPerson.B(categoryId);
			}

			// The sign of the input is dropped, so a transfer of -50 and one of 50 both give +50
			// to toAccountId and -50 to fromAccountId.
			amount = Math.Abs(amount);
			upPerson.A(amount);
			downPerson.A(-amount);
			// Each row's partner id is set from the other's own id, which must already be assigned
			// when the rows are created, before Rows.Add.
			upPerson.C(downPerson.A());
			downPerson.C(upPerson.A());

			ledger.A().Rows.Add(upPerson);
			ledger.A().Rows.Add(downPerson);

			// Both account totals are moved by the same amounts written to the rows, so each total
			// stays equal to the sum of its rows without a full recount.
			AddToBalance(upPerson.A(), upPerson.a());
			AddToBalance(downPerson.A());

			TouchAccount();

			TouchAccount(upPerson.a());

			// A recurring id of -1 means the splits are taken from the selected grid row; any
			// other value copies the splits stored under that recurring id.
			if (recurringId != -1) {
				CopyRecurringSplits(recurringId, upPerson.A(), downPerson.A());
			} else {
				CopySelectedSplits(upPerson.A(), downPerson.A());
			}

			return downPerson.A();
		}

		string BuildTransferText(bool isFirst, string description, int otherAccountId) {
			string pw;

			if (isFirst) {
				pw = string.Format("{0} {1} {2} {3}",
								((FinanceForm)TopLevelControl).A().F().Trim(),
								GetAccountName(otherAccountId),
								((FinanceForm)TopLevelControl).A().f().Trim(),
								description);
			} else {
				pw = string.Format("{0} {1} {2} {3}",
								((FinanceForm)TopLevelControl).A().G().Trim(),
								GetAccountName(otherAccountId),
								((FinanceForm)TopLevelControl).A().g().Trim(),
								description);
			}

			return pw;
		}

		void CopyRecurringSplits(int recurringId, int firstId, int secondId) {
			string filter = string.Format("RECUR_ID = {0}", recurringId);
			DataView dataview = new DataView(ledger.A(), filter, "", DataViewRowState.CurrentRows);
			Ledger.ChildRow original, first, second;

			foreach (DataRowView dr in dataview) {
				original = dr.Row as Ledger.ChildRow;

				first = ledger.A().bfw();
				second = ledger.A().bfw();

				first.a(firstId);
				second.a(secondId);

				second.A(original.A());
				first.A(original.A());
				second.A(original.A());
				first.A(original.A());

				if (original.biy()) {
					first.biz();
					second.biz();
				} else {
					second.B(original.B());
					first.B(original.B());
				}

				ledger.A().Rows.Add(first);
				ledger.A().Rows.Add(second);
			}

			dataview.Dispose();
		}

		void CopySelectedSplits(int firstId, int secondId) {
			if (Grid.j().Count == 0) {
				return;
			}

			AccountNode node = Grid.J().A((int)Grid.j()[0]) as AccountNode;
			Ledger.TransactionRow2 dataRow = ledger.A().a(node.A());
			Ledger.ChildRow[] splits = dataRow.bhi();

			Ledger.ChildRow first, second;
			foreach (Ledger.ChildRow split in splits) {
				first = ledger.A().bfw();
				second = ledger.A().bfw();

				first.a(firstId);
				second.a(secondId);

				second.A(split.A());
				first.A(split.A());
				second.A(split.A());
				first.A(split.A());

				if (split.biy()) {
					first.biz();
					second.biz();
				} else {
					second.B(split.B());
					first.B(split.B());
				}

				ledger.A().Rows.Add(first);
				ledger.A().Rows.Add(second);
			}
		}
	}
}
