using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public partial class AccountPickerForm
	{
		private App.Drawing.ListingControl accountList;

		/// <summary>
		/// A drop-down list of accounts under the picker's button; OK (all accounts) below it.
		/// </summary>
		private void InitializeComponent() {
			this.accountList = new App.Drawing.ListingControl();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.accountList.Columns.Add(new App.Drawing.ColumnHeaderButton("NAME", "Account", false, true, false, 196, StringAlignment.Near));
			this.accountList.Location = new Point(2, 2);
			this.accountList.Name = "accountList";
			this.accountList.Size = new Size(200, 200);
			this.accountList.TabIndex = 0;
			this.okButton.Location = new Point(2, 206);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(98, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&All Accounts";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(104, 206);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(98, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(204, 234);
			this.Controls.Add(this.accountList);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "AccountPickerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
	}
}
