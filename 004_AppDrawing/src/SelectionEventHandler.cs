namespace App.Drawing
{
	/// <param name="sender">The sender object that originated the event.</param>
	/// <param name="e">Extra related information.</param>
	public delegate void SelectionEventHandler(object sender, BitmapHolder e);
}
