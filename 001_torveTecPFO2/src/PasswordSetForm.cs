/*
 * Builds a dialog on the shared options form base with two masked boxes for the new password and
 * its confirmation. OK is enabled only while both boxes hold the same text, and the caller reads
 * the result through GetNewPassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Sets the password of the data file: the new password typed twice; an empty one removes
	/// the protection.
	/// </summary>
	public class PasswordSetForm : OptionsFormBase
	{
		private Label lblNew;
		private Label lblConfirm;
		private TextBox tbNew;
		private TextBox tbConfirm;

		internal PasswordSetForm(DataFileManager manager)
		{
			this.lblNew = new Label();
			this.lblConfirm = new Label();
			this.tbNew = new TextBox();
			this.tbConfirm = new TextBox();
			this.lblNew.AutoSize = this.lblConfirm.AutoSize = true;
			this.lblNew.Location = new Point(12, 15);
			this.lblNew.Text = "New password";
			this.lblConfirm.Location = new Point(12, 45);
			this.lblConfirm.Text = "Confirm";
			this.tbNew.Location = new Point(110, 12);
			this.tbConfirm.Location = new Point(110, 42);
			this.tbNew.Size = this.tbConfirm.Size = new Size(162, 21);
			this.tbNew.UseSystemPasswordChar = this.tbConfirm.UseSystemPasswordChar = true;
			// Both boxes feed one handler, so an edit to either box rechecks the match.
			this.tbNew.TextChanged += new EventHandler(this.OnTextChanged);
			this.tbConfirm.TextChanged += new EventHandler(this.OnTextChanged);
			this.Controls.AddRange(new Control[] { this.lblNew, this.lblConfirm, this.tbNew, this.tbConfirm });
			this.Text = "Password";
		}

		internal string GetNewPassword()
		{
			return this.tbNew.Text;
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// The check runs only when the text changes; two empty boxes also match, so clearing
			// both enables OK.
			this.OkButton.Enabled = this.tbNew.Text == this.tbConfirm.Text;
		}
	}
}
