/*
 * Builds a small reconcile dialog in code from four caption labels and the fields beside them. Its
 * properties are set by the caller before the dialog is shown and read back after it closes.
 */
namespace torveTec.PFO2 {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ShadowDialogs;

	/// <summary>
	/// First step of a reconciliation: shows when the account was last reconciled, takes the
	/// opening balance (the cleared total), the statement date and the statement's ending balance.
	/// </summary>
	public class ReconcileStartForm : OptionsFormBase {
		private Label lastReconciledLabel;
		private DateTimePicker statementDatePicker;
		private NumericTextBox openingBalanceBox;
		private NumericTextBox endingBalanceBox;

		public ReconcileStartForm() {
			this.lastReconciledLabel = new Label();
			this.statementDatePicker = new DateTimePicker();
			this.openingBalanceBox = new NumericTextBox();
			this.endingBalanceBox = new NumericTextBox();
			this.SuspendLayout();
			// Captions step 27 pixels from y 15, giving 15, 42, 69 and 96. The three inputs sit 3
			// pixels higher at 39, 66 and 93, and lastReconciledLabel shares the first row.
			string[] captions = { "Last reconciled", "Opening &balance", "Statement &date", "&Ending balance" };
			for (int i = 0; i < captions.Length; i++) {
				Label label = new Label();
				label.AutoSize = true;
				label.Location = new Point(12, 15 + i * 27);
				label.Text = captions[i];
				this.Controls.Add(label);
			}
			this.lastReconciledLabel.AutoSize = true;
			this.lastReconciledLabel.Location = new Point(120, 15);
			this.openingBalanceBox.Location = new Point(120, 39);
			this.openingBalanceBox.Size = new Size(100, 20);
			// Both balance boxes accept negative amounts.
			this.openingBalanceBox.SetAllowNegative(true);
			this.statementDatePicker.Format = DateTimePickerFormat.Short;
			this.statementDatePicker.Location = new Point(120, 66);
			this.statementDatePicker.Size = new Size(100, 20);
			this.endingBalanceBox.Location = new Point(120, 93);
			this.endingBalanceBox.Size = new Size(100, 20);
			this.endingBalanceBox.SetAllowNegative(true);
			// The ending box always starts at 0, while the opening box shows whatever
			// StatementBalance was set to.
			this.endingBalanceBox.Value = 0M;
			this.Controls.Add(this.lastReconciledLabel);
			this.Controls.Add(this.openingBalanceBox);
			this.Controls.Add(this.statementDatePicker);
			this.Controls.Add(this.endingBalanceBox);
			this.ClientSize = new Size(284, 160);
			this.Text = "Reconcile";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Write-only, so the caller supplies the full text to show.
		/// </summary>
		internal string LastReconciledText {
			set { this.lastReconciledLabel.Text = value; }
		}

		/// <summary>
		/// Reads and writes the opening-balance box; the ending box is read only through
		/// ReconciledBalance.
		/// </summary>
		internal decimal StatementBalance {
			get { return this.openingBalanceBox.Value; }
			set { this.openingBalanceBox.Value = value; }
		}

		internal DateTime StatementDate {
			// Date drops the time part, so any time picked on a day yields midnight of that day.
			get { return this.statementDatePicker.Value.Date; }
		}

		internal decimal ReconciledBalance {
			get { return this.endingBalanceBox.Value; }
		}
	}
}
