using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// Holds one int, which starts at 0 until it is set.
	/// </summary>
	internal class IntegerSetting : BaseForm
	{
		private int storedValue;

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
