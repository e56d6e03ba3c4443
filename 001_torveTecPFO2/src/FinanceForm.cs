using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// MAIN FORM
	/// </summary>
	public partial class FinanceForm : Form
	{
		const string const_pfoExt = "pfo";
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
		ReportAccess _MenuHandler;

		bool starting = false;
		bool isLoaded = false;
		bool bCantContinue = false;
		bool importing = false;

		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
		int wait = 1000;
		int curr_selection = -999;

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
			beo();

			DoubleClick += delegate(object sender, EventArgs e) { FinanceForm_DoubleClick((object)null, (EventArgs)null); };
			
			#region SET UP OBJECTS
				_Handler = new PfoConfig(this);
				
				MenuHandler = new ReportAccess(this);
				_panel_Cash.Dock = System.Windows.Forms.DockStyle.Fill;
				_panel_Budget.Dock = System.Windows.Forms.DockStyle.Fill;
				SchedulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
				PanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
				NetWorthPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				AssetsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				ExpensesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				InvestItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			#endregion
			// When the licence or configuration check fails the constructor stops here, leaving
			// the tab state unrestored and the timer unhooked; OnLoad then exits the application
			// using the flags set by the check.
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
			if (Localizer.bae.A())
			{
				Localizer.bae.A(this);
			}
			else
			{
				ShowProgress("Licence missing", true);
				bCantContinue = true;
				return false;
			}

			if (!Config.ValidateConfiguration())
			{
				// An invalid configuration sets importing, which OnLoad treats like a fatal state
				// and exits.
				importing = true;
				return false;
			}
			else if (!Localizer.bae.C())
			{
				bCantContinue = true;
				return false;
			}

			return true;
		}

		

		private void FinanceForm_DoubleClick(object sender, EventArgs e)
		{
			B((object)null, (EventArgs)null);
		}

		#endregion

		#region MAIN FORM FUNCTIONS
		
		/// <summary>
		/// FORM LOAD
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Exiting before base.OnLoad keeps the Load event and window restore from running on a
			// form that could not start.
			if (bCantContinue || importing)
			{
				Application.Exit();				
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
			
			// The last file is reopened only when it is set and still exists; a vanished file is
			// forgotten so it is not tried again.
			if (Config.A() == false && Config.a() != string.Empty)
			{
				if (File.Exists(Config.a()))
				{
					if (this.OpenDataFile(Config.a()))
					{
						if (Config.a() || (Config.A() == -255))
							this.SelectView(-255);
						else
							SchedulePanel.A().A((object)Config.A());
					}						
				}
				else
					Config.a("");
			}
				
			if (Config.F())
				ShowSummary();
			
			if (Config.G())
				ShowStartupDialog(Config.F() ? 0 : -1);
			
		}
		
		
		/// <summary>
		/// FORM CLOSING
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{		
			
			// Saving on close runs before the base handler, so a save dialog may appear while
			// closing; a cancelled dialog does not cancel the close.
			SaveCurrent();			
			base.OnClosing(e);
		}


		private void InitControllers()
		{
			// The old ledger is cleared and disposed before a new one is bound, so every panel
			// must be rebound below; a panel left bound to the old instance would see disposed
			// data.
			if (Controller != null)
			{
				Controller.Clear();
				Controller.Dispose();
			}

			Controller = new Ledger();
			// IsLoaded stays true while panels are rebound and is reset at the end of
			// ControllerStart; SaveCurrent raises the data-changed event only when it is false.
			IsLoaded = true;

			_panel_schedule.BindLedger(ref _Controller);
			_panel_Cash.BindLedgerTable(ref _Controller);
			_panel_Budget.A(ref _Controller);
			PanelTop.LoadDataSet(ref _Controller);
			NetWorthPanel.SetLedger(ref _Controller);
			_panel_Assets.A(ref _Controller);
			ExpensesPanel.A(ref _Controller);
			InvestItemsPanel.LoadDataSet(ref _Controller);
			InvestPanel.BindLedger(ref _Controller);
		}

		private void ControllerStart(bool loadData)
		{
			SetTitle();
			_panel_schedule.B();
			_panel_Cash.SubscribeToTable();			
			_panel_Budget.b();
			NetWorthPanel.InitializeBindings();
			PanelTop.RefreshView();
			_panel_Assets.a();
			ExpensesPanel.a();
			InvestPanel.SubscribeLedger();
			InvestItemsPanel.BindDataSet();
			// The panels are started only after all are bound in InitControllers, so the two calls
			// must stay in that order.
			IsLoaded = false;
		}
		#endregion

		#region FILE FUNCS
		private void mnuFile_DropDownOpening(object sender, EventArgs e)
		{
			// Save is offered only when the ledger reports unsaved changes.
			mnuFileSave.Enabled = _Controller != null && _Controller.HasChanges();
		}

		private void mnuFileNew_Click(object sender, EventArgs e)
		{
			NewFile();
		}

		internal void NewFile()
		{
			// Unsaved work is saved before the file name is cleared, because the new session
			// replaces the ledger.
			if (Controller != null)
				SaveCurrent();

			Config.a("");
			
			InitControllers();
			
			d();

			// starting marks an unnamed session, so the next save shows a Save As dialog.
			starting = true;
			
			Controller.A(true);

			ControllerStart(true);
			
			SelectView(-255);
			((Control)aer).Visible = true;
		}


		private bool OpenDataFile(string filename)
		{
			// A file the ledger rejects leaves the current session and configuration untouched.
			if (!_Controller.bcb(filename))
				return false;

			Config.a(filename);
			InitControllers();		
	
			bool _completed = _Controller.bbu();

			if (_completed)
			{

				ControllerStart(true);
				_Controller.AcceptChanges();
				starting = false;
				((Control)aer).Visible = true;
			}
			else				
				Config.a("");

			// True is returned even when loading fails after the check passed; in that case the
			// stored file name is cleared.
			return true;
		}
		
		
		/// <summary>
		/// Save the current data session
		/// </summary>
		private void SaveCurrent()
		{
			ProgressBar.Style = ProgressBarStyle.Marquee;
			SetProgressStatus("Saving ...", true, true);
			if (!IsLoaded)
				RaiseDataChanged();

			//open saveas dialog for new file
			if (Config.A() != "" || ChooseDataFolder())
			{
				bool cancelled = false;
				// A save happens on changes, on a new unnamed session, or when the ledger's own
				// flag asks for it.
				if (
					Controller != null &&
						(
							Controller.HasChanges() ||
							starting ||
							Controller.B()
						)
					)
				{
					if (starting)
					{
						SaveFileDialog sd = new SaveFileDialog();
						sd.InitialDirectory = Config.A();
						sd.AddExtension = true;
						sd.DefaultExt = const_pfoExt;
						sd.Filter = const_pfoFilter;

						if (sd.ShowDialog((IWin32Window)this) != DialogResult.OK)
							cancelled = true;
						else
						{
							Config.a(sd.FileName);
							SetTitle();
						}
					}
					// A cancelled Save As skips writing the data and the layout, but starting is
					// still cleared below.
					if (!cancelled)
					{
						Controller.bbv();
						Controller.AcceptChanges();
					}
				}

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
			OptionsDialog sfl = new OptionsDialog(this);
			// The dialog's values are copied back only on OK and accepted only if the chosen
			// folder exists.
			sfl.A(Config.A());
			if (sfl.ShowDialog() == DialogResult.OK)
			{
				Config.A(sfl.A());
				Config.a(sfl.a());
				Config.A(sfl.A());

				if (Directory.Exists(Config.A()))
					return true;
			}
			return false;
		}

		private void mnuFileOpen_Click(object sender, EventArgs e)
		{
			ImportPreviousVersion();
		}

		private void ImportPreviousVersion()
		{
			if (Controller != null)
				SaveCurrent();

			bool errored = false;

			DataSet _dataSet = null;

			OpenFileDialog od = new OpenFileDialog();
			od.InitialDirectory = Config.A();
			od.Filter = const_pfoFilter;

			if (od.ShowDialog() == DialogResult.OK)
			{

				this.Cursor = Cursors.WaitCursor;
				SetProgressStatus("Importing Previous Version ...", true, true);
				// Maximum 14 leaves room for the steps taken below.
				ProgressBar.Maximum = 14;
				string _tempDir = System.Environment.ExpandEnvironmentVariables("%TEMP%");
				string _tempPath = string.Format("{0}\\{1}", _tempDir, "oldpfo.tmp");

				#region  LOAD VERSION 1
				// The old file is converted into a temporary file first; the import then reads
				// that file as an XML DataSet.
				System.IO.Stream outfile = System.IO.File.Create(_tempPath);
				System.IO.Stream inputstream = System.IO.File.OpenRead(od.FileName);

				try
				{
					RegisterControl.LegacyConverter.A(inputstream, outfile);
				}
				catch (DateComparer.LegacyFormatException)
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
					// The file name is cleared and starting set, so the imported data is treated
					// as a new unnamed session and the next save asks for a name.
					Config.a("");
					InitControllers();

					starting = true;
					Controller.A(true);					

					Controller.A("");

					_dataSet = new DataSet();
					using (FileStream inF = File.OpenRead(_tempPath))
					{
						_dataSet.ReadXml(inF);
					}

					ProgressBar.PerformStep();
					// Order matters: accounts and categories come first because transactions look
					// up categories by name and reference accounts, and the split reset and
					// transfer memos need transactions and splits already loaded.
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

				// The temporary file is removed whether or not the conversion succeeded.
				File.Delete(_tempPath);

				this.Cursor = Cursors.Default;
				ClearProgress();
				((Control)aer).Visible = true;
			}
		}



		#endregion

		#region DATA FILE UPDATE

		// !reset account values from transactions account
		private void ImportAccounts(ref DataSet _dataSet)
		{
			Ledger.AccountRow item;
			foreach (DataRow aRow in _dataSet.Tables["ACCOUNTS"].Rows)
			{
				item = _Controller.A().bfk();
				item.A(aRow["NAME"].ToString());
				item.A((decimal)aRow["BALANCE"]);
				item.a((int)aRow["FLAGS"]);
				item.a(aRow["BANK"].ToString());
				item.c(aRow["DESCRIPTION"].ToString());
				item.C(aRow["WEB"].ToString());
				item.b(1);

				// A null date in the old file becomes today for the last transaction and is
				// cleared for the last reconciliation.
				if (aRow["LAST_TRANS"].GetType() != System.Type.GetType("System.DBNull"))
					item.A((DateTime)aRow["LAST_TRANS"]);
				else
					item.A(DateTime.Today);

				if (aRow["LAST_RECON"].GetType() != System.Type.GetType("System.DBNull"))
					item.a((DateTime)aRow["LAST_RECON"]);
				else
					item.bhe();

				item.A((int)aRow["AC_ID"]);
				item.B(aRow["SORT_CODE"].ToString());
				item.b(aRow["ACNUMBER"].ToString());
				item.D(aRow["COMMENT"].ToString());

				_Controller.A().Rows.Add(item);
			}
		}

		private void ImportCategories(ref DataSet _dataSet)
		{
			Ledger.CategoryItem item;
			foreach (DataRow aRow in _dataSet.Tables["CATEGORY"].Rows)
			{
				item = _Controller.A().bfq();
				item.A((int)aRow["CAT_ID"]);				
				item.A(aRow["NAME"].ToString());
				item.a((int)aRow["PARENT_ID"]);				

				_Controller.A().Rows.Add(item);
			}
		}

		internal int FindCategoryId(string txt)
		{
			// Category paths are split on ':' and only the last segment is matched by exact name,
			// so two categories with the same leaf name resolve to the first one found. -2 means
			// an empty path or no match.
			string[] _array = txt.Split(':');

			if (_array.Length > 0 && _array[_array.Length - 1].Length > 0)
				foreach (Ledger.CategoryItem c in _Controller.A())
				{
					if (c.A().Equals(_array[_array.Length - 1]))
					{
						return c.A();
					}
				}

			return -2;
		}

		// !set split transactions back to -1 !
		private void ResetSplitCategories()
		{
			foreach (Ledger.TransactionRow2 s in _Controller.A().Rows)
			{
				// A transaction with split rows has its category set to -1, because its categories
				// live on the splits.
				if (s.GetChildRows("FK_TRANS_TRANS_SPLIT").Length > 0)
				{
					s.B(-1);
				}
			}
		}

		private void ImportTransactions(ref DataSet _dataSet)
		{
			Ledger.TransactionRow2 item;

			foreach (DataRow aRow in _dataSet.Tables["TRANS"].Rows)
			{
				item = _Controller.A().bfn();
				item.A((int)aRow["TR_ID"]);
				item.a((int)aRow["AC_ID"]);
				item.A((DateTime)aRow["TRDATE"]);
				item.A(aRow["REF"].ToString());
				item.b((int)aRow["FLAGS"]);
				// Old flag values are remapped: 8 becomes 4, 4 becomes 3, anything above 8 becomes
				// 0; others pass through.
				if (item.b() == 8)
					item.b(4);
				else if (item.b() == 4)
					item.b(3);
				else if(item.b() > 8)
					item.b(0);

				int _clr = (int)aRow["CLR"];
				// Convert.ToByte throws for a value outside 0..255.
				item.A(Convert.ToByte(_clr));
				item.a(aRow["PAYEE"].ToString());
				item.B(aRow["MEMO"].ToString());
				item.C((int)aRow["TX"]);
				decimal _value = new decimal(0);
				// The old file kept money in and out in separate columns; a positive receive
				// amount wins, otherwise the spend amount is stored negated, e.g. spend 25.00
				// gives -25.00.
				if ((decimal)aRow["RECEIVE"] > decimal.Zero)
					_value = (decimal)aRow["RECEIVE"];
				else
					_value = -(decimal)aRow["SPEND"];
				item.A(_value);
				int _cat = FindCategoryId(aRow["CAT"].ToString());
				if (_cat == -2)
					item.bhq(); //cat = -1;
				else
					item.B(_cat); // !set category number

				_Controller.A().Rows.Add(item);
			}
		}

		// !reset TX Acount for transactions
		private void UpdateTransferMemos()
		{
			Ledger.TransactionRow2 row;
			Ledger.AccountRow _acc;

			foreach (Ledger.TransactionRow2 item in _Controller.A().Rows)
			{
				// -1 means no transfer; the payee gets "to" or "from" plus the other account's
				// name, depending on whether the amount is negative.
				if (item.C() != -1)
				{
					row = _Controller.A().a(item.C());
					if (row != null)
					{
						_acc = row.GetParentRow("FK_ACCOUNTS_TRANS") as Ledger.AccountRow;
						item.a(string.Format("{0} {1} {2}", item.a(), (item.A() < decimal.Zero ? "to" : "from"), _acc.A()));
					}
				}
			}
		}

		private void ImportRecurring(ref DataSet _dataSet)
		{
			Ledger.RecurringRow newItem;
			int _cat;

			foreach (DataRow aRow in _dataSet.Tables["RECUR"].Rows)
			{
				newItem = _Controller.A().bft();
				newItem.A((int)aRow["RECUR_ID"]);
				newItem.B(aRow["MEMO"].ToString());
				newItem.a(aRow["PAYEE"].ToString());
				newItem.a((int)aRow["AC_ID"]);
				newItem.A((DateTime)aRow["DUE_DATE"]);
				newItem.A(aRow["REF"].ToString());
				newItem.c((int)aRow["REMIND"]);
				newItem.D((int)aRow["EVERY"]);
				newItem.b((int)aRow["FLAGS"]);
				newItem.C((int)aRow["TX_TO_AC"]);
				newItem.d((int)aRow["SPLIT"]);
				newItem.A(Convert.ToByte((int)aRow["TR_TYPE"]));
				newItem.A((decimal)aRow["AMOUNT"]);
				if (newItem.A() == 0)
					newItem.A(-newItem.A());
				_cat = FindCategoryId(aRow["CAT"].ToString());
				if (_cat == -2)
					newItem.bik(); //cat = -1;
				else
					newItem.B(_cat); // !set category number

				_Controller.A().Rows.Add(newItem);
			};
		}

		private void ImportSplits(ref DataSet _dataSet)
		{
			Ledger.ChildRow newItem;
			int _cat;

			foreach (DataRow aRow in _dataSet.Tables["TRANS_SPLIT"].Rows)
			{
				newItem = _Controller.A().bfw();
				newItem.A((int)aRow["ID"]);
				newItem.a((int)aRow["TR_ID"]);
				newItem.A(aRow["NOTE"].ToString());
				newItem.A((decimal)aRow["AMOUNT"]);

				_cat = FindCategoryId(aRow["NAME"].ToString());
				if (_cat == -2)
					newItem.biz(); //cat = -1;
				else
					newItem.B(_cat); // !set category number

				_Controller.A().Rows.Add(newItem);

			};
		}

		private void ImportInvestments(ref DataSet _dataSet)
		{
			Ledger.AccountRow item;

			foreach (DataRow aRow in _dataSet.Tables["INVESTMENT"].Rows)
			{
				item = _Controller.A().bfk();
				item.A(aRow["NAME"].ToString());
				// Imported investments are stored as ordinary account rows with the fixed values
				// used for investments.
				item.B(-2);
				item.A((decimal)aRow["BALANCE"]);
				item.c(aRow["DESCRIPTION"].ToString());
				item.a(aRow["FIN_INST"].ToString());
				item.C(aRow["WEB"].ToString());
				item.b(11);

				if (aRow["LAST_TRANS"].GetType() != System.Type.GetType("System.DBNull"))
					item.A((DateTime)aRow["LAST_TRANS"]);
				else
					item.A(DateTime.Today);		

				item.A((int)aRow["INV_ID"]);
				item.B(aRow["DIV"].ToString());
				item.b(aRow["INUMBER"].ToString());
				item.D(aRow["NOTE"].ToString());

				_Controller.A().Rows.Add(item);
			}
		}

		private void ImportInvestmentTransactions(ref DataSet _dataSet)
		{
			Ledger.TransactionRow item;
			decimal _qty;

			foreach (DataRow aRow in _dataSet.Tables["ITRANS"].Rows)
			{
				item = _Controller.A().bgc();
				item.a((int)aRow["INV_ID"]);
				item.B((int)aRow["TRTYPE"]);
				item.A((DateTime)aRow["TRDATE"]);
				item.A(aRow["DESCRIPTION"].ToString());
				item.B((decimal)aRow["AMOUNT"]);

				// Type 2 carries only an amount; for the other types the total is price times
				// quantity, and type 0 negates the quantity, e.g. price 2.50 and quantity 10 give
				// -25.00 for type 0.
				if (item.B() == 2)
				{
					item.b(item.B());
					item.bju();
					item.bjt();
				}
				else
				{
					item.A((decimal)aRow["PRICE"]);
					_qty = (decimal)aRow["QTY"];
					item.a(item.B() == 0 ? -_qty : _qty);
					item.b(item.A() * item.a());
				}
				
				_Controller.A().Rows.Add(item);
			}
		}

		private void ImportPrices(ref DataSet _dataSet)
		{
			Ledger.BudgetRow item;

			foreach (DataRow aRow in _dataSet.Tables["IPRICES"].Rows)
			{
				item = _Controller.A().bgf();
				item.a((int)aRow["INV_ID"]);
				item.A((DateTime)aRow["TRDATE"]);
				item.A((decimal)aRow["PRICE"]);

				_Controller.A().Rows.Add(item);
			}
		}
		#endregion

		#region GET CONTROLS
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

		internal ReportAccess MenuHandler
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
			if (_Controller != null && _Controller.HasChanges())
				SaveCurrent();
		}

		private void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			starting = true;
			SaveCurrent();
		}

		private void mnuFileBackup_Click(object sender, EventArgs e)
		{
			SaveCurrent();
			BackupForm _frm = new BackupForm(this, const_pfoExt);
			if (_frm.ShowDialog() == DialogResult.OK)
			{
				Config.f(_frm.AppendDate);
				Config.e(_frm.FolderPath);
			}
		}

		private void mnuFileRestore_Click(object sender, EventArgs e)
		{
			Controller.bcc();
		}
		#endregion
		
				
		void t_Tick(object sender, EventArgs e)
		{
			// The timer is one-shot: it stops on the first tick and restores the default interval
			// for the next message.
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
			global::OptionsDialog _frm = new global::OptionsDialog(ref _Controller);
			_frm.A(Config.A());
			_frm.a(Config.e());
			_frm.B(Config.d());
			_frm.a(Config.A());
			_frm.B(Config.a());
			_frm.A(Config.G());
			_frm.b(Config.g());
			_frm.C(Config.H());
			_frm.b(Config.F());
			_frm.C(Config.f());
			_frm.c(Config.G());
			_frm.D(Config.g());
			_frm.A(Config.b());

			if (_frm.ShowDialog() == DialogResult.OK)
			{
				Config.A(_frm.A());
				Config.e(_frm.a());
				Config.d(_frm.B());
				Config.A(_frm.a());
				Config.a(_frm.B());
				Config.G(_frm.A());
				Config.g(_frm.b());
				Config.H(_frm.C());
				Config.F(_frm.b());
				Config.f(_frm.C());
				Config.G(_frm.c());
				Config.g(_frm.D());
				Config.B(_frm.A());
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
								
			_frm.SetVersionText(string.Format("Version: {0}.{1}.{2}", MyVersion.Major, MyVersion.Minor, MyVersion.Build));

			if (!Localizer.bae.a())
				_frm.SetUserName(string.Format("Registered to: {0}", Localizer.bae.A()));
			else
				_frm.SetUserName(Localizer.bad);

			((Form)_frm).ShowDialog();
		}
		#endregion
		#endregion


		#region VIEWS
		private void SetTitle()
		{
			// The title shows only the file name without folder or extension, e.g. "PFO -
			// accounts" for C:\data\accounts.pfo.
			Text = string.Format("{0} - {1}", Application.ProductName, Path.GetFileNameWithoutExtension(Config.a()));
		}

		private void ShowStartupDialog(int mode)
		{
			BaseForm.IGridRow dlg = new BaseForm.IGridRow(Application.ProductName, mode);
			dlg.A(Config.G());
			((Form)dlg).Size = new Size(350, 200);
			((Form)dlg).ShowDialog();
			Config.G(dlg.A());
		}

		private void ShowSummary()
		{
			SummaryDialog _frmsummary = new SummaryDialog(this);
			_frmsummary.ShowDialog();
		}

		internal string GetGroupName(AccountKind kind)
		{
			// viewGroupNames is matched by position in the enum's value list, so its order and
			// length must follow AccountKind's declaration order; a kind with no match returns an
			// empty string.
			int[] values = (int[])Enum.GetValues(typeof(AccountKind));
			for (int loop = 0; loop < values.Length; loop++)
			{
				if (values[loop] == (int)kind)
					return viewGroupNames[loop];
			}
			return "";
		}

		internal void SelectView(int i)
		{
			// Reselecting the current view does nothing; curr_selection starts at -999 so the
			// first call always runs.
			if (i == curr_selection)
				return;
			this.Cursor = Cursors.WaitCursor;

			curr_selection = i;
			Config.A(i);
			// Non-negative values are account row keys and pick the panel by the account's kind;
			// -255, -1 and -2 are fixed views for the top panel, the net worth panel and the
			// investment group panel. Any other negative value changes the stored selection but
			// shows nothing.
			if (i >= 0)
			{
				Ledger.AccountRow d = _Controller.A().a(i);
				switch ((AccountKind)d.b())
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
							_panel_Budget.B(i);

							DoTabsShow(_panel_Budget);
							break;
						}
					case AccountKind.InvestmentGroup:
						{
							InvestItemsPanel.ShowGroup(i);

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
				InvestItemsPanel.ShowGroup(-2);
				DoTabsShow(InvestItemsPanel);
			}


			this.Cursor = Cursors.Default;
		}

		private void DoTabsShow(Control ctrl)
		{
			foreach (Control c in ((BaseForm.AccountTree)aer).J().Controls)
			{
				// Only the chosen panel stays enabled; every other child of the container is
				// disabled.
				c.Enabled = c.Equals(ctrl);
			}
		}
		#endregion

		/// <summary>
		/// Synchronized locks on this form instance, so adding and removing handlers cannot
		/// interleave.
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
			// The handler list is copied first so a handler removed on another thread between the
			// null check and the call cannot cause a null call.
			EventHandler _fmEvent = _onCurrentChanged;

			if (_fmEvent != null)
				_fmEvent(this, System.EventArgs.Empty);
		}
		

		#region ARGS FOR TABS AND WINDOW SIZE
		private void SetupWindow()
		{
			if (Config.ConfigArchive() == null || Config.ConfigArchive() == "")
			{
				Size = new Size(610, 450);
				this.StartPosition = FormStartPosition.CenterScreen;
				return;
			}

			// The saved layout is "left,top,width,height,state" as written by SaveFormSize; fewer
			// than five parts throws on indexing, and a non-numeric part throws in Convert.
			string[] _arrDims = Config.ConfigArchive().Split(',');
			int[] _intDims = new int[_arrDims.Length];
			for (int loop = 0; loop < _arrDims.Length; loop++)
				_intDims[loop] = Math.Abs(Convert.ToInt32(_arrDims[loop]));

			this.Location = new Point(_intDims[0], _intDims[1]);
			this.Size = new Size(_intDims[2], _intDims[3]);
			this.WindowState = (FormWindowState)_intDims[4];			
		}

		private void RestoreTab()
		{
			if (Config.b() == null)
				return;

			string _args = Config.b();

			string[] _arrDims = _args.Split(',');

			int _tabIndex;
			Int32.TryParse(_arrDims[0], out _tabIndex);

			// The saved tab index is applied only when it is greater than the current value; a
			// missing or unparsable index parses to 0 and is not applied.
			if (_tabIndex > ((BaseForm.AccountTree)aer).J())
				((BaseForm.AccountTree)aer).K(_tabIndex);

			// The saved string must hold at least two comma-separated parts, or indexing the
			// second part throws.
			if (_arrDims[1].ToLower() == "true")
			{
				((BaseForm.AccountTree)aer).i();
				((BaseForm.AccountTree)aer).I(0);
			}
		}
		
		
		private void SaveFormSize()
		{
			FormWindowState s = WindowState;
			// A minimized window saves an empty layout, so the next start falls back to the
			// default 610x450 centred window instead of restoring a minimized one.
			if (s == FormWindowState.Minimized)
				Config.B("");
			else
				Config.B(string.Format("{0},{1},{2},{3},{4}", this.Left, this.Top, this.Width, this.Height, (int)s));
		}

		private void SaveTab()
		{
			SaveFormSize();
			// The tab state is written as two comma-separated values, the same layout RestoreTab
			// reads back.
			Config.b(string.Format("{0},{1}", ((BaseForm.AccountTree)aer).K(), ((BaseForm.AccountTree)aer).J()));
			_panel_NetWorth.UpdateMainFormHeader();
			_panel_Cash.SaveViewState();
			_panel_Budget.a();
			_panel_Top.SaveLayout();
			_panelInvestItems.PersistGroupState();
			_panelInvest.ApplySettings();
		}

		private void RestoreWindow()
		{
			SetupWindow();

			_panel_NetWorth.RefreshHeaderIfVisible();
			_panel_Cash.RestoreViewState();
			_panel_Budget.B();
			_panel_Top.ExpandCollapsedSections();
			_panelInvestItems.ExpandIfCollapsed();
			_panelInvest.RestoreLayout();
		}
		#endregion

		#region STATUS BAR MESSAGES
		internal void SetProgressStatus(string m, bool cursor, bool prog)
		{
			// A null message means "finished": the timer hides the progress bar and clears the
			// label after the interval instead of clearing at once.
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
				// The bar restarts at zero each time a message is shown, so callers set Maximum
				// after this call and then step.
				ProgressBar.Value = 0;
			}
			// Update forces the strip to repaint now, because long work on the UI thread would
			// otherwise hold the message back.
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

			// If the timer is already running it is not restarted, so a new message can be cleared
			// earlier than its interval.
			if (!t.Enabled)
				t.Start();			
		}

		#endregion

		#region WORD HELPERS


		public static int GetHighWord(int value)
		{
			// The sign bit is tested explicitly: for a negative value the arithmetic shift keeps
			// the sign, so the high word comes back negative, e.g. -65536 (0xFFFF0000) gives -1,
			// while a positive value is masked to 0..65535.
			if ((value & 2147483648L) == 2147483648L)
				return value >> 16;
			return (value >> 16) & 0xFFFF; 
		}

		public static int GetLowWord(int value)
		{
			// Masking drops the sign, so the result is always 0..65535 even for negative input.
			return value & 0xFFFF; 
		}

		public static int MakeLongWord(int low, int high)
		{
			// Only the low 16 bits of low are kept; high is shifted unmasked, so bits above 16 in
			// high are lost and a high of 0xFFFF sets the sign bit. Example: low 3, high 2 gives
			// 0x00020003 = 131075.
			return (high << 16) | (low & 0xFFFF);
		}
		#endregion		
	}
}
