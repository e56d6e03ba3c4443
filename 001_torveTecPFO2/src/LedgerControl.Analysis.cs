using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace torveTec.PFO2
{
    public partial class LedgerControl
    {
        /// <summary>
        /// Loads the analysis charts for the shown rows (the register's filter): income and
        /// expenditure for each of the last twelve months, and the total of each category.
        /// </summary>
        private void PresentDataAnalysis()
        {
            string filter = string.Format("{0} {1} {2}", AccountFilter, FilterKey, FilterValue);
            // Date literals in a row filter are read month first, whatever the user's culture.
            CultureInfo us = new CultureInfo(0x409);
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-11);
            chartItems = new ArrayList();
            for (int i = 0; i < 12; i++, month = month.AddMonths(1))
            {
                string range = string.Format("({0}) AND TRDATE >= #{1}# AND TRDATE < #{2}#", filter,
                    month.ToString("MM/dd/yyyy", us), month.AddMonths(1).ToString("MM/dd/yyyy", us));
                decimal payments, deposits;
                using (DataView dv = new DataView(_DataSet.Trans, range, "", DataViewRowState.CurrentRows))
                {
                    AnalyseTransactions(dv, out payments, out deposits);
                }
                chartItems.Add(new BarCharts.BarItem(month.ToShortDateString(), (double)payments, (double)deposits));
            }
            pieChart.LoadSeries(chartItems);

            categoryTotals = new ArrayList();
            ArrayList points = new ArrayList();
            foreach (CategorySelection.AccountRow category in _DataSet.Category)
            {
                using (DataView dv = new DataView(_DataSet.Trans, string.Format("({0}) AND CAT = {1}", filter, category.Id), "", DataViewRowState.CurrentRows))
                {
                    if (dv.Count > 0)
                    {
                        double total = RegularIncome(dv);
                        categoryTotals.Add(new AccountTotal(category.Name, (decimal)total));
                        points.Add(new BarCharts.DataPoint(category.Name, total));
                    }
                }
            }
            // The chart keeps its old bars when loaded with none, so with no category it is hidden
            // rather than left showing (and hovering) totals that are gone.
            accountTree.Visible = points.Count > 0;
            accountTree.LoadSeries(points);
        }

        /// <summary>
        /// Draws the charts' labels in the control's text colour.
        /// </summary>
        private void RefreshColour()
        {
            pieChart.LabelColor = ForeColor;
            accountTree.LabelColor = ForeColor;
            pieChart.Invalidate();
            accountTree.Invalidate();
        }
    }
}
