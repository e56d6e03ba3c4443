/*
 * A borderless dialog, kept off the taskbar, with one text box and OK and Cancel buttons; Enter
 * closes it with OK and Escape with Cancel, and the caller must place it because its start
 * position is manual.
 */
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public class CategoryEditForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button okButton;

        private Button cancelButton;

        private TextBox nameBox;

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
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(14, 28);
            this.okButton.Name = "btnOK";
            this.okButton.Size = new System.Drawing.Size(53, 20);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(72, 28);
            this.cancelButton.Name = "btnCancel";
            this.cancelButton.Size = new System.Drawing.Size(53, 20);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tbName
            // 
            this.nameBox.Location = new System.Drawing.Point(3, 3);
            this.nameBox.Name = "tbName";
            this.nameBox.Size = new System.Drawing.Size(133, 20);
            this.nameBox.TabIndex = 3;
            // 
            // CatEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(138, 52);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.nameBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "CatEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CatEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Hides Form.Name, so inside this class Name means the text box contents; for that reason
        /// InitializeComponent writes base.Name to set the control name.
        /// </summary>
        internal new string Name
        {
            get { return this.nameBox.Text; }
            set { this.nameBox.Text = value; }
        }

        public CategoryEditForm()
        {
            InitializeComponent();
        }
    }
}
