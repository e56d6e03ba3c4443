/*
 * A panel that lets its ListingControl source paint it first, and otherwise fills itself with the
 * window color and draws a top line.
 */
using System.Windows.Forms;
using System.Drawing;

namespace App.Drawing
{
	public class CanvasPanel : Panel
	{
		private ListingControl _o_LCtrl;

		public ListingControl Source
		{
			get { return _o_LCtrl; }
			set { _o_LCtrl = value; }
		}

		public CanvasPanel()
		{
		}

		#region Overrides

		//Overrides to make panel transparent
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Outside design mode, Source must already be set or this throws; a true result means
			// the source did all the painting.
			if (!DesignMode && Source.FireCustomPaint(pe))
			    return;
            pe.Graphics.Clear(SystemColors.Window);
            pe.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, Width, 0);			
		}
		#endregion

	}
}
