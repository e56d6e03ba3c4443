using System;

namespace torveTec.PFO2
{
	/// <summary>
	/// Thrown when a file given to the version 1 import is not a version 1 data file.
	/// </summary>
	public class LegacyFormatException : Exception
	{
		public LegacyFormatException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
