namespace torveTec.PFO2 {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Ledger = torveTec.PFO2.CategorySelection;

    partial class TransferForm {
        private Ledger m_data;
        private System.ComponentModel.IContainer components = null;
        private Label label5;
        private Label label6;
        private Label label1;
        private Label label2;
        private ComboBox cbRef;
        private Label label3;
        private TextBox tbDescription;
        private Label label4;
        private Label label7;
        private TextBox tbNote;
        private ColorComboBox cbFlags;
        private DateTimePicker dateTimePicker1;
        private ComboBox cbToAccount;
        private CategoryPicker2 catPickerCtrl1;
        private System.Data.DataView dv;
        private Label label8;
        private ShadowDialogs.TitledGroupBox wdGroupBox1;
        private ShadowDialogs.HorizontalSeparator wdHorzLine2;
        private ShadowDialogs.NumericTextBox tbAmount;

        internal int GetToAccountID {
            get {
                CategorySelection.TransactionRow row = (CategorySelection.TransactionRow)dv[cbToAccount.SelectedIndex].Row;
                return row.Id;
            }
        }
        internal string Reference {
            get { return this.cbRef.Text; }
            set { this.cbRef.Text = value; }
        }
        internal DateTime Date {
            get { return dateTimePicker1.Value; }
            set { dateTimePicker1.Value = value; }
        }
        internal string Description {
            get { return this.tbDescription.Text; }
            set { this.tbDescription.Text = value; }
        }
        internal decimal Amount {
            get { return this.tbAmount.Value; }
            set { this.tbAmount.Value = value; }
        }
        internal string Note {
            get { return this.tbNote.Text; }
            set { this.tbNote.Text = value; }
        }
        internal int FlagIndex {
            get { return this.cbFlags.SelectedIndex; }
            set { cbFlags.SelectedIndex = value; }
        }
        internal int CategoryId {
            get { return this.catPickerCtrl1.CatID; }
            set { catPickerCtrl1.CatID = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.wdGroupBox1 = new ShadowDialogs.TitledGroupBox();
            this.catPickerCtrl1 = new CategoryPicker2();
            this.cbFlags = new ColorComboBox();
            this.wdHorzLine2 = new ShadowDialogs.HorizontalSeparator();
            this.label7 = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbAmount = new ShadowDialogs.NumericTextBox();
            this.cbToAccount = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbRef = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.wdGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.OkButton.Enabled = false;
            this.OkButton.Location = new System.Drawing.Point(97, 248);
            // 
            // buttonCancel
            // 
            this.CancelButton.Location = new System.Drawing.Point(178, 248);
            // 
            // wdGroupBox1
            // 
            this.wdGroupBox1.SetEdges(Borders.BorderEdges.All);
            this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
            this.wdGroupBox1.SetCaption(null);
            this.wdGroupBox1.Controls.Add(this.catPickerCtrl1);
            this.wdGroupBox1.Controls.Add(this.cbFlags);
            this.wdGroupBox1.Controls.Add(this.wdHorzLine2);
            this.wdGroupBox1.Controls.Add(this.label7);
            this.wdGroupBox1.Controls.Add(this.tbNote);
            this.wdGroupBox1.Controls.Add(this.label8);
            this.wdGroupBox1.Controls.Add(this.tbAmount);
            this.wdGroupBox1.Controls.Add(this.cbToAccount);
            this.wdGroupBox1.Controls.Add(this.label5);
            this.wdGroupBox1.Controls.Add(this.label6);
            this.wdGroupBox1.Controls.Add(this.label4);
            this.wdGroupBox1.Controls.Add(this.tbDescription);
            this.wdGroupBox1.Controls.Add(this.label3);
            this.wdGroupBox1.Controls.Add(this.cbRef);
            this.wdGroupBox1.Controls.Add(this.label2);
            this.wdGroupBox1.Controls.Add(this.label1);
            this.wdGroupBox1.Controls.Add(this.dateTimePicker1);
            this.wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            this.wdGroupBox1.SetFillBackground(false);
            this.wdGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.wdGroupBox1.Name = "wdGroupBox1";
            this.wdGroupBox1.SetGradientAngle(0F);
            this.wdGroupBox1.Size = new System.Drawing.Size(320, 216);
            this.wdGroupBox1.TabIndex = 0;
            this.wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
            this.wdGroupBox1.SetRoundCorners(false);
            // 
            // catPickerCtrl1
            // 
            this.catPickerCtrl1.BackColor = System.Drawing.Color.Transparent;
            this.catPickerCtrl1.CatID = -2;
            this.catPickerCtrl1.Location = new System.Drawing.Point(70, 90);
            this.catPickerCtrl1.Name = "catPickerCtrl1";
            this.catPickerCtrl1.Size = new System.Drawing.Size(100, 21);
            this.catPickerCtrl1.TabIndex = 11;
            // 
            // cbFlags
            // 
            this.cbFlags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFlags.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbFlags.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFlags.FormattingEnabled = true;
            this.cbFlags.Location = new System.Drawing.Point(73, 189);
            this.cbFlags.Name = "cbFlags";
            this.cbFlags.Size = new System.Drawing.Size(45, 22);
            this.cbFlags.TabIndex = 16;
            // 
            // wdHorzLine2
            // 
            this.wdHorzLine2.BackColor = System.Drawing.Color.Transparent;
            this.wdHorzLine2.SetIsLocked(false);
            this.wdHorzLine2.Location = new System.Drawing.Point(12, 124);
            this.wdHorzLine2.Name = "wdHorzLine2";
            this.wdHorzLine2.Size = new System.Drawing.Size(299, 2);
            this.wdHorzLine2.SetBorderStyle(System.Windows.Forms.Border3DStyle.Etched);
            this.wdHorzLine2.TabIndex = 12;
            this.wdHorzLine2.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "&Note";
            // 
            // tbNote
            // 
            this.tbNote.Location = new System.Drawing.Point(73, 137);
            this.tbNote.Multiline = true;
            this.tbNote.Name = "tbNote";
            this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNote.Size = new System.Drawing.Size(237, 46);
            this.tbNote.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 193);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "&Flag";
            // 
            // tbAmount
            // 
            this.tbAmount.SetAllowNegative(false);
            this.tbAmount.Location = new System.Drawing.Point(223, 90);
            this.tbAmount.Name = "tbAmount";
            this.tbAmount.Size = new System.Drawing.Size(84, 21);
            this.tbAmount.TabIndex = 1;
            this.tbAmount.Text = "0.00";
            this.tbAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbAmount.SetLinkedBox(null);
            this.tbAmount.Value = ((decimal)(new decimal(new int[] {
            0,
            0,
            0,
            131072})));
            this.tbAmount.WordWrap = false;
            // 
            // cbToAccount
            // 
            this.cbToAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToAccount.FormattingEnabled = true;
            this.cbToAccount.Location = new System.Drawing.Point(70, 10);
            this.cbToAccount.Name = "cbToAccount";
            this.cbToAccount.Size = new System.Drawing.Size(115, 21);
            this.cbToAccount.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "To &Account";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(178, 93);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "A&mount";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "&Category";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(70, 64);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(237, 21);
            this.tbDescription.TabIndex = 9;
            this.tbDescription.WordWrap = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "&Description";
            // 
            // cbRef
            // 
            this.cbRef.FormattingEnabled = true;
            this.cbRef.Items.AddRange(new object[] {
            "DEP",
            "CHQ",
            "ATM",
            "EFT",
            "TXFR"});
            this.cbRef.Location = new System.Drawing.Point(228, 38);
            this.cbRef.Name = "cbRef";
            this.cbRef.Size = new System.Drawing.Size(79, 21);
            this.cbRef.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(172, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "R&eference";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Da&te";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(70, 38);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(84, 21);
            this.dateTimePicker1.TabIndex = 5;
            // 
            // TransferForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(344, 276);
            this.Controls.Add(this.wdGroupBox1);
            this.Name = "TransferForm";
            this.Text = "Transfer";
            this.Controls.SetChildIndex(this.CancelButton, 0);
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.Controls.SetChildIndex(this.wdGroupBox1, 0);
            this.wdGroupBox1.ResumeLayout(false);
            this.wdGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
