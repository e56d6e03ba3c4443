using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class LedgerControl
    {
        private App.Controls.LeftDockPanel listPanel;
        private App.Controls.TabPage recurringPage;
        private App.Controls.TabPage filterPage;
        private TabControls.TabHost summaryPanel;
        private TabControls.TabItem registerTab;
        private TabControls.TabItem analysisTab;
        private BarCharts.TripleBarChart pieChart;
        private BarCharts.PairBarChart accountTree;

        public LedgerControl()
        {
            // -1: no account is shown yet, so no account row's id matches it.
            _AcctID = -1;
            InitializeComponent();
            _ToolTip = new PieChartForm();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.iconList = new ImageList(this.components);
            this.listPanel = new App.Controls.LeftDockPanel();
            this.recurringPage = new App.Controls.TabPage();
            this.filterPage = new App.Controls.TabPage();
            this.containerPanel = new Panel();
            this.accountBar = new DropDownPanel();
            this.accountDetail = new AccountDetailControl();
            this.summaryPanel = new TabControls.TabHost();
            this.registerTab = new TabControls.TabItem();
            this.analysisTab = new TabControls.TabItem();
            this.registerControl = new RegisterControl();
            this.topPanel = new Panel();
            this.bottomPanel = new Panel();
            this.upperBar = new DropDownPanel();
            this.lowerBar = new DropDownPanel();
            this.pieChart = new BarCharts.TripleBarChart();
            this.accountTree = new BarCharts.PairBarChart();
            this.recurringControl = new RecurringTransactionsControl();
            this.filterBinder = new FilterControl();
            this.SuspendLayout();
            // 
            // iconList: blank placeholders; index 4 (RowKind.Note) marks a note in the register
            // 
            this.iconList.ImageSize = new Size(16, 16);
            for (int i = 0; i <= (int)RowKind.Note; i++)
            {
                this.iconList.Images.Add(new Bitmap(16, 16));
            }
            // 
            // accountBar: the account's name and kind; it drops down the account's details
            // 
            this.accountBar.Controls.Add(this.accountDetail);
            this.accountBar.ExpandedHeight = 160;
            this.accountBar.HeaderHeight = 27;
            this.accountBar.IsExpanded = true;
            this.accountBar.Size = new Size(510, 160);
            this.accountBar.Expanded += new EventHandler(this.LedgerControl_DataRefresh);
            this.accountBar.Collapsed += new EventHandler(this.LedgerControl_DataRefresh);
            this.accountDetail.Dock = DockStyle.Fill;
            // 
            // summaryPanel: the register and the analysis of the account
            // 
            this.registerTab.Caption = "Transactions";
            this.registerTab.Name = "registerTab"; // a square tab takes its header outline only when named
            this.registerTab.Controls.Add(this.registerControl);
            this.registerControl.Dock = DockStyle.Fill;
            this.analysisTab.Caption = "Analysis";
            this.analysisTab.Name = "analysisTab";
            this.analysisTab.Controls.Add(this.bottomPanel);
            this.analysisTab.Controls.Add(this.topPanel);
            this.summaryPanel.TabPages.AddRange(new TabControls.TabItem[] { this.registerTab, this.analysisTab });
            this.summaryPanel.TabSelected += new EventHandler(this.this_elseForeColourChange);
            this.topPanel.Controls.Add(this.pieChart);
            this.topPanel.Controls.Add(this.upperBar);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Height = 200;
            this.upperBar.Dock = DockStyle.Top;
            this.upperBar.HeaderHeight = 22;
            this.upperBar.Height = 32; // the header is drawn TopMargin (10) below the top
            this.upperBar.ShowDropButton = false;
            this.upperBar.Title = "Income and Expenditure";
            this.pieChart.Dock = DockStyle.Fill;
            this.pieChart.SelectionChanged += new BarCharts.SelectionChangedHandler(this.Chart_BarClicked);
            this.bottomPanel.Controls.Add(this.accountTree);
            this.bottomPanel.Controls.Add(this.lowerBar);
            this.bottomPanel.Dock = DockStyle.Fill;
            this.lowerBar.Dock = DockStyle.Top;
            this.lowerBar.HeaderHeight = 22;
            this.lowerBar.Height = 32; // the header is drawn TopMargin (10) below the top
            this.lowerBar.ShowDropButton = false;
            this.lowerBar.Title = "Categories";
            this.accountTree.Dock = DockStyle.Fill;
            this.accountTree.ItemClicked += new BarCharts.ItemClickHandler(this.Chart_CatHover);
            // 
            // containerPanel: the slide-out's content
            // 
            this.containerPanel.Controls.Add(this.summaryPanel);
            this.containerPanel.Controls.Add(this.accountBar);
            this.containerPanel.Resize += new EventHandler(this.LedgerControl_DataRefresh);
            // 
            // listPanel: slide-out pages for the account's recurring items and the filter
            // 
            this.recurringPage.Title = "Recurring";
            this.recurringPage.Caption = "Recurring Transactions";
            this.recurringPage.Controls.Add(this.recurringControl);
            this.recurringControl.Dock = DockStyle.Fill;
            this.recurringControl.Changed += new EventHandler(this.Ac_BalanceDataUpdate);
            this.filterPage.Title = "Filter";
            this.filterPage.Caption = "Filter";
            this.filterPage.Controls.Add(this.filterBinder);
            this.filterBinder.Dock = DockStyle.Fill;
            this.listPanel.Controls.Add(this.containerPanel);
            this.listPanel.Content = this.containerPanel;
            this.listPanel.Dock = DockStyle.Fill;
            // Starts pinned (Vertical): RestoreViewState unpins it when it was saved collapsed.
            this.listPanel.Vertical = true;
            this.listPanel.PinHandler.Add(this.recurringPage);
            this.listPanel.PinHandler.Add(this.filterPage);
            // 
            // LedgerControl
            // 
            this.Controls.Add(this.listPanel);
            this.EnabledChanged += new EventHandler(this.AConAccountID);
            this.ForeColorChanged += new EventHandler(this.this_elseForeColourChange);
            this.Name = "LedgerControl";
            this.Size = new Size(720, 480);
            this.ResumeLayout(false);
        }
    }
}
