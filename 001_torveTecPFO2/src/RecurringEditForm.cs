/*
 * Implements a dialog for entering or editing a recurring transaction, with a details section, a
 * schedule section and optional account and transfer-account sections. The constructor fills the
 * account lists from a sorted view of the ledger's accounts and sets default selections. The
 * caller then reads and writes field values through the internal properties. Two events gate
 * closing: a change of account selection enables OK, and an OK close with an invalid amount is
 * cancelled. OnLoad shrinks the form by the height of any optional section left hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;

namespace torveTec.PFO2
{
	/// <summary>
	/// The caller must keep the ledger passed in unchanged while the dialog is open, because the
	/// selected-account lookup reads rows by position from a view built once in the constructor.
	/// </summary>
	public class RecurringEditForm : OptionsFormBase
	{
		private CategorySelection data;
		private DataView accountView;
		private int initialAccountId;
		private int transferAccountId;
		private bool isNew;
		private System.ComponentModel.IContainer components;
		private ColorComboBox cbFlags;
		private ShadowDialogs.TitledGroupBox wdGroupBox1;
		private ShadowDialogs.HorizontalSeparator wdHorzLine2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbNote;
		private ShadowDialogs.NumericTextBox tbAmount;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cbRef;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private ShadowDialogs.TitledGroupBox wdGroupBox2;
		private System.Windows.Forms.ComboBox cbRemind;
		private System.Windows.Forms.ComboBox cbRecurs;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cbType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbAccount;
		private System.Windows.Forms.Label label12;
		private ShadowDialogs.TitledGroupBox wdGroupBoxAC;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private ShadowDialogs.TitledGroupBox wdGroupBoxTxAc;
		private System.Windows.Forms.ComboBox cbTxAccount;
		private System.Windows.Forms.Label label13;
		private CategoryPicker2 catPickerCtrl1;
		private System.Windows.Forms.CheckBox ckAuto;
		private System.Windows.Forms.DateTimePicker dtpTRDATE;
		private System.Windows.Forms.Label lblTRDATE;

		public RecurringEditForm( CategorySelection data, int accountId)
		{

			// required for windows forms designer support
			//
			this.InitializeComponent();

			// The value -255 for accountId means there is no preset account, so the account picker
			// is shown and OK stays disabled until an account is chosen.
			this.data = data;
			initialAccountId = accountId;
			if( initialAccountId == -255)
				this.AccountGroupVisible = true;
			 else
				OkButton.Enabled = true;

			catPickerCtrl1.BindLedger(ref data);

			// Populate combo boxes
			string filter = string.Format( "ACTYPE = {0} OR ACTYPE = {1}"
				, 1
				, 2
				);
			
			// Only account types 1 and 2 are listed, sorted by name. cbAccount gets one item per
			// view row in the same order, so SelectedAccountId can use a combo index as a view
			// index.
			accountView = new DataView( this.data.Accounts, filter, "NAME", DataViewRowState.CurrentRows);
			CategorySelection.TransactionRow row;
			foreach( DataRowView rowView in accountView )
			{
				row = (rowView.Row) as CategorySelection.TransactionRow;
				cbAccount.Items.Add( row.Name);
				// The initial account is left out of the transfer list, so the transfer combo's
				// indices do not line up with accountView and SelectedTransferAccountId has to
				// look accounts up by name.
				if( row.Id != initialAccountId)
					cbTxAccount.Items.Add( row.Name);
			}

			// Find String value of Initial Account
			CategorySelection.TransactionRow initialRow = this.data.Accounts.FindById( initialAccountId);
			if( initialRow != null)
			{
				this.SelectedAccountName = initialRow.Name;
				// Budget accounts disable the category picker.
				catPickerCtrl1.Enabled = (initialRow.AccountType != (int)AccountKind.Budget);
			}

			// Populate General Combos

			cbFlags.Items.AddRange( new string[] {"","Red","Green","Blue","Yellow"});

			// With the item lists from InitializeComponent, index 3 selects "Monthly" and index 2
			// selects "3" days warning.
			cbFlags.SelectedIndex = cbType.SelectedIndex = 0;
			cbRecurs.SelectedIndex = 3;
			cbRemind.SelectedIndex = 2;
			tbAmount.Value = 0;

			// This handler is attached after SelectedAccountName is set, so selecting the preset
			// account does not run it; for a preset account the else branch above has already
			// enabled OK.
			cbAccount.SelectedIndexChanged += new EventHandler( cbAccount_SelectedIndexChanged);
			this.FormClosing += new FormClosingEventHandler( RecurringEditForm_FormClosing);
		}
		
		private void RecurringEditForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			// An OK result is blocked while the amount box reports an error. Cancel closes without
			// this check.
			if( DialogResult == DialogResult.OK)
				e.Cancel = tbAmount.GetHasError();
		}

		private void cbAccount_SelectedIndexChanged( object sender, EventArgs e ) {
			OkButton.Enabled = (cbAccount.SelectedIndex != -1);
		}

		protected override void OnLoad( EventArgs e)
		{
			base.OnLoad( e);
			int height = this.Height;
			// A hidden account section removes its Bottom (3 + 36 = 39 pixels), while a hidden
			// transfer section removes only its Height of 36.
			if( !wdGroupBoxAC.Visible) height -= wdGroupBoxAC.Bottom;
			if( !wdGroupBoxTxAc.Visible) height -= wdGroupBoxTxAc.Height;

			this.Height = height;

			if( this.IsNew)
				tbAmount.Select();
		}

		#region Clean up any resources being used.
		protected override void Dispose( bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.cbFlags = new ColorComboBox();
			this.wdGroupBox1 = new ShadowDialogs.TitledGroupBox();
			this.catPickerCtrl1 = new CategoryPicker2();
			this.wdHorzLine2 = new ShadowDialogs.HorizontalSeparator();
			this.label7 = new System.Windows.Forms.Label();
			this.dtpTRDATE = new System.Windows.Forms.DateTimePicker();
			this.tbNote = new System.Windows.Forms.TextBox();
			this.lblTRDATE = new System.Windows.Forms.Label();
			this.tbAmount = new ShadowDialogs.NumericTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbRef = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbAccount = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.wdGroupBox2 = new ShadowDialogs.TitledGroupBox();
			this.ckAuto = new System.Windows.Forms.CheckBox();
			this.cbRemind = new System.Windows.Forms.ComboBox();
			this.cbRecurs = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.wdGroupBoxAC = new ShadowDialogs.TitledGroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.wdGroupBoxTxAc = new ShadowDialogs.TitledGroupBox();
			this.cbTxAccount = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.wdGroupBox1.SuspendLayout();
			this.wdGroupBox2.SuspendLayout();
			this.wdGroupBoxAC.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.wdGroupBoxTxAc.SuspendLayout();
			this.SuspendLayout();
			// 
			// OkButton
			
			OkButton.Enabled = false;
			OkButton.Location = new Point(97, 368);
			// 
			// CancelButton
			
			CancelButton.Location = new Point(178, 368);
			// 
			// cbFlags
			
			this.cbFlags.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this.cbFlags.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbFlags.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFlags.FormattingEnabled = true;
			this.cbFlags.Location = new Point(69, 103);
			this.cbFlags.Name = "cbFlags";
			this.cbFlags.Size = new Size(45, 22);
			this.cbFlags.TabIndex = 11;
			// 
			// wdGroupBox1
			
			this.wdGroupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.wdGroupBox1.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.wdGroupBox1.SetBorderColor(SystemColors.ActiveBorder);
			this.wdGroupBox1.SetCaption("Details");
			this.wdGroupBox1.Controls.Add(this.catPickerCtrl1);
			this.wdGroupBox1.Controls.Add(this.cbFlags);
			this.wdGroupBox1.Controls.Add(this.wdHorzLine2);
			this.wdGroupBox1.Controls.Add(this.label7);
			this.wdGroupBox1.Controls.Add(this.dtpTRDATE);
			this.wdGroupBox1.Controls.Add(this.tbNote);
			this.wdGroupBox1.Controls.Add(this.lblTRDATE);
			this.wdGroupBox1.Controls.Add(this.tbAmount);
			this.wdGroupBox1.Controls.Add(this.label5);
			this.wdGroupBox1.Controls.Add(this.label6);
			this.wdGroupBox1.Controls.Add(this.tbDescription);
			this.wdGroupBox1.Controls.Add(this.label3);
			this.wdGroupBox1.Controls.Add(this.label8);
			this.wdGroupBox1.Controls.Add(this.cbType);
			this.wdGroupBox1.Controls.Add(this.label4);
			this.wdGroupBox1.Controls.Add(this.cbRef);
			this.wdGroupBox1.Controls.Add(this.label2);
			this.wdGroupBox1.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBox1.SetGradientAngle(0F);
			this.wdGroupBox1.SetGradientStartColor(Color.Empty);
			this.wdGroupBox1.SetGradientEndColor(Color.Empty);
			this.wdGroupBox1.SetFillBackground(false);
			this.wdGroupBox1.Location = new Point(3, 87);
			this.wdGroupBox1.Name = "wdGroupBox1";
			this.wdGroupBox1.Size = new Size(328, 185);
			this.wdGroupBox1.TabIndex = 2;
			this.wdGroupBox1.SetCaptionAlignment(HorizontalAlignment.Left);
			this.wdGroupBox1.SetRoundCorners(false);
			// 
			// catPickerCtrl1
			
			this.catPickerCtrl1.BackColor = Color.Transparent;
			this.catPickerCtrl1.CatID = -2;
			this.catPickerCtrl1.Location = new Point(216, 71);
			this.catPickerCtrl1.Name = "catPickerCtrl1";
			this.catPickerCtrl1.Size = new Size(98, 21);
			this.catPickerCtrl1.TabIndex = 8;
			// 
			// wdHorzLine2
			
			this.wdHorzLine2.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this.wdHorzLine2.BackColor = Color.Transparent;
			this.wdHorzLine2.SetIsLocked(false);
			this.wdHorzLine2.Location = new Point(8, 97);
			this.wdHorzLine2.Name = "wdHorzLine2";
			this.wdHorzLine2.Size = new Size(306, 2);
			this.wdHorzLine2.SetBorderStyle(Border3DStyle.Etched);
			this.wdHorzLine2.TabIndex = 10;
			this.wdHorzLine2.TabStop = false;
			// 
			// label7
			
			this.label7.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this.label7.AutoSize = true;
			this.label7.Location = new Point(8, 133);
			this.label7.Name = "label7";
			this.label7.Size = new Size(30, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "&Note";
			// 
			// dtpTRDATE
			
			this.dtpTRDATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpTRDATE.Location = new Point(230, 104);
			this.dtpTRDATE.Name = "dtpTRDATE";
			this.dtpTRDATE.Size = new Size(84, 21);
			this.dtpTRDATE.TabIndex = 13;
			this.dtpTRDATE.Visible = false;
			// 
			// tbNote
			
			this.tbNote.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this.tbNote.Location = new Point(69, 130);
			this.tbNote.Multiline = true;
			this.tbNote.Name = "tbNote";
			this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbNote.Size = new Size(245, 46);
			this.tbNote.TabIndex = 15;
			// 
			// lblTRDATE
			
			this.lblTRDATE.AutoSize = true;
			this.lblTRDATE.Location = new Point(134, 108);
			this.lblTRDATE.Name = "lblTRDATE";
			this.lblTRDATE.Size = new Size(92, 13);
			this.lblTRDATE.TabIndex = 12;
			this.lblTRDATE.Text = "Transaction  Dat&e";
			this.lblTRDATE.Visible = false;
			// 
			// tbAmount
			
			this.tbAmount.SetAllowNegative(false);
			this.tbAmount.Location = new Point(69, 71);
			this.tbAmount.Name = "tbAmount";
			this.tbAmount.Size = new Size(84, 21);
			this.tbAmount.TabIndex = 6;
			this.tbAmount.Text = "0.00";
			this.tbAmount.TextAlign = HorizontalAlignment.Right;
			this.tbAmount.SetLinkedBox(null);
			this.tbAmount.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			this.tbAmount.WordWrap = false;
			// 
			// label5
			
			this.label5.AutoSize = true;
			this.label5.Location = new Point(8, 75);
			this.label5.Name = "label5";
			this.label5.Size = new Size(44, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "&Amount";
			// 
			// label6
			
			this.label6.AutoSize = true;
			this.label6.Location = new Point(156, 75);
			this.label6.Name = "label6";
			this.label6.Size = new Size(52, 13);
			this.label6.TabIndex = 7;
			this.label6.Text = "&Category";
			// 
			// tbDescription
			
			this.tbDescription.Location = new Point(69, 17);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new Size(245, 21);
			this.tbDescription.TabIndex = 1;
			this.tbDescription.WordWrap = false;
			// 
			// label3
			
			this.label3.AutoSize = true;
			this.label3.Location = new Point(8, 21);
			this.label3.Name = "label3";
			this.label3.Size = new Size(60, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "&Description";
			// 
			// label8
			
			this.label8.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
			this.label8.AutoSize = true;
			this.label8.Location = new Point(8, 106);
			this.label8.Name = "label8";
			this.label8.Size = new Size(27, 13);
			this.label8.TabIndex = 9;
			this.label8.Text = "&Flag";
			// 
			// cbType
			
			this.cbType.FormattingEnabled = true;
			this.cbType.Items.AddRange(new object[] {"Income","Expenditure"});
			this.cbType.Location = new Point(69, 43);
			this.cbType.Name = "cbType";
			this.cbType.Size = new Size(84, 21);
			this.cbType.TabIndex = 2;
			// 
			// label4
			
			this.label4.AutoSize = true;
			this.label4.Location = new Point(8, 47);
			this.label4.Name = "label4";
			this.label4.Size = new Size(31, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "&Type";
			// 
			// cbRef
			
			this.cbRef.FormattingEnabled = true;
			this.cbRef.Items.AddRange(new object[] {"DEP","CHQ","ATM","EFT","TXFR"});
			this.cbRef.Location = new Point(216, 43);
			this.cbRef.Name = "cbRef";
			this.cbRef.Size = new Size(98, 21);
			this.cbRef.TabIndex = 4;
			// 
			// label2
			
			this.label2.AutoSize = true;
			this.label2.Location = new Point(156, 47);
			this.label2.Name = "label2";
			this.label2.Size = new Size(57, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "R&eference";
			// 
			// cbAccount
			
			this.cbAccount.FormattingEnabled = true;
			this.cbAccount.Location = new Point(129, 8);
			this.cbAccount.Name = "cbAccount";
			this.cbAccount.Size = new Size(134, 21);
			this.cbAccount.TabIndex = 1;
			// 
			// label12
			
			this.label12.AutoSize = true;
			this.label12.Location = new Point(65, 12);
			this.label12.Name = "label12";
			this.label12.Size = new Size(46, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "&Account";
			// 
			// label1
			
			this.label1.AutoSize = true;
			this.label1.Location = new Point(8, 23);
			this.label1.Name = "label1";
			this.label1.Size = new Size(52, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Due Da&te";
			// 
			// dateTimePicker1
			
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new Point(68, 19);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new Size(84, 21);
			this.dateTimePicker1.TabIndex = 1;
			// 
			// wdGroupBox2
			
			this.wdGroupBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.wdGroupBox2.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.wdGroupBox2.SetBorderColor(SystemColors.ActiveBorder);
			this.wdGroupBox2.SetCaption("Schedule");
			this.wdGroupBox2.Controls.Add(this.ckAuto);
			this.wdGroupBox2.Controls.Add(this.cbRemind);
			this.wdGroupBox2.Controls.Add(this.cbRecurs);
			this.wdGroupBox2.Controls.Add(this.label10);
			this.wdGroupBox2.Controls.Add(this.dateTimePicker1);
			this.wdGroupBox2.Controls.Add(this.label9);
			this.wdGroupBox2.Controls.Add(this.label1);
			this.wdGroupBox2.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBox2.SetGradientAngle(0F);
			this.wdGroupBox2.SetGradientStartColor(Color.Empty);
			this.wdGroupBox2.SetGradientEndColor(Color.Empty);
			this.wdGroupBox2.SetFillBackground(false);
			this.wdGroupBox2.Location = new Point(3, 278);
			this.wdGroupBox2.Name = "wdGroupBox2";
			this.wdGroupBox2.Size = new Size(328, 72);
			this.wdGroupBox2.TabIndex = 3;
			this.wdGroupBox2.SetCaptionAlignment(HorizontalAlignment.Left);
			this.wdGroupBox2.SetRoundCorners(false);
			// 
			// ckAuto

			this.ckAuto.AutoSize = true;
			this.ckAuto.CheckAlign = ContentAlignment.MiddleRight;
			this.ckAuto.Location = new Point(186, 49);
			this.ckAuto.Name = "ckAuto";
			this.ckAuto.Size = new Size(129, 17);
			this.ckAuto.TabIndex = 6;
			this.ckAuto.Text = "Process a&utomatically";
			this.ckAuto.UseVisualStyleBackColor = true;
			// 
			// cbRemind

			this.cbRemind.FormattingEnabled = true;
			this.cbRemind.Items.AddRange(new object[] {"1","2","3","4","5","6","7"});
			this.cbRemind.Location = new Point(271, 20);
			this.cbRemind.Name = "cbRemind";
			this.cbRemind.Size = new Size(43, 21);
			this.cbRemind.TabIndex = 5;
			// 
			// cbRecurs

			this.cbRecurs.FormattingEnabled = true;
			this.cbRecurs.Items.AddRange(new object[] {"Weekly","2 Weekly","4 Weekly","Monthly","Quarterly","Yearly"});
			this.cbRecurs.Location = new Point(68, 47);
			this.cbRecurs.Name = "cbRecurs";
			this.cbRecurs.Size = new Size(84, 21);
			this.cbRecurs.TabIndex = 3;
			// 
			// label10

			this.label10.AutoSize = true;
			this.label10.Location = new Point(186, 23);
			this.label10.Name = "label10";
			this.label10.Size = new Size(74, 13);
			this.label10.TabIndex = 4;
			this.label10.Text = "Da&ys Warning";
			// 
			// label9

			this.label9.AutoSize = true;
			this.label9.Location = new Point(8, 51);
			this.label9.Name = "label9";
			this.label9.Size = new Size(40, 13);
			this.label9.TabIndex = 2;
			this.label9.Text = "Recur&s";
			// 
			// wdGroupBoxAC
			
			this.wdGroupBoxAC.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.wdGroupBoxAC.SetBorderColor(SystemColors.ActiveBorder);
			this.wdGroupBoxAC.SetCaption(null);
			this.wdGroupBoxAC.Controls.Add(this.cbAccount);
			this.wdGroupBoxAC.Controls.Add(this.label12);
			this.wdGroupBoxAC.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBoxAC.SetGradientAngle(0F);
			this.wdGroupBoxAC.SetGradientStartColor(Color.Empty);
			this.wdGroupBoxAC.SetGradientEndColor(Color.Empty);
			this.wdGroupBoxAC.SetFillBackground(false);
			this.wdGroupBoxAC.Location = new Point(3, 3);
			this.wdGroupBoxAC.Name = "wdGroupBoxAC";
			this.wdGroupBoxAC.Size = new Size(328, 36);
			this.wdGroupBoxAC.TabIndex = 0;
			this.wdGroupBoxAC.SetCaptionAlignment(HorizontalAlignment.Left);
			this.wdGroupBoxAC.SetRoundCorners(false);
			this.wdGroupBoxAC.Visible = false;
			// 
			// flowLayoutPanel1
			
			this.flowLayoutPanel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.flowLayoutPanel1.Controls.Add(this.wdGroupBoxAC);
			this.flowLayoutPanel1.Controls.Add(this.wdGroupBoxTxAc);
			this.flowLayoutPanel1.Controls.Add(this.wdGroupBox1);
			this.flowLayoutPanel1.Controls.Add(this.wdGroupBox2);
			this.flowLayoutPanel1.Location = new Point(5, 5);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new Size(334, 352);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// wdGroupBoxTxAc
			
			this.wdGroupBoxTxAc.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.wdGroupBoxTxAc.SetBorderColor(SystemColors.ActiveBorder);
			this.wdGroupBoxTxAc.SetCaption(null);
			this.wdGroupBoxTxAc.Controls.Add(this.cbTxAccount);
			this.wdGroupBoxTxAc.Controls.Add(this.label13);
			this.wdGroupBoxTxAc.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBoxTxAc.SetGradientAngle(0F);
			this.wdGroupBoxTxAc.SetGradientStartColor(Color.Empty);
			this.wdGroupBoxTxAc.SetGradientEndColor(Color.Empty);
			this.wdGroupBoxTxAc.SetFillBackground(false);
			this.wdGroupBoxTxAc.Location = new Point(3, 45);
			this.wdGroupBoxTxAc.Name = "wdGroupBoxTxAc";
			this.wdGroupBoxTxAc.Size = new Size(328, 36);
			this.wdGroupBoxTxAc.TabIndex = 1;
			this.wdGroupBoxTxAc.SetCaptionAlignment(HorizontalAlignment.Left);
			this.wdGroupBoxTxAc.SetRoundCorners(false);
			this.wdGroupBoxTxAc.Visible = false;
			// 
			// cbTxAccount
			
			this.cbTxAccount.FormattingEnabled = true;
			this.cbTxAccount.Location = new Point(152, 8);
			this.cbTxAccount.Name = "cbTxAccount";
			this.cbTxAccount.Size = new Size(134, 21);
			this.cbTxAccount.TabIndex = 1;
			// 
			// label13
			
			this.label13.AutoSize = true;
			this.label13.Location = new Point(43, 12);
			this.label13.Name = "label13";
			this.label13.Size = new Size(103, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "&Transfer to Account";
			// 
			// RecurringEditForm
			
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.ClientSize = new Size(344, 396);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "RecurringEditForm";
			this.Text = "Recurring Transaction";
			this.Controls.SetChildIndex(this.CancelButton, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
			this.wdGroupBox1.ResumeLayout(false);
			this.wdGroupBox1.PerformLayout();
			this.wdGroupBox2.ResumeLayout(false);
			this.wdGroupBox2.PerformLayout();
			this.wdGroupBoxAC.ResumeLayout(false);
			this.wdGroupBoxAC.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.wdGroupBoxTxAc.ResumeLayout(false);
			this.wdGroupBoxTxAc.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		internal bool AccountGroupVisible { get { return wdGroupBoxAC.Visible; } set { wdGroupBoxAC.Visible = value; } }
		internal string SelectedAccountName { set { cbAccount.SelectedItem = value; } }

		internal bool TransferGroupVisible { set { wdGroupBoxTxAc.Visible = value; } }

		internal bool IsNew { get { return isNew; } set { isNew = value; } }

		internal int SelectedAccountId
		{
			get
			{
				// Requires an account selection: an index of -1 would not map to a row in
				// accountView.
				DataRowView rowView = accountView[cbAccount.SelectedIndex];
				return ((CategorySelection.TransactionRow) (rowView.Row)).Id;
			}
		}

		internal int SelectedTransferAccountId
		{
			get
			{
				// Returns -1 when nothing is selected or when no name matches. If two accounts
				// share a name, the first row in the table wins.
				if( cbTxAccount.SelectedIndex == -1)
					return -1;

				for( int i = 0; i < data.Accounts.Rows.Count; ++i)
				{
					CategorySelection.TransactionRow row = data.Accounts.Rows[i] as CategorySelection.TransactionRow;
					if( row.Name == (string)cbTxAccount.SelectedItem)
						return row.Id;
				}
				return -1;
			}
			set
			{
				// When no row has this id, the id is still stored but the combo selection is left
				// unchanged.
				transferAccountId = value;
				CategorySelection.TransactionRow row = data.Accounts.FindById( transferAccountId);
				if( row != null)
					cbTxAccount.SelectedItem = row.Name;
			}
		}

		internal string ReferenceText { get { return cbRef.Text; } set { cbRef.Text = value; } }

		internal string DescriptionText { get { return tbDescription.Text; } set { tbDescription.Text = value; } }

		internal decimal Amount { get { return tbAmount.Value; } set { tbAmount.Value = value; } }

		internal string NoteText { get { return tbNote.Text; } set { tbNote.Text = value; } }

		internal int FlagIndex { get { return cbFlags.SelectedIndex; } set { cbFlags.SelectedIndex = value; } }

		internal int CategoryId { get { return catPickerCtrl1.CatID; } set { catPickerCtrl1.CatID = value; } }

		internal int TypeIndex { get { return cbType.SelectedIndex; } set { cbType.SelectedIndex = value; } }

		internal DateTime DueDate { get { return dateTimePicker1.Value; } set { dateTimePicker1.Value = value; } }

		internal int RecursIndex { get { return cbRecurs.SelectedIndex; } set { cbRecurs.SelectedIndex = value; } }

		/// <summary>
		/// Maps the list index to a day count: index 0 gives 1 day, and setting 7 selects index 6.
		/// </summary>
		internal int RemindDays { get { return cbRemind.SelectedIndex + 1; } set { cbRemind.SelectedIndex = value - 1; } }

		internal bool AutoProcess { get { return ckAuto.Checked; } set { ckAuto.Checked = value; } }

		internal bool SeparatorVisible { set { wdHorzLine2.Visible = value; } }
		/// <summary>
		/// The transaction date picker and its label are shown or hidden together, starting hidden.
		/// </summary>
		internal bool TransactionDateVisible { set { dtpTRDATE.Visible = lblTRDATE.Visible = value; } }
		internal DateTime TransactionDate { get { return dtpTRDATE.Value; } set { dtpTRDATE.Value = value; } }
	}
}
