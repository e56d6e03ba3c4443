/*
 * Turns a six-row criteria table into filter expressions for the ledger view. OnLoad builds the
 * rows through SetupCriteria. Initialize must supply the ledger and the category data before Apply
 * or Clear is clicked, because both handlers use them. Apply runs BuildTransactionFilter over
 * description, category, reference and amount, and BuildDateFilter over the two date rows. Each
 * builder joins its active clauses with AND, and a non-empty result gets an "AND " prefix before
 * both strings go to ShowAccountByKey. A row counts only when its operator box is past the blank
 * first entry, and that index picks the form of the clause.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

namespace torveTec.PFO2
{
    /// <summary>
    /// This control contains the criteria items and prompts.
    /// It is responsible for creating the filter expressions used to search the transaction list.
    /// </summary>
    public partial class FilterControl : UserControl
    {
        private LedgerControl ledger;
        private CategorySelection database;

        /// <summary>
        /// Index 0 of every list is blank and turns the criterion off. The builders read the
        /// selected index as a mode: for text, 1 is Equals, 2 Contains, 3 Not Equal and 4 Not
        /// Contain. The entries must keep this order.
        /// </summary>
        private string[] textOperators = { string.Empty, "Equals", "Contains", "Not Equal", "Not Contain" };
        private string[] amountOperators = { string.Empty, "=", ">=", "<=", "<>" };
        private string[] categoryOperators = { string.Empty, "Equals", "Not Equal" };
        private string[] dateOperators = { string.Empty, "Equals" };

        public FilterControl()
        {
            InitializeComponent();
            applyButton.Click += new EventHandler(OnApplyClick);
            clearButton.Click += new EventHandler(OnClearClick);
        }

        /// <summary>
        /// Only the operator boxes go back to blank, and typed values stay in their boxes. Every
        /// row is expected to hold a combo box in column 1.
        /// </summary>
        void OnClearClick(object sender, EventArgs e)
        {

            for (int row = 0; row < criteriaTable.Items.Count; row++)
            {
                var operatorBox = criteriaTable.GetControl(1, row) as ComboBox;
                operatorBox.SelectedIndex = 0;
            }
            ledger.ResetView();
        }

        void OnApplyClick(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetupCriteria();
        }

        /// <summary>
        /// Binds the category picker to the data and keeps the ledger that Apply and Clear drive.
        /// </summary>
        internal void Initialize(ref CategorySelection db, LedgerControl ledgerControl)
        {
            ledger = ledgerControl;
            database = db;
            categoryPicker.BindLedger(ref db);
        }

        /// <summary>
        /// Example: Description set to Contains with tea gives DESCRIPTION LIKE '*tea*', which is
        /// passed on as AND DESCRIPTION LIKE '*tea*'. With no active date row, the date filter
        /// stays an empty string.
        /// </summary>
        private void ApplyFilter()
        {
            string transactionFilter = BuildTransactionFilter();
            transactionFilter = string.Format("{0}{1}", transactionFilter.Length > 0 ? "AND " : "", transactionFilter);
            string dateFilter = BuildDateFilter();
            dateFilter = string.Format("{0}{1}", dateFilter.Length > 0 ? "AND " : "", dateFilter);
            ledger.ShowAccountByKey(transactionFilter, dateFilter);
        }

        private string BuildTransactionFilter()
        {
            StringBuilder filter = new StringBuilder();
            string clause = "";
            // The switch handles rows 0 to 3, and active clauses are joined with AND in row order.
            for (int row = 0; row < criteriaTable.Items.Count; row++)
            {
                ComboBox operatorBox = (ComboBox)criteriaTable.GetControl(1, row);
                if (operatorBox.SelectedIndex >= 1)
                {
                    Control input = criteriaTable.GetControl(2, row);
                    int mode = operatorBox.SelectedIndex;
                    switch (row)
                    {
                        case 0:
                            clause = BuildTextClause(mode, input, "DESCRIPTION");
                            break;
                        case 1:
                            clause = BuildCategoryClause(mode, input);
                            break;
                        case 2:
                            clause = BuildTextClause(mode, input, "REF");
                            break;
                        case 3:
                            clause = BuildAmountClause(mode, input, operatorBox, "AMOUNT");
                            break;
                    }
                    if (filter.Length > 0)
                        filter.Append(" AND ");
                    filter.Append(clause);
                }

            }
            return filter.ToString();
        }

        private string BuildDateFilter()
        {
            StringBuilder filter = new StringBuilder();
            string clause = "";
            // Rows 4 and 5 are To Date and From Date as laid out by SetupCriteria. Together they
            // give a range of the form TRDATE < #...# AND TRDATE >= #...#.
            for (int row = 4; row <= 5; row++)
            {
                ComboBox operatorBox = (ComboBox)criteriaTable.GetControl(1, row);
                if (operatorBox.SelectedIndex >= 1)
                {
                    Control input = criteriaTable.GetControl(2, row);
                    int mode = operatorBox.SelectedIndex;
                    switch (row)
                    {
                        case 4://to date
                            clause = BuildDateClause(mode, input, "<", "TRDATE");
                            break;
                        case 5://from date
                            clause = BuildDateClause(mode, input, ">=", "TRDATE");
                            break;
                    }
                    if (filter.Length > 0)
                        filter.Append(" AND ");
                    filter.Append(clause);
                }

            }
            return filter.ToString();
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted literal. For LIKE it also
        /// wraps *, %, [ and ] in brackets so they match as plain characters. Example: 50% o'clock
        /// becomes 50[%] o''clock.
        /// </summary>
        private static string EscapeFilterValue(string text, bool forLike)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in text.Replace("'", "''"))
            {
                if (forLike && (ch == '*' || ch == '%' || ch == '[' || ch == ']'))
                    escaped.Append('[').Append(ch).Append(']');
                else
                    escaped.Append(ch);
            }
            return escaped.ToString();
        }

        private string BuildTextClause(int mode, Control input, string column)
        {
            string equalsOperator="=" ;
            string likeOperator="LIKE";
            // Modes 1 and 3 compare the whole value with =, while modes 2 and 4 use LIKE with the
            // value between * wildcards.
            string chosenOperator = (mode == 1 || mode == 3) ? equalsOperator : likeOperator ;
            string op = chosenOperator;
            string value = ((mode == 1 || mode == 3)? EscapeFilterValue(input.Text, false) :string.Format("*{0}*", EscapeFilterValue(input.Text, true)));
            string clause;
            // Traces with DESCRIPTION: mode 1 with empty text gives DESCRIPTION IS NULL, mode 1
            // with abc gives DESCRIPTION = 'abc', and mode 2 with abc gives DESCRIPTION LIKE
            // '*abc*'.
            if (input.Text.Length == 0 && mode == 1)
                clause = string.Format("{0} IS NULL", column);
            else if (mode < 3)
                clause = string.Format("{0} {1} '{2}'", column, op, value);
            else
            {
                // The negated modes add OR column IS NULL so rows with no value also pass; the
                // part is dropped when the text is empty. Example, mode 4 with abc: (NOT
                // (DESCRIPTION LIKE '*abc*') OR DESCRIPTION IS NULL).
                clause = String.Format("OR {0} IS NULL", column);
                clause = string.Format("(NOT ({0} {1} '{2}') {3})", column, op, value, input.Text.Length == 0 ? "" : clause);
            }
            return clause;
        }

        private string BuildAmountClause(int mode, Control input, ComboBox operatorBox, string column)
        {
            double amount;
            // Mode 1 uses =, and any other mode takes the operator text straight from the list
            // entry.
            string op = (mode == 1) ? "=" : operatorBox.Items[operatorBox.SelectedIndex].ToString();
            // Parses with the current culture, and text that does not parse leaves amount at 0.
            // The box is then rewritten with the parsed number, so abc becomes 0 and the clause
            // becomes AMOUNT = 0.
            double.TryParse(input.Text, System.Globalization.NumberStyles.Float, null, out amount);
            input.Text = string.Format("{0:G}", amount);
            // Invariant formatting keeps a dot as the decimal separator in the expression, so 12,5
            // typed under a comma culture becomes AMOUNT >= 12.5.
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", column, op, amount);
        }

        private string BuildDateClause(int mode, Control input, string op, string column)
        {
            // This throws on text that is not a date in the current culture. Entries keep their time
            // of day, so a To Date counts before the next day: 5 December filters on TRDATE before
            // 6 December.
            DateTime date = DateTime.Parse(input.Text).AddDays(op == "<" ? 1 : 0);
            // The en-US format without user overrides puts the month first inside the # literal,
            // whatever the user's own culture settings are.
            string dateText = date.ToString(new CultureInfo("en-US", false));
            return string.Format("{0} {1} #{2}#", column, op, dateText);
        }

        /// <summary>
        /// Category IDs -2 and -1 get fixed clauses. Any other ID matches itself and its direct
        /// children, found through PARENT_ID in the category table, but not deeper levels.
        /// </summary>
        private string BuildCategoryClause(int mode, Control input)
        {
            CategoryPicker2 picker = input as CategoryPicker2;
            int categoryId = picker.CatID;
            string op = mode == 1 ? "=" : "<>";
            if (categoryId == -2)
            {
                if (mode == 1)
                    return "CAT IS NULL";
                else
                    return "NOT (CAT IS NULL)";
            }
            if (categoryId == -1)
            {
                if (mode == 1)
                    return (" ( CAT = -1 )");
                else
                    return " ( CAT <> -1  OR CAT IS NULL)";
            }

            // Example: ID 7 with children 8 and 9 gives (CAT = 7 OR CAT = 8 OR CAT = 9) for
            // Equals. For Not Equal it gives (CAT <> 7 AND CAT <> 8 AND CAT <> 9 OR CAT IS NULL),
            // where AND binds first so rows without a category also pass.
            StringBuilder clause = new StringBuilder();
            clause.Append(string.Format(" (CAT {0} {1}", op, categoryId));
            string childFilter = string.Format("PARENT_ID = {0}", categoryId);
            DataView children = new DataView(database.Category, childFilter, "", DataViewRowState.CurrentRows);
            foreach (DataRowView rowView in children)
            {
                CategorySelection.AccountRow child = rowView.Row as CategorySelection.AccountRow;
                if (mode == 1)
                    clause.Append(string.Format(" OR CAT = {0}", child.Id));
                else
                    clause.Append(string.Format(" AND CAT <> {0}", child.Id));
            }
            if (mode == 2)
                clause.Append(" OR CAT IS NULL");

            clause.Append(")");
            return clause.ToString();
        }
    }
}
