using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using App.Drawing;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
    /// <summary>
    /// Report in tablular format
    /// </summary>
    public class GridReport
    {
        /// <summary>
        /// Columns and data view already set up?
        /// </summary>
        protected bool titleSet;

        /// <summary>
        /// Source database
        /// </summary>
        private Ledger ledger;

        /// <summary>
        /// Report host
        /// </summary>
        private ReportHost host;

        /// <summary>
        /// Criteria for reporting
        /// </summary>
        private string criteria;

        /// <summary>
        /// Final data after considering criteria given
        /// </summary>
        private DataView view;

        /// <summary>
        /// Sorting allowed?
        /// </summary>
        private bool allowSort;

        /// <summary>
        /// Report printing component
        /// </summary>
        private ReportPrintDocument printDocument;

        /// <summary>
        /// Current page number
        /// </summary>
        protected int pageNumber;

        /// <summary>
        /// Rows printed so far
        /// </summary>
        protected int printedRowCount;

        /// <summary>
        /// Header of report
        /// </summary>
        private string header;

        /// <summary>
        /// Footer bounding
        /// </summary>
        private RectangleF footerBounds;

        /// <summary>
        /// Header shown?
        /// </summary>
        private bool showHeader;

        /// <summary>
        /// Selected account
        /// </summary>
        protected int selectedRow;

        /// <summary>
        /// Name of selected account
        /// </summary>
        protected string selectedName;

        /// <summary>
        /// Printing in progress?
        /// </summary>
        private bool isPrinting;

        /// <summary>
        /// Grid shown?
        /// </summary>
        private bool showGrid;

        /// <summary>
        /// Selected row index
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// Align and trim the text in grid
        /// </summary>
        private StringFormat cellFormat;

        /// <summary>
        /// For grid drawing
        /// </summary>
        private SolidBrush textBrush;

        /// <summary>
        /// CTOR as indicated
        /// </summary>
        /// <param name="db">
        /// Source database
        /// </param>
        /// <param name="mc">
        /// Report host
        /// </param>
        public GridReport(Ledger db, ReportHost mc)
        {
            this.allowSort = true;          // Sorting to be enabled
            this.showHeader = true;         // Show header

            // Initializations related to central storage
            ledger = db;
            host = mc;

            // Graphical components for this report
            this.ConfigureGrid();                       // Form report grid
            // Rows are drawn by this report, so the host needs a fixed row height; 24 is the value
            // every owner-drawn row and hit test relies on.
            this.ReportList.ListItemHeight = 24;
            // Handlers are added here and removed in DetachEvents; both sides build delegates on
            // the same methods, so a report that is replaced must call ResetEvents or its old
            // handlers keep drawing into the shared host.
            this.ReportList.ColumnItemPaint += new PaintItemHandler(this.Host_DrawItem);   // grid rendering event handler
            this.ReportList.CustomPaint += new PaintEventHandler(this.Host_Paint);    // Grid itself
            this.ReportList.ColumnClick += new RowSelectHandler(this.Host_ColumnClick);  // Column sorting event handler

            // Now initialize printing
            printDocument = new ReportPrintDocument(this);
            // BeginPrint resets the counters before the first PrintPage, so PrintPage may assume
            // printedRowCount and pageNumber start at zero for every print or preview run.
            printDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);      // Printing event handler for grid
            printDocument.BeginPrint += new PrintEventHandler(this.PrintDocument_BeginPrint);         // Initialize printing process
        }

        /// <summary>
        /// Report host
        /// </summary>
        protected ReportHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Grid of the report host
        /// </summary>
        protected internal ListingControl ReportList
        {
            get
            {
                return this.host.ReportList;
            }
        }

        /// <summary>
        /// Source database
        /// </summary>
        protected Ledger Grid
        {
            get
            {
                return this.ledger;
            }
            set
            {
                this.ledger = value;
            }
        }

        /// <summary>
        /// Assign a dataview for sorted grid display
        /// </summary>
        protected DataView View
        {
            get
            {
                return this.view;
            }
            set
            {
                if (view != null)
                    view.Dispose();
                this.view = value;               // Retain current criteria view
            }
        }
        /// <summary>
        /// Criteria for reporting
        /// </summary>
        protected string Criteria
        {
            get
            {
                return this.criteria;
            }
            set
            {
                this.criteria = value;
            }
        }

        /// <summary>
        /// Report printing component
        /// </summary>
        public ReportPrintDocument PrintDocument
        {
            get
            {
                return this.printDocument;
            }
            set
            {
                this.printDocument = value;
            }
        }

        /// <summary>
        /// Printing in progress?
        /// </summary>
        public bool IsPrinting
        {
            get
            {
                return this.isPrinting;
            }
            set
            {
                this.isPrinting = value;
            }
        }

        /// <summary>
        /// Determines if the header is shown
        /// </summary>
        public bool ShowHeader
        {
            get
            {
                return this.showHeader;
            }
            set
            {
                this.showHeader = value;
            }
        }

        /// <summary>
        /// Apply the toolbar state and redraw
        /// </summary>
        /// <param name="flag">
        /// Toolbar state
        /// </param>
        protected void ApplyToolbarState(bool flag)
        {
            this.Host.Progress.SetShowResults(flag);
            ((Control)this.Host).Refresh();
        }
        /// <summary>
        /// Selected row property
        /// </summary>
        internal int SelectedRow
        {
            get
            {
                return rowIndex;
            }
            set
            {
                this.rowIndex = value;
            }
        }

        /// <summary>
        /// Allows/Stops sorting in grid
        /// </summary>
        public bool AllowSort
        {
            get
            {
                return this.allowSort;
            }
            set
            {
                this.allowSort = value;
            }
        }
        /// <summary>
        /// Show grid
        /// </summary>
        public bool ShowGrid
        {
            get
            {
                return showGrid;
            }
            set
            {
                this.showGrid = value;
            }
        }

        private void Host_Paint(object mc, PaintEventArgs e)
        {
            this.PaintGrid(e);
        }
        /// <summary>
        /// Prepared engines for printing
        /// </summary>
        /// <param name="sender">Report tool</param>
        /// <param name="e">Printing status</param>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            this.IsPrinting = true;         // Printing started
            printedRowCount = 0;            // Initialize row count
            pageNumber = 0;                 // Initialize page count

            // Initialize header and footer info
            header = this.GetReportTitle();                  // Header
        }
        /// <summary>
        /// Printing updates
        /// </summary>
        /// <param name="mc">Report component</param>
        /// <param name="e">Printing status of each page</param>
        private void PrintDocument_PrintPage(object mc, PrintPageEventArgs e)
        {
            // Footer strip sits just below the rows' area (the margin bounds), spans its width and
            // is 20 units tall; e.g. a 850 wide page with 100 margins gives a 650 wide strip whose
            // top is 100 above the page bottom.
            footerBounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Bottom, e.MarginBounds.Width, 20);
            this.PrintPage(e);                      // Print page
        }
        /// <summary>
        /// Sorting request
        /// </summary>
        /// <param name="mc">Grid control</param>
        /// <param name="e">Event status</param>
        private void Host_ColumnClick(object mc, IndexEventArgs e)
        {
            ColumnHeaderButton cell = this.ReportList.Columns[e.Index];

            if (!cell.IsVisible)
                return;
            // A field name starting with "+" marks a column that reloads a saved report instead of
            // sorting; the lookup uses the column's Name, not its FieldName, with the leading "+"
            // stripped.
            if (cell.Title.StartsWith("+"))
            {
                this.LoadFromFile(cell.Name.TrimStart('+'));
            }
            else
            {
                // Sort goes straight to the DataView, so FieldName must be a valid sort expression
                // for the view's table or this throws.
                this.View.Sort = cell.Title;   // Display as requested by user
                // Rows are rebuilt so the host's row list follows the new view order.
                this.RefreshRows();
            }
        }

        /// <summary>
        /// Reset the grid columns and rows
        /// </summary>
        protected virtual void ConfigureGrid()
        {
            this.Host.Settings.ResetPickers();               // Hide criteria
            this.Host.Settings.GroupBy.GroupCombo.Items.Clear(); // No group-by entries (index -1) until the report adds its own
            this.ReportList.Columns.Clear();                    // Remove all columns

            this.ReportList.ClearItems();                      // Remove all rows
        }

        /// <summary>
        /// Prepare rows for display
        /// </summary>
        protected virtual void PrepareRows()
        {
        }

        /// <summary>
        /// Prepare rows and pick up
        /// the selected account
        /// </summary>
        protected virtual void RefreshRows()
        {
            this.PrepareRows();                       // Prepare rows
            if (this.Host.Settings.Accounts.Enabled)
            {
                selectedRow = this.Host.Settings.Accounts.AccountId;                    // Extract account id

                // Account selector id must exist in Accounts; FindById returning no row would fail
                // on the next line.
                CategorySelection.TransactionRow field = this.Grid.Accounts.FindById(selectedRow);// Extract required account
                selectedName = field.Name;         // Account name
            }
        }
        /// <summary>
        /// Unhook grid events
        /// </summary>
        protected virtual void DetachEvents()
        {
            this.ReportList.ColumnItemPaint -= new PaintItemHandler(this.Host_DrawItem);
            this.ReportList.CustomPaint -= new PaintEventHandler(this.Host_Paint);
            this.ReportList.ColumnClick -= new RowSelectHandler(this.Host_ColumnClick);
        }

        /// <summary>
        /// Release grid events
        /// </summary>
        internal void ResetEvents()
        {
            this.DetachEvents();            // Remove Sorted, Paint, Draw event handlers
        }

        /// <summary>
        /// Apply new criteria and refresh
        /// </summary>
        /// <param name="fieldName">
        /// Criteria for reporting
        /// </param>
        internal void ApplyCriteria(string fieldName)
        {
            this.Criteria = fieldName;
            this.RefreshRows();
        }

        /// <summary>
        /// Load the report from the given name
        /// </summary>
        /// <param name="field">
        /// Name to load from
        /// </param>
        protected virtual void LoadFromFile(string field) { }

        /// <summary>
        /// List all categories with their parents for grouping
        /// </summary>
        /// <returns>
        /// Sorted category items
        /// </returns>
        protected System.Collections.ArrayList BuildGroupItems()
        {
            string name = string.Empty;
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            // Categories are read in NAME order before the final sort.
            DataView categories = new DataView(this.Grid.Category, "", "NAME", DataViewRowState.CurrentRows);
            CategorySelection.AccountRow category, parent;
            foreach (DataRowView item in categories)
            {
                category = item.Row as CategorySelection.AccountRow;
                name = category.Name;
                // ParentId of -1 marks a top-level category; others are shown as "Parent:Child",
                // e.g. "Home:Rent".
                if (category.ParentId != -1)
                {
                    parent = this.Grid.Category.FindById(category.ParentId);
                    name = string.Format("{0}:{1}", parent.Name, name);
                }
                items.Add(new SortItem(name, category.Id));
            }
            // Two blank entries with ids -2 and -1 are added to every list, even when there are no
            // categories, and are sorted with the rest.
            items.Add(new SortItem("", -2));
            items.Add(new SortItem("", -1));
            items.Sort(new SortItemComparer());
            categories.Dispose();
            return items;
        }

        /// <summary>
        /// Build a text filter clause
        /// </summary>
        /// <param name="type">Kind of comparison</param>
        /// <param name="ctl">Control holding the text</param>
        /// <param name="field">Field name</param>
        /// <returns>Filter clause</returns>
        protected string BuildLikeClause(int type, Control ctl, string field)
        {
            string equal = "=";
            string like = "LIKE";
            // Types 1 and 3 compare exactly, types 0 and 2 use LIKE with wildcards on both sides;
            // types 3 and up build the negated clause.
            bool exact = type == 1 || type == 3;
            string op = exact ? equal : like;
            // Single quotes are doubled so the text stays inside the quoted literal of the filter
            // expression; in a LIKE pattern, wildcard and bracket characters are bracketed so they match themselves.
            string text = ctl.Text.Replace("'", "''");
            string value = exact ? text : string.Format("*{0}*", Regex.Replace(text, @"[\[\]*%]", "[$0]"));
            string clause;
            // Empty text with an exact match means "field is empty", so it becomes IS NULL rather
            // than = ''.
            if (ctl.Text.Length == 0 && type == 1)
            {
                clause = string.Format("{0} IS NULL", field);
            }
            else if (type < 3)
            {
                clause = string.Format("{0} {1} '{2}'", field, op, value);
            }
            else
            {
                string orNull = string.Format("OR {0} IS NULL", field);
                // Negated clauses also keep null fields, since NOT on a null comparison would drop
                // them; with empty text the OR part is left out.
                clause = string.Format("(NOT ({0} {1} '{2}') {3})", field, op, value, ctl.Text.Length == 0 ? "" : orNull);
            }
            return clause;
        }

        /// <summary>
        /// Build a numeric filter clause
        /// </summary>
        /// <param name="type">Kind of comparison</param>
        /// <param name="ctl">Control holding the number</param>
        /// <param name="comparison">Comparison operators</param>
        /// <param name="field">Field name</param>
        /// <returns>Filter clause</returns>
        protected string BuildNumericClause(int type, Control ctl, ComboBox comparison, string field)
        {
            double value;
            // Type 1 forces equality; otherwise the operator is the selected comparison item, so a
            // combo with nothing selected throws here.
            string op = type == 1 ? "=" : comparison.Items[comparison.SelectedIndex].ToString();
            // Text that does not parse leaves value at 0, and the control is rewritten to show the
            // number actually used, e.g. "abc" becomes "0".
            double.TryParse(ctl.Text, NumberStyles.Float, null, out value);
            ctl.Text = string.Format("{0:G}", value);
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", field, op, value);
        }

        internal void SaveAs(string fileName)
        {
            this.SaveToFile(fileName);
        }

        internal void LoadGroupBy(System.Collections.ArrayList criteria)
        {
            this.ApplyGroupBy(criteria);
        }

        /// <summary>
        /// Save report state
        /// </summary>
        /// <param name="fileName">
        /// Target file
        /// </param>
        protected virtual void SaveToFile(string fileName) { }

        /// <summary>
        /// Apply saved state
        /// </summary>
        /// <param name="criteria">
        /// Saved state
        /// </param>
        protected virtual void ApplyGroupBy(System.Collections.ArrayList criteria) { }

        /// <summary>
        /// Brush for content alignment and trimming
        /// </summary>
        protected StringFormat CellFormat
        {
            get
            {
                // Format is created once and shared; callers change Alignment before each draw, so
                // each draw must set the alignment it needs.
                if (cellFormat == null)
                {
                    cellFormat = new StringFormat();
                    cellFormat.LineAlignment = StringAlignment.Center;
                    cellFormat.Alignment = StringAlignment.Near;
                    cellFormat.Trimming = StringTrimming.EllipsisCharacter;
                    cellFormat.FormatFlags = StringFormatFlags.NoWrap;
                }
                return this.cellFormat;
            }
            set
            {
                this.cellFormat = value;
            }
        }
        /// <summary>
        /// Drawing style
        /// </summary>
        protected SolidBrush TextBrush
        {
            get
            {
                if (textBrush == null)
                    textBrush = new SolidBrush(Color.Black);
                return this.textBrush;
            }
            set
            {
                // Only a null value releases the brush
                if (value == null && textBrush != null)
                {
                    textBrush.Dispose();           // Kill graphics handle
                    this.textBrush = value;
                }
            }
        }
        #region Drawing
        /// <summary>
        /// Real work
        /// </summary>
        /// <param name="sender">Grid object</param>
        /// <param name="e">Drawing canvas</param>
        private void Host_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Ignore if not in range
            if (e.Index == -1)
                return;

            this.DrawItem(e);
        }

        /// <summary>
        /// Real drawing..Derived portion
        /// </summary>
        /// <param name="e">
        /// Drawing flag
        /// </param>
        protected virtual void DrawItem(DrawItemEventArgs e) { }

        /// <summary>
        /// Display the given column for a data row description
        /// Undefined properties are skipped during display
        /// </summary>
        /// <param name="key">
        /// Column name e.g. payee
        /// </param>
        /// <param name="row">
        /// Current row which is being displayed
        /// </param>
        /// <param name="rect">
        /// Display rectangle in which the data is to be shown
        /// </param>
        /// <param name="dc">
        /// Graphics context needed to draw
        /// </param>
        protected virtual void DrawCell(string key, DataRow row, Rectangle rect, Graphics dc, Color foreColor)
        {
            // Key must name a column of the row's table; IndexOf returns -1 otherwise and the
            // indexer then throws.
            int count = row.Table.Columns.IndexOf(key);
            DataColumn field = row.Table.Columns[count];     // Required column
            Type fieldType = field.DataType;                // DataType of column

            string data = "";
            // Non-string values default to right alignment; types other than string, date and
            // decimal draw an empty cell.
            this.CellFormat.Alignment = StringAlignment.Far;
            if (fieldType == Type.GetType("System.String"))
            {
                this.CellFormat.Alignment = StringAlignment.Near;
                data = row[count] as string;
            }
            else if (fieldType == Type.GetType("System.DateTime"))
            {
                data = ((DateTime)row[count]).ToShortDateString();
            }
            else if (fieldType == Type.GetType("System.Decimal"))
            {
                data = ((Decimal)row[count]).ToString("F");
            }
            this.TextBrush.Color = foreColor;
            dc.DrawString(data, this.Host.Font, this.TextBrush, rect, this.CellFormat);
        }
        /// <summary>
        /// Paint grid
        /// </summary>
        /// <param name="e">Graphics status</param>
        protected virtual void PaintGrid(PaintEventArgs e) { e.Graphics.Clear(this.ReportList.Footer.BackColor); }

        /// <summary>
        /// Draw the current page of report
        /// </summary>
        /// <param name="e">
        /// Event generated for each page
        /// </param>
        protected virtual void PrintPage(PrintPageEventArgs e)
        {
            int y;
            Rectangle rectDraw = Rectangle.Empty;

            this.pageNumber++;              // Next page
            int top = 0;                    // Drawing parameters
            int line = 0;                   // In this page
            Rectangle pageData = e.MarginBounds;
            y = pageData.Top;
            Rectangle temporary = e.MarginBounds;
            // One and a half line heights are reserved for the column headers; e.g. a 1000 high
            // margin area with 20 high lines gives (1000 - 30) / 20 = 48 lines.
            int linesPerPage = (temporary.Height - (int)(this.PrintDocument.PrintHeight * 1.5)) / this.PrintDocument.PrintHeight; // Total lines per page, 1.5*line height for column headers
            this.TextBrush.Color = this.Host.ForeColor;
            y += this.PrintHeader(e.Graphics);      // Print report header at start of page
            // Only the ungrouped layout is printed here (index 0, or -1 for a report without
            // group-by entries); any other group index goes to PrintDetailPage.
            if (this.Host.Settings.GroupBy.GroupIndex <= 0)
            {
                y += this.PrintColumnHeaders(e, y);          // Print columns header
                // Loop until we reach the bottom of the page or end of table
                while (line < linesPerPage && printedRowCount < this.ReportList.Items.Count)
                {
                    // Get appropriate top and height and print a line
                    top = y + (line * this.PrintDocument.PrintHeight);
                    Rectangle temporary2 = e.MarginBounds;
                    rectDraw = new Rectangle(temporary2.Left, top, e.MarginBounds.Width, this.PrintDocument.PrintHeight);
                    DrawItemEventArgs args = new DrawItemEventArgs(e.Graphics, this.Host.Font, rectDraw, this.printedRowCount, DrawItemState.None);
                    try
                    {
                        this.DrawItem(args);     // Mimic draw event
                    }
                    catch
                    {
                        // A row that fails to draw is counted as printed so the next page starts
                        // after it instead of retrying it forever.
                        this.printedRowCount++;      // Skip and continue
                        break;
                    }
                    line++;             // Processed one line
                    this.printedRowCount++;
                }
                // Check if there is more to draw
                if (printedRowCount < this.ReportList.Items.Count)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    // Display totals to end
                    e.HasMorePages = false;
                    Rectangle temporary3 = e.MarginBounds;
                    // Footer note goes 40 below the top of the last printed line; if no row was
                    // printed on this page top is still 0.
                    rectDraw = new Rectangle(temporary3.Left, top + 40, e.MarginBounds.Width, this.PrintDocument.PrintHeight);
                    this.PrintFooterNote(e.Graphics, rectDraw);
                    this.IsPrinting = false;        // Printing finished
                }
            }
            else
            {
                this.PrintDetailPage(e);
            }
            // Page footer is printed on every page, grouped or not.
            this.PrintPageFooter(e.Graphics);           // Footer - printed page and date and time
        }
        /// <summary>
        /// Print grouped page
        /// </summary>
        /// <param name="e">Page status</param>
        /// <returns>Fillability</returns>
        protected virtual int PrintDetailPage(PrintPageEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// Display labels of all columns
        /// </summary>
        /// <param name="e">
        /// Drawing area
        /// </param>
        /// <param name="top">
        /// Top pointer
        /// </param>
        /// <returns>
        /// Actual line occupancy
        /// </returns>
        private int PrintColumnHeaders(PrintPageEventArgs e, int top)
        {
            RectangleF rect;
            // Get column names move through each column
            for (int nxt = 0; nxt < this.ReportList.Columns.Count; nxt++)
            {
                if (this.ReportList.Columns[nxt].Visible)
                {
                    rect = this.ReportList.CalculateColumnRect(nxt, e.MarginBounds);
                    rect.Y = top;                                   // Enforce position
                    rect.Height = this.PrintDocument.PrintHeight;              // Printing line height
                    this.CellFormat.Alignment = this.ReportList.Columns[nxt].Alignment;
                    e.Graphics.DrawString(this.ReportList.Columns[nxt].Text, this.Host.Font, this.TextBrush, rect, this.CellFormat);
                }
            }
            // Returned height matches the 1.5 lines subtracted when computing linesPerPage; change
            // both together.
            return (int)(this.PrintDocument.PrintHeight * 1.5);
        }

        /// <summary>
        /// Identify report
        /// </summary>
        /// <returns>
        /// Report title
        /// </returns>
        protected virtual string GetReportTitle()
        {
            return null;
        }
        /// <summary>
        /// Display summary for report
        /// </summary>
        /// <param name="dc">
        /// Current graphics engine for printing
        /// </param>
        /// <param name="rect">
        /// Table data range
        /// </param>
        protected virtual void PrintFooterNote(Graphics dc, Rectangle rect)
        {
        }

        /// <summary>
        /// Display report title
        /// </summary>
        /// <param name="dc">
        /// Graphics engine
        /// </param>
        /// <returns>
        /// Y coordinate to display criteria
        /// </returns>
        protected virtual int PrintHeader(Graphics dc)
        {
            Rectangle margins = this.PrintDocument.MarginBounds;
            // Report title
            SizeF textSize = dc.MeasureString(header, this.Host.Font);
            textSize.Height += (float)40;          // Extra space

            // Text bounding for header
            RectangleF area = new RectangleF(margins.Left, margins.Top - textSize.Height, margins.Width, textSize.Height);
            this.CellFormat.Alignment = StringAlignment.Center;      // Center-align
            dc.DrawString(header, this.Host.Font, this.TextBrush, area, this.CellFormat);
            // Returning 0 leaves the rows starting at the margin top, because the title was drawn
            // above it.
            return 0;                           // Start from top
        }

        /// <summary>
        /// Display miscellaneous footer - Page no, date and time
        /// </summary>
        /// <param name="dc">
        /// Graphics engine
        /// </param>
        protected virtual void PrintPageFooter(Graphics dc)
        {
            // Generation time..footer
            this.CellFormat.Alignment = StringAlignment.Near;
            dc.DrawString(DateTime.Now.ToString(), this.Host.Font, this.TextBrush, footerBounds, this.CellFormat);
            // Page count..footer
            this.CellFormat.Alignment = StringAlignment.Far;
            // Shows "current/total", e.g. "2/5".
            string footer = String.Format("{0}/{1}", pageNumber, this.PrintDocument.TotalPages());
            dc.DrawString(footer, this.Host.Font, this.TextBrush, footerBounds, this.CellFormat);
        }
        #endregion
    }
}
