/*
 * Builds a password dialog on the shared options form base and keeps it open until the typed text,
 * hashed by the data file manager, equals the manager's stored hash; the caller then reads
 * Password.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Asks for the password of a protected data file; OK closes only when the password matches
	/// the hash stored in the file.
	/// </summary>
	public class PasswordPromptForm : OptionsFormBase
	{
		private DataFileManager manager;
		private Label lblPrompt;
		private TextBox tbPassword;

		internal PasswordPromptForm(DataFileManager manager, string fileName)
		{
			this.manager = manager;
			this.lblPrompt = new Label();
			this.tbPassword = new TextBox();
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.Location = new Point(12, 12);
			this.lblPrompt.Text = string.Format("Password for {0}:", Path.GetFileName(fileName));
			this.tbPassword.Location = new Point(12, 36);
			this.tbPassword.Size = new Size(260, 21);
			this.tbPassword.UseSystemPasswordChar = true;
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.tbPassword);
			this.Text = "Password";
			// With no dialog result on the button, a click no longer closes the form by itself, so
			// OnOkClick decides.
			this.OkButton.DialogResult = DialogResult.None;
			this.OkButton.Click += new EventHandler(this.OnOkClick);
		}

		internal string Password
		{
			get { return this.tbPassword.Text; }
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			if (this.manager.HashPassword(this.Password) == this.manager.PasswordHash)
			{
				this.DialogResult = DialogResult.OK;
				return;
			}
			// On a mismatch the form stays open, the prompt is relabelled and the text is selected
			// so the next attempt overwrites it.
			this.lblPrompt.Text = "Wrong password, try again:";
			this.tbPassword.SelectAll();
		}
	}
}
