/*
 * A report filter control that holds a period preset and a start and end date. It edits these
 * through ReportPeriodPopup and turns them into a date-range filter expression, a short display
 * text, and a comma-separated stored value that ParseAccountId reads back.
 */
using System;
using torveTec.PFO2;
namespace torveTec.PFO2
{
	public class PeriodPicker : ReportPickerBase
	{
		private System.ComponentModel.IContainer components;
		private PeriodPreset period;
		private DateTime startDate;
		private DateTime endDate;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			((System.Windows.Forms.Control)this.mainHeaderBar1).SuspendLayout();
			this.SuspendLayout();
			this.mainHeaderBar1.SetCaption("&Period");
			this.pickButton.Text = "Z";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.Name = "RptPickerPeriod";
			((System.Windows.Forms.Control)this.mainHeaderBar1).ResumeLayout(false);
			this.ResumeLayout(false);
		}
		internal PeriodPreset Period
		{
			get
			{
				return this.period;
			}
			set
			{
				this.period = value;
			}
		}
		internal DateTime StartDate
		{
			get
			{
				return this.startDate;
			}
			set
			{
				this.startDate = value;
			}
		}
		internal DateTime EndDate
		{
			get
			{
				return this.endDate;
			}
			set
			{
				this.endDate = value;
			}
		}
		public PeriodPicker()
		{
			this.InitializeComponent();
		}
		protected override void OnPickClicked()
		{
			ReportPeriodPopup popup = new ReportPeriodPopup(this);
			System.Drawing.Point location = base.PointToScreen(this.pickButton.Location);
			// Places the popup just below the pick button, in screen coordinates.
			popup.Location = new System.Drawing.Point(location.X, location.Y + this.pickButton.Height);
			popup.SelectedPeriod = this.period;
			popup.StartDate = this.startDate;
			popup.EndDate = this.endDate;
			// Values are copied back only on OK; a cancel keeps the current period and dates.
			if (popup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.period = popup.SelectedPeriod;
				this.endDate = popup.EndDate;
				this.startDate = popup.StartDate;
				this.UpdateDisplayText();
			}
			base.OnPickClicked();
		}
		protected override string FormatDisplayText()
		{
			if (this.period == PeriodPreset.None)
			{
				// With no preset, no filter expression is produced.
				return null;
			}
			// Culture 1033 (en-US) fixes the date format in the expression, whatever the user's
			// locale.
			System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo(1033, false);
			// Adding a day and using < makes the whole end day count; an end of 31 January yields
			// TRDATE < 1 February.
			DateTime dateTime = this.endDate.AddDays(1.0);
			string text = this.startDate.ToString(provider);
			string text2 = dateTime.ToString(provider);
			return string.Format("(TRDATE >= #{0}# AND TRDATE < #{1}#)", text, text2);
		}
		protected override void ClearCategories()
		{
			this.period = PeriodPreset.None;
			this.SetDisplayText("");
		}
		private void UpdateDisplayText()
		{
			string text = string.Empty;
			if (this.period == PeriodPreset.Custom)
			{
				text = string.Format("{0} - {1}", this.startDate.ToShortDateString(), this.endDate.ToShortDateString());
			}
			else
			{
				// Non-custom presets show their enum name, for example "LastMonth".
				text = Enum.GetName(typeof(PeriodPreset), this.period);
			}
			this.SetDisplayText(text);
		}
		protected override string FormatValueText()
		{
			// Produces a string such as "3,start,end", with dates in the current culture's short
			// format, which DateTime.TryParse in ParseAccountId reads back.
			return string.Format("{0},{1},{2}", (int)this.period, this.StartDate.ToShortDateString(), this.EndDate.ToShortDateString());
		}
		protected override void ParseAccountId(string value)
		{
			string[] array = value.Split(new char[]
			{
				','
			});
			if (array.Length > 0)
			{
				int num;
				// If the first part is not a number, the current period is kept.
				if (int.TryParse(array[0], out num))
				{
					this.period = (PeriodPreset)num;
				}
				// A date that fails to parse leaves the current date in place.
				DateTime date;
				if (DateTime.TryParse(array[1], out date)) this.startDate = date;
				if (DateTime.TryParse(array[2], out date)) this.endDate = date;
				this.UpdateDisplayText();
			}
		}
	}
}
