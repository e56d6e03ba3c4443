/*
 * Runs the main window of a personal finance program: it checks the licence and configuration at
 * start, reopens the last data file, and switches a set of docked panels to match the account
 * picked in the tree. Each file session goes through InitControllers, which creates a new Ledger
 * and binds every panel to it, then ControllerStart, which lets the panels load from it.
 * SaveCurrent is the common exit path: New, Open, Save As, Backup and closing all pass through it.
 * It writes the ledger, then the window and panel layout, then the configuration. A separate
 * import path turns a version 1 file into an XML DataSet and copies its tables into a fresh ledger
 * in a fixed order. The status strip's label and progress bar are cleared by a one-shot timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ShadowDialogs;
using Ledger = torveTec.PFO2.CategorySelection;
using BudgetController = torveTec.PFO2.AccountDetailPanel;
using InvestmentGroupAccountPanel = torveTec.PFO2.InvestmentSetControl;
using ReportView = torveTec.PFO2.InvestmentSummaryControl;
using PortfolioView = torveTec.PFO2.PortfolioGrid;
using SummaryDialog = torveTec.PFO2.NewAccountForm;
using LicenceDialog = torveTec.PFO2.RegistrationForm;
using AboutBox = torveTec.PFO2.AboutForm;

namespace torveTec.PFO2
{
	/// <summary>
	/// MAIN FORM
	/// </summary>
	public partial class FinanceForm : Form
	{
		const string const_pfoExt = "pfo";
		/// <summary>
		/// Open and Save As both use this filter, so the dialogs only list files with the pfo
		/// extension.
		/// </summary>
		const string const_pfoFilter = "PFO Data files (*.pfo)|*.pfo";

		const string MSG_APPERR = "Application Error";
		const string MSG_APPERR2 = "PFO cannot continue\\n and will now exit";
		const string MSG_PROMPT2 = "Are you sure you want to continue?";



		//MAIN FORM CONTROLS

		private IContainer components;

		private ToolStripMenuItem mnuFileExit;
		private ToolStripMenuItem mnuAboutAbout;
		private ToolStripMenuItem mnuFile;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem mnuFileSaveAs;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem mnuView;
		private ToolStripMenuItem mnuHelp;
		private ToolStripMenuItem mnuHelpHelp;
		private ImageList imageList1;
		private ToolStripMenuItem mnuFileSave;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem mnuFileNew;
		private ToolStripMenuItem mnuFileOpen;
		private MenuStrip mnuTop;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem mnuToolsPasswords;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem mnuToolsOptions;
		private ToolStripMenuItem mnuToolsReport;
		private StatusStrip statusStrip1;
		private Panel panelMain;

		private LedgerControl _panel_Cash;

		private TopPanel _panel_Top;

		

		private ToolStripStatusLabel lblStatus;

		

		private AccountTreeControl _panel_schedule;
		private BankGroupControl _panel_NetWorth;
		private ReportView _panel_Assets;
		private BudgetController _panel_Budget;

		private ToolStripMenuItem mnuViewCash;
		private ToolStripMenuItem mnuViewAssets;
		private ToolStripMenuItem mnuViewSchedule;
		private ToolStripMenuItem mnuViewBudget;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem mnuViewRefresh;
		private ToolStripMenuItem mnuViewNetWorth;
		private ToolStripMenuItem mnuToolsCategories;
		private TransactionEditor _panelInvest;
		private InvestmentGroupAccountPanel _panelInvestItems;
		private PortfolioView _panelExpenses;
		private ToolStripMenuItem mnuViewExpenses;
		private ToolStripMenuItem mnuAdvanced;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripProgressBar progressBar;
		private ToolStripMenuItem mnuHelpSearch;
		

		/// <summary>
		/// MAIN OBJECTS
		/// </summary>
		/// 
		internal string[] viewGroupNames = {"Cash Flow Group",
				"Cash Flow Account",
				"Budget",
				"Investment Group",
				"Investment"};

		Ledger _Controller;
		PfoConfig _Handler;
		DataFileManager _MenuHandler;

		/// <summary>
		/// True while the ledger has no file name yet (new file, fresh import, or Save As).
		/// SaveCurrent then asks for a name with a save dialog and resets this to false when it
		/// finishes.
		/// </summary>
		bool starting = false;
		/// <summary>
		/// Set by InitControllers and cleared at the end of ControllerStart. While it is true,
		/// SaveCurrent does not raise the data-changed event.
		/// </summary>
		bool isLoaded = false;
		/// <summary>
		/// Set when the licence file is missing or the licence check fails. OnLoad then ends the
		/// process before the window is shown.
		/// </summary>
		bool bCantContinue = false;
		/// <summary>
		/// Set when the configuration does not validate. OnLoad treats it the same as bCantContinue
		/// and exits.
		/// </summary>
		bool importing = false;

		/// <summary>
		/// Single-shot timer that clears the status label and hides the progress bar. Its interval
		/// is reset to wait (1000 ms) after every tick.
		/// </summary>
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
		int wait = 1000;
		/// <summary>
		/// The sentinel -999 matches no view number that SelectView handles, so the first
		/// SelectView call after a reset always redraws.
		/// </summary>
		int curr_selection = -999;

		/// <summary>
		/// Backing delegate for the data-changed notification. It is changed only through
		/// AddDataChangedHandler and RemoveDataChangedHandler.
		/// </summary>
		private EventHandler _onCurrentChanged;
		
		/// <summary>
		/// Base 'Dispose' method.
		/// Ensures objects are disposed when form ends
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region CONSTRUCTOR		

		/// <summary>
		/// CONSTRUCTOR
		/// </summary>
		public FinanceForm()
		{
			InitializeComponent();

			// Double-clicking the form background opens the same about box as the About menu item.
			DoubleClick += delegate(object sender, EventArgs e) { FinanceForm_DoubleClick((object)null, (EventArgs)null); };
			
			#region SET UP OBJECTS
				_Handler = new PfoConfig(this);
				
				Document = new DataFileManager(this);
				_panel_Cash.Dock = System.Windows.Forms.DockStyle.Fill;
				_panel_Budget.Dock = System.Windows.Forms.DockStyle.Fill;
				SchedulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
				PanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
				NetWorthPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				AssetsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				ExpensesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				InvestItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			#endregion
			// When the licence or configuration check fails, RestoreTab and the timer setup are
			// skipped. This is harmless because OnLoad then exits before the form appears.
			if (!bCheckLicence())
				return;

			RestoreTab();
			t.Interval = wait;
			t.Tick += new EventHandler(t_Tick);			
		}

		/// <summary>
		/// Checks the licence and the configuration
		/// </summary>
		private bool bCheckLicence()
		{
			// The checks run in a fixed order: licence file present, configuration valid, licence
			// accepted. The first failure sets the flag that OnLoad reads and returns false.
			if (Localizer.Store.HasLicenceFile)
			{
				Localizer.Store.LoadLicence(this);
			}
			else
			{
				ShowProgress("Licence missing", true);
				bCantContinue = true;
				return false;
			}

			// An invalid configuration sets importing rather than bCantContinue. Either flag makes
			// OnLoad exit.
			if (!Config.ValidateConfiguration())
			{
				importing = true;
				return false;
			}
			else if (!Localizer.Store.CheckLicence())
			{
				bCantContinue = true;
				return false;
			}

			return true;
		}

		

		private void FinanceForm_DoubleClick(object sender, EventArgs e)
		{
			mnuAboutAbout_Click((object)null, (EventArgs)null);
		}

		#endregion

		#region MAIN FORM FUNCTIONS
		
		/// <summary>
		/// FORM LOAD
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (bCantContinue || importing)
			{
				Application.Exit();				
				// Under Mono an exit asked for before the message loop runs is lost and the window
				// would stay and go on to OnShown, so the process ends here.
				Environment.Exit(0);
				return;
			}

			base.OnLoad(e);
			
			RestoreWindow();
		}

		
		/// <summary>
		/// FORM SHOWN		
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			
			// Reopens the last file unless the user chose to start empty. If the file no longer
			// exists, its name is cleared so the next start does not try it again.
			if (Config.StartWithNone == false && Config.DataFileName != string.Empty)
			{
				if (File.Exists(Config.DataFileName))
				{
					if (this.OpenDataFile(Config.DataFileName))
					{
						// DataActiveAccountID is written by SelectView. -255 means the home view,
						// so either the "home at start" option or a saved home selection opens the
						// top panel; any other id is selected through the tree.
						if (Config.DataHomeAtStart || (Config.DataActiveAccountID == -255))
							this.SelectView(-255);
						else
							SchedulePanel.Tree.SelectByValue((object)Config.DataActiveAccountID);
					}						
				}
				else
					Config.DataFileName = "";
			}
				
			// On the first run the summary dialog appears before the tips dialog. The tips dialog
			// is then shown with mode 0, and with mode -1 on later runs.
			if (Config.FirstTimeRun)
				ShowSummary();
			
			if (Config.TipsAtStart)
				ShowStartupDialog(Config.FirstTimeRun ? 0 : -1);
			
		}
		
		
		/// <summary>
		/// FORM CLOSING
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{		
			
			// Closing always goes through SaveCurrent, which may show a save dialog for an unnamed
			// ledger. Cancelling that dialog skips the save but does not cancel the close.
			SaveCurrent();			
			base.OnClosing(e);
		}


		private void InitControllers()
		{
			// The previous ledger is cleared and disposed before it is replaced. Panels still
			// bound to it are rebound below to the new one.
			if (Controller != null)
			{
				Controller.Clear();
				Controller.Dispose();
			}

			Controller = new Ledger();
			// The view shown next is shown from the new ledger, even the one shown now (Home's lists).
			curr_selection = -999;
			IsLoaded = true;

			// Every panel receives the ledger field by reference. Binding must happen here, before
			// ControllerStart, which asks these panels to load and subscribe.
			_panel_schedule.BindLedger(ref _Controller);
			_panel_Cash.BindLedgerTable(ref _Controller);
			_panel_Budget.BindDataSet(ref _Controller);
			PanelTop.LoadDataSet(ref _Controller);
			NetWorthPanel.SetLedger(ref _Controller);
			_panel_Assets.BindDatabase(ref _Controller);
			ExpensesPanel.BindLedger(ref _Controller);
			InvestItemsPanel.BindDatabase(ref _Controller);
			InvestPanel.BindLedger(ref _Controller);
		}

		/// <summary>
		/// Called after InitControllers and after any data has been put into the new ledger. Each
		/// panel reads the ledger's contents here. Due recurring items are processed only when that
		/// option is on. Clearing IsLoaded at the end lets SaveCurrent raise the data-changed event
		/// again.
		/// </summary>
		private void ControllerStart(bool loadData)
		{
			SetTitle();
			_panel_schedule.LoadTree();
			_panel_Cash.SubscribeToTable();			
			_panel_Budget.SubscribeEvents();
			NetWorthPanel.InitializeBindings();
			PanelTop.RefreshView();
			_panel_Assets.RefreshHoldings();
			ExpensesPanel.RefreshData();
			InvestPanel.SubscribeLedger();
			InvestItemsPanel.RefreshSummary();
			if (Config.AutoProcessRecurringTransactions)
				CashPanel.TransShortcut.ProcessDueItems();
			IsLoaded = false;
		}
		#endregion

		#region FILE FUNCS
		private void mnuFile_DropDownOpening(object sender, EventArgs e)
		{
			// Save is enabled only when the ledger reports unsaved changes, the same test
			// mnuFileSave_Click applies.
			mnuFileSave.Enabled = _Controller != null && _Controller.HasChanges();
			// Backup, restore and the period-end copy work on the open ledger.
			mnuFileBackup.Enabled = mnuFileRestore.Enabled = mnuFilePeriodEnd.Enabled = _Controller != null;
		}

		private void mnuFileNew_Click(object sender, EventArgs e)
		{
			NewFile();
		}

		/// <summary>
		/// The current session is saved first, possibly with a dialog. Then the file name is
		/// cleared and a new ledger is built. Setting starting and IsModified makes the first save
		/// ask for a file name, even if nothing has been entered yet.
		/// </summary>
		internal void NewFile()
		{
			if (Controller != null)
				SaveCurrent();

			Config.DataFileName = "";
			
			InitControllers();
			
			SetTitle();

			starting = true;
			
			Document.IsModified = true;
			// A new file has no password, whatever file was open before.
			Document.Password = "";

			ControllerStart(true);
			
			SelectView(-255);
			((Control)leftDock).Visible = true;
		}


		/// <summary>
		/// Returns false only when LoadDataFile rejects the file; the current ledger is then left
		/// untouched. Otherwise a new ledger is built and filled.
		/// </summary>
		private bool OpenDataFile(string filename)
		{
			if (!Document.LoadDataFile(filename))
				return false;

			Config.DataFileName = filename;
			InitControllers();		
	
			bool _completed = Document.ReadDataFile(_Controller, filename);

			if (_completed)
			{

				ControllerStart(true);
				// Accepting changes right after loading keeps the freshly read rows from counting
				// as unsaved edits. Without it, Save would be enabled and the file rewritten on
				// close.
				_Controller.AcceptChanges();
				starting = false;
				((Control)leftDock).Visible = true;
			}
			else				
				Config.DataFileName = "";

			return true;
		}
		
		
		/// <summary>
		/// Save the current data session
		/// </summary>
		private void SaveCurrent()
		{
			ProgressBar.Style = ProgressBarStyle.Marquee;
			SetProgressStatus("Saving ...", true, true);
			// Handlers added with AddDataChangedHandler are told about the save first, except
			// between InitControllers and the end of ControllerStart.
			if (!IsLoaded)
				RaiseDataChanged();

			//open saveas dialog for new file
			if (Config.PfoFolder != "" || ChooseDataFolder())
			{
				bool cancelled = false;
				// A save happens when the ledger has changes, is still unnamed, or the document is
				// flagged as modified. With no ledger at all, only the layout and configuration
				// are saved.
				if (
					Controller != null &&
						(
							Controller.HasChanges() ||
							starting ||
							Document.IsModified
						)
					)
				{
					if (starting)
					{
						SaveFileDialog sd = new SaveFileDialog();
						sd.InitialDirectory = Config.PfoFolder;
						sd.AddExtension = true;
						sd.DefaultExt = const_pfoExt;
						sd.Filter = const_pfoFilter;

						if (sd.ShowDialog((IWin32Window)this) != DialogResult.OK)
							cancelled = true;
						else
						{
							Config.DataFileName = sd.FileName;
							SetTitle();
						}
					}
					if (!cancelled)
					{
						// The file is written to Config.DataFileName. For a new ledger, the dialog
						// above has just set this name.
						Document.SaveDataFile(Controller, Config.DataFileName, Document.DateEntryName, Document.FileDate.ToString("s"));
						Controller.AcceptChanges();
					}
				}

				// Cancelling the save dialog also skips saving the layout and configuration, so
				// that cancelled session leaves no trace in the settings.
				if (!cancelled)
				{
					SaveTab();
					Config.SaveConfiguration();
				}
			}

			starting = false;
			ProgressBar.Style = ProgressBarStyle.Blocks;
			ClearProgress();
		}

		//Override save location option
		internal bool ChooseDataFolder()
		{
			// Besides the folder, the dialog also sets the home-at-start and start-empty options.
			// These are stored on OK even when the chosen folder does not exist and false is
			// returned.
			OptionsDialog sfl = new OptionsDialog(this);
			sfl.DataFolder = Config.PfoFolder;
			if (sfl.ShowDialog() == DialogResult.OK)
			{
				Config.PfoFolder = sfl.DataFolder;
				Config.DataHomeAtStart = sfl.SelectHome;
				Config.StartWithNone = sfl.LoadNothing;

				if (Directory.Exists(Config.PfoFolder))
					return true;
			}
			return false;
		}

		private void mnuFileOpen_Click(object sender, EventArgs e)
		{
			ImportPreviousVersion();
		}

		/// <summary>
		/// Saves the current session, then imports a version 1 file picked by the user. The legacy
		/// file is converted into an XML temp file, read into a DataSet, and its tables are copied
		/// into a new ledger. The new ledger is then started as an unnamed, modified document, so
		/// the next save asks where to write it in the new format.
		/// </summary>
		private void ImportPreviousVersion()
		{
			if (Controller != null)
				SaveCurrent();

			bool errored = false;

			DataSet _dataSet = null;

			OpenFileDialog od = new OpenFileDialog();
			od.InitialDirectory = Config.PfoFolder;
			od.Filter = const_pfoFilter;

			if (od.ShowDialog() == DialogResult.OK)
			{

				this.Cursor = Cursors.WaitCursor;
				SetProgressStatus("Importing Previous Version ...", true, true);
				ProgressBar.Maximum = 14;
				string _tempDir = Path.GetTempPath();
				// The temp path is always the same file name in the user's temp folder, and it is
				// deleted after each import attempt.
				string _tempPath = string.Format("{0}\\{1}", _tempDir, "oldpfo.tmp");

				#region  LOAD VERSION 1
				System.IO.Stream outfile = System.IO.File.Create(_tempPath);
				System.IO.Stream inputstream = System.IO.File.OpenRead(od.FileName);

				try
				{
					// If the file is not a version 1 file, errored is set and the current ledger
					// is kept. Both streams are closed before the temp file is read or deleted.
					LegacyConverter.Convert(inputstream, outfile);
				}
				catch (LegacyFormatException)
				{
					ShowProgress("OOPS - Not a version 1 datafile", false);
					errored = true;
				}
				
				inputstream.Close();
				outfile.Close();
				#endregion

				//if all went well, switch over
				if (!errored)
				{
					Config.DataFileName = "";
					InitControllers();

					starting = true;
					Document.IsModified = true;					

					Document.Password = "";

					_dataSet = new DataSet();
					using (FileStream inF = File.OpenRead(_tempPath))
					{
						_dataSet.ReadXml(inF);
					}

					ProgressBar.PerformStep();
					// The order matters. Categories must exist before transactions, recurring
					// items and splits, because FindCategoryId searches the new ledger's Category
					// table. Transactions must exist before splits (their TR_ID parents), before
					// ResetSplitCategories (which reads the split child rows) and before
					// UpdateTransferMemos (which looks up both sides of a transfer).
					ImportAccounts(ref _dataSet);					
					ProgressBar.PerformStep();
					// pfo1 cats
					ImportCategories(ref _dataSet);					
					ProgressBar.PerformStep();

					// input dtRecur
					ImportTransactions(ref _dataSet);					
					ProgressBar.PerformStep();					
					// input Items
					ImportRecurring(ref _dataSet);					
					ProgressBar.PerformStep();					
					//split trans
					ImportSplits(ref _dataSet);					
					ProgressBar.PerformStep();					
					//Set split transaction item = -1
					ResetSplitCategories();					
					ProgressBar.PerformStep();					
					//reset tx accounts & cooment
					UpdateTransferMemos();					
					ProgressBar.PerformStep();					
					// investments
					ImportInvestments(ref _dataSet);					
					ProgressBar.PerformStep();					
					// itnrans
					ImportInvestmentTransactions(ref _dataSet);					
					ProgressBar.PerformStep();					
					// prices
					ImportPrices(ref _dataSet);					

					ProgressBar.PerformStep();					
					ControllerStart(true);					
					ProgressBar.PerformStep();

					SelectView(-255);
					_dataSet.Dispose();
				}

				File.Delete(_tempPath);

				this.Cursor = Cursors.Default;
				ClearProgress();
				((Control)leftDock).Visible = true;
			}
		}



		#endregion

		#region DATA FILE UPDATE

		// !reset account values from transactions account
		private void ImportAccounts(ref DataSet _dataSet)
		{
			CategorySelection.TransactionRow item;
			foreach (DataRow aRow in _dataSet.Tables["ACCOUNTS"].Rows)
			{
				item = _Controller.Accounts.NewAccountsRow();
				item.Name = aRow["NAME"].ToString();
				item.Balance = (decimal)aRow["BALANCE"];
				item.Flags = (int)aRow["FLAGS"];
				item.Bank = aRow["BANK"].ToString();
				item.Description = aRow["DESCRIPTION"].ToString();
				item.Web = aRow["WEB"].ToString();
				item.AccountType = (int)AccountKind.CashFlowAccount;

				if (aRow["LAST_TRANS"].GetType() != System.Type.GetType("System.DBNull"))
					item.LastTrans = (DateTime)aRow["LAST_TRANS"];
				else
					item.LastTrans = DateTime.Today;

				if (aRow["LAST_RECON"].GetType() != System.Type.GetType("System.DBNull"))
					item.LastRecon = (DateTime)aRow["LAST_RECON"];
				else
					item.SetLastReconNull();

				item.Id = (int)aRow["AC_ID"];
				item.Code = aRow["SORT_CODE"].ToString();
				item.Number = aRow["ACNUMBER"].ToString();
				item.Note = aRow["COMMENT"].ToString();

				_Controller.Accounts.Rows.Add(item);
			}
		}

		/// <summary>
		/// Category ids and parent ids are copied unchanged, so the parent links from the old file
		/// keep working in the new table.
		/// </summary>
		private void ImportCategories(ref DataSet _dataSet)
		{
			CategorySelection.AccountRow item;
			foreach (DataRow aRow in _dataSet.Tables["CATEGORY"].Rows)
			{
				item = _Controller.Category.NewCategoryRow();
				item.Id = (int)aRow["CAT_ID"];
				item.Name = aRow["NAME"].ToString();
				item.ParentId = (int)aRow["PARENT_ID"];

				_Controller.Category.Rows.Add(item);
			}
		}

		/// <summary>
		/// Only the part after the last colon is matched, so "Auto:Fuel" looks for a category named
		/// "Fuel". Matching is exact and case-sensitive, and the first row in table order wins when
		/// names repeat. Text that is empty or ends in a colon returns -2, which callers turn into
		/// a null category.
		/// </summary>
		internal int FindCategoryId(string txt)
		{
			string[] _array = txt.Split(':');

			if (_array.Length > 0 && _array[_array.Length - 1].Length > 0)
				foreach (CategorySelection.AccountRow c in _Controller.Category)
				{
					if (c.Name.Equals(_array[_array.Length - 1]))
					{
						return c.Id;
					}
				}

			return -2;
		}

		// !set split transactions back to -1 !
		private void ResetSplitCategories()
		{
			// A transaction that owns split rows through the FK_TRANS_TRANS_SPLIT relation gets
			// category -1, so its category comes from its splits instead of the value imported
			// with it.
			foreach (CategorySelection.SummaryRow s in _Controller.Trans.Rows)
			{
				if (s.GetChildRows("FK_TRANS_TRANS_SPLIT").Length > 0)
				{
					s.Category = -1;
				}
			}
		}

		private void ImportTransactions(ref DataSet _dataSet)
		{
			CategorySelection.SummaryRow item;

			foreach (DataRow aRow in _dataSet.Tables["TRANS"].Rows)
			{
				item = _Controller.Trans.NewTransRow();
				item.Id = (int)aRow["TR_ID"];
				item.AccountId = (int)aRow["AC_ID"];
				item.TrDate = (DateTime)aRow["TRDATE"];
				item.Reference = aRow["REF"].ToString();
				item.Flags = (int)aRow["FLAGS"];
				// Old flag codes are remapped: 8 becomes 4, 4 becomes 3, anything above 8 becomes
				// 0, and every other value is kept.
				if (item.Flags == 8)
					item.Flags = 4;
				else if (item.Flags == 4)
					item.Flags = 3;
				else if(item.Flags > 8)
					item.Flags = 0;

				int _clr = (int)aRow["CLR"];
				item.Cleared = Convert.ToByte(_clr);
				item.Description = aRow["PAYEE"].ToString();
				item.Note = aRow["MEMO"].ToString();
				item.TxId = (int)aRow["TX"];
				decimal _value = new decimal(0);
				// The two old columns become one signed amount: RECEIVE 40 gives +40, while
				// RECEIVE 0 with SPEND 25.50 gives -25.50.
				if ((decimal)aRow["RECEIVE"] > decimal.Zero)
					_value = (decimal)aRow["RECEIVE"];
				else
					_value = -(decimal)aRow["SPEND"];
				item.Amount = _value;
				int _cat = FindCategoryId(aRow["CAT"].ToString());
				if (_cat == -2)
					item.SetCategoryNull(); //cat = -1;
				else
					item.Category = _cat; // !set category number

				_Controller.Trans.Rows.Add(item);
			}
		}

		// !reset TX Acount for transactions
		private void UpdateTransferMemos()
		{
			CategorySelection.SummaryRow row;
			CategorySelection.TransactionRow _acc;

			foreach (CategorySelection.SummaryRow item in _Controller.Trans.Rows)
			{
				if (item.TxId != -1)
				{
					row = _Controller.Trans.FindById(item.TxId);
					if (row != null)
					{
						_acc = row.GetParentRow("FK_ACCOUNTS_TRANS") as CategorySelection.TransactionRow;
						item.Description = string.Format("{0} {1} {2}", item.Description, (item.Amount < decimal.Zero ? "to" : "from"), _acc.Name);
					}
				}
			}
		}

		private void ImportRecurring(ref DataSet _dataSet)
		{
			CategorySelection.RecurRow newItem;
			int _cat;

			foreach (DataRow aRow in _dataSet.Tables["RECUR"].Rows)
			{
				newItem = _Controller.Recur.NewRecurRow();
				newItem.Id = (int)aRow["RECUR_ID"];
				newItem.Note = aRow["MEMO"].ToString();
				newItem.Description = aRow["PAYEE"].ToString();
				newItem.AccountId = (int)aRow["AC_ID"];
				newItem.DueDate = (DateTime)aRow["DUE_DATE"];
				newItem.Reference = aRow["REF"].ToString();
				newItem.Remind = (int)aRow["REMIND"];
				newItem.Every = (int)aRow["EVERY"];
				newItem.Flags = (int)aRow["FLAGS"];
				newItem.TxToAccount = (int)aRow["TX_TO_AC"];
				newItem.Split = (int)aRow["SPLIT"];
				newItem.TrType = Convert.ToByte((int)aRow["TR_TYPE"]);
				newItem.Amount = (decimal)aRow["AMOUNT"];
				if (newItem.Amount == 0)
					newItem.Amount = -newItem.Amount;
				// The category is looked up by name the same way as for transactions, with -2
				// turned into a null category.
				_cat = FindCategoryId(aRow["CAT"].ToString());
				if (_cat == -2)
					newItem.SetCategoryNull(); //cat = -1;
				else
					newItem.Category = _cat; // !set category number

				_Controller.Recur.Rows.Add(newItem);
			};
		}

		private void ImportSplits(ref DataSet _dataSet)
		{
			CategorySelection.TransSplitRow newItem;
			int _cat;

			foreach (DataRow aRow in _dataSet.Tables["TRANS_SPLIT"].Rows)
			{
				newItem = _Controller.TransSplit.NewTransSplitRow();
				// TR_ID is copied as-is, so each split attaches to the transaction imported with
				// that id.
				newItem.Id = (int)aRow["ID"];
				newItem.TrId = (int)aRow["TR_ID"];
				newItem.Note = aRow["NOTE"].ToString();
				newItem.Amount = (decimal)aRow["AMOUNT"];

				_cat = FindCategoryId(aRow["NAME"].ToString());
				if (_cat == -2)
					newItem.SetCategoryNull(); //cat = -1;
				else
					newItem.Category = _cat; // !set category number

				_Controller.TransSplit.Rows.Add(newItem);

			};
		}

		/// <summary>
		/// Investments become rows in the same Accounts table with the Investment kind. ParentId -2
		/// is the same number SelectView passes to the investment set panel for its root view.
		/// INV_ID becomes the account Id, so ITRANS and IPRICES rows keep pointing at it.
		/// </summary>
		private void ImportInvestments(ref DataSet _dataSet)
		{
			CategorySelection.TransactionRow item;

			foreach (DataRow aRow in _dataSet.Tables["INVESTMENT"].Rows)
			{
				item = _Controller.Accounts.NewAccountsRow();
				item.Name = aRow["NAME"].ToString();
				item.ParentId = -2;
				item.Balance = (decimal)aRow["BALANCE"];
				item.Description = aRow["DESCRIPTION"].ToString();
				item.Bank = aRow["FIN_INST"].ToString();
				item.Web = aRow["WEB"].ToString();
				item.AccountType = (int)AccountKind.Investment;

				if (aRow["LAST_TRANS"].GetType() != System.Type.GetType("System.DBNull"))
					item.LastTrans = (DateTime)aRow["LAST_TRANS"];
				else
					item.LastTrans = DateTime.Today;

				item.Id = (int)aRow["INV_ID"];
				item.Code = aRow["DIV"].ToString();
				item.Number = aRow["INUMBER"].ToString();
				item.Note = aRow["NOTE"].ToString();

				_Controller.Accounts.Rows.Add(item);
			}
		}

		private void ImportInvestmentTransactions(ref DataSet _dataSet)
		{
			CategorySelection.ItransRow item;
			decimal _qty;

			foreach (DataRow aRow in _dataSet.Tables["ITRANS"].Rows)
			{
				item = _Controller.Itrans.NewItransRow();
				item.InvId = (int)aRow["INV_ID"];
				item.TrType = (int)aRow["TRTYPE"];
				item.TrDate = (DateTime)aRow["TRDATE"];
				item.Description = aRow["DESCRIPTION"].ToString();
				item.Amount = (decimal)aRow["AMOUNT"];

				// Type 2 rows carry only a cash value, so price and quantity are left null. For
				// other types the quantity is negated when the type is 0. For example, price 12.50
				// with QTY 10 and type 0 gives Qty -10 and TrValue -125.
				if (item.TrType == 2)
				{
					item.TrValue = item.Amount;
					item.SetPriceNull();
					item.SetQtyNull();
				}
				else
				{
					item.Price = (decimal)aRow["PRICE"];
					_qty = (decimal)aRow["QTY"];
					item.Qty = item.TrType == 0 ? -_qty : _qty;
					item.TrValue = item.Price * item.Qty;
				}
				
				_Controller.Itrans.Rows.Add(item);
			}
		}

		private void ImportPrices(ref DataSet _dataSet)
		{
			CategorySelection.TransactionRecord item;

			foreach (DataRow aRow in _dataSet.Tables["IPRICES"].Rows)
			{
				item = _Controller.Iprices.NewIpricesRow();
				item.InvId = (int)aRow["INV_ID"];
				item.TrDate = (DateTime)aRow["TRDATE"];
				item.Price = (decimal)aRow["PRICE"];

				_Controller.Iprices.Rows.Add(item);
			}
		}
		#endregion

		#region GET CONTROLS
		/// <summary>
		/// The setter is used only when InitControllers swaps in a new ledger. Panels hold the
		/// reference they were given at binding time.
		/// </summary>
		internal Ledger Controller
		{
			get { return _Controller; }
			set { _Controller = value; }
		}

		internal AccountTreeControl SchedulePanel
		{
			get { return _panel_schedule; }
		}

		internal LedgerControl CashPanel
		{
			get { return _panel_Cash; }
		}

		internal BudgetController BudgetPanel
		{
			get { return _panel_Budget; }
		}

		internal TopPanel PanelTop
		{
			get { return _panel_Top; }
		}

		internal BankGroupControl NetWorthPanel
		{
			get { return _panel_NetWorth; }
		}

		internal ReportView AssetsPanel
		{
			get { return _panel_Assets; }
		}

		internal PortfolioView ExpensesPanel
		{
			get { return _panelExpenses; }
		}

		internal InvestmentGroupAccountPanel InvestItemsPanel
		{
			get { return _panelInvestItems; }
		}

		internal TransactionEditor InvestPanel
		{
			get { return _panelInvest; }
		}

		internal PfoConfig Config
		{
			get { return _Handler; }
		}        

		internal DataFileManager Document
		{
			get { return _MenuHandler; }
			set { _MenuHandler = value; }
		}

		public bool IsLoaded
		{
			get { return isLoaded; }
			set { isLoaded = value; }
		}

		internal ToolStripProgressBar ProgressBar
		{
			get { return progressBar; }
		}
		#endregion


		#region MENUS

		#region FILE MENU ITEMS
		/// <summary>
		///  Save & SaveAS
		/// </summary>
		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			// Does nothing when there are no unsaved changes. Save As instead forces a save by
			// setting starting.
			if (_Controller != null && _Controller.HasChanges())
				SaveCurrent();
		}

		private void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			// Setting starting makes SaveCurrent show the save dialog and write to the newly
			// chosen name, even without changes.
			starting = true;
			SaveCurrent();
		}

		private void mnuFileBackup_Click(object sender, EventArgs e)
		{
			// The session is saved first so the backup copy matches what is on disk. The chosen
			// folder and the date-suffix option are stored for the next backup.
			SaveCurrent();
			BackupForm _frm = new BackupForm(this, const_pfoExt);
			if (_frm.ShowDialog() == DialogResult.OK)
			{
				Config.BackupAppendDate = _frm.AppendDate;
				Config.BackupFolder = _frm.FolderPath;
				Document.SaveDataFile(Controller, Path.Combine(_frm.FolderPath, _frm.FullNameText), Document.DateEntryName, Document.FileDate.ToString("s"));
			}
		}

		private void mnuFileRestore_Click(object sender, EventArgs e)
		{
			Document.RestoreBackup(Controller);
		}
		#endregion
		
				
		void t_Tick(object sender, EventArgs e)
		{
			// Stops after one tick and puts the interval back to the 1000 ms default, so a custom
			// delay from SetStatusMessage applies to one message only.
			t.Stop();
			ProgressBar.Visible = false;
			ProgressBar.Style = ProgressBarStyle.Blocks;
			lblStatus.Text = string.Empty; 
			t.Interval = wait;

		}

		

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void mnuAboutAbout_Click(object sender, EventArgs e)
		{
			AboutBox _frm = new AboutBox();
			_frm.StartPosition = FormStartPosition.CenterParent;
			_frm.ShowDialog((IWin32Window)this);
		}

		#region REPORTS
		#region EOYREPORT

		private void mnuViewEOY_Click(object sender, EventArgs e)
		{
			// The period-end dialog receives the ledger field by reference and is shown modally.
			new PeriodEndCopyForm(ref _Controller, this).ShowDialog();
		}
		#endregion

		#region REPORT
		private void mnuViewReports_Click(object sender, EventArgs e)
		{
			ReportHost _frm = new ReportHost(_Controller, this);
			_frm.ShowDialog();
		}
		#endregion
		#endregion

		#region OPTIONS

		private void mnuToolsOptions_Click(object sender, EventArgs e)
		{
			// The dialog's properties are reused to carry configuration values, so each pairing
			// below must match the one used when reading the values back. Values are copied back
			// only on OK; Cancel leaves the configuration unchanged.
			AccountRecordView _frm = new AccountRecordView(ref _Controller);
			_frm.Description = Config.PfoFolder;
			_frm.Notes = Config.BackupFolder;
			_frm.Code = Config.ReportsFolder;
			_frm.IsHidden = Config.StartWithNone;
			_frm.IsLocked = Config.DataHomeAtStart;
			_frm.IsActive = Config.TipsAtStart;
			_frm.IsCleared = Config.AutoProcessRecurringTransactions;
			_frm.IsReconciled = Config.ShowOverDueReminder;
			_frm.DisplayLabel = Config.TxFromBegin;
			_frm.Caption = Config.TxFromEnd;
			_frm.Tooltip = Config.TxToBegin;
			_frm.Hint = Config.TxToEnd;
			_frm.SortOrder = Config.RptInvestmentTransferCategoryID;

			if (_frm.ShowDialog() == DialogResult.OK)
			{
				Config.PfoFolder = _frm.Description;
				Config.BackupFolder = _frm.Notes;
				Config.ReportsFolder = _frm.Code;
				Config.StartWithNone = _frm.IsHidden;
				Config.DataHomeAtStart = _frm.IsLocked;
				Config.TipsAtStart = _frm.IsActive;
				Config.AutoProcessRecurringTransactions = _frm.IsCleared;
				Config.ShowOverDueReminder = _frm.IsReconciled;
				Config.TxFromBegin = _frm.DisplayLabel;
				Config.TxFromEnd = _frm.Caption;
				Config.TxToBegin = _frm.Tooltip;
				Config.TxToEnd = _frm.Hint;
				Config.RptInvestmentTransferCategoryID = _frm.SortOrder;
			}
		}

		private void mnuHelpStartup_Click(object sender, EventArgs e)
		{
			ShowStartupDialog(-1);
		}
		#endregion

		#region PASSWORD
		private void mnuPasswd_Click(object sender, EventArgs e)
		{
			LicenceDialog ppb = new LicenceDialog();
			ppb.ShowDialog();  
		}
		#endregion

		
		
		
		private void mnuHelpHelp_Click(object sender, EventArgs e)
		{
			// Opens the compiled help file next to the executable: contents here, index in
			// mnuHelpSearch_Click.
			Help.ShowHelp(this, Path.Combine(Application.StartupPath, "PFO2.chm"), HelpNavigator.TableOfContents);
		}

		private void mnuHelpSearch_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, Path.Combine(Application.StartupPath, "PFO2.chm"), HelpNavigator.Index);
		}
		#region AVOUT BOX
		private void mnuHelpAbout_Click(object sender, EventArgs e)
		{
			AboutForm _frm = new AboutForm();
			global::System.Reflection.Assembly myAssembly = global::System.Reflection.Assembly.GetExecutingAssembly();
			global::System.Version MyVersion = myAssembly.GetName().Version;
								
			// Shows three parts of the assembly version, for example "Version: 2.1.45". The
			// revision number is left out.
			_frm.SetVersionText(string.Format("Version: {0}.{1}.{2}", MyVersion.Major, MyVersion.Minor, MyVersion.Build));

			if (!Localizer.Store.IsEvaluation)
				_frm.SetUserName(string.Format("Registered to: {0}", Localizer.Store.LicenseeName));
			else
				_frm.SetUserName(Localizer.EvaluationLabel);

			((Form)_frm).ShowDialog();
		}
		#endregion
		#endregion


		#region VIEWS
		private void SetTitle()
		{
			// The caption shows the file name without folder or extension. For an unnamed ledger
			// only the product name and the dash appear.
			Text = string.Format("{0} - {1}", Application.ProductName, Path.GetFileNameWithoutExtension(Config.DataFileName));
		}

		private void ShowStartupDialog(int mode)
		{
			TipsForm dlg = new TipsForm(Application.ProductName, mode);
			dlg.SetShowAtStartup(Config.TipsAtStart);
			((Form)dlg).Size = new Size(350, 200);
			((Form)dlg).ShowDialog();
			Config.TipsAtStart = dlg.ShowAtStartup;
		}

		private void ShowSummary()
		{
			SummaryDialog _frmsummary = new SummaryDialog(this);
			_frmsummary.ShowDialog();
		}

		/// <summary>
		/// Finds where kind sits among the enum values and returns the name at the same index. A
		/// value that is not found returns an empty string.
		/// </summary>
		internal string GetGroupName(AccountKind kind)
		{
			int[] values = (int[])Enum.GetValues(typeof(AccountKind));
			for (int loop = 0; loop < values.Length; loop++)
			{
				if (values[loop] == (int)kind)
					return viewGroupNames[loop];
			}
			return "";
		}

		/// <summary>
		/// Non-negative numbers are account ids and pick a panel by the account's kind. The
		/// negative numbers -255, -1 and -2 select the home panel, the whole net-worth view and the
		/// investment root. Any other negative number is only recorded. The selection is saved to
		/// DataActiveAccountID so the next start can restore it.
		/// </summary>
		internal void SelectView(int i)
		{
			// Repeating the current selection skips the reload. InitControllers resets
			// curr_selection so a new ledger is always shown.
			if (i == curr_selection)
				return;
			this.Cursor = Cursors.WaitCursor;

			curr_selection = i;
			Config.DataActiveAccountID = i;
			if (i >= 0)
			{
				// The id must exist in Accounts, because d is used right away without a null
				// check.
				CategorySelection.TransactionRow d = _Controller.Accounts.FindById(i);
				switch ((AccountKind)d.AccountType)
				{
					case AccountKind.CashFlowGroup:
						{
							NetWorthPanel.ShowAccount(i);

							DoTabsShow(NetWorthPanel);
							break;
						}
					case AccountKind.CashFlowAccount:
						{
							_panel_Cash.ShowAccount(i);

							DoTabsShow(_panel_Cash);
							break;
						}
					case AccountKind.Budget:
						{
							_panel_Budget.ShowRow(i);

							DoTabsShow(_panel_Budget);
							break;
						}
					case AccountKind.InvestmentGroup:
						{
							InvestItemsPanel.ShowSet(i);

							DoTabsShow(InvestItemsPanel);
							break;
						}

					case AccountKind.Investment:
						{
							InvestPanel.ShowTransaction(i);

							DoTabsShow(_panelInvest);
							break;
						}
					default:
						break;
				}

			}
			else if (i == -255)
			{
				PanelTop.ShowPanel(-255);

				DoTabsShow(_panel_Top);
			}
			else if (i == -1)
			{
				NetWorthPanel.ShowAccount(-1);
				DoTabsShow(NetWorthPanel);

			}
			else if (i == -2)
			{
				InvestItemsPanel.ShowSet(-2);
				DoTabsShow(InvestItemsPanel);
			}


			this.Cursor = Cursors.Default;
		}

		private void DoTabsShow(Control ctrl)
		{
			// Every child panel stays docked in panelMain. Only the chosen one is enabled and the
			// rest are disabled.
			foreach (Control c in panelMain.Controls)
			{
				c.Enabled = c.Equals(ctrl);
			}
		}
		#endregion

		/// <summary>
		/// Synchronized locks on the form instance, so adding and removing handlers from different
		/// threads cannot lose an update to the delegate.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void AddDataChangedHandler(EventHandler value)
		{
			_onCurrentChanged += value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void RemoveDataChangedHandler(EventHandler value)
		{
			_onCurrentChanged -= value;
		}

		internal void RaiseDataChanged()
		{
			// The delegate is copied to a local first so a handler removed between the null test
			// and the call cannot cause a null invocation.
			EventHandler _fmEvent = _onCurrentChanged;

			if (_fmEvent != null)
				_fmEvent(this, System.EventArgs.Empty);
		}
		

		#region ARGS FOR TABS AND WINDOW SIZE
		private void SetupWindow()
		{
			// With no saved position (first run, or the window was last minimized), a 610x450
			// window is centred on the screen.
			if (Config.ReportPanelPosition == null || Config.ReportPanelPosition == "")
			{
				Size = new Size(610, 450);
				this.StartPosition = FormStartPosition.CenterScreen;
				return;
			}

			// Reads the "left,top,width,height,state" text written by SaveFormSize. For example,
			// "100,50,800,600,2" places the window at (100,50) with size 800x600 and state 2
			// (maximized). Each number is made non-negative first.
			string[] _arrDims = Config.ReportPanelPosition.Split(',');
			int[] _intDims = new int[_arrDims.Length];
			for (int loop = 0; loop < _arrDims.Length; loop++)
				_intDims[loop] = Math.Abs(Convert.ToInt32(_arrDims[loop]));

			this.Location = new Point(_intDims[0], _intDims[1]);
			this.Size = new Size(_intDims[2], _intDims[3]);
			this.WindowState = (FormWindowState)_intDims[4];			
		}

		private void RestoreTab()
		{
			if (Config.TcSummaryPoutState == null)
				return;

			string _args = Config.TcSummaryPoutState;

			string[] _arrDims = _args.Split(',');

			int _tabIndex;
			// The stored text is "width,flag", as written by SaveTab. A width that is not above
			// the dock's minimum is ignored. The flag is compared in lower case because a bool is
			// written as "True" or "False".
			Int32.TryParse(_arrDims[0], out _tabIndex);

			if (_tabIndex > leftDock.MinWidth)
				leftDock.BarWidth = _tabIndex;

			if (_arrDims[1].ToLower() == "true")
			{
				leftDock.TogglePin();
				leftDock.SelectTabAt(0);
			}
		}
		
		
		private void SaveFormSize()
		{
			FormWindowState s = WindowState;
			// A minimized window stores an empty position, so the next start uses the centred
			// default instead of restoring a minimized size.
			if (s == FormWindowState.Minimized)
				Config.ReportPanelPosition = "";
			else
				Config.ReportPanelPosition = string.Format("{0},{1},{2},{3},{4}", this.Left, this.Top, this.Width, this.Height, (int)s);
		}

		/// <summary>
		/// Runs inside SaveCurrent just before Config.SaveConfiguration, so the window, dock and
		/// per-panel layout values set here are written in the same save.
		/// </summary>
		private void SaveTab()
		{
			SaveFormSize();
			Config.TcSummaryPoutState = string.Format("{0},{1}", leftDock.BarWidth, leftDock.Vertical);
			_panel_NetWorth.UpdateMainFormHeader();
			_panel_Cash.SaveViewState();
			_panel_Budget.SaveHeader();
			_panel_Top.SaveLayout();
			_panelInvestItems.PersistGroupState();
			_panelInvest.ApplySettings();
		}

		private void RestoreWindow()
		{
			// Called from OnLoad, after the licence checks pass and before the window first
			// appears. Each panel restores the layout it stored in SaveTab.
			SetupWindow();

			_panel_NetWorth.RefreshHeaderIfVisible();
			_panel_Cash.RestoreViewState();
			_panel_Budget.ValidateAndPrompt();
			_panel_Top.ExpandCollapsedSections();
			_panelInvestItems.ExpandIfCollapsed();
			_panelInvest.RestoreLayout();
		}
		#endregion

		#region STATUS BAR MESSAGES
		internal void SetProgressStatus(string m, bool cursor, bool prog)
		{
			// A null message means "finished": the clearing timer starts and the cursor goes back
			// to normal. Otherwise the message is shown at once, and the progress bar is reset to
			// 0 and shown or hidden by prog.
			if (m == null)
			{
				t.Start();
				Cursor = Cursors.Default;
			}
			else
			{
				if (cursor)
					Cursor = Cursors.WaitCursor;

				lblStatus.Text = m;

				ProgressBar.Visible = prog;
				ProgressBar.Value = 0;
			}
			// Forces the strip to repaint now, because these messages are set during long work on
			// the UI thread, before the message loop could paint them.
			statusStrip1.Update();
		}

		internal void ShowProgress(string m, bool cursor)
		{
			this.SetProgressStatus(m, cursor, false);
		}
		
		internal void ShowStatusText(string m, int i)
		{
			this.SetProgressStatus(m, false, false);
		}

		internal void ClearProgress()
		{
			this.SetProgressStatus((string)null, false, false);
		}

		/// <summary>
		/// Shows a status message and starts the timer that clears it
		/// </summary>
		internal void SetStatusMessage(string m, int j)
		{
			lblStatus.Text = m;
			lblStatus.Invalidate();

			//allow caller to instruct how long delay be incase of
			//messages
			if (j != -1)
			{
				t.Interval = j;
			}

			if (!t.Enabled)
				t.Start();			
		}

		#endregion

		#region WORD HELPERS


		/// <summary>
		/// Takes bits 16–31. For a negative value the arithmetic shift keeps the sign, so
		/// 0xFFFF0000 gives -1. For a non-negative value the result is masked, so 0x00030002 gives
		/// 3.
		/// </summary>
		public static int GetHighWord(int value)
		{
			if ((value & 2147483648L) == 2147483648L)
				return value >> 16;
			return (value >> 16) & 0xFFFF; 
		}

		public static int GetLowWord(int value)
		{
			return value & 0xFFFF; 
		}

		/// <summary>
		/// Builds the reverse of the two helpers above: low 2 and high 3 give 0x00030002. Only the
		/// low 16 bits of low are kept.
		/// </summary>
		public static int MakeLongWord(int low, int high)
		{
			return (high << 16) | (low & 0xFFFF);
		}
		#endregion		
	}
}
