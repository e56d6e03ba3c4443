/*
 * Shows one Panel from Pages at a time inside a page area and moves one step per Back or Next
 * click through ShowPage. ShowPage ignores targets outside the list and raises BackRestrict before
 * swapping the page. It then sets the button states and raises ForthRestrict and OnIndexChanged;
 * both step events receive the same StepEventArgs.
 */
namespace torveTec.PFO2 {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void PageChangedHandler(object sender, PageEventArgs e);
    public delegate void StepChangedHandler(object sender, StepEventArgs e);

    public class PageEventArgs : EventArgs {
    }

    /// <summary>
    /// A move from page FromIndex to page Index.
    /// </summary>
    public class StepEventArgs : PageEventArgs {
        private int fromIndex;
        private int index;

        public StepEventArgs(int fromIndex, int index) {
            this.fromIndex = fromIndex;
            this.index = index;
        }

        public int FromIndex {
            get { return fromIndex; }
        }

        public int Index {
            get { return index; }
        }
    }

    /// <summary>
    /// Shows one page of Pages at a time above Back, Next, Finish and Cancel buttons. Page 0
    /// shows on Load; Finish closes the form with OK and Cancel with Cancel.
    /// </summary>
    public class WizardControl : UserControl {
        private List<Panel> pages = new List<Panel>();
        private Panel pageArea;
        private Button backButton;
        private Button nextButton;
        private Button finishButton;
        private Button cancelButton;
        /// <summary>
        /// Stays -1 until the first page is shown, so the first StepEventArgs carries FromIndex -1.
        /// </summary>
        private int index = -1;

        public event PageChangedHandler BackRestrict;
        public event StepChangedHandler ForthRestrict;
        public event EventHandler OnIndexChanged;

        public List<Panel> Pages {
            get { return pages; }
        }

        public Button CancelButton {
            get { return cancelButton; }
        }

        public bool NextEnabled {
            get { return nextButton.Enabled; }
            set { nextButton.Enabled = value; }
        }

        public bool BackEnabled {
            get { return backButton.Enabled; }
            set { backButton.Enabled = value; }
        }

        public bool FinishEnabled {
            get { return finishButton.Enabled; }
            set { finishButton.Enabled = value; }
        }

        public WizardControl() {
            pageArea = new Panel();
            backButton = new Button();
            nextButton = new Button();
            finishButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            pageArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pageArea.Location = new Point(0, 0);
            pageArea.Size = new Size(400, 250);
            Button[] buttons = { backButton, nextButton, finishButton, cancelButton };
            string[] texts = { "< &Back", "&Next >", "&Finish", "Cancel" };
            for (int i = 0; i < buttons.Length; i++) {
                buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                // The buttons sit 81 pixels apart at x 76, 157, 238 and 319, so the last ends at
                // 394, inside the 400-wide control and below the 250-high page area.
                buttons[i].Location = new Point(76 + i * 81, 262);
                buttons[i].Size = new Size(75, 23);
                buttons[i].Text = texts[i];
                Controls.Add(buttons[i]);
            }
            finishButton.DialogResult = DialogResult.OK;
            cancelButton.DialogResult = DialogResult.Cancel;
            backButton.Click += new EventHandler(OnBackClick);
            nextButton.Click += new EventHandler(OnNextClick);
            Controls.Add(pageArea);
            Size = new Size(400, 295);
            ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // With no pages nothing is shown and all four buttons keep their default enabled
            // state; Back and Next clicks then stop at ShowPage's range check.
            if (pages.Count > 0) {
                ShowPage(0);
            }
        }

        private void OnBackClick(object sender, EventArgs e) {
            ShowPage(index - 1);
        }

        private void OnNextClick(object sender, EventArgs e) {
            ShowPage(index + 1);
        }

        /// <summary>
        /// Nothing is read back from the event args, so handlers see a move but cannot stop it.
        /// </summary>
        private void ShowPage(int page) {
            if (page < 0 || page >= pages.Count) {
                return;
            }
            StepEventArgs step = new StepEventArgs(index, page);
            if (BackRestrict != null) {
                BackRestrict(this, step);
            }
            // Clear only detaches the old page and does not dispose it, so the same page can be
            // shown again later.
            pageArea.Controls.Clear();
            pages[page].Dock = DockStyle.Fill;
            pageArea.Controls.Add(pages[page]);
            index = page;
            // With three pages, page 0 enables only Next, page 1 enables Back and Next, and page 2
            // enables Back and Finish; with one page only Finish is on. Cancel is never changed.
            BackEnabled = page > 0;
            NextEnabled = page < pages.Count - 1;
            FinishEnabled = page == pages.Count - 1;
            // Raised after the automatic button states, so a handler here can disable Next or
            // Finish and keep that choice, while changes made in BackRestrict are overwritten.
            if (ForthRestrict != null) {
                ForthRestrict(this, step);
            }
            if (OnIndexChanged != null) {
                OnIndexChanged(this, EventArgs.Empty);
            }
        }
    }
}
