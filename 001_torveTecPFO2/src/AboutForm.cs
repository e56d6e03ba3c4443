/*
 * A fixed, centred About dialog showing the title from Localizer plus version and licensee lines,
 * which stay blank until the caller fills them through SetVersionText and SetUserName. OK is both
 * the accept and the cancel button, so Enter and Esc both close it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// The About box: the program's title, the version and the licensee line set by the caller.
    /// </summary>
    public class AboutForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label titleLabel;
        private Label versionLabel;
        private Label userLabel;
        private Button okButton;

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
            this.titleLabel = new Label();
            this.versionLabel = new Label();
            this.userLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.titleLabel.Location = new Point(12, 12);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(310, 24);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = Localizer.AppTitle;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new Point(12, 44);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(310, 18);
            this.versionLabel.TabIndex = 1;
            // 
            // userLabel
            // 
            this.userLabel.Location = new Point(12, 66);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new Size(310, 18);
            this.userLabel.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(247, 96);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(334, 131);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.userLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + Application.ProductName;
            this.ResumeLayout(false);
        }

        public AboutForm()
        {
            InitializeComponent();
        }

        internal void SetVersionText(string text)
        {
            versionLabel.Text = text;
        }

        internal void SetUserName(string text)
        {
            userLabel.Text = text;
        }
    }
}
