using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace torveTec.PFO2
{
	/// <summary>
	/// Reading a .pfo file back into the ledger, and restoring one from a backup.
	/// </summary>
	internal partial class DataFileManager
	{
		private ZipFile archive;

		/// <summary>
		/// Reads the data entry into the ledger and, when the file has one, its period end date.
		/// LoadDataFile checks the password first.
		/// </summary>
		internal bool ReadDataFile(CategorySelection dt, string fileName)
		{
			try
			{
				this.Archive = new ZipFile(File.OpenRead(fileName));
				ZipEntry entry = this.Archive.GetEntry(this.GetDataEntryName());
				if (entry == null)
					return false;
				dt.ReadXml(this.Archive.GetInputStream(entry), XmlReadMode.IgnoreSchema);
				this.DateLoaded = this.ReadFileDate();
				return true;
			}
			catch (Exception ex)
			{
				this.host.ShowMessage(ex.Message, false);
				return false;
			}
			finally
			{
				if (this.Archive != null)
					this.Archive.Close();
				this.Archive = null;
			}
		}

		/// <summary>
		/// Replaces the ledger's rows with those of a chosen backup; the next save writes them to
		/// the data file in use. The backup is read apart first and merged whole, so a file that
		/// cannot be read leaves the ledger as it was and the shown views never meet a half-read row.
		/// </summary>
		internal void RestoreBackup(CategorySelection dt)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.InitialDirectory = host.Config.BackupFolder;
			dialog.Filter = "PFO Data files (*.pfo)|*.pfo";
			CategorySelection backup = new CategorySelection();
			if (dialog.ShowDialog() != DialogResult.OK || !this.LoadDataFile(dialog.FileName) || !this.ReadDataFile(backup, dialog.FileName))
				return;
			dt.Clear();
			dt.Merge(backup);
			this.IsModified = true;
			this.RefreshHostView();
		}
	}
}
