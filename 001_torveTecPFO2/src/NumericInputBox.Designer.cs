using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace torveTec.PFO2
{
	public partial class NumericInputBox : System.Windows.Forms.UserControl
	{
		#region Added methods

		[ Browsable( false ) ]
		public decimal Value
        {
			set { inputBox.Value = value ; }
			get { return inputBox.Value ; }
		}

		public bool ShowsSign
		{
			get { return inputBox.GetAllowNegative() ; }
			set { inputBox.SetAllowNegative(value) ; }
		}
		public bool IsEmpty
		{
			get { return inputBox.TextLength == 0 ; }
		}
		#endregion Added methods

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dropDownButton = new System.Windows.Forms.ComboBox();
			this.inputBox = new SmallInputControl();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.dropDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.dropDownButton.DropDownHeight = 1;
			this.dropDownButton.FormattingEnabled = true;
			this.dropDownButton.IntegralHeight = false;
			this.dropDownButton.Location = new System.Drawing.Point(102, 0);
			this.dropDownButton.Name = "comboBox1";
			this.dropDownButton.Size = new System.Drawing.Size(18, 21);
			this.dropDownButton.TabIndex = 4;
			this.dropDownButton.TabStop = false;
			// 
			// numericTextBox1
			// 
			this.inputBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
			            | AnchorStyles.Right);
			this.inputBox.SetAllowNegative(false);
			this.inputBox.Location = new System.Drawing.Point(0, 0);
			this.inputBox.MaxLength = 14;
			this.inputBox.Name = "numericTextBox1";
			this.inputBox.Size = new System.Drawing.Size(104, 20);
			this.inputBox.TabIndex = 0;
			this.inputBox.Text = "0.00";
			this.inputBox.TextAlign = HorizontalAlignment.Right;
			this.inputBox.SetLinkedBox(null);
			this.inputBox.Value = new decimal(new int[] {
			                                    	0,
			                                    	0,
			                                    	0,
			                                    	131072});
			this.inputBox.WordWrap = false;
			// 
			// pfoNumericTextBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.dropDownButton);
			this.Controls.Add(this.inputBox);
			this.Name = "pfoNumericTextCtrl";
			this.Size = new System.Drawing.Size(120, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code

		#region Additional members

		private System.ComponentModel.IContainer components ;
        private System.Windows.Forms.ComboBox dropDownButton;
        private SmallInputControl inputBox;
		private CalculatorForm calculator ;
		#endregion Additional members

		public NumericInputBox() : base()
		{
			InitializeComponent();
			calculator = new CalculatorForm( );
			calculator.TargetBox = this.inputBox ;
			this.dropDownButton.Click +=  new EventHandler( OnDropDownClick ) ;
		}

		private void OnDropDownClick(object sender, EventArgs e){ ToggleCalculator(); }
		
		protected override bool ProcessDialogKey( Keys keyData )
		{
			if ( ( keyData & Keys.KeyCode ) == Keys.F4 )
			{
				ToggleCalculator();
				return true ;
			}
			return base.ProcessDialogKey( keyData );
		}
		
		private void ToggleCalculator()
		{
			// place an instance of dropdown at the right alignment
			Point pt = this.Parent.PointToScreen( this.Location ) ;
			calculator.Location = new Point( pt.X, pt.Y + this.Height );
			if ( calculator.Visible )
			{
				calculator.Hide( );
			}
			else
			{
				calculator.Show();
			}
		}
	}
}
