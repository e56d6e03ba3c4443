using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ShadowDialogs
{
	/// <summary>
	/// Bordered, single-line, read-only label: fills the back, draws centred unwrapped text, then a
	/// dark gray border.
	/// </summary>
	public class LabelPanel:System.Windows.Forms.Panel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components=new System.ComponentModel.Container();
		}
		#endregion

		public LabelPanel()
		{
			// Required for Windows.Forms Class Composition Designer support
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

			Size=new Size(100,20);
			BackColor=SystemColors.Window;
		}

		private StringFormat textFormat;
		/// <summary>
		/// Built lazily and cached; the alignment is read only when the format is created, so a new
		/// alignment needs the cache to be cleared first.
		/// </summary>
		private StringFormat TextFormat()
		{
			if(textFormat==null)
			{
				textFormat=new StringFormat();
				textFormat.LineAlignment=StringAlignment.Center;
				textFormat.Alignment=TextAlignment();
				textFormat.FormatFlags=StringFormatFlags.NoWrap;
			}
			return textFormat;
		}

		/// <summary>
		/// Passing null disposes the cached format so the next TextFormat call rebuilds it with the
		/// current alignment.
		/// </summary>
		private void SetTextFormat(StringFormat value)
		{
			if(value==null && textFormat!=null)
			{
				textFormat.Dispose();
				textFormat=value;
			}
		}

		private SolidBrush textBrush;
		private SolidBrush TextBrush()
		{
			// Lazy-create the brush so when it isn't used, we don't have to pay for it.
			if(textBrush == null)
			{
				// One brush is reused for both the back fill and the text; its color is set before
				// each use in OnPaint.
				textBrush = new SolidBrush(BackColor);
			}

			return textBrush;
		}
		private void SetTextBrush(SolidBrush value)
		{
			textBrush=value;
		}

		private StringAlignment textAlignment;
		public StringAlignment TextAlignment()
		{
			return textAlignment;
		}

		public void SetTextAlignment(StringAlignment value)
		{
			textAlignment=value;

			// Drops the cached format so the new alignment takes effect on the next paint.
			SetTextFormat((StringFormat)null);

			Invalidate();
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				base.Text=value;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);

			Invalidate();
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// Setup some temporary variables
			Rectangle rec = ClientRectangle;

			// Inset the fill and text area from the edges, e.g. 100 wide gives x 1 to 98, leaving
			// the border pixels unpainted.
			rec.X+=1;
			rec.Width-=3;

			// A disabled label gets the system control color instead of its own back color.
			TextBrush().Color=Enabled?BackColor:SystemColors.Control;

			// Clear whole area before drawing Non-Empty brush objects...
			e.Graphics.FillRectangle(TextBrush(),rec);
	
			TextBrush().Color=ForeColor;

			e.Graphics.DrawString(Text,Font,TextBrush(),rec,TextFormat());


			// Border is drawn last over the full client area so the fill cannot cover it.
			ControlPaint.DrawBorder(e.Graphics,ClientRectangle,Color.DarkGray,ButtonBorderStyle.Solid);
			
		}
	}
}
