using System;
using System.Drawing;
using System.Drawing.Printing;

namespace torveTec.PFO2
{
    /// <summary>
    /// Prints a grid report; the report draws each page, this document knows the line height and the page count.
    /// </summary>
    public class ReportPrintDocument : PrintDocument
    {
        private GridReport report;

        public ReportPrintDocument(GridReport report)
        {
            this.report = report;
            this.DocumentName = "Report";
        }

        /// <summary>
        /// Height of one printed line
        /// </summary>
        internal int PrintHeight
        {
            get { return 20; }
        }

        /// <summary>
        /// Area inside the margins of the page being printed, which the rows fill
        /// </summary>
        internal Rectangle MarginBounds { get; private set; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            this.MarginBounds = e.MarginBounds;
            base.OnPrintPage(e);
        }

        /// <summary>
        /// Pages needed for the report's rows, with one and a half lines kept for the column headers on each page
        /// </summary>
        internal int TotalPages()
        {
            int linesPerPage = Math.Max(1, (this.MarginBounds.Height - (int)(this.PrintHeight * 1.5)) / this.PrintHeight);
            int rows = this.report.ReportList.Items.Count;
            return Math.Max(1, (rows + linesPerPage - 1) / linesPerPage);
        }
    }
}
