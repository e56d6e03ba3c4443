using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public partial class FinanceForm
	{
		// The left slide-out: its tab page holds the account tree, its content panel (panelMain)
		// the view panels.
		private App.Controls.LeftDockPanel leftDock;
		private App.Controls.TabPage accountsPage;
		private ToolStripMenuItem mnuFileBackup;
		private ToolStripMenuItem mnuFileRestore;
		private ToolStripMenuItem mnuFilePeriodEnd;
		private ToolStripMenuItem mnuViewHome;
		private ToolStripMenuItem mnuHelpStartup;
		private ToolStripMenuItem mnuHelpRegister;
		private ToolStripSeparator toolStripSeparator7;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new ImageList(this.components);
			this.mnuTop = new MenuStrip();
			this.mnuFile = new ToolStripMenuItem();
			this.mnuFileNew = new ToolStripMenuItem();
			this.mnuFileOpen = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.mnuFileSave = new ToolStripMenuItem();
			this.mnuFileSaveAs = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.mnuFileBackup = new ToolStripMenuItem();
			this.mnuFileRestore = new ToolStripMenuItem();
			this.mnuFilePeriodEnd = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.mnuFileExit = new ToolStripMenuItem();
			this.mnuView = new ToolStripMenuItem();
			this.mnuViewHome = new ToolStripMenuItem();
			this.mnuViewNetWorth = new ToolStripMenuItem();
			this.mnuViewAssets = new ToolStripMenuItem();
			this.mnuViewSchedule = new ToolStripMenuItem();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.mnuViewRefresh = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripMenuItem();
			this.mnuToolsReport = new ToolStripMenuItem();
			this.mnuToolsCategories = new ToolStripMenuItem();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.mnuToolsOptions = new ToolStripMenuItem();
			this.mnuToolsPasswords = new ToolStripMenuItem();
			this.mnuHelp = new ToolStripMenuItem();
			this.mnuHelpHelp = new ToolStripMenuItem();
			this.mnuHelpSearch = new ToolStripMenuItem();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.mnuHelpStartup = new ToolStripMenuItem();
			this.mnuHelpRegister = new ToolStripMenuItem();
			this.toolStripSeparator8 = new ToolStripSeparator();
			this.mnuAboutAbout = new ToolStripMenuItem();
			this.statusStrip1 = new StatusStrip();
			this.lblStatus = new ToolStripStatusLabel();
			this.progressBar = new ToolStripProgressBar();
			this.leftDock = new App.Controls.LeftDockPanel();
			this.accountsPage = new App.Controls.TabPage();
			this.panelMain = new Panel();
			this._panel_schedule = new AccountTreeControl();
			this._panel_Top = new TopPanel();
			this._panel_Cash = new LedgerControl();
			this._panel_NetWorth = new BankGroupControl();
			this._panel_Budget = new AccountDetailPanel();
			this._panelInvestItems = new InvestmentSetControl();
			this._panelInvest = new TransactionEditor();
			this._panel_Assets = new InvestmentSummaryControl();
			this._panelExpenses = new PortfolioGrid();
			this.mnuTop.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.leftDock.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new Size(16, 16);
			// 
			// mnuTop
			// 
			this.mnuTop.Items.AddRange(new ToolStripItem[] { this.mnuFile, this.mnuView, this.toolStripMenuItem2, this.mnuHelp });
			this.mnuTop.Location = new Point(0, 0);
			this.mnuTop.Name = "mnuTop";
			this.mnuTop.Size = new Size(610, 24);
			this.mnuTop.TabIndex = 0;
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuFileNew, this.mnuFileOpen, this.toolStripSeparator1, this.mnuFileSave, this.mnuFileSaveAs,
				this.toolStripSeparator2, this.mnuFileBackup, this.mnuFileRestore, this.mnuFilePeriodEnd,
				this.toolStripSeparator3, this.mnuFileExit });
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "&File";
			this.mnuFile.DropDownOpening += new EventHandler(this.mnuFile_DropDownOpening);
			this.mnuFileNew.Name = "mnuFileNew";
			this.mnuFileNew.ShortcutKeys = Keys.Control | Keys.N;
			this.mnuFileNew.Text = "&New";
			this.mnuFileNew.Click += new EventHandler(this.mnuFileNew_Click);
			this.mnuFileOpen.Name = "mnuFileOpen";
			this.mnuFileOpen.ShortcutKeys = Keys.Control | Keys.O;
			this.mnuFileOpen.Text = "&Open...";
			this.mnuFileOpen.Click += new EventHandler(this.mnuFileOpen_Click);
			this.mnuFileSave.Name = "mnuFileSave";
			this.mnuFileSave.ShortcutKeys = Keys.Control | Keys.S;
			this.mnuFileSave.Text = "&Save";
			this.mnuFileSave.Click += new EventHandler(this.mnuFileSave_Click);
			this.mnuFileSaveAs.Name = "mnuFileSaveAs";
			this.mnuFileSaveAs.Text = "Save &As...";
			this.mnuFileSaveAs.Click += new EventHandler(this.mnuFileSaveAs_Click);
			this.mnuFileBackup.Name = "mnuFileBackup";
			this.mnuFileBackup.Text = "&Backup...";
			this.mnuFileBackup.Click += new EventHandler(this.mnuFileBackup_Click);
			this.mnuFileRestore.Name = "mnuFileRestore";
			this.mnuFileRestore.Text = "&Restore...";
			this.mnuFileRestore.Click += new EventHandler(this.mnuFileRestore_Click);
			this.mnuFilePeriodEnd.Name = "mnuFilePeriodEnd";
			this.mnuFilePeriodEnd.Text = "&Period End Copy...";
			this.mnuFilePeriodEnd.Click += new EventHandler(this.mnuViewEOY_Click);
			this.mnuFileExit.Name = "mnuFileExit";
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new EventHandler(this.mnuFileExit_Click);
			// 
			// mnuView: the fixed views of SelectView, the slide-out and a refresh; they need a
			// data file.
			// 
			this.mnuView.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuViewHome, this.mnuViewNetWorth, this.mnuViewAssets, this.mnuViewSchedule,
				this.toolStripSeparator6, this.mnuViewRefresh });
			this.mnuView.Name = "mnuView";
			this.mnuView.Text = "&View";
			this.mnuView.DropDownOpening += delegate(object sender, EventArgs e)
			{
				foreach (ToolStripItem item in mnuView.DropDownItems)
					item.Enabled = _Controller != null;
			};
			this.mnuViewHome.Name = "mnuViewHome";
			this.mnuViewHome.Text = "&Home";
			this.mnuViewHome.Click += delegate(object sender, EventArgs e) { SelectView(-255); };
			this.mnuViewNetWorth.Name = "mnuViewNetWorth";
			this.mnuViewNetWorth.Text = "&Accounts";
			this.mnuViewNetWorth.Click += delegate(object sender, EventArgs e) { SelectView(-1); };
			this.mnuViewAssets.Name = "mnuViewAssets";
			this.mnuViewAssets.Text = "&Investments";
			this.mnuViewAssets.Click += delegate(object sender, EventArgs e) { SelectView(-2); };
			this.mnuViewSchedule.Name = "mnuViewSchedule";
			this.mnuViewSchedule.Text = "Account &Tree";
			this.mnuViewSchedule.Click += delegate(object sender, EventArgs e) { leftDock.TogglePin(); leftDock.SelectTabAt(0); };
			this.mnuViewRefresh.Name = "mnuViewRefresh";
			this.mnuViewRefresh.ShortcutKeys = Keys.F5;
			this.mnuViewRefresh.Text = "&Refresh";
			this.mnuViewRefresh.Click += delegate(object sender, EventArgs e) { RefreshView(); };
			// 
			// toolStripMenuItem2: Tools
			// 
			this.toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuToolsReport, this.mnuToolsCategories, this.toolStripSeparator5,
				this.mnuToolsOptions, this.mnuToolsPasswords });
			this.toolStripMenuItem2.Name = "mnuTools";
			this.toolStripMenuItem2.Text = "&Tools";
			this.toolStripMenuItem2.DropDownOpening += delegate(object sender, EventArgs e)
			{
				mnuToolsReport.Enabled = mnuToolsCategories.Enabled = _Controller != null;
			};
			this.mnuToolsReport.Name = "mnuToolsReport";
			this.mnuToolsReport.Text = "&Reports...";
			this.mnuToolsReport.Click += new EventHandler(this.mnuViewReports_Click);
			this.mnuToolsCategories.Name = "mnuToolsCategories";
			this.mnuToolsCategories.Text = "&Categories...";
			this.mnuToolsCategories.Click += new EventHandler(this.mnuToolsCategories_Click);
			this.mnuToolsOptions.Name = "mnuToolsOptions";
			this.mnuToolsOptions.Text = "&Options...";
			this.mnuToolsOptions.Click += new EventHandler(this.mnuToolsOptions_Click);
			this.mnuToolsPasswords.Name = "mnuToolsPasswords";
			this.mnuToolsPasswords.Text = "&Passwords...";
			this.mnuToolsPasswords.Click += new EventHandler(this.mnuToolsPasswords_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuHelpHelp, this.mnuHelpSearch, this.toolStripSeparator7, this.mnuHelpStartup,
				this.toolStripSeparator8, this.mnuHelpRegister, this.mnuAboutAbout });
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Text = "&Help";
			this.mnuHelpHelp.Name = "mnuHelpHelp";
			this.mnuHelpHelp.ShortcutKeys = Keys.F1;
			this.mnuHelpHelp.Text = "&Contents";
			this.mnuHelpHelp.Click += new EventHandler(this.mnuHelpHelp_Click);
			this.mnuHelpSearch.Name = "mnuHelpSearch";
			this.mnuHelpSearch.Text = "&Search";
			this.mnuHelpSearch.Click += new EventHandler(this.mnuHelpSearch_Click);
			this.mnuHelpStartup.Name = "mnuHelpStartup";
			this.mnuHelpStartup.Text = "Startup &Tips";
			this.mnuHelpStartup.Click += new EventHandler(this.mnuHelpStartup_Click);
			this.mnuHelpRegister.Name = "mnuHelpRegister";
			this.mnuHelpRegister.Text = "&Register...";
			this.mnuHelpRegister.Click += new EventHandler(this.mnuPasswd_Click);
			this.mnuAboutAbout.Name = "mnuAboutAbout";
			this.mnuAboutAbout.Text = "&About PFO...";
			this.mnuAboutAbout.Click += new EventHandler(this.mnuHelpAbout_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.lblStatus, this.progressBar });
			this.statusStrip1.Location = new Point(0, 428);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new Size(610, 22);
			this.statusStrip1.TabIndex = 2;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(150, 16);
			this.progressBar.Step = 1;
			this.progressBar.Visible = false;
			// 
			// leftDock: hidden until a data file is opened or made
			// 
			this.leftDock.Controls.Add(this.panelMain);
			this.leftDock.Content = this.panelMain;
			this.leftDock.Dock = DockStyle.Fill;
			this.leftDock.Images = this.imageList1;
			this.leftDock.Name = "leftDock";
			this.leftDock.PinHandler.Add(this.accountsPage);
			this.leftDock.Size = new Size(610, 404);
			this.leftDock.TabIndex = 1;
			this.leftDock.Visible = false;
			// 
			// accountsPage
			// 
			this.accountsPage.Controls.Add(this._panel_schedule);
			this.accountsPage.Name = "accountsPage";
			this.accountsPage.Title = "Accounts";
			this.accountsPage.Caption = "Accounts";
			this._panel_schedule.Dock = DockStyle.Fill;
			this._panel_schedule.Name = "_panel_schedule";
			this._panel_schedule.TabIndex = 0;
			// 
			// panelMain: the view panels; SelectView enables the one it shows
			// 
			this.panelMain.Controls.AddRange(new Control[] {
				this._panelExpenses, this._panel_Assets, this._panelInvest, this._panelInvestItems,
				this._panel_Budget, this._panel_NetWorth, this._panel_Cash, this._panel_Top });
			this.panelMain.Name = "panelMain";
			this.panelMain.TabIndex = 0;
			this._panel_Top.Name = "_panel_Top";
			this._panel_Cash.Name = "_panel_Cash";
			this._panel_NetWorth.Name = "_panel_NetWorth";
			this._panel_Budget.Name = "_panel_Budget";
			this._panelInvestItems.Name = "_panelInvestItems";
			this._panelInvest.Name = "_panelInvest";
			this._panel_Assets.Name = "_panel_Assets";
			this._panelExpenses.Name = "_panelExpenses";
			// 
			// FinanceForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(610, 450);
			this.Controls.Add(this.leftDock);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.mnuTop);
			this.MainMenuStrip = this.mnuTop;
			this.Name = "FinanceForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "PFO";
			this.mnuTop.ResumeLayout(false);
			this.mnuTop.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panelMain.ResumeLayout(false);
			this.leftDock.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
