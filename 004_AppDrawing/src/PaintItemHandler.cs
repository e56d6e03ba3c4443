using System;
using System.Windows.Forms;

namespace App.Drawing
{
	/// <summary>
	/// Delegate that is used to notify whenever the control is about to draw an item.
	/// </summary>
	/// <param name="sender">The sender object that originated the event.</param>
	/// <param name="e">Extra related information.</param>
	public delegate void PaintItemHandler(object sender, DrawItemEventArgs e);
}
