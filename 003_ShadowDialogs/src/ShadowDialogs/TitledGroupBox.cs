/*
 * Draws a panel as a titled box: OnPaint clears or gradient-fills, draws an aligned background
 * image, strokes a border path and paints the caption over the top edge. DisplayRectangle keeps
 * children out of the caption band and border. Setters store a value and usually invalidate; GDI
 * objects are created lazily and reused, and their Set methods dispose the old object when given
 * null. The caption's measured size is cached and cleared only by SetCaption, and the gradient
 * brush is rebuilt after resizes and colour changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Borders;
using ColorCycling;

namespace ShadowDialogs
{
	public class TitledGroupBox:System.Windows.Forms.Panel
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
			this.SuspendLayout();
			// 
			// wdGroupBox2
			// 
			this.Name = "wdGroupBox";
			this.Size = new System.Drawing.Size(218, 128);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Passed unchanged to RoundedPathBuilder with the border rectangle each time the path is
		/// built.
		/// </summary>
		private BorderEdges edges=BorderEdges.All;
		public BorderEdges Edges()
		{
			return edges;
		}

		public void SetEdges(BorderEdges value)
		{
			edges=value;
			Invalidate();
		}


		private ContentAlignment imageAlignment=ContentAlignment.MiddleCenter;
		public ContentAlignment ImageAlignment()
		{
			return imageAlignment;
		}

		public void SetImageAlignment(ContentAlignment value)
		{
			imageAlignment=value;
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


		private string caption="";
		public string Caption()
		{
			return caption;
		}

		public void SetCaption(string value)
		{
			caption=value;

			// Clears the cached measurement so the next CaptionSize call measures the new text.
			SetCaptionSize(Size.Empty);

			Invalidate();
		}

		private HorizontalAlignment captionAlignment=HorizontalAlignment.Left;
		public HorizontalAlignment CaptionAlignment()
		{
			return captionAlignment;
		}

		public void SetCaptionAlignment(HorizontalAlignment value)
		{
			captionAlignment=value;

			Invalidate();
		}



		private bool roundCorners=false;

		public bool RoundCorners()
		{
			return roundCorners;
		}

		public void SetRoundCorners(bool value)
		{
			roundCorners=value;
			Invalidate();
		}




		private SizeF captionSize=Size.Empty;
		/// <summary>
		/// Measured once and cached; Size.Empty marks it as needing measurement. A font change
		/// alone does not clear it. Measured on the screen, not on this box, so a box still hidden
		/// gets no window before it is shown.
		/// </summary>
		private SizeF CaptionSize()
		{
			if(captionSize==Size.Empty)
			{
				using(Graphics g=Graphics.FromHwnd(IntPtr.Zero))
				{
					captionSize=g.MeasureString(Caption(),Font);
				}
			}

			return captionSize;
		}

		private void SetCaptionSize(SizeF value)
		{
			captionSize=value;
		}

		private int cornerRadius=8;



		private int captionMargin=8;
		
		private int borderWidth=1;

		
		
		Rectangle captionRectangle;
		/// <summary>
		/// The offset is cornerRadius+5 = 13 and the width adds 10 to the text width: for a
		/// 218-wide box and 60-wide text, Left gives x 13, Right gives 218-60-8-13 = 137 and Center
		/// gives (218-13-60)/2 = 72 by integer division; y is always 0.
		/// </summary>
		private Rectangle CaptionRectangle()
		{
			int num=cornerRadius+5;
			
			if(CaptionAlignment()==HorizontalAlignment.Left)
			{
				captionRectangle=new Rectangle(num,0,(int)CaptionSize().Width+10,(int)CaptionSize().Height);
			}
			else if(CaptionAlignment()==HorizontalAlignment.Right)
			{
				captionRectangle=new Rectangle(Width-(int)CaptionSize().Width-captionMargin-num,0,(int)CaptionSize().Width+10,(int)CaptionSize().Height);
			}
			else
			{
				captionRectangle=new Rectangle((Width-num-(int)CaptionSize().Width)/2,0,(int)CaptionSize().Width+10,(int)CaptionSize().Height);
			}

			return captionRectangle;
		}


		/// <summary>
		/// With borderWidth 1, a 234x64 box, padding 1 and a 14-high caption this gives x 4, y
		/// 14+2+1 = 17, width 234-6-2 = 226 and height 64-14-4-2 = 44; docked children such as the
		/// message text are laid out inside it.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r=new Rectangle(borderWidth*3+DockPadding.Left,(int)CaptionSize().Height+borderWidth*2+DockPadding.Top,Width-borderWidth*6-DockPadding.Left-DockPadding.Right,Height-(int)CaptionSize().Height-borderWidth*4-DockPadding.Top-DockPadding.Bottom);
				return r;
			}
		}


		private bool fillBackground=false;
		public bool FillBackground()
		{
			return fillBackground;
		}

		/// <summary>
		/// No Invalidate here, so the choice shows on the next repaint.
		/// </summary>
		public void SetFillBackground(bool value)
		{
			fillBackground=value;
		}



		private float gradientAngle=1;
		public float GradientAngle()
		{
			return gradientAngle;
		}

		/// <summary>
		/// The cached gradient brush is not cleared here, so a new angle takes effect only when the
		/// brush is next rebuilt by a resize or colour change.
		/// </summary>
		public void SetGradientAngle(float value)
		{
			gradientAngle=value;
		}



		private Color borderColor=SystemColors.ActiveBorder;
		public Color BorderColor()
		{
			return borderColor;
		}

		public void SetBorderColor(Color value)
		{
			borderColor=value;
			Invalidate();
		}

		private Color lineColor=Color.Gray;



		private Color gradientStartColor=Color.Empty;
		public Color GradientStartColor()
		{
			return gradientStartColor;
		}

		public void SetGradientStartColor(Color value)
		{
			gradientStartColor=value;

			SetGradientBrush((LinearGradientBrush)null);

			Invalidate();
		}

		private Color gradientEndColor;
		public Color GradientEndColor()
		{
			return gradientEndColor;
		}

		public void SetGradientEndColor(Color value)
		{
			gradientEndColor=value;

			SetGradientBrush((LinearGradientBrush)null);

			Invalidate();
		}
		#endregion


		#region Private vars
		private GraphicsPath borderPath=null;
		/// <summary>
		/// Disposes the previous path and builds a new one on every call. The top edge is lowered
		/// by half the caption height, or by the caption height minus 1 with round corners, and the
		/// height shrinks by the same amount so the bottom stays put; a 14-high caption gives 7 or
		/// 13.
		/// </summary>
		private GraphicsPath BorderPath()
		{
			if(borderPath!=null)
				borderPath.Dispose();
			
			Rectangle r=ClientRectangle;
			int num=0;
			int num2=0;
			
			if(RoundCorners())
			{
				SizeF f=CaptionSize();
				num=num2=(int)f.Height-1;
			}
			else
			{
				num=num2=(int)CaptionSize().Height/2;
			}

			r.Y=num;
			r.Height-=num2;

			borderPath=RoundedPathBuilder.CreateRoundedPathWithCorners(r,cornerRadius,1,Edges());
			
			return borderPath;
		}

		private void SetBorderPath(GraphicsPath value)
		{
			if(value==null && borderPath!=null)
			{
				borderPath.Dispose();
			}
			
			borderPath=value;
		}

		

		StringFormat captionFormat=null;
		/// <summary>
		/// Centres text both ways in the caption rectangle, so the extra 10 pixels of width leave 5
		/// on each side; an ampersand is drawn as an underlined hotkey.
		/// </summary>
		private StringFormat CaptionFormat()
		{
			if(captionFormat==null)
			{
				captionFormat=new StringFormat();
				captionFormat.LineAlignment=StringAlignment.Center;
				captionFormat.Alignment=StringAlignment.Center;
				captionFormat.HotkeyPrefix=System.Drawing.Text.HotkeyPrefix.Show;
			}
			
			return captionFormat;
		}



		private void SetCaptionFormat(StringFormat value)
		{
			if(value==null && captionFormat!=null)
			{
				captionFormat.Dispose();
			}
			
			captionFormat=value;
		}

		Pen borderPen=null;
		/// <summary>
		/// The colour is reapplied on every call, so SetBorderColor needs no pen reset.
		/// </summary>
		private Pen BorderPen()
		{
			if(borderPen==null)
			{
				borderPen=new Pen(BorderColor());
			}

			borderPen.Color=BorderColor();
			
			return borderPen;
		}

		private void SetBorderPen(Pen value)
		{
			if(value==null && borderPen!=null)
			{
				borderPen.Dispose();
			}
			borderPen=value;
		}



		private SolidBrush captionBrush=null;
		private SolidBrush CaptionBrush()
		{
			if(captionBrush==null)
			{
				captionBrush=new SolidBrush(BackColor);
			}
			
			return captionBrush;
		}

		private void SetCaptionBrush(SolidBrush value)
		{
			if(value==null && captionBrush!=null)
			{
				captionBrush.Dispose();
			}
			captionBrush=value;
		}



		LinearGradientBrush gradientBrush=null;

		/// <summary>
		/// Sized to ClientRectangle when created, which is why OnResize and both colour setters
		/// clear it.
		/// </summary>
		private LinearGradientBrush GradientBrush()
		{
			if(gradientBrush==null)
			{
				gradientBrush=new LinearGradientBrush(ClientRectangle,GradientStartColor(),GradientEndColor(),GradientAngle());
			}
			
			return gradientBrush;
		}

		private void SetGradientBrush(LinearGradientBrush value)
		{
			if(value==null && gradientBrush!=null)
			{
				gradientBrush.Dispose();
			}
			
			gradientBrush=value;
		}
		#endregion



		#region Constructors
		/// <summary>
		/// ResizeRedraw makes every resize repaint the whole box, since the border and caption
		/// positions depend on its size.
		/// </summary>
		public TitledGroupBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Para evitar el parpadeo y dibujar en el control personalizado, es necesario:
			//	- Establecer el estilo ControlStyles.UserPaint a true.
			//	- Establecer el estilo ControlStyles.AllPaintingInWmPaint a true.
			//	- Establecer el estilo ControlStyles.OptimizedDoubleBuffer a true.
			//
			// Consulte el SDK de .NET Framework (no el de Windows 32) por lo que respecta
			// a una descripción más detallada de estos estilos.
			SetStyle(ControlStyles.UserPaint
				|ControlStyles.ResizeRedraw
				|ControlStyles.AllPaintingInWmPaint
				|ControlStyles.OptimizedDoubleBuffer,true);
		}
		#endregion

		#region Others
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			
			SetGradientBrush((LinearGradientBrush)null);
		}

		/// <summary>
		/// Order matters: the caption background is filled after the border, so it blanks the
		/// stretch of border line under the caption before the text is drawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode=SmoothingMode.HighSpeed;
			if(FillBackground())
			{
				e.Graphics.FillPath(GradientBrush(),BorderPath());
			}
			else
			{
				e.Graphics.Clear(BackColor);
			}

			if (BackgroundImage!=null)
			{
				CalculateImageRectangle();

				e.Graphics.DrawImageUnscaled(BackgroundImage,imageRectangle);
			}
			
			e.Graphics.DrawPath(BorderPen(),BorderPath());

			// One brush serves both steps by switching colour: the back colour to erase, then the
			// fore colour for text.
			CaptionBrush().Color=BackColor;
			e.Graphics.FillRectangle(CaptionBrush(),CaptionRectangle());

			CaptionBrush().Color=ForeColor;
			
			e.Graphics.DrawString(Caption(),Font,CaptionBrush(),CaptionRectangle(),CaptionFormat());
		}


		private Rectangle imageRectangle;
		/// <summary>
		/// Places the background image inside the display area according to the image alignment.
		/// </summary>
		private void CalculateImageRectangle()
		{
			// The image keeps its own size and is not clipped to the area: a 16x16 image centred
			// in area 4,17,226,44 lands at x 4+(226-16)/2 = 109, y 17+(44-16)/2 = 31.
			Rectangle Area = DisplayRectangle;
			Rectangle imageArea = Area;

			imageArea.Width = BackgroundImage.Width;
			imageArea.Height = BackgroundImage.Height;
			
			switch(ImageAlignment())
			{
				case ContentAlignment.BottomCenter:
					imageArea.X = Area.Left + ((Area.Width - BackgroundImage.Width) / 2);
					imageArea.Y = Area.Bottom - BackgroundImage.Height;
					break;
				case ContentAlignment.BottomLeft:
					imageArea.X = Area.Left;
					imageArea.Y = Area.Bottom - BackgroundImage.Height;
					break;
				case ContentAlignment.BottomRight:
					imageArea.X = Area.Right - BackgroundImage.Width;
					imageArea.Y = Area.Bottom - BackgroundImage.Height;
					break;
				case ContentAlignment.MiddleCenter:
					imageArea.X = Area.Left + ((Area.Width - BackgroundImage.Width) / 2);
					imageArea.Y = Area.Top + ((Area.Height - BackgroundImage.Height) / 2);
					break;
				case ContentAlignment.MiddleLeft:
					imageArea.X = Area.Left;
					imageArea.Y = Area.Top + ((Area.Height - BackgroundImage.Height) / 2);
					break;
				case ContentAlignment.MiddleRight:
					imageArea.X = Area.Right - BackgroundImage.Width;
					imageArea.Y = Area.Top + ((Area.Height - BackgroundImage.Height) / 2);
					break;
				case ContentAlignment.TopCenter:
					imageArea.X = Area.Left + ((Area.Width - BackgroundImage.Width) / 2);
					imageArea.Y = Area.Top;
					break;
				case ContentAlignment.TopLeft:
					imageArea.X = Area.Left;
					imageArea.Y = Area.Top;
					break;
				case ContentAlignment.TopRight:
					imageArea.X = Area.Right - BackgroundImage.Width;
					imageArea.Y = Area.Top;
					break;
			}

			imageRectangle=imageArea;
		}
		#endregion
	}
}
