/*
 * Pops up a resizable tool window that lists a ledger's categories so a CategoryPicker2 can take
 * one. The picker comes from the constructor and the ledger from SetLedger, which must run before
 * the first showing, because every showing rebinds the list and selects the picker's current
 * CatID. Accept, the Return key or the list's ListItemSelected event hide the window and write the
 * selected ID back to the picker. Cancel, Escape and loss of activation only hide it. WndProc sets
 * cursors and keeps the top-left corner fixed while an edge is dragged.
 */
namespace torveTec.PFO2
{
	using System;
	using System.Drawing;
	using torveTec;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.ComponentModel;
    using System.Drawing.Text;
    using System.Resources;

	public partial class CategoryPopup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Hit-test codes compared with WParam in WndProc; only these five edges and corners get
		/// special handling.
		/// </summary>
		private const int HTLEFT = 10;
		private const int HTTOP = 12;
		private const int HTTOPLEFT = 13;
		private const int HTTOPRIGHT = 14;
		private const int HTBOTTOMLEFT = 16;

		/// <summary>
		/// Sizing-edge codes compared with WParam in WndProc, matching the five hit-test codes
		/// above.
		/// </summary>
		private const int WMSZ_LEFT = 1;
		private const int WMSZ_TOP = 3;
		private const int WMSZ_TOPLEFT = 4;
		private const int WMSZ_TOPRIGHT = 5;
		private const int WMSZ_BOTTOMLEFT = 7;

		private System.ComponentModel.IContainer components;

