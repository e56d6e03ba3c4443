/*
 * Shows a ledger's accounts in a tree list, with each node's Tag holding an account ID, or -1 or
 * -2 for the two root nodes that hold types below 10 and types 10 and up. BindLedger must run
 * first, because FillTree, ComputeBalance, GetNetWorth, the add dialog and the drag checks all
 * read m_pfo.Accounts. Adding starts at the button and runs through ShowAddAccountDialog. That
 * method picks a form mode from the selected node, maps the dialog's type to a stored ACTYPE, and
 * calls AddNewAccount or AddBudgetAccount before it adds and selects the new node. DrawTotal
 * paints a subtree total, and DragOver decides which moves the tree allows.
 */
namespace torveTec.PFO2
{
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using App.Drawing;
using TreeNode = App.Drawing.TreeNode;
using torveTec;

	public partial class AccountTreeControl : System.Windows.Forms.UserControl
    {
		private StringFormat _sf;
		private SolidBrush _borderBrush;
		private SolidBrush _forBrush;
		private Font _font;

        /// <summary>
        /// Created on first read: text is vertically centred, not wrapped, and trimmed with an
        /// ellipsis.
        /// </summary>
        private StringFormat _ArySF
		{
			get
			{
				if (_sf==null) 
				{
					_sf = new StringFormat();
					_sf.LineAlignment = StringAlignment.Center;
                    _sf.Alignment = StringAlignment.Near;
					_sf.FormatFlags = StringFormatFlags.NoWrap;
					_sf.Trimming = StringTrimming.EllipsisCharacter;
				}
				return _sf;
			}
            set { _sf = value; }
		}

		/// <summary>
		/// Write-only; it just replaces the _borderBrush field.
		/// </summary>
		private SolidBrush _BorderFontBrush
		{
            set { _borderBrush = value; }
		}

		/// <summary>
		/// Built from Tree.ForeColor on first read and then kept, so a later ForeColor change is
		/// not picked up unless the setter replaces the brush.
		/// </summary>
		private SolidBrush _ForFontBrush
		{
			get
			{
				if (_forBrush==null) 
				{
                    _forBrush = new SolidBrush(this.Tree.ForeColor);
				}
				return _forBrush;
			}
            set { _forBrush = value; }
		}

        /// <summary>
        /// Defaults to 8.25 pt bold in the generic sans-serif family, created on first read.
        /// </summary>
        public Font LabelFont
		{
			get 
			{
				if (_font == null)
                    _font = new Font(FontFamily.GenericSansSerif,8.25f,FontStyle.Bold);
				return _font;
			}
			set {_font = value;}
		}

