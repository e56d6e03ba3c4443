namespace torveTec.PFO2 {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class CalculatorForm {

        private IContainer components = null;
        private TextBox m_target;
        private TextBox m_tbDisplay;
        private ShadowDialogs.TitledGroupBox m_wdGroupBox1;

        public TextBox TargetBox {
            get { return m_target; }
            set { m_target = value; }
        }

        private Button m_buttonMultiply;
        private Button m_buttonLet;
        private Button m_buttonCalculate;
        private Button m_buttonPlus;
        private Button m_buttonMinus;
        private Button m_buttonDivide;
        private Button m_buttonClear;
        private Button m_button9;
        private Button m_button6;
        private Button m_button3;
        private Button m_buttonPoint;
        private Button m_button8;
        private Button m_button5;
        private Button m_button2;
        private Button m_button0;
        private Button m_button7;
        private Button m_button4;
        private Button m_button1;
        private double m_num1;
        private double m_num2;
        private double m_result;
        private Boolean m_toggleCommand = true;
        private Boolean m_toggleDigit = true;
        private string m_arithmeticCommand;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
        this.m_wdGroupBox1 = new ShadowDialogs.TitledGroupBox();
        this.m_buttonMultiply = new System.Windows.Forms.Button();
        this.m_buttonMinus = new System.Windows.Forms.Button();
        this.m_buttonDivide = new System.Windows.Forms.Button();
        this.m_buttonClear = new System.Windows.Forms.Button();
        this.m_button9 = new System.Windows.Forms.Button();
        this.m_button6 = new System.Windows.Forms.Button();
        this.m_button3 = new System.Windows.Forms.Button();
        this.m_buttonPoint = new System.Windows.Forms.Button();
        this.m_button8 = new System.Windows.Forms.Button();
        this.m_button5 = new System.Windows.Forms.Button();
        this.m_button2 = new System.Windows.Forms.Button();
        this.m_button0 = new System.Windows.Forms.Button();
        this.m_button7 = new System.Windows.Forms.Button();
        this.m_button4 = new System.Windows.Forms.Button();
        this.m_button1 = new System.Windows.Forms.Button();
        this.m_buttonPlus = new System.Windows.Forms.Button();
        this.m_buttonLet = new System.Windows.Forms.Button();
        this.m_buttonCalculate = new System.Windows.Forms.Button();
        this.m_tbDisplay = new System.Windows.Forms.TextBox();
        this.m_wdGroupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_wdGroupBox1
        // 
        this.m_wdGroupBox1.SetEdges(Borders.BorderEdges.None);
        this.m_wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
        this.m_wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
        this.m_wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
        this.m_wdGroupBox1.SetCaption(null);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonPlus);
        this.m_wdGroupBox1.Controls.Add(this.m_button1);
        this.m_wdGroupBox1.Controls.Add(this.m_button4);
        this.m_wdGroupBox1.Controls.Add(this.m_button7);
        this.m_wdGroupBox1.Controls.Add(this.m_button0);
        this.m_wdGroupBox1.Controls.Add(this.m_button2);
        this.m_wdGroupBox1.Controls.Add(this.m_button5);
        this.m_wdGroupBox1.Controls.Add(this.m_button8);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonPoint);
        this.m_wdGroupBox1.Controls.Add(this.m_button3);
        this.m_wdGroupBox1.Controls.Add(this.m_button6);
        this.m_wdGroupBox1.Controls.Add(this.m_button9);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonClear);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonDivide);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonMinus);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonMultiply);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonCalculate);
        this.m_wdGroupBox1.Controls.Add(this.m_buttonLet);
        this.m_wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
        this.m_wdGroupBox1.SetFillBackground(false);
        this.m_wdGroupBox1.Location = new System.Drawing.Point(6, 30);
        this.m_wdGroupBox1.Name = "wdGroupBox1";
        this.m_wdGroupBox1.Padding = new System.Windows.Forms.Padding(3);
        this.m_wdGroupBox1.SetGradientAngle(0F);
        this.m_wdGroupBox1.Size = new System.Drawing.Size(104, 134);
        this.m_wdGroupBox1.TabIndex = 1;
        this.m_wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
        this.m_wdGroupBox1.SetRoundCorners(false);
        // 
        // m_buttonMultiply
        // 
        this.m_buttonMultiply.Location = new System.Drawing.Point(78, 32);
        this.m_buttonMultiply.Name = "buttonMultiply";
        this.m_buttonMultiply.Size = new System.Drawing.Size(21, 21);
        this.m_buttonMultiply.TabIndex = 6;
        this.m_buttonMultiply.Text = "*";
        this.m_buttonMultiply.UseVisualStyleBackColor = true;
        // 
        // m_buttonMinus
        // 
        this.m_buttonMinus.Location = new System.Drawing.Point(78, 57);
        this.m_buttonMinus.Name = "buttonMinus";
        this.m_buttonMinus.Size = new System.Drawing.Size(21, 21);
        this.m_buttonMinus.TabIndex = 10;
        this.m_buttonMinus.Text = "-";
        this.m_buttonMinus.UseVisualStyleBackColor = true;
        // 
        // m_buttonDivide
        // 
        this.m_buttonDivide.Location = new System.Drawing.Point(78, 7);
        this.m_buttonDivide.Name = "buttonDivide";
        this.m_buttonDivide.Size = new System.Drawing.Size(21, 21);
        this.m_buttonDivide.TabIndex = 2;
        this.m_buttonDivide.Text = "/";
        this.m_buttonDivide.UseVisualStyleBackColor = true;
        // 
        // m_buttonClear
        // 
        this.m_buttonClear.Location = new System.Drawing.Point(54, 7);
        this.m_buttonClear.Name = "buttonClear";
        this.m_buttonClear.Size = new System.Drawing.Size(21, 21);
        this.m_buttonClear.TabIndex = 1;
        this.m_buttonClear.Text = "C";
        this.m_buttonClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_buttonClear.UseVisualStyleBackColor = true;
        // 
        // m_button9
        // 
        this.m_button9.Location = new System.Drawing.Point(54, 32);
        this.m_button9.Name = "button9";
        this.m_button9.Size = new System.Drawing.Size(21, 21);
        this.m_button9.TabIndex = 5;
        this.m_button9.Text = "9";
        this.m_button9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button9.UseVisualStyleBackColor = true;
        // 
        // m_button6
        // 
        this.m_button6.Location = new System.Drawing.Point(54, 57);
        this.m_button6.Name = "button6";
        this.m_button6.Size = new System.Drawing.Size(21, 21);
        this.m_button6.TabIndex = 9;
        this.m_button6.Text = "6";
        this.m_button6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button6.UseVisualStyleBackColor = true;
        // 
        // m_button3
        // 
        this.m_button3.Location = new System.Drawing.Point(54, 82);
        this.m_button3.Name = "button3";
        this.m_button3.Size = new System.Drawing.Size(21, 21);
        this.m_button3.TabIndex = 13;
        this.m_button3.Text = "3";
        this.m_button3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button3.UseVisualStyleBackColor = true;
        // 
        // m_buttonPoint
        // 
        this.m_buttonPoint.Location = new System.Drawing.Point(30, 107);
        this.m_buttonPoint.Name = "buttonPoint";
        this.m_buttonPoint.Size = new System.Drawing.Size(21, 21);
        this.m_buttonPoint.TabIndex = 16;
        this.m_buttonPoint.Text = ".";
        this.m_buttonPoint.UseVisualStyleBackColor = true;
        // 
        // m_button8
        // 
        this.m_button8.Location = new System.Drawing.Point(30, 32);
        this.m_button8.Name = "button8";
        this.m_button8.Size = new System.Drawing.Size(21, 21);
        this.m_button8.TabIndex = 4;
        this.m_button8.Text = "8";
        this.m_button8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button8.UseVisualStyleBackColor = true;
        // 
        // m_button5
        // 
        this.m_button5.Location = new System.Drawing.Point(30, 57);
        this.m_button5.Name = "button5";
        this.m_button5.Size = new System.Drawing.Size(21, 21);
        this.m_button5.TabIndex = 8;
        this.m_button5.Text = "5";
        this.m_button5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button5.UseVisualStyleBackColor = true;
        // 
        // m_button2
        // 
        this.m_button2.Location = new System.Drawing.Point(30, 82);
        this.m_button2.Name = "button2";
        this.m_button2.Size = new System.Drawing.Size(21, 21);
        this.m_button2.TabIndex = 12;
        this.m_button2.Text = "2";
        this.m_button2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button2.UseVisualStyleBackColor = true;
        // 
        // m_button0
        // 
        this.m_button0.Location = new System.Drawing.Point(6, 107);
        this.m_button0.Name = "button0";
        this.m_button0.Size = new System.Drawing.Size(21, 21);
        this.m_button0.TabIndex = 15;
        this.m_button0.Text = "0";
        this.m_button0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button0.UseVisualStyleBackColor = true;
        // 
        // m_button7
        // 
        this.m_button7.Location = new System.Drawing.Point(6, 32);
        this.m_button7.Name = "button7";
        this.m_button7.Size = new System.Drawing.Size(21, 21);
        this.m_button7.TabIndex = 3;
        this.m_button7.Text = "7";
        this.m_button7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button7.UseVisualStyleBackColor = true;
        // 
        // m_button4
        // 
        this.m_button4.Location = new System.Drawing.Point(6, 57);
        this.m_button4.Name = "button4";
        this.m_button4.Size = new System.Drawing.Size(21, 21);
        this.m_button4.TabIndex = 7;
        this.m_button4.Text = "4";
        this.m_button4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button4.UseVisualStyleBackColor = true;
        // 
        // m_button1
        // 
        this.m_button1.Location = new System.Drawing.Point(6, 82);
        this.m_button1.Name = "button1";
        this.m_button1.Size = new System.Drawing.Size(21, 21);
        this.m_button1.TabIndex = 11;
        this.m_button1.Text = "1";
        this.m_button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_button1.UseVisualStyleBackColor = true;
        // 
        // m_buttonPlus
        // 
        this.m_buttonPlus.Location = new System.Drawing.Point(78, 82);
        this.m_buttonPlus.Name = "buttonPlus";
        this.m_buttonPlus.Size = new System.Drawing.Size(21, 21);
        this.m_buttonPlus.TabIndex = 14;
        this.m_buttonPlus.Text = "+";
        this.m_buttonPlus.UseVisualStyleBackColor = true;
        // 
        // m_buttonLet
        // 
        this.m_buttonLet.Enabled = false;
        this.m_buttonLet.Location = new System.Drawing.Point(6, 7);
        this.m_buttonLet.Name = "buttonCommit";
        this.m_buttonLet.Size = new System.Drawing.Size(45, 21);
        this.m_buttonLet.TabIndex = 0;
        this.m_buttonLet.Text = ">>";
        this.m_buttonLet.UseVisualStyleBackColor = true;
        // 
        // m_buttonCalculate
        // 
        this.m_buttonCalculate.Enabled = false;
        this.m_buttonCalculate.Location = new System.Drawing.Point(54, 107);
        this.m_buttonCalculate.Name = "buttonCalculate";
        this.m_buttonCalculate.Size = new System.Drawing.Size(45, 21);
        this.m_buttonCalculate.TabIndex = 17;
        this.m_buttonCalculate.Text = "=";
        this.m_buttonCalculate.UseVisualStyleBackColor = true;
        // 
        // m_tbDisplay
        // 
        this.m_tbDisplay.BackColor = System.Drawing.Color.Honeydew;
        this.m_tbDisplay.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.m_tbDisplay.Location = new System.Drawing.Point(6, 5);
        this.m_tbDisplay.Name = "textBox1";
        this.m_tbDisplay.Size = new System.Drawing.Size(104, 20);
        this.m_tbDisplay.TabIndex = 0;
        this.m_tbDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // CalculatorForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(116, 170);
        this.Controls.Add(this.m_tbDisplay);
        this.Controls.Add(this.m_wdGroupBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Calculator";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Calculator";
        this.m_wdGroupBox1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
        
        }
        #endregion
    }
}
