namespace torveTec.PFO2
{
    using System.Drawing;
    using System.Windows.Forms;
    using App.Drawing;

    public partial class RegisterForm
    {
        private Button btnReset;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.comboBox1 = new ComboBox();
            this.textBox1 = new TextBox();
            this.expenditure1 = new CategoryPicker2();
            this.cbo_Type = new ComboBox();
            this.message1 = new ShadowDialogs.NumericTextBox();
            this.CheckedIDTextBox = new TextBox();
            this.btn_Status = new Button();
            this.cbo_PC = new ColorComboBox();
            this.btn_Clear = new Button();
            this.btnReset = new Button();
            this.splitList1 = new ListingControl();
            this.arColumnHeader = new ColumnHeaderButton("", "", true, false, false, 22, StringAlignment.Center);
            this.arColumnHeader2 = new ColumnHeaderButton("NOTE", "Description", true, true, false, 160, StringAlignment.Near);
            this.arColumnHeader3 = new ColumnHeaderButton("CAT", "Category", true, true, false, 130, StringAlignment.Near);
            this.arColumnHeader4 = new ColumnHeaderButton("AMOUNT", "Amount", true, true, false, 75, StringAlignment.Far);
            this.ctxmnu_Transaction = new ContextMenuStrip(this.components);
            this.mnu_Add = new ToolStripMenuItem();
            this.mnu_Edit = new ToolStripMenuItem();
            this.mnu_CTog = new ToolStripMenuItem();
            this.SuspendLayout();
            Label[] labels = { this.label1, this.label2, this.label3, this.label4, this.label9, this.label5, this.label6, this.label8, this.label7 };
            string[] captions = { "&Date", "&Num", "De&scription", "&Category", "&Type", "&Amount", "N&ote", "&Flag", "Status" };
            Point[] places = { new Point(12, 15), new Point(220, 15), new Point(12, 42), new Point(12, 69), new Point(220, 69),
                new Point(12, 96), new Point(12, 123), new Point(12, 177), new Point(220, 177) };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = places[i];
                labels[i].Text = captions[i];
                this.Controls.Add(labels[i]);
            }
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(85, 12);
            this.dateTimePicker1.Size = new Size(110, 20);
            this.comboBox1.Items.AddRange(new object[] { "DEP", "CHQ", "ATM", "EFT", "TXFR" });
            this.comboBox1.Location = new Point(290, 12);
            this.comboBox1.Size = new Size(110, 21);
            this.textBox1.Location = new Point(85, 39);
            this.textBox1.MaxLength = 40;
            this.textBox1.Size = new Size(315, 20);
            this.expenditure1.Location = new Point(85, 66);
            this.expenditure1.Size = new Size(110, 21);
            this.cbo_Type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_Type.Items.AddRange(new object[] { "Increase", "Decrease" });
            this.cbo_Type.Location = new Point(290, 66);
            this.cbo_Type.Size = new Size(110, 21);
            this.message1.Location = new Point(85, 93);
            this.message1.Size = new Size(110, 20);
            this.CheckedIDTextBox.Location = new Point(85, 120);
            this.CheckedIDTextBox.MaxLength = 256;
            this.CheckedIDTextBox.Multiline = true;
            this.CheckedIDTextBox.ScrollBars = ScrollBars.Vertical;
            this.CheckedIDTextBox.Size = new Size(315, 48);
            this.cbo_PC.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbo_PC.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_PC.Location = new Point(85, 174);
            this.cbo_PC.Size = new Size(60, 22);
            this.btn_Status.Location = new Point(290, 172);
            this.btn_Status.Size = new Size(110, 23);
            this.mnu_Add.Text = "&Add Split...";
            this.mnu_Add.Click += new System.EventHandler(this.MenuItem1_Click);
            this.mnu_Edit.Text = "&Edit Split...";
            this.mnu_Edit.Click += new System.EventHandler(this.MenuItem2_Click);
            this.mnu_CTog.Text = "&Cleared";
            this.mnu_CTog.Click += new System.EventHandler(this.btnCTog_Click);
            this.ctxmnu_Transaction.Items.AddRange(new ToolStripItem[] { this.mnu_Add, this.mnu_Edit, this.mnu_CTog });
            this.ctxmnu_Transaction.Opening += new System.ComponentModel.CancelEventHandler(this.p1_Closing);
            this.splitList1.Columns.AddRange(new ColumnHeaderButton[] { this.arColumnHeader, this.arColumnHeader2, this.arColumnHeader3, this.arColumnHeader4 });
            this.splitList1.ContextMenuStrip = this.ctxmnu_Transaction;
            this.splitList1.List.ContextMenuStrip = this.ctxmnu_Transaction;
            this.splitList1.HeaderHeight = 22;
            this.splitList1.Location = new Point(12, 210);
            this.splitList1.Size = new Size(388, 150);
            // OnLoad sizes the form to the list plus 50 pixels, so the buttons share one row below it.
            this.btn_Clear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btn_Clear.Location = new Point(12, 372);
            this.btn_Clear.Size = new Size(110, 23);
            this.btn_Clear.Text = "&Use Split Total";
            this.btn_Clear.Visible = false;
            this.btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnReset.Location = new Point(128, 372);
            this.btnReset.Size = new Size(110, 23);
            this.btnReset.Text = "Clear Sp&lits";
            this.OkButton.Location = new Point(244, 372);
            this.CancelButton.Location = new Point(325, 372);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.expenditure1);
            this.Controls.Add(this.cbo_Type);
            this.Controls.Add(this.message1);
            this.Controls.Add(this.CheckedIDTextBox);
            this.Controls.Add(this.cbo_PC);
            this.Controls.Add(this.btn_Status);
            this.Controls.Add(this.splitList1);
            this.Controls.Add(this.btn_Clear);
            this.Controls.Add(this.btnReset);
            this.ClientSize = new Size(412, 404);
            this.Text = "Transaction";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // Rebuilds the split rows from Splits, each with a cleared check box in the first column,
        // and selects the row at index, or the last row for -1.
        private void SelectSplit(int index)
        {
            this.splitList1.RemoveAllControls();
            this.splitList1.ClearItems();
            for (int i = 0; i < this.Splits.Count; i++)
            {
                this.splitList1.Items.Add(new CategoryBase(i));
                CheckBox box = new CheckBox();
                box.Checked = ((Split)this.Splits[i]).Cleared;
                this.splitList1.AddControl(box, 0, i);
            }
            this.splitList1.ScrollToItem(index == -1 ? this.Splits.Count - 1 : index, true);
            this.splitList1.Refresh();
        }
    }
}
