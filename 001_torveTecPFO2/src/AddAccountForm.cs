using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Asks for the name, type and opening figures of a new account. The tree turns the chosen
	/// type into an ACTYPE by the mode: AccSet offers group, account or budget (0 to 2), InvSet a
	/// group or an investment (stored as 10 and 11), Bank an account or a budget (stored one
	/// higher) and Investment only an investment.
	/// </summary>
	public class AddAccountForm : Form
	{
		internal enum AccountFormMode
		{
			AccSet,
			InvSet,
			Bank,
			Investment
		}

		private Label nameLabel;
		private TextBox nameBox;
		private Label typeLabel;
		private ComboBox typeBox;
		private Label dateLabel;
		private DateTimePicker datePicker;
		private Label periodLabel;
		private ComboBox periodBox;
		private Label amountLabel;
		private ShadowDialogs.NumericTextBox amountBox;
		private CheckBox totalsBox;
		private CheckBox reportsBox;
		private Button okButton;
		private Button cancelButton;

		internal int AcType
		{
			get { return Math.Max(0, this.typeBox.SelectedIndex); }
		}

		internal string AcName
		{
			get { return this.nameBox.Text.Trim(); }
		}

		/// <summary>
		/// The start of a budget's first period (an account's opening balance is dated the day it is added).
		/// </summary>
		internal DateTime OpenDate
		{
			get { return this.datePicker.Value.Date; }
		}

		/// <summary>
		/// The account flags: bit 1 leaves it out of totals, bit 2 out of reports.
		/// </summary>
		internal int SelectedOpenStatus
		{
			get { return (this.totalsBox.Checked ? 1 : 0) | (this.reportsBox.Checked ? 2 : 0); }
		}

		/// <summary>
		/// The budget period, in PeriodType order.
		/// </summary>
		internal int TransType
		{
			get { return Math.Max(0, this.periodBox.SelectedIndex); }
		}

		/// <summary>
		/// The opening balance of an account, or the goal of a budget.
		/// </summary>
		internal decimal StartingBalance
		{
			get { return this.amountBox.Value; }
		}

		internal AddAccountForm(FinanceForm owner, AccountFormMode mode)
		{
			this.InitializeComponent();
			this.Owner = owner;
			switch (mode)
			{
				case AccountFormMode.AccSet:
					this.typeBox.Items.AddRange(new object[] { "Group", "Account", "Budget" });
					this.typeBox.SelectedIndex = 1;
					break;
				case AccountFormMode.InvSet:
					this.typeBox.Items.AddRange(new object[] { "Investment Group", "Investment" });
					this.typeBox.SelectedIndex = 1;
					break;
				case AccountFormMode.Bank:
					this.typeBox.Items.AddRange(new object[] { "Account", "Budget" });
					this.typeBox.SelectedIndex = 0;
					break;
				default:
					this.typeBox.Items.Add("Investment");
					this.typeBox.SelectedIndex = 0;
					this.typeBox.Enabled = false;
					break;
			}
			this.periodBox.Items.AddRange(Enum.GetNames(typeof(PeriodType)));
			this.periodBox.SelectedIndex = 0;
			this.datePicker.Value = DateTime.Today;
			this.amountBox.Value = 0m;
			this.nameBox.TextChanged += new EventHandler(this.OnInputChanged);
			this.typeBox.SelectedIndexChanged += new EventHandler(this.OnInputChanged);
			this.OnInputChanged(null, null);
		}

		/// <summary>
		/// OK needs a name; the start date and period show only for a budget.
		/// </summary>
		private void OnInputChanged(object sender, EventArgs e)
		{
			string type = (string)this.typeBox.SelectedItem;
			bool budget = type == "Budget";
			this.okButton.Enabled = this.AcName.Length > 0;
			this.dateLabel.Visible = this.datePicker.Visible = this.periodLabel.Visible = this.periodBox.Visible = budget;
			this.amountLabel.Text = budget ? "&Goal" : "Opening &balance";
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.nameBox = new TextBox();
			this.typeLabel = new Label();
			this.typeBox = new ComboBox();
			this.dateLabel = new Label();
			this.datePicker = new DateTimePicker();
			this.periodLabel = new Label();
			this.periodBox = new ComboBox();
			this.amountLabel = new Label();
			this.amountBox = new ShadowDialogs.NumericTextBox();
			this.totalsBox = new CheckBox();
			this.reportsBox = new CheckBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new Point(8, 12);
			this.nameLabel.Text = "&Name";
			this.nameBox.Location = new Point(110, 8);
			this.nameBox.Size = new Size(180, 20);
			this.nameBox.TabIndex = 1;
			this.typeLabel.AutoSize = true;
			this.typeLabel.Location = new Point(8, 38);
			this.typeLabel.Text = "&Type";
			this.typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.typeBox.Location = new Point(110, 34);
			this.typeBox.Size = new Size(120, 21);
			this.typeBox.TabIndex = 3;
			this.dateLabel.AutoSize = true;
			this.dateLabel.Location = new Point(8, 64);
			this.dateLabel.Text = "&Start date";
			this.datePicker.Format = DateTimePickerFormat.Short;
			this.datePicker.Location = new Point(110, 60);
			this.datePicker.Size = new Size(100, 20);
			this.datePicker.TabIndex = 5;
			this.periodLabel.AutoSize = true;
			this.periodLabel.Location = new Point(8, 90);
			this.periodLabel.Text = "&Period";
			this.periodBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.periodBox.Location = new Point(110, 86);
			this.periodBox.Size = new Size(100, 21);
			this.periodBox.TabIndex = 7;
			this.amountLabel.AutoSize = true;
			this.amountLabel.Location = new Point(8, 116);
			this.amountBox.SetAllowNegative(true);
			this.amountBox.Location = new Point(110, 112);
			this.amountBox.Size = new Size(100, 20);
			this.amountBox.TabIndex = 9;
			this.totalsBox.AutoSize = true;
			this.totalsBox.Location = new Point(110, 140);
			this.totalsBox.TabIndex = 12;
			this.totalsBox.Text = "Exclude from t&otals";
			this.reportsBox.AutoSize = true;
			this.reportsBox.Location = new Point(110, 163);
			this.reportsBox.TabIndex = 13;
			this.reportsBox.Text = "Exclude from &reports";
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(134, 192);
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "OK";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.CausesValidation = false;
			this.cancelButton.Location = new Point(215, 192);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(300, 224);
			this.Controls.AddRange(new Control[] { this.nameLabel, this.nameBox, this.typeLabel, this.typeBox,
				this.dateLabel, this.datePicker, this.periodLabel, this.periodBox, this.amountLabel, this.amountBox,
				this.totalsBox, this.reportsBox, this.okButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Account";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
