/*
 * Bit flags that mark a row as skipped, title, total or page break.
 */
using System;

namespace App.Drawing
{
	[Flags]
	public enum RowFlags
	{
		None	= 0,
		SkipItem= 1,
		Title	= 2,
		Total	= 4,
		PageBreak=8,
	}
}
