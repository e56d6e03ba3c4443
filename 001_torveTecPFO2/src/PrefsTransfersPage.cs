/*
 * Builds the transfers options page in code from four text boxes and one category picker. Each
 * internal property reads or writes its control directly, so the page holds no copy of the
 * settings. Callers load values by setting the properties and save them by reading them back.
 * BindLedger decides whether the picker can be used at all.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    /// <summary>
    /// The options page for transfers: the texts put before and after the other account's name in
    /// a transfer's description, and the category that the investment reports treat as transfers.
    /// </summary>
    public class PrefsTransfersPage : Preferences.GradientPanel
    {
        private TextBox tbFromBegin;
        private TextBox tbFromEnd;
        private TextBox tbToBegin;
        private TextBox tbToEnd;
        private CategoryPicker2 catPicker;

        internal int TransferCategoryID
        {
            get { return this.catPicker.CatID; }
            set { this.catPicker.CatID = value; }
        }

        internal string TxFromBegin
        {
            get { return this.tbFromBegin.Text; }
            set { this.tbFromBegin.Text = value; }
        }

        internal string TxFromEnd
        {
            get { return this.tbFromEnd.Text; }
            set { this.tbFromEnd.Text = value; }
        }

        internal string TxToBegin
        {
            get { return this.tbToBegin.Text; }
            set { this.tbToBegin.Text = value; }
        }

        internal string TxToEnd
        {
            get { return this.tbToEnd.Text; }
            set { this.tbToEnd.Text = value; }
        }

        public PrefsTransfersPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The category picker lists the ledger's categories; with no data file open there are
        /// none to pick from, so it stays disabled.
        /// </summary>
        internal void BindLedger(ref CategorySelection ledger)
        {
            this.catPicker.Enabled = ledger != null;
            if (ledger != null)
                this.catPicker.BindLedger(ref ledger);
        }

        /// <summary>
        /// The label sits 4 pixels below the given y, so its text lines up with the 20-pixel-high
        /// box placed at the same y.
        /// </summary>
        private void AddLabel(string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(9, y + 4);
            label.Text = text;
            this.Controls.Add(label);
        }

        private TextBox AddBox(int x, int y)
        {
            TextBox box = new TextBox();
            box.Location = new Point(x, y);
            box.Size = new Size(110, 20);
            // TabIndex comes from the current control count, so tab order follows the order
            // controls are added. Labels count too, which gives the boxes indexes 1, 2, 4 and 5
            // and the picker 7.
            box.TabIndex = this.Controls.Count;
            this.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Each row puts a begin box at x 110 and an end box at x 230. The 110-pixel box ends at
        /// 220, which leaves a 10-pixel gap before the end box.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AddLabel("Transfer &from", 40);
            this.tbFromBegin = this.AddBox(110, 40);
            this.tbFromEnd = this.AddBox(230, 40);
            this.AddLabel("Transfer &to", 66);
            this.tbToBegin = this.AddBox(110, 66);
            this.tbToEnd = this.AddBox(230, 66);
            this.AddLabel("Transfer &category", 100);
            this.catPicker = new CategoryPicker2();
            this.catPicker.Location = new Point(110, 100);
            this.catPicker.Size = new Size(150, 21);
            this.catPicker.TabIndex = this.Controls.Count;
            this.Controls.Add(this.catPicker);
            this.Caption = "Transfers";
            this.HeaderHeight = 24;
            this.Name = "PrefsTransfersPage";
            this.Size = new Size(385, 215);
            this.ResumeLayout(false);
        }
    }
}
