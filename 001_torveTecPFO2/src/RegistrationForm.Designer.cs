namespace torveTec.PFO2
{
	using System.Drawing;
	using System.Windows.Forms;

	public partial class RegistrationForm
	{
		private WizardControl wizard;

		// Three pages: name and e-mail, the request with its Send button, and the closing note.
		private void InitializeComponent()
		{
			this.wizard = new WizardControl();
			this.infoLabel = new Label();
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.emailLabel = new Label();
			this.emailTextBox = new TextBox();
			this.requestTextBox = new RichTextBox();
			this.sendButton = new Button();
			Panel detailsPage = new Panel();
			Panel requestPage = new Panel();
			Panel donePage = new Panel();
			Label doneLabel = new Label();
			this.SuspendLayout();
			this.infoLabel.Location = new Point(12, 12);
			this.infoLabel.Size = new Size(370, 40);
			this.infoLabel.Text = "Enter your name and e-mail address to make a registration request.";
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new Point(12, 68);
			this.nameLabel.Text = "&Name";
			this.nameTextBox.Location = new Point(90, 65);
			this.nameTextBox.Size = new Size(290, 20);
			this.emailLabel.AutoSize = true;
			this.emailLabel.Location = new Point(12, 98);
			this.emailLabel.Text = "&E-mail";
			this.emailTextBox.Location = new Point(90, 95);
			this.emailTextBox.Size = new Size(290, 20);
			detailsPage.Controls.AddRange(new Control[] { this.infoLabel, this.nameLabel, this.nameTextBox, this.emailLabel, this.emailTextBox });
			this.requestTextBox.Location = new Point(12, 12);
			this.requestTextBox.ReadOnly = true;
			this.requestTextBox.Size = new Size(370, 180);
			this.sendButton.Location = new Point(12, 200);
			this.sendButton.Size = new Size(75, 23);
			this.sendButton.Text = "&Send";
			requestPage.Controls.AddRange(new Control[] { this.requestTextBox, this.sendButton });
			doneLabel.Location = new Point(12, 12);
			doneLabel.Size = new Size(370, 40);
			doneLabel.Text = "The request has been sent.";
			donePage.Controls.Add(doneLabel);
			this.wizard.Pages.Add(detailsPage);
			this.wizard.Pages.Add(requestPage);
			this.wizard.Pages.Add(donePage);
			this.wizard.Dock = DockStyle.Fill;
			this.ClientSize = new Size(400, 295);
			this.Controls.Add(this.wizard);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Registration";
			this.ResumeLayout(false);
		}
	}
}
