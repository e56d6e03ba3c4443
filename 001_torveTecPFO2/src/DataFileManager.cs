/*
 * Saves and opens a category data set as a zip archive with a .pfo extension. The archive holds
 * the data as XML with schema, a password hash entry and one caller-supplied text entry. Password
 * and PasswordHash are the shared state. LoadDataFile fills the hash from the file and Password
 * from a prompt, while ChangePassword sets both plus IsModified. Saving writes a fresh hash of
 * Password only when IsModified is set, and otherwise writes the stored hash again.
 */
using System;
using System.Data;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace torveTec.PFO2
{
	internal partial class DataFileManager
	{
		private const string PasswordEntry = "a";
		private const string DateEntry = "pe.date";
		private FinanceForm host;
		private bool isModified = false;
		private bool dateLoaded;
		private DateTime fileDate;
		private string password = string.Empty;
		private string passwordHash = string.Empty;
		internal DataFileManager (FinanceForm host) {
			this.host = host;
		}
		#region Properties
		internal FinanceForm Host {
			get { return this.host; }
		}
		private ZipFile Archive {
			get { return this.archive; }
			set { this.archive = value; }
		}
		private string PasswordEntryName {
			get { return PasswordEntry; }
		}
		internal string Password
		{
			get { return this.password; }
			set { this.password = value; }
		}
		internal string PasswordHash {
			get { return this.passwordHash; }
			set { this.passwordHash = value; }
		}
		internal bool IsModified {
			get { return this.isModified; }
			set { this.isModified = value; }
		}
		public string DateEntryName {
			get { return DateEntry; }
		}
		public bool DateLoaded
		{
			get { return this.dateLoaded; }
			set { this.dateLoaded = value; }
		}
		public DateTime FileDate
		{
			get { return this.fileDate; }
			set { this.fileDate = value; }
		}
		#endregion
		/// <summary>
		/// Reads from Archive, which must be set beforehand, and returns false when the date entry
		/// is absent. An unparsable date leaves FileDate at DateTime.MinValue, since TryParse sets
		/// its output to that on failure.
		/// </summary>
		private bool ReadFileDate() {
			ZipEntry entry = this.Archive.GetEntry(this.DateEntryName);
			if (entry == null) return false;
			using (StreamReader reader = new StreamReader(this.Archive.GetInputStream(entry))) {
				string text = reader.ReadToEnd();
				DateTime date;
				DateTime.TryParse (text, out date);
				this.FileDate = date;
			}
			return true;
		}
		
		#region Methods
		/// <summary>
		/// The writer buffers text, so Flush must run before the next PutNextEntry; without it the
		/// text would fall into the following entry.
		/// </summary>
		private void WriteEntry (ZipOutputStream zip, StreamWriter writer, string entryName, string content) {
			ZipEntry entry = new ZipEntry (entryName);
			zip.PutNextEntry (entry);
			writer.Write (content);
			writer.Flush();		
		}	
		private void WritePasswordEntry (ZipOutputStream zip, StreamWriter writer) {
			string hash = (IsModified ? HashPassword (Password) : this.PasswordHash);
			this.WriteEntry (zip, writer, this.PasswordEntryName, hash);
		}
		private void WriteDateEntry (ZipOutputStream zip, StreamWriter writer) {
			this.WriteEntry (zip, writer, this.DateEntryName, this.FileDate.ToString ("s"));
		}

		internal void SaveDataFile(CategorySelection dt, string fileName, string entryName, string content) {
			// The file lands in the configured folder with its extension forced to .pfo, so a
			// fileName of "budget.xml" becomes "budget.pfo" there.
			string path = System.IO.Path.Combine(host.Config.PfoFolder, fileName);
			path = System.IO.Path.ChangeExtension (path, ".pfo");			
			ZipOutputStream zip = new ZipOutputStream (System.IO.File.Create (path));
			zip.SetLevel (9);
			// Entries go in this order: the data set, then the password hash, then the caller's
			// entry.
			ZipEntry dataEntry = new ZipEntry (this.GetDataEntryName());
			zip.PutNextEntry (dataEntry);			
			dt.WriteXml (zip, System.Data.XmlWriteMode.WriteSchema);
			StreamWriter writer = new StreamWriter (zip);
			this.WritePasswordEntry (zip, writer);
			this.WriteEntry (zip, writer, entryName, content);
			zip.Finish();
			zip.Close();
		}
		
		internal void RefreshHostView() {
			host.RefreshView();
		}
		private string GetDataEntryName() {
			return "dataFile.pfo";
		}
		internal string HashPassword(string text) {
			// The text is UTF-8 encoded, turned into Base64, encoded again and hashed with SHA-1,
			// and the hash bytes are decoded back through UTF-8. Equal inputs always give equal
			// strings, which is what the comparisons in loading and saving rely on.
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			byte[] textBytes = encoding.GetBytes(text);
			string encoded = System.Convert.ToBase64String(textBytes);
			byte[] encodedBytes = encoding.GetBytes (encoded); 
			byte[] hash = sha.ComputeHash (encodedBytes);
			return encoding.GetString (hash); 
		}

		/// <summary>
		/// Opens the data file and checks the password stored there
		/// </summary>
		internal bool LoadDataFile(string fileName) {
			ZipFile file;
			try {
				// Any failure to open the file is shown to the user and reported as false.
				file = new ZipFile (System.IO.File.Open (fileName, System.IO.FileMode.Open));
			}
			catch (Exception ex) {
				string message = string.Format ("{0}", ex.Message);
				this.host.ShowMessage(message, false); return false;
			}
			ZipEntry entry = file.GetEntry (this.PasswordEntryName);
			// No password entry, or a stored hash equal to the hash of an empty password, means
			// the file opens without a prompt.
			if (entry == null) {this.Password = ""; file.Close(); return true;}
			using (StreamReader reader = new StreamReader (file.GetInputStream(entry))) {
				this.PasswordHash = reader.ReadToEnd();
			}
			if (this.PasswordHash == HashPassword(string.Empty)) {this.Password = ""; file.Close(); return true;}
			// The prompt receives this manager and the file name. Cancel aborts the load;
			// otherwise its Password becomes the session password, and the archive is closed on
			// every return path.
			PasswordPromptForm prompt = new PasswordPromptForm(this, fileName);
			if (prompt.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) {file.Close(); return false;}
			this.Password = prompt.Password;
			file.Close();
			return true;
		}
		internal void ChangePassword()
		{
			PasswordSetForm dialog = new PasswordSetForm (this);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// Setting IsModified makes the next save hash this Password instead of reusing the
				// hash read from the file.
				this.Password = dialog.GetNewPassword();
				this.PasswordHash = HashPassword(dialog.GetNewPassword());
				this.IsModified = true;
			}
		}
		
		#endregion
	}
}
