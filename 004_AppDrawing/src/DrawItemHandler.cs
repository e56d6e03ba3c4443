using System.Windows.Forms;

namespace App.Drawing
{
	/// <param name="sender">The sender object that originated the event.</param>
	/// <param name="e">Extra related information.</param>
	public delegate void DrawItemHandler(object sender, DrawItemEventArgs e);
}
