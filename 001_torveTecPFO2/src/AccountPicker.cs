/*
 * Builds a header-bar picker control with a small drop-down button and a caption label, and an
 * account picker derived from it. Clicking the button runs the virtual OnPickClicked, and the base
 * version raises SelectionChanged. The internal wrappers GetDisplayText, GetValueText,
 * LoadValueText and ResetSelection give callers access to protected hooks that subclasses
 * override. AccountPicker's hooks open AccountPickerForm under the button and keep the chosen id.
 * They turn it into an "INV_ID = n" or "AC_ID = n" filter and round-trip it as plain text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Borders;
using ShadowDialogs;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
    #region PICKER BASE
    public partial class ReportPickerBase : UserControl
    {
        /// <summary>
        /// Ledger that subclasses look up records in; it is set only through SetDataSource or the
        /// DataSource setter.
        /// </summary>
        private Ledger dataSource;
        private bool isSelected;
        private IContainer components;
        private Label label;
        protected ComboStyleButton pickButton;

        protected Ledger DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        internal bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // The chained assignment shows and enables the picker, or hides and disables it,
                // in one step. It then clears the selection, so a picker never reappears holding
                // an old choice.
                isSelected = Visible = Enabled = value;
                ClearCategories();
            }
        }

        public ReportPickerBase()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint
                                | ControlStyles.AllPaintingInWmPaint
                                | ControlStyles.OptimizedDoubleBuffer,
                                true);

            // A mouse down anywhere on the header bar or the label moves focus to the button, so
            // the whole bar acts as one focus target.
            mainHeaderBar1.MouseDown += new MouseEventHandler(OnPickAreaMouseDown);
            label.MouseDown += new MouseEventHandler(OnPickAreaMouseDown);
            pickButton.Click += new EventHandler(OnPickButtonClick);
        }

        private void OnPickButtonClick(object sender, EventArgs e)
        {
            OnPickClicked();
        }

        private void OnPickAreaMouseDown(object sender, MouseEventArgs e)
        {
            pickButton.Focus();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // By load time a subclass constructor has replaced the placeholder caption
            // (AccountPicker sets "&Account"), and the button copies whatever caption is current.
            pickButton.Text = mainHeaderBar1.Caption();
        }

        /// <summary>
        /// Overrides do their picking first and call this last, so SelectionChanged fires after the
        /// new value is stored.
        /// </summary>
        protected virtual void OnPickClicked()
        {
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Default hook yields no filter text; a picker that does not override it adds nothing to a
        /// report's criteria.
        /// </summary>
        protected virtual string FormatDisplayText()
        {
            return null;
        }

        protected virtual void ClearCategories()
        { }

        protected void SetDisplayText(string item)
        {
            label.Text = item;
        }

        internal void SetDataSource(Ledger ledger)
        {
            dataSource = ledger;
        }

        internal string GetDisplayText()
        {
            return FormatDisplayText();
        }

        internal void ResetSelection()
        {
            ClearCategories();
        }

        public event EventHandler SelectionChanged;

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Default hook yields no saved value; only overriding pickers persist anything.
        /// </summary>
        protected virtual string FormatValueText()
        {
            return null;
        }

        protected virtual void ParseAccountId(string data)
        {
        }

        internal string GetValueText()
        {
            return FormatValueText();
        }

        internal void LoadValueText(string value)
        { ParseAccountId(value); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainHeaderBar1 = new TitledGroupBox();
            label = new Label();
            pickButton = new ComboStyleButton();
            mainHeaderBar1.SuspendLayout();
            SuspendLayout();
            // 
            // wdGroupBox2
            // 
            mainHeaderBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            mainHeaderBar1.SetImageAlignment(ContentAlignment.MiddleCenter);
            mainHeaderBar1.SetBorderColor(SystemColors.ActiveBorder);
            mainHeaderBar1.SetCaption("Z");
            mainHeaderBar1.Controls.Add(pickButton);
            mainHeaderBar1.Controls.Add(label);
            mainHeaderBar1.SetEdges(BorderEdges.Top);
            mainHeaderBar1.ForeColor = SystemColors.ControlText;
            mainHeaderBar1.SetGradientAngle(45f);
            mainHeaderBar1.SetGradientStartColor(Color.White);
            mainHeaderBar1.SetGradientEndColor(SystemColors.Control);
            mainHeaderBar1.SetFillBackground(true);
            mainHeaderBar1.Location = new Point(2, 0);
            mainHeaderBar1.Name = "wdGroupBox2";
            mainHeaderBar1.Size = new Size(246, 40);
            mainHeaderBar1.TabIndex = 0;
            mainHeaderBar1.TabStop = true;
            mainHeaderBar1.SetCaptionAlignment(HorizontalAlignment.Left);
            mainHeaderBar1.SetRoundCorners(true);
            // 
            // label1
            // 
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label.AutoEllipsis = true;
            label.BackColor = Color.Transparent;
            label.Location = new Point(45, 15);
            label.Name = "label1";
            label.Size = new Size(195, 23);
            label.TabIndex = 1;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.UseMnemonic = false;
            // 
            // btnPick
            // 
            pickButton.Location = new Point(10, 18);
            pickButton.Name = "btnPick";
            pickButton.Size = new Size(17, 18);
            pickButton.TabIndex = 0;
            pickButton.Text = "wdDropDownButton1";
            pickButton.UseVisualStyleBackColor = true;
            // 
            // RptPickerBase
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainHeaderBar1);
            Name = "RptPickerBase";
            Size = new Size(250, 41);
            mainHeaderBar1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
    #endregion

    #region ACCOUNT PICKER
    public class AccountPicker : ReportPickerBase
    {
        private IContainer components;
        private bool useInvestments;
        /// <summary>
        /// -1 means "no account chosen"; FormatDisplayText returns null in that state, and
        /// ClearCategories and ParseAccountId fall back to it.
        /// </summary>
        int accountId = -1;

        public AccountPicker()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainHeaderBar1.SuspendLayout();
            SuspendLayout();
            mainHeaderBar1.SetCaption("&Account");
            mainHeaderBar1.TabIndex = 0;
            pickButton.TabIndex = 0;
            // 
            // RptPickerAccount
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "RptPickerAccount";
            mainHeaderBar1.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal int AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        /// <summary>
        /// Hides the base property: this one only stores the flag and does not change visibility.
        /// The flag chooses the INV_ID or AC_ID column and is passed to the dialog. A caller
        /// holding a ReportPickerBase reference still reaches the base setter.
        /// </summary>
        public new bool IsSelected
        {
            get { return useInvestments; }
            set { useInvestments = value; }
        }

        protected override void OnPickClicked()
        {
            AccountPickerForm bg = new AccountPickerForm(DataSource, accountId, IsSelected);
            // Converts the button position to screen coordinates and drops the dialog just below
            // it, like a drop-down list.
            Point location = PointToScreen(pickButton.Location);
            bg.Location = new Point(location.X, location.Y + pickButton.Height);
            bg.SetOkButtonVisible(false);
            bg.ShowDialog();

            // The id and name are read back after the modal dialog closes, whatever result it
            // returned.
            accountId = bg.GetSelectedId();

            SetDisplayText(bg.GetSelectedName());

            base.OnPickClicked();
        }

        protected override string FormatDisplayText()
        {
            if (accountId == -1)
                return null;

            // For example, accountId 42 with IsSelected false gives "AC_ID = 42".
            return string.Format("{0} = {1}",
                                    (IsSelected) ? "INV_ID" :
                                                "AC_ID",
                                    accountId);
        }

        protected override void ClearCategories()
        {
            accountId = -1;
            SetDisplayText("");
        }

        protected override string FormatValueText()
        {
            return accountId.ToString();
        }

        protected override void ParseAccountId(string data)
        {
            // A text that fails to parse leaves accountId at 0. An id with no matching account
            // resets it to -1 and leaves the label unchanged.
            int.TryParse(data, out accountId);

            CategorySelection.TransactionRow temp = DataSource.Accounts.FindById(accountId);
            if (temp != null)
            {
                SetDisplayText(temp.Name);
            }
            else
            {
                accountId = -1;
            }
        }
    }
    #endregion
}
