/*
 * A report picker that replaces its pick button with a three-column table of label, operator and
 * value, one row per FilterRow, inside the header bar. It doesn't build the clause itself:
 * FormatDisplayText raises the handler given to SetFilterHandler and returns the text that handler
 * puts into the event arguments. The saved value keeps each row's operator index and value text,
 * and ParseAccountId restores them by position. SetColumns must therefore run before restoring, or
 * there are no rows to fill.
 */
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
        /// <summary>
        /// Null until SetFilterHandler is called; while it is null the picker reports no filter.
        /// </summary>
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
            // Puts the table on top of the header bar's other children so that it is not covered.
            table.BringToFront();
            Name = "RptPickerMultiField";
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The table is kept 14 px narrower and 22 px shorter than the control; a 300 x 120
            // picker gives a 286 x 98 table.
            table.Size = new Size(Width - 14, Height - 22);
        }

        internal ArrayList Rows
        {
            get { return rows; }
        }

        internal void SetColumns(ArrayList columns)
        {
            // Keeps the caller's list itself, so Rows returns that same list and any later change
            // to it shows there.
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
                // The operator column is fixed at 80 px, and each FilterRow goes into table row i,
                // in list order.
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
            // An empty text counts as no filter, the same as null.
            return string.IsNullOrEmpty(e.FilterText) ? null : e.FilterText;
        }

        protected override void ClearCategories()
        {
            foreach (FilterRow row in rows)
            {
                // Index 0 resets each operator, so every operator list needs at least one item.
                row.Operator.SelectedIndex = 0;
                row.Value.Text = "";
            }
        }

        /// <summary>
        /// Each row's operator index and value as "index,value", the rows joined by tabs
        /// </summary>
        protected override string FormatValueText()
        {
            string[] values = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                values[i] = string.Format("{0},{1}", ((FilterRow)rows[i]).Operator.SelectedIndex, ((FilterRow)rows[i]).Value.Text);
            return string.Join("\t", values);
        }

        protected override void ParseAccountId(string data)
        {
            string[] values = data.Split('\t');
            // Saved values beyond the row count are ignored, and rows without a saved value keep
            // their current state.
            for (int i = 0; i < rows.Count && i < values.Length; i++)
            {
                FilterRow row = (FilterRow)rows[i];
                // At most two parts, so commas in the value survive: "1,a,b" gives index 1 and
                // value "a,b".
                string[] parts = values[i].Split(new char[] { ',' }, 2);
                int index;
                // A line saved before the filter was kept is empty and leaves the rows as they are.
                if (int.TryParse(parts[0], out index))
                {
                    row.Operator.SelectedIndex = index;
                    row.Value.Text = parts[1];
                }
            }
        }
    }
}
