using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// The Options dialog: folders, start-up and transfer pages in one preferences control.
	/// </summary>
	public partial class AccountRecordView
	{
		private Preferences.PreferencesControl preferences;
		private PrefsFoldersPage textFields;
		private StartupPreferencesPage flagFields;
		private PrefsTransfersPage detailFields;

		private void InitializeComponent()
		{
			this.preferences = new Preferences.PreferencesControl();
			this.textFields = new PrefsFoldersPage();
			this.flagFields = new StartupPreferencesPage();
			this.detailFields = new PrefsTransfersPage();
			this.SuspendLayout();
			this.preferences.Dock = DockStyle.None;
			this.preferences.Location = new Point(0, 0);
			this.preferences.Size = new Size(560, 300);
			this.preferences.TabIndex = 0;
			this.AddPage(this.textFields);
			this.AddPage(this.flagFields);
			this.AddPage(this.detailFields);
			this.Controls.Add(this.preferences);
			this.ClientSize = new Size(560, 340);
			this.Name = "AccountRecordView";
			this.Text = "Options";
			this.ResumeLayout(false);
		}

		private void AddPage(Preferences.GradientPanel page)
		{
			Preferences.OptionButton button = new Preferences.OptionButton();
			button.Text = page.Caption;
			button.Page = page;
			this.preferences.Pages.AddPage(page);
			this.preferences.Buttons.AddItem(button);
		}
	}
}
