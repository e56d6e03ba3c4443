using System.Drawing;
using System.Windows.Forms;
using App.Drawing;

namespace torveTec.PFO2
{
	public partial class LedgerGrid
	{
		private ListingControl ledger;

		private ListingControl List1
		{
			get { return ledger; }
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ledger = new ListingControl();
			this.tranDateLC = new ColumnHeaderButton("TRDATE", "Date", true, true, true, 85, StringAlignment.Far);
			this.refLC = new ColumnHeaderButton("REF", "Ref", true, true, true, 50, StringAlignment.Near);
			this.descLC = new ColumnHeaderButton("DESCRIPTION", "Description", true, true, true, 170, StringAlignment.Near);
			this.amountDescLC = new ColumnHeaderButton("AMOUNT DESC", "Spent", true, true, true, 75, StringAlignment.Far);
			this.amountLC = new ColumnHeaderButton("AMOUNT", "Received", true, true, true, 75, StringAlignment.Far);
			this.balanceLC = new ColumnHeaderButton("", "Balance", false, true, false, 85, StringAlignment.Far);
			this.bar_ContextMenuStrip = new ContextMenuStrip(this.components);
			this.itemNew = new ToolStripMenuItem();
			this.itemEdit = new ToolStripMenuItem();
			this.itemDelete = new ToolStripMenuItem();
			this.itemBudget = new ToolStripMenuItem();
			this.bar_ToolTip = new ToolTip(this.components);
			this.SuspendLayout();
			this.itemNew.Text = "&New Item...";
			this.itemNew.Click += new System.EventHandler(this.budget_ClickNew);
			this.itemEdit.Text = "&Edit Item...";
			this.itemEdit.Click += new System.EventHandler(this.budget_ClickEdit);
			this.itemDelete.Text = "&Delete";
			this.itemDelete.Click += new System.EventHandler(this.budget_ClickDelete);
			this.itemBudget.Text = "&Recurring Items...";
			this.itemBudget.Click += new System.EventHandler(this.budget_ClickViewInbuilt);
			this.bar_ContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.itemNew, this.itemEdit, this.itemDelete, this.itemBudget });
			this.bar_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.bar_ContextMenuStrip_Opening);
			this.ledger.Columns.AddRange(new ColumnHeaderButton[] { this.tranDateLC, this.refLC, this.descLC, this.amountDescLC, this.amountLC, this.balanceLC });
			this.ledger.ContextMenuStrip = this.bar_ContextMenuStrip;
			this.ledger.List.ContextMenuStrip = this.bar_ContextMenuStrip;
			this.ledger.ColMouseOver = 0;
			this.ledger.Dock = DockStyle.Fill;
			this.ledger.Name = "ledger";
			this.Controls.Add(this.ledger);
			this.Name = "LedgerGrid";
			this.Padding = new Padding(1);
			this.Size = new Size(540, 240);
			this.ResumeLayout(false);
		}
	}
}
