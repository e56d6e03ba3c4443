namespace App.Drawing
{
	/// <param name="sender">The sender object that originated the event.</param>
	public delegate void RowChangeHandler(object sender, IndexEventArgs e);
}
