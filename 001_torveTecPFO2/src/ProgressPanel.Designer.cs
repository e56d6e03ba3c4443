using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class ProgressPanel
    {
        private Charts.PieChart chart;
        private App.Drawing.ListingControl summary;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.progress = new ProgressBar();
            this.chart = new Charts.PieChart();
            this.summary = new App.Drawing.ListingControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progress
            // 
            this.progress.Dock = DockStyle.Fill;
            this.progress.Name = "progress";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.progress);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(400, 20);
            this.panel1.Visible = false;
            // 
            // chart
            // 
            // The pie chart sizes its own width to its legend, so it is anchored, not docked.
            this.chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.chart.Name = "chart";
            this.chart.Visible = false;
            // 
            // summary
            // 
            this.summary.Dock = DockStyle.Fill;
            this.summary.Name = "summary";
            // 
            // ProgressPanel
            // 
            this.Controls.Add(this.summary);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.panel1);
            this.Name = "ProgressPanel";
            this.Size = new Size(400, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
