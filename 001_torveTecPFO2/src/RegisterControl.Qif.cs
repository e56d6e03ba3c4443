namespace torveTec.PFO2 {
	using System.Collections;
	using System.IO;

	public partial class RegisterControl {
		// Reads a QIF file record by record: lines up to each '^' make one record. The sections
		// whose header is in qifLines (investments, other accounts, categories, classes,
		// memorised items) are skipped. Splits are attached once all records are in.
		void ImportQifFile(string path) {
			ArrayList lines = new ArrayList();
			ArrayList pendingSplits = new ArrayList();
			bool skip = false;
			string line;

			using (StreamReader reader = new StreamReader(path)) {
				while ((line = reader.ReadLine()) != null) {
					if (line.Trim().Length == 0) {
						continue;
					}
					if (line.StartsWith("!")) {
						skip = qifLines.Contains(line.Trim());
						continue;
					}
					if (line.StartsWith("^")) {
						if (!skip && lines.Count > 0) {
							ParseQifRecord(lines, pendingSplits);
						}
						lines.Clear();
						((FinanceForm)TopLevelControl).ProgressBar.PerformStep();
						continue;
					}
					lines.Add(line);
				}
			}

			AddPendingSplits(pendingSplits);
		}
	}
}
