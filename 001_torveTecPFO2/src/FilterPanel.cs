using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Report picker with one operator and value per filter field; the report turns them into its clause
    /// when the filter handler asks for it.
    /// </summary>
    public class FilterPanel : ReportPickerBase
    {
        private TableLayoutPanel table = new TableLayoutPanel();
        private ArrayList rows = new ArrayList();
        private SelectionHandler filterHandler;

        public FilterPanel()
        {
            mainHeaderBar1.SetCaption("&Filter");
            mainHeaderBar1.Dock = DockStyle.Fill;
            pickButton.Visible = false;
            table.ColumnCount = 3;
            table.Location = new Point(6, 18);
            table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainHeaderBar1.Controls.Add(table);
            table.BringToFront();
            Name = "RptPickerMultiField";
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            table.Size = new Size(Width - 14, Height - 22);
        }

        internal ArrayList Rows
        {
            get { return rows; }
        }

        internal void SetColumns(ArrayList columns)
        {
            rows = columns;
            table.Controls.Clear();
            table.RowCount = rows.Count;
            for (int i = 0; i < rows.Count; i++)
            {
                FilterRow row = (FilterRow)rows[i];
                Label label = new Label();
                label.Text = row.Caption;
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                row.Operator.Width = 80;
                table.Controls.Add(label, 0, i);
                table.Controls.Add(row.Operator, 1, i);
                table.Controls.Add(row.Value, 2, i);
            }
        }

        internal void SetFilterHandler(SelectionHandler handler)
        {
            filterHandler = handler;
        }

        protected override string FormatDisplayText()
        {
            if (filterHandler == null)
                return null;
            FilterChangedEventArgs e = new FilterChangedEventArgs();
            filterHandler(this, e);
            return string.IsNullOrEmpty(e.FilterText) ? null : e.FilterText;
        }

        protected override void ClearCategories()
        {
            foreach (FilterRow row in rows)
            {
                row.Operator.SelectedIndex = 0;
                row.Value.Text = "";
            }
        }
    }
}
