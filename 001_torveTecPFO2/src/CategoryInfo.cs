namespace torveTec.PFO2
{
	/// <summary>
	/// Details a category node carries; the node only stores them.
	/// </summary>
	public class CategoryInfo
	{
	}
}
