namespace torveTec.PFO2 {
	using System;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Tool window beside the register that lists every field of one transaction and its splits.
	/// </summary>
	public class DetailPopup : Form {
		private RegisterControl register;
		private TextBox detailText;

		public DetailPopup(RegisterControl register) {
			this.register = register;
			this.detailText = new TextBox();
			this.detailText.Dock = DockStyle.Fill;
			this.detailText.Multiline = true;
			this.detailText.ReadOnly = true;
			this.detailText.ScrollBars = ScrollBars.Vertical;
			this.Controls.Add(this.detailText);
			this.ClientSize = new Size(260, 200);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Transaction Details";
		}

		/// <summary>
		/// Shows the transaction at the given register row; an empty register shows nothing.
		/// </summary>
		internal void ShowRow(int index) {
			StringBuilder text = new StringBuilder();
			if (index < register.Grid.Items.Count) {
				CategoryBase node = register.Grid.Items[index] as CategoryBase;
				CategorySelection.SummaryRow row = register.CurrentLedger.Trans.FindById(node.Quantity);
				text.AppendFormat("Date:\t{0}\r\nNum:\t{1}\r\nDescription:\t{2}\r\nCategory:\t{3}\r\nAmount:\t{4:F}\r\nBalance:\t{5:F}\r\nNote:\t{6}\r\n",
					row.TrDate.ToShortDateString(), row.Reference, row.Description, register.GetCategoryText(row), row.Amount, node.Amount, row.Note);
				foreach (CategorySelection.TransSplitRow split in row.GetTransSplitRows()) {
					CategorySelection.AccountRow category = split.IsCategoryNull() ? null : register.CurrentLedger.Category.FindById(split.Category);
					text.AppendFormat("  {0}\t{1}\t{2:F}\r\n", split.Note, category == null ? "" : category.Name, split.Amount);
				}
			}
			detailText.Text = text.ToString();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Closing only hides the window, so the register can show it again.
			e.Cancel = true;
			Hide();
		}
	}
}
