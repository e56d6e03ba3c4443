namespace torveTec.PFO2 {
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the OK/Cancel dialogs: both buttons sit at the bottom right, OK answers Enter and
    /// Cancel answers Esc. A dialog adds its own controls and may move the buttons.
    /// </summary>
    public class OptionsFormBase : Form {
        private Button okButton;
        private Button cancelButton;

        internal Button OkButton {
            get { return okButton; }
        }

        internal new Button CancelButton {
            get { return cancelButton; }
        }

        public OptionsFormBase() {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(116, 80);
            this.okButton.Name = "btnOK";
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.Location = new Point(197, 80);
            this.cancelButton.Name = "btnCancel";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            base.CancelButton = this.cancelButton;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 112);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // A dialog that leaves the buttons where this constructor put them gets them in its
            // own bottom right corner.
            if (this.okButton.Location == new Point(116, 80) && this.ClientSize != new Size(284, 112)) {
                this.okButton.Location = new Point(this.ClientSize.Width - 168, this.ClientSize.Height - 32);
                this.cancelButton.Location = new Point(this.ClientSize.Width - 87, this.ClientSize.Height - 32);
            }
        }
    }
}
