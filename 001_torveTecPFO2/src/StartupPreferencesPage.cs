/*
 * Declares the start-up preferences page's radio buttons and check boxes, grouped in titled boxes.
 * The constructor hooks rbLast's CheckedChanged once InitializeComponent has created the controls.
 * The file also declares two group-box fields of ReportPeriodPopup.
 */
using System;
using System.Windows.Forms;
using ShadowDialogs;

namespace torveTec.PFO2
{
	/// <summary>
	/// Preferences page for what PFO does at start-up.
	/// </summary>
	public partial class StartupPreferencesPage
	{
		private System.ComponentModel.IContainer components = null;
		private RadioButton rbHome;
		private RadioButton rbLastAcc;
		private RadioButton rbLast;
		private RadioButton rbNone;
		private CheckBox chkTips;
		private CheckBox chkAuto;
		private CheckBox chkShowReminder;
		private TitledGroupBox groupDataFile;
		private TitledGroupBox groupAccount;
		private TitledGroupBox groupRecurring;

		public StartupPreferencesPage()
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, because rbLast stays null until a control is
			// assigned to it.
			this.rbLast.CheckedChanged += new EventHandler(this.OnLoadLastCheckedChanged);
		}
	}

	public partial class ReportPeriodPopup
	{
		private TitledGroupBox groupPeriod;
		private TitledGroupBox groupDates;
	}
}
