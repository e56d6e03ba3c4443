/*
 * Sets up a dialog for a transfer to another account. It fills the destination list from the
 * ledger's accounts, filtered by type and without the main form's cash panel account, and sets
 * defaults for the reference, flag and amount. OK stays disabled until a destination is picked,
 * and closing with OK is canceled while the amount fails validation.
 */
namespace torveTec.PFO2 {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using Ledger = torveTec.PFO2.CategorySelection;

    public partial class TransferForm : OptionsFormBase {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="mainForm"></param>
        public TransferForm(Ledger data, FinanceForm mainForm) {
            InitializeComponent();
            m_data = data;

            this.FormClosing += new FormClosingEventHandler(TransferForm_FormClosing);
            this.cbToAccount.SelectedIndexChanged += new EventHandler(cbToAccount_SelectedIndexChanged);
            catPickerCtrl1.BindLedger( ref data );

            string s = string.Format( "(ACTYPE = {0} OR ACTYPE = {1}) AND ID <> {2}", 1,
                                2, mainForm.CashPanel.AcctID );
            dv = new DataView( (DataTable)m_data.Accounts, s, "NAME", DataViewRowState.CurrentRows );

            // Names are added in view order, so a combo index is also a dv index, which
            // GetToAccountID relies on.
            foreach ( DataRowView drv in dv ) {
                CategorySelection.TransactionRow row = drv.Row as CategorySelection.TransactionRow;
                this.cbToAccount.Items.Add( row.Name );
            }

            this.cbFlags.Items.AddRange( new object[]{
                                            String.Empty,
                                            "Red",
                                            "Green",
                                            "Blue",
                                            "Yellow"} );

            this.cbFlags.SelectedIndex = 0;

            this.cbRef.Text = "TXFR";
            this.tbAmount.Value = 0;
        }

        void TransferForm_FormClosing(object sender, FormClosingEventArgs e) {
            if ( DialogResult == DialogResult.OK ) {
                // Only an OK result is checked here, and it is held back while tbAmount reports
                // its value as not valid.
                e.Cancel = !tbAmount.IsValid();
            }
        }

        void cbToAccount_SelectedIndexChanged(Object sender, EventArgs e) {
            this.OkButton.Enabled = !( cbToAccount.SelectedIndex == -1 );
        }
    }
}
