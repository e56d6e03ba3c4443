/*
 * Edits one register entry and its split lines in a dialog built on OptionsFormBase. On load, the
 * splits whose TR_ID matches TransactionId are read from the ledger's TransSplit table into Split
 * objects held in Splits. After that, adds, edits, clear toggles and removals change only that
 * in-memory list. After each change CheckNew recounts the split total and the number of cleared
 * lines, and reading Total then decides whether OK is enabled. The split list draws its rows and
 * its total through the painting handlers, and a tooltip shows cell text too wide for its column.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.ComponentModel.Design;
using System.Drawing;
using App.Drawing;
using Ledger = torveTec.PFO2.CategorySelection;
using AmountBox = ShadowDialogs.NumericTextBox;
using ColumnDefinition = App.Drawing.ColumnHeaderButton;
using EntryDialog = torveTec.PFO2.SplitTransactionForm;
using EntryKind = torveTec.PFO2.FlowKind;
using CheckItemEventArgs = App.Drawing.PositionEventArgs;
using ActivationEventArgs = App.Drawing.IndexEventArgs;
using GridEventArgs = App.Drawing.TargetMouseEventArgs;
using TreeItem = App.Drawing.TreeNode;

namespace torveTec.PFO2
{
    public partial class RegisterForm : OptionsFormBase
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private Label label1;
        private ComboBox comboBox1;
        private Label label2;
        private Label label6;
        private DateTimePicker dateTimePicker1;
        private AmountBox message1;
        private Label label3;
        private Label label4;
        private TextBox CheckedIDTextBox;
        private Button btn_Status;
        private Label label5;
        private Label label7;
        private Label label8;
        private ColorComboBox cbo_PC;
        private CategoryPicker2 expenditure1;
        private ColumnDefinition arColumnHeader;
        private ColumnDefinition arColumnHeader2;
        private ColumnDefinition arColumnHeader3;
        private ColumnDefinition arColumnHeader4;
        private ContextMenuStrip ctxmnu_Transaction;
        private ToolStripMenuItem mnu_Add;
        private ToolStripMenuItem mnu_Edit;
        private ToolStripMenuItem mnu_CTog;
        private ListingControl splitList1;
        private ComboBox cbo_Type;
        private Label label9;
        private Button btn_Clear;
        private ToolTip toolTip;
        private Ledger m_dTables;
        /// <summary>
        /// Labels shown on btn_Status for ClearStatus values 0, 1 and 2; index 0 is a blank
        /// caption.
        /// </summary>
        private string[] m_sStatuses = new string[]{ "", "Cleared", "Reconciled" };
        /// <summary>
        /// Rows of TransSplit for this entry, built in OnLoad before CheckAll reads them.
        /// </summary>
        private System.Data.DataView m_dView;		
        #region Private Variables
        /// <summary>
        /// Backing field of TransactionId; it stays -1 until a caller sets it, and OnLoad filters
        /// the split rows by it.
        /// </summary>
        private int m_iExpenseBal = -1;
        #endregion
        /// <summary>
        /// Backing list of Splits, one Split per row of splitList1 in display order; row indices
        /// from the list are used directly as indices into it.
        /// </summary>
        private System.Collections.ArrayList m_aTransaction = new System.Collections.ArrayList();

        #region Form load and close
        /// <summary>
        /// Copies the split total into the entry amount and keeps the chosen kind: kind index 0
        /// gets a positive amount, any other kind a negative one. For example, Total 150 with kind
        /// 1 sets Amount to -150, which leaves the type box at 1 and shows 150 in the amount box.
        /// </summary>
        private void btn_UseSplitTotal_Click(object sender, System.EventArgs e)
        {
            this.Amount = (int)this.Kind == 0 ? this.Total : -this.Total;
            // Reading Total recomputes OK and btn_Clear against the new amount; assigning it back
            // leaves the total unchanged. Here the total of 150 now equals the amount of 150, so
            // OK turns on and btn_Clear hides.
            this.Total = this.Total;
        }
        /// <summary>
        /// A header-column click on the list toggles the cleared mark of the selected split.
        /// </summary>
        private void p1_OnSubCategoryClick(object sender, CheckItemEventArgs e)
        {
            CheckSelected();
        }
        /// <summary>
        /// A selection event with a real row (index not -1) opens the edit dialog for that row.
        /// </summary>
        private void p1_Paint2(object sender, ActivationEventArgs e)
        {
            if (e.Index != -1)
                MenuItem2_Click(null, null);
        }
        /// <summary>
        /// Rebuilds Splits from the filtered view and drops any in-memory changes. A null category
        /// becomes -2, which GetHierarchy shows as blank.
        /// </summary>
        private void CheckAll()
        {
            this.m_fSplitTotal = 0;
            this.Splits.Clear();
            foreach (DataRowView row in m_dView)
            {
                CategorySelection.TransSplitRow dr = row.Row as CategorySelection.TransSplitRow;
                Split objSplitTransaction = new Split(dr.Id, dr.Note, dr.IsCategoryNull() ? -2 : dr.Category, dr.Amount);
                this.Splits.Add(objSplitTransaction);
                // The total sums absolute amounts, so splits of 40 and -15 give 55.
                m_fSplitTotal += Math.Abs(dr.Amount);
            }
			// Reassigning Total runs its getter, which updates OK and btn_Clear for the new total.
			this.Total = this.Total;
			((Control)this.splitList1).Refresh();
        }
        /// <summary>
        /// Recounts after any change: SortOrder becomes the number of cleared splits, and the split
        /// total becomes the absolute sum of the uncleared ones. For example, splits of 40
        /// (cleared), -15 and 10 give SortOrder 1 and a total of 25.
        /// </summary>
        private void CheckNew()
        {
            this.m_fSplitTotal = this.SortOrder = 0;
            foreach (Split transaction in this.m_aTransaction)
            {
                // Cleared splits are counted rather than summed, so they drop out of the balance
                // check in Total.
                if (transaction.Cleared)
                    SortOrder++;
                else
                    this.m_fSplitTotal += (decimal)Math.Abs(transaction.Amount);
            }
            this.Total = this.Total;
            splitList1.List.Refresh();
        }
        /// <summary>
        /// Needs a selected row, because it reads SelectedIndices[0]. The same index addresses
        /// Splits and the check box in column 0 of the list.
        /// </summary>
        private void CheckSelected()
        {
            int iItemSelected = (int)this.splitList1.SelectedIndices[0];
            CategoryBase sheader = splitList1.Items[iItemSelected] as CategoryBase;
            Split transaction = this.Splits[iItemSelected] as Split;
            System.Windows.Forms.CheckBox chk = (CheckBox)this.splitList1.GetControl(0, iItemSelected);
            // The flag is flipped first and the box is set from it, so the split and its check box
            // agree before CheckNew recounts.
            transaction.Cleared = !transaction.Cleared;
            chk.Checked = transaction.Cleared;
            CheckNew();
        }
        /// <summary>
        /// Runs before the context menu shows. Edit and the cleared toggle appear only when a row
        /// is selected, and the toggle's check mark mirrors that split's Cleared flag.
        /// </summary>
        private void p1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnu_Edit.Visible = 
                mnu_CTog.Visible = this.splitList1.SelectedIndices.Count > 0;
            if (this.splitList1.SelectedIndices.Count > 0)
            {
                Split transaction = this.Splits[(int)this.splitList1.SelectedIndices[0]] as Split;
                mnu_CTog.Checked = transaction.Cleared;			
            }
        }
        #endregion
        #region GC and Event handlers
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Adds a split. The dialog starts with category -2 (none). On OK the new Split gets LineId
        /// -1, the mark btn_Clear_Click uses to remove a line outright instead of clearing it.
        /// </summary>
        private void MenuItem1_Click(object sender, System.EventArgs e)
        {
            EntryDialog transactionSplit = new EntryDialog(ref m_dTables);
            transactionSplit.CategoryId = -2;
            if (transactionSplit.ShowDialog() == DialogResult.OK)
            {
                Split objTransaction = new Split (-1,transactionSplit.Description,transactionSplit.CategoryId, transactionSplit.Amount);
                this.Splits.Add(objTransaction);
                SelectSplit(-1);
                CheckNew();
            }
			((Control)splitList1).Refresh();
        }
        /// <summary>
        /// Edits the selected split in place and needs a selected row. The dialog is preloaded from
        /// the split, the Split object changes only on OK, and CheckNew then recounts.
        /// </summary>
        private void MenuItem2_Click(object sender, System.EventArgs e)
        {
            EntryDialog TransactionSplit = new EntryDialog( ref m_dTables );
            Split objTransaction = 
                this.Splits[(int) splitList1.SelectedIndices[0]] as Split;
            TransactionSplit.Description = objTransaction.Memo;
            TransactionSplit.CategoryId = objTransaction.AccountId;
            TransactionSplit.Amount = objTransaction.Amount;
            if (TransactionSplit.ShowDialog() == DialogResult.OK)
            {
                objTransaction.Memo = TransactionSplit.Description;
                objTransaction.AccountId = TransactionSplit.CategoryId;
                objTransaction.Amount = TransactionSplit.Amount;
                CheckNew();
            }
            ((Control)splitList1).Refresh();
        }
        private void btnCTog_Click(object sender, System.EventArgs e)
        {
            CheckSelected();
        }
        /// <summary>
        /// Cycles ClearStatus through 0, 1, 2 and back to 0, and shows the matching label. For
        /// example, at 2 the next click gives 0 and a blank caption.
        /// </summary>
        private void btn_Status_Click(object sender, System.EventArgs e)
        {
            m_iType = (byte)((m_iType != 2) ?m_iType + 1: 0);
            btn_Status.Text = m_sStatuses[m_iType];
        }
        /// <summary>
        /// Wired to btnReset in the constructor. It walks backwards so RemoveAt does not shift rows
        /// still to be visited. Afterwards every remaining split is cleared, so SortOrder equals
        /// Count and Total enables OK.
        /// </summary>
        private void btn_Clear_Click(object sender, System.EventArgs e)
        {
            // A saved line is marked cleared, so saving deletes it as the Cleared item does.
            for (int i = this.Splits.Count - 1; i >= 0; i--)
                if (((Split)this.Splits[i]).LineId == -1)
                    this.Splits.RemoveAt(i);
                else
                    ((Split)this.Splits[i]).Cleared = true;
            SelectSplit(-1);
            CheckNew();
        }
        /// <summary>
        /// Keeps 50 pixels plus a caption height below the split list when the list footer resizes.
        /// </summary>
        private void SplitList1_Resize(object sender, System.EventArgs e)
        {
            this.Height = splitList1.Bottom + 50 + SystemInformation.CaptionHeight;
        }
        /// <summary>
        /// Applies the same height rule when the list's inner area resizes.
        /// </summary>
        private void p1_Resize(object sender,  System.EventArgs e)
        {
            this.Height = splitList1.Bottom + 50 + SystemInformation.CaptionHeight;
        }
        /// <summary>
        /// Wired to HeaderColumnEvent. A null column or a Delta of -1 hides the tooltip; otherwise
        /// Delta is passed on as the row index whose cell in that column may need a tooltip.
        /// </summary>
        void ArColumnHeader4_OnColumnClick(object sender, GridEventArgs e)
        {
            if (e.Target == null || e.Delta == -1)
            {
                toolTip.Hide(this);
                return;
            }
            splitList1_Scroll(e.Target, e.Delta);
        }
        #endregion
        #region Form/control display events, Vars, Props, Constructor

        /// <summary>
        /// The list read by every handler and painter here; the setter replaces it without
        /// recounting.
        /// </summary>
        internal System.Collections.ArrayList Splits
        {
            get { return m_aTransaction; }
            set { m_aTransaction = value; }
        }
        /// <summary>
        /// Reading the total also sets OK and btn_Clear, so both the footer paint and the
        /// self-assignment in the handlers keep them current. The setter only stores the value.
        /// </summary>
        private decimal Total
        {
            get
            {
                // OK is enabled only when the split total equals the absolute amount, or when
                // every split is cleared. With no splits it is a plain entry, and OK is on.
                OkButton.Enabled = this.Splits.Count == 0 || m_fSplitTotal == Math.Abs(this.Amount) || this.SortOrder == this.Splits.Count;
                // btn_Clear shows exactly when OK is disabled; through the constructor's wiring it
                // copies the split total into the amount.
                btn_Clear.Visible = !OkButton.Enabled;
                return m_fSplitTotal;
            }
            set { m_fSplitTotal = value; }
        }
        /// <summary>
        /// Number of cleared splits as counted by CheckNew; Total compares it with Splits.Count.
        /// </summary>
        public int SortOrder
        {
            get { return m_iSelectedRec; }
            set { m_iSelectedRec = value; }
        }
        /// <summary>
        /// Must be set before the form loads, since OnLoad builds the split filter from it.
        /// </summary>
        internal int TransactionId
        {
            get { return m_iExpenseBal; }
            set { m_iExpenseBal = value; }
        }
        internal DateTime EntryDate
        {
            get { return dateTimePicker1.Value; }
            set { dateTimePicker1.Value = value; }
        }
        internal string AccountName
        {
            get { return comboBox1.Text; }
            set { comboBox1.Text = value; }
        }
        internal string Description
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }
        internal string Number
        {
            get { return CheckedIDTextBox.Text; }
            set { CheckedIDTextBox.Text = value; }
        }
        /// <summary>
        /// Keeps magnitude and sign apart: the setter puts the sign in cbo_Type and the magnitude
        /// in the amount box, and the getter returns the box value.
        /// </summary>
        internal decimal Amount
        {
            get { return message1.Value; }
            set
            {
                // A negative value selects type index 1, anything else index 0; for example,
                // -25.50 selects index 1 and shows 25.50.
                cbo_Type.SelectedIndex = value < 0 ? 1 : 0;
                message1.Value = Math.Abs(value);
            }
        }
        /// <summary>
        /// Read-only; the type box's selected index cast to EntryKind.
        /// </summary>
        internal EntryKind Kind
        {
            get { return (EntryKind)cbo_Type.SelectedIndex; }
        }
        internal int CategoryId
        {
            get { return expenditure1.CatID; }
            set { expenditure1.CatID = value; }
        }
        /// <summary>
        /// A combo box with no selection (-1) reads as 0, the blank colour entry.
        /// </summary>
        internal int ColorIndex
        {
            get { return Math.Max(0, cbo_PC.SelectedIndex); }
            set { cbo_PC.SelectedIndex = value; }
        }
        /// <summary>
        /// Index into m_sStatuses for btn_Status. OnLoad and btn_Status_Click read the label with
        /// it, so it must stay within 0 to 2.
        /// </summary>
        internal byte ClearStatus
        {
            get { return m_iType; }
            set { m_iType = value; }
        }

        /// <summary>
        /// Fills the colour list with index 0 blank, starts the type box at index 1 and the amount
        /// at zero, and binds the category picker to the same ledger. It then wires the list
        /// events; note that btnReset runs btn_Clear_Click and btn_Clear runs
        /// btn_UseSplitTotal_Click.
        /// </summary>
        public RegisterForm(FinanceForm owner, ref Ledger tables)
        {
            InitializeComponent();
            m_dTables = tables;
            cbo_PC.Items.AddRange(new object[] { "", "Red", "Green", "Blue", "Yellow" });
            cbo_PC.SelectedIndex = 0;
            cbo_Type.SelectedIndex = 1;
            message1.Value = 0m;
            expenditure1.BindLedger(ref tables);
            btn_Status.Click += new EventHandler(btn_Status_Click);
            FormClosing += new FormClosingEventHandler(p1_FormClosing);
            btnReset.Click += new EventHandler(btn_Clear_Click);
            btn_Clear.Click += new EventHandler(btn_UseSplitTotal_Click);
            splitList1.ColumnItemPaint += new PaintItemHandler(splitList1_DrawItem);
            splitList1.HeaderColumnClick += new HeaderEventHandler(p1_OnSubCategoryClick);
            splitList1.HeaderColumnEvent += new RowEventHandler(ArColumnHeader4_OnColumnClick);
            splitList1.CustomPaint += new PaintEventHandler(splitList1_Paint);
            splitList1.ListItemSelected += new RowChangeHandler(p1_Paint2);
            splitList1.List.Resize += new EventHandler(p1_Resize);
            splitList1.Footer.Resize += new EventHandler(SplitList1_Resize);
        }

        /// <summary>
        /// An OK close is cancelled while the amount box reports invalid input; any other dialog
        /// result closes without this check.
        /// </summary>
        private void p1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
                e.Cancel = !message1.IsValid();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!this.DesignMode)
            {
                // Outside the designer, the form height is list top plus header, list and footer
                // heights, plus 50 pixels and a caption height.
                this.Height = splitList1.Top + splitList1.HeaderHeight
                    + splitList1.List.Height
                    + splitList1.Footer.Height
                    + 50 + SystemInformation.CaptionHeight;
            }
            btn_Status.Text = m_sStatuses[m_iType];
            // Selects this entry's splits whose RECUR_ID is null or -1. For example, TransactionId
            // 42 gives "TR_ID = 42 AND Isnull(RECUR_ID,-1) = -1".
            string m_sFilter = string.Format("TR_ID = {0} AND Isnull(RECUR_ID,-1) = -1",TransactionId);
            m_dView = new System.Data.DataView(
                m_dTables.TransSplit,
                m_sFilter, "",
                System.Data.DataViewRowState.CurrentRows);
            // CheckAll reads m_dView, so the view has to be built first.
            this.CheckAll(); 
            this.SelectSplit(-1);
        }
        /// <summary>
        /// Alt+S moves focus to the split list and consumes the key; other keys go to the base
        /// handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (((keyData & Keys.Alt) == Keys.Alt) && ((keyData & Keys.S) == Keys.S))
            {
                splitList1.Select();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Private Variables
        /// <summary>
        /// Absolute sum of all amounts after CheckAll, or of uncleared amounts after CheckNew;
        /// backs Total.
        /// </summary>
        private decimal m_fSplitTotal = new decimal();
        /// <summary>
        /// Backing field of SortOrder, the cleared-split count.
        /// </summary>
        private int m_iSelectedRec = 0;
        /// <summary>
        /// Backing field of ClearStatus.
        /// </summary>
        private byte m_iType = 0;

        /// <summary>
        /// Will show the tooltip if string width is greater than ColumnHeader width.
        /// </summary>
        /// <param name="colHeader">Object reference of the column to check.</param>
        /// <param name="index">Index of ListView Item.</param>
        private void splitList1_Scroll(ColumnDefinition colHeader, int index)
        {
            // If null or empty string, return. No use processing.
            string s = colHeader.Text;
            if (s == null || s.Length == 0)
                return;
            // For initialization of variables at runtime, if any...
            string sText = "";
            SizeF stringSize;
            int col_width = colHeader.Width;
            // Brings the row into view before its cell bounds are taken for the tooltip position.
            splitList1.ScrollToItem(index, false);
            Split objTransaction = 
                this.Splits[index] as Split;
            // Column 1 gives the memo, column 2 the category path, and column 3 the amount, with
            // non-positive values shown as 0.00. Any other column gets no tooltip.
            switch (colHeader.Index)
            {
                case 1:
                    sText = objTransaction.Memo;
                    break;
                case 2:
                    sText = GetHierarchy(objTransaction);
                    break;
                case 3:
                    sText = (objTransaction.Amount <= 0) ?
                        "0.00" : objTransaction.Amount.ToString("F");
                    break;
                default:
                    return;
            }
            // The Graphics object made from the list handle is disposed in finally, even if
            // measuring throws.
            Graphics gs = Graphics.FromHwnd(this.splitList1.List.Handle);
            try
            {
                stringSize =
                    gs.MeasureString(sText, this.splitList1.List.Font);
            }
            finally
            {
                if (gs != null) ((IDisposable)gs).Dispose();
            }
            // Text counts as too wide when its width plus 2 exceeds the column width. For example,
            // text 119 wide in a 120-pixel column shows the tip at the cell's corner for 1500 ms;
            // narrower text hides any shown tip.
            if (stringSize.Width + 2 > col_width)
            {
                Rectangle rectWindow = splitList1.CalculateColumnRect(
                    splitList1.Columns.IndexOf(colHeader),
                    splitList1.List.GetItemBounds(index)
                    );
                toolTip.Show(
                    sText,
                    (IWin32Window)splitList1.List,
                    rectWindow.X,
                    rectWindow.Y,
                    1500);              
            }
            else
                toolTip.Hide(this);

        }

        /// <summary>
        /// Turns a split's AccountId into display text. -2 gives blank and -1 gives
        /// "&lt;Split&gt;". Other ids give "Parent:Name" when the category's parent row exists,
        /// just "Name" when it does not, and blank when the category row itself is not found. Only
        /// one parent level is shown, so Fuel under Car reads "Car:Fuel".
        /// </summary>
        private string GetHierarchy(Split transaction)
        {
            string str = "";
            if (transaction.AccountId == -2) str = "";
            else if (transaction.AccountId == -1) str = "<Split>";
            else
            {
                // FindById gives null for an unknown id, which leaves the text blank.
                CategorySelection.AccountRow drCat = this.m_dTables.Category.FindById(transaction.AccountId);
                if (drCat != null)
                {
                    CategorySelection.AccountRow drTop = this.m_dTables.Category.FindById(drCat.ParentId);
                    str = string.Format("{0}{1}{2}", (drTop != null ? drTop.Name : ""),
                        (drTop != null ? ":" : ""), drCat.Name);		
                }	
            }
            return str;
        }
        #endregion
        #endregion
        #region Painting
        /// <summary>
        /// Shared string format, created on first use: vertically centred, single line, with an
        /// ellipsis when text is too long. DrawItem and Paint both change its Alignment, so each
        /// sets it before drawing.
        /// </summary>
        private StringFormat m_sfDrawColumnHeaders;
        private StringFormat sfDrawColumnHeaders
        {
            get
            {
                if (m_sfDrawColumnHeaders == null)
                {
                    m_sfDrawColumnHeaders = new StringFormat();
                    m_sfDrawColumnHeaders.LineAlignment = StringAlignment.Center;
                    m_sfDrawColumnHeaders.Alignment = StringAlignment.Near;
                    m_sfDrawColumnHeaders.FormatFlags = StringFormatFlags.NoWrap;
                    m_sfDrawColumnHeaders.Trimming = StringTrimming.EllipsisCharacter;
                }
                return m_sfDrawColumnHeaders;
            }
            set
            {
                m_sfDrawColumnHeaders = value;
            }
        }

        /// <summary>
        /// Row background brush, created from ListHeaderColor on first use; DrawItem resets its
        /// colour for every row.
        /// </summary>
        private SolidBrush m_sbHeaderBack;
        private SolidBrush sbHeaderBack
        {
            get
            {
                if (m_sbHeaderBack == null)
                {
                    m_sbHeaderBack = new SolidBrush(this.splitList1.ListHeaderColor);
                }
                return m_sbHeaderBack;
            }
            set
            {
                m_sbHeaderBack = value;
            }
        }		
        /// <summary>
        /// Text brush built from the list's ForeColor; its colour is reset before each use.
        /// </summary>
        private SolidBrush m_sbItemText;
        private SolidBrush sbItemText
        {
            get
            {
                if (m_sbItemText == null)
                {
                    m_sbItemText = new SolidBrush(this.splitList1.ForeColor);
                }
                return m_sbItemText;
            }
            set
            {
                m_sbItemText = value;
            }
        }

        /// <summary>
        /// Draws one split row. It fills the background by selection state, draws the memo in
        /// column 1 and the category path in column 2 left-aligned, and draws the amount in column
        /// 3 right-aligned. Column 0 is not drawn here, and index -1 is skipped.
        /// </summary>
        private void splitList1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            Split objTransaction =
                this.Splits[e.Index] as Split;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                sbHeaderBack.Color = splitList1.ListSelectedRowColor;
                sbItemText.Color = splitList1.ForeColor;
            }
            else
            {
                sbHeaderBack.Color = splitList1.ListHeaderColor;
                sbItemText.Color = splitList1.ForeColor;
            }
            e.Graphics.FillRectangle(sbHeaderBack, e.Bounds);
            sfDrawColumnHeaders.Alignment = StringAlignment.Near;
            Rectangle rectItemSpace;
            rectItemSpace = splitList1.CalculateColumnRect(
                1,
                e.Bounds);
            e.Graphics.DrawString(objTransaction.Memo,
                Font,
                sbItemText,
                rectItemSpace,
                sfDrawColumnHeaders);
            rectItemSpace = splitList1.CalculateColumnRect(
                2,
                e.Bounds);
            e.Graphics.DrawString(
                GetHierarchy(objTransaction),
                Font,
                sbItemText,
                rectItemSpace,
                sfDrawColumnHeaders);
            sfDrawColumnHeaders.Alignment = StringAlignment.Far;
            rectItemSpace = splitList1.CalculateColumnRect(
                3,
                e.Bounds);
            // Narrows the amount cell by two pixels, so right-aligned digits stop short of its
            // right edge.
            rectItemSpace.Width-=2;
            e.Graphics.DrawString(
                objTransaction.Amount.ToString("F"),
                Font,
                sbItemText,
                rectItemSpace,
                sfDrawColumnHeaders);
        }
        /// <summary>
        /// Clears the painted area with the list colour, draws a top line, and writes Total
        /// right-aligned in the column 3 slot of the footer rectangle. Reading Total here also
        /// refreshes OK and btn_Clear.
        /// </summary>
        private void splitList1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(splitList1.List.BackColor);
            e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, splitList1.List.Width, 0);
            Rectangle rect;
            rect = splitList1.CalculateColumnRect(3, this.splitList1.Footer.ClientRectangle);
            // Adds the list's horizontal scroll offset, which is zero or negative, so the total
            // stays under the amount column when the list scrolls.
            rect.X += splitList1.List.AutoScrollPosition.X;
            sfDrawColumnHeaders.Alignment = StringAlignment.Far;
            sbItemText.Color = splitList1.ForeColor;
            e.Graphics.DrawString(
                this.Total.ToString("F"), 
                Font, 
                sbItemText, 
                rect, 
                sfDrawColumnHeaders);	
        }
        #endregion
    }
    /// <summary>
    /// One split line. LineId -1 marks a line added in the dialog and not yet in the table;
    /// AccountId -2 means no category and -1 means "&lt;Split&gt;". The constructor does not set
    /// Cleared, so every new Split starts uncleared.
    /// </summary>
    class Split
    {
        private bool m_bCheck;
        private string m_sMemo;
        private int m_iID;
        private int m_iCategoryID;
        private decimal m_fAmount;
        public int LineId { get { return m_iID; } set { m_iID = value; } }
        public string Memo{ get { return m_sMemo; } set { m_sMemo = value; } }
        public int AccountId{ get { return m_iCategoryID; } set { m_iCategoryID = value; } }
        public decimal Amount { get { return m_fAmount; } set { m_fAmount = value; } }
        public bool Cleared { get { return m_bCheck; } set { m_bCheck = value; } }
        internal Split(int id, string memo, int cat_id, decimal amount)
        {
            m_iID = id;
            m_sMemo = memo;
            m_iCategoryID = cat_id;
            m_fAmount = amount;
        }		
    }
    public partial class CategoryTreeView : System.Windows.Forms.UserControl
    {
        /// <summary> 
        ///Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ColumnDefinition arColumnHeader3;
        private System.Windows.Forms.ImageList ilSmallImageList;
        private Ledger m_dTables;
        private DataView m_dView;
		/// <summary>
		/// Stored and returned by ShowInactive; no other code here reads it.
		/// </summary>
		private bool m_bShowExtraColumn = false;
        private SolidBrush m_sbText;
        private SolidBrush m_sbBack;
        private StringFormat m_sfText;
 
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


		#region [ Vars, Props ]
		/// <summary>
		/// Gives callers direct access to listBox1.
		/// </summary>
		internal  TreeListView arListBox
		{
			get{ return listBox1;}
		}
		public bool ShowInactive
		{
			get
			{
				return m_bShowExtraColumn;
			}
			set
			{
				m_bShowExtraColumn = value;
			}
		}
		internal System.Windows.Forms.ImageList SmallImageList
		{
			get
			{
				return this.ilSmallImageList;
			}
		}
		#endregion
		#region [ Paint events and handlers ]

		/// <summary>
		/// Redraws the list when its border colour changes.
		/// </summary>
		private void listBox1_BorderColorChanged(object sender, System.EventArgs e)
		{
			this.listBox1.Refresh();
		}

		/// <summary>
		/// Redraws the list when its visibility changes.
		/// </summary>
		private void listBox1_VisibleChanged(object sender, System.EventArgs e)
		{
			this.listBox1.Refresh();
		}


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
		#endregion
        #region "Category hierarchy"
        /// <summary>
        /// Passes straight through to BindLedger.
        /// </summary>
        internal void LoadLedger(ref Ledger ledger)
        {
            this.BindLedger(ref ledger);
        }

        /// <summary>
        /// Depth-first search below parent for an item whose Tag is an AccountRow with the given
        /// Id. Items with any other Tag are skipped along with their children. Returns the first
        /// match found, or null.
        /// </summary>
        private TreeItem FindItem(TreeItem parent, int id)
        {
            TreeItem found = null;
            foreach (TreeItem item in parent.Childs)
            {
                if (item.Tag is CategorySelection.AccountRow)
                {
                    CategorySelection.AccountRow row = item.Tag as CategorySelection.AccountRow;
                    if (row.Id == id)
                        return item;
                    if (item.HasChildren())
                        found = FindItem(item, id);
                    if (found != null)
                        return found;
                }
            }
            return found;
        }

        /// <summary>
        /// Can be called again. It disposes any previous view before building one over all current
        /// rows of the ledger's Category table, sorted by PARENT_ID, NAME, ID, and then reloads
        /// through LoadData.
        /// </summary>
        internal void BindLedger(ref Ledger ledger)
        {
            m_dTables = ledger;
            if (m_dView != null)
                m_dView.Dispose();
            m_dView = new DataView(m_dTables.Category, "", "PARENT_ID, NAME, ID",
                DataViewRowState.CurrentRows);
            LoadData();
        }
        #endregion
        #region Painting
        /// <summary>
        /// Lazily built format: left-aligned, vertically centred, no wrapping. The setter only
        /// accepts null, which disposes the current object so the next read creates a new one; a
        /// non-null value is ignored.
        /// </summary>
        private StringFormat sfText
        {
            get
            {
                if (m_sfText == null)
                {
                    m_sfText = new StringFormat();
                    m_sfText.LineAlignment = StringAlignment.Center;
                    m_sfText.Alignment = StringAlignment.Near;
                    m_sfText.FormatFlags = StringFormatFlags.NoWrap;
                }
                return m_sfText;
            }
            set
            {
                if (value == null && m_sfText != null)
                {
                    m_sfText.Dispose();
                    m_sfText = value;
                }
            }
        }

        /// <summary>
        /// Text brush with the same lazy pattern, starting black. Only a null assignment has an
        /// effect, disposing the current brush.
        /// </summary>
        private SolidBrush sbText
        {
            get
            {
                if (m_sbText == null)
                {
                    m_sbText = new SolidBrush(Color.Black);
                }
                return m_sbText;
            }
            set
            {
                if (value == null && m_sbText != null)
                {
                    m_sbText.Dispose();
                    m_sbText = value;
                }
            }
        }

        /// <summary>
        /// Background brush with the same pattern; it also starts black.
        /// </summary>
        private SolidBrush sbBack
        {
            get
            {
                if (m_sbBack == null)
                {
                    m_sbBack = new SolidBrush(Color.Black);
                }
                return m_sbBack;
            }
            set
            {
                if (value == null && m_sbBack != null)
                {
                    m_sbBack.Dispose();
                    m_sbBack = value;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Node record for a category tree with a parent link, id, name, hidden flag and details.
    /// Children stays null until assigned, because neither constructor creates the list, and the
    /// four-argument constructor does not add the node to its parent's Children.
    /// </summary>
    public class CategoryNode
    {
        private CategoryNode sParentNode;
        private int m_iNodeId;
        private string m_strName;
        private bool m_bIsHidden;
        private CategoryInfo m_Details;
        private ArrayList m_nlChildren;
        public CategoryNode Parent { get { return sParentNode; } set { sParentNode = value; } }
        public int NodeId { get { return m_iNodeId; } set { m_iNodeId = value; } }
        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }
        public bool IsHidden { get { return m_bIsHidden; } set { m_bIsHidden = value; } }
        public CategoryInfo Details { get { return this.m_Details; } set { m_Details = value; } }
        public ArrayList Children { get { return m_nlChildren; } set { m_nlChildren = value; } }
        public CategoryNode() { }
        public CategoryNode(CategoryNode parent, int nodeId, string name, CategoryInfo details)
        {
            this.Parent = parent;
            this.NodeId = nodeId;
            this.Name = name;
            this.Details = details;
        }
    }
}
