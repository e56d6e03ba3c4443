/*
 * Two parent-control designers that both draw the design-time grid. GridParentDesigner's
 * Initialize and Dispose only forward to the base designer.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace App.Controls
{
	public class ParentPanelDesigner : ParentControlDesigner
	{
		protected override bool DrawGrid
		{
			get { return true; }
		}

		public ParentPanelDesigner()
		{
		}
	}

	public class GridParentDesigner : ParentControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		protected override bool DrawGrid
		{
			get { return true; }
		}
	}
}
