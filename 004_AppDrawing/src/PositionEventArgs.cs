/*
 * Carries a top and bottom pair: X returns the top value and Y returns the bottom one.
 */
using System;

namespace App.Drawing
{
	public class PositionEventArgs : EventArgs
	{
		private int _i_Top;
		private int _i_Bottom;

		public PositionEventArgs(int top, int bottom)
		{
			_i_Bottom = bottom;
			_i_Top = top;
		}

		public int X
		{
			get { return _i_Top; }
		}

		public int Y
		{
			get { return _i_Bottom; }
		}
	}
}
