namespace torveTec.PFO2
{
    using App.Drawing;

    partial class FilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ColumnHeaderButton fieldColumn;
        private ColumnHeaderButton operatorColumn;
        private ColumnHeaderButton valueColumn;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Panel buttonPanel;
        private ListingControl criteriaTable;
        private CategoryPicker2 categoryPicker;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.criteriaTable = new ListingControl();
            this.fieldColumn = new ColumnHeaderButton("", "Field", false, true, false, 90, System.Drawing.StringAlignment.Near);
            this.operatorColumn = new ColumnHeaderButton("", "Operator", false, true, false, 90, System.Drawing.StringAlignment.Near);
            this.valueColumn = new ColumnHeaderButton("", "Value", false, true, false, 150, System.Drawing.StringAlignment.Near);
            this.categoryPicker = new CategoryPicker2();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.applyButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // criteriaTable
            // 
            this.criteriaTable.Columns.AddRange(new ColumnHeaderButton[] { this.fieldColumn, this.operatorColumn, this.valueColumn });
            this.criteriaTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.criteriaTable.Name = "criteriaTable";
            this.criteriaTable.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.applyButton);
            this.buttonPanel.Controls.Add(this.clearButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(340, 58);
            this.buttonPanel.TabIndex = 1;
            // The slide-out is narrow (75 to 150 pixels), so the buttons stand one above the other
            // and take its width.
            this.applyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.applyButton.Location = new System.Drawing.Point(4, 4);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(332, 23);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "&Apply";
            this.clearButton.Anchor = this.applyButton.Anchor;
            this.clearButton.Location = new System.Drawing.Point(4, 31);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(332, 23);
            this.clearButton.TabIndex = 1;
            this.clearButton.Text = "&Clear";
            // 
            // FilterControl
            // 
            this.Controls.Add(this.criteriaTable);
            this.Controls.Add(this.buttonPanel);
            this.Name = "FilterControl";
            this.Size = new System.Drawing.Size(340, 200);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One row per criterion in the fixed order the filter builders read: description, category,
        /// reference, amount, to date, from date; each with its operator list and value box.
        /// </summary>
        private void SetupCriteria()
        {
            string[] fields = { "Description", "Category", "Reference", "Amount", "To Date", "From Date" };
            string[][] operators = { textOperators, categoryOperators, textOperators, amountOperators, dateOperators, dateOperators };
            for (int row = 0; row < fields.Length; row++)
            {
                criteriaTable.Items.Add(new ItemBase(fields[row]));
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.Text = fields[row];
                System.Windows.Forms.ComboBox operatorBox = new System.Windows.Forms.ComboBox();
                operatorBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                operatorBox.Items.AddRange(operators[row]);
                operatorBox.SelectedIndex = 0;
                System.Windows.Forms.Control input = row == 1 ? (System.Windows.Forms.Control)categoryPicker
                    : row >= 4 ? (System.Windows.Forms.Control)new System.Windows.Forms.DateTimePicker { Format = System.Windows.Forms.DateTimePickerFormat.Short } : new System.Windows.Forms.TextBox();
                criteriaTable.AddControl(label, 0, row);
                // Added as resizable, so a click leaves the focus in the box instead of giving it back to the table.
                criteriaTable.AddControl(operatorBox, 1, row, CellAlignment.Fill, true, false);
                criteriaTable.AddControl(input, 2, row, CellAlignment.Fill, true, false);
            }
        }
    }
}
