/*
 * Holds the date, reference, description and signed amount of one budget ledger entry, each read
 * and written through an internal property backed directly by its control. The constructor builds
 * the controls first and only then sets the defaults: today's date and a zero amount. Callers can
 * set the properties to prefill the dialog and read them back later; the caption name comes from
 * Value, which is always "Budget Item".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// The budget item dialog: date, reference, description and signed amount of one entry in a
	/// budget account's ledger.
	/// </summary>
	public class frm_NewLedgerItem : OptionsFormBase
	{
		private Label dateLabel;
		private DateTimePicker datePicker;
		private Label referenceLabel;
		private TextBox referenceBox;
		private Label descriptionLabel;
		private TextBox descriptionBox;
		private Label amountLabel;
		private ShadowDialogs.NumericTextBox amountBox;

		/// <summary>
		/// The name of the item, shown in the caption after New or Edit.
		/// </summary>
		internal string Value
		{
			get { return "Budget Item"; }
		}

		internal DateTime DateValue
		{
			// Only the date part is returned, so a value set with a time of day comes back at
			// midnight.
			get { return this.datePicker.Value.Date; }
			set { this.datePicker.Value = value; }
		}

		internal string Reference
		{
			get { return this.referenceBox.Text; }
			set { this.referenceBox.Text = value; }
		}

		internal string Description
		{
			get { return this.descriptionBox.Text; }
			set { this.descriptionBox.Text = value; }
		}

		/// <summary>
		/// Negative amounts are spending, positive ones income.
		/// </summary>
		internal decimal AmountValue
		{
			get { return this.amountBox.Value; }
			set { this.amountBox.Value = value; }
		}

		public frm_NewLedgerItem()
		{
			this.InitializeComponent();
			// The defaults must follow InitializeComponent, because the properties write straight
			// into controls that are null until it has run.
			this.DateValue = DateTime.Today;
			this.AmountValue = 0m;
		}

		/// <summary>
		/// The inputs take odd tab indexes 1, 3, 5 and 7 in top-to-bottom order, and the base
		/// form's OkButton and CancelButton follow at 8 and 9. The amount box accepts negatives,
		/// which AmountValue's sign rule needs.
		/// </summary>
		private void InitializeComponent()
		{
			this.dateLabel = new Label();
			this.datePicker = new DateTimePicker();
			this.referenceLabel = new Label();
			this.referenceBox = new TextBox();
			this.descriptionLabel = new Label();
			this.descriptionBox = new TextBox();
			this.amountLabel = new Label();
			this.amountBox = new ShadowDialogs.NumericTextBox();
			this.SuspendLayout();
			this.dateLabel.AutoSize = true;
			this.dateLabel.Location = new Point(8, 12);
			this.dateLabel.Text = "&Date";
			this.datePicker.Format = DateTimePickerFormat.Short;
			this.datePicker.Location = new Point(90, 8);
			this.datePicker.Size = new Size(100, 20);
			this.datePicker.TabIndex = 1;
			this.referenceLabel.AutoSize = true;
			this.referenceLabel.Location = new Point(8, 38);
			this.referenceLabel.Text = "&Reference";
			this.referenceBox.Location = new Point(90, 34);
			this.referenceBox.Size = new Size(100, 20);
			this.referenceBox.TabIndex = 3;
			this.descriptionLabel.AutoSize = true;
			this.descriptionLabel.Location = new Point(8, 64);
			this.descriptionLabel.Text = "D&escription";
			this.descriptionBox.Location = new Point(90, 60);
			this.descriptionBox.Size = new Size(200, 20);
			this.descriptionBox.TabIndex = 5;
			this.amountLabel.AutoSize = true;
			this.amountLabel.Location = new Point(8, 90);
			this.amountLabel.Text = "&Amount";
			this.amountBox.SetAllowNegative(true);
			this.amountBox.Location = new Point(90, 86);
			this.amountBox.Size = new Size(100, 20);
			this.amountBox.TabIndex = 7;
			this.OkButton.TabIndex = 8;
			this.CancelButton.TabIndex = 9;
			this.ClientSize = new Size(300, 150);
			this.Controls.AddRange(new Control[] { this.dateLabel, this.datePicker, this.referenceLabel, this.referenceBox,
				this.descriptionLabel, this.descriptionBox, this.amountLabel, this.amountBox });
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
