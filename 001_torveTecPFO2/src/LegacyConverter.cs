using System;
using System.Data;
using System.IO;
using System.Xml;

namespace torveTec.PFO2
{
	/// <summary>
	/// Converts a version 1 data file for the import. A version 1 file is an XML data set whose
	/// tables and columns are those the import reads; the converter reads it into those typed
	/// tables (a missing number or text becomes 0 or empty) and writes it out with its schema.
	/// </summary>
	internal static class LegacyConverter
	{
		// table:column list; =i int, =m decimal, =d date, plain text otherwise
		private static readonly string[] Version1Tables = {
			"ACCOUNTS:AC_ID=i,NAME,BALANCE=m,FLAGS=i,BANK,DESCRIPTION,WEB,SORT_CODE,ACNUMBER,COMMENT,LAST_TRANS=d,LAST_RECON=d",
			"CATEGORY:CAT_ID=i,NAME,PARENT_ID=i",
			"TRANS:TR_ID=i,AC_ID=i,TRDATE=d,REF,FLAGS=i,CLR=i,PAYEE,MEMO,TX=i,RECEIVE=m,SPEND=m,CAT",
			"RECUR:RECUR_ID=i,AC_ID=i,DUE_DATE=d,REF,PAYEE,MEMO,CAT,FLAGS=i,AMOUNT=m,TX_TO_AC=i,TR_TYPE=i,REMIND=i,EVERY=i,SPLIT=i",
			"TRANS_SPLIT:ID=i,TR_ID=i,NAME,NOTE,AMOUNT=m",
			"INVESTMENT:INV_ID=i,NAME,BALANCE=m,DESCRIPTION,FIN_INST,WEB,LAST_TRANS=d,DIV,INUMBER,NOTE",
			"ITRANS:INV_ID=i,TRTYPE=i,TRDATE=d,DESCRIPTION,AMOUNT=m,PRICE=m,QTY=m",
			"IPRICES:INV_ID=i,TRDATE=d,PRICE=m" };

		/// <summary>
		/// Reads a version 1 file from input and writes the XML data set the import reads to
		/// output. Anything that is not a version 1 file throws LegacyFormatException.
		/// </summary>
		internal static void Convert(Stream input, Stream output)
		{
			DataSet data = new DataSet("PFO");
			foreach (string table in Version1Tables)
			{
				string[] parts = table.Split(':');
				DataTable t = data.Tables.Add(parts[0]);
				foreach (string column in parts[1].Split(','))
				{
					string[] c = column.Split('=');
					Type type = c.Length == 1 ? typeof(string) : c[1] == "i" ? typeof(int) : c[1] == "m" ? typeof(decimal) : typeof(DateTime);
					t.Columns.Add(c[0], type);
				}
			}
			try
			{
				data.ReadXml(input, XmlReadMode.IgnoreSchema);
			}
			catch (Exception ex)
			{
				if (ex is XmlException || ex is FormatException || ex is ArgumentException)
					throw new LegacyFormatException("Not a version 1 data file", ex);
				throw;
			}
			// Every version 1 data file has its accounts and categories.
			if (data.Tables["ACCOUNTS"].Rows.Count == 0 && data.Tables["CATEGORY"].Rows.Count == 0)
				throw new LegacyFormatException("Not a version 1 data file", null);
			foreach (DataTable t in data.Tables)
				foreach (DataRow row in t.Rows)
					foreach (DataColumn c in t.Columns)
						if (row.IsNull(c) && c.DataType != typeof(DateTime))
							row[c] = c.DataType == typeof(string) ? (object)string.Empty : System.Convert.ChangeType(0, c.DataType);
			data.WriteXml(output, XmlWriteMode.WriteSchema);
		}
	}
}
