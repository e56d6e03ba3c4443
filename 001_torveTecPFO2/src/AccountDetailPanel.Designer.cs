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

        //// <summary>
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
