namespace torveTec.PFO2
{
	/// <summary>
	/// A grid list row that keeps the id of the record it shows.
	/// </summary>
	internal partial class CategoryBase
	{
		private int id;
		private int quantity;
		private decimal amount;

		internal CategoryBase(int id)
		{
			this.id = id;
		}

		internal CategoryBase(int id, string name) : base(name)
		{
			this.id = id;
		}

		public int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
	}

	internal partial class DetailedRecord
	{
		private System.Collections.ArrayList items;
		private bool flagged;
		private decimal amount;
	}
}
