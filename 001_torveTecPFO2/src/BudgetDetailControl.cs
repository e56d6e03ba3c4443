/*
 * Provides several pieces of the finance program's Windows Forms UI: a small reminder dialog
 * showing a day count, an editor panel bound to the ledger's account and budget rows, a text box
 * that keeps the Enter key for itself, and a report grid that lists price quotes newest first and
 * prints them in columns. The editor panel is wired through BindBudget, which must run while the
 * panel sits inside a FinanceForm, because binding and unbinding register with that form.
 * SetPositions then moves both currency managers and recolors the start-date label. The report
 * grid keeps only row ids in its list and looks each row up again when drawing or printing. Its
 * options are written to and reloaded from a settings file.
 */
namespace torveTec.PFO2
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.IO;
	using System.Windows.Forms;
	using System.Collections;
	using Ledger = torveTec.PFO2.CategorySelection;
	using ReminderHost = torveTec.PFO2.LicenceChecker;
	using BudgetController = torveTec.PFO2.AccountDetailPanel;
	using ReportDialog = torveTec.PFO2.ReportHost;
	using AmountCategory = torveTec.PFO2.DetailedRecord;
	using ColumnHeaderButton = App.Drawing.ColumnHeaderButton;

	/// <summary>
	/// Fixed-size dialog with no control box, so the OK button is the only way it offers to close
	/// itself; the host updates the day count through UpdateDaysRemaining.
	/// </summary>
	public class ReminderForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblAppTitle;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblEval;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblDays;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Receives the confirmation flag when OK is pressed.
		/// </summary>
		private ReminderHost host;

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null) 
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblAppTitle = new Label();
			this.pictureBox1 = new PictureBox();
			this.lblEval = new Label();
			this.label2 = new Label();
			this.lblDays = new Label();
			this.panel1 = new Panel();
			this.btnOK = new Button();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.lblAppTitle.AutoSize = true;
			this.lblAppTitle.BackColor = Color.Transparent;
			this.lblAppTitle.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblAppTitle.Location = new Point(123, 14);
			this.lblAppTitle.Name = "lblAppTitle";
			this.lblAppTitle.Size = new Size(0, 15);
			this.lblAppTitle.TabIndex = 5;
			this.pictureBox1.BackColor = Color.White;
			this.pictureBox1.BackgroundImage = global::torveTec.PFO2.Properties.Resources.Logo;
			this.pictureBox1.BackgroundImageLayout = ImageLayout.None;
			this.pictureBox1.Location = new Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(100, 100);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			this.lblEval.AutoSize = true;
			this.lblEval.Location = new Point(123, 33);
			this.lblEval.Name = "lblEval";
			this.lblEval.Size = new Size(0, 13);
			this.lblEval.TabIndex = 6;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(25, 3);
			this.label2.Name = "label2";
			this.label2.Size = new Size(77, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "days remaining";
			this.lblDays.Location = new Point(5, 3);
			this.lblDays.Name = "lblDays";
			this.lblDays.Size = new Size(20, 13);
			this.lblDays.TabIndex = 8;
			this.lblDays.Text = "21";
			this.lblDays.TextAlign = ContentAlignment.TopCenter;
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.lblDays);
			this.panel1.Location = new Point(121, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(122, 19);
			this.panel1.TabIndex = 9;
			this.btnOK.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnOK.Location = new Point(234, 89);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(72, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.TabStop = false;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(318, 124);
			base.ControlBox = false;
			base.Controls.Add(this.lblAppTitle);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.lblEval);
			base.Controls.Add(this.pictureBox1);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ReminderForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Nagging Reminder";
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Replaces the placeholder count of 21 that the designer code puts in the label.
		/// </summary>
		internal void UpdateDaysRemaining(int days)
		{
			this.lblDays.Text = days.ToString();
		}

		/// <summary>
		/// Texts are set after InitializeComponent so they overwrite the empty designer values; the
		/// host must not be null, because the OK handler dereferences it.
		/// </summary>
		internal ReminderForm(ReminderHost host)
		{
			this.InitializeComponent();
			this.host = host;
			this.lblAppTitle.Text = Localizer.AppTitle;
			this.lblEval.Text = Localizer.EvaluationLabel;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
		}

		/// <summary>
		/// The flag is set before Close so the host can read it once the form has closed.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			this.host.IsExitConfirmed = true;
			base.Close();
		}
	}
	/// <summary>
	/// Editor panel for a budget account; after SetController and BindBudget, edits flow into the
	/// ledger rows through data bindings, and the goal is also pushed to the controller.
	/// </summary>
	public class BudgetDetailControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label label1;
		private CategoryPicker2 catPickerCtrl1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbNote;
		private System.Windows.Forms.DateTimePicker dtpStart;
		private System.Windows.Forms.ComboBox cbPeriod;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.CheckBox ckTotals;
		private System.Windows.Forms.CheckBox ckReports;
		private ShadowDialogs.TitledGroupBox grpExclude;
		private ShadowDialogs.NumericTextBox ntGoal;
		/// <summary>
		/// Data source shared by every binding below; the accounts and budget currency managers are
		/// both taken from it.
		/// </summary>
		private Ledger ledger;
		private System.Windows.Forms.CurrencyManager accountsManager;
		private System.Windows.Forms.CurrencyManager budgetManager;
		private BudgetController controller;

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null) 
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; ntGoal starts at zero with two decimal places, since the decimal
		/// constructor's last element holds a scale of 2 in its bits 16 to 23.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new Label();
			this.tbName = new TextBox();
			this.label1 = new Label();
			this.label4 = new Label();
			this.tbNote = new TextBox();
			this.dtpStart = new DateTimePicker();
			this.cbPeriod = new ComboBox();
			this.label3 = new Label();
			this.label7 = new Label();
			this.lblStart = new Label();
			this.ckTotals = new CheckBox();
			this.ckReports = new CheckBox();
			this.grpExclude = new ShadowDialogs.TitledGroupBox();
			this.catPickerCtrl1 = new CategoryPicker2();
			this.ntGoal = new ShadowDialogs.NumericTextBox();
			this.grpExclude.SuspendLayout();
			base.SuspendLayout();
			this.label2.AutoSize = true;
			this.label2.Location = new Point(5, 12);
			this.label2.Name = "label2";
			this.label2.Size = new Size(35, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Name";
			this.tbName.Location = new Point(61, 8);
			this.tbName.Name = "tbName";
			this.tbName.Size = new Size(133, 20);
			this.tbName.TabIndex = 1;
			this.tbName.WordWrap = false;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(5, 38);
			this.label1.Name = "label1";
			this.label1.Size = new Size(49, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "&Category";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(211, 12);
			this.label4.Name = "label4";
			this.label4.Size = new Size(30, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "N&ote";
			this.tbNote.Location = new Point(254, 8);
			this.tbNote.Multiline = true;
			this.tbNote.Name = "tbNote";
			this.tbNote.Size = new Size(217, 69);
			this.tbNote.TabIndex = 11;
			this.tbNote.WordWrap = false;
			this.dtpStart.Format = DateTimePickerFormat.Short;
			this.dtpStart.Location = new Point(61, 87);
			this.dtpStart.Name = "dtpStart";
			this.dtpStart.Size = new Size(84, 20);
			this.dtpStart.TabIndex = 7;
			this.cbPeriod.FormattingEnabled = true;
			this.cbPeriod.Location = new Point(61, 60);
			this.cbPeriod.Name = "cbPeriod";
			this.cbPeriod.Size = new Size(84, 21);
			this.cbPeriod.TabIndex = 5;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(5, 64);
			this.label3.Name = "label3";
			this.label3.Size = new Size(37, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "&Period";
			this.label7.AutoSize = true;
			this.label7.Location = new Point(5, 117);
			this.label7.Name = "label7";
			this.label7.Size = new Size(29, 13);
			this.label7.TabIndex = 8;
			this.label7.Text = "&Goal";
			this.lblStart.AutoSize = true;
			this.lblStart.Location = new Point(5, 91);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new Size(55, 13);
			this.lblStart.TabIndex = 6;
			this.lblStart.Text = "&Start Date";
			this.ckTotals.AutoSize = true;
			this.ckTotals.Location = new Point(41, 22);
			this.ckTotals.Name = "ckTotals";
			this.ckTotals.Size = new Size(55, 17);
			this.ckTotals.TabIndex = 0;
			this.ckTotals.Text = "&Totals";
			this.ckTotals.UseVisualStyleBackColor = true;
			this.ckReports.AutoSize = true;
			this.ckReports.Location = new Point(123, 22);
			this.ckReports.Name = "ckReports";
			this.ckReports.Size = new Size(63, 17);
			this.ckReports.TabIndex = 1;
			this.ckReports.Text = "&Reports";
			this.ckReports.UseVisualStyleBackColor = true;
			this.grpExclude.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.grpExclude.SetBorderColor(SystemColors.ActiveBorder);
			this.grpExclude.SetCaption("Exclude from");
			this.grpExclude.Controls.Add(this.ckTotals);
			this.grpExclude.Controls.Add(this.ckReports);
			this.grpExclude.SetEdges(Borders.BorderEdges.All);
			this.grpExclude.SetGradientAngle(0f);
			this.grpExclude.SetGradientStartColor(Color.Empty);
			this.grpExclude.SetGradientEndColor(Color.Empty);
			this.grpExclude.SetFillBackground(false);
			this.grpExclude.Location = new Point(254, 85);
			this.grpExclude.Name = "wdGroupBox1";
			this.grpExclude.Size = new Size(217, 48);
			this.grpExclude.TabIndex = 12;
			this.grpExclude.SetCaptionAlignment(HorizontalAlignment.Left);
			this.grpExclude.SetRoundCorners(false);
			this.catPickerCtrl1.BackColor = Color.Transparent;
			this.catPickerCtrl1.CatID = -2;
			this.catPickerCtrl1.Location = new Point(61, 34);
			this.catPickerCtrl1.Name = "catPickerCtrl1";
			this.catPickerCtrl1.Size = new Size(110, 21);
			this.catPickerCtrl1.TabIndex = 3;
			this.ntGoal.SetAllowNegative(false);
			this.ntGoal.Location = new Point(61, 113);
			this.ntGoal.Name = "ntGoal";
			this.ntGoal.Size = new Size(84, 20);
			this.ntGoal.TabIndex = 13;
			this.ntGoal.Text = "0.00";
			this.ntGoal.TextAlign = HorizontalAlignment.Right;
			this.ntGoal.SetLinkedBox(null);
			this.ntGoal.Value = new decimal(new int[]
			{
				0,
				0,
				0,
				131072
			});
			this.ntGoal.WordWrap = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.ntGoal);
			base.Controls.Add(this.grpExclude);
			base.Controls.Add(this.dtpStart);
			base.Controls.Add(this.cbPeriod);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label7);
			base.Controls.Add(this.lblStart);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.tbNote);
			base.Controls.Add(this.catPickerCtrl1);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.tbName);
			base.Name = "cfBudgetDetailCtrl";
			base.Size = new Size(484, 142);
			this.grpExclude.ResumeLayout(false);
			this.grpExclude.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		internal DateTime GetStartDate()
		{
			return this.dtpStart.Value;
		}

		internal void SetStartDate(DateTime value)
		{
			this.dtpStart.Value = value;
			// Stored in the budget row at once: the binding itself writes only when the box is left.
			this.dtpStart.DataBindings[0].WriteValue();
		}

		/// <summary>
		/// The period box is filled from the enum names in declaration order, so a selected index
		/// matches the enum value that the SELECTEDINDEX binding stores in budget.period.
		/// </summary>
		public BudgetDetailControl()
		{
			this.InitializeComponent();
			foreach (string name in Enum.GetNames(typeof(PeriodType)))
			{
				this.cbPeriod.Items.Add(name);
			}
			this.ntGoal.Leave += new EventHandler(this.ntGoal_Leave);
			this.ckReports.Click += new EventHandler(this.ckReports_Click);
			this.ckTotals.Click += new EventHandler(this.ckTotals_Click);
			this.cbPeriod.SelectedIndexChanged += new EventHandler(this.cbPeriod_SelectedIndexChanged);
		}

		/// <summary>
		/// Pushes the typed goal to the controller's indicator and redraws the ledger entries; it
		/// also runs when Enter is pressed through ProcessDialogKey.
		/// </summary>
		private void ntGoal_Leave(object sender, EventArgs e)
		{
			decimal value = this.ntGoal.Value;
			this.controller.Indicator.Budget = value;
			this.controller.LedgerView.RefreshEntries();
		}

		private void cbPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateStartLabel();
		}

		/// <summary>
		/// Commits pending edits in both managers so values still held in the controls reach the
		/// rows before the form acts on a data change.
		/// </summary>
		private void OnDataChanged(object sender, EventArgs e)
		{
			this.accountsManager.EndCurrentEdit();
			this.budgetManager.EndCurrentEdit();
		}

		/// <summary>
		/// Flag bit 2 drives Reports and bit 1 drives Totals; a position of -1 means the list has
		/// no current row, so nothing is read.
		/// </summary>
		private void accountsManager_CurrentChanged(object sender, EventArgs e)
		{
			if (this.accountsManager != null && this.accountsManager.Position != -1)
			{
				CategorySelection.TransactionRow accountRow = ((DataRowView)this.accountsManager.Current).Row as CategorySelection.TransactionRow;
				// Only budget accounts update the exclusion checkboxes; for other accounts the
				// boxes keep their previous state.
				if (accountRow.AccountType == (int)AccountKind.Budget)
				{
					int flags = accountRow.Flags;
					this.ckReports.Checked = ((flags & 2) == 2);
					this.ckTotals.Checked = ((flags & 1) == 1);
				}
			}
		}

		/// <summary>
		/// Sets or clears bit 1 of the current account's Flags, then redraws the schedule panel so
		/// totals reflect the change.
		/// </summary>
		private void ckTotals_Click(object sender, EventArgs e)
		{
			CategorySelection.TransactionRow accountRow = ((DataRowView)this.accountsManager.Current).Row as CategorySelection.TransactionRow;
			int flags = accountRow.Flags;
			if (this.ckTotals.Checked)
			{
				flags |= 1;
			}
			else
			{
				// -2 is every bit except bit 1, so this clears only that bit: flags 3 becomes 2,
				// and Reports stays excluded.
				flags &= -2;
			}
			accountRow.Flags = flags;
			((FinanceForm)base.TopLevelControl).SchedulePanel.Refresh();
		}

		/// <summary>
		/// Same as the Totals handler but on bit 2, and without redrawing the schedule panel.
		/// </summary>
		private void ckReports_Click(object sender, EventArgs e)
		{
			CategorySelection.TransactionRow accountRow = ((DataRowView)this.accountsManager.Current).Row as CategorySelection.TransactionRow;
			int flags = accountRow.Flags;
			if (this.ckReports.Checked)
			{
				flags |= 2;
			}
			else
			{
				// -3 clears only bit 2: flags 3 becomes 1.
				flags &= -3;
			}
			accountRow.Flags = flags;
		}

		/// <summary>
		/// Returning true marks Enter as handled, so it stops here after the goal is applied
		/// instead of going on to the form's own dialog-key handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool result;
			if (keyData == Keys.Return)
			{
				this.ntGoal_Leave(null, null);
				result = true;
			}
			else
			{
				result = base.ProcessDialogKey(keyData);
			}
			return result;
		}

		internal void SetController(BudgetController controller)
		{
			this.controller = controller;
		}

		/// <summary>
		/// The ledger is passed to the category picker before the bindings are built, so the picker
		/// is ready when its CatID binding attaches.
		/// </summary>
		internal void BindBudget(ref Ledger ledger)
		{
			this.ledger = ledger;
			this.catPickerCtrl1.BindLedger(ref ledger);
			this.BindControls();
		}

		/// <summary>
		/// Clearing first lets this run again without stacking a second binding on each control.
		/// </summary>
		private void BindControls()
		{
			this.ClearBindings();
			this.tbName.DataBindings.Add(new Binding("TEXT", this.ledger, "accounts.name"));
			this.tbNote.DataBindings.Add(new Binding("TEXT", this.ledger, "accounts.note"));
			// A new budget has no category: its null CAT shows as -2 (none) and is written back as null.
			this.catPickerCtrl1.DataBindings.Add(new Binding("CatID", this.ledger, "budget.cat", true, DataSourceUpdateMode.OnValidation, -2));
			this.dtpStart.DataBindings.Add(new Binding("VALUE", this.ledger, "budget.startdate"));
			this.cbPeriod.DataBindings.Add(new Binding("SELECTEDINDEX", this.ledger, "budget.period"));
			this.ntGoal.DataBindings.Add("VALUE", this.ledger, "budget.goal");
			// The managers come from the same BindingContext, data source and member as the
			// bindings, so moving their Position moves what the bound controls show.
			this.accountsManager = (this.BindingContext[this.ledger, "accounts"] as CurrencyManager);
			this.budgetManager = (this.BindingContext[this.ledger, "budget"] as CurrencyManager);
			this.accountsManager.CurrentChanged += new EventHandler(this.accountsManager_CurrentChanged);
			((FinanceForm)base.TopLevelControl).AddDataChangedHandler(new EventHandler(this.OnDataChanged));
		}

		/// <summary>
		/// Removes the data-changed handler through a new delegate for the same method and
		/// instance, which compares equal to the one that was added.
		/// </summary>
		private void ClearBindings()
		{
			this.tbName.DataBindings.Clear();
			this.tbNote.DataBindings.Clear();
			this.catPickerCtrl1.DataBindings.Clear();
			this.dtpStart.DataBindings.Clear();
			this.cbPeriod.DataBindings.Clear();
			this.ntGoal.DataBindings.Clear();
			((FinanceForm)base.TopLevelControl).RemoveDataChangedHandler(new EventHandler(this.OnDataChanged));
		}

		/// <summary>
		/// Turns the start-date label red once today has reached the end of one period: index 0
		/// adds one month, index 1 three months, any other index one year; a monthly budget started
		/// 40 days ago shows red.
		/// </summary>
		private void UpdateStartLabel()
		{
			DateTime startDate = this.dtpStart.Value;
			int selectedIndex = this.cbPeriod.SelectedIndex;
			DateTime dueDate;
			if (selectedIndex == 0)
			{
				dueDate = startDate.AddMonths(1);
			}
			else
			{
				if (selectedIndex == 1)
				{
					dueDate = startDate.AddMonths(3);
				}
				else
				{
					dueDate = startDate.AddYears(1);
				}
			}
			// Only the date parts are compared, so the label turns red on the due day itself.
			this.lblStart.ForeColor = ((DateTime.Today >= dueDate.Date) ? Color.Red : SystemColors.ControlText);
		}

		/// <summary>
		/// BindBudget must have run first, since the managers are null until then; the label is
		/// recomputed because the new rows bring a new date and period.
		/// </summary>
		internal void SetPositions(int accountPosition, int budgetPosition)
		{
			this.accountsManager.Position = accountPosition;
			this.budgetManager.Position = budgetPosition;
			this.UpdateStartLabel();
		}
	}
	/// <summary>
	/// Text box that treats Enter as an input key, so the box receives the key itself rather than
	/// having it used for dialog navigation.
	/// </summary>
	public class EnterKeyTextBox : TextBox
	{
		protected override Size DefaultMinimumSize
		{
			get
			{
				return new Size(20, 21);
			}
		}
		protected override bool IsInputKey(Keys keyData)
		{
			bool result;
			if (keyData == Keys.Return)
			{
				result = true;
			}
			else
			{
				result = base.IsInputKey(keyData);
			}
			return result;
		}
	}
	/// <summary>
	/// Report that lists price quotes for one account, with options for the number of print columns
	/// and whether the first page also prints the detail section.
	/// </summary>
	public class PerformanceReportGrid : GridReport
	{
		private int selectedId;
		private int columns;
		private bool printBoth;
		private float HeaderHeight;

		/// <summary>
		/// Starts with no account selected and a single print column; the options handler is
		/// removed again in DetachEvents.
		/// </summary>
		public PerformanceReportGrid(Ledger ledger, ReportDialog host) : base(ledger, host)
		{
			this.selectedId = -1;
			this.columns = 1;
			this.Host.Settings.Options.Picked += new PickerHandler(this.OnOptionsClicked);
		}

		/// <summary>
		/// Opens the options dialog at the click point; the chosen values are copied back only when
		/// the dialog closes with OK.
		/// </summary>
		private void OnOptionsClicked(object sender, PickerEventArgs e)
		{
			PerformanceOptionsForm dialog = new PerformanceOptionsForm();
			dialog.Location = e.Location;
			int height = Screen.PrimaryScreen.Bounds.Height;
			// Only the primary screen's height is checked.
			if (dialog.Location.Y + dialog.Size.Height > height)
			{
				// Moves the dialog above the anchor: with a height of 150 the y offset is -132, so
				// its bottom edge sits 18 pixels below the anchor's top.
				dialog.Location = e.AnchorControl.PointToScreen(new Point(e.AnchorControl.Left, 18 - dialog.Height));
			}
			dialog.Columns = this.columns;
			dialog.PrintBoth = this.printBoth;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.columns = dialog.Columns;
				this.printBoth = dialog.PrintBoth;
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Unhooks the options dialog too, so a report chosen later does not open this one's.
		/// </summary>
		protected override void DetachEvents()
		{
			base.DetachEvents();
			this.Host.Settings.Options.Picked -= new PickerHandler(this.OnOptionsClicked);
		}

		/// <summary>
		/// Shows the account, period and options pickers and hides the category, tag and group-by
		/// pickers.
		/// </summary>
		protected override void ConfigureGrid()
		{
			base.ConfigureGrid();
			((ReportPickerBase)this.Host.Settings.Accounts).IsSelected = true;
			this.Host.Settings.Accounts.IsSelected = true;
			((ReportPickerBase)this.Host.Settings.Period).IsSelected = true;
			this.Host.Settings.Categories.IsSelected = false;
			this.Host.Settings.Options.IsSelected = true;
			this.Host.Settings.GroupBy.Active = false;
			this.Host.Settings.Tags.IsSelected = false;
			this.Host.Settings.RunEnabled = true;
			this.Host.Settings.SetRunButtonEnabled = false;
		}

		/// <summary>
		/// Columns and the view over Iprices, sorted by TRDATE newest first, are built once; later
		/// calls only reapply the criteria filter.
		/// </summary>
		protected override void PrepareRows()
		{
			this.ApplyToolbarState(false);
			this.ReportList.Items.Clear();
			if (!this.titleSet)
			{
				this.ReportList.Columns.Clear();
				this.ReportList.Columns.AddRange(new ColumnHeaderButton[]
				{
					new ColumnHeaderButton("TRDATE", "Date", false, true, false, -1, StringAlignment.Far),
					new ColumnHeaderButton("PRICE", "Quote", false, true, false, -1, StringAlignment.Far)
				});
				this.View = new DataView(this.Grid.Iprices, "", "TRDATE DESC", DataViewRowState.CurrentRows);
				this.titleSet = true;
			}
			this.Host.Settings.Message = "";
			// DataView throws on a filter expression it cannot parse; the exception is caught and
			// shown as a message instead.
			try
			{
				this.View.RowFilter = this.Criteria;
			}
			catch
			{
				this.Host.Settings.Message = "Error : Please check your criteria";
			}
		}

		/// <summary>
		/// The busy bar steps once per row, so its maximum is the row count.
		/// </summary>
		protected override void RefreshRows()
		{
			base.RefreshRows();
			this.Host.Progress.BusyBar.Maximum = this.View.Count;
			this.selectedId = this.Host.Settings.Accounts.AccountId;
			foreach (DataRowView dataRowView in this.View)
			{
				CategorySelection.TransactionRecord row = dataRowView.Row as CategorySelection.TransactionRecord;
				// Only the row id is stored; DrawItem and PrintPage look the row up again with
				// FindById.
				AmountCategory value = new AmountCategory(row.Id);
				this.ReportList.Items.Add(value);
				this.Host.Progress.BusyBar.PerformStep();
			}
			this.ReportList.Refresh();
		}

		/// <summary>
		/// Writes four lines; the last three match what ApplyGroupBy reads back, with the options
		/// stored as "printBoth,columns", such as "True,2".
		/// </summary>
		protected override void SaveToFile(string path)
		{
			using (StreamWriter streamWriter = new StreamWriter(path))
			{
				streamWriter.WriteLine(6);
				streamWriter.WriteLine(this.Host.Settings.Accounts.GetValueText());
				streamWriter.WriteLine(this.Host.Settings.Period.GetValueText());
				string value = string.Format("{0},{1}", this.printBoth.ToString(), this.columns.ToString());
				streamWriter.WriteLine(value);
			}
		}

		/// <summary>
		/// Takes values in the order written by SaveToFile; shorter lists leave the period and
		/// options unchanged, but the first value must exist.
		/// </summary>
		protected override void ApplyGroupBy(ArrayList values)
		{
			this.Host.Settings.Accounts.LoadValueText(values[0] as string);
			if (values.Count > 1)
			{
				this.Host.Settings.Period.LoadValueText(values[1] as string);
			}
			if (values.Count > 2)
			{
				string[] array = ((string)values[2]).Split(new char[]
				{
					','
				});
				// bool.ToString gives "True" or "False", so a leading "T" is enough to tell them
				// apart.
				this.printBoth = array[0].StartsWith("T");
				int columnCount;
				// A column count that does not parse keeps the current value.
				if (int.TryParse(array[1], out columnCount))
				{
					this.columns = columnCount;
				}
			}
		}

		/// <summary>
		/// Selected rows get a fill in the list's selection color and highlight-colored text; both
		/// cells are right-aligned.
		/// </summary>
		protected override void DrawItem(DrawItemEventArgs e)
		{
			Color color;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				color = SystemColors.HighlightText;
				this.TextBrush.Color = this.ReportList.ListSelectedRowColor;
				e.Graphics.FillRectangle(this.TextBrush, e.Bounds);
			}
			else
			{
				color = this.ReportList.ForeColor;
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			}
			AmountCategory value = this.ReportList.Items[e.Index] as AmountCategory;
			CategorySelection.TransactionRecord row = this.Grid.Iprices.FindById(value.Id);
			this.TextBrush.Color = color;
			this.CellFormat.Alignment = StringAlignment.Far;
			Rectangle bounds = this.ReportList.CalculateColumnRect(0, e.Bounds);
			e.Graphics.DrawString(row.TrDate.ToShortDateString(), this.ReportList.Font, this.TextBrush, bounds, this.CellFormat);
			bounds = this.ReportList.CalculateColumnRect(1, e.Bounds);
			decimal price = row.Price;
			// The format shows at least two and at most six decimals, with group separators:
			// 1234.5 prints as "1,234.50", and 0.1234567 as "0.123457".
			e.Graphics.DrawString(price.ToString("#,0.00####"), this.ReportList.Font, this.TextBrush, bounds, this.CellFormat);
		}

		/// <summary>
		/// Prints one page; pageNumber and printedRowCount carry over between calls, so each page
		/// resumes at the first row not yet printed.
		/// </summary>
		protected override void PrintPage(PrintPageEventArgs e)
		{
			this.AllowSort = true;
			float bodyTop = 0f;
			this.pageNumber++;
			if (this.printBoth)
			{
				this.ShowGrid = true;
			}
			else
			{
				if (this.Host.Settings.GroupBy.GroupIndex == 1 && this.pageNumber == 1)
				{
					this.ShowGrid = true;
					if (!this.printBoth)
					{
						this.AllowSort = false;
					}
				}
				else
				{
					this.ShowGrid = false;
				}
			}
			// On the first page the detail section is printed when the picker value is 1 or both
			// parts are requested; without printBoth that page holds only the detail and the rows
			// start on page 2, so more pages are asked for.
			if (this.pageNumber == 1)
			{
				if (this.Host.Settings.GroupBy.GroupIndex == 1 || this.printBoth)
				{
					this.HeaderHeight = this.PrintDetailPage(e);
					bodyTop = this.HeaderHeight + (float)this.ReportList.ListItemHeight;
					if (!this.printBoth)
					{
						e.HasMorePages = true;
						return;
					}
				}
			}
			int columnGap = 30;
			// Integer division splits the printable width among the columns after 30-pixel gaps: a
			// width of 650 with 2 columns gives 310 per column.
			float width = (float)(((e.MarginBounds.Width - columnGap * (this.columns - 1)) / this.columns));
			float y = (float)e.MarginBounds.Top + bodyTop;
			int x = e.MarginBounds.Left;
			int printedOnPage = 0;
			this.PrintHeader(e.Graphics);
			RectangleF layoutRectangle = new RectangleF((float)x, y, (float)e.MarginBounds.Width, (float)this.ReportList.ListItemHeight);
			layoutRectangle.Width = width;
			// The count is truncated: a height of 900, a bodyTop of 0 and rows 18 high give 50
			// rows per column, so 100 per page with two columns.
			int rowsPerColumn = (int)((float)(e.MarginBounds.Height - bodyTop) / (float)this.ReportList.ListItemHeight);
			int rowsPerPage = rowsPerColumn * this.columns;
			while (printedOnPage < rowsPerPage && this.printedRowCount < this.ReportList.Items.Count)
			{
				// After each full column the next one starts to the right, back at the top of the
				// body area.
				if (printedOnPage % rowsPerColumn == 0 && printedOnPage > 0)
				{
					x += (int)(width + (float)columnGap);
					y = (float)e.MarginBounds.Top + bodyTop;
				}
				layoutRectangle.X = (float)x;
				layoutRectangle.Y = y;
				AmountCategory item = this.ReportList.Items[this.printedRowCount] as AmountCategory;
				CategorySelection.TransactionRecord row = this.Grid.Iprices.FindById(item.Id);
				this.CellFormat.Alignment = StringAlignment.Near;
				e.Graphics.DrawString(row.TrDate.ToShortDateString(), this.ReportList.Font, this.TextBrush, layoutRectangle, this.CellFormat);
				this.CellFormat.Alignment = StringAlignment.Far;
				e.Graphics.DrawString(row.Price.ToString("#,0.00####"), this.ReportList.Font, this.TextBrush, layoutRectangle, this.CellFormat);
				y += (float)this.ReportList.ListItemHeight;
				printedOnPage++;
				this.printedRowCount++;
			}
			this.PrintPageFooter(e.Graphics);
			// Pages continue until every list item has been printed.
			e.HasMorePages = (this.printedRowCount < this.ReportList.Items.Count);
		}

		protected override string GetReportTitle()
		{
			return string.Format("{0} - Performance", this.selectedName);
		}

		/// <summary>
		/// Adds the negated amounts of the selected account's rows of type 0 or 1 dated on or
		/// before the date; amounts of -100 and -50 give 150. The passed view keeps this filter
		/// afterward.
		/// </summary>
		private decimal SumInvested(DataView view, string date)
		{
			decimal num = new decimal(0);
			// The date is placed between # marks, DataView's date-literal syntax, so it must be in
			// a form that the filter parser accepts.
			view.RowFilter = string.Format("INV_ID = {0} AND TRDATE <= #{1}#", this.selectedId, date);
			foreach (DataRowView dataRowView in view)
			{
				CategorySelection.ItransRow row = dataRowView.Row as CategorySelection.ItransRow;
				if (row.TrType == 0 || row.TrType == 1)
				{
					decimal d = -row.Amount;
					num += d;
				}
			}
			return num;
		}
	}
}