		/// <summary>
		/// Draws the total of accID's subtree, taken from ComputeBalance, right-aligned in rc with
		/// this.Font. The sign is dropped and "N" adds group separators and the current culture's
		/// decimals, so a sum of -1234.5 shows as 1,234.50 under a culture that uses comma and
		/// period.
		/// </summary>
		private void DrawTotal(Graphics gr, Rectangle rc, int accID, bool forAccs)
		{
			int parentID = accID;
			Decimal sum = ComputeBalance(parentID, forAccs);

            // The format instance is shared, so this Far alignment stays on _ArySF for every later
            // user that does not reset it.
            this._ArySF.Alignment = StringAlignment.Far;
            gr.DrawString(Math.Abs(sum).ToString("N"), this.Font, _ForFontBrush, rc, this._ArySF);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private Button btnAdd;
		private System.ComponentModel.IContainer components;
        private ColumnHeaderButton m_nameColumn;
        private ColumnHeaderButton m_totalColumn;
        private ContextMenuStrip m_menu;
        private ToolStripMenuItem m_openMenu;
        private ToolStripMenuItem m_closeMenu;
        private ToolTip m_toolTip;
        /// <summary>
        /// Ledger stored by BindLedger; every account, transaction and budget read or write in this
        /// class goes through it.
        /// </summary>
        private CategorySelection m_pfo;
        private int m_focusedAcID;
        /// <summary>
        /// Filled by GetNetWorth.
        /// </summary>
        private decimal m_netWorth;

        private void bt_Click(object sender, EventArgs e)
        {
            ShowAddAccountDialog();
        }

        private void ShowAddAccountDialog()
        {
            // Expects a selected node whose Tag is an int: an account ID, or -1 or -2 for a root.
            TreeNode selected = GetSelectedItem();
            int parentID = (int)selected.Tag;
            AddAccountForm.AccountFormMode mode;
            // A root picks a set mode: -1 gives AccSet and any other negative tag gives InvSet.
            // parentID becomes -1 for now, and InvSet moves it to -2 after the dialog.
            if (parentID < 0)
            {
                mode = (parentID == -1) ? AddAccountForm.AccountFormMode.AccSet : AddAccountForm.AccountFormMode.InvSet;
                parentID = -1;
            }
            else
            {
                // For an account parent, its type decides the mode: below 10 gives Bank, and 10 or
                // more gives Investment.
                CategorySelection.TransactionRow parentRow = m_pfo.Accounts.FindById(parentID);
                mode = (parentRow.AccountType < 10) ? AddAccountForm.AccountFormMode.Bank : AddAccountForm.AccountFormMode.Investment;
            }

            AddAccountForm addAccount = new AddAccountForm((FinanceForm)TopLevelControl, mode);
            if (addAccount.ShowDialog() == DialogResult.OK)
            {
                // Maps the dialog's AcType to the stored ACTYPE. InvSet adds 10 (1 becomes 11),
                // Bank adds 1 (1 becomes 2), Investment always stores 11, and AccSet keeps the
                // value as given.
                int acType = addAccount.AcType;
                if (mode == AddAccountForm.AccountFormMode.InvSet)
                {
                    parentID = -2;
                    acType += 10;
                }
                if (mode == AddAccountForm.AccountFormMode.Bank)
                    acType++;
                else if (mode == AddAccountForm.AccountFormMode.Investment)
                    acType = 11;

                int newAccID = 0;
                // A stored type of 2 takes the budget path; for example, Bank mode with dialog
                // type 1 arrives here as 2.
                if (acType == 2)
                    newAccID = AddBudgetAccount(addAccount.AcName, parentID, acType, addAccount);
                else
                    newAccID = AddNewAccount(addAccount.AcName, parentID, acType, addAccount);

                // The new node's Tag gets the new ID, so the selection and drag handlers can look
                // the row up by it.
                Tree.AddNodeCore(addAccount.AcName, newAccID, false);
                Tree.SelectByValue(newAccID);
            }
        }

        private int AddNewAccount(string name, int parentID, int acType,
            AddAccountForm addAccount)
        {
            CategorySelection.TransactionRow acRow = m_pfo.Accounts.NewAccountsRow();
            acRow.ParentId = parentID;
            acRow.AccountType = acType;
            acRow.Name = name;
            acRow.LastTrans = DateTime.Today;
            acRow.Flags = addAccount.SelectedOpenStatus;
            acRow.EndEdit();
            m_pfo.Accounts.Rows.Add(acRow);

            // Only type 1 gets an opening balance. The account row must already be in the table so
            // that Id is set before the balance row refers to it.
            if (acType == 1)
            {
                CategorySelection.SummaryRow prevABal = m_pfo.Trans.NewTransRow();
                prevABal.AccountId = acRow.Id;
                // The starting balance goes to both the account's Balance and the opening
                // transaction's Amount, so the two agree from the start.
                acRow.Balance = prevABal.Amount = addAccount.StartingBalance;
                prevABal.Description = "Opening Balance";
                prevABal.TrDate = DateTime.Today;
                // The opening transaction is stored with Flags 2 and today's date.
                prevABal.Flags = 2;
                m_pfo.Trans.Rows.Add(prevABal);
            }

            return acRow.Id;
        }

        private int AddBudgetAccount(string name, int parentID, int acType,
            AddAccountForm addAccount)
        {
            CategorySelection.TransactionRow acRow = m_pfo.Accounts.NewAccountsRow();
            acRow.ParentId = parentID;
            acRow.AccountType = acType;
            acRow.Name = name;
            // LastRecon and LastTrans both start at today.
            acRow.LastRecon = acRow.LastTrans = DateTime.Today;
            // Budget accounts always get FLAGS = 3, which sets bit 1, so ComputeBalance and
            // GetNetWorth skip their balances.
            acRow.Flags = 3;
            acRow.EndEdit();
            m_pfo.Accounts.Rows.Add(acRow);

            if (acType == 2)
            {
                // The budget row takes its start date, period and goal from the dialog and refers
                // to the new account by Id.
                CategorySelection.BudgetRow budgetRow = m_pfo.Budget.NewBudgetRow();
                budgetRow.AccountId = acRow.Id;
                budgetRow.StartDate = addAccount.OpenDate;
                budgetRow.Period = addAccount.TransType;
                budgetRow.Goal = addAccount.StartingBalance;
                budgetRow.EndEdit();
                m_pfo.Budget.Rows.Add(budgetRow);
                // AcceptChanges marks only the budget row as unchanged; the account row keeps its
                // Added state.
                budgetRow.AcceptChanges();
            }

            return acRow.Id;
        }

        internal TreeListView Tree
        {
            get { return m_accountTree; }
        }

        /// <summary>
        /// Keeps the reference and subscribes Accounts_ColumnChanged. Each call adds one more
        /// subscription, so binding the same ledger twice runs the handler twice per change.
        /// </summary>
        internal void BindLedger(ref CategorySelection data)
        {
            m_pfo = data;
            m_pfo.Accounts.ColumnChanged += new DataColumnChangeEventHandler(Accounts_ColumnChanged);
        }

        /// <summary>
        /// Adds the children of parentID under parentItem in name order and recurses into each one,
        /// so the tree fills depth first. forAccs true keeps types 10 and up, and false keeps types
        /// below 10; for example, parentID 5 with forAccs true gives PARENT_ID = 5 AND ACTYPE &gt;=
        /// 10. A child on the other side of 10 is not shown, and neither are its descendants. The
        /// recursion relies on PARENT_ID links having no cycles.
        /// </summary>
        private void FillTree(int parentID, TreeNode parentItem, bool forAccs)
        {
            string sqlString = string.Format("PARENT_ID = {0} AND ACTYPE {1} {2}",
                parentID, (forAccs) ? ">=" : "<", 10);
            DataView dv = new DataView(m_pfo.Accounts, sqlString, "NAME", DataViewRowState.CurrentRows);
            if (dv.Count > 0)
            {
                CategorySelection.TransactionRow acRow;
                TreeNode item;
                foreach (DataRowView v in dv)
                {
                    acRow = v.Row as CategorySelection.TransactionRow;
                    item = AddTreeItem(acRow.Id, acRow.Name, parentItem);
                    FillTree(acRow.Id, item, forAccs);
                }
            }
            dv.Dispose();
        }

        private void m_tree_NodeSelected(object sender, NodeEventArgs e)
        {
            // Tag is cast to int, so every node must carry an account ID or a root code.
            SetFocusedNode((int)e.Node.Tag);
            OnNodeSelected(e);
        }

        private void m_tree_SelectionCleared(object sender, EventArgs e)
        {
            // With no selection, -1 is passed, which is the same value the first root node
            // carries.
            SetFocusedNode(-1);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Hides the tooltip so it does not stay up after the pointer leaves the control.
            m_toolTip.Hide(this);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sums Balance over every account row in the table without walking the tree. It leaves out
        /// rows of kind CashFlowGroup or InvestmentGroup and any row whose Flags &amp; 1 equals 1.
        /// The result is kept in m_netWorth rather than returned.
        /// </summary>
        private void GetNetWorth()
        {
            m_netWorth = 0;
            foreach (CategorySelection.TransactionRow acRow in m_pfo.Accounts)
            {
                if (acRow.AccountType != (int)AccountKind.CashFlowGroup && acRow.AccountType != (int)AccountKind.InvestmentGroup && (acRow.Flags & 1) != 1) m_netWorth += acRow.Balance;
            }
        }

        /// <summary>
        /// Sums recursively. When an account has bit 1 of FLAGS set, both its own balance and its
        /// whole subtree are left out, even though the subtree total is computed first.
        /// </summary>
        internal decimal ComputeBalance(int accID, bool forAccs)
        {
            decimal sum = 0;
            // Uses the same filter as FillTree, so the total covers exactly the nodes FillTree
            // shows under accID.
            string sqlString = string.Format("PARENT_ID = {0} AND ACTYPE {1} {2}",
                accID, (forAccs) ? ">=" : "<", 10);
            DataView dv = new DataView(m_pfo.Accounts, sqlString, "NAME", DataViewRowState.CurrentRows);
            if (dv.Count > 0)
            {
                CategorySelection.TransactionRow acRow;
                decimal subsum;
                foreach (DataRowView v in dv)
                {
                    acRow = (CategorySelection.TransactionRow)v.Row;
                    // Example: a child A with Balance 100 and Flags 0, whose only child B has
                    // Balance 50 and Flags 0, adds 150. With A's Flags set to 1, it adds 0, B
                    // included.
                    subsum = ComputeBalance(acRow.Id, forAccs);
                    if ((acRow.Flags & 1) != 1) sum += acRow.Balance;
                    if ((acRow.Flags & 1) != 1) sum += subsum;
                }
            }
            dv.Dispose();
            return sum;
        }

        private void btnEditCat_Click(object sender, EventArgs e)
        {
            OpenCategoriesWindow();
        }

        /// <summary>
        /// The dragged row is the one in Tree.SelectedNode, and the target is the focused node. A
        /// drop is only ever allowed as Move. Effect starts as None, so every early return rejects
        /// the drop.
        /// </summary>
        private void m_tree_DragOver(object sender, NodeDragEventArgs e)
        {
            e.DragArgs.Effect = DragDropEffects.None;
            // The two roots (-1, -2) are no accounts and are not dragged.
            if (Tree.SelectedNode == null || (int)Tree.SelectedNode.Tag < 0) return;

            CategorySelection.TransactionRow dragged = m_pfo.Accounts.FindById((int)Tree.SelectedNode.Tag);
            AccountKind kind = (AccountKind)dragged.AccountType;
            TreeNode target = Tree.GetFocusedNode();
            // Rows of kind 0 and InvestmentGroup are never moved, and a drop needs a focused
            // target.
            if (target == null || kind == 0 || kind == AccountKind.InvestmentGroup) return;

            int targetID = (int)target.Tag;
            // Dropping onto the current parent would change nothing, so it is refused.
            if (dragged.ParentId == targetID) return;

            if (targetID >= 0)
            {
                CategorySelection.TransactionRow targetRow = m_pfo.Accounts.FindById(targetID);
                AccountKind targetKind = (AccountKind)targetRow.AccountType;
                // On an account target only two pairs are allowed: a CashFlowAccount or Budget
                // into a kind 0 row, and an Investment into an InvestmentGroup row. Any other
                // account target falls through and stays None.
                if (targetKind == 0 && (kind == AccountKind.CashFlowAccount || kind == AccountKind.Budget)
                    || targetKind == AccountKind.InvestmentGroup && kind == AccountKind.Investment)
                {
                    e.DragArgs.Effect = DragDropEffects.Move;
                    return;
                }
            }
            else if ((int)kind < 10 && targetID == -1 || (int)kind >= 10 && targetID == -2)
            {
                // Onto a root, types below 10 may go to -1 and types 10 and up to -2; a type 11
                // row dropped on -1, for example, is refused.
                e.DragArgs.Effect = DragDropEffects.Move;
            }
        }
    }
}
