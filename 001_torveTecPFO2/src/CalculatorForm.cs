/*
 * Runs a small keypad calculator that chains binary operations left to right and can copy its
 * result into an outside text box. Button clicks and keys both lead to HandleNumberCommand for
 * digits and ArithmeticCommand for operators. Calculate applies the pending operator and Clear
 * resets the state. Two flags link the calls: m_toggleDigit makes the next digit start a new
 * number, and m_toggleCommand means no operator is pending. m_result holds the last computed
 * value, which the >> button writes into TargetBox.
 */
namespace torveTec.PFO2 {
    using System;
    using System.Windows.Forms;

    public partial class CalculatorForm : Form {

        /// <summary>
        /// Constructor.
        /// </summary>
        public CalculatorForm() {
            InitializeComponent();

            // hook into number handler.

            m_button0.Click += new EventHandler(HandleNumberCommand);
            m_button1.Click += new EventHandler(HandleNumberCommand);
            m_button2.Click += new EventHandler(HandleNumberCommand);
            m_button3.Click += new EventHandler(HandleNumberCommand);
            m_button4.Click += new EventHandler(HandleNumberCommand);
            m_button5.Click += new EventHandler(HandleNumberCommand);
            m_button6.Click += new EventHandler(HandleNumberCommand);
            m_button7.Click += new EventHandler(HandleNumberCommand);
            m_button8.Click += new EventHandler(HandleNumberCommand);
            m_button9.Click += new EventHandler(HandleNumberCommand);
            m_buttonPoint.Click += new EventHandler(HandleNumberCommand);

            // The captions "+", "-", "*" and "/" become the command strings that
            // ArithmeticCommand's switch matches.
            m_buttonPlus.Click += new EventHandler(ArithmeticOperatorClick);
            m_buttonMinus.Click += new EventHandler(ArithmeticOperatorClick);
            m_buttonMultiply.Click += new EventHandler(ArithmeticOperatorClick);
            m_buttonDivide.Click += new EventHandler(ArithmeticOperatorClick);

            m_buttonCalculate.Click += new EventHandler(m_buttonCalculate_Click);
            m_buttonClear.Click += new EventHandler(m_buttonClear_Click);

            m_buttonLet.Click += new EventHandler(m_buttonLet_Click);
        }

        private void ArithmeticOperatorClick(Object sender, EventArgs e) {
            String caption = ((Button)sender).Text;

            ArithmeticCommand(caption);
            // While a chain is running, m_result is only an intermediate value, so copying is
            // blocked until = is pressed.
            m_buttonLet.Enabled = false;
        }

        private void m_buttonCalculate_Click(Object sender, EventArgs e) {
            Calculate();
            m_buttonLet.Enabled = !( m_target == null );
        }

        private void m_buttonClear_Click(Object sender, EventArgs e) {
            Clear();
            m_buttonLet.Enabled = m_buttonCalculate.Enabled = false;
        }

        private void m_buttonLet_Click(Object sender, EventArgs e) {
            if ( m_target != null ) {
                // Fixed-point format has no group separators, unlike the {0:N} display: under
                // en-US, 1234.5 is written as 1234.50 rather than 1,234.50.
                m_target.Text = string.Format( "{0:F}", m_result );
            }
        }

