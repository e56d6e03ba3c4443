/*
 * Draws a button that looks like the drop-down arrow of a combo box. The mouse handlers set the
 * hot and pressed flags and then invalidate. OnPaint turns those flags into the renderer's Hot,
 * Pressed or Normal state. Without visual-style support it draws a plain bordered combo button
 * instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace torveTec.PFO2
{
	public class ComboStyleButton : System.Windows.Forms.Button
	{
		private bool isHot;
		private bool isPressed;
		private System.ComponentModel.IContainer components;
		public ComboStyleButton()
		{
			InitializeComponent();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			isHot = true;
			base.OnMouseMove (e);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving the button clears both flags, so a press dragged off the button paints as
			// Normal.
			this.isHot = this.isPressed = false;
			base.OnMouseLeave(e);
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.isPressed = true;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.isPressed = false;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// This fallback always draws the Normal state, whatever the mouse is doing.
			if(!ComboBoxRenderer.IsSupported) {
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ButtonShadow, ButtonBorderStyle.Solid);
				ControlPaint.DrawComboButton(e.Graphics, ClientRectangle, ButtonState.Normal);

				return;
			}

			Rectangle bounds;

			bounds = ClientRectangle;

			e.Graphics.FillRectangle(Brushes.White, bounds);

			bounds = ClientRectangle;
			// DrawRectangle covers Width+1 by Height+1 pixels, so the size is cut by one to keep
			// the right and bottom edges visible.
			bounds.Width -= 1;
			bounds.Height -= 1;
			
			e.Graphics.DrawRectangle(Focused ? SystemPens.ActiveCaption : SystemPens.GradientActiveCaption, bounds);

			bounds = ClientRectangle;
			// The arrow is drawn one pixel inside the border so it does not cover it.
			bounds.Inflate(-1, -1);

			ComboBoxState state = ComboBoxState.Normal;
			if (isPressed) {
				state = ComboBoxState.Pressed;
			} else if (isHot) {
				state = ComboBoxState.Hot;
			}

			ComboBoxRenderer.DrawDropDownButton(e.Graphics, bounds, state);
			
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
		}
	}
}
