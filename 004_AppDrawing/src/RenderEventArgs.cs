/*
 * Bundles a Graphics surface, a size value and the ColumnHeaderButton to draw for one render
 * event.
 */
using System;
using System.Drawing;

namespace App.Drawing
{
	public class RenderEventArgs : EventArgs
	{
		private int _i_LHeight;
		private ColumnHeaderButton _o_LineForDraw;
		private Graphics _g;
		/// <summary>
		/// The iWidth argument is stored and read back as LHeight.
		/// </summary>
		public RenderEventArgs(Graphics grfx, int iWidth, ColumnHeaderButton oThisLine)
		{
			_g = grfx;
			_i_LHeight = iWidth;
			_o_LineForDraw = oThisLine;
		}

		public int LHeight
		{
			get { return _i_LHeight; }
		}

		public ColumnHeaderButton ThisLine
		{
			get { return _o_LineForDraw; }
		}

		public Graphics ChildGraph
		{
			get { return _g; }
		}
	}
}
