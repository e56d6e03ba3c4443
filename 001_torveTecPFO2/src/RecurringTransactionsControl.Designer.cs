using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class RecurringTransactionsControl
    {
        private App.Drawing.ListingControl m_vtop;

        /// <summary>
        /// The list of recurring items; the buttons line up with its top.
        /// </summary>
        private App.Drawing.ListingControl List
        {
            get { return m_vtop; }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_vtop = new App.Drawing.ListingControl();
            this.ColumnHeader1 = new App.Drawing.ColumnHeaderButton("ACCOUNT", "Account", true, true, true, 100, StringAlignment.Near);
            this.ColumnHeader2 = new App.Drawing.ColumnHeaderButton("AUTO", "Auto", false, true, true, 40, StringAlignment.Center);
            this.ColumnHeader3 = new App.Drawing.ColumnHeaderButton("", "State", false, true, true, 70, StringAlignment.Center);
            this.ColumnHeader4 = new App.Drawing.ColumnHeaderButton("DUE_DATE", "Due", true, true, true, 75, StringAlignment.Center);
            this.ColumnHeader5 = new App.Drawing.ColumnHeaderButton("DESCRIPTION", "Description", true, true, true, 160, StringAlignment.Near);
            this.ColumnHeader6 = new App.Drawing.ColumnHeaderButton("AMOUNT", "Amount", true, true, true, 80, StringAlignment.Far);
            this.pnlSearch = new Panel();
            this.btnNew = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.btnOverride = new Button();
            this.mnuPop = new ContextMenuStrip(this.components);
            this.mnuPopNew = new ToolStripMenuItem();
            this.mnuPopEdit = new ToolStripMenuItem();
            this.mnuPopOverride = new ToolStripMenuItem();
            this.mnuPopDelete = new ToolStripMenuItem();
            this.mnuPopProperties = new ToolStripMenuItem();
            this.toolTip1 = new ToolTip(this.components);
            this.pnlSearch.SuspendLayout();
            this.mnuPop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_vtop
            // 
            this.m_vtop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_vtop.Columns.AddRange(new App.Drawing.ColumnHeaderButton[] { this.ColumnHeader1, this.ColumnHeader2, this.ColumnHeader3, this.ColumnHeader4, this.ColumnHeader5, this.ColumnHeader6 });
            this.m_vtop.ContextMenuStrip = this.mnuPop;
            this.m_vtop.Location = new Point(3, 3);
            this.m_vtop.Name = "m_vtop";
            this.m_vtop.Size = new Size(494, 144);
            this.m_vtop.TabIndex = 0;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlSearch.Controls.Add(this.btnNew);
            this.pnlSearch.Controls.Add(this.btnEdit);
            this.pnlSearch.Controls.Add(this.btnDelete);
            this.pnlSearch.Enabled = false;
            this.pnlSearch.Location = new Point(503, 3);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new Size(75, 87);
            this.pnlSearch.TabIndex = 1;
            // 
            // btnNew
            // 
            this.btnNew.Location = new Point(0, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 23);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "&Enter";
            this.toolTip1.SetToolTip(this.btnNew, "Enter the selected item in the register now");
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new Point(0, 29);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "E&dit";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(0, 58);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "De&lete";
            // 
            // btnOverride
            // 
            this.btnOverride.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOverride.Location = new Point(503, 90);
            this.btnOverride.Name = "btnOverride";
            this.btnOverride.Size = new Size(75, 23);
            this.btnOverride.TabIndex = 2;
            this.btnOverride.Text = "&New...";
            this.btnOverride.Click += new System.EventHandler(this.btnOverride_Click);
            // 
            // mnuPop
            // 
            this.mnuPop.Items.AddRange(new ToolStripItem[] { this.mnuPopNew, this.mnuPopEdit, this.mnuPopOverride, this.mnuPopDelete, this.mnuPopProperties });
            this.mnuPop.Name = "mnuPop";
            this.mnuPop.Opening += new System.ComponentModel.CancelEventHandler(this._contextMenu_Popup);
            this.mnuPopNew.Text = "&New...";
            this.mnuPopNew.Click += new System.EventHandler(this.mnuPopNew_Click);
            this.mnuPopEdit.Text = "&Edit...";
            this.mnuPopEdit.Click += new System.EventHandler(this.mnuPopEdit_Click);
            this.mnuPopOverride.Text = "&Skip";
            this.mnuPopOverride.Click += new System.EventHandler(this.mnuPopOverride_Click);
            this.mnuPopDelete.Text = "&Delete";
            this.mnuPopDelete.Click += new System.EventHandler(this.mnuPopDelete_Click);
            this.mnuPopProperties.Text = "Enter &Now";
            this.mnuPopProperties.Click += new System.EventHandler(this.mnuPopAction_Click);
            // 
            // RecurringTransactionsControl
            // 
            this.Controls.Add(this.m_vtop);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.btnOverride);
            this.Name = "RecurringTransactionsControl";
            this.Size = new Size(581, 150);
            this.pnlSearch.ResumeLayout(false);
            this.mnuPop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
