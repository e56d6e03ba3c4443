using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// Panel with report progress and result views
    /// </summary>
    public partial class ProgressPanel : UserControl
    {
        /// <summary>
        /// Required designer property
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private ProgressBar progress;

        /// <summary>
        /// CTOR as indiciated
        /// </summary>
        public ProgressPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chart view of results
        /// </summary>
        internal Charts.PieChart Chart
        {
            get
            {
                return this.chart;
            }
        }

        /// <summary>
        /// Summary view of results
        /// </summary>
        internal App.Drawing.ListingControl Summary
        {
            get
            {
                return this.summary;
            }
        }

        /// <summary>
        /// Shows or hides the busy panel
        /// </summary>
        internal void SetBusy(bool value)
        {
            // One flag drives both, so the busy panel never stays visible while disabled or the
            // reverse.
            this.panel1.Visible = this.panel1.Enabled = value;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Chart position is set on load, after designer layout, so it overrides the designer
            // location.
            this.chart.Location = new System.Drawing.Point(4, 4);
        }
        /// <summary>
        /// Show chart or summary view
        /// </summary>
        /// <param name="force">
        /// When value is true the chart is visible
        /// and when it is false the summary view
        /// is visible
        /// </param>
        internal void SetShowResults(bool force)
        {
            // Hide/show necessary controls
            this.chart.Visible = force;
            // Exactly one of chart and summary is visible at a time.
            this.summary.Visible = !force;
        }

        internal int ProgressPosition
        {
            get
            {
                return this.progress.Value;
            }
        }

        internal ProgressBar BusyBar
        {
            get
            {
                return this.progress;
            }
        }


        internal void AdvanceProgress(int g)
        {
            this.progress.Increment(g);
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
