/*
 * Holds the program's settings in memory and loads them from an XML entry inside the zip-format
 * file PFO2.cfg in the user's application-data folder. A registry key under the current user
 * records that the program has run before. ValidateConfiguration must be called before the
 * settings are used. On a first run it creates that key, stamps FirstRunDate and writes a new
 * file. It then loads every setting with ReadCfgFile and, when Localizer.Store.IsEvaluation is
 * set, checks the file's creation date. SaveConfiguration rebuilds the document from the
 * properties through NewXmlDocument and AddXmlTag, writes it back, and copies the window position
 * into the registry.
 */
using System;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Class that handles program configuration data
    /// </summary>
    public partial class PfoConfig
    {
        #region Constants ...

        /// <summary>
        /// Used both as the application-data subfolder name and as the .cfg file name.
        /// </summary>
        private const string AppName = "PFO2";
        /// <summary>
        /// Relative to HKEY_CURRENT_USER. Its existence is the first-run marker checked by
        /// AppRegValue.
        /// </summary>
        private const string RegistryPath = "Software\\torveTec\\PFO2";
        private const string ConfigEntryName = "pfo.config";

        /// <summary>
        /// Passed to owner.ShowMessage when ValidateConfiguration or FileDateVerified returns
        /// false.
        /// </summary>
        private const string VerificationFailedMessage = "Config verification failed.\\n";
        private const string ClockDiscrepancyMessage = "System clock discrepancy\\n";
        private const string ReadFailedMessage = "Unable to read Config file.\\n";
        private const string ReinstallMessage = "You cannot reinstall an evaulation version.\\n";

        #endregion
        #region Private fields

        /// <summary>
        /// The form used to show failure messages.
        /// </summary>
        private FinanceForm owner;
        /// <summary>
        /// Full path to the .cfg file, built once in the constructor.
        /// </summary>
        private string cfgFileName;

        private string pfoFolder;
        private string dataFileName;
        private string reportPanelPosition;
        private bool dataHomeAtStart;

        private string tcSummaryPoutState;
        /// <summary>
        /// Holds "width,flag" text. It defaults to "-1,false" when the tag is absent.
        /// </summary>
        private string cfCtrlPoutState;

        /// <summary>
        /// Stays -1 when the ActiveAC tag is absent.
        /// </summary>
        private int dataActiveAccountID;

        private string backupFolder;
        private string reportMgrPosition;
        private string rptMgrPoutState;
        private string reportsFolder;
        private string txFromBegin;
        private string txFromEnd;
        private string txToBegin;
        private string txToEnd;
        private int rptInvestmentTransferCategoryID;

        /// <summary>
        /// Written in the sortable "s" format (yyyy-MM-ddTHH:mm:ss) on a first run.
        /// </summary>
        private string firstRunDate;
        private string overDueReminderPosition;

        /// <summary>
        /// Set only by ValidateConfiguration on a first run. It stops ReadCfgFile from replacing
        /// the freshly stamped FirstRunDate.
        /// </summary>
        private bool firstTimeRun;

        /// <summary>
        /// These initial values apply until ReadCfgFile runs, and they match the defaults it uses
        /// for missing tags.
        /// </summary>
        private bool startWithNone = true;
        private bool tcSummaryExpanded = true;
        private bool catMgrOverUnderCDPanelExpanded = true;
        private bool autoProcessRecurringTransactions = true;
        private bool showOverDueReminder = true;
        private bool accountsDetailPanelExpanded = true;
        private bool cfCtrlBudgetExpanded = true;
        private bool bankGrpDetailsExpanded = true;
        private bool invGroupDetailsExpanded = true;
        private bool invAccDetailsExpanded = true;
        private bool invAccTxShortcutExpanded = true;
        /// <summary>
        /// Overwritten by ReadCfgFile: 200 if the tag is absent, 0 if its text does not parse.
        /// </summary>
        private int invAccTxShortcutHeight = 200;
        private bool backupAppendDate = true;
        private bool tipsAtStart = true;

        #endregion
        #region Private properties

        internal string PfoFolder
        {
            get { return pfoFolder; }
            set { pfoFolder = value; }
        }

        internal string DataFileName
        {
            get { return dataFileName; }
            set { dataFileName = value; }
        }

        internal string ReportPanelPosition
        {
            get { return reportPanelPosition; }
            set { reportPanelPosition = value; }
        }

        internal bool StartWithNone
        {
            get { return startWithNone; }
            set { startWithNone = value; }
        }

        internal string FirstRunDate
        {
            get { return firstRunDate; }
            set { firstRunDate = value; }
        }

        internal bool FirstTimeRun
        {
            get { return firstTimeRun; }
            set { firstTimeRun = value; }
        }

        internal string BackupFolder
        {
            get { return backupFolder; }
            set { backupFolder = value; }
        }

        /// <summary>
        /// Counts 21 days minus the whole days since the first-run date. A first run 5 days ago
        /// gives 16, and the count goes negative after day 21. An unparseable or empty FirstRunDate
        /// leaves firstRun at DateTime.MinValue, which gives a large negative result.
        /// </summary>
        internal int TrialDaysRemaining
        {
            get
            {
                DateTime firstRun;
                DateTime.TryParse(FirstRunDate, out firstRun);
                TimeSpan elapsed = DateTime.Now.Date - firstRun.Date;
                return 21 - elapsed.Days;
            }
        }

        #endregion
        #region Public fields

        public bool DataHomeAtStart
        {
            get { return dataHomeAtStart; }
            set { dataHomeAtStart = value; }
        }

        public int DataActiveAccountID
        {
            get { return dataActiveAccountID; }
            set { dataActiveAccountID = value; }
        }

        public string TcSummaryPoutState
        {
            get { return tcSummaryPoutState; }
            set { tcSummaryPoutState = value; }
        }

        public string CfCtrlPoutState
        {
            get { return cfCtrlPoutState; }
            set { cfCtrlPoutState = value; }
        }

        public bool AccountsDetailPanelExpanded
        {
            get { return accountsDetailPanelExpanded; }
            set { accountsDetailPanelExpanded = value; }
        }

        public bool CfCtrlBudgetExpanded
        {
            get { return cfCtrlBudgetExpanded; }
            set { cfCtrlBudgetExpanded = value; }
        }

        public bool TcSummaryExpanded
        {
            get { return tcSummaryExpanded; }
            set { tcSummaryExpanded = value; }
        }

        public bool CatMgrOverUnderCDPanelExpanded
        {
            get { return catMgrOverUnderCDPanelExpanded; }
            set { catMgrOverUnderCDPanelExpanded = value; }
        }

        #region Debts
        #region Bank group
        public bool BankGrpDetailsExpanded
        {
            get { return bankGrpDetailsExpanded; }
            set { bankGrpDetailsExpanded = value; }
        }

        #endregion
        #region Inv group
        public bool InvGroupDetailsExpanded
        {
            get { return invGroupDetailsExpanded; }
            set { invGroupDetailsExpanded = value; }
        }
        #endregion
        #region Inv Acc
        public bool InvAccDetailsExpanded
        {
            get { return invAccDetailsExpanded; }
            set { invAccDetailsExpanded = value; }
        }

        public bool InvAccTxShortcutExpanded
        {
            get { return invAccTxShortcutExpanded; }
            set { invAccTxShortcutExpanded = value; }
        }

        public int InvAccTxShortcutHeight
        {
            get { return invAccTxShortcutHeight; }
            set { invAccTxShortcutHeight = value; }
        }
        #endregion

        #endregion

        #region Rpt

        public string ReportMgrPosition
        {
            get { return reportMgrPosition; }
            set { reportMgrPosition = value; }
        }

        public string RptMgrPoutState
        {
            get { return rptMgrPoutState; }
            set { rptMgrPoutState = value; }
        }

        public string ReportsFolder
        {
            get { return reportsFolder; }
            set { reportsFolder = value; }
        }

        public bool BackupAppendDate
        {
            get { return backupAppendDate; }
            set { backupAppendDate = value; }
        }

        public bool TipsAtStart
        {
            get { return tipsAtStart; }
            set { tipsAtStart = value; }
        }

        public string TxFromBegin
        {
            get { return txFromBegin; }
            set { txFromBegin = value; }
        }

        public string TxFromEnd
        {
            get { return txFromEnd; }
            set { txFromEnd = value; }
        }

        public string TxToBegin
        {
            get { return txToBegin; }
            set { txToBegin = value; }
        }

        public string TxToEnd
        {
            get { return txToEnd; }
            set { txToEnd = value; }
        }

        /// <summary>
        /// transaction category transfer category for report shortcut
        /// </summary>
        public int RptInvestmentTransferCategoryID
        {
            get { return rptInvestmentTransferCategoryID; }
            set { rptInvestmentTransferCategoryID = value; }
        }
        #endregion

        public bool AutoProcessRecurringTransactions
        {
            get { return autoProcessRecurringTransactions; }
            set { autoProcessRecurringTransactions = value; }
        }

        public bool ShowOverDueReminder
        {
            get { return showOverDueReminder; }
            set { showOverDueReminder = value; }
        }

        public string OverDueReminderPosition
        {
            get { return overDueReminderPosition; }
            set { overDueReminderPosition = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Calling AppDataDirectory here also creates the folder, so the path is ready before any
        /// read or write: &lt;ApplicationData&gt;\torveTec\PFO2\PFO2.cfg.
        /// </summary>
        public PfoConfig(FinanceForm form)
        {
            owner = form;
            cfgFileName = string.Format
                ("{0}\\{1}.cfg", AppDataDirectory(), AppName);
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Builds &lt;ApplicationData&gt;\torveTec\PFO2 and creates it, with any missing parent
        /// folders, if it does not exist.
        /// </summary>
        private string AppDataDirectory()
        {
            //determine path
            string path = string.Format
                ("{0}\\torveTec\\{1}",
                Environment.GetFolderPath
                    (Environment.SpecialFolder.ApplicationData), AppName);
            //check if torveTec sub folder exists yet
            if (!System.IO.Directory.Exists(path))
            {
                //create appData torveTec folder 
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// creates a new config document holding the first run date
        /// </summary>
        private System.Xml.XmlDocument NewXmlDocument()
        {
            // Used both for the first-run file and as the base of every save. Every written
            // document therefore starts with an FRD element carrying FirstRunDate.
            System.Xml.XmlDocument x
                = new System.Xml.XmlDocument();
            //Create the XmlDocument.
            x.LoadXml("<PFO_Config/>");

            // Null encoding and standalone give a bare <?xml version="1.0"?> declaration, which
            // must sit before the root element.
            System.Xml.XmlDeclaration xDec = x.CreateXmlDeclaration("1.0", null, null);
            System.Xml.XmlElement docEl = x.DocumentElement;
            x.InsertBefore(xDec, docEl);

            System.Xml.XmlElement frd = x.CreateElement("FRD");
            frd.InnerText = FirstRunDate;
            docEl.AppendChild(frd);

            return x;
        }


        /// <summary>
        /// returns the named tag from the xml stream,
        /// </summary>
        /// <param name="x">the xml document</param>
        /// <param name="name">the node name</param>
        /// <param name="defVal">the default value returned if the named tag not found</param>
        /// <returns>if tag found the innertext value else a default value</returns>
        private string Tags(System.Xml.XmlDocument x, string name, string defVal)
        {
            // GetElementsByTagName searches the whole document, so the first element with that
            // name wins. An element that is present but empty returns "", not defVal.
            System.Xml.XmlNodeList li = x.GetElementsByTagName(name);
            if (li.Count > 0)
            {
                return li[0].InnerText;
            }
            else
            {
                return defVal;
            }
        }

        /// <summary>
        /// Always appends a new child under the root and does not replace an existing one, so each
        /// name should be added once per document.
        /// </summary>
        private void AddXmlTag(System.Xml.XmlDocument x, string name, string value)
        {
            System.Xml.XmlNode docEl = x.DocumentElement;
            System.Xml.XmlElement ele = x.CreateElement(name);
            ele.InnerText = value;
            docEl.AppendChild(ele);
        }
        #endregion
        #region Public methods
        internal bool ValidateConfiguration()
        {
            // The registry key is what tells a missing file apart from a true first run.
            if (!System.IO.File.Exists(cfgFileName))
            {

                    // If the file is gone but the key exists, the program has run before, so the
                    // user sees ReinstallMessage and startup is refused.
                    if (AppRegValue())
                    {
                        owner.ShowMessage(ReinstallMessage, true);
                        return false;
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key
                               = Microsoft.Win32.Registry.CurrentUser;
                        // Creates the key that later makes AppRegValue return true, and that
                        // WriteReportPanelPosition opens for writing.
                        key.CreateSubKey(RegistryPath);

                        FirstRunDate = DateTime.Now.ToString("s");
                        FirstTimeRun = true;


                        System.Xml.XmlDocument doc = NewXmlDocument();
                        // Writes the first-run document, holding only FRD, so the ReadCfgFile call
                        // below finds a file.
                        StreamToAppData(doc);
                    }
            }

            // Runs for both new and existing files. On a first run most tags are absent, so the
            // defaults in ReadCfgFile apply.
            if (!ReadCfgFile())
            {
                owner.ShowMessage(ReadFailedMessage, true);
                return false;
            }

            // The date check runs only for evaluation builds.
            if (Localizer.Store.IsEvaluation && !FileDateVerified())
                return false;

            return true;
        }


        /// <summary>
        /// method to load the '.CFG' file from appdata
        /// </summary>
        /// <returns>true if load is successful</returns>
        private bool ReadCfgFile()
        {
            // Returns false if the file cannot be opened as a zip or has no pfo.config entry. An
            // XmlException from Load is not caught here.
            bool dataFound = true;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Without a resolver, external DTDs and entities in the file are not fetched.
            doc.XmlResolver = null;
            ICSharpCode.SharpZipLib.Zip.ZipFile decoder;

            try
            {
                // Any failure to open the file or read it as a zip archive ends the load with
                // false.
                decoder = new ICSharpCode.SharpZipLib.Zip.ZipFile(System.IO.File.Open
                    (cfgFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read));
            }
            catch
            {
                return false;
            }
            System.IO.Stream fs = GetXmlFileByName(decoder, "pfo.config");
            if (fs == null)
            {
                dataFound = false;
            }
            else
            {
                doc.Load(fs);            
            }

            // The archive is closed before the tags are read, because the document is already in
            // memory.
            decoder.Close();

            if (!dataFound)
                return false;

            PfoFolder = Tags(doc, "PfoFolder", "");
            DataFileName = Tags(doc, "DataFile", "");
            ReportPanelPosition = Tags(doc, "WindowPos", "");
            // Boolean tags are true only for the exact text "True": "true" or "False" both give
            // false, while a missing tag gives true.
            StartWithNone = Tags(doc, "StartWithNone", "True").Equals("True");
            TipsAtStart = Tags(doc, "TipsAtStart", "True").Equals("True");

            TcSummaryPoutState = Tags(doc, "AccPoutState", "-1,false");
            CfCtrlPoutState = Tags(doc, "CfCtrlPoutState", "-1,false");

            AccountsDetailPanelExpanded = Tags(doc, "CFACDetailsExpanded", "True").Equals("True");
            CfCtrlBudgetExpanded = Tags(doc, "BudgetDetailsExpanded", "True").Equals("True");
            TcSummaryExpanded = Tags(doc, "TopControlSummaryExpanded", "True").Equals("True");
            CatMgrOverUnderCDPanelExpanded = Tags(doc, "TopControlCatMgrExpanded", "True").Equals("True");

            AutoProcessRecurringTransactions = Tags(doc, "AutoProcessRecurringTransactions", "True").Equals("True");

            ShowOverDueReminder = Tags(doc, "ShowOverDueReminder", "True").Equals("True");
            OverDueReminderPosition = Tags(doc, "OverDueReminderPosition", "");

            BankGrpDetailsExpanded = Tags(doc, "BankGroupDetailsExpanded", "True").Equals("True");
            InvGroupDetailsExpanded = Tags(doc, "InvGrpAcDetailsExpanded", "True").Equals("True");
            InvAccDetailsExpanded = Tags(doc, "InvAcDetailsExpanded", "True").Equals("True");
            InvAccTxShortcutExpanded = Tags(doc, "InvAcTransExpanded", "True").Equals("True");

            // TryParse writes 0 on failure, so unparseable text replaces the 200 default with 0. A
            // missing tag supplies "200" and parses to 200.
            int.TryParse(Tags(doc, "InvAcTransHeight", "200"), out invAccTxShortcutHeight);

            DataHomeAtStart = Tags(doc, "StartWithHome", "True").Equals("True");

            // A missing tag gives -1 and unparseable text gives 0.
            int.TryParse(Tags(doc, "ActiveAC", "-1"), out dataActiveAccountID);

            BackupFolder = Tags(doc, "BackupFolder", "");
            BackupAppendDate = Tags(doc, "BackupAppendDate", "True").Equals("True");

            ReportMgrPosition = Tags(doc, "ReportMgrPos", "");
            RptMgrPoutState = Tags(doc, "RptMgrPoutState", "-1,false");
            ReportsFolder = Tags(doc, "ReportsFolder", "");
            TxFromBegin = Tags(doc, "TxFromBegin", "<From");
            TxFromEnd = Tags(doc, "TxFromEnd", "<");
            TxToBegin = Tags(doc, "TxToBegin", ">To");
            TxToEnd = Tags(doc, "TxToEnd", ">");

            // A missing tag gives -2 and unparseable text gives 0.
            int.TryParse(Tags(doc, "InvestmentTxfrCatID", "-2"), out rptInvestmentTransferCategoryID);

            // On a first run this keeps the date set by ValidateConfiguration, which the new file
            // does not yet store under this tag.
            if (!FirstTimeRun)
                FirstRunDate = Tags(doc, "FirstRunDate", "");

            return true;
        }


        internal void SaveConfiguration()
        {
            // The file is written first, then the registry. The registry write depends on the key
            // created on a first run.
            SaveConfigFile();          
            WriteReportPanelPosition();
        }

        internal void SaveConfigFile()
        {

            // Starting from NewXmlDocument adds FRD, so each save writes the first-run date under
            // both FRD and FirstRunDate.
            System.Xml.XmlDocument doc = NewXmlDocument();


            AddXmlTag(doc, "PfoFolder", PfoFolder);
            AddXmlTag(doc, "DataFile", DataFileName);
            AddXmlTag(doc, "WindowPos", ReportPanelPosition);
            // Booleans are written as "True"/"False", the exact text ReadCfgFile compares against.
            AddXmlTag(doc, "StartWithNone", StartWithNone ? "True" : "False");
            AddXmlTag(doc, "TipsAtStart", TipsAtStart ? "True" : "False");

            AddXmlTag(doc, "AccPoutState", TcSummaryPoutState);
            AddXmlTag(doc, "CfCtrlPoutState", CfCtrlPoutState);
            AddXmlTag(doc, "CFACDetailsExpanded", AccountsDetailPanelExpanded ? "True" : "False");
            AddXmlTag(doc, "BudgetDetailsExpanded", CfCtrlBudgetExpanded ? "True" : "False");
            AddXmlTag(doc, "TopControlSummaryExpanded", TcSummaryExpanded ? "True" : "False");
            AddXmlTag(doc, "TopControlCatMgrExpanded", CatMgrOverUnderCDPanelExpanded ? "True" : "False");
            AddXmlTag(doc, "AutoProcessRecurringTransactions", AutoProcessRecurringTransactions ? "True" : "False");
            AddXmlTag(doc, "ShowOverDueReminder", ShowOverDueReminder ? "True" : "False");
            AddXmlTag(doc, "OverDueReminderPosition", OverDueReminderPosition);

            AddXmlTag(doc, "BankGroupDetailsExpanded", BankGrpDetailsExpanded ? "True" : "False");
            AddXmlTag(doc, "InvGrpAcDetailsExpanded", InvGroupDetailsExpanded ? "True" : "False");
            AddXmlTag(doc, "InvAcDetailsExpanded", InvAccDetailsExpanded ? "True" : "False");
            AddXmlTag(doc, "InvAcTransExpanded", InvAccTxShortcutExpanded ? "True" : "False");
            AddXmlTag(doc, "InvAcTransHeight", InvAccTxShortcutHeight.ToString());

            AddXmlTag(doc, "StartWithHome", DataHomeAtStart ? "True" : "False");
            AddXmlTag(doc, "ActiveAC", DataActiveAccountID.ToString());
            AddXmlTag(doc, "BackupFolder", BackupFolder);
            AddXmlTag(doc, "BackupAppendDate", BackupAppendDate ? "True" : "False");
            AddXmlTag(doc, "ReportMgrPos", ReportMgrPosition);
            AddXmlTag(doc, "RptMgrPoutState", RptMgrPoutState);
            AddXmlTag(doc, "ReportsFolder", ReportsFolder);
            AddXmlTag(doc, "TxFromBegin", TxFromBegin);
            AddXmlTag(doc, "TxFromEnd", TxFromEnd);
            AddXmlTag(doc, "TxToBegin", TxToBegin);
            AddXmlTag(doc, "TxToEnd", TxToEnd);
            AddXmlTag(doc, "InvestmentTxfrCatID", RptInvestmentTransferCategoryID.ToString());
            AddXmlTag(doc, "FirstRunDate", FirstRunDate);

            // Replaces the stored configuration with this newly built document.
            StreamToAppData(doc);

        }

        /// <summary>
        /// writes the windowPos to the registry 
        /// </summary>
        private void WriteReportPanelPosition()
        {
            Microsoft.Win32.RegistryKey key
                    = Microsoft.Win32.Registry.CurrentUser;
            // OpenSubKey returns null when the key is missing, and SetValue would then throw a
            // NullReferenceException. The key normally exists from the first run.
            Microsoft.Win32.RegistryKey subKey
                = key.OpenSubKey(RegistryPath, true);
            //WindowPos:
            subKey.SetValue("WindowPos", ReportPanelPosition);

        }

        /// <summary>
        /// True when the registry key exists. It is opened read-only, only to test that it is
        /// there.
        /// </summary>
        private bool AppRegValue()
        {
            Microsoft.Win32.RegistryKey key
                = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey subKey
                = key.OpenSubKey(RegistryPath);
            if (subKey == null)
                return false;
            return true;
        }

        /// <summary>
        /// checks the creation date of the cfg file against the first run date
        /// and the system clock
        /// </summary>
        /// <returns></returns>
        private bool FileDateVerified()
        {
            // An empty date fails verification with no message.
            if (FirstRunDate == "")
                return false;

            // The "s" format parses under any culture. A value that cannot be parsed throws a
            // FormatException.
            DateTime firstRun = DateTime.Parse(FirstRunDate, System.Globalization.CultureInfo.CurrentCulture);
            DateTime cfgFDate = System.IO.File.GetCreationTime(cfgFileName);
            // Only the calendar day is compared, so a file created any time on the first-run day
            // passes, and a file created on another day fails.
            if (!(cfgFDate.Date.Equals(firstRun.Date)))
            {
                owner.ShowMessage(VerificationFailedMessage, true);
                return false;
            }
            // Fails when today's date is earlier than the file's creation date.
            if (DateTime.Today < cfgFDate.Date)
            {
                owner.ShowMessage(ClockDiscrepancyMessage, true);
                return false;
            }
            return true;
        }

        #endregion
    }
}
