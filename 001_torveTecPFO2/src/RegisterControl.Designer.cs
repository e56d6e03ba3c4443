namespace torveTec.PFO2 {
	using System.Drawing;
	using System.Windows.Forms;
	using App.Drawing;

	public partial class RegisterControl {
		private ListingControl grid;
		private ToolStripMenuItem findMenuItem;
		private FindReplaceForm findReplace;

		internal ListingControl Grid {
			get { return grid; }
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.grid = new ListingControl();
			this.contextMenu = new ContextMenuStrip(this.components);
			this.menuItem1 = new ToolStripMenuItem();
			this.menuItem2 = new ToolStripMenuItem();
			this.menuItem3 = new ToolStripMenuItem();
			this.menuItem4 = new ToolStripMenuItem();
			this.menuItem5 = new ToolStripMenuItem();
			this.menuSeparator = new ToolStripSeparator();
			this.menuItem6 = new ToolStripMenuItem();
			this.menuItem7 = new ToolStripMenuItem();
			this.menuItem8 = new ToolStripMenuItem();
			this.findMenuItem = new ToolStripMenuItem();
			this.markerColumn = new ColumnHeaderButton("", "?", false, false, false, 20, StringAlignment.Center);
			this.dateColumn = new ColumnHeaderButton("TRDATE", "Date", true, true, true, 85, StringAlignment.Far);
			this.numberColumn = new ColumnHeaderButton("REF", "Num", true, true, true, 50, StringAlignment.Near);
			this.descriptionColumn = new ColumnHeaderButton("DESCRIPTION", "Description", true, true, true, 170, StringAlignment.Near);
			this.categoryColumn = new ColumnHeaderButton("CAT", "Category", true, true, true, 120, StringAlignment.Near);
			this.decreaseColumn = new ColumnHeaderButton("AMOUNT DESC", "Decrease", true, true, true, 75, StringAlignment.Far);
			this.increaseColumn = new ColumnHeaderButton("AMOUNT", "Increase", true, true, true, 75, StringAlignment.Far);
			this.statusColumn = new ColumnHeaderButton("CLR", "Clr", true, false, true, 30, StringAlignment.Center);
			this.balanceColumn = new ColumnHeaderButton("", "Balance", false, true, false, 85, StringAlignment.Far);
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new ToolStripItem[] {
				this.menuItem1, this.menuItem2, this.menuItem3, this.menuItem4, this.menuItem5,
				this.menuSeparator, this.menuItem6, this.menuItem7, this.menuItem8, this.findMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
			this.menuItem1.Text = "&New Transaction...";
			this.menuItem1.Click += new System.EventHandler(this.OnNewClick);
			this.menuItem2.Text = "New Recurring";
			this.menuItem2.Click += new System.EventHandler(this.OnRecurringClick);
			this.menuItem3.Text = "&Transfer...";
			this.menuItem3.Click += new System.EventHandler(this.OnMakeRecurringClick);
			this.menuItem4.Text = "&Edit...";
			this.menuItem4.Click += new System.EventHandler(this.OnEditClick);
			this.menuItem5.Text = "&Delete";
			this.menuItem5.Click += new System.EventHandler(this.OnDeleteClick);
			this.menuItem6.Text = "&Reconcile...";
			this.menuItem6.Click += new System.EventHandler(this.OnReconcileClick);
			this.menuItem7.Text = "&Import QIF...";
			this.menuItem7.Click += new System.EventHandler(this.OnImportClick);
			this.menuItem8.Text = "De&tails";
			this.menuItem8.Click += new System.EventHandler(this.OnDetailsClick);
			// The find window hides when closed, so one instance serves the register.
			this.findMenuItem.Text = "&Find and Replace...";
			this.findMenuItem.Click += delegate {
				if (findReplace == null) {
					findReplace = new FindReplaceForm(this);
				}
				findReplace.Owner = FindForm();
				findReplace.Show();
			};
			// 
			// grid
			// 
			this.grid.Columns.AddRange(new ColumnHeaderButton[] {
				this.markerColumn, this.dateColumn, this.numberColumn, this.descriptionColumn, this.categoryColumn,
				this.decreaseColumn, this.increaseColumn, this.statusColumn, this.balanceColumn});
			this.grid.ContextMenuStrip = this.contextMenu;
			this.grid.List.ContextMenuStrip = this.contextMenu;
			this.grid.Dock = DockStyle.Fill;
			this.grid.ListSelectionMode = App.Drawing.SelectionMode.Multiple;
			this.grid.Name = "grid";
			// 
			// RegisterControl
			// 
			this.Controls.Add(this.grid);
			this.Name = "RegisterControl";
			this.Size = new Size(720, 300);
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
