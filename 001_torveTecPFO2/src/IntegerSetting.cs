/*
 * Pairs a Charts.Measurement's text and value with a separate integer that callers can read and
 * replace.
 */
using System.Windows.Forms;

namespace torveTec.PFO2
{
	internal class IntegerSetting : Charts.Measurement
	{
		private int storedValue;

		public IntegerSetting(string text, double value, int id) : base(text, value)
		{
			storedValue = id;
		}

		public int GetStoredValue()
		{
			return storedValue;
		}

		public void SetStoredValue(int value)
		{
			storedValue = value;
		}
	}
}