        private CategoryTreeView catListCtrl1;
        private Button btnAccept;
        private Button btnCancel;
        private CategorySelection m_ledger;
        private CategoryPicker2 actFieldDispCtrl;
        /// <summary>
        /// Backing field of Title.
        /// </summary>
        private string m_founcined;
        private char m_transType;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.catListCtrl1 = new torveTec.PFO2.CategoryTreeView();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(6, 6);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(51, 23);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(85, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(51, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // catListCtrl1
            // 
            this.catListCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.catListCtrl1.Location = new System.Drawing.Point(6, 35);
            this.catListCtrl1.Name = "catListCtrl1";
            this.catListCtrl1.Size = new System.Drawing.Size(130, 176);
            this.catListCtrl1.TabIndex = 0;
            // 
            // CatListPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(142, 218);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.catListCtrl1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "CatListPopup";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Keeps the picker so Accept can write to it. The list's ListItemSelected event is routed
        /// to Accept as well.
        /// </summary>
        internal CategoryPopup(CategoryPicker2 picker)
        {
            InitializeComponent();
            actFieldDispCtrl = picker;
            btnAccept.Click += new EventHandler(btnAccept_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            catListCtrl1.arListBox.ListItemSelected += new App.Drawing.RowChangeHandler(catListCtrl1_CatDoubleClicked);
        }

        /// <summary>
        /// Selects the picker's current category, if it has one, when the popup opens.
        /// </summary>
        private void UpdateActPickerDisplayer()
        {
            CategorySelection.AccountRow row = m_ledger.Category.FindById(actFieldDispCtrl.CatID);
            if (row != null)
                catListCtrl1.arListBox.SelectByValue(row);
        }

        public string Title
        {
            get { return m_founcined; }
            set { m_founcined = value; }
        }

        /// <summary>
        /// Reads and writes the list's ShowInactive setting.
        /// </summary>
        internal bool ListEnabled
        {
            get { return catListCtrl1.ShowInactive; }
            set { catListCtrl1.ShowInactive = value; }
        }

        /// <summary>
        /// Hides first, then writes the selection to the picker's CatID. That value is -1 or -2
        /// when GetSelectionCatID finds no category row.
        /// </summary>
        private void btnAccept_Click( object sender, System.EventArgs e)
        {
            this.Hide();
            actFieldDispCtrl.CatID = GetSelectionCatID();

        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        private void catListCtrl1_CatDoubleClicked(object sender, App.Drawing.IndexEventArgs e)
        {
            btnAccept_Click(null,null);
        }

        /// <summary>
        /// Losing activation, such as a click elsewhere, dismisses the popup without changing the
        /// picker.
        /// </summary>
        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);
            CancelMode();
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (this.Visible) {
                // Refilled on each opening, so categories added since the last one are listed.
                catListCtrl1.BindLedger(ref m_ledger);
                UpdateActPickerDisplayer();
                catListCtrl1.Focus();
            }
        }

        /// <summary>
        /// Return and Escape are consumed here and act as Accept and Cancel; other keys go to the
        /// base handling.
        /// </summary>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys key)
        {
            if ( key == Keys.Return)
            {
                btnAccept_Click(null,null);
                return true;
            }
            else if (key == Keys.Escape)
            {
                btnCancel_Click(null,null);
                return true;
            }
            else
                return base.ProcessDialogKey (key);
        }

        protected override void OnMouseMove( MouseEventArgs e)
        {
            base.OnMouseMove( e);
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// WParam is read once into nNC and used by both handled messages. base.WndProc still runs
        /// for every message afterwards, even after m.Result has been set to zero for the handled
        /// codes.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int nNC = (int)m.WParam;
            switch (m.Msg) 
            {
                // For hit tests on the left, top, top-left, top-right and bottom-left edges, the
                // cursor is set: top-right shows SizeWE, bottom-left shows SizeNS, and the rest
                // show Default.
                case 0xA0:
                    switch (nNC)
                    {
                        case HTLEFT:
                        case HTTOP:
                        case HTTOPLEFT:
                        case HTTOPRIGHT:
                        case HTBOTTOMLEFT:
                            if (nNC == HTTOPRIGHT)
                                this.Cursor = Cursors.SizeWE;
                            else if (nNC == HTBOTTOMLEFT)
                                this.Cursor = Cursors.SizeNS;
                            else
                                this.Cursor = Cursors.Default;

                            m.Result = IntPtr.Zero;
                            break;
                    }
                    break;

                // While sizing from one of these edges, LParam points at the proposed rectangle.
                // Its X and Y are overwritten with the current Location and written back, so the
                // top-left corner stays where it is.
                case 0x214:
                    switch ((int)m.WParam) 
                    {
                        case WMSZ_LEFT:
                        case WMSZ_TOP:
                        case WMSZ_TOPRIGHT:
                        case WMSZ_TOPLEFT:
                        case WMSZ_BOTTOMLEFT:
                            Rectangle rc = 
                                (Rectangle)Marshal.PtrToStructure(m.LParam, 
                                typeof(Rectangle));
                            Point pt = Location;
                            // pin the topleft corner
                            rc.X = pt.X;
                            rc.Y = Location.Y;
                            Marshal.StructureToPtr(rc, m.LParam, false);

                            if (nNC == WMSZ_TOPRIGHT)
                                this.Cursor = Cursors.SizeWE;
                            else if (nNC == WMSZ_BOTTOMLEFT)
                                this.Cursor = Cursors.SizeNS;
                            else
                                this.Cursor = Cursors.Default;

                            m.Result = IntPtr.Zero;
                            break;
                    }
                    break;
            }
            
            base.WndProc(ref m);
        }

        /// <summary>
        /// Must run before the popup is shown, because OnVisibleChanged and
        /// UpdateActPickerDisplayer read m_ledger.
        /// </summary>
        internal void SetLedger(ref CategorySelection ledger)
        {
            m_ledger = ledger;
            catListCtrl1.BindLedger(ref m_ledger);
        }

        /// <summary>
        /// Returns the Id of the first selected node's category row. It returns -1 when that node's
        /// Tag is not a category row and -2 when nothing is selected.
        /// </summary>
        private int GetSelectionCatID()
        {
            App.Drawing.TreeNode ac = catListCtrl1.arListBox.GetFirstSelectedNode();
            if ( ac != null)
            {
                CategorySelection.AccountRow cat = ac.Tag as CategorySelection.AccountRow;
                if ( cat != null ) return cat.Id;
                else return -1;
            }
            else
                return -2;
        }

        /// <summary>
        /// Hides with Owner cleared and then restores the same owner, so the ownership link is kept
        /// for the next showing.
        /// </summary>
        private void CancelMode()
        {
            Form owner = this.Owner;
            this.Owner = null;
            this.Hide();
            this.Owner = owner;
        }
    }
}
