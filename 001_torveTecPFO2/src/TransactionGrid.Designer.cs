namespace torveTec.PFO2
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class TransactionGrid : System.Windows.Forms.UserControl
    {
        private const string QuantityFormat = "#,#.######";

        private StringFormat textFormat;

        private SolidBrush textBrush;

        private SolidBrush backBrush;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ContextMenuStrip contextMenu;

        private System.Windows.Forms.ToolStripMenuItem addMenuItem;

        private System.Windows.Forms.ToolStripMenuItem editMenuItem;

        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;

        private App.Drawing.ColumnHeaderButton column1;

        private App.Drawing.ColumnHeaderButton column2;

        private App.Drawing.ColumnHeaderButton column3;

        private App.Drawing.ColumnHeaderButton column4;

        private App.Drawing.ColumnHeaderButton column5;

        private App.Drawing.ColumnHeaderButton column6;

        private App.Drawing.ColumnHeaderButton column7;

        private App.Drawing.ListingControl grid;

        internal App.Drawing.ListingControl Grid
        {
            get { return grid; }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new App.Drawing.ListingControl();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.column1 = new App.Drawing.ColumnHeaderButton( "TRDATE", "Date", false, true, false, 75, StringAlignment.Far );
            this.column2 = new App.Drawing.ColumnHeaderButton( "TRTYPE", "Type", false, true, false, 70, StringAlignment.Center );
            this.column3 = new App.Drawing.ColumnHeaderButton( "DESCRIPTION", "Description", false, true, false, 160, StringAlignment.Near );
            this.column4 = new App.Drawing.ColumnHeaderButton( "QTY", "Qty", false, true, false, 70, StringAlignment.Far );
            this.column5 = new App.Drawing.ColumnHeaderButton( "PRICE", "Unit Price", false, true, false, 70, StringAlignment.Far );
            this.column6 = new App.Drawing.ColumnHeaderButton( "TRVALUE", "Value", false, true, false, 80, StringAlignment.Far );
            this.column7 = new App.Drawing.ColumnHeaderButton( "", "Balance", false, true, false, 85, StringAlignment.Far );
            this.SuspendLayout();
            this.addMenuItem.Text = "&New Transaction...";
            this.addMenuItem.Click += new System.EventHandler( this.OnAddClick );
            this.editMenuItem.Text = "&Edit...";
            this.editMenuItem.Click += new System.EventHandler( this.OnEditClick );
            this.deleteMenuItem.Text = "&Delete";
            this.deleteMenuItem.Click += new System.EventHandler( this.OnDeleteClick );
            this.contextMenu.Items.AddRange( new ToolStripItem[] { this.addMenuItem, this.editMenuItem, this.deleteMenuItem } );
            this.contextMenu.Opening += new CancelEventHandler( this.OnMenuOpening );
            this.grid.Columns.AddRange( new App.Drawing.ColumnHeaderButton[] { this.column1, this.column2, this.column3, this.column4, this.column5, this.column6, this.column7 } );
            this.grid.ContextMenuStrip = this.contextMenu;
            this.grid.List.ContextMenuStrip = this.contextMenu;
            this.grid.Dock = DockStyle.Fill;
            this.grid.ListSelectionMode = App.Drawing.SelectionMode.Multiple;
            this.grid.Name = "grid";
            this.Controls.Add( this.grid );
            this.Name = "TransactionGrid";
            this.Size = new Size( 620, 260 );
            this.ResumeLayout( false );
        }

        private SolidBrush TextBrush
        {
            get { if ( textBrush == null ) { textBrush = new SolidBrush( Grid.ForeColor ) ; } return textBrush ; }
            set { if ( value == null && textBrush != null ) { textBrush.Dispose() ; textBrush = value ; } }
        }

        private SolidBrush BackBrush
        {
            get { if ( backBrush == null ) { backBrush = new SolidBrush( Color.Black ) ; } return backBrush ; }
            set { if ( value == null && backBrush != null ) { backBrush.Dispose() ; backBrush = value ; } }
        }

        private StringFormat TextFormat
        {
            get { if ( textFormat == null ) { textFormat = new StringFormat( ) ; textFormat.LineAlignment =  StringAlignment.Center; textFormat.Alignment =  StringAlignment.Near; textFormat.Trimming =  StringTrimming.EllipsisCharacter; textFormat.FormatFlags =  StringFormatFlags.NoWrap; } return textFormat ; }
            set { textFormat = value ; }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
