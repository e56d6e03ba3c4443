/*
 * Makes a period end copy of the ledger: the copy keeps transactions up to and including the
 * chosen date and is saved as a separate data file. The live ledger drops those rows and gets one
 * Balance Brought Forward row per account, dated on the period end. The name box is refilled
 * whenever the date changes, and OK stays enabled only while a name is present. Process then
 * carries out the steps in order and reports each one on the owner's progress bar.
 */
using System;
using Ledger = torveTec.PFO2.CategorySelection;
using System.IO;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;

namespace torveTec.PFO2 {
	public partial class PeriodEndCopyForm : OptionsFormBase {

		private System.ComponentModel.IContainer		components = null;
		private DateTimePicker							dateTimePicker1;
		private TextBox									tbName;
		private Label									label1;
		private ShadowDialogs.TitledGroupBox			wdGroupBox1;
		private ShadowDialogs.TitledGroupBox			wdGroupBox2;

		private Ledger						mpf;
		private FinanceForm				owner;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent(){

			this.dateTimePicker1	= new DateTimePicker();
			this.tbName	= new TextBox();
			this.wdGroupBox1	= new ShadowDialogs.TitledGroupBox();
			this.wdGroupBox2	= new ShadowDialogs.TitledGroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.wdGroupBox1.SuspendLayout();
			this.wdGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location=new System.Drawing.Point(41, 165);
			// 
			// CancelButton
			// 
			this.CancelButton.Location=new System.Drawing.Point(122, 165);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Format = DateTimePickerFormat.Short;
			this.dateTimePicker1.Location=new System.Drawing.Point(62, 25);
			this.dateTimePicker1.Name="dateTimePicker1";
			this.dateTimePicker1.Size=new System.Drawing.Size(84, 21);
			this.dateTimePicker1.TabIndex=0;
			// 
			// tbName
			// 
			this.tbName.Location=new System.Drawing.Point(14, 24);
			this.tbName.Name="tbName";
			this.tbName.Size=new System.Drawing.Size(180, 21);
			this.tbName.TabIndex=0;
			this.tbName.WordWrap = false;
			// 
			// wdGroupBox1
			// 
			this.wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBox1.SetCaption("Period End Date");
			this.wdGroupBox1.Controls.Add(this.dateTimePicker1);
			this.wdGroupBox1.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBox1.SetGradientAngle(0F);
			this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBox1.SetFillBackground(false);
			this.wdGroupBox1.Location = new System.Drawing.Point(12, 11);
			this.wdGroupBox1.Name = "wdGroupBox1";
			this.wdGroupBox1.Size = new System.Drawing.Size(208, 58);
			this.wdGroupBox1.TabIndex = 0;
			this.wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBox1.SetRoundCorners(false);
			// 
			// wdGroupBox2
			// 
			this.wdGroupBox2.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
			this.wdGroupBox2.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
			this.wdGroupBox2.SetCaption("Copy File Name");
			this.wdGroupBox2.Controls.Add(this.label1);
			this.wdGroupBox2.Controls.Add(this.tbName);
			this.wdGroupBox2.SetEdges(Borders.BorderEdges.All);
			this.wdGroupBox2.SetGradientAngle(0F);
			this.wdGroupBox2.SetGradientStartColor(System.Drawing.Color.Empty);
			this.wdGroupBox2.SetGradientEndColor(System.Drawing.Color.Empty);
			this.wdGroupBox2.SetFillBackground(false);
			this.wdGroupBox2.Location = new System.Drawing.Point(12, 75);
			this.wdGroupBox2.Name = "wdGroupBox2";
			this.wdGroupBox2.Size = new System.Drawing.Size(208, 74);
			this.wdGroupBox2.TabIndex = 1;
			this.wdGroupBox2.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
			this.wdGroupBox2.SetRoundCorners(false);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(196, 18);
			this.label1.TabIndex = 7;
			this.label1.Text = "Located in Data Folder";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PeriodEndCopyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(233, 193);
			this.Controls.Add(this.wdGroupBox2);
			this.Controls.Add(this.wdGroupBox1);
			this.Name = "PeriodEndCopyForm";
			this.Text = "Period End Copy";
			this.Controls.SetChildIndex(this.CancelButton, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.Controls.SetChildIndex(this.wdGroupBox1, 0);
			this.Controls.SetChildIndex(this.wdGroupBox2, 0);
			this.wdGroupBox1.ResumeLayout(false);
			this.wdGroupBox2.ResumeLayout(false);
			this.wdGroupBox2.PerformLayout();
			this.ResumeLayout(false);
		}

		public PeriodEndCopyForm(ref Ledger pf, FinanceForm owner){
			
			this.InitializeComponent();

			this.mpf = pf;
			this.owner = owner;

			this.dateTimePicker1.ValueChanged	+= new EventHandler(cbDate_ValueChanged);
			this.tbName.TextChanged				+= new EventHandler(tbName_TextChanged);
			this.OkButton.Click						+= new EventHandler(btOkay_Click);

			// Handlers are attached first, so this change fills in the default name and, through
			// it, sets the OK state.
			this.dateTimePicker1.Value			= DateTime.Today;
		}

		private void cbDate_ValueChanged(object sender, System.EventArgs e){
			this.UpdateName();
		}

		private void tbName_TextChanged(object sender, System.EventArgs e){
			this.OkButton.Enabled = (this.tbName.TextLength > 0);
		}

		private void btOkay_Click(object sender, System.EventArgs e){
			this.Process();
		}

		private void UpdateName(){
			// The data file's base name, then " Ending ", then the date as six yyMMdd digits.
			this.tbName.Text = string.Format("{0} Ending {1}",
				Path.GetFileNameWithoutExtension(this.owner.Config.DataFileName),
				this.dateTimePicker1.Value.ToString("yyMMdd"));
		}

		private void Process(){

			int			indx;
			DateTime	dt			= this.dateTimePicker1.Value;
			// LCID 1033 is US English; writing the boundary in that culture keeps the #...# filter
			// literal the same whatever the user's regional settings.
			IFormatProvider		format		= new CultureInfo(1033, true);
			// For a period end at 15:00 on some day, nextDate falls on the following day, and
			// .Date below trims it to midnight.
			DateTime	nextDate	= dt.AddDays(1);

			this.owner.SetProgressStatus("Making Period End Copy ...", true, true);
			this.owner.ProgressBar.Maximum = 6;

			Ledger		npf	= (this.mpf.Copy() as Ledger);
			this.owner.ProgressBar.PerformStep();

			// The copy carries no recurring entries.
			npf.Recur.Clear();

			// Both filters use one boundary, dt + 1 at midnight. The copy keeps rows before it, all
			// of the period end date, and the live ledger keeps rows from it on.
			string	filter		= string.Format("TRDATE >= #{0}#", nextDate.Date.ToString(format));
			DataView	vwAfter		= new DataView(npf.Trans, filter,"TRDATE",System.Data.DataViewRowState.CurrentRows);
			// Deletes from the last index down, because each delete drops the row from the
			// filtered view and shifts the rows after it.
			indx = vwAfter.Count - 1;
			for(; indx >= 0; indx--){
				vwAfter.Delete(indx);
			}

			// Commits the deletions so the removed rows leave the copy's table before it is saved.
			npf.AcceptChanges();
			this.owner.ProgressBar.PerformStep();

			filter = string.Format("TRDATE < #{0}#", nextDate.Date.ToString(format));
			DataView	vwBefore	= new DataView(this.mpf.Trans, filter,"TRDATE",System.Data.DataViewRowState.CurrentRows);
			indx = vwBefore.Count - 1;
			for(; indx >= 0; indx--){
				vwBefore.Delete(indx);
			}
			vwBefore.Dispose();
			
			this.owner.ProgressBar.PerformStep();

			decimal balance;
			CategorySelection.SummaryRow	row;

			foreach(CategorySelection.TransactionRow ac in npf.Accounts){
				
				// vwAfter is reused over the copy, which now holds only rows before the boundary,
				// so this filter sums one account's period history; rows of 100, -30 and 5 give
				// 75.
				vwAfter.RowFilter = string.Format("AC_ID = {0}", ac.Id);
				balance = this.ComputeBalance(vwAfter);

				row = this.mpf.Trans.NewTransRow();
				row.AccountId = ac.Id;
				row.Amount = balance;
				row.Description = "Balance Brought Forward";
				// Dated on the period end itself, so the carried balance comes before every row
				// the live ledger still holds.
				row.TrDate = dt;
				this.mpf.Trans.Rows.Add(row);
			}

			this.owner.ProgressBar.PerformStep();

			// Saved under the typed name, with the period end written in the sortable "s" format.
			this.owner.Document.SaveDataFile(npf, this.tbName.Text, this.owner.Document.DateEntryName, dt.ToString("s"));
			
			this.owner.ProgressBar.PerformStep();

			vwAfter.Dispose();
			npf.Dispose();

			// The shown register lets go of the moved rows and lists the brought-forward ones.
			this.owner.RefreshView();
			this.owner.ClearProgress();
		}

		private decimal ComputeBalance(DataView vw){
			decimal	balance	= 0;
			CategorySelection.SummaryRow	row;
			foreach(DataRowView rv in vw){
				row = rv.Row as CategorySelection.SummaryRow;
				balance += row.Amount;
			}
			return balance;
		}
	}
}
