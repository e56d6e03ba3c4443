/*
 * Searches and replaces text in the Description of the transactions shown in a register's grid.
 * Each grid item's Quantity is the id used to look the transaction up in CurrentLedger.Trans.
 * _selIndex holds the next row to examine and is shared by Find Next, Replace and Replace All. A
 * hit leaves it one past the matched row, and a miss leaves it at the item count, so the next Find
 * Next wraps to row 0. Closing only hides the form, so its texts survive between uses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public class FindReplaceForm : Form
	{
		private System.ComponentModel.IContainer components;
		private Label lblFind;
		private TextBox tbFind;
		private Label lblReplace;
		private TextBox tbReplace;
		private Button btnNext;
		private CheckBox ckField;
		private CheckBox ckCase;
		private Button btnReplace;
		private Button btnReplaceAll;
		private Button btnPickF;
		private Button btnPickR;
		private RegisterControl register;
		/// <summary>
		/// Next grid row to search; reset to 0 whenever the find text changes.
		/// </summary>
		int _selIndex;
		int _count;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		private void InitializeComponent() {
			this.lblFind = new System.Windows.Forms.Label();
			this.tbFind = new System.Windows.Forms.TextBox();
			this.lblReplace = new System.Windows.Forms.Label();
			this.tbReplace = new System.Windows.Forms.TextBox();
			this.btnNext = new System.Windows.Forms.Button();
			this.ckField = new System.Windows.Forms.CheckBox();
			this.ckCase = new System.Windows.Forms.CheckBox();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.btnPickF = new System.Windows.Forms.Button();
			this.btnPickR = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.lblFind.AutoSize = true;
			this.lblFind.Location = new System.Drawing.Point(10, 16);
			this.lblFind.Name = "label1";
			this.lblFind.Size = new System.Drawing.Size(54, 13);
			this.lblFind.TabIndex = 0;
			this.lblFind.Text = "&Find what";
			// 
			// tbFind
			// 
			this.tbFind.Location = new System.Drawing.Point(85, 13);
			this.tbFind.Name = "tbFind";
			this.tbFind.Size = new System.Drawing.Size(117, 21);
			this.tbFind.TabIndex = 1;
			this.tbFind.TextChanged += new System.EventHandler(this.OnFindTextChanged);
			// 
			// label2
			// 
			this.lblReplace.AutoSize = true;
			this.lblReplace.Location = new System.Drawing.Point(10, 42);
			this.lblReplace.Name = "label2";
			this.lblReplace.Size = new System.Drawing.Size(68, 13);
			this.lblReplace.TabIndex = 3;
			this.lblReplace.Text = "Replace &with";
			// 
			// tbReplace
			// 
			this.tbReplace.Location = new System.Drawing.Point(85, 39);
			this.tbReplace.Name = "tbReplace";
			this.tbReplace.Size = new System.Drawing.Size(117, 21);
			this.tbReplace.TabIndex = 4;
			this.tbReplace.TextChanged += new System.EventHandler(this.OnReplaceTextChanged);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnNext.Enabled = false;
			this.btnNext.Location = new System.Drawing.Point(7, 111);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(70, 23);
			this.btnNext.TabIndex = 8;
			this.btnNext.Text = "Find &Next";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.OnFindNextClick);
			// 
			// ckField
			// 
			this.ckField.AutoSize = true;
			this.ckField.Checked = true;
			this.ckField.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckField.Location = new System.Drawing.Point(15, 78);
			this.ckField.Name = "ckField";
			this.ckField.Size = new System.Drawing.Size(109, 17);
			this.ckField.TabIndex = 6;
			this.ckField.Text = "&Match whole field";
			this.ckField.UseVisualStyleBackColor = true;
			// 
			// ckCase
			// 
			this.ckCase.AutoSize = true;
			this.ckCase.Location = new System.Drawing.Point(138, 78);
			this.ckCase.Name = "ckCase";
			this.ckCase.Size = new System.Drawing.Size(80, 17);
			this.ckCase.TabIndex = 7;
			this.ckCase.Text = "Match &case";
			this.ckCase.UseVisualStyleBackColor = true;
			// 
			// btnReplace
			// 
			this.btnReplace.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnReplace.Enabled = false;
			this.btnReplace.Location = new System.Drawing.Point(81, 111);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(70, 23);
			this.btnReplace.TabIndex = 9;
			this.btnReplace.Text = "&Replace";
			this.btnReplace.UseVisualStyleBackColor = true;
			this.btnReplace.Click += new System.EventHandler(OnReplaceClick);
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnReplaceAll.Enabled = false;
			this.btnReplaceAll.Location = new System.Drawing.Point(155, 111);
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size(70, 23);
			this.btnReplaceAll.TabIndex = 10;
			this.btnReplaceAll.Text = "Replace &All";
			this.btnReplaceAll.UseVisualStyleBackColor = true;
			this.btnReplaceAll.Click += new System.EventHandler(this.OnReplaceAllClick);
			// 
			// btnPickF
			// 
			this.btnPickF.FlatAppearance.BorderSize = 0;
			this.btnPickF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPickF.Location = new System.Drawing.Point(204, 13);
			this.btnPickF.Name = "btnPickF";
			this.btnPickF.Size = new System.Drawing.Size(18, 20);
			this.btnPickF.TabIndex = 2;
			this.btnPickF.Text = "«";
			this.btnPickF.UseVisualStyleBackColor = true;
			this.btnPickF.Click += new System.EventHandler(OnPickFindClick);
			// 
			// btnPickR
			// 
			this.btnPickR.FlatAppearance.BorderSize = 0;
			this.btnPickR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPickR.Location = new System.Drawing.Point(204, 39);
			this.btnPickR.Name = "btnPickR";
			this.btnPickR.Size = new System.Drawing.Size(18, 20);
			this.btnPickR.TabIndex = 5;
			this.btnPickR.Text = "«";
			this.btnPickR.UseVisualStyleBackColor = true;
			this.btnPickR.Click += new System.EventHandler(this.OnPickReplaceClick);
			// 
			// FindReplaceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(233, 141);
			this.Controls.Add(this.btnPickR);
			this.Controls.Add(this.btnPickF);
			this.Controls.Add(this.btnReplaceAll);
			this.Controls.Add(this.btnReplace);
			this.Controls.Add(this.ckCase);
			this.Controls.Add(this.ckField);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.tbReplace);
			this.Controls.Add(this.lblReplace);
			this.Controls.Add(this.tbFind);
			this.Controls.Add(this.lblFind);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FindReplaceForm";
			this.ShowInTaskbar = false;
			this.Text = "Find and Replace";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#region Properties
		private string FindText {
			get { return tbFind.Text; }
		}
		private string ReplaceText {
			get { return tbReplace.Text; }
		}
		private bool MatchWholeField {
			get { return ckField.Checked; }
		}
		private bool MatchCase {
			get { return ckCase.Checked; }
		}
		internal int CurrentIndex 
		{
			get { return this._selIndex; }
			set { this._selIndex = value; }
		}
		#endregion

		public FindReplaceForm(RegisterControl register) {
			InitializeComponent();
			this.register = register;
			this.register.Grid.SelectionChanged += new EventHandler(this.OnGridSelectionChanged);
			// The pick buttons start as the register's selection stands, not enabled over no row.
			OnGridSelectionChanged(this, EventArgs.Empty);
		}
    		
    	#region Event Handlers
		private void OnGridSelectionChanged(object sender, EventArgs e) {
    		// The pick buttons read SelectedIndices[0], so they are enabled only while a row is
    		// selected.
    		btnPickF.Enabled = btnPickR.Enabled = this.register.Grid.SelectedIndices.Count > 0;
    	}
    	private void OnFindTextChanged(object sender, EventArgs e) {
    		this._selIndex = 0;
    		this._count = 0;
    		btnNext.Enabled = this.FindText.Length > 0;
    		btnReplace.Enabled = btnReplaceAll.Enabled = (this.ReplaceText.Length > 0 && this.FindText.Length > 0);
    	}
    	private void OnReplaceTextChanged(object sender, EventArgs e) {
    		btnReplace.Enabled = btnReplaceAll.Enabled = (this.ReplaceText.Length > 0 && this.FindText.Length > 0);
    	}
		private void OnFindNextClick(object sender, EventArgs e) {
			// After a miss the search wraps to the top; otherwise it starts after the highlighted
			// row, so with row 3 selected the search begins at row 4.
			if (this._selIndex == this.register.Grid.Items.Count) {
				this._selIndex = 0;
			} 
			else if (this.register.Grid.SelectedIndices.Count > 0) {
				this._selIndex = (int)this.register.Grid.SelectedIndices[0] + 1;
			}
			this.FindNext();
		}
    	private void OnReplaceClick(object sender, EventArgs e) {
    		// The search starts at the highlighted row, so the match Find Next showed is the one replaced.
    		if (this.register.Grid.SelectedIndices.Count > 0)
    			this._selIndex = (int)this.register.Grid.SelectedIndices[0];
    		this.ReplaceCurrent();	
    	}
		private void OnReplaceAllClick(object sender, EventArgs e) {
			this.ReplaceAll();
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Cancelling the close and hiding keeps the form and its search state for reuse.
			e.Cancel = true;
			this.Hide();
		}
    	#endregion
    	
    	#region Operations
    	private int Match(string text, string find) {
    		// Returns 0 on a hit and -1 otherwise, matching the string.Compare result FindNext
    		// tests for. An empty find string never matches non-empty text, but it matches empty
    		// text, since IndexOf then returns 0.
    		if (text.Length > 0 && find.Equals(string.Empty))
    			return -1;
    		int position = -1; int result = -1;
    		if (this.MatchCase == false)	{
    			find = find.ToUpper();
    			text = text.ToUpper();
    		}
    		position = text.IndexOf(find,0);
    		if (position != -1) result = 0;
    		return result;
   		}
    	private string Substitute(string text, string find, string replacement) {
    		if (this.MatchWholeField == false)
    		{
    			// Outside whole-field mode only the first occurrence is replaced. For example,
    			// "Rent May" with find "may" and replacement "June", ignoring case, splits at 5
    			// into "Rent " and "" and gives "Rent June". In whole-field mode, or when the text
    			// is absent, the whole replacement is returned.
    			int position = this.MatchCase ? text.IndexOf(find) : text.IndexOf(find, StringComparison.CurrentCultureIgnoreCase);
    			if (position != -1)
    			{
    				string head = text.Substring(0, position);
    				string tail = text.Substring(position + find.Length);
    				return head + replacement + tail;
    			}
    		}
    		return replacement;
    	}
    	private bool FindNext() 
    	{
    		for (int index = this._selIndex; index < this.register.Grid.Items.Count; index++)
    		{
    			CategoryBase item = this.register.Grid.Items[index] as CategoryBase;
 				CategorySelection.SummaryRow row = this.register.CurrentLedger.Trans.FindById(item.Quantity);
    			string field = row.Description;
    			int result = -2;
    			if (this.MatchWholeField) {
    				// string.Compare's third argument is ignoreCase, so the case box is negated.
    				result = string.Compare(this.FindText, field, !this.MatchCase);
    			} 
    			else {
    				result = this.Match(field, this.FindText);
    			}
    			if (result == 0) {
    				this.register.Grid.ScrollToItem(index, true);
    				this._selIndex = index + 1;
    				this._count++;
    				return true;
    			}
    			// Each row that misses clears the grid selection.
    			this.register.Grid.SelectedIndex = -1;
   			}
    		// Leaving the index at the count makes the next Find Next start over at row 0.
    		this._selIndex = this.register.Grid.Items.Count;
    		string message = string.Format("{0} not found", this.FindText);
			((FinanceForm)this.register.TopLevelControl).SetStatusMessage (message, 2000);
    		return false;
    	}
    	private void ReplaceCurrent() {
    		if (this.FindNext()) {
    			// FindNext has advanced the index past the hit, so the matched row is the one
    			// before it.
    			CategoryBase item = (this.register.Grid.Items[this._selIndex - 1]) as CategoryBase;
    			CategorySelection.SummaryRow row = this.register.CurrentLedger.Trans.FindById(item.Quantity);
    			string replaced = this.Substitute(row.Description, this.FindText, this.ReplaceText);
    			row.Description = replaced;
    		}
    	}
    	private void ReplaceAll() {
    		// Each hit moves the index past the replaced row, so the loop ends even when the
    		// replacement still contains the find text.
    		this._selIndex = 0;
    		int replacedCount = 0;
    		while (this.FindNext())
    		{
    			CategoryBase item = (this.register.Grid.Items[this._selIndex - 1]) as CategoryBase;
    			CategorySelection.SummaryRow row = this.register.CurrentLedger.Trans.FindById(item.Quantity);
    			string replaced = this.Substitute(row.Description, this.FindText, this.ReplaceText);
    			row.Description = replaced;
    			replacedCount++;
    		}
    		if (replacedCount > 0) {
    			string message = string.Format("{0} instances of {1} replaced", replacedCount, this.FindText);
				((FinanceForm)this.register.TopLevelControl).SetStatusMessage (message, 3000);
    		}
    	}
    	#endregion
    	
    	private void OnPickFindClick(object sender, EventArgs e) {
    		// The button is enabled only with a selection, so SelectedIndices holds at least one
    		// entry here.
    		int index = (int)(this.register.Grid.SelectedIndices[0]);
    		CategoryBase item = this.register.Grid.Items[index] as CategoryBase;
			CategorySelection.SummaryRow row = this.register.CurrentLedger.Trans.FindById(item.Quantity);
			this.tbFind.Text = row.Description;
    	}
    	
    	private void OnPickReplaceClick(object sender, EventArgs e) {
    		int index = (int)(this.register.Grid.SelectedIndices[0]);
    		CategoryBase item = this.register.Grid.Items[index] as CategoryBase;
			CategorySelection.SummaryRow row = this.register.CurrentLedger.Trans.FindById(item.Quantity);
			this.tbReplace.Text = row.Description;
    	}
    }
}
