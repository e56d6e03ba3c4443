/*
 * A Panel that paints itself fully in WM_PAINT with double buffering, to avoid flicker. It keeps a
 * rectangle in the protected bounds field behind a virtual get/set pair that subclasses may
 * override.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App.Controls
{
	public class DockablePanelBase : Panel
	{
		protected Rectangle bounds;

		protected virtual Rectangle GetBounds()
		{
			return bounds;
		}

		protected virtual void SetBounds(Rectangle b)
		{
			bounds = b;
		}

		public DockablePanelBase()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void Dispose(bool b)
		{
			if (b && components != null)
			{
				components.Dispose();
			}
			base.Dispose(b);
		}

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
