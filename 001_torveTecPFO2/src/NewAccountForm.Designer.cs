using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2 {
	public partial class NewAccountForm {

		private WizardControl	wdWizard1;

		/// <summary>
		/// Four pages: welcome, data folder, create the file, add the first accounts.
		/// </summary>
		private void InitializeComponent(){
			this.wdWizard1	= new WizardControl();
			this.label1		= new Label();
			this.label2		= new Label();
			this.tbLocation	= new TextBox();
			this.btBrowse	= new Button();
			this.label3		= new Label();
			this.btCreate	= new Button();
			this.btFinish	= new Button();
			this.btImport	= new Button();
			Panel welcomePage	= new Panel();
			Panel folderPage	= new Panel();
			Panel createPage	= new Panel();
			Panel accountsPage	= new Panel();
			this.SuspendLayout();
			this.label1.Location	= new Point(12, 12);
			this.label1.Size		= new Size(380, 60);
			this.label1.Text		= "This wizard creates a new portfolio file. Choose the folder it goes in, create it, then add its first accounts.";
			welcomePage.Controls.Add(this.label1);
			this.label2.Location	= new Point(12, 12);
			this.label2.Size		= new Size(380, 20);
			this.label2.Text		= "Folder for the portfolio file:";
			this.tbLocation.Location	= new Point(12, 36);
			this.tbLocation.Size		= new Size(330, 20);
			this.tbLocation.ReadOnly	= true;
			this.tbLocation.TabIndex	= 0;
			this.btBrowse.Location	= new Point(348, 35);
			this.btBrowse.Size		= new Size(27, 22);
			this.btBrowse.TabIndex	= 1;
			this.btBrowse.Text		= "...";
			folderPage.Controls.Add(this.label2);
			folderPage.Controls.Add(this.tbLocation);
			folderPage.Controls.Add(this.btBrowse);
			this.label3.Location	= new Point(12, 12);
			this.label3.Size		= new Size(380, 40);
			this.label3.Text		= "Click Create to start the new portfolio.";
			this.btCreate.Location	= new Point(12, 56);
			this.btCreate.Size		= new Size(120, 23);
			this.btCreate.TabIndex	= 0;
			this.btCreate.Text		= "&Create";
			createPage.Controls.Add(this.label3);
			createPage.Controls.Add(this.btCreate);
			this.btFinish.Location	= new Point(12, 12);
			this.btFinish.Size		= new Size(180, 23);
			this.btFinish.TabIndex	= 0;
			this.btFinish.Text		= "&Add Account";
			this.btImport.Location	= new Point(12, 44);
			this.btImport.Size		= new Size(180, 23);
			this.btImport.TabIndex	= 1;
			this.btImport.Text		= "Add &Investment";
			accountsPage.Controls.Add(this.btFinish);
			accountsPage.Controls.Add(this.btImport);
			this.wdWizard1.Pages.Add(welcomePage);
			this.wdWizard1.Pages.Add(folderPage);
			this.wdWizard1.Pages.Add(createPage);
			this.wdWizard1.Pages.Add(accountsPage);
			this.wdWizard1.Dock	= DockStyle.Fill;
			this.wdWizard1.Name	= "wdWizard1";
			this.ClientSize		= new Size(420, 260);
			this.Controls.Add(this.wdWizard1);
			this.FormBorderStyle	= FormBorderStyle.FixedDialog;
			this.MaximizeBox		= false;
			this.MinimizeBox		= false;
			this.Name			= "NewAccountForm";
			this.StartPosition	= FormStartPosition.CenterParent;
			this.Text			= "New Portfolio";
			this.ResumeLayout(false);
		}
	}
}
