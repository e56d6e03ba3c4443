using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class TransactionEditorForm
    {
        private App.Drawing.ListingControl lbItems;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbItems = new App.Drawing.ListingControl();
            this.colDate = new App.Drawing.ColumnHeaderButton("TRDATE", "Date", false, true, false, 90, StringAlignment.Far);
            this.colPrice = new App.Drawing.ColumnHeaderButton("PRICE", "Price", false, true, false, 90, StringAlignment.Far);
            this.flpboxButton = new Panel();
            this.pnlEdit = new Panel();
            this.btnModify = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.mnuModify = new ToolStripMenuItem();
            this.mnuDelete = new ToolStripMenuItem();
            this.flpboxButton.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbItems
            // 
            this.lbItems.Columns.AddRange(new App.Drawing.ColumnHeaderButton[] { this.colDate, this.colPrice });
            this.lbItems.ContextMenuStrip = this.contextMenu;
            this.lbItems.Dock = DockStyle.Fill;
            this.lbItems.Name = "lbItems";
            this.lbItems.TabIndex = 0;
            // 
            // flpboxButton: pnlEdit marks where the quote editor opens
            // 
            this.flpboxButton.Controls.Add(this.pnlEdit);
            this.flpboxButton.Controls.Add(this.btnModify);
            this.flpboxButton.Controls.Add(this.btnDelete);
            this.flpboxButton.Controls.Add(this.btnClose);
            this.flpboxButton.Dock = DockStyle.Right;
            this.flpboxButton.Name = "flpboxButton";
            this.flpboxButton.Size = new Size(150, 260);
            this.flpboxButton.TabIndex = 1;
            this.pnlEdit.Location = new Point(5, 5);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new Size(140, 100);
            this.btnModify.Enabled = false;
            this.btnModify.Location = new Point(37, 111);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(75, 23);
            this.btnModify.TabIndex = 0;
            this.btnModify.Text = "&Modify";
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new Point(37, 140);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "&Delete";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(37, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.mnuModify, this.mnuDelete });
            this.contextMenu.Name = "contextMenu";
            this.mnuModify.Text = "&Modify";
            this.mnuModify.Click += new System.EventHandler(this.btnModify_Click);
            this.mnuDelete.Text = "&Delete";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // TransactionEditorForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(340, 260);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.flpboxButton);
            this.Name = "TransactionEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Prices";
            this.flpboxButton.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
