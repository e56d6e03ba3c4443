using System.Windows.Forms;
using BarCharts;

namespace Examples
{
    static partial class Program
    {
        /// <summary>002: the BarChart base control, which draws the axes and the grid of every chart.</summary>
        static Control BarChartsPage()
        {
            BarChart chart = new BarChart();
            chart.Text = "002 BarCharts";
            return chart;
        }
    }
}
