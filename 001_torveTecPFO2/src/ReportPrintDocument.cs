using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace torveTec.PFO2
{
    /// <summary>
    /// Prints a grid report; the report draws each page, this document knows the line height and the page count.
    /// </summary>
    public class ReportPrintDocument : PrintDocument
    {
        private int pageCount;
        private static readonly bool Mono = Type.GetType("Mono.Runtime") != null;

        public ReportPrintDocument(GridReport report)
        {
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

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            this.pageCount = 0;
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Mono's preview draws each page on paper of its PaperSize, unturned; there a landscape page is
        /// previewed on the paper turned, so the whole page shows
        /// </summary>
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            PageSettings page = e.PageSettings;
            if (Mono && this.PrintController.IsPreview && page.Landscape)
            {
                page.PaperSize = new PaperSize(page.PaperSize.PaperName, page.PaperSize.Height, page.PaperSize.Width);
                page.Landscape = false;
            }
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            this.MarginBounds = e.MarginBounds;
            if (this.pageCount == 0)
                this.CountPages(e);
            base.OnPrintPage(e);
        }

        /// <summary>
        /// Prints the whole report once on the first page's graphics with nothing drawn, counting the pages it
        /// makes, then starts the report again from its first page
        /// </summary>
        private void CountPages(PrintPageEventArgs e)
        {
            GraphicsState state = e.Graphics.Save();
            e.Graphics.SetClip(Rectangle.Empty);
            PrintPageEventArgs page;
            do
            {
                page = new PrintPageEventArgs(e.Graphics, e.MarginBounds, e.PageBounds, e.PageSettings);
                base.OnPrintPage(page);
                this.pageCount++;
            }
            while (page.HasMorePages && !page.Cancel);
            e.Graphics.Restore(state);
            base.OnBeginPrint(new PrintEventArgs());
        }

        /// <summary>
        /// Pages the print makes, as counted before its first page
        /// </summary>
        internal int TotalPages()
        {
            return Math.Max(1, this.pageCount);
        }
    }
}
