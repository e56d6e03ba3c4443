/*
 * A borderless, manually placed dialog that asks for a non-negative amount and a date. Enter
 * closes it with OK and Escape with Cancel. Amount and TradeDate read and write the two controls
 * directly, so a caller sets them before showing the dialog and reads them after OK.
 */
using System;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class TransactionEditDialog : Form
    {
        private System.ComponentModel.IContainer components;

        private Button cancelButton;

        private Button okButton;
        private DateTimePicker datePicker;
        private ShadowDialogs.TitledGroupBox groupPanel;
        private SmallInputControl amountBox;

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
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.groupPanel = new ShadowDialogs.TitledGroupBox();
            this.amountBox = new SmallInputControl();
            this.groupPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(73, 72);
            this.cancelButton.Name = "btnCancel";
            this.cancelButton.Size = new System.Drawing.Size(54, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(13, 72);
            this.okButton.Name = "btnOK";
            this.okButton.Size = new System.Drawing.Size(54, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker1
            // 
            this.datePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker.Location = new System.Drawing.Point(29, 36);
            this.datePicker.Name = "dateTimePicker1";
            this.datePicker.Size = new System.Drawing.Size(83, 20);
            this.datePicker.TabIndex = 1;
            // 
            // wdGroupBox1
            // 
            this.groupPanel.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            this.groupPanel.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
            this.groupPanel.SetCaption(null);
            this.groupPanel.Controls.Add(this.datePicker);
            this.groupPanel.Controls.Add(this.okButton);
            this.groupPanel.Controls.Add(this.cancelButton);
            this.groupPanel.Controls.Add(this.amountBox);
            this.groupPanel.SetEdges(Borders.BorderEdges.All);
            this.groupPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel.SetGradientAngle(0F);
            this.groupPanel.SetGradientStartColor(System.Drawing.Color.Empty);
            this.groupPanel.SetGradientEndColor(System.Drawing.Color.Empty);
            this.groupPanel.SetFillBackground(false);
            this.groupPanel.Location = new System.Drawing.Point(0, 0);
            this.groupPanel.Name = "wdGroupBox1";
            this.groupPanel.Size = new System.Drawing.Size(140, 100);
            this.groupPanel.TabIndex = 1;
            this.groupPanel.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
            this.groupPanel.SetRoundCorners(false);
            // 
            // pfoNumericTextBox1
            // 
            this.amountBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.amountBox.SetAllowNegative(false);
            this.amountBox.Location = new System.Drawing.Point(29, 9);
            this.amountBox.Name = "pfoNumericTextBox1";
            this.amountBox.Size = new System.Drawing.Size(83, 20);
            this.amountBox.TabIndex = 0;
            this.amountBox.Text = "0.00";
            this.amountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.amountBox.SetLinkedBox(null);
            this.amountBox.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.amountBox.WordWrap = false;
            // 
            // pfoEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(140, 100);
            this.ControlBox = false;
            this.Controls.Add(this.groupPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuoteEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.groupPanel.ResumeLayout(false);
            this.groupPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        internal decimal Amount
        {
            get { return this.amountBox.Value; }
            set { this.amountBox.Value = value; }
        }

        internal DateTime TradeDate
        {
            get { return this.datePicker.Value; }
            set { this.datePicker.Value = value; }
        }

        public TransactionEditDialog()
        {
            InitializeComponent();
        }
    }
}
