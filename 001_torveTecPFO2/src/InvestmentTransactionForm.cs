/*
 * Dialog for entering or editing one investment transaction: callers fill it through the Set
 * methods, show it, and read results back through the Get methods. The type list holds the
 * TransactionType names in declaration order, so a list index and an enum value are the same
 * number. Changing the type shows only the groups that type uses and resizes the form to fit them.
 * Account choices come from a filtered, name-sorted view of the ledger's accounts, and their list
 * positions match view positions.
 */
using System;
using Ledger = torveTec.PFO2.CategorySelection;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace torveTec.PFO2 {
	public partial class InvestmentTransactionForm : OptionsFormBase{

		private TextBox		tbDescription;
		private Label					label3;
		private ComboBox			cbType;
		private Label					label6;
		private Label					label1;
		private DateTimePicker			dateTimePicker1;

		private System.ComponentModel.IContainer components = null;
		private Label					label5;
		private Label					label2;
		private Label					label4;
		private Label					label7;
		private ComboBox			cbAccount;
		private ShadowDialogs.NumericTextBox	numQty;
		private ShadowDialogs.NumericTextBox	numPrice;
		private ShadowDialogs.NumericTextBox	numAmount;
		private Ledger					portfolio;
		/// <summary>
		/// Account rows offered in cbAccount, in the same order as its items; the account Get and
		/// Set methods turn a list position into a row through this view.
		/// </summary>
		private DataView				vew;
		/// <summary>
		/// When true and the dialog is not opened on a transfer, OnLoad removes the last entry from
		/// the type list.
		/// </summary>
		private bool					forTransfer;
		private ShadowDialogs.TitledGroupBox	wdGroupBox1;
		private ShadowDialogs.TitledGroupBox	wdGroupBoxQty;
		private ShadowDialogs.TitledGroupBox	wdGroupBoxAc;
		private ShadowDialogs.TitledGroupBox	wdGroupBoxDiv;
		
		internal DateTime GetDate(){
			return dateTimePicker1.Value;
		}

		internal void SetDate(DateTime value){
			dateTimePicker1.Value = value;
		}

		internal TransactionType GetTransactionType(){
			// This cast works because the constructor adds the enum names in declaration order, so
			// list index n is enum value n.
			return (TransactionType)cbType.SelectedIndex;
		}

		internal void SetTransactionType(TransactionType value){
			cbType.SelectedIndex = (int)value;
		}

		internal string GetDescription(){
			return tbDescription.Text;
		}

		internal void SetDescription(string value){
			tbDescription.Text = value;
		}

		internal decimal GetQuantity(){
			return numQty.Value;
		}

		internal void SetQuantity(decimal value){
			// Quantity is kept unsigned: a value of -10 is shown as 10, so GetQuantity never
			// returns the sign that was passed in.
			numQty.Value = Math.Abs(value);
		}

		internal decimal GetUnitPrice(){
			return numPrice.Value;
		}

		internal void SetUnitPrice(decimal value){
			numPrice.Value = value;
		}

		internal decimal GetAmount(){
			return numAmount.Value;
		}

		internal void SetAmount(decimal value){
			numAmount.Value = value;
		}

		internal int GetAccountId(){
			DataRowView	v = vew[cbAccount.SelectedIndex];
			CategorySelection.TransactionRow		row = (CategorySelection.TransactionRow)v.Row;
			return row.Id;
		}

		internal void SetAccountId(int value){
			// A linear search by Id; if no row matches, the index stays -1 and setting it clears
			// the selection.
			int	indx = -1;
			for(int i=0; i<vew.Count; i++){
				CategorySelection.TransactionRow		row = vew[i].Row as CategorySelection.TransactionRow;
				if(row.Id == value){
					indx = i;
					break;
				}
			}
			cbAccount.SelectedIndex = indx;
		}

		internal string GetAccountName(){
			DataRowView	v = vew[cbAccount.SelectedIndex];
			CategorySelection.TransactionRow		row = (CategorySelection.TransactionRow)v.Row;
			return row.Name;
		}

		public InvestmentTransactionForm(Ledger pf, int acID, bool forTransfer){

			InitializeComponent();

			portfolio = pf;
			this.forTransfer = forTransfer;

			foreach(string s in System.Enum.GetNames(typeof(TransactionType))){
				cbType.Items.Add(s);
			}
			
			// Subscribed before the first selection so that setting index 0 runs the layout
			// handler and sizes the form for the first type.
			cbType.SelectedIndexChanged += new System.EventHandler(cbType_SelectedIndexChanged);
			cbType.SelectedIndex = 0;

			// Offers only accounts whose ACTYPE is 1 and leaves out acID itself, so the list never
			// contains the account passed in.
			string	filter = string.Format("ACTYPE = {0} AND ID <> {1}",
											1,
											acID);

			vew = new DataView(portfolio.Accounts, filter,"NAME",System.Data.DataViewRowState.CurrentRows);
			// Items are added in view order, so item i names view row i; re-sorting or refiltering
			// vew without rebuilding the list would break that match.
			foreach(DataRowView rowView in vew){
				CategorySelection.TransactionRow	ac = rowView.Row as CategorySelection.TransactionRow;
				cbAccount.Items.Add(ac.Name);
			}
		}

		private void cbType_SelectedIndexChanged(object sender, System.EventArgs e){
		
			int	posY = 0;

			// Each case shows the groups its type uses and records the bottom edge of the lowest
			// visible group in posY.
			switch((TransactionType)cbType.SelectedIndex){
			
			case TransactionType.Buy:
			case TransactionType.Sell:
				wdGroupBoxQty.Visible = true;
				wdGroupBoxAc.Visible = false;
				wdGroupBoxDiv.Visible = false;
				posY = wdGroupBoxQty.Bottom;
				break;
			case TransactionType.Dividend:
			case TransactionType.Deposit:
			case TransactionType.Withdrawal:
				wdGroupBoxQty.Visible = false;
				wdGroupBoxAc.Visible = false;
				wdGroupBoxDiv.Visible = true;
				// Moved into the quantity group's slot so no empty gap is left above it.
				wdGroupBoxDiv.Location = wdGroupBoxQty.Location;
				posY = wdGroupBoxDiv.Bottom;
				break;
			case TransactionType.Transfer:
				wdGroupBoxQty.Visible = false;
				wdGroupBoxAc.Visible = true;
				wdGroupBoxAc.Location = wdGroupBoxQty.Location;
				wdGroupBoxDiv.Visible = true;
				// For a transfer the account group takes the top slot and the amount group sits 6
				// pixels below it; with the designer sizes that is 89 + 49 + 6 = 144.
				wdGroupBoxDiv.Location = new Point(wdGroupBoxDiv.Left, wdGroupBoxAc.Bottom + 6);
				posY = wdGroupBoxDiv.Bottom;
				break;
			}

			// Fits the form to the last visible group plus room for the buttons and title bar; for
			// Buy, 89 + 49 = 138, so the height is 188 plus the caption height.
			this.Height = posY + 50 + SystemInformation.CaptionHeight;
		}

		protected override void OnLoad(System.EventArgs e){

			base.OnLoad (e);

			// Runs after the caller has set the type, so a transaction that is already a transfer
			// keeps both its type and its target account fixed.
			if(GetTransactionType() == TransactionType.Transfer){
				cbType.Enabled = false;
				cbAccount.Enabled = false;
			}
			else if(this.forTransfer){
				cbType.Items.RemoveAt(cbType.Items.Count - 1);
			}

			// The dialog opens with the focus on the OK button.
			OkButton.Select();
		}

		protected override void OnFormClosing(FormClosingEventArgs e){

			// A transfer is stored only with the account it goes to, so OK waits for one.
			e.Cancel = DialogResult == DialogResult.OK && GetTransactionType() == TransactionType.Transfer && cbAccount.SelectedIndex < 0;
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.wdGroupBox1 = new ShadowDialogs.TitledGroupBox();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numQty = new ShadowDialogs.NumericTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.numPrice = new ShadowDialogs.NumericTextBox();
			this.wdGroupBoxQty = new ShadowDialogs.TitledGroupBox();
			this.wdGroupBoxAc = new ShadowDialogs.TitledGroupBox();
			this.cbAccount = new System.Windows.Forms.ComboBox();
			this.wdGroupBoxDiv = new ShadowDialogs.TitledGroupBox();
			this.numAmount = new ShadowDialogs.NumericTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.wdGroupBox1.SuspendLayout();
			this.wdGroupBoxQty.SuspendLayout();
			this.wdGroupBoxAc.SuspendLayout();
			this.wdGroupBoxDiv.SuspendLayout();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location=new System.Drawing.Point(97, 263);
			// 
			// CancelButton
			// 
			this.CancelButton.Location=new System.Drawing.Point(178, 263);
			// 
			// wdGroupBox1
			// 
			this.wdGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBox1.SetCaption(null);
			this.wdGroupBox1.Controls.Add(this.tbDescription);
			this.wdGroupBox1.Controls.Add(this.label3);
			this.wdGroupBox1.Controls.Add(this.cbType);
			this.wdGroupBox1.Controls.Add(this.label6);
			this.wdGroupBox1.Controls.Add(this.label1);
			this.wdGroupBox1.Controls.Add(this.dateTimePicker1);
			this.wdGroupBox1.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBox1.SetGradientAngle(0F);
			this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBox1.SetFillBackground(false);
			this.wdGroupBox1.Location = new System.Drawing.Point(9, 12);
			this.wdGroupBox1.Name = "wdGroupBox1";
			this.wdGroupBox1.Size = new System.Drawing.Size(326, 69);
			this.wdGroupBox1.TabIndex = 1;
			this.wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBox1.SetRoundCorners(false);
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(77, 38);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(237, 21);
			this.tbDescription.TabIndex = 6;
			this.tbDescription.WordWrap = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "D&escription";
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			this.cbType.Location = new System.Drawing.Point(229, 12);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(85, 21);
			this.cbType.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(185, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(31, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "&Type";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Date";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(77, 12);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(84, 21);
			this.dateTimePicker1.TabIndex = 2;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(32, 18);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "&Transfer to";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Quantity";
			// 
			// numQty
			// 
			this.numQty.Location = new System.Drawing.Point(79, 14);
			this.numQty.Name = "numQty";
			this.numQty.Size = new System.Drawing.Size(75, 21);
			this.numQty.TabIndex = 1;
			this.numQty.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(177, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "&Unit Price";
			// 
			// numPrice
			// 
			this.numPrice.Location = new System.Drawing.Point(232, 14);
			this.numPrice.Name = "numPrice";
			this.numPrice.Size = new System.Drawing.Size(79, 21);
			this.numPrice.TabIndex = 3;
			this.numPrice.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			// 
			// wdGroupBoxQty
			// 
			this.wdGroupBoxQty.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBoxQty.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBoxQty.SetCaption(null);
			this.wdGroupBoxQty.Controls.Add(this.numPrice);
			this.wdGroupBoxQty.Controls.Add(this.label2);
			this.wdGroupBoxQty.Controls.Add(this.label4);
			this.wdGroupBoxQty.Controls.Add(this.numQty);
			this.wdGroupBoxQty.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBoxQty.SetGradientAngle(0F);
			this.wdGroupBoxQty.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBoxQty.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBoxQty.SetFillBackground(false);
			this.wdGroupBoxQty.Location = new System.Drawing.Point(9, 89);
			this.wdGroupBoxQty.Name = "wdGroupBoxQty";
			this.wdGroupBoxQty.Size = new System.Drawing.Size(326, 49);
			this.wdGroupBoxQty.TabIndex = 2;
			this.wdGroupBoxQty.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBoxQty.SetRoundCorners(false);
			// 
			// wdGroupBoxAc
			// 
			this.wdGroupBoxAc.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBoxAc.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBoxAc.SetCaption(null);
			this.wdGroupBoxAc.Controls.Add(this.cbAccount);
			this.wdGroupBoxAc.Controls.Add(this.label5);
			this.wdGroupBoxAc.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBoxAc.SetGradientAngle(0F);
			this.wdGroupBoxAc.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBoxAc.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBoxAc.SetFillBackground(false);
			this.wdGroupBoxAc.Location = new System.Drawing.Point(9, 144);
			this.wdGroupBoxAc.Name = "wdGroupBoxAc";
			this.wdGroupBoxAc.Size = new System.Drawing.Size(326, 49);
			this.wdGroupBoxAc.TabIndex = 3;
			this.wdGroupBoxAc.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBoxAc.SetRoundCorners(false);
			// 
			// cbAccount
			// 
			this.cbAccount.FormattingEnabled = true;
			this.cbAccount.Location = new System.Drawing.Point(117, 14);
			this.cbAccount.Name = "cbAccount";
			this.cbAccount.Size = new System.Drawing.Size(194, 21);
			this.cbAccount.TabIndex = 1;
			// 
			// wdGroupBoxDiv
			// 
			this.wdGroupBoxDiv.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBoxDiv.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBoxDiv.SetCaption(null);
			this.wdGroupBoxDiv.Controls.Add(this.numAmount);
			this.wdGroupBoxDiv.Controls.Add(this.label7);
			this.wdGroupBoxDiv.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBoxDiv.SetGradientAngle(0F);
			this.wdGroupBoxDiv.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBoxDiv.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBoxDiv.SetFillBackground(false);
			this.wdGroupBoxDiv.Location = new System.Drawing.Point(9, 199);
			this.wdGroupBoxDiv.Name = "wdGroupBoxDiv";
			this.wdGroupBoxDiv.Size = new System.Drawing.Size(326, 49);
			this.wdGroupBoxDiv.TabIndex = 4;
			this.wdGroupBoxDiv.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBoxDiv.SetRoundCorners(false);
			// 
			// numAmount
			// 
			this.numAmount.Location = new System.Drawing.Point(158, 14);
			this.numAmount.Name = "numAmount";
			this.numAmount.Size = new System.Drawing.Size(75, 21);
			this.numAmount.TabIndex = 1;
			this.numAmount.Value = new decimal(new int[] {
						0,
						0,
						0,
						131072});
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(94, 18);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "&Amount";
			// 
			// InvEditTransForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize=new System.Drawing.Size(344, 291);
			this.Controls.Add(this.wdGroupBoxDiv);
			this.Controls.Add(this.wdGroupBoxAc);
			this.Controls.Add(this.wdGroupBoxQty);
			this.Controls.Add(this.wdGroupBox1);
			this.Name = "InvEditTransForm";
			this.Text = "Investment Transaction";
			this.Controls.SetChildIndex(this.CancelButton, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.Controls.SetChildIndex(this.wdGroupBox1, 0);
			this.Controls.SetChildIndex(this.wdGroupBoxQty, 0);
			this.Controls.SetChildIndex(this.wdGroupBoxAc, 0);
			this.Controls.SetChildIndex(this.wdGroupBoxDiv, 0);
			this.wdGroupBox1.ResumeLayout(false);
			this.wdGroupBox1.PerformLayout();
			this.wdGroupBoxQty.ResumeLayout(false);
			this.wdGroupBoxQty.PerformLayout();
			this.wdGroupBoxAc.ResumeLayout(false);
			this.wdGroupBoxAc.PerformLayout();
			this.wdGroupBoxDiv.ResumeLayout(false);
			this.wdGroupBoxDiv.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
