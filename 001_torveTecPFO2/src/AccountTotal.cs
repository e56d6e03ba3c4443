namespace torveTec.PFO2
{
	/// <summary>
	/// A name with its total, such as a category's sum in the account analysis.
	/// </summary>
	internal class AccountTotal
	{
		internal string Name;
		internal decimal Total;

		internal AccountTotal()
		{
		}

		internal AccountTotal(string name, decimal total)
		{
			this.Name = name;
			this.Total = total;
		}
	}
}
