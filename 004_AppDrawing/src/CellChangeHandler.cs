namespace App.Drawing
{
	/// <param name="sender">The sender object that originated the event.</param>
	/// <param name="e">Extra arguments passed to the event.</param>
	public delegate void CellChangeHandler(object sender, TreeMouseEventArgs e);
}
