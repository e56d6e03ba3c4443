/*
 * Whether one item or several can be selected at once.
 */
using System;

namespace App.Drawing
{
	public enum SelectionMode
	{
		Single		= 0,
		Multiple	= 1,
	}
}
