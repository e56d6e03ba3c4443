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

        private global::Support.ColumnDefinition column1;

        private global::Support.ColumnDefinition column2;

        private global::Support.ColumnDefinition column3;

        private global::Support.ColumnDefinition column4;

        private global::Support.ColumnDefinition column5;

        private global::Support.ColumnDefinition column6;

        private global::Support.ColumnDefinition column7;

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
