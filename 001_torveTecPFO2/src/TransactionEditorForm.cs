/*
 * Lists the price records of one investment, newest first, and lets the user edit or delete them.
 * InitList filters data.Iprices by INV_ID and puts a CategoryBase holding only each record's Id
 * into lbItems. The paint, edit and delete handlers each look the row up again through FindById,
 * so drawing always shows the table's current values. Edits go through a modal
 * TransactionEditDialog and are committed with EndEdit. Deletes first ask for confirmation through
 * mainForm and then remove both the data row and the list item. The brushes and the string format
 * are created on first use and reused across paints.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    public partial class TransactionEditorForm : Form
    {
        #region members

        /// <summary>
        /// Prices get thousands separators, two to six decimal places. For example, 1234.5 shows as
        /// "1,234.50" and 0.1234567 as "0.123457".
        /// </summary>
        private const string footer = "#,0.00####";
        private CategorySelection data;
        private int iid;
        private FinanceForm mainForm;
        private System.Drawing.StringFormat format;
        private System.Drawing.SolidBrush brush;
        private System.Drawing.SolidBrush backbrush;
        private IContainer components;
        private App.Drawing.ColumnHeaderButton colDate;
        private App.Drawing.ColumnHeaderButton colPrice;
        private Panel flpboxButton;
        private Panel pnlEdit;
        private Button btnDelete;
        private Button btnModify;
        private Button btnClose;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem mnuModify;
        private ToolStripMenuItem mnuDelete;

        #endregion


        #region constructors

        /// <summary>
        /// The data argument is passed by ref but only copied into a field. If the caller later
        /// reassigns its variable, this form does not see the change.
        /// </summary>
        public TransactionEditorForm(ref CategorySelection data, int iid, FinanceForm mainForm)
        {
            this.InitializeComponent();
            this.data = data;
            this.iid = iid;
            this.mainForm = mainForm;
            this.lbItems.ColumnItemPaint += new App.Drawing.PaintItemHandler(this.ListItemTransPrice_DrawItem);
            this.lbItems.ListItemSelected += new App.Drawing.RowChangeHandler(this.ListItemActivated);
            this.lbItems.SelectionChanged += new EventHandler(this.SelectedIndexChanged);
            this.btnModify.Click += new EventHandler(this.ModifyQuote);
            this.btnDelete.Click += new EventHandler(btnDelete_Click);
            this.InitList();    
        }

        #endregion


        #region properties

        /// <summary>
        /// The setter acts only on null: it disposes the current brush and clears the field, so the
        /// getter rebuilds it from lbItems.ForeColor. A non-null value is ignored.
        /// </summary>
        private System.Drawing.SolidBrush ItemBrush
        {
            get
            {
                if (this.brush == null)
                {
                    this.brush = new System.Drawing.SolidBrush(this.lbItems.ForeColor);
                }
                return this.brush;
            }
            set
            {
                if (value == null && this.brush != null)
                {
                    this.brush.Dispose();
                    this.brush = value;
                }
            }
        }

        /// <summary>
        /// Black is only the initial colour, because the paint handler overwrites Color before
        /// every fill.
        /// </summary>
        private System.Drawing.SolidBrush BackBrush
        {
            get
            {
                if (this.backbrush == null)
                {
                    this.backbrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                }
                return this.backbrush;
            }
            set
            {
                if (value == null && this.backbrush != null)
                {
                    this.backbrush.Dispose();
                    this.backbrush = value;
                }
            }
        }

        /// <summary>
        /// Both columns use this format: right-aligned, vertically centred, kept on one line and
        /// ending in an ellipsis when clipped.
        /// </summary>
        private System.Drawing.StringFormat ItemFormat
        {
            get
            {
                if (this.format == null)
                {
                    this.format = new System.Drawing.StringFormat();
                    this.format.LineAlignment = System.Drawing.StringAlignment.Center;
                    this.format.Alignment = System.Drawing.StringAlignment.Far;
                    this.format.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                    this.format.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                }
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }

        #endregion


        #region eventhandlers

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both buttons follow whether anything is selected, so ModifyQuote reached through the
            // button always has a SelectedIndices[0].
            this.btnModify.Enabled = this.btnDelete.Enabled = lbItems.SelectedIndices.Count > 0;
        }

        private void ListItemActivated(object sender, App.Drawing.IndexEventArgs e)
        {
            // This guard is needed because ModifyQuote reads SelectedIndices[0] without checking.
            if (this.lbItems.SelectedIndices.Count != 0)
            {
                this.ModifyQuote(null, null);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string msg = string.Format("{0}\\n", Localizer.Bold(Localizer.Italic("Delete Quote")));
            if (this.mainForm.AskConfirmation(msg, "") == DialogResult.OK)
            {
                // Sorting and then walking backwards removes higher indices first, so RemoveAt
                // never shifts an index still to be processed. For example, a selection {5, 2} is
                // sorted to {2, 5}, then 5 is removed, then 2.
                this.lbItems.SelectedIndices.Sort();
                for (int offset = this.lbItems.SelectedIndices.Count - 1; offset >= 0; offset--)
                {
                    int index = (int)this.lbItems.SelectedIndices[offset];
                    CategoryBase item = this.lbItems.Items[index] as CategoryBase;
                    CategorySelection.TransactionRecord row = this.data.Iprices.FindById(item.Id);
                    // This marks the record deleted in the data table. The list item is removed
                    // separately so the list and the table stay in step.
                    row.Delete();
                    this.lbItems.Items.RemoveAt(index);
                }
                this.lbItems.Refresh();
            }
        }

        private void ModifyQuote(object sender, EventArgs e)
        {
            TransactionEditDialog f = new TransactionEditDialog();
            // Only the first selected item is edited, even when several are selected.
            CategoryBase item = this.lbItems.Items[(int)this.lbItems.SelectedIndices[0]] as CategoryBase;
            CategorySelection.TransactionRecord row = this.data.Iprices.FindById(item.Id);

            f.Amount = row.Price;
            f.TradeDate = row.TrDate;
            // The dialog opens at pnlEdit's position, converted to screen coordinates through
            // flpboxButton.
            f.Location = this.flpboxButton.PointToScreen(this.pnlEdit.Location);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                row.Price = f.Amount;
                row.TrDate = f.TradeDate;
                // EndEdit commits the new price and date to the row. Refresh repaints the list,
                // and the paint handler reads the updated values by Id.
                row.EndEdit();
                this.lbItems.Refresh();
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            this.ModifyQuote(null, null);
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            this.btnDelete_Click(null, null);
        }

        private void ListItemTransPrice_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index == -1)
            {
                return;
            }
            CategoryBase item = this.lbItems.Items[e.Index] as CategoryBase;
            CategorySelection.TransactionRecord row = this.data.Iprices.FindById(item.Id);
            System.Drawing.Rectangle boundsrect = e.Bounds;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                this.BackBrush.Color = this.lbItems.ListSelectedRowColor;
                this.ItemBrush.Color = this.lbItems.ForeColor;
            }
            else
            {
                // Unselected rows alternate colours: indices 0, 2, 4 use the even colour and 1, 3,
                // 5 the odd one.
                this.BackBrush.Color = (e.Index % 2 == 0) ? this.lbItems.ListEvenRowColor : this.lbItems.ListOddRowColor;
                this.ItemBrush.Color = this.lbItems.ForeColor;
            }
            e.Graphics.FillRectangle(this.BackBrush, boundsrect);
            // Column 0 shows the trade date and column 1 the price, each drawn in the rectangle
            // CalculateColumnRect gives for that column.
            boundsrect = this.lbItems.CalculateColumnRect(0, e.Bounds);
            e.Graphics.DrawString(row.TrDate.ToShortDateString(), this.lbItems.Font, this.ItemBrush, boundsrect, this.ItemFormat);
            boundsrect = this.lbItems.CalculateColumnRect(1, e.Bounds);
            e.Graphics.DrawString(row.Price.ToString(footer), this.lbItems.Font, this.ItemBrush, boundsrect, this.ItemFormat);
        }

        #endregion


        #region methods

        private void InitList()
        {
            this.lbItems.Items.Clear();
            // iid is an int, so the filter reads, for example, "INV_ID = 42". Sorting by TRDATE
            // DESC puts the newest record first. CurrentRows leaves out deleted rows, so records
            // removed earlier do not come back when the list reloads.
            string filtersql = string.Format("INV_ID = {0}", this.iid);
            DataView datatable = new DataView(this.data.Iprices, filtersql, "TRDATE DESC", DataViewRowState.CurrentRows);
            foreach (DataRowView item in datatable)
            {
                CategorySelection.TransactionRecord row = item.Row as CategorySelection.TransactionRecord;
                this.lbItems.Items.Add(new CategoryBase(row.Id));
            }
            this.lbItems.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
