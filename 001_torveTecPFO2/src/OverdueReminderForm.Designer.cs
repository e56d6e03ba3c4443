using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public class OverdueReminderForm : Form
	{
		private System.ComponentModel.IContainer components;
		private Label lblOverdue;
		private ListBox lstAccounts;
		
		public ListBox OverdueList
		{
			get { return lstAccounts; }
		}
		
		public OverdueReminderForm()
		{
			this.InitializeComponent();
			this.OverdueList.Sorted = true;
			this.FormClosing += new FormClosingEventHandler (this.HideOnUserClose);
		}
		
		private void HideOnUserClose (object sender, FormClosingEventArgs e) {
			if (e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				HideKeepingOwner();
			}
		}
		
		private void HideKeepingOwner() {
			Form owner = this.Owner; this.Owner = null;
			this.Hide();
			this.Owner = owner;
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		private void InitializeComponent() {
			this.lblOverdue = new System.Windows.Forms.Label();
			this.lstAccounts = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.lblOverdue.AutoSize = true;
			this.lblOverdue.Location = new System.Drawing.Point(17, 7);
			this.lblOverdue.Name = "label1";
			this.lblOverdue.Size = new System.Drawing.Size(216, 13);
			this.lblOverdue.TabIndex = 1;
			this.lblOverdue.Text = "These accounts have overdue transactions:";
			// 
			// listBox1
			// 
			this.lstAccounts.FormattingEnabled = true;
			this.lstAccounts.Items.AddRange(new object[] {
			"1",
			"2",
			"3",
			"4",
			"5"});
			this.lstAccounts.Location = new System.Drawing.Point(19, 28);
			this.lstAccounts.Name = "listBox1";
			this.lstAccounts.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstAccounts.Size = new System.Drawing.Size(215, 69);
			this.lstAccounts.TabIndex = 2;
			// 
			// RecurOverDueForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Ivory;
			this.ClientSize = new System.Drawing.Size(253, 103);
			this.Controls.Add(this.lstAccounts);
			this.Controls.Add(this.lblOverdue);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecurOverDueForm";
			this.Opacity = 0.9D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Reminder";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
