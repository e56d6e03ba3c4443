namespace torveTec.PFO2
{
	/// <summary>
	/// A grid list row that keeps the id of the record it shows.
	/// </summary>
	internal partial class CategoryBase
	{
		private int quantity;
		private decimal amount;

		internal CategoryBase(int id)
		{
			this.quantity = id;
		}

		internal CategoryBase(int id, string name) : base(name)
		{
			this.quantity = id;
		}

		/// <summary>
		/// The record's id, which the rows keep as their Quantity.
		/// </summary>
		public int Id
		{
			get { return this.quantity; }
		}
	}

	internal partial class DetailedRecord
	{
		private System.Collections.ArrayList items;
		private bool flagged;
		private decimal amount;

		/// <summary>
		/// A total row: the base Amount takes baseAmount and this row's Amount takes amount.
		/// </summary>
		internal DetailedRecord(int id, string sName, decimal baseAmount, decimal amount) : base(id, sName)
		{
			base.Amount = baseAmount;
			this.amount = amount;
		}
	}
}
