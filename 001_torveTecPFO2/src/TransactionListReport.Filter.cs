using System.Text;

namespace torveTec.PFO2
{
    public partial class TransactionListReport
    {
        /// <summary>
        /// Clause of the filter panel's rows, joined with AND; rows without an operator add nothing
        /// </summary>
        private string GetFilterText()
        {
            StringBuilder filter = new StringBuilder();
            foreach (FilterRow row in Host.Settings.Tags.Rows)
            {
                int type = row.Operator.SelectedIndex;
                if (type < 1)
                    continue;
                if (filter.Length > 0)
                    filter.Append(" AND ");
                filter.Append(row.Kind == ValueKind.Numeric
                    ? BuildNumericClause(type, row.Value, row.Operator, row.Field)
                    : BuildLikeClause(type, row.Value, row.Field));
            }
            return filter.ToString();
        }
    }
}
