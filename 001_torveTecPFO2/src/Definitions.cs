/*
 * Shared enums and delegates for the finance organiser, grid row classes with amount and count
 * properties, a small numeric input box, and two option surfaces. The startup preferences page
 * exposes its radio buttons and check boxes as bool properties. Localizer holds fixed strings and
 * two shared instances, all set once in its static constructor. The report period popup fills its
 * combo box from PeriodPreset names in declaration order, so a combo index equals an enum value.
 * Picking a preset refills the two date pickers; only Custom unlocks them for editing.
 */
using System;
using System.Collections.Generic;
using torveTec.PFO2;
using Support;
using Borders;
using IGridRow = App.Drawing.ItemBase;
using AmountBox = ShadowDialogs.NumericTextBox;
using GroupPanel = ShadowDialogs.TitledGroupBox;
namespace torveTec.PFO2
{
	public delegate void SelectionHandler(object sender, FilterChangedEventArgs e);
	internal enum AccountKind
	{
		CashFlowGroup,
		CashFlowAccount,
		Budget,
		/// <summary>
		/// The explicit 10 makes Investment equal 11, so values 3 to 9 are unused between the
		/// cash-flow and investment kinds.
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
	/// Values are single bits, so options combine: HideTotals | ShowChart gives 5.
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
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}
		public decimal Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
	}
	internal partial class DetailedRecord : CategoryBase
	{
		public System.Collections.ArrayList Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.items = value;
			}
		}
		public bool Flagged
		{
			get
			{
				return this.flagged;
			}
			set
			{
				this.flagged = value;
			}
		}
		/// <summary>
		/// Because this uses new rather than override, a call through a CategoryBase reference
		/// reaches the base property, not this one.
		/// </summary>
		public new decimal Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
		internal DetailedRecord(int id) : base(id)
		{
		}
		internal DetailedRecord(int id, string sName) : base(id, sName)
		{
		}
		/// <summary>
		/// The selection flag is kept in flagged, which the Flagged property exposes.
		/// </summary>
		internal DetailedRecord(int id, string sName, bool bSelected) : base(id, sName)
		{
			this.flagged = bSelected;
		}
	}
	public class SmallInputControl : AmountBox
	{
		protected override System.Drawing.Size DefaultMinimumSize
		{
			get
			{
				// Keeps the box at least 60 by 21 pixels.
				return new System.Drawing.Size(60, 21);
			}
		}
	}
	public partial class StartupPreferencesPage : Preferences.GradientPanel
	{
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
			this.rbHome = new System.Windows.Forms.RadioButton();
			this.rbLastAcc = new System.Windows.Forms.RadioButton();
			this.rbLast = new System.Windows.Forms.RadioButton();
			this.rbNone = new System.Windows.Forms.RadioButton();
			this.chkTips = new System.Windows.Forms.CheckBox();
			this.groupDataFile = new GroupPanel();
			this.groupAccount = new GroupPanel();
			this.groupRecurring = new GroupPanel();
			this.chkShowReminder = new System.Windows.Forms.CheckBox();
			this.chkAuto = new System.Windows.Forms.CheckBox();
			((System.Windows.Forms.Control)this.groupDataFile).SuspendLayout();
			((System.Windows.Forms.Control)this.groupAccount).SuspendLayout();
			((System.Windows.Forms.Control)this.groupRecurring).SuspendLayout();
			((System.Windows.Forms.Control)this).SuspendLayout();
			this.rbHome.AutoSize = true;
			this.rbHome.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbHome.Location = new System.Drawing.Point(27, 47);
			this.rbHome.Name = "rbHome";
			this.rbHome.Size = new System.Drawing.Size(59, 18);
			this.rbHome.TabIndex = 1;
			this.rbHome.Text = "&Home";
			this.rbHome.UseVisualStyleBackColor = true;
			this.rbLastAcc.AutoSize = true;
			this.rbLastAcc.Checked = true;
			this.rbLastAcc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbLastAcc.Location = new System.Drawing.Point(27, 23);
			this.rbLastAcc.Name = "rbLastAcc";
			this.rbLastAcc.Size = new System.Drawing.Size(77, 18);
			this.rbLastAcc.TabIndex = 0;
			this.rbLastAcc.TabStop = true;
			this.rbLastAcc.Text = "Last &used";
			this.rbLastAcc.UseVisualStyleBackColor = true;
			this.rbLast.AutoSize = true;
			this.rbLast.Checked = true;
			this.rbLast.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbLast.Location = new System.Drawing.Point(27, 23);
			this.rbLast.Name = "rbLast";
			this.rbLast.Size = new System.Drawing.Size(100, 18);
			this.rbLast.TabIndex = 0;
			this.rbLast.TabStop = true;
			this.rbLast.Text = "&Load last used";
			this.rbLast.UseVisualStyleBackColor = true;
			this.rbNone.AutoSize = true;
			this.rbNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbNone.Location = new System.Drawing.Point(27, 47);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(57, 18);
			this.rbNone.TabIndex = 1;
			this.rbNone.Text = "&None";
			this.rbNone.UseVisualStyleBackColor = true;
			this.chkTips.AutoSize = true;
			this.chkTips.Location = new System.Drawing.Point(238, 147);
			this.chkTips.Name = "chkTips";
			this.chkTips.Size = new System.Drawing.Size(76, 17);
			this.chkTips.TabIndex = 3;
			this.chkTips.Text = "Show &Tips";
			this.chkTips.UseVisualStyleBackColor = true;
			this.groupDataFile.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.groupDataFile.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.groupDataFile.SetCaption("DataFile");
			((System.Windows.Forms.Control)this.groupDataFile).Controls.Add(this.rbLast);
			((System.Windows.Forms.Control)this.groupDataFile).Controls.Add(this.rbNone);
			this.groupDataFile.SetEdges((BorderEdges)5);
			this.groupDataFile.SetGradientAngle(0f);
			this.groupDataFile.SetGradientStartColor(System.Drawing.Color.Empty);
			this.groupDataFile.SetGradientEndColor(System.Drawing.Color.Empty);
			this.groupDataFile.SetFillBackground(false);
			((System.Windows.Forms.Control)this.groupDataFile).Location = new System.Drawing.Point(19, 36);
			((System.Windows.Forms.Control)this.groupDataFile).Name = "wdGroupBox1";
			((System.Windows.Forms.Control)this.groupDataFile).Size = new System.Drawing.Size(131, 70);
			((System.Windows.Forms.Control)this.groupDataFile).TabIndex = 0;
			this.groupDataFile.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.groupDataFile.SetRoundCorners(false);
			this.groupAccount.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.groupAccount.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.groupAccount.SetCaption("Account");
			((System.Windows.Forms.Control)this.groupAccount).Controls.Add(this.rbHome);
			((System.Windows.Forms.Control)this.groupAccount).Controls.Add(this.rbLastAcc);
			this.groupAccount.SetEdges((BorderEdges)5);
			this.groupAccount.SetGradientAngle(0f);
			this.groupAccount.SetGradientStartColor(System.Drawing.Color.Empty);
			this.groupAccount.SetGradientEndColor(System.Drawing.Color.Empty);
			this.groupAccount.SetFillBackground(false);
			((System.Windows.Forms.Control)this.groupAccount).Location = new System.Drawing.Point(19, 123);
			((System.Windows.Forms.Control)this.groupAccount).Name = "wdGroupBoxAccount";
			((System.Windows.Forms.Control)this.groupAccount).Size = new System.Drawing.Size(131, 70);
			((System.Windows.Forms.Control)this.groupAccount).TabIndex = 1;
			this.groupAccount.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.groupAccount.SetRoundCorners(false);
			this.groupRecurring.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.groupRecurring.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.groupRecurring.SetCaption("Recurring Transactions");
			((System.Windows.Forms.Control)this.groupRecurring).Controls.Add(this.chkShowReminder);
			((System.Windows.Forms.Control)this.groupRecurring).Controls.Add(this.chkAuto);
			this.groupRecurring.SetEdges((BorderEdges)15);
			this.groupRecurring.SetGradientAngle(0f);
			this.groupRecurring.SetGradientStartColor(System.Drawing.Color.Empty);
			this.groupRecurring.SetGradientEndColor(System.Drawing.Color.Empty);
			this.groupRecurring.SetFillBackground(false);
			((System.Windows.Forms.Control)this.groupRecurring).Location = new System.Drawing.Point(186, 36);
			((System.Windows.Forms.Control)this.groupRecurring).Name = "wdGroupBox2";
			((System.Windows.Forms.Control)this.groupRecurring).Size = new System.Drawing.Size(181, 70);
			((System.Windows.Forms.Control)this.groupRecurring).TabIndex = 2;
			this.groupRecurring.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.groupRecurring.SetRoundCorners(false);
			this.chkShowReminder.AutoSize = true;
			this.chkShowReminder.Location = new System.Drawing.Point(12, 47);
			this.chkShowReminder.Name = "chkShowReminder";
			this.chkShowReminder.Size = new System.Drawing.Size(132, 17);
			this.chkShowReminder.TabIndex = 1;
			this.chkShowReminder.Text = "&Show reminder pop up";
			this.chkShowReminder.UseVisualStyleBackColor = true;
			this.chkAuto.AutoSize = true;
			this.chkAuto.Location = new System.Drawing.Point(12, 23);
			this.chkAuto.Name = "chkAuto";
			this.chkAuto.Size = new System.Drawing.Size(162, 17);
			this.chkAuto.TabIndex = 0;
			this.chkAuto.Text = "&Enable automatic processing";
			this.chkAuto.UseVisualStyleBackColor = true;
			((System.Windows.Forms.Control)this).BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			base.Caption = "At Startup";
			base.HeaderHeight = 24;
			((System.Windows.Forms.Control)this).Controls.Add(this.groupRecurring);
			((System.Windows.Forms.Control)this).Controls.Add(this.chkTips);
			((System.Windows.Forms.Control)this).Controls.Add(this.groupAccount);
			((System.Windows.Forms.Control)this).Controls.Add(this.groupDataFile);
			((System.Windows.Forms.Control)this).Name = "PrefsStartPage";
			((System.Windows.Forms.Control)this).Size = new System.Drawing.Size(385, 215);
			((System.Windows.Forms.Control)this.groupDataFile).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupDataFile).PerformLayout();
			((System.Windows.Forms.Control)this.groupAccount).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupAccount).PerformLayout();
			((System.Windows.Forms.Control)this.groupRecurring).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupRecurring).PerformLayout();
			((System.Windows.Forms.Control)this).ResumeLayout(false);
			((System.Windows.Forms.Control)this).PerformLayout();
		}
		internal bool NoneRadioChecked
		{
			get
			{
				return this.rbNone.Checked;
			}
			set
			{
				this.rbNone.Checked = value;
			}
		}
		internal bool HomeRadioChecked
		{
			get
			{
				return this.rbHome.Checked;
			}
			set
			{
				this.rbHome.Checked = value;
			}
		}
		internal bool ShowTips
		{
			get
			{
				return this.chkTips.Checked;
			}
			set
			{
				this.chkTips.Checked = value;
			}
		}
		internal bool AutomaticProcessing
		{
			get
			{
				return this.chkAuto.Checked;
			}
			set
			{
				this.chkAuto.Checked = value;
			}
		}
		internal bool ShowReminder
		{
			get
			{
				return this.chkShowReminder.Checked;
			}
			set
			{
				this.chkShowReminder.Checked = value;
			}
		}
		/// <summary>
		/// The Account group is usable only while the "Load last used" data file option is chosen.
		/// </summary>
		private void OnLoadLastCheckedChanged(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)this.groupAccount).Enabled = this.rbLast.Checked;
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
					return this.amount;
				}
				set
				{
					this.amount = value;
				}
			}
			public int Count
			{
				get
				{
					return this.count;
				}
				set
				{
					this.count = value;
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
		internal static AccountTotal Totals;
		internal Localizer()
		{
		}
		/// <summary>
		/// Wraps the text in RTF bold on/off control words, so Bold("Total") gives "\b Total\b0".
		/// </summary>
		internal static string Bold(string c)
		{
			return string.Format("\\b {0}\\b0", c);
		}
		internal static string Italic(string c)
		{
			return string.Format("\\i {0}\\i0", c);
		}
		/// <summary>
		/// Runs once, before any static member is first used, so every field is set before other
		/// code reads it.
		/// </summary>
		static Localizer()
		{
			AppTitle = "Personal Finance Organiser";
			EvaluationLabel = "Evaluation Version";
			DeleteTransactionCaption = "Delete Transaction";
			UncategorisedLabel = "<Category not Set>";
			SplitLabel = "<Split>";
			Store = new LicenceChecker();
			Totals = new AccountTotal();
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
			this.groupPeriod = new GroupPanel();
			this.periodLabel = new System.Windows.Forms.Label();
			this.periodCombo = new System.Windows.Forms.ComboBox();
			this.groupDates = new GroupPanel();
			this.endLabel = new System.Windows.Forms.Label();
			this.startLabel = new System.Windows.Forms.Label();
			this.endPicker = new System.Windows.Forms.DateTimePicker();
			this.startPicker = new System.Windows.Forms.DateTimePicker();
			((System.Windows.Forms.Control)this.groupPeriod).SuspendLayout();
			((System.Windows.Forms.Control)this.groupDates).SuspendLayout();
			base.SuspendLayout();
			this.OkButton.Location = new System.Drawing.Point(14, 133);
			this.CancelButton.Location = new System.Drawing.Point(95, 133);
			((System.Windows.Forms.Control)this.groupPeriod).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupPeriod.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.groupPeriod.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.groupPeriod.SetCaption((string)null);
			((System.Windows.Forms.Control)this.groupPeriod).Controls.Add(this.periodLabel);
			((System.Windows.Forms.Control)this.groupPeriod).Controls.Add(this.periodCombo);
			this.groupPeriod.SetEdges((BorderEdges)15);
			this.groupPeriod.SetGradientAngle(0f);
			this.groupPeriod.SetGradientStartColor(System.Drawing.Color.Empty);
			this.groupPeriod.SetGradientEndColor(System.Drawing.Color.Empty);
			this.groupPeriod.SetFillBackground(false);
			((System.Windows.Forms.Control)this.groupPeriod).Location = new System.Drawing.Point(2, 2);
			((System.Windows.Forms.Control)this.groupPeriod).Name = "wdGroupBox1";
			((System.Windows.Forms.Control)this.groupPeriod).Size = new System.Drawing.Size(178, 46);
			((System.Windows.Forms.Control)this.groupPeriod).TabIndex = 0;
			this.groupPeriod.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.groupPeriod.SetRoundCorners(false);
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
			((System.Windows.Forms.Control)this.groupDates).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupDates.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.groupDates.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.groupDates.SetCaption((string)null);
			((System.Windows.Forms.Control)this.groupDates).Controls.Add(this.endLabel);
			((System.Windows.Forms.Control)this.groupDates).Controls.Add(this.startLabel);
			((System.Windows.Forms.Control)this.groupDates).Controls.Add(this.endPicker);
			((System.Windows.Forms.Control)this.groupDates).Controls.Add(this.startPicker);
			this.groupDates.SetEdges((BorderEdges)15);
			((System.Windows.Forms.Control)this.groupDates).Enabled = false;
			this.groupDates.SetGradientAngle(0f);
			this.groupDates.SetGradientStartColor(System.Drawing.Color.Empty);
			this.groupDates.SetGradientEndColor(System.Drawing.Color.Empty);
			this.groupDates.SetFillBackground(false);
			((System.Windows.Forms.Control)this.groupDates).Location = new System.Drawing.Point(2, 55);
			((System.Windows.Forms.Control)this.groupDates).Name = "wdGroupBoxDates";
			((System.Windows.Forms.Control)this.groupDates).Size = new System.Drawing.Size(178, 71);
			((System.Windows.Forms.Control)this.groupDates).TabIndex = 1;
			this.groupDates.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.groupDates.SetRoundCorners(false);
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
			base.ClientSize = new System.Drawing.Size(182, 161);
			this.ControlBox = false;
			base.Controls.Add(this.groupDates);
			base.Controls.Add(this.groupPeriod);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "RptPickerPeriodPopup";
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			base.Controls.SetChildIndex(this.CancelButton, 0);
			base.Controls.SetChildIndex(this.OkButton, 0);
			base.Controls.SetChildIndex(this.groupPeriod, 0);
			base.Controls.SetChildIndex(this.groupDates, 0);
			((System.Windows.Forms.Control)this.groupPeriod).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupPeriod).PerformLayout();
			((System.Windows.Forms.Control)this.groupDates).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupDates).PerformLayout();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// Relies on the combo items matching the enum order; setting a value outside 0 to 3 makes
		/// the ComboBox throw.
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
				// DateTimePicker throws when the value lies outside its MinDate..MaxDate range,
				// such as default(DateTime), so today's date is used instead.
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
			// The index is set before the handler is attached, so OnPeriodChanged does not run
			// during construction.
			this.periodCombo.SelectedIndex = 0;
			this.periodCombo.SelectedIndexChanged += new System.EventHandler(this.OnPeriodChanged);
		}
		private void OnPeriodChanged(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)this.groupDates).Enabled = (this.periodCombo.SelectedIndex == 3);
			DateTime today = DateTime.Today;
			switch ((PeriodPreset)this.periodCombo.SelectedIndex)
			{
			case PeriodPreset.CurrentMonth:
				// Runs from the first of the current month to today.
				this.startPicker.Value = new DateTime(today.Year, today.Month, 1);
				this.endPicker.Value = today;
				break;
			case PeriodPreset.LastMonth:
			{
				// Example: if today is in March of a leap year, start is 1 February, DaysInMonth
				// gives 29, and end is start plus 28 days, which is 29 February. None and Custom
				// leave the pickers as they are.
				DateTime dateTime = new DateTime(today.Year, today.Month, 1);
				this.startPicker.Value = dateTime.AddMonths(-1);
				int days = DateTime.DaysInMonth(this.startPicker.Value.Year, this.startPicker.Value.Month) - 1;
				this.endPicker.Value = this.startPicker.Value.AddDays((double)days);
				break;
			}
			}
		}
	}
}
