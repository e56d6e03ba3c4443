/*
 * Wraps one Bitmap that can be swapped later through the setter.
 */
using System.Drawing;

namespace App.Drawing
{
	public class BitmapHolder
	{
		private Bitmap _image;
		
		public BitmapHolder(Bitmap image)
		{
			_image = image;
		}

		public Bitmap Image
		{
			get{return _image;}
			set{_image = value;}
		}
	}
}
