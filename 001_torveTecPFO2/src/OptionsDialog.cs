/*
 * Edits startup options in a modal dialog: a data folder path and two separate radio choices.
 * OnLoad sets the radio buttons from the main form's Config, and Browse opens at Config.PfoFolder.
 * The DataFolder, LoadNothing and SelectHome properties expose the edited values. The dialog
 * writes nothing back to Config itself.
 */
namespace torveTec.PFO2
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Drawing;
	using global::System.Windows.Forms;
	using global::Borders;

	public class OptionsDialog : Form
	{
		/// <summary>
		/// Supplies Config, which holds the initial radio states and the folder Browse opens at.
		/// </summary>
		private FinanceForm mainForm;

		private IContainer components;

		private Button btnOK;

		private Button btnCancel;

		private global::ShadowDialogs.HorizontalSeparator horzLine1;

		private global::ShadowDialogs.TitledGroupBox groupDataFolder;

		private TextBox tbFolder;

		private Button btnFolder;

		private global::ShadowDialogs.TitledGroupBox groupStartup;

		private RadioButton rbLast;

		private RadioButton rbNone;

		private Panel panel1;

		private RadioButton rbHome;

		private RadioButton rbLastAcc;

		internal string DataFolder
		{
			get
			{
				return this.tbFolder.Text;
			}
			set
			{
				this.tbFolder.Text = value;
			}
		}

		/// <summary>
		/// Reads true when Load Nothing is chosen; rbNone shares its group with rbLast, so false
		/// means the last data file is loaded.
		/// </summary>
		internal bool LoadNothing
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

		/// <summary>
		/// rbHome and rbLastAcc sit in panel1, so they form a radio group apart from rbNone and
		/// rbLast.
		/// </summary>
		internal bool SelectHome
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

		public OptionsDialog(FinanceForm mainForm)
		{
			this.InitializeComponent();
			this.mainForm = mainForm;
			this.btnFolder.Click += new EventHandler(this.OnBrowseClick);
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.SelectedPath = this.mainForm.Config.PfoFolder;
			// On cancel the text box keeps the path it already held.
			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				this.tbFolder.Text = folderDialog.SelectedPath;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.rbNone.Checked = this.mainForm.Config.StartWithNone;
			this.rbHome.Checked = this.mainForm.Config.DataHomeAtStart;
		}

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
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.horzLine1 = new global::ShadowDialogs.HorizontalSeparator();
			this.groupDataFolder = new global::ShadowDialogs.TitledGroupBox();
			this.tbFolder = new TextBox();
			this.btnFolder = new Button();
			this.groupStartup = new global::ShadowDialogs.TitledGroupBox();
			this.panel1 = new Panel();
			this.rbHome = new RadioButton();
			this.rbLastAcc = new RadioButton();
			this.rbLast = new RadioButton();
			this.rbNone = new RadioButton();
			this.groupDataFolder.SuspendLayout();
			this.groupStartup.SuspendLayout();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(110, 171);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(232, 171);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.horzLine1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.horzLine1.BackColor = Color.Transparent;
			this.horzLine1.Location = new Point(0, 164);
			this.horzLine1.Name = "wdHorzLine1";
			this.horzLine1.Size = new Size(420, 2);
			this.horzLine1.SetBorderStyle(Border3DStyle.Etched);
			this.horzLine1.TabIndex = 2;
			this.horzLine1.TabStop = false;
			this.groupDataFolder.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.groupDataFolder.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.groupDataFolder.SetBorderColor(SystemColors.ActiveBorder);
			this.groupDataFolder.SetCaption("Data Folder");
			this.groupDataFolder.Controls.Add(this.tbFolder);
			this.groupDataFolder.Controls.Add(this.btnFolder);
			this.groupDataFolder.SetEdges(BorderEdges.All);
			this.groupDataFolder.SetGradientAngle(0f);
			this.groupDataFolder.SetGradientStartColor(Color.Empty);
			this.groupDataFolder.SetGradientEndColor(Color.Empty);
			this.groupDataFolder.SetFillBackground(false);
			this.groupDataFolder.Location = new Point(12, 8);
			this.groupDataFolder.Name = "wdGroupBox1";
			this.groupDataFolder.Size = new Size(393, 64);
			this.groupDataFolder.TabIndex = 3;
			this.groupDataFolder.SetCaptionAlignment(HorizontalAlignment.Left);
			this.groupDataFolder.SetRoundCorners(false);
			this.tbFolder.Location = new Point(9, 22);
			this.tbFolder.Name = "tbFolder";
			this.tbFolder.Size = new Size(310, 21);
			this.tbFolder.TabIndex = 2;
			this.btnFolder.AutoSize = true;
			this.btnFolder.ForeColor = SystemColors.ControlText;
			this.btnFolder.Location = new Point(325, 21);
			this.btnFolder.Name = "btnFolder";
			this.btnFolder.Size = new Size(57, 23);
			this.btnFolder.TabIndex = 3;
			this.btnFolder.Text = "&Browse";
			this.btnFolder.UseVisualStyleBackColor = true;
			this.groupStartup.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.groupStartup.SetBorderColor(SystemColors.ActiveBorder);
			this.groupStartup.SetCaption("At Startup");
			this.groupStartup.Controls.Add(this.panel1);
			this.groupStartup.Controls.Add(this.rbLast);
			this.groupStartup.Controls.Add(this.rbNone);
			this.groupStartup.SetEdges(BorderEdges.All);
			this.groupStartup.ForeColor = SystemColors.ControlText;
			this.groupStartup.SetGradientAngle(0f);
			this.groupStartup.SetGradientStartColor(Color.Empty);
			this.groupStartup.SetGradientEndColor(Color.Empty);
			this.groupStartup.SetFillBackground(false);
			this.groupStartup.Location = new Point(12, 78);
			this.groupStartup.Name = "groupBox1";
			this.groupStartup.Size = new Size(393, 74);
			this.groupStartup.TabIndex = 4;
			this.groupStartup.Text = "On Start up";
			this.groupStartup.SetCaptionAlignment(HorizontalAlignment.Left);
			this.groupStartup.SetRoundCorners(false);
			this.panel1.Controls.Add(this.rbHome);
			this.panel1.Controls.Add(this.rbLastAcc);
			this.panel1.Location = new Point(211, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(142, 61);
			this.panel1.TabIndex = 2;
			this.rbHome.AutoSize = true;
			this.rbHome.FlatStyle = FlatStyle.System;
			this.rbHome.Location = new Point(9, 33);
			this.rbHome.Name = "rbHome";
			this.rbHome.Size = new Size(90, 18);
			this.rbHome.TabIndex = 0;
			this.rbHome.Text = "&Select Home";
			this.rbHome.UseVisualStyleBackColor = true;
			this.rbLastAcc.AutoSize = true;
			this.rbLastAcc.Checked = true;
			this.rbLastAcc.FlatStyle = FlatStyle.System;
			this.rbLastAcc.Location = new Point(9, 9);
			this.rbLastAcc.Name = "rbLastAcc";
			this.rbLastAcc.Size = new Size(121, 18);
			this.rbLastAcc.TabIndex = 0;
			this.rbLastAcc.TabStop = true;
			this.rbLastAcc.Text = "&Select last account";
			this.rbLastAcc.UseVisualStyleBackColor = true;
			this.rbLast.AutoSize = true;
			this.rbLast.Checked = true;
			this.rbLast.FlatStyle = FlatStyle.System;
			this.rbLast.Location = new Point(58, 21);
			this.rbLast.Name = "rbLast";
			this.rbLast.Size = new Size(116, 18);
			this.rbLast.TabIndex = 0;
			this.rbLast.TabStop = true;
			this.rbLast.Text = "&Load last data file";
			this.rbLast.UseVisualStyleBackColor = true;
			this.rbNone.AutoSize = true;
			this.rbNone.FlatStyle = FlatStyle.System;
			this.rbNone.Location = new Point(58, 45);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new Size(94, 18);
			this.rbNone.TabIndex = 1;
			this.rbNone.Text = "Load &Nothing";
			this.rbNone.UseVisualStyleBackColor = true;
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(416, 198);
			base.Controls.Add(this.groupStartup);
			base.Controls.Add(this.groupDataFolder);
			base.Controls.Add(this.horzLine1);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "OptionsForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.groupDataFolder.ResumeLayout(false);
			this.groupDataFolder.PerformLayout();
			this.groupStartup.ResumeLayout(false);
			this.groupStartup.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
