/*
 * A right-aligned text box for decimal amounts with at most six fraction digits, negative ones
 * only when allowed. OnValidating checks the text against a regex, and on failure beeps, sets the
 * error flag and cancels so focus stays here. OnValidated then parses with the invariant culture
 * and rewrites the text with two to six decimals. A non-zero result also sets the linked box's
 * text to 0.00.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ShadowDialogs
{
    public class NumericTextBox : TextBox
    {
        private NumericTextBox linkedBox;
        private bool allowNegative;
        private bool hasError;

        public NumericTextBox()
            : base()
        {
            this.TextAlign = HorizontalAlignment.Right;
            this.WordWrap = false;
        }

        public bool GetAllowNegative()
        {
            return this.allowNegative;
        }

        public void SetAllowNegative(bool value)
        {
            this.allowNegative = value;
        }

        public bool IsValid()
        {
            return this.ValidateInput();
        }

        public NumericTextBox GetLinkedBox()
        {
            return this.linkedBox;
        }

        public void SetLinkedBox(NumericTextBox value)
        {
            this.linkedBox = value;
        }

        public bool GetHasError()
        {
            return this.hasError;
        }

        public void SetHasError(bool value)
        {
            this.hasError = value;
        }

        [System.ComponentModel.Browsable(false)]
        public decimal Value
        {
            get
            {
                decimal v;
                // The TryParse result is ignored, so empty or unparseable text yields 0.
                decimal.TryParse(this.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out v);
                return v;
            }

            set
            {
                // Two to six decimals are kept: 3 becomes 3.00 and 1.2345678 becomes 1.234568.
                this.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.00####}", value);
            }
        }

        public bool ValidateInput()
        {
            string pattern;

            if (this.allowNegative)
            {
                // A lone minus sign would match the pattern below, since both digit runs may be
                // empty, so it is rejected here.
                if (this.Text.StartsWith("-") && this.Text.Length == 1)
                {
                    this.SelectAll();
                    this.Focus();
                    return false;
                }

                // Matches 12, .5 or -3.25 but not 1,000 or a seventh fraction digit; an empty
                // string or a lone dot also match and later parse to 0.
                pattern = @"^-?\d*\.{0,1}\d{0,6}$";
            }
            else
            {
                pattern = @"^\d*\.{0,1}\d{0,6}$";
            }

            if (!System.Text.RegularExpressions.Regex.IsMatch(this.Text, pattern))
            {
                // Selecting the text and taking focus lets the user retype the bad entry at once.
                this.SelectAll();
                this.Focus();
                return false;
            }

            return true;
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (!this.ValidateInput())
            {
                System.Media.SystemSounds.Beep.Play();
                this.SetHasError(true);

                // Cancelling keeps focus in this box until the text passes.
                e.Cancel = true;
            }
            else
            {
                this.SetHasError(false);
            }
            base.OnValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            decimal value;
            if (this.Text == string.Empty)
            {
                value = 0;
            }
            else
            {
                decimal.TryParse(this.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
            }

            // A zero entry leaves the linked box untouched.
            if (value != 0)
            {
                if (this.linkedBox != null)
                {
                    this.linkedBox.Text = "0.00";
                }
            }

            // Normalizes the shown text, so an empty entry or a lone dot becomes 0.00.
            this.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.00####}", value);
            base.OnValidated(e);
        }

    }
}
