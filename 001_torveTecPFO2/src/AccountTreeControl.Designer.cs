namespace torveTec.PFO2
{
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using App.Drawing;
using TreeNode = App.Drawing.TreeNode;

    /// <summary>
    /// The account tree in the main window's slide-out: "Accounts" (-1) and "Investments" (-2)
    /// with the accounts below them and their totals. Choosing a node shows its view.
    /// </summary>
    public partial class AccountTreeControl
    {
        private TreeListView m_accountTree;
        private Button btnEditCat;

        public AccountTreeControl()
        {
            InitializeComponent();
            m_focusedAcID = -1;
            m_accountTree.Columns.Add(m_nameColumn);
            m_accountTree.Columns.Add(m_totalColumn);
            // A selection event without a node means the selection was cleared.
            m_accountTree.SelectionChanged += delegate(object sender, NodeEventArgs e)
            {
                if (e.Node == null)
                    m_tree_SelectionCleared(sender, e);
                else
                    m_tree_NodeSelected(sender, e);
            };
            m_accountTree.DrawItemHandler += new DrawItemHandler(m_tree_DrawItem);
            m_accountTree.ColumnDragOver += new NodeChangeHandler(m_tree_DragOver);
            m_accountTree.ColumnDragDrop += new NodeChangeHandler(m_tree_DragDrop);
            btnAdd.Click += new EventHandler(bt_Click);
            btnEditCat.Click += new EventHandler(btnEditCat_Click);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_accountTree = new TreeListView();
            this.m_nameColumn = new ColumnHeaderButton("NAME", "Account", false, true, false, 150, StringAlignment.Near);
            this.m_totalColumn = new ColumnHeaderButton("BALANCE", "Total", false, true, false, 90, StringAlignment.Far);
            this.btnAdd = new Button();
            this.btnEditCat = new Button();
            this.m_toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_accountTree
            // 
            this.m_accountTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_accountTree.ListDragAllowed = true;
            this.m_accountTree.Location = new Point(0, 0);
            this.m_accountTree.Name = "m_accountTree";
            this.m_accountTree.Size = new Size(240, 300);
            this.m_accountTree.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new Point(3, 306);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add Account";
            this.m_toolTip.SetToolTip(this.btnAdd, "Add an account below the chosen one");
            // 
            // btnEditCat
            // 
            this.btnEditCat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnEditCat.Location = new Point(99, 306);
            this.btnEditCat.Name = "btnEditCat";
            this.btnEditCat.Size = new Size(90, 23);
            this.btnEditCat.TabIndex = 2;
            this.btnEditCat.Text = "&Categories";
            // 
            // AccountTreeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_accountTree);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnEditCat);
            this.Name = "AccountTreeControl";
            this.Size = new Size(240, 332);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the tree from the bound ledger, the accounts side opened.
        /// </summary>
        internal void LoadTree()
        {
            Tree.ClearNodes();
            SetFocusedNode(-1);
            GetNetWorth();
            // With no node chosen each root goes to the top level, and adding the second
            // rebuilds the rows, so the opened accounts side shows its children.
            TreeNode accounts = Tree.AddNodeCore("Accounts", -1, false);
            FillTree(-1, accounts, false);
            accounts.IsExpanded = true;
            TreeNode investments = Tree.AddNodeCore("Investments", -2, false);
            FillTree(-2, investments, true);
        }

        /// <summary>
        /// Adds an account on the bank side (under "Accounts") or the investment side.
        /// </summary>
        internal void AddAccount(bool bankSide)
        {
            Tree.SelectByValue(bankSide ? -1 : -2);
            ShowAddAccountDialog();
        }

        internal void AdjustBalance(decimal amount, int accountId)
        {
            CategorySelection.TransactionRow row = m_pfo.Accounts.FindById(accountId);
            row.Balance += amount;
            Tree.Invalidate(true);
        }

        internal void OpenCategoriesWindow()
        {
            using (Form window = new Form())
            {
                CategoryManagerControl manager = new CategoryManagerControl();
                manager.Dock = DockStyle.Fill;
                window.Controls.Add(manager);
                window.ClientSize = new Size(320, 400);
                window.StartPosition = FormStartPosition.CenterParent;
                window.Text = "Categories";
                manager.LoadCategories(ref m_pfo);
                window.ShowDialog(this);
            }
        }

        private TreeNode GetSelectedItem()
        {
            return Tree.GetFirstSelectedNode();
        }

        private TreeNode AddTreeItem(int id, string name, TreeNode parentItem)
        {
            return parentItem.Childs.AddNode(new TreeNode(name, id));
        }

        private void SetFocusedNode(int id)
        {
            m_focusedAcID = id;
            btnAdd.Enabled = Tree.GetFirstSelectedNode() != null;
        }

        /// <summary>
        /// Shows the chosen account's view in the main window; outside it (as in a designer) there
        /// is no view to show.
        /// </summary>
        protected virtual void OnNodeSelected(NodeEventArgs e)
        {
            if (TopLevelControl is FinanceForm)
                ((FinanceForm)TopLevelControl).SelectView(m_focusedAcID);
        }

        private void Accounts_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            CategorySelection.TransactionRow row = (CategorySelection.TransactionRow)e.Row;
            // A rename is copied to the account's node; any other change only repaints totals.
            if (e.Column.ColumnName.Equals("NAME"))
            {
                TreeNode node = Tree.FindNodeByValue(Tree.Root, row.Id);
                if (node != null)
                    node.Name = row.Name;
            }
            if (e.Column.ColumnName.Equals("BALANCE") || e.Column.ColumnName.Equals("FLAGS"))
                GetNetWorth();
            Tree.Invalidate(true);
        }

        private void m_tree_DrawItem(object sender, DrawItemEventArgs e)
        {
            TreeNode node = ((NodeItem)Tree.Items[e.Index]).Node;
            int id = (int)node.Tag;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : Brushes.White, e.Bounds);
            Rectangle rc = Tree.CalculateColumnRectByCol(0, e.Bounds);
            rc.X = Tree.GetNodeX(node);
            _ArySF.Alignment = StringAlignment.Near;
            // The two roots are drawn in the bold label font.
            e.Graphics.DrawString(node.Name, id < 0 ? LabelFont : Font, selected ? SystemBrushes.HighlightText : _ForFontBrush, rc, _ArySF);
            rc = Tree.CalculateColumnRectByCol(1, e.Bounds);
            if (id < 0)
                DrawTotal(e.Graphics, rc, id, id == -2);
            else
            {
                _ArySF.Alignment = StringAlignment.Far;
                e.Graphics.DrawString((m_pfo.Accounts.FindById(id).Balance + ComputeBalance(id, m_pfo.Accounts.FindById(id).AccountType >= 10)).ToString("N"), Font, _ForFontBrush, rc, _ArySF);
            }
            if (Tree.ShowLines)
                Tree.DrawNodeLines(e.Graphics, node, e.Index, true);
            if (node.HasChildren())
                Tree.DrawNodeButton(e.Graphics, e.Index, node);
        }

        /// <summary>
        /// A drop that m_tree_DragOver allowed moves the account under the target in the data too.
        /// </summary>
        private void m_tree_DragDrop(object sender, NodeDragEventArgs e)
        {
            if (e.DragArgs.Effect != DragDropEffects.Move || Tree.SelectedNode == null || Tree.GetFocusedNode() == null)
                return;
            CategorySelection.TransactionRow dragged = m_pfo.Accounts.FindById((int)Tree.SelectedNode.Tag);
            dragged.ParentId = (int)Tree.GetFocusedNode().Tag;
            dragged.EndEdit();
        }
    }
}
