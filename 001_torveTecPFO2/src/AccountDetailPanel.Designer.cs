namespace torveTec.PFO2
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class AccountDetailPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel outerPanel;

        private DropDownPanel headerPanel;

        private BudgetDetailControl budgetDetail;

        private LedgerGrid ledgerGrid;
        
        private System.Windows.Forms.Panel buttonPanel;
		
        private System.Windows.Forms.Button closePeriodButton;
		
        private System.Windows.Forms.Panel contentPanel;
        
        private RecurringTransactionsControl recurringList;

        private System.Windows.Forms.ImageList imageList;
        
        private BudgetIndicator budgetIndicator;

        private App.Controls.BottomDockPanel accountsPanel;

        private App.Controls.TabPage recurringPage;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.accountsPanel = new App.Controls.BottomDockPanel();
            this.recurringPage = new App.Controls.TabPage();
            this.recurringList = new RecurringTransactionsControl();
            this.outerPanel = new System.Windows.Forms.Panel();
            this.headerPanel = new DropDownPanel();
            this.budgetDetail = new BudgetDetailControl();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.budgetIndicator = new BudgetIndicator();
            this.ledgerGrid = new LedgerGrid();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.closePeriodButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.accountsPanel.SuspendLayout();
            this.outerPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // accountsPanel: the budget view above, the account's recurring items in the slide-out page
            // 
            this.accountsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountsPanel.Images = this.imageList;
            this.accountsPanel.Name = "accountsPanel";
            this.accountsPanel.Content = this.outerPanel;
            this.accountsPanel.Controls.Add(this.outerPanel);
            this.accountsPanel.PinHandler.Add(this.recurringPage);
            this.recurringPage.Title = "Recurring";
            this.recurringPage.Caption = "Recurring Transactions";
            this.recurringPage.Controls.Add(this.recurringList);
            this.recurringPage.Name = "recurringPage";
            this.recurringList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recurringList.Name = "recurringList";
            // 
            // outerPanel
            // 
            this.outerPanel.Controls.Add(this.headerPanel);
            this.outerPanel.Controls.Add(this.contentPanel);
            this.outerPanel.Name = "outerPanel";
            this.outerPanel.Size = new System.Drawing.Size(640, 560);
            // 
            // headerPanel
            // 
            this.headerPanel.ShowDropButton = false;
            this.headerPanel.Title = "Budget";
            this.headerPanel.HeaderHeight = 27;
            this.headerPanel.ExpandedHeight = 190;
            this.headerPanel.Controls.Add(this.budgetDetail);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(510, 190);
            this.headerPanel.TabIndex = 0;
            this.budgetDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.budgetDetail.Name = "budgetDetail";
            this.budgetDetail.Size = new System.Drawing.Size(504, 142);
            this.budgetDetail.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.budgetIndicator);
            this.contentPanel.Controls.Add(this.ledgerGrid);
            this.contentPanel.Controls.Add(this.buttonPanel);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.TabIndex = 1;
            this.budgetIndicator.Name = "budgetIndicator";
            this.budgetIndicator.Size = new System.Drawing.Size(510, 79);
            this.ledgerGrid.Name = "ledgerGrid";
            this.ledgerGrid.Size = new System.Drawing.Size(574, 250);
            this.ledgerGrid.TabIndex = 1;
            this.buttonPanel.Controls.Add(this.closePeriodButton);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(100, 29);
            this.closePeriodButton.Location = new System.Drawing.Point(0, 3);
            this.closePeriodButton.Name = "closePeriodButton";
            this.closePeriodButton.Size = new System.Drawing.Size(100, 23);
            this.closePeriodButton.TabIndex = 2;
            this.closePeriodButton.Text = "&End Period";
            this.closePeriodButton.UseVisualStyleBackColor = true;
            // 
            // AccountDetailPanel
            // 
            this.Controls.Add(this.accountsPanel);
            this.Name = "AccountDetailPanel";
            this.Size = new System.Drawing.Size(640, 600);
            this.buttonPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.outerPanel.ResumeLayout(false);
            this.accountsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
