using System.Drawing;
using System.Windows.Forms;
using Preferences;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
	/// <summary>
	/// Tools > Options: the folders, start-up and transfer preferences on one PreferencesControl.
	/// The values are set before the dialog shows and read back after OK.
	/// </summary>
	public class PreferencesDialog : OptionsFormBase
	{
		private PreferencesControl preferences;
		private PrefsFoldersPage foldersPage;
		private StartupPreferencesPage startupPage;
		private GradientPanel transferPage;
		private TextBox tbFromBegin;
		private TextBox tbFromEnd;
		private TextBox tbToBegin;
		private TextBox tbToEnd;
		private CategoryPicker2 catPicker;

		public PreferencesDialog(ref Ledger ledger)
		{
			this.preferences = new PreferencesControl();
			this.foldersPage = new PrefsFoldersPage();
			this.startupPage = new StartupPreferencesPage();
			this.transferPage = new GradientPanel();
			this.tbFromBegin = new TextBox();
			this.tbFromEnd = new TextBox();
			this.tbToBegin = new TextBox();
			this.tbToEnd = new TextBox();
			this.catPicker = new CategoryPicker2();
			this.transferPage.Caption = "Transfers";
			this.transferPage.HeaderHeight = 24;
			this.AddRow("Transfer to: text before", this.tbToBegin, 40);
			this.AddRow("text after", this.tbToEnd, 68);
			this.AddRow("Transfer from: text before", this.tbFromBegin, 96);
			this.AddRow("text after", this.tbFromEnd, 124);
			this.AddRow("Investment transfer category", this.catPicker, 152);
			this.catPicker.BindLedger(ref ledger);
			this.preferences.Pages.AddRange(new GradientPanel[] { this.foldersPage, this.startupPage, this.transferPage });
			this.preferences.Buttons.AddRange(new OptionButton[] {
				new OptionButton { Page = this.foldersPage, Text = "Folders" },
				new OptionButton { Page = this.startupPage, Text = "At Startup" },
				new OptionButton { Page = this.transferPage, Text = "Transfers" } });
			this.preferences.Location = new Point(0, 0);
			this.preferences.Size = new Size(560, 300);
			this.preferences.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ClientSize = new Size(560, 340);
			this.OkButton.Location = new Point(392, 310);
			this.CancelButton.Location = new Point(473, 310);
			this.Controls.Add(this.preferences);
			this.Text = "Options";
		}

		private void AddRow(string text, Control box, int top)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, top + 3);
			label.Text = text;
			box.Location = new Point(180, top);
			box.Size = new Size(190, 21);
			this.transferPage.Controls.Add(label);
			this.transferPage.Controls.Add(box);
		}

		internal string DataFolder { get { return this.foldersPage.GetDataFolder(); } set { this.foldersPage.SetDataFolder(value); } }
		internal string BackupFolder { get { return this.foldersPage.GetBackupFolder(); } set { this.foldersPage.SetBackupFolder(value); } }
		internal string ReportsFolder { get { return this.foldersPage.GetReportsFolder(); } set { this.foldersPage.SetReportsFolder(value); } }
		internal bool LoadNothing { get { return this.startupPage.NoneRadioChecked; } set { this.startupPage.NoneRadioChecked = value; } }
		internal bool SelectHome { get { return this.startupPage.HomeRadioChecked; } set { this.startupPage.HomeRadioChecked = value; } }
		internal bool ShowTips { get { return this.startupPage.ShowTips; } set { this.startupPage.ShowTips = value; } }
		internal bool AutoProcess { get { return this.startupPage.AutomaticProcessing; } set { this.startupPage.AutomaticProcessing = value; } }
		internal bool ShowReminder { get { return this.startupPage.ShowReminder; } set { this.startupPage.ShowReminder = value; } }
		internal string TxFromBegin { get { return this.tbFromBegin.Text; } set { this.tbFromBegin.Text = value; } }
		internal string TxFromEnd { get { return this.tbFromEnd.Text; } set { this.tbFromEnd.Text = value; } }
		internal string TxToBegin { get { return this.tbToBegin.Text; } set { this.tbToBegin.Text = value; } }
		internal string TxToEnd { get { return this.tbToEnd.Text; } set { this.tbToEnd.Text = value; } }
		internal int TransferCategoryId { get { return this.catPicker.CatID; } set { this.catPicker.CatID = value; } }
	}
}
