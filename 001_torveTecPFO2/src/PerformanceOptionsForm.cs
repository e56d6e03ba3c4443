/*
 * Builds a small options dialog with a spinner for the column count and a check box, and exposes
 * both as read-write properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Options of the budget performance report: how many period columns to print and whether
	/// to print both views.
	/// </summary>
	public class PerformanceOptionsForm : OptionsFormBase
	{
		private NumericUpDown udColumns;
		private CheckBox ckBoth;

		public PerformanceOptionsForm()
		{
			Label label = new Label();
			this.udColumns = new NumericUpDown();
			this.ckBoth = new CheckBox();
			label.AutoSize = true;
			label.Location = new Point(12, 14);
			label.Text = "&Columns";
			this.udColumns.Location = new Point(90, 12);
			// Columns is kept between 1 and 12; like NumericUpDown, the setter throws for any
			// value outside this range.
			this.udColumns.Minimum = 1;
			this.udColumns.Maximum = 12;
			this.udColumns.Size = new Size(50, 21);
			this.ckBoth.AutoSize = true;
			this.ckBoth.Location = new Point(12, 44);
			this.ckBoth.Text = "Print &both";
			this.Controls.AddRange(new Control[] { label, this.udColumns, this.ckBoth });
			// With manual placement the form opens at its Location rather than centred.
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Options";
		}

		internal int Columns
		{
			get { return (int)this.udColumns.Value; }
			set { this.udColumns.Value = value; }
		}

		internal bool PrintBoth
		{
			get { return this.ckBoth.Checked; }
			set { this.ckBoth.Checked = value; }
		}
	}
}