        protected override bool ProcessDialogKey(Keys key) {
            char keyValue;

            switch ( key ) {
            case Keys.Escape:
            case Keys.C:
                Clear();
                return true;
            case Keys.Add:
                ArithmeticCommand( "+" );
                return true;
            case Keys.Subtract:
                ArithmeticCommand( "-" );
                return true;
            case Keys.Multiply:
                ArithmeticCommand( "*" );
                return true;
            case Keys.Divide:
                ArithmeticCommand( "/" );
                return true;
            case Keys.Return:
            case Keys.Oemplus:
                m_buttonCalculate_Click( null, null );
                return true;
            default:
                // Top-row keys D0 to D9 are 48 to 57, so the cast gives the digit character.
                // Numpad keys 96 to 105 are shifted down by 48: NumPad7 is 103, which becomes '7'.
                keyValue = (char)key;
                // if it's a number
                if ( key >= Keys.NumPad0 && key <= Keys.NumPad9 ) {  // 96..105
                    // convert to normal number
                    keyValue = (char)(key - Keys.D0);     // 48
                }
                // if it's a decimal point
                if ( key == Keys.Decimal ) {  // 110
                    // make it a character
                    keyValue = '.';
                }
                // if it's a number or decimal
                if ( Char.IsDigit( keyValue ) || keyValue == '.' ) {
                    // ignore delete key
                    if ( key != Keys.Delete ) {
                        // Keys.Delete is 46, which casts to '.', so the check above keeps Delete
                        // from typing a decimal point.
                        HandleNumberCommand( keyValue.ToString() );

                        return true;
                    }
                }
                // Letter keys are consumed so they never reach the display; C was already handled
                // as clear.
                if ( Char.IsLetter( keyValue ) ) {
                    return true;
                }
                return base.ProcessDialogKey( key );
            }
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            if ( ( e.KeyData & Keys.Return ) == Keys.Return && e.Control ) {
                m_buttonCalculate_Click( null, null );
                e.Handled = true;
            }
            else if ( ( e.KeyData & Keys.F4 ) == Keys.F4 && ( Control.ModifierKeys == Keys.ControlKey ) ) {
                Close();
                e.Handled = true;
            }
            else {
                base.OnKeyDown( e );
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad( e );

            // With a target set, the form drops its title and control box, and >> turns on only
            // after a calculation.
            if ( m_target == null ) {
                m_buttonLet.Enabled = false;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
            }
            else {
                Text = "";
                ControlBox = false;
                FormBorderStyle = FormBorderStyle.FixedSingle;
            }
        }

        protected override void OnDeactivate(EventArgs e) {
            base.OnDeactivate( e );
            // Hide, unlike Close, keeps the instance and its calculator state for the next time it
            // is shown.
            Hide();
        }

        /// <summary>
        /// Handler for numbers.  Uses the button's text as the value for appending to 
        /// text box.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        void HandleNumberCommand(Object obj, EventArgs e) {
            HandleNumberCommand( ((Button)obj).Text );
        }

        void HandleNumberCommand(string str) {
            // After an operator, = or clear, the first digit replaces the display instead of being
            // appended.
            if ( m_toggleDigit ) {
                m_tbDisplay.Text = string.Empty;
            }

            string txt = m_tbDisplay.Text;
            txt = string.Format( "{0}{1}", txt, str );

            m_tbDisplay.Text = txt;
            m_toggleDigit = false;
            FocusTextBox();
        }

        void FocusTextBox() {
            m_tbDisplay.Focus();
            m_tbDisplay.Select( m_tbDisplay.Text.Length, 0 );
        }

        void ArithmeticCommand(string command) {
            m_toggleDigit = true;

            // The return value is ignored, so text that fails to parse, such as a lone ".", leaves
            // m_num2 at 0.
            Double.TryParse( m_tbDisplay.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out m_num2 );

            if ( m_toggleCommand ) {
                // A display still showing the formatted result stands for the unrounded m_result.
                m_num1 = m_tbDisplay.Text == string.Format( "{0:N}", m_result ) ? m_result : m_num2;
                m_buttonCalculate.Enabled = true;

                m_toggleCommand = false;
                m_arithmeticCommand = command;
            }
            else {

                // An operator is pending, so it is applied to the running total and the new
                // command becomes the pending one. Example: 2 + 3 * gives m_num1 = 5, shows 5.00
                // and waits with *.
                switch ( m_arithmeticCommand ) {
                case "+":
                    m_num1 += m_num2;
                    break;
                case "-":
                    m_num1 -= m_num2;
                    break;
                case "*":
                    m_num1 *= m_num2;
                    break;
                case "/":
                    // A zero divisor returns before the command, the display or m_result change,
                    // so m_num1 stays as it was and "/" remains pending.
                    if ( m_num2 == 0 ) {
                        return;
                    }
                    m_num1 /= m_num2;
                    break;
                }


                m_arithmeticCommand = command;

                m_tbDisplay.Text = string.Format( "{0:N}", m_num1 );
                m_result = m_num1;
            }
        }

        void Calculate() {
            // Passing the pending command applies it to the displayed number. Both flags are then
            // reset so the next operator starts a new chain. Example: 12 + 3 = sets m_result to 15
            // and shows 15.00.
            ArithmeticCommand( m_arithmeticCommand );
            m_toggleCommand = true;
            m_toggleDigit = true;
            FocusTextBox();
        }

        void Clear() {
            m_num1 = m_result = m_num2 = 0;
            m_tbDisplay.Text = "0";
            m_toggleDigit = m_toggleCommand = true;
            FocusTextBox();
        }
    }
}
