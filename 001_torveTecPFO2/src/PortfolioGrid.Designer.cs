namespace torveTec.PFO2
{
	using global::System.Drawing;
	using global::System.Windows.Forms;

	public partial class PortfolioGrid
	{
		private App.Drawing.ListingControl grid;

		/// <summary>
		/// One row per holding: price, quantity, value, cost, gain, day change and change.
		/// </summary>
		internal App.Drawing.ListingControl Grid
		{
			get
			{
				return this.grid;
			}
		}

		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.grid = new App.Drawing.ListingControl();
			this.column1 = new App.Drawing.ColumnHeaderButton("PRICE", "Price", false, true, false, 80, StringAlignment.Far);
			this.column2 = new App.Drawing.ColumnHeaderButton("QTY", "Quantity", false, true, false, 80, StringAlignment.Far);
			this.column3 = new App.Drawing.ColumnHeaderButton("", "Value", false, true, false, 90, StringAlignment.Far);
			this.column4 = new App.Drawing.ColumnHeaderButton("", "Cost", false, true, false, 90, StringAlignment.Far);
			this.column5 = new App.Drawing.ColumnHeaderButton("", "Gain", false, true, false, 90, StringAlignment.Far);
			this.column6 = new App.Drawing.ColumnHeaderButton("", "Day Change", false, true, false, 90, StringAlignment.Far);
			this.column7 = new App.Drawing.ColumnHeaderButton("", "Change", false, true, false, 80, StringAlignment.Far);
			this.arrowImages = new ImageList(this.components);
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.Columns.AddRange(new App.Drawing.ColumnHeaderButton[] { this.column1, this.column2, this.column3, this.column4, this.column5, this.column6, this.column7 });
			this.grid.Dock = DockStyle.Fill;
			this.grid.FooterVisible = false;
			this.grid.Name = "grid";
			this.grid.TabIndex = 0;
			// 
			// arrowImages: up and down arrows (blank placeholders)
			// 
			this.arrowImages.Images.AddRange(new Image[] { new Bitmap(16, 16), new Bitmap(16, 16) });
			// 
			// PortfolioGrid
			// 
			this.Controls.Add(this.grid);
			this.Name = "PortfolioGrid";
			this.Size = new Size(610, 120);
			this.ResumeLayout(false);
		}
	}
}
