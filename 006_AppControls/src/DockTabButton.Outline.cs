using System.Drawing;
using System.Drawing.Drawing2D;

namespace App.Controls
{
	/// <summary>
	/// The outlines GetOutline picks by dock side: the two corners that face the page are cut,
	/// and the text area lies beside the icon.
	/// </summary>
	public partial class DockTabButton
	{
		/// <summary>Left dock: the page slides out to the right.</summary>
		private void RightDiamond()
		{
			int w = Width - 1, h = Height - 1, d = BorderPadding;
			SetOutline(new Point[] { new Point(0, 0), new Point(w - d, 0), new Point(w, d),
				new Point(w, h - d), new Point(w - d, h), new Point(0, h) });
			SetVerticalTextBounds();
		}

		/// <summary>Right dock: the page slides out to the left.</summary>
		private void LeftDiamond()
		{
			int w = Width - 1, h = Height - 1, d = BorderPadding;
			SetOutline(new Point[] { new Point(w, 0), new Point(d, 0), new Point(0, d),
				new Point(0, h - d), new Point(d, h), new Point(w, h) });
			SetVerticalTextBounds();
		}

		/// <summary>Bottom dock: the page slides up above the bar.</summary>
		private void TopDiamond()
		{
			int w = Width - 1, h = Height - 1, d = BorderPadding;
			SetOutline(new Point[] { new Point(0, h), new Point(0, d), new Point(d, 0),
				new Point(w - d, 0), new Point(w, d), new Point(w, h) });
			int left = WC.Icon != null ? BorderPadding + WC.Icon.Width : 0;
			SetBounds(new Rectangle(left, 0, Width - left, Height));
		}

		private void SetOutline(Point[] points)
		{
			OutlinePath = new GraphicsPath();
			OutlinePath.AddPolygon(points);
		}

		/// <summary>Left and right docks draw the icon at the top and the text below it.</summary>
		private void SetVerticalTextBounds()
		{
			int top = WC.Icon != null ? BorderPadding + WC.Icon.Height : 0;
			SetBounds(new Rectangle(0, top, Width, Height - top));
		}
	}
}
