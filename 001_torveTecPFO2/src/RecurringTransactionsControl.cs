/*
 * Lists the rows of a bound data set's Recur table in an owner-drawn list and lets the user add,
 * edit, delete, skip or post them as transactions. Bind stores the data set and clears the list.
 * RebuildView then has to build m_dvView before any search, because SearchDue, Search, GetRow and
 * SortClick all read that view. SearchDue fills the list with items that carry only a Recur id,
 * and DrawItem, CurrentRow and the tooltip look each row up again by that id. NotifyOverdue sets
 * the account mode, refills the list and starts the timer that shows the reminder form, while
 * ProcessDueItems posts automatic rows that are due and moves their due dates forward.
 */
using System;
using System.Collections;
using Ledger = torveTec.PFO2.CategorySelection;
using AccountNode = torveTec.PFO2.CategoryBase;
using CategoryGroup = torveTec.PFO2.SortItem;
using DateComparer = torveTec.PFO2.SortItemComparer;
using RecurrencePeriod = torveTec.PFO2.RecurrenceInterval;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace torveTec.PFO2
{
    public partial class RecurringTransactionsControl : UserControl
    {
        /// <summary>
        /// Sentinel value for ActionMode. When it is set, the account and auto columns and the
        /// override button are shown and the account is chosen on the edit form; AddNewRow also
        /// passes it to open the form in that mode.
        /// </summary>
        private const int AllAccounts = -255;

        #region Form/Designer region
        private System.ComponentModel.IContainer components;
        private App.Drawing.ColumnHeaderButton ColumnHeader1;
        private App.Drawing.ColumnHeaderButton ColumnHeader2;
        private App.Drawing.ColumnHeaderButton ColumnHeader3;
        private App.Drawing.ColumnHeaderButton ColumnHeader4;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private App.Drawing.ColumnHeaderButton ColumnHeader5;
        private System.Windows.Forms.ContextMenuStrip mnuPop;
        private System.Windows.Forms.ToolStripMenuItem mnuPopNew;
        private System.Windows.Forms.ToolStripMenuItem mnuPopEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuPopOverride;
        private System.Windows.Forms.ToolStripMenuItem mnuPopDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuPopProperties;
        private System.Windows.Forms.Button btnOverride;
        private System.Windows.Forms.Panel pnlSearch;
        private App.Drawing.ColumnHeaderButton ColumnHeader6;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        /// <summary>
        /// View over the Recur table, created again by RebuildView. Its RowFilter and Sort decide
        /// which rows the list shows and in what order.
        /// </summary>
        DataView m_dvView;
        /// <summary>
        /// Data set supplied by Bind. Every lookup by id and every new row goes through it.
        /// </summary>
        Ledger mvTransactions;
        /// <summary>
        /// Distinct names of accounts that have overdue rows. SearchDue gathers them only when
        /// FilterByAccount is false, and NotifyOverdue copies them into the reminder form's list.
        /// </summary>
        ArrayList m_oState;
        /// <summary>
        /// Set by SearchDue when any listed row's due date is before today. NotifyOverdue shows the
        /// reminder only when it is true.
        /// </summary>
        bool hasState;
        /// <summary>
        /// Reminder window. It is created in the constructor, placed by OnLoad, and SaveWindowState
        /// saves its bounds.
        /// </summary>
        OverdueReminderForm m_oDue;
        /// <summary>
        /// One-shot delay before the reminder is shown. The first tick comes after 1200 ms, and the
        /// tick handler switches the timer off again.
        /// </summary>
        System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base class
        /// finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Drawing
        StringFormat __sfText;

        /// <summary>
        /// Brush created on first use in List.ForeColor. Assigning null disposes the current brush
        /// so the next read builds a new one; assigning a non-null value does nothing.
        /// </summary>
        SolidBrush foreBrush 
        {
            get
            {
                if (__foreBrush == null)
                {
                    __foreBrush = new SolidBrush(List.ForeColor);
                    
                }

                return __foreBrush;
            }
            set
            {
                if (value == null && __foreBrush != null)
                {
                    __foreBrush.Dispose();
                    __foreBrush = value;
                }
            }
        }

        /// <summary>
        /// Background brush created black on first use. DrawItem sets its colour before every fill,
        /// so the starting colour never shows.
        /// </summary>
        SolidBrush backBrush 
        {
            get
            {
                if (__backBrush == null)
                {
                    __backBrush = new SolidBrush(Color.Black);
                    
                }

                return __backBrush;
            }
            set
            {
                if (value == null && __backBrush != null)
                {
                    __backBrush.Dispose();
                    __backBrush = value;
                }
            }
        }

        SolidBrush __foreBrush;
        SolidBrush __backBrush;

        /// <summary>
        /// Shared format created on first use: vertically centred, single line, ellipsis when cut.
        /// DrawItem changes Alignment column by column, so each column sets its own alignment
        /// before it draws.
        /// </summary>
        StringFormat textFormat
        {
            get
            {
                if (__sfText == null)
                {
                    __sfText = new StringFormat();

                    __sfText.LineAlignment = StringAlignment.Center;
                    __sfText.Alignment = StringAlignment.Near;
                    __sfText.Trimming = StringTrimming.EllipsisCharacter;
                    __sfText.FormatFlags = StringFormatFlags.NoWrap;
                }

                return __sfText;
            }
            set
            {
                __sfText = value;
            }
        }


        
        /// <summary>
        /// Paints one list row by fetching its Recur row by the item's id at paint time. Columns 0
        /// and 1 (account name, and "Yes" for automatic rows) are drawn only in all-accounts mode.
        /// Columns 2 to 5 always hold the status, short due date, description and amount. The
        /// amount uses fixed-point format, so -12.5 shows as "-12.50" under a two-decimal culture.
        /// </summary>
        private void DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to paint, so nothing is drawn.
            if (e.Index == -1) return;

            AccountNode rItem = List.Items[e.Index] as AccountNode;
            CategorySelection.RecurRow row = mvTransactions.Recur.FindById(rItem.Id);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) 
            {
                backBrush.Color = List.ListSelectedRowColor;
                foreBrush.Color = List.ForeColor;
            } else {
                // Stripes by index parity: item 0 gets ListOddRowColor, item 1 gets
                // ListEvenRowColor, and so on.
                backBrush.Color = e.Index % 2 == 0 ? List.ListOddRowColor : List.ListEvenRowColor;
                foreBrush.Color = List.ForeColor;
            }

            e.Graphics.FillRectangle(backBrush, e.Bounds);
            
            textFormat.Alignment = StringAlignment.Near;

            Rectangle rc;

            if (ActionMode == AllAccounts)
            {
                CategorySelection.TransactionRow account = mvTransactions.Accounts.FindById(row.AccountId);

                rc = GetTextRect(0, e.Bounds);
                e.Graphics.DrawString(account.Name, this.Font, foreBrush, rc, textFormat);

                // Auto is a nullable column, so IsAutoNull is checked first; reading a null typed
                // column throws StrongTypingException.
                if (!row.IsAutoNull() && row.Auto)
                {
                    textFormat.Alignment = StringAlignment.Center;
                    rc = GetTextRect(1, e.Bounds);

                    e.Graphics.DrawString("Yes", this.Font, foreBrush, rc, textFormat);
                }
            }
        

            // GetState may turn the brush red or orange for the status text. The colour is saved
            // here and restored afterwards so the later columns draw in the normal colour.
            Color oColor = foreBrush.Color;
            
            textFormat.Alignment = StringAlignment.Center;
            rc = GetTextRect(2, e.Bounds);
            e.Graphics.DrawString(GetState(row), this.Font, foreBrush, rc, textFormat);
            foreBrush.Color = oColor;

            rc = GetTextRect(3, e.Bounds);
            e.Graphics.DrawString(row.DueDate.ToShortDateString(), this.Font, foreBrush, rc, textFormat);
            
            textFormat.Alignment = StringAlignment.Near;
            rc = GetTextRect(4, e.Bounds);
            e.Graphics.DrawString(row.Description, this.Font, foreBrush, rc, textFormat);
            
            textFormat.Alignment = StringAlignment.Far;
            rc = GetTextRect(5, e.Bounds);
            e.Graphics.DrawString(row.Amount.ToString("F"), this.Font, foreBrush, rc, textFormat);

        }

        /// <summary>
        /// Column rectangle from the list. It is made 2 pixels narrower when column lines are
        /// drawn, so text does not run onto the line.
        /// </summary>
        Rectangle GetTextRect(int position, Rectangle rcItemBound)
        {
            Rectangle rc = List.CalculateColumnRect(position, rcItemBound);

            if (List.ListShowColumnLines)
            {
                rc.Width -= 2;
            }
            
            return rc;
        }

        /// <summary>
        /// Classifies a row against today and, as a side effect, colours foreBrush for the status
        /// text. With a due date on the 10th and Remind 3, any day before the 7th gives "" and
        /// leaves the colour unchanged. The 7th to the 9th give orange "Due Soon", the 10th gives
        /// orange "Due Today", and from the 11th on it is red "Overdue".
        /// </summary>
        string GetState(CategorySelection.RecurRow row)
        {
            
            DateTime day = DateTime.Today;
            if (day < row.DueDate.AddDays(-row.Remind))
            {
                return "";
            }

            if (day > row.DueDate)
            {
                foreBrush.Color = Color.Red;
                return "Overdue";
            }
            
            if (day == row.DueDate.Date)
            {
                foreBrush.Color = Color.Orange;
                return "Due Today";
            }

            foreBrush.Color = Color.Orange;
            return "Due Soon";
        }

        /// <summary>
        /// Gets or sets the account whose items are shown.
        /// </summary>
        internal int ActionMode
        {
            get 
            { 
                return m_nActionMode; 
            }
            // Shows ColumnHeader1, the column after it and the override button only when the value
            // is AllAccounts, and hides them for any single account id.
            set 
            { 
                int nIndex = List.Columns.IndexOf(ColumnHeader1);
                App.Drawing.ColumnHeaderButton ch = List.Columns[nIndex];
                App.Drawing.ColumnHeaderButton ch1 = List.Columns[nIndex + 1];
                
                btnOverride.Visible = ch.Visible = ch1.Visible = value == AllAccounts; 
                m_nActionMode = value;
            }
        }

        /// <summary>
        /// Account id or AllAccounts. SearchDue also uses it in the AC_ID filter when filtering by
        /// account.
        /// </summary>
        int m_nActionMode;

        /// <summary>
        /// When true, the searches show only rows whose AC_ID equals ActionMode and no overdue
        /// account names are gathered. It also changes which context menu entries appear. Bind sets
        /// it from its bMultiCompany argument.
        /// </summary>
        public bool FilterByAccount
        {
            get
            {
                return m_bFilterByAccount;
            }
            set
            {
                m_bFilterByAccount = value;
            }
        }

        bool m_bFilterByAccount;

        #endregion

        #region Constructor
        
        /// <summary>
        /// The state list, reminder form and timer are created first. The list and button handlers
        /// are attached only after InitializeComponent, because those controls exist only from then
        /// on.
        /// </summary>
        public RecurringTransactionsControl()
        {
            m_oState = new ArrayList();
            m_oDue = new OverdueReminderForm();
            timer1 = new System.Windows.Forms.Timer();
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            List.ColumnItemPaint += new App.Drawing.PaintItemHandler(DrawItem);
            List.ColumnClick += new App.Drawing.RowSelectHandler(ListColumnClick);
            List.ListItemSelected += new App.Drawing.RowChangeHandler(column_DoubleClick);
            List.SelectionChanged += new EventHandler(ListSelectedChanged);
            List.HeaderColumnEvent += new App.Drawing.RowEventHandler(ColumnHeaderToolTip);

            btnNew.Click += new EventHandler(btnNew_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);

            // 1200 ms delay before the first reminder is shown after NotifyOverdue starts the
            // timer.
            timer1.Interval = 1200;
            timer1.Tick += new EventHandler(timer1_Tick);
        }
        #endregion
        #region Event handlers

        /// <summary>
        /// SortClick reads the clicked column from ColMouseOver, so the index is stored there
        /// first.
        /// </summary>
        void ListColumnClick(object sender, App.Drawing.IndexEventArgs e)
        {
            List.ColMouseOver = e.Index;
            SortClick();
        }

        /// <summary>
        /// The search panel can be used only while a row is selected.
        /// </summary>
        void ListSelectedChanged(object sender, EventArgs e)
        {
            pnlSearch.Enabled = List.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Activating a row opens the posting dialog for it. The selection check matters because
        /// NewRow uses the selected row without testing it for null.
        /// </summary>
        void column_DoubleClick(object sender, App.Drawing.IndexEventArgs e)
        {
            if (List.SelectedIndices.Count > 0)
                NewRow();

        }

        /// <summary>
        /// Delta carries the item index under the mouse. A missing header or -1 hides the tooltip
        /// instead of measuring.
        /// </summary>
        void ColumnHeaderToolTip(object sender, App.Drawing.TargetMouseEventArgs e)
        {
        
            if (e.Target == null || e.Delta == -1) 
            {
                toolTip1.Hide(this);
                return;
            }
            
            ShowToolTip(e.Target, e.Delta);
        }

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            NewRow();
        }
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            EditRow();
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DeleteRow();
        }

        /// <summary>
        /// Creates a new recurring row through the same path as the New menu entry.
        /// </summary>
        private void btnOverride_Click(object sender, System.EventArgs e)
        {
            AddNewRow();
        }

        /// <summary>
        /// Lines the panel and override button up again on every layout pass.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout (e);
            AlignButtons();
        }
        #endregion

        
        /// <summary>
        /// Restores the reminder's location from the "left,top,width,height,state" string that
        /// SaveWindowState writes. An empty setting centres the form and stops here. Only the first
        /// two values are used, and each is made non-negative, so "-8,120,300,200,0" places the
        /// form at (8,120).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            
            if (((FinanceForm)TopLevelControl).Config.OverDueReminderPosition == "") {
                m_oDue.StartPosition = FormStartPosition.CenterScreen;
                    
                return;
            }

            string rc = ((FinanceForm)TopLevelControl).Config.OverDueReminderPosition;
            string[] aIndents = rc.Split(new char[] {','});
            int[] rect = new int[aIndents.Length];

            int n;
            for(n = 0; n < aIndents.Length; n++)
            {
                rect[n] = System.Math.Abs(Convert.ToInt32(aIndents[n]));
            }
            
            m_oDue.Location = new Point(rect[0], rect[1]);

        }
        #region Loading/Initialisation

        /// <summary>
        /// Keeps the data set for all later lookups and takes FilterByAccount from bMultiCompany.
        /// RebuildView must run before the list is filled again.
        /// </summary>
        internal void Bind(ref Ledger oData, bool bMultiCompany)
        {
            mvTransactions = oData;
            m_bFilterByAccount = bMultiCompany;
            // The rows listed were the previous ledger's.
            List.ClearItems();
        }
        /// <summary>
        /// Replaces the view with an unfiltered one over the current (not deleted) Recur rows,
        /// sorted by DUE_DATE. Any column sort chosen earlier with SortClick is lost.
        /// </summary>
        internal void RebuildView()
        {
            if (m_dvView != null)
            {
                m_dvView.Dispose();
            }
            
            m_dvView = new DataView(mvTransactions.Recur, "", "DUE_DATE", DataViewRowState.CurrentRows);
        }
        
        /// <summary>
        /// Creates a recurring row from the dialog. When nRow is a Trans id, the dialog is first
        /// filled from that transaction. An nAcounts of -1 lets the user pick the account on the
        /// form. On OK the new row is added, the source transaction's splits are copied and linked
        /// to it, and the list is refilled.
        /// </summary>
        internal void OpenTransactionDialog(int nAcounts,int nRow)
        {
            RecurringEditForm frm = new RecurringEditForm(mvTransactions, nAcounts);
            frm.Text = "New " + frm.Text;
           
            if(nAcounts==-1)
            {  
                frm.AccountGroupVisible = true;
            }
          
            if(nRow!=-1)
            {
                CategorySelection.SummaryRow rw = mvTransactions.Trans.FindById(nRow);

                frm.DescriptionText = rw.Description;
                frm.TransactionDate = rw.TrDate;
                frm.NoteText = rw.Note;
                // Sign becomes type: a positive amount gives index 0, zero or negative gives 1,
                // and the amount is shown without sign. AssignValues signs it again, so -40
                // becomes type 1 and 40, then is stored as -40.
                frm.TypeIndex = rw.Amount > 0 ? 0 : 1;
                frm.Amount = System.Math.Abs(rw.Amount);
                frm.FlagIndex = rw.Flags;

                if(rw.IsCategoryNull())
                {
                    // -2 is the form's "no category" value. AssignValues turns it back into a null
                    // Category.
                    frm.CategoryId = -2;
                }
                else
                {
                    frm.CategoryId = rw.Category;
                }
        
                // A TxId other than -1 points at the other half of a transfer. Its account
                // pre-selects the transfer account, but only if that transaction is found.
                if(rw.TxId!=-1)
                {
                    CategorySelection.SummaryRow fm = mvTransactions.Trans.FindById(rw.TxId);
                    if(fm!=null)
                    {
                        frm.TransferGroupVisible = true;
                        int nAccount = fm.AccountId;
                        frm.SelectedTransferAccountId = nAccount;
                    } 
                }
 
            }
            
            if (frm.ShowDialog() == DialogResult.OK) 
            {
                CategorySelection.RecurRow row = mvTransactions.Recur.NewRecurRow();
                AssignValues(nAcounts == -1 ? frm.SelectedAccountId : nAcounts, row, frm);
                mvTransactions.Recur.Rows.Add(row);
                if(nRow!=-1)
                {
                    CategorySelection.SummaryRow rw = mvTransactions.Trans.FindById(nRow);
                    // Each split keeps its category only when set, keeps a null note as null, and
                    // gets RecurId set to the new row. These linked splits are the template that
                    // OverrideTransactions later copies onto each posted transaction.
                    CategorySelection.TransSplitRow[] rem = rw.GetTransSplitRows();
                    CategorySelection.TransSplitRow rmD;
                    if(rem.Length>0)
                    {
                        foreach(CategorySelection.TransSplitRow rm in rem)
                        {
                            rmD = mvTransactions.TransSplit.NewTransSplitRow();
                            rmD.TrId = nRow;
                            if (!rm.IsCategoryNull()) rmD.Category = rm.Category;
                            if( rm.IsNoteNull())
                            {
                               rmD.SetNoteNull();
                            }
                            else
                            {
                                rmD.Note = rm.Note;
                            } 
                       
                            rmD.Amount = rm.Amount;
                            rmD.RecurId = row.Id;
                            mvTransactions.TransSplit.Rows.Add(rmD);
                        }
                    }
   
                }
                
                SearchDue();
            }
        }
        #endregion
        #region Miscellaneous
        /// <summary>
        /// Recur row of the first selected item, or null when nothing is selected.
        /// </summary>
        CategorySelection.RecurRow CurrentRow()
        {
            CategorySelection.RecurRow row = null;
            if (List.SelectedIndices.Count > 0)
            {
                AccountNode rItem = List.Items[(int)List.SelectedIndices[0]] as AccountNode;
                row = mvTransactions.Recur.FindById(rItem.Id);
            }

            return row;
        }

        /// <summary>
        /// Finds the list index of the item with the given Recur id, or -1 when none matches; an
        /// nId of -1 therefore clears the selection. The loop is bounded by the view's count, which
        /// equals the item count right after SearchDue fills the list from the same view.
        /// </summary>
        int GetRow(int nId)
        {
            int nRow = -1;
            for (int i = 0; i < m_dvView.Count; i++)
            {
                AccountNode rItem = List.Items[i] as AccountNode;
                if (rItem.Id == nId)
                {
                    nRow = i;
                    break;
                }
            }

            return nRow;
        }

      
        /// <summary>
        /// Puts the panel level with m_vtop and the override button just below the panel.
        /// </summary>
        private void AlignButtons()
        {
            pnlSearch.Location = new Point(pnlSearch.Left, m_vtop.Top);
            btnOverride.Location = new Point(btnOverride.Location.X, pnlSearch.Bottom);
        }

        /// <summary>
        /// Fills the list from the view the same way as SearchDue, but without the overdue
        /// bookkeeping.
        /// </summary>
        private void Search()
        {
            List.ClearItems();
            string strColumn;
            if (FilterByAccount)
            {
                // An ActionMode of 5 gives "AC_ID = 5". The empty filter shows rows of every
                // account.
                strColumn = string.Format("AC_ID = {0}", ActionMode);
            }
            else
            {
                strColumn = "";
            }

            m_dvView.RowFilter = strColumn;

            
            foreach (DataRowView oView in m_dvView)
            {
                CategorySelection.RecurRow row = (CategorySelection.RecurRow)oView.Row;
                AccountNode rItem = new AccountNode(row.Id);

                List.Items.Add(rItem);
                
            }
            List.Refresh();
             
        }

        /// <summary>
        /// Clears the list and the overdue state, then adds one item per view row in the view's
        /// sort order. A row counts as overdue when today is after its DueDate. Account names are
        /// collected only in unfiltered mode, with Contains keeping each name once.
        /// </summary>
        private void SearchDue()
        {
            List.ClearItems();
            m_oState.Clear();
            hasState = false;
            string strColumn;
            if (FilterByAccount)
            {
                strColumn = string.Format("AC_ID = {0}", ActionMode);
            }
            else
            {
                strColumn = "";
            }

            m_dvView.RowFilter = strColumn;
        
            
            foreach (DataRowView oView in m_dvView)
            {
                CategorySelection.RecurRow row = (CategorySelection.RecurRow)oView.Row;
                if (System.DateTime.Today > row.DueDate)
                {
                    hasState = true;
                    if (!FilterByAccount)
                    {
                        string rc = mvTransactions.Accounts.FindById(row.AccountId).Name;
                        if (!m_oState.Contains(rc))
                        {
                            m_oState.Add(rc);
                        }
                    }
                }
                
                AccountNode rItem = new AccountNode(row.Id);

                List.Items.Add(rItem);
                
            }

            List.Refresh();
        }
        /// <summary>
        /// Refills the list and selects the same Recur id again. If that row is no longer listed,
        /// GetRow returns -1 and nothing is selected.
        /// </summary>
        private void ReSearchDue()
        {
            int nRow = -1;
            CategorySelection.RecurRow row = CurrentRow();
            if (row != null)
            {
                nRow = row.Id;
            }

            SearchDue();
            List.SelectedIndex = GetRow(nRow); 
            
        }
      
    #endregion
        /// <summary>
        /// Takes an account id or AllAccounts, sets the column layout through ActionMode and
        /// refills the list. The reminder is loaded and the timer started only when rows are
        /// overdue, the list is unfiltered and the settings allow reminders. The timer tick then
        /// shows the form owned by the main window.
        /// </summary>
        internal void NotifyOverdue(int nAcount)
        {
            FinanceForm frm = (FinanceForm)TopLevelControl;

            m_oDue.Owner = frm;
            ActionMode = nAcount;
            SearchDue();

            if (hasState && !FilterByAccount && frm.Config.ShowOverDueReminder)
            {
                m_oDue.OverdueList.Items.Clear();
                m_oDue.OverdueList.Items.AddRange(m_oState.ToArray());
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Switches the timer off so the form is shown once. The shorter 400 ms interval applies if
        /// NotifyOverdue starts it again.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            timer1.Interval = 400;
            m_oDue.Show();
        }
        #region Event Handlers

        /// <summary>
        /// Cancels the menu when filtering by account with nothing selected. Properties shows only
        /// in filtered mode, and in unfiltered mode the four row actions show only while a row is
        /// selected.
        /// </summary>
        void _contextMenu_Popup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
            if (FilterByAccount && List.SelectedIndices.Count == 0)
            {
                e.Cancel = true;
            }

            mnuPopProperties.Visible = !FilterByAccount;
            
            if (!FilterByAccount)
            {
                mnuPopDelete.Visible = mnuPopEdit.Visible = mnuPopOverride.Visible = mnuPopNew.Visible = (List.SelectedIndices.Count == 0 ? false : true);
            } 
        }

        void mnuPopNew_Click(object sender, System.EventArgs e)
        {
            AddNewRow();    
        }

        void mnuPopAction_Click(object sender, System.EventArgs e)
        {
            NewRow();
        }

        void mnuPopEdit_Click(object sender, System.EventArgs e)
        {
            EditRow();
        }

        void mnuPopDelete_Click(object sender, System.EventArgs e)
        {
            DeleteRow();
        }

        private void mnuPopOverride_Click(object sender, System.EventArgs e)
        {
            OverrideRow();
        }
        #endregion
        /// <summary>
        /// Sorts by the column under the mouse. ColumnHeader1 is sorted in memory by SortByState.
        /// Any other column's Title becomes the view's Sort expression, so a Title such as
        /// "DUE_DATE" must name a Recur column, and ReSearchDue then refills the list while keeping
        /// the selection.
        /// </summary>
        void SortClick()
        {
            App.Drawing.ColumnHeaderButton ch = List.Columns[List.ColMouseOver];

            if (ch.IsVisible)
            {
                if (ch.Equals(ColumnHeader1))
                {
                    SortByState();
                    return;
                }

                string strDataMember = ch.Title;
                m_dvView.Sort = strDataMember;
                ReSearchDue();
            }
        }

        /// <summary>
        /// Pairs each listed row's account name with its Recur id and sorts the pairs with the
        /// comparer. It then rebuilds the items from each entry's Order and restores the selection.
        /// The view itself stays unsorted by account, so the next SearchDue returns to the view's
        /// order.
        /// </summary>
        void SortByState()
        {
            ArrayList oArray = new ArrayList();
            
            foreach (AccountNode rItem in List.Items) 
            {
                CategorySelection.RecurRow row = mvTransactions.Recur.FindById(rItem.Id);
                CategorySelection.TransactionRow account = mvTransactions.Accounts.FindById(row.AccountId);
                CategoryGroup rb = new CategoryGroup(account.Name, row.Id);
                oArray.Add(rb);
                
            }
            
            DateComparer oAcc = new DateComparer();
            oArray.Sort(oAcc);

            int nSelect = -1;
            CategorySelection.RecurRow rw = CurrentRow();
            if (rw != null)
            {
                nSelect = rw.Id;
            }
            
            List.ClearItems();
            foreach (CategoryGroup rItem in oArray) 
            {
                
                AccountNode item = new AccountNode(rItem.Order);
                List.Items.Add(item);
            }
            List.SelectedIndex = GetRow(nSelect);
            List.Refresh();
        }

        /// <summary>
        /// Shows a cell's full text when it does not fit. The text is chosen by column Title, and
        /// empty or unknown titles show nothing. The text is measured in the list's font and shown
        /// at the cell for 1500 ms when its width plus 2 exceeds the column width. In an 80-pixel
        /// column, text measuring 79.5 gives 81.5 and shows the tooltip.
        /// </summary>
        private void ShowToolTip(App.Drawing.ColumnHeaderButton ch, int item)
        {

            string str = ch.Title;
            if (str == null || str.Length == 0)
            {
                return;
            }

            string strText = "";

            
            SizeF rc;
            int nWidth = ch.Width;

            AccountNode rItem = List.Items[item] as AccountNode;
            CategorySelection.RecurRow row = mvTransactions.Recur.FindById(rItem.Id);

            switch (ch.Title)
            {
                case "ACCOUNT":
                    // The account comes from the parent row reached through the FK_ACCOUNTS_RECUR
                    // relation.
                    CategorySelection.TransactionRow account = row.GetParentRow("FK_ACCOUNTS_RECUR") as CategorySelection.TransactionRow;
                    strText = account.Name;
                    break;
                case "DUE_DATE":
                    
                    strText = row.DueDate.ToShortDateString();
                    break;
                case "REF":
                    strText = row.Reference;
                    break;
                case "DESCRIPTION":
                    strText = row.Description;
                    break;
                case "AMOUNT":
                    strText = row.Amount.ToString("F");
                    break;
                default:
                    return;
            }
            
            // A Graphics object for the list window is used only for measuring, and is disposed in
            // finally even if measuring throws.
            Graphics gr = Graphics.FromHwnd(List.List.Handle);
            try 
            {
                rc = gr.MeasureString(strText, List.List.Font);
            } 
            finally 
            {
                if (gr != null)
                {
                    gr.Dispose();
                }
            }
            if (rc.Width + 2 > nWidth) 
            {
                Rectangle rect = List.CalculateColumnRect(List.Columns.IndexOf(ch), List.List.GetItemBounds(item));
                toolTip1.Show(strText, List.List, rect.X, rect.Y, 1500);
                
            }
            else 
            {
                toolTip1.Hide(this);
            }
            


        }

        /// <summary>
        /// Stores the reminder's left, top, width, height and window state as comma-separated
        /// integers, for example "100,200,300,150,0". OnLoad reads only the first two back.
        /// </summary>
        internal void SaveWindowState()
        {

            FormWindowState nState = m_oDue.WindowState;
            PfoConfig doc = ((FinanceForm)TopLevelControl).Config;
            
            string strPos = string.Format("{0},{1},{2},{3},{4}", m_oDue.Left, m_oDue.Top, m_oDue.Width, m_oDue.Height, (int)nState);
            doc.OverDueReminderPosition = strPos;
            
        }

        //New transaction
        private void NewRow()
        {
            // Posts one occurrence of the selected recurring row. The dialog is filled from the
            // row, with the due date as transaction date. On OK, a transfer account other than -1
            // leads to CreateTransfer; otherwise a plain transaction is added and the row's
            // template splits are copied onto it. Changed is then raised, the due date moves
            // forward one period and the list is refilled. A row must be selected, since rw is
            // used without a null check.
            RecurringEditForm frm = new RecurringEditForm(mvTransactions, ActionMode);
            
            frm.Text =  "Action " + frm.Text;

            CategorySelection.RecurRow rw = CurrentRow();
           
            // The account name is shown only in all-accounts mode; with a single account the form
            // already has it.
            if(ActionMode == AllAccounts)
            {
           
                CategorySelection.TransactionRow rt = mvTransactions.Accounts.FindById(rw.AccountId);
           
                frm.SelectedAccountName = rt.Name;
            }

            frm.DescriptionText = rw.Description;
            frm.TransactionDate = rw.DueDate;
            frm.NoteText = rw.Note;
            frm.TypeIndex = rw.Amount>0?0:1;
            frm.Amount = System.Math.Abs(rw.Amount);
            frm.FlagIndex = rw.Flags;
            
            if(rw.IsCategoryNull())
            {
                frm.CategoryId = -2;
            }
            else
            {
                frm.CategoryId = rw.Category;
            }
            
            frm.DueDate = rw.DueDate;    
            frm.RecursIndex = rw.Every;
            frm.RemindDays = rw.Remind;
            frm.AutoProcess = !rw.IsAutoNull() && rw.Auto;
            frm.SeparatorVisible = false;
            frm.TransactionDateVisible = true;
            frm.IsNew = true;
            
            // A TxToAccount of -1 means the row is not a transfer.
            if(rw.TxToAccount!=-1)
            {
                frm.TransferGroupVisible = true;
                frm.SelectedTransferAccountId = rw.TxToAccount;
            }

            if (frm.ShowDialog() != DialogResult.OK) return;

            if (frm.SelectedTransferAccountId != -1)
            {
                // The amount is signed by type, so type 1 with 25 gives -25. The recurring row's
                // id is passed along with the transfer.
                decimal rp = frm.TypeIndex == 0 ? frm.Amount : -frm.Amount;
                ( (FinanceForm)( TopLevelControl ) ).CashPanel.TCMgr.CreateTransfer(
                                                                                        frm.SelectedTransferAccountId, 
                                                                                        frm.SelectedAccountId, 
                                                                                        frm.TransactionDate, 
                                                                                        frm.ReferenceText, 
                                                                                        frm.DescriptionText, 
                                                                                        frm.CategoryId, 
                                                                                        frm.NoteText, 
                                                                                        frm.FlagIndex, 
                                                                                        rp, 
                                                                                        rw.Id ); 
               
                // The register lists the new rows, as AddNewTransaction has it do for the others.
                ( (FinanceForm)( TopLevelControl ) ).CashPanel.TCMgr.RefreshSort();
                
            }
            else
            {  
                
                // nAmount receives the new Trans id, which links the copied splits to the posted
                // transaction.
                int nAmount =AddNewTransaction(frm); 
                OverrideTransactions(rw.Id, nAmount);
            }
         
            OnChanged(System.EventArgs.Empty );
            // The due date moves forward only after posting, so the row then stands for its next
            // occurrence.
            ValidateDueDate(rw);
            ReSearchDue();
            
        }

        /// <summary>
        /// Copies every split linked to the recurring row by RECUR_ID onto transaction transId,
        /// keeping category when set, the note (or its null), and the amount. The template splits
        /// stay in place for later postings, and the temporary view is disposed afterwards.
        /// </summary>
        private void OverrideTransactions(int rowId, int transId)
        {
            string sText = string.Format("RECUR_ID = {0}", rowId);
            DataView dv = new DataView(mvTransactions.TransSplit, sText, "", DataViewRowState.CurrentRows);
            
            CategorySelection.TransSplitRow rend; 
            CategorySelection.TransSplitRow oRem;
            foreach (DataRowView dvr in dv)
            {
                rend = dvr.Row as CategorySelection.TransSplitRow;
                oRem = mvTransactions.TransSplit.NewTransSplitRow();

                oRem.TrId = transId;
                if (!rend.IsCategoryNull()) oRem.Category = rend.Category;
                if(rend.IsNoteNull())
                {
                    oRem.SetNoteNull();
                }
                else
                {
                    oRem.Note = rend.Note;
                } 
         
                oRem.Amount = rend.Amount;
                mvTransactions.TransSplit.Rows.Add(oRem);
            }

            dv.Dispose();
        }

        //Edit Transaction
        private void EditRow()
        {
            // Fills the dialog from the selected row like NewRow, but posts nothing. On OK,
            // AssignValues writes every field back into the existing row, including the account
            // chosen on the form, and the list is refilled with the selection kept.
            RecurringEditForm frm = new RecurringEditForm(mvTransactions, ActionMode);
           
            frm.Text = "Edit " + frm.Text;
            
            CategorySelection.RecurRow rw = CurrentRow();
            
          
            if(ActionMode == AllAccounts)
            {
                CategorySelection.TransactionRow rt = mvTransactions.Accounts.FindById(rw.AccountId);
                frm.SelectedAccountName = rt.Name;
            }

            frm.DescriptionText = rw.Description;
            frm.TransactionDate = rw.DueDate;
            frm.NoteText = rw.Note;
            frm.TypeIndex = rw.Amount>0?0:1;
            frm.Amount = System.Math.Abs(rw.Amount);
            frm.FlagIndex = rw.Flags;
            
            if(rw.IsCategoryNull())
            {
                frm.CategoryId = -2;
            }
            else
            {
                frm.CategoryId = rw.Category;
            }
            
            frm.SelectedTransferAccountId = rw.TxToAccount;
            frm.DueDate = rw.DueDate;    
            frm.RecursIndex = rw.Every;
            frm.RemindDays = rw.Remind;
            frm.AutoProcess = !rw.IsAutoNull() && rw.Auto;
     
            if (frm.ShowDialog() != DialogResult.OK) return;
        
            AssignValues(frm.SelectedAccountId, rw, frm);
            ReSearchDue();
        }
        
        /// <summary>
        /// After confirmation, deletes each selected recurring row together with its RECUR_ID
        /// splits. The loop runs backwards so that removing items and selection entries does not
        /// shift indices still to be visited. The progress bar takes one step per row, and progress
        /// is cleared whether or not the user confirmed.
        /// </summary>
        private void DeleteRow()
        {
            // Confirmation text: the delete caption in bold italic via Localizer.
            string rm  = string.Format("{0}\\n", Localizer.Bold(Localizer.Italic(Localizer.DeleteTransactionCaption))); 
            if (((FinanceForm)TopLevelControl).AskConfirmation(rm, "") == DialogResult.OK)
            {
                ( (FinanceForm)(TopLevelControl) ).SetProgressStatus("Deleting transactions ...", true,true );
                
                ((FinanceForm)(TopLevelControl)).ProgressBar.Maximum = List.SelectedIndices.Count;    
                for (int i = List.SelectedIndices.Count - 1; i >= 0; i--) 
                {
                    AccountNode rt = List.Items[(int)List.SelectedIndices[i]] as AccountNode;
                    CategorySelection.RecurRow rw = mvTransactions.Recur.FindById(rt.Id);
                    
                    DataRow[] rem = mvTransactions.TransSplit.Select(string.Format("RECUR_ID = {0}", rw.Id));
                    for(int n = 0; n < rem.Length; n++)
                    {
                        rem[n].Delete();
                    }    
                    
                    rw.Delete();    
                    List.Items.Remove(rt);
                    List.SelectedIndices.RemoveAt(i);
                    ( (FinanceForm)(TopLevelControl) ).ProgressBar.PerformStep();
                }
                
            }

            ( (FinanceForm)(TopLevelControl) ).ClearProgress();
            List.Refresh();    
        }

        /// <summary>
        /// After confirmation, moves each selected row's due date forward by one period without
        /// posting anything, then refills the list so the status column updates.
        /// </summary>
        private void OverrideRow()
        {
            string rm  = string.Format("{0}\\n\\n This will advance the due date by the transaction period.", Localizer.Bold(Localizer.Italic("Skip"))); 
            if (((FinanceForm)TopLevelControl).AskConfirmation(rm, "") == DialogResult.OK)
            {
                for (int i = List.SelectedIndices.Count - 1; i >= 0; i--) 
                {
                    AccountNode rItem = List.Items[(int)List.SelectedIndices[i]] as AccountNode;
                    CategorySelection.RecurRow row = mvTransactions.Recur.FindById(rItem.Id);
                
                    ValidateDueDate(row);
                    
                }
                
                ReSearchDue();
            }
       
        }

        /// <summary>
        /// Opens the form in all-accounts mode. On OK, builds a new row whose account is the one
        /// picked on the form, adds it and refills the list.
        /// </summary>
        private void AddNewRow()
        {
            RecurringEditForm frm = new RecurringEditForm(mvTransactions, AllAccounts);
            if (frm.ShowDialog() != DialogResult.OK) return;
                
            CategorySelection.RecurRow row = mvTransactions.Recur.NewRecurRow();
                
            AssignValues(frm.SelectedAccountId, row, frm);
            mvTransactions.Recur.Rows.Add(row);
            SearchDue();
        }

        private void ValidateDueDate(CategorySelection.RecurRow row)
        {
            
            // Replaces the due date with the next one, using the row's Every value as the period.
            row.DueDate = CalculateDueDate(row.DueDate, (RecurrencePeriod)row.Every);
            
        }   
        
        /// <summary>
        /// Weekly, TwoWeekly and FourWeekly add 7, 14 and 28 days. Monthly, Quarterly and Yearly
        /// add calendar months or years, which clamp to the month end: 31 January plus a month
        /// gives 28 or 29 February, and 29 February plus a year gives 28 February. Any other value
        /// leaves nDays at 0 and returns the date unchanged.
        /// </summary>
        private DateTime CalculateDueDate(DateTime dtDate, RecurrencePeriod lPeriod)
        {
            int nDays = 0;
            DateTime dt = DateTime.Today;
            switch (lPeriod)
            {
                case RecurrencePeriod.Weekly:
                    nDays = 7;
                    break;
                case RecurrencePeriod.TwoWeekly:
                    nDays = 14;
                    break;
                case RecurrencePeriod.FourWeekly:
                    nDays = 28;
                    break;
                case RecurrencePeriod.Monthly:
                    return dtDate.AddMonths(1);
                case RecurrencePeriod.Quarterly:
                    return dtDate.AddMonths(3);
                case RecurrencePeriod.Yearly:
                    return dtDate.AddYears(1);
            }

            dt = dtDate.AddDays(nDays);
            return dt;
        }
        
        /// <summary>
        /// Adds a Trans row built from the form, with the amount signed by type and Category left
        /// null when the form says -2. The register then updates that account's balance, marks the
        /// account and re-sorts. The new id is returned so NewRow can link the copied splits.
        /// </summary>
        private int AddNewTransaction(RecurringEditForm frm)
        {
            CategorySelection.SummaryRow row = mvTransactions.Trans.NewTransRow();
                
            row.AccountId = frm.SelectedAccountId;
            row.TrDate = frm.TransactionDate;
            row.Reference = frm.ReferenceText;
            row.Description = frm.DescriptionText;
            if (frm.CategoryId != -2)
                row.Category = frm.CategoryId;
            row.Amount = frm.TypeIndex == 0 ? frm.Amount : -frm.Amount;
            row.Flags = frm.FlagIndex;
            row.Note = frm.NoteText;
            row.EndEdit();
            mvTransactions.Trans.Rows.Add(row);
                
            
            RegisterControl register = ( (FinanceForm)(TopLevelControl) ).CashPanel.TCMgr;

            register.UpdateBalance(row.AccountId);
            register.TouchAccount(row.AccountId);

            register.RefreshSort();
            return row.Id;
            
        }


       
        
        /// <summary>
        /// Writes the form into a recurring row, new or existing. The type index is stored as a
        /// byte, the amount is signed by type, -2 becomes a null Category, and TxToAccount always
        /// takes the form's transfer id, where -1 means none.
        /// </summary>
        private void AssignValues(int nAcount, CategorySelection.RecurRow row, RecurringEditForm frm)
        {
                
          
            row.AccountId = nAcount;
            row.Description = frm.DescriptionText;
            row.Reference = frm.ReferenceText;
            row.TrType = (byte)frm.TypeIndex;
            row.Amount = frm.TypeIndex == 0 ? frm.Amount : -frm.Amount;
            row.Flags = frm.FlagIndex;
            row.Note = frm.NoteText;
            row.DueDate = frm.DueDate;
            row.Remind = frm.RemindDays;
            row.Every = frm.RecursIndex;
            if (frm.CategoryId == -2)
                row.SetCategoryNull();
            else
                row.Category = frm.CategoryId;
            row.Auto = frm.AutoProcess;
            row.TxToAccount = frm.SelectedTransferAccountId;

        }

        /// <summary>
        /// Posts every automatic row whose DUE_DATE is on or before tomorrow's date, taken in
        /// due-date order. The date is formatted with the en-US culture so the #...# literal in the
        /// filter reads month first. On 14 March the limit is 15 March at midnight, so a row due on
        /// 15 March with no time part is already posted.
        /// </summary>
        internal void ProcessDueItems()
        {
                
            ((FinanceForm)TopLevelControl).SetStatusMessage("Processing recurring transactions ...", -1);
            IFormatProvider format = new CultureInfo("en-US", true);
                
            DateTime dtAuto= DateTime.Today;
            dtAuto= dtAuto.AddDays(1);
            
            string strColumn = string.Format("DUE_DATE <= #{0}# AND AUTO = TRUE", 
                                            dtAuto.Date.ToString(format));
                
            DataView dv = new DataView(mvTransactions.Recur, strColumn, "DUE_DATE", DataViewRowState.CurrentRows);

            ((FinanceForm)TopLevelControl).ProgressBar.Maximum = dv.Count + 1;

            // Always takes the first row. Each pass moves its due date forward, and the live view
            // drops the row once its new date passes the limit. A monthly row due 1 January, run
            // on 15 March, is posted for 1 January, 1 February and 1 March, then leaves at 1
            // April.
            while(dv.Count > 0)
            {
                CategorySelection.RecurRow rw = dv[0].Row as CategorySelection.RecurRow;
                    
                // Transfers are posted dated today with the stored signed amount and the row's id;
                // other rows are posted dated at their current due date.
                if(rw.TxToAccount!=-1)
                {
                    
                    ((FinanceForm)TopLevelControl).CashPanel.TCMgr.CreateTransfer(rw.TxToAccount, rw.AccountId, DateTime.Today, rw.Reference, rw.Description, rw.IsCategoryNull() ? -2 : rw.Category, rw.Note, rw.Flags, rw.Amount, rw.Id);
                }
                else
                {
                    AddNewTransaction(rw);
                }
                    
                    
                ValidateDueDate(rw);    

            }
        }

        /// <summary>
        /// Adds a Trans row copied from the recurring row, dated at its due date, with the amount
        /// already signed and the category only when set. The register's balance, account mark and
        /// sort are then updated as in the form-based overload.
        /// </summary>
        private void AddNewTransaction(CategorySelection.RecurRow row)
        {
            CategorySelection.SummaryRow oRow = mvTransactions.Trans.NewTransRow();
                
            oRow.AccountId = row.AccountId;
            oRow.TrDate = row.DueDate;
            oRow.Reference = row.Reference;
            oRow.Description = row.Description;
            if (!row.IsCategoryNull())
                oRow.Category = row.Category;
            oRow.Amount = row.Amount;
            oRow.Flags = row.Flags;
            oRow.Note = row.Note;

            oRow.EndEdit();
            mvTransactions.Trans.Rows.Add(oRow);
                

            RegisterControl register = ( (FinanceForm)(TopLevelControl) ).CashPanel.TCMgr;

            register.UpdateBalance(oRow.AccountId);
            register.TouchAccount(oRow.AccountId);


            register.RefreshSort();
              
        }

        #region Events
        /// <summary>
        /// Raised by NewRow after a recurring row has been posted.
        /// </summary>
        public event EventHandler Changed;
        
        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }
        #endregion
    }
}
