/*
 * Builds the options dialog in code. It stacks six check boxes, a months spinner and a month
 * picker down one column using a running y offset. It then places the inherited OK and Cancel
 * buttons and sizes the client area from where the column ended. The properties read and write the
 * controls directly, so the dialog keeps no other state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Options of the monthly cash flow report: which blocks to show, how zeros and empty rows look,
    /// how many months back from which start month, whether splits count and whether the expenditure
    /// block starts a new printed page. The property names are the ones the report reads.
    /// </summary>
    public class ReportOptionsPanel : OptionsFormBase
    {
        private CheckBox incomeCheck = new CheckBox();
        private CheckBox expensesCheck = new CheckBox();
        private CheckBox greyZerosCheck = new CheckBox();
        private CheckBox hideEmptyCheck = new CheckBox();
        private CheckBox splitsCheck = new CheckBox();
        private CheckBox pageBreakCheck = new CheckBox();
        private NumericUpDown monthsBox = new NumericUpDown();
        private DateTimePicker startPicker = new DateTimePicker();

        public ReportOptionsPanel()
        {
            // y is the top of the next row; AddCheck advances it by 22, so the six boxes sit at 8
            // through 118 and the months row starts at 140.
            int y = 8;
            AddCheck(incomeCheck, "Show &income", ref y);
            AddCheck(expensesCheck, "Show e&xpenditure", ref y);
            AddCheck(greyZerosCheck, "&Grey zero amounts", ref y);
            AddCheck(hideEmptyCheck, "&Hide empty rows", ref y);
            AddCheck(splitsCheck, "Include &splits", ref y);
            AddCheck(pageBreakCheck, "Print expenditure on a &new page", ref y);
            AddLabel("&Months", y);
            monthsBox.SetBounds(100, y, 60, 21);
            monthsBox.Minimum = 1;
            monthsBox.Maximum = 24;
            Controls.Add(monthsBox);
            y += 26;
            AddLabel("S&tart month", y);
            startPicker.SetBounds(100, y, 100, 21);
            startPicker.Format = DateTimePickerFormat.Custom;
            startPicker.CustomFormat = "MMM yyyy";
            Controls.Add(startPicker);
            // After the 26- and 32-pixel steps the rows end at 198, which puts OK and Cancel at y
            // 198 and makes the client area 230 high.
            y += 32;
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.Manual;
            Text = "Report Options";
            ClientSize = new Size(210, y + 32);
            OkButton.Location = new Point(40, y);
            CancelButton.Location = new Point(121, y);
        }

        /// <summary>
        /// Takes y by reference so that each call places its box and also moves the shared row
        /// cursor down 22 pixels for the next control.
        /// </summary>
        private void AddCheck(CheckBox box, string text, ref int y)
        {
            box.Text = text;
            box.SetBounds(12, y, 190, 20);
            Controls.Add(box);
            y += 22;
        }

        private void AddLabel(string text, int y)
        {
            Label label = new Label();
            label.Text = text;
            // Offset by 3 so the 15-pixel text lines up with the 21-pixel input placed at the same
            // y.
            label.SetBounds(12, y + 3, 85, 15);
            Controls.Add(label);
        }

        /// <summary>
        /// Each flag maps to the box declared in the same position: IncludeChart to Show income,
        /// IncludeSummary to Show expenditure, IncludeTransactions to Grey zeros, IncludeQuotes to
        /// Hide empty rows, IncludeNotes to Include splits and ShowTotals to the new-page box.
        /// </summary>
        internal bool IncludeChart
        {
            get { return incomeCheck.Checked; }
            set { incomeCheck.Checked = value; }
        }

        internal bool IncludeSummary
        {
            get { return expensesCheck.Checked; }
            set { expensesCheck.Checked = value; }
        }

        internal bool IncludeTransactions
        {
            get { return greyZerosCheck.Checked; }
            set { greyZerosCheck.Checked = value; }
        }

        internal bool IncludeQuotes
        {
            get { return hideEmptyCheck.Checked; }
            set { hideEmptyCheck.Checked = value; }
        }

        internal bool IncludeNotes
        {
            get { return splitsCheck.Checked; }
            set { splitsCheck.Checked = value; }
        }

        internal bool ShowTotals
        {
            get { return pageBreakCheck.Checked; }
            set { pageBreakCheck.Checked = value; }
        }

        /// <summary>
        /// Setting a value outside the spinner's 1 to 24 range makes NumericUpDown throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal int ColumnCount
        {
            get { return (int)monthsBox.Value; }
            set { monthsBox.Value = value; }
        }

        /// <summary>
        /// The picker shows only month and year, but the full DateTime, including day and time of
        /// day, is stored and returned unchanged.
        /// </summary>
        internal DateTime StartDate
        {
            get { return startPicker.Value; }
            set { startPicker.Value = value; }
        }
    }
}
