/*
 * Declares the pie chart field held by this partial user control.
 */
namespace torveTec.PFO2
{
    public partial class InvestmentSummaryControl : System.Windows.Forms.UserControl
    {
        private Charts.PieChart pieChart;
    }
}
