/*
 * Drives a wizard that sets the data folder, creates a new data file and then adds accounts
 * through the owning FinanceForm. The wizard's step event decides which of Back, Next and Finish
 * are live on each page, and typing a path enables Next only when that folder exists. The Create,
 * Finish and Import buttons call back into the owner, and each page change copies the browsed
 * folder into the owner's configuration.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace torveTec.PFO2 {
	/// <summary>
	/// Runs a wizard to create a new portfolio.
	/// </summary>
	public partial class NewAccountForm : System.Windows.Forms.Form {

		private System.ComponentModel.IContainer		components = null;
		private TextBox									tbLocation;
		private Button									btBrowse;
		private Button									btCreate;
		private Label									label1;
		private Label									label2;
		private Label									label3;
		private Button									btFinish;
		private Button									btImport;

		private FinanceForm				owner;
		private string					folderPath;

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public NewAccountForm(FinanceForm owner){
			this.InitializeComponent();
			this.owner		= owner;
			this.folderPath	= string.Empty;
			// Escape closes the form through the wizard's own cancel button.
			this.CancelButton = this.wdWizard1.CancelButton;
			
			this.wdWizard1.BackRestrict += new PageChangedHandler(wdWizard1_BackRestrict);
			this.wdWizard1.ForthRestrict += new StepChangedHandler(wdWizard1_ForthRestrict);
			this.btBrowse.Click	+= new EventHandler(btBrowse_Click);
			this.tbLocation.TextChanged	+= new EventHandler(tbLocation_TextChanged);
			this.btCreate.Click	+= new EventHandler(bdFinish_Click);
			this.btFinish.Click	+= new EventHandler(btFinish_Click);
			this.btImport.Click	+= new EventHandler(btImport_Click);

			this.wdWizard1.OnIndexChanged += new EventHandler(wdWizard1_IndexChanged);
		}
		
		private void wdWizard1_BackRestrict(object sender, PageEventArgs e)
		{
		}

		private void wdWizard1_ForthRestrict(object sender, StepEventArgs e)
		{
			// Page 0 always allows Next, page 1 only when the typed folder exists, and page 2 and
			// the last page never do; any other page keeps Next as it was.
			if(e.Index == 0){
				this.wdWizard1.NextEnabled = true;
			}
			else if(e.Index == 1){
				this.wdWizard1.NextEnabled = DirExists();
			}
			else if(e.Index == 2 || e.Index == this.wdWizard1.Pages.Count - 1){
				this.wdWizard1.NextEnabled = false;
			}

			// Back is off on the first page and on page 3, and Finish is on only on the last page.
			this.wdWizard1.BackEnabled	= (e.Index != 3 && e.Index != 0);
			this.wdWizard1.FinishEnabled	= (e.Index == this.wdWizard1.Pages.Count - 1);
		}

		private void wdWizard1_IndexChanged(object sender, EventArgs e){
			// Only the Browse dialog sets folderPath; each page change copies it to the data folder setting.
			this.owner.Config.PfoFolder = this.folderPath;
		}

		private void tbLocation_TextChanged(object sender, System.EventArgs e){
			this.wdWizard1.NextEnabled = this.DirExists();
		}

		private void btBrowse_Click(object sender, System.EventArgs e){
			FolderBrowserDialog	dlg = new FolderBrowserDialog();
			dlg.SelectedPath = this.folderPath;
			if(dlg.ShowDialog() == DialogResult.OK){
				this.folderPath = this.tbLocation.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// Creates the file once: Create is then disabled, and Back is locked so the user can only
		/// move on with Next.
		/// </summary>
		private void bdFinish_Click(object sender, System.EventArgs e){
			this.owner.NewFile();
			btCreate.Enabled = false;
			this.wdWizard1.BackEnabled = false;
			this.wdWizard1.NextEnabled = true;
		}

		private bool DirExists(){
			return Directory.Exists(this.tbLocation.Text);
		}

		private void btFinish_Click(object sender, System.EventArgs e) {
			// The true or false argument is the only difference between this button and Import;
			// after the first click the caption changes, and each further click adds one more.
			this.owner.SchedulePanel.AddAccount(true);
			btFinish.Text = "&Add Another Account";
		}

		private void btImport_Click(object sender, System.EventArgs e) {
			this.owner.SchedulePanel.AddAccount(false);
			btImport.Text = "Add Another &Investment";
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad (e);
			// Finish starts off until the step handler reaches the last page.
			this.wdWizard1.FinishEnabled = false;
		}
	}
}
