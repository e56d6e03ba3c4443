/*
 * Lists accounts sorted by name in a dialog so the user can pick one. The constructor loads either
 * the ordinary accounts or the investment accounts from the ledger's account table, then scrolls
 * to the account with the given id. A click in the list, the Enter key or the OK button closes the
 * form. The caller then reads the pick through GetSelectedId and GetSelectedName.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Ledger = torveTec.PFO2.CategorySelection;
using IndexSetting = torveTec.PFO2.CategoryBase;

namespace torveTec.PFO2
{
	public partial class AccountPickerForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		private Button okButton;
		private Button cancelButton;
		private Ledger reportHost;
		
		protected override void Dispose( bool disposing ) {
			if( disposing  == true  && components != null ) {
				components.Dispose( );
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads the first selected item and returns -1 when nothing is selected, so callers must
		/// treat -1 as no choice.
		/// </summary>
		internal int GetSelectedId() {
			if(accountList.SelectedIndices.Count > 0) {
				int index = (int)accountList.SelectedIndices[0];
				IndexSetting setting = accountList.Items[index] as IndexSetting;

				return setting.Id;
			}

			return -1;
		}
		internal string GetSelectedName() {
			if(accountList.SelectedIndices.Count > 0) {
				int index = (int)accountList.SelectedIndices[0];
				IndexSetting setting = accountList.Items[index] as IndexSetting;

				return setting.Text;
			}

			return "";
		}

		public bool IsOkButtonVisible() {
			return okButton.Visible;
		}

		/// <summary>
		/// Resizes the form so it ends 5 pixels below the OK button, or 5 pixels below the list
		/// when the button is hidden.
		/// </summary>
		public void SetOkButtonVisible(bool visible) {
			if(visible) {
				Height = okButton.Bottom + 5;
			} else {
				Height = accountList.Bottom + 5;
			}

			okButton.Visible = visible;
		}

		public AccountPickerForm(Ledger ledger, int selectedId, bool investments) {
			InitializeComponent();

			accountList.List.Click += new EventHandler(OnCancelClicked);
			accountList.List.KeyPress += new KeyPressEventHandler(OnKeyPressed);
			okButton.Click += new EventHandler(OnOkClicked);

			reportHost = ledger;

			string filter;

			// The ordinary list leaves out type 0 and every type from 10 up, while the investment
			// list takes only types above 10, so type 10 appears in neither.
			if (investments == false) {
				filter = string.Format("ACTYPE < {0} AND ACTYPE <> {1}", 10, 0);
			} else {
				filter = string.Format("ACTYPE > {0}", 10);
			}
			DataView view = new DataView(reportHost.Accounts, filter, "NAME", DataViewRowState.CurrentRows);

			int selectedIndex = -1;
			// Items are added in view order, so the view index of the matching row is also the
			// list position to scroll to; it stays -1 when no account has selectedId.
			for (int index = 0; index < view.Count; index++) {
				CategorySelection.TransactionRow account = view[index].Row as CategorySelection.TransactionRow;

				accountList.Items.Add(new IndexSetting(account.Id, account.Name));
				if (account.Id == selectedId) {
					selectedIndex = index;
				}
			}
			accountList.ScrollToItem(selectedIndex, true);

			// Each item already holds its own id and name, so the view is not needed once the list
			// is filled.
			view.Dispose();
		}

		private void OnOkClicked(object sender, EventArgs e) {
			accountList.SelectedIndex = -1;
			Close();
		}


		private void OnCancelClicked(object sender, EventArgs e) {
			Close();
		}

		private void OnKeyPressed(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == (char)Keys.Enter) {
				Close();
			}
		}
	}
}
