using System.Drawing;
using System.Windows.Forms;

namespace ShadowDialogs
{
	/// <summary>
	/// Thin 3D divider drawn along the left edge; the control always forces itself back to 2 pixels
	/// wide when painted.
	/// </summary>
	public class VerticalLine:System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Variable del diseñador requerida.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Border3DStyle lineStyle=Border3DStyle.Etched;
		public Border3DStyle LineStyle()
		{
			return lineStyle;
		}

		public void SetLineStyle(Border3DStyle value)
		{
			lineStyle=value;
			// Invalidate so the new border style is drawn at once instead of waiting for the next
			// repaint.
			Invalidate();
		}




		public VerticalLine()
		{
			// Necesario para admitir el Diseñador de formularios Windows Forms.
			InitializeComponent();

			// Para evitar el parpadeo y dibujar en el control personalizado, es necesario:
			//	- Establecer el estilo ControlStyles.UserPaint a true.
			//	- Establecer el estilo ControlStyles.AllPaintingInWmPaint a true.
			//	- Establecer el estilo ControlStyles.OptimizedDoubleBuffer a true.
			//
			// Consulte el SDK de .NET Framework (no el de Windows 32) por lo que respecta
			// a una descripción más detallada de estos estilos.
			SetStyle(ControlStyles.UserPaint
				|ControlStyles.AllPaintingInWmPaint
				|ControlStyles.OptimizedDoubleBuffer,true);

			// Transparent back color lets the parent show through on either side of the line.
			BackColor=Color.Transparent;
			// A divider never takes keyboard focus.
			TabStop=false;
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Llame a la clase base.
			base.OnPaint(pe);
			// Width is reset on every paint, so any width set by the designer or by layout is
			// overridden at the next repaint.
			Width=2;

			// Dibuje el Border
			ControlPaint.DrawBorder3D(pe.Graphics,0,0,2,Height,LineStyle(),Border3DSide.Left);
		}

		/// <summary> 
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// wdVertLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "wdVertLine";
			this.Size = new System.Drawing.Size(10, 150);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
