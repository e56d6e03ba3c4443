using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App.Controls;

namespace torveTec.PFO2
{
    public partial class ReportHost : Form
    {
        private const string ReportFileFilter = "PFO Saved Reports (*.pfoReport)|*.pfoReport";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.Panel mainPanel;
        private RptSettingsCtrl settingsControl;
        private ProgressPanel progressPanel;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator3;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator5;
        private System.Windows.Forms.ToolStripMenuItem newWindowMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpTopicMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ImageList imageList;
        private CategorySelection database;
        private FinanceForm mainWindow;
        private GridReport currentReport;
        private ReportType currentType;
        private bool disableAnotherReport;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GridReport CurrentReport
        {
            get { return currentReport; }
            set
            {
                if (currentReport != null)
                {
                    currentReport.ResetEvents();
                    currentReport = null;
                }
                currentReport = value;
            }
        }

        internal RptSettingsCtrl Settings
        {
            get { return settingsControl; }
        }

        internal ProgressPanel Progress
        {
            get { return progressPanel; }
        }

        internal FinanceForm MainWindow
        {
            get { return mainWindow; }
        }

        internal string ReportFilter
        {
            get { return ReportFileFilter; }
        }

        public ReportHost(CategorySelection db, FinanceForm owner)
        {
            InitializeComponent();
            database = db;
            mainWindow = owner;
            settingsControl.Bind(database, this);
            RestoreLayout();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            PfoConfig config = mainWindow.Config;
            // A minimized window saves an empty layout, as the main window does, so the next open
            // falls back to the default centred window instead of a minimized one off the screen.
            if (WindowState == FormWindowState.Minimized)
                config.ReportMgrPosition = "";
            else
                config.ReportMgrPosition = string.Format("{0},{1},{2},{3},{4}",
                this.Left, this.Top, this.Width, this.Height, (int)WindowState);
            LeftDockPanel splitter = reportSplitter;
            mainWindow.Config.RptMgrPoutState = string.Format("{0},{1}", splitter.BarWidth, !splitter.Vertical);
            base.OnClosing(e);
        }

        internal void SwitchView(ReportType type)
        {
            if (type == currentType)
            {
                return;
            }
            this.CurrentReport = null;
            newWindowMenuItem.Enabled = false;
            saveMenuItem.Enabled = false;
            switch (type)
            {
                case ReportType.None:
                    this.Settings.ResetPickers();
                    this.Settings.RunEnabled = false;
                    saveMenuItem.Enabled = false;
                    break;
                case ReportType.TransactionList:
                    this.CurrentReport = new TransactionListReport(database, this);
                    break;
                case ReportType.IESummary:
                    this.CurrentReport = new CashFlowSummaryView(database, this);
                    break;
                case ReportType.MonthlyIE:
                    this.CurrentReport = new MonthlyCashFlowReport(database, this);
                    break;
                case ReportType.TotalWorth:
                    this.CurrentReport = new TotalWorthReport(database, this);
                    break;
                case ReportType.InvTrans:
                    this.CurrentReport = new TransactionReport(database, this);
                    break;
                case ReportType.InvPerformance:
                    this.CurrentReport = new PerformanceReportGrid(database, this);
                    break;
                case ReportType.InvOverview:
                    this.CurrentReport = new InvestmentReport(database, this);
                    break;
            }
            currentType = type;
        }

        internal void LoadReport(string criteria)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Progress.BusyBar.Visible = true;
            this.Progress.BusyBar.Value = 0;
            this.CurrentReport.ApplyCriteria(criteria);
            // Mono repaints only a form's direct children on Refresh, so the grid and the totals in
            // its footer are repainted here.
            this.reportList.Refresh();
            this.Progress.AdvanceProgress(0);
            newWindowMenuItem.Enabled = !disableAnotherReport;
            saveMenuItem.Enabled = this.CurrentReport.ShowHeader;
            this.Progress.BusyBar.Visible = false;
            this.Cursor = Cursors.Default;
        }

        private void OnOpenAnotherClick(object sender, EventArgs e)
        {
            ReportPreviewForm preview = new ReportPreviewForm();
            // Mono's preview leaves its print controller on the document, which would take the next
            // preview's pages; Windows puts the document's own back.
            this.CurrentReport.PrintDocument.PrintController = null;
            preview.Document = this.CurrentReport.PrintDocument;
            preview.ShowDialog();
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Path.Combine(Application.StartupPath, "PFO2.chm"), HelpNavigator.Topic, "Reports.html");
        }

        private void RestoreLayout()
        {
            char[] separator = new char[] { ',' };
            string[] parts;
            string position = mainWindow.Config.ReportMgrPosition;

            if (position == null || position == "")
            {
                Size = new Size(610, 450);
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                parts = position.Split(separator);
                int[] values = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    values[i] = Math.Abs(Convert.ToInt32(parts[i]));
                }
                Location = new Point(values[0], values[1]);
                Size = new Size(values[2], values[3]);
                WindowState = (FormWindowState)values[4];
            }

            if (mainWindow.Config.RptMgrPoutState == null)
            {
                return;
            }
            parts = mainWindow.Config.RptMgrPoutState.Split(separator);
            LeftDockPanel splitter = reportSplitter;
            int splitterPosition;
            int.TryParse(parts[0], out splitterPosition);
            if (splitterPosition > splitter.MinWidth)
            {
                splitter.BarWidth = splitterPosition;
            }
            if (parts[1].ToLower() == "true")
            {
                splitter.TogglePin();
                splitter.SelectTabAt(0);
            }
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            string folder = this.MainWindow.Config.ReportsFolder;
            dialog.InitialDirectory = folder != null ? folder : this.MainWindow.Config.PfoFolder;
            dialog.Filter = ReportFileFilter;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            ArrayList lines = new ArrayList();
            using (StreamReader reader = new StreamReader(dialog.FileName))
            {
                string line = reader.ReadLine();
                int reportIndex;
                if (int.TryParse(line, out reportIndex))
                {
                    this.Settings.ReportList.SelectedIndex = reportIndex;
                    while ((line = reader.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                    this.CurrentReport.LoadGroupBy(lines);
                    // A report on an account the open ledger lacks waits, as a new one does, until an account is picked.
                    this.Settings.SetRunButtonEnabled = !this.Settings.Accounts.Enabled || this.Settings.Accounts.AccountId != -1;
                    this.Settings.FocusRunButton();
                }
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            string folder = this.MainWindow.Config.ReportsFolder;
            dialog.InitialDirectory = folder != null ? folder : this.MainWindow.Config.PfoFolder;
            dialog.Filter = this.ReportFilter;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.CurrentReport.SaveAs(dialog.FileName);
            }
        }
    }
}
