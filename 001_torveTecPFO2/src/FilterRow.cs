using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// One field of the report filter panel: the column it filters, its operator list and its value box.
    /// Operator index 0 means no criterion; text fields offer Equals, Contains, Not Equal, Not Contain and
    /// numeric fields use their operator text as it stands.
    /// </summary>
    internal class FilterRow
    {
        private string field;
        private string caption;
        private ValueKind kind;
        private ComboBox operatorBox = new ComboBox();
        private TextBox valueBox = new TextBox();

        internal FilterRow(string field, string caption, ValueKind kind)
        {
            this.field = field;
            this.caption = caption;
            this.kind = kind;
            operatorBox.DropDownStyle = ComboBoxStyle.DropDownList;
            operatorBox.Items.AddRange(kind == ValueKind.Numeric
                ? new object[] { string.Empty, "=", ">=", "<=", "<>" }
                : new object[] { string.Empty, "Equals", "Contains", "Not Equal", "Not Contain" });
            operatorBox.SelectedIndex = 0;
        }

        internal string Field
        {
            get { return field; }
        }

        internal string Caption
        {
            get { return caption; }
        }

        internal ValueKind Kind
        {
            get { return kind; }
        }

        internal ComboBox Operator
        {
            get { return operatorBox; }
        }

        internal TextBox Value
        {
            get { return valueBox; }
        }
    }
}
