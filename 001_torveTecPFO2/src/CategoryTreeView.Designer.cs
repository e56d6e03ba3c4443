namespace torveTec.PFO2
{
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using App.Drawing;

    public partial class CategoryTreeView
    {
        private TreeListView listBox1;

        public CategoryTreeView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ilSmallImageList = new ImageList(this.components);
            this.listBox1 = new TreeListView();
            this.arColumnHeader3 = new ColumnHeaderButton("NAME", "Category", true, true, false, 150, StringAlignment.Near);
            this.SuspendLayout();
            this.ilSmallImageList.ImageSize = new Size(16, 16);
            this.listBox1.Columns.Add(this.arColumnHeader3);
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.HeaderVisible = false;
            this.listBox1.Name = "listBox1";
            this.listBox1.VisibleChanged += new System.EventHandler(this.listBox1_VisibleChanged);
            this.Controls.Add(this.listBox1);
            this.Name = "CategoryTreeView";
            this.Size = new Size(174, 175);
            this.ResumeLayout(false);
        }

        // Fills the tree from the category view (sorted by parent, then name): top-level
        // categories at the root, each with its children at every depth; every node's Tag is its category row.
        private void LoadData()
        {
            listBox1.ClearNodes();
            foreach (DataRowView view in m_dView)
            {
                CategorySelection.AccountRow row = (CategorySelection.AccountRow)view.Row;
                if (row.ParentId == -1)
                {
                    listBox1.AddNodeCore(row.Name, row, false);
                }
            }
            foreach (App.Drawing.TreeNode node in listBox1.Root.Childs)
                AddChildren(node);
        }

        // Adds the sub categories of the node's category under it, each with its own.
        private void AddChildren(App.Drawing.TreeNode parent)
        {
            foreach (DataRowView view in m_dView)
            {
                CategorySelection.AccountRow row = (CategorySelection.AccountRow)view.Row;
                if (row.ParentId == ((CategorySelection.AccountRow)parent.Tag).Id)
                {
                    AddChildren(parent.Childs.AddNode(new App.Drawing.TreeNode(row.Name, row)));
                }
            }
        }
    }
}
