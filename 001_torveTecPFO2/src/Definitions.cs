using System;
using System.Collections.Generic;
using torveTec.PFO2;
using Support;
namespace torveTec.PFO2
{
	public delegate void SelectionHandler(object sender, FilterChangedEventArgs e);
	internal enum AccountKind
	{
		CashFlowGroup,
		CashFlowAccount,
		Budget,
		/// <summary>
		/// Investment follows as 11, and values 3 to 9 are unused.
		/// </summary>
		InvestmentGroup = 10,
		Investment
	}
	internal enum ReportType
	{
		None,
		TransactionList,
		IESummary,
		MonthlyIE,
		TotalWorth,
		InvTrans,
		InvPerformance,
		InvOverview
	}
	internal enum RecurrenceInterval
	{
		Weekly,
		TwoWeekly,
		FourWeekly,
		Monthly,
		Quarterly,
		Yearly
	}
	internal enum PeriodType
	{
		Month,
		Quarter,
		Year
	}
	internal enum TransactionType
	{
		Buy,
		Sell,
		Dividend,
		Deposit,
		Withdrawal,
		Transfer
	}
	public delegate void PickerHandler(object sender, PickerEventArgs e);
	public enum AccountScope
	{
		Account,
		Group,
		Set
	}
	/// <summary>
	/// The order must stay fixed. The popup combo is filled from these names, its index is cast
	/// straight to this enum, index 3 is treated as Custom, and the saved value text stores the
	/// number.
	/// </summary>
	internal enum PeriodPreset
	{
		None,
		CurrentMonth,
		LastMonth,
		Custom
	}
	internal enum ItemColor
	{
		None,
		Red,
		Green,
		Blue,
		Yellow
	}
	internal enum ValueKind
	{
		String,
		Numeric,
		Bool
	}
	internal enum FlowKind
	{
		Income,
		Expenditure
	}
	/// <summary>
	/// Values are powers of two so they combine; HideTotals | ShowChart is 5.
	/// </summary>
	[Flags]
	internal enum ReportDisplayOptions
	{
		None = 0,
		HideTotals = 1,
		HideReports = 2,
		ShowChart = 4
	}
	internal partial class CategoryBase : IGridRow
	{
		public int Quantity
		{
			get
			{
				return this.jt;
			}
			set
			{
				this.jt = value;
			}
		}
		public decimal Amount
		{
			get
			{
				return this.ju;
			}
			set
			{
				this.ju = value;
			}
		}
	}
	internal partial class DetailedRecord : CategoryBase
	{
		public System.Collections.ArrayList Items
		{
			get
			{
				return this.jv;
			}
			set
			{
				this.jv = value;
			}
		}
		public bool Flagged
		{
			get
			{
				return this.jw;
			}
			set
			{
				this.jw = value;
			}
		}
		/// <summary>
		/// This hides the base Amount. A read through a CategoryBase reference returns the base
		/// value, not this one.
		/// </summary>
		public new decimal Amount
		{
			get
			{
				return this.jx;
			}
			set
			{
				this.jx = value;
			}
		}
		internal DetailedRecord(int id) : base(id)
		{
		}
		internal DetailedRecord(int id, string sName) : base(id, sName)
		{
		}
		/// <summary>
		/// bSelected sets Flagged.
		/// </summary>
		internal DetailedRecord(int id, string sName, bool bSelected) : base(id, sName)
		{
			this.jw = bSelected;
		}
	}
	public class SmallInputControl : AmountBox
	{
		protected override System.Drawing.Size DefaultMinimumSize
		{
			get
			{
				return new System.Drawing.Size(60, 21);
			}
		}
	}
	public partial class StartupPreferencesPage : AccountTree
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.aby != null)
			{
				this.aby.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.abz = new System.Windows.Forms.RadioButton();
			this.aca = new System.Windows.Forms.RadioButton();
			this.acb = new System.Windows.Forms.RadioButton();
			this.acc = new System.Windows.Forms.RadioButton();
			this.acd = new System.Windows.Forms.CheckBox();
			this.ace = new GroupPanel();
			this.acf = new GroupPanel();
			this.acg = new GroupPanel();
			this.aci = new System.Windows.Forms.CheckBox();
			this.ach = new System.Windows.Forms.CheckBox();
			((System.Windows.Forms.Control)this.ace).SuspendLayout();
			((System.Windows.Forms.Control)this.acf).SuspendLayout();
			((System.Windows.Forms.Control)this.acg).SuspendLayout();
			((System.Windows.Forms.Control)this).SuspendLayout();
			this.abz.AutoSize = true;
			this.abz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.abz.Location = new System.Drawing.Point(27, 47);
			this.abz.Name = "rbHome";
			this.abz.Size = new System.Drawing.Size(59, 18);
			this.abz.TabIndex = 1;
			this.abz.Text = "&Home";
			this.abz.UseVisualStyleBackColor = true;
			this.aca.AutoSize = true;
			this.aca.Checked = true;
			this.aca.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.aca.Location = new System.Drawing.Point(27, 23);
			this.aca.Name = "rbLastAcc";
			this.aca.Size = new System.Drawing.Size(77, 18);
			this.aca.TabIndex = 0;
			this.aca.TabStop = true;
			this.aca.Text = "Last &used";
			this.aca.UseVisualStyleBackColor = true;
			this.acb.AutoSize = true;
			this.acb.Checked = true;
			this.acb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.acb.Location = new System.Drawing.Point(27, 23);
			this.acb.Name = "rbLast";
			this.acb.Size = new System.Drawing.Size(100, 18);
			this.acb.TabIndex = 0;
			this.acb.TabStop = true;
			this.acb.Text = "&Load last used";
			this.acb.UseVisualStyleBackColor = true;
			this.acc.AutoSize = true;
			this.acc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.acc.Location = new System.Drawing.Point(27, 47);
			this.acc.Name = "rbNone";
			this.acc.Size = new System.Drawing.Size(57, 18);
			this.acc.TabIndex = 1;
			this.acc.Text = "&None";
			this.acc.UseVisualStyleBackColor = true;
			this.acd.AutoSize = true;
			this.acd.Location = new System.Drawing.Point(238, 147);
			this.acd.Name = "chkTips";
			this.acd.Size = new System.Drawing.Size(76, 17);
			this.acd.TabIndex = 3;
			this.acd.Text = "Show &Tips";
			this.acd.UseVisualStyleBackColor = true;
			this.ace.A(System.Drawing.ContentAlignment.MiddleCenter);
			this.ace.A(System.Drawing.SystemColors.ActiveBorder);
			this.ace.A("DataFile");
			((System.Windows.Forms.Control)this.ace).Controls.Add(this.acb);
			((System.Windows.Forms.Control)this.ace).Controls.Add(this.acc);
			this.ace.A((DateComparer.GroupBoxStyle)5);
			this.ace.A(0f);
			this.ace.a(System.Drawing.Color.Empty);
			this.ace.B(System.Drawing.Color.Empty);
			this.ace.a(false);
			((System.Windows.Forms.Control)this.ace).Location = new System.Drawing.Point(19, 36);
			((System.Windows.Forms.Control)this.ace).Name = "wdGroupBox1";
			((System.Windows.Forms.Control)this.ace).Size = new System.Drawing.Size(131, 70);
			((System.Windows.Forms.Control)this.ace).TabIndex = 0;
			this.ace.A(System.Windows.Forms.HorizontalAlignment.Left);
			this.ace.A(false);
			this.acf.A(System.Drawing.ContentAlignment.MiddleCenter);
			this.acf.A(System.Drawing.SystemColors.ActiveBorder);
			this.acf.A("Account");
			((System.Windows.Forms.Control)this.acf).Controls.Add(this.abz);
			((System.Windows.Forms.Control)this.acf).Controls.Add(this.aca);
			this.acf.A((DateComparer.GroupBoxStyle)5);
			this.acf.A(0f);
			this.acf.a(System.Drawing.Color.Empty);
			this.acf.B(System.Drawing.Color.Empty);
			this.acf.a(false);
			((System.Windows.Forms.Control)this.acf).Location = new System.Drawing.Point(19, 123);
			((System.Windows.Forms.Control)this.acf).Name = "wdGroupBoxAccount";
			((System.Windows.Forms.Control)this.acf).Size = new System.Drawing.Size(131, 70);
			((System.Windows.Forms.Control)this.acf).TabIndex = 1;
			this.acf.A(System.Windows.Forms.HorizontalAlignment.Left);
			this.acf.A(false);
			this.acg.A(System.Drawing.ContentAlignment.MiddleCenter);
			this.acg.A(System.Drawing.SystemColors.ActiveBorder);
			this.acg.A("Recurring Transactions");
			((System.Windows.Forms.Control)this.acg).Controls.Add(this.aci);
			((System.Windows.Forms.Control)this.acg).Controls.Add(this.ach);
			this.acg.A((DateComparer.GroupBoxStyle)15);
			this.acg.A(0f);
			this.acg.a(System.Drawing.Color.Empty);
			this.acg.B(System.Drawing.Color.Empty);
			this.acg.a(false);
			((System.Windows.Forms.Control)this.acg).Location = new System.Drawing.Point(186, 36);
			((System.Windows.Forms.Control)this.acg).Name = "wdGroupBox2";
			((System.Windows.Forms.Control)this.acg).Size = new System.Drawing.Size(181, 70);
			((System.Windows.Forms.Control)this.acg).TabIndex = 2;
			this.acg.A(System.Windows.Forms.HorizontalAlignment.Left);
			this.acg.A(false);
			this.aci.AutoSize = true;
			this.aci.Location = new System.Drawing.Point(12, 47);
			this.aci.Name = "chkShowReminder";
			this.aci.Size = new System.Drawing.Size(132, 17);
			this.aci.TabIndex = 1;
			this.aci.Text = "&Show reminder pop up";
			this.aci.UseVisualStyleBackColor = true;
			this.ach.AutoSize = true;
			this.ach.Location = new System.Drawing.Point(12, 23);
			this.ach.Name = "chkAuto";
			this.ach.Size = new System.Drawing.Size(162, 17);
			this.ach.TabIndex = 0;
			this.ach.Text = "&Enable automatic processing";
			this.ach.UseVisualStyleBackColor = true;
			((System.Windows.Forms.Control)this).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			base.A("At Startup");
			base.A(24);
			((System.Windows.Forms.Control)this).Controls.Add(this.acg);
			((System.Windows.Forms.Control)this).Controls.Add(this.acd);
			((System.Windows.Forms.Control)this).Controls.Add(this.acf);
			((System.Windows.Forms.Control)this).Controls.Add(this.ace);
			((System.Windows.Forms.Control)this).Name = "PrefsStartPage";
			((System.Windows.Forms.Control)this).Size = new System.Drawing.Size(385, 215);
			((System.Windows.Forms.Control)this.ace).ResumeLayout(false);
			((System.Windows.Forms.Control)this.ace).PerformLayout();
			((System.Windows.Forms.Control)this.acf).ResumeLayout(false);
			((System.Windows.Forms.Control)this.acf).PerformLayout();
			((System.Windows.Forms.Control)this.acg).ResumeLayout(false);
			((System.Windows.Forms.Control)this.acg).PerformLayout();
			((System.Windows.Forms.Control)this).ResumeLayout(false);
			((System.Windows.Forms.Control)this).PerformLayout();
		}
		internal bool NoneRadioChecked
		{
			get
			{
				return this.acc.Checked;
			}
			set
			{
				this.acc.Checked = value;
			}
		}
		internal bool HomeRadioChecked
		{
			get
			{
				return this.abz.Checked;
			}
			set
			{
				this.abz.Checked = value;
			}
		}
		internal bool ShowTips
		{
			get
			{
				return this.acd.Checked;
			}
			set
			{
				this.acd.Checked = value;
			}
		}
		internal bool AutomaticProcessing
		{
			get
			{
				return this.ach.Checked;
			}
			set
			{
				this.ach.Checked = value;
			}
		}
		internal bool ShowReminder
		{
			get
			{
				return this.aci.Checked;
			}
			set
			{
				this.aci.Checked = value;
			}
		}
		/// <summary>
		/// The Account group is enabled only while "Load last used" is checked.
		/// </summary>
		private void OnLoadLastCheckedChanged(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)this.acf).Enabled = this.acb.Checked;
		}
	}
	public partial class AccountListControl : System.Windows.Forms.UserControl
	{
		private partial class AccountRowItem : IGridRow
		{
			public decimal Amount
			{
				get
				{
					return this.adj;
				}
				set
				{
					this.adj = value;
				}
			}
			public int Count
			{
				get
				{
					return this.adi;
				}
				set
				{
					this.adi = value;
				}
			}
		}
	}
}
namespace Support
{
	internal class Lookups
	{
		internal static Dictionary<string, int> NameIndex;
	}
}
namespace torveTec.PFO2
{
	internal partial class Localizer
	{
		internal static string AppTitle;
		internal static string EvaluationLabel;
		internal static string DeleteTransactionCaption;
		internal static string UncategorisedLabel;
		internal static string SplitLabel;
		internal static LicenceChecker Store;
		internal Localizer()
		{
		}
		internal static string Bold(string c)
		{
			// RTF control words: \b turns bold on and \b0 turns it off, so Bold("Total") gives "\b
			// Total\b0". The space ends the control word.
			return string.Format("\\b {0}\\b0", c);
		}
		internal static string Italic(string c)
		{
			return string.Format("\\i {0}\\i0", c);
		}
		static Localizer()
		{
			AppTitle = "Personal Finance Organiser";
			EvaluationLabel = "Evaluation Version";
			DeleteTransactionCaption = "Delete Transaction";
			UncategorisedLabel = "<Category not Set>";
			SplitLabel = "<Split>";
			Store = new LicenceChecker();
			baf = new AccountTotal();
		}
	}
	public partial class ReportPeriodPopup : OptionsFormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox periodCombo;
		private System.Windows.Forms.DateTimePicker startPicker;
		private System.Windows.Forms.Label endLabel;
		private System.Windows.Forms.Label startLabel;
		private System.Windows.Forms.DateTimePicker endPicker;
		private System.Windows.Forms.Label periodLabel;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.bai = new GroupPanel();
			this.periodLabel = new System.Windows.Forms.Label();
			this.periodCombo = new System.Windows.Forms.ComboBox();
			this.bak = new GroupPanel();
			this.endLabel = new System.Windows.Forms.Label();
			this.startLabel = new System.Windows.Forms.Label();
			this.endPicker = new System.Windows.Forms.DateTimePicker();
			this.startPicker = new System.Windows.Forms.DateTimePicker();
			((System.Windows.Forms.Control)this.bai).SuspendLayout();
			((System.Windows.Forms.Control)this.bak).SuspendLayout();
			base.SuspendLayout();
			this.OkButton.Location = new System.Drawing.Point(14, 110);
			this.CancelButton.Location = new System.Drawing.Point(95, 110);
			((System.Windows.Forms.Control)this.bai).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.bai.A(System.Drawing.ContentAlignment.MiddleCenter);
			this.bai.A(System.Drawing.SystemColors.ActiveBorder);
			this.bai.A((string)null);
			((System.Windows.Forms.Control)this.bai).Controls.Add(this.periodLabel);
			((System.Windows.Forms.Control)this.bai).Controls.Add(this.periodCombo);
			this.bai.A((DateComparer.GroupBoxStyle)15);
			this.bai.A(0f);
			this.bai.a(System.Drawing.Color.Empty);
			this.bai.B(System.Drawing.Color.Empty);
			this.bai.a(false);
			((System.Windows.Forms.Control)this.bai).Location = new System.Drawing.Point(2, 2);
			((System.Windows.Forms.Control)this.bai).Name = "wdGroupBox1";
			((System.Windows.Forms.Control)this.bai).Size = new System.Drawing.Size(178, 46);
			((System.Windows.Forms.Control)this.bai).TabIndex = 0;
			this.bai.A(System.Windows.Forms.HorizontalAlignment.Left);
			this.bai.A(false);
			this.periodLabel.AutoSize = true;
			this.periodLabel.Location = new System.Drawing.Point(17, 18);
			this.periodLabel.Name = "label3";
			this.periodLabel.Size = new System.Drawing.Size(37, 13);
			this.periodLabel.TabIndex = 0;
			this.periodLabel.Text = "Period";
			this.periodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.periodCombo.FormattingEnabled = true;
			this.periodCombo.Location = new System.Drawing.Point(71, 14);
			this.periodCombo.Name = "cbPeriod";
			this.periodCombo.Size = new System.Drawing.Size(90, 21);
			this.periodCombo.TabIndex = 0;
			((System.Windows.Forms.Control)this.bak).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.bak.A(System.Drawing.ContentAlignment.MiddleCenter);
			this.bak.A(System.Drawing.SystemColors.ActiveBorder);
			this.bak.A((string)null);
			((System.Windows.Forms.Control)this.bak).Controls.Add(this.endLabel);
			((System.Windows.Forms.Control)this.bak).Controls.Add(this.startLabel);
			((System.Windows.Forms.Control)this.bak).Controls.Add(this.endPicker);
			((System.Windows.Forms.Control)this.bak).Controls.Add(this.startPicker);
			this.bak.A((DateComparer.GroupBoxStyle)15);
			((System.Windows.Forms.Control)this.bak).Enabled = false;
			this.bak.A(0f);
			this.bak.a(System.Drawing.Color.Empty);
			this.bak.B(System.Drawing.Color.Empty);
			this.bak.a(false);
			((System.Windows.Forms.Control)this.bak).Location = new System.Drawing.Point(2, 55);
			((System.Windows.Forms.Control)this.bak).Name = "wdGroupBoxDates";
			((System.Windows.Forms.Control)this.bak).Size = new System.Drawing.Size(178, 71);
			((System.Windows.Forms.Control)this.bak).TabIndex = 1;
			this.bak.A(System.Windows.Forms.HorizontalAlignment.Left);
			this.bak.A(false);
			this.endLabel.AutoSize = true;
			this.endLabel.Location = new System.Drawing.Point(24, 17);
			this.endLabel.Name = "label2";
			this.endLabel.Size = new System.Drawing.Size(25, 13);
			this.endLabel.TabIndex = 0;
			this.endLabel.Text = "End";
			this.startLabel.AutoSize = true;
			this.startLabel.Location = new System.Drawing.Point(24, 43);
			this.startLabel.Name = "label1";
			this.startLabel.Size = new System.Drawing.Size(31, 13);
			this.startLabel.TabIndex = 2;
			this.startLabel.Text = "Start";
			this.endPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endPicker.Location = new System.Drawing.Point(69, 13);
			this.endPicker.Name = "dtpEnd";
			this.endPicker.Size = new System.Drawing.Size(85, 21);
			this.endPicker.TabIndex = 1;
			this.startPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startPicker.Location = new System.Drawing.Point(69, 39);
			this.startPicker.Name = "dtpStart";
			this.startPicker.Size = new System.Drawing.Size(85, 21);
			this.startPicker.TabIndex = 3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.ClientSize = new System.Drawing.Size(182, 138);
			this.ControlBox = false;
			base.Controls.Add(this.bak);
			base.Controls.Add(this.bai);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "RptPickerPeriodPopup";
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			base.Controls.SetChildIndex(this.CancelButton, 0);
			base.Controls.SetChildIndex(this.OkButton, 0);
			base.Controls.SetChildIndex(this.bai, 0);
			base.Controls.SetChildIndex(this.bak, 0);
			((System.Windows.Forms.Control)this.bai).ResumeLayout(false);
			((System.Windows.Forms.Control)this.bai).PerformLayout();
			((System.Windows.Forms.Control)this.bak).ResumeLayout(false);
			((System.Windows.Forms.Control)this.bak).PerformLayout();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// This relies on combo index equalling the enum value. Setting a value outside 0 to 3
		/// makes the combo throw.
		/// </summary>
		internal PeriodPreset SelectedPeriod
		{
			get
			{
				return (PeriodPreset)this.periodCombo.SelectedIndex;
			}
			set
			{
				this.periodCombo.SelectedIndex = (int)value;
			}
		}
		internal DateTime StartDate
		{
			get
			{
				return this.startPicker.Value;
			}
			set
			{
				// DateTimePicker.Value throws for dates outside its MinDate to MaxDate, such as
				// DateTime.MinValue, so today is used instead.
				try
				{
					this.startPicker.Value = value;
				}
				catch
				{
					this.startPicker.Value = DateTime.Today;
				}
			}
		}
		internal DateTime EndDate
		{
			get
			{
				return this.endPicker.Value;
			}
			set
			{
				try
				{
					this.endPicker.Value = value;
				}
				catch
				{
					this.endPicker.Value = DateTime.Today;
				}
			}
		}
		public ReportPeriodPopup(PeriodPicker c)
		{
			this.InitializeComponent();
			string[] names = Enum.GetNames(typeof(PeriodPreset));
			string[] array = names;
			for (int i = 0; i < array.Length; i++)
			{
				string tagName = array[i];
				this.periodCombo.Items.Add(tagName);
			}
			// The index is set before the handler is attached, so the initial selection does not
			// recompute dates.
			this.periodCombo.SelectedIndex = 0;
			this.periodCombo.SelectedIndexChanged += new System.EventHandler(this.OnPeriodChanged);
		}
		private void OnPeriodChanged(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)this.bak).Enabled = (this.periodCombo.SelectedIndex == 3);
			DateTime today = DateTime.Today;
			// None and Custom leave the pickers as they are.
			switch ((PeriodPreset)this.periodCombo.SelectedIndex)
			{
			case PeriodPreset.CurrentMonth:
				this.startPicker.Value = new DateTime(today.Year, today.Month, 1);
				// Covers the first of this month through today.
				this.endPicker.Value = today;
				break;
			case PeriodPreset.LastMonth:
			{
				DateTime dateTime = new DateTime(today.Year, today.Month, 1);
				this.startPicker.Value = dateTime.AddMonths(-1);
				// On 15 Mar 2023 the start is 1 Feb and days is 28 - 1 = 27, so the end is 28 Feb.
				int days = DateTime.DaysInMonth(this.startPicker.Value.Year, this.startPicker.Value.Month) - 1;
				this.endPicker.Value = this.startPicker.Value.AddDays((double)days);
				break;
			}
			}
		}
	}
}
