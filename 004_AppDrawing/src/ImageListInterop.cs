/*
 * Exposes comctl32 image-list dragging and icon sizing as public static methods that pass their
 * arguments unchanged to the native calls and return their results.
 */
using System;
using System.Runtime.InteropServices;
namespace App.Drawing
{
    public class ImageListInterop
    {
		[DllImport("comctl32.dll")]
		public static extern bool InitCommonControls();

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_BeginDrag(IntPtr himlTrack, int hbmTrack, int xHotspot, int yHotspot );

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_DragMove(int x, int y );

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern void ImageList_EndDrag();

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_DragEnter(IntPtr hwndLock , int x , int y );

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_DragLeave( IntPtr hwndLock );

		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_DragShowNolock(  bool fShow );
		
		[DllImport("comctl32.dll" , CharSet=CharSet.Auto)]
		private static extern bool ImageList_SetIconSize( IntPtr himl, int cx , int cy );

		/// <summary>
		/// A drag runs BeginDrag, then DragEnter on the window to draw over, DragMove for each
		/// mouse move, and DragLeave and EndDrag when it finishes.
		/// </summary>
		static public bool BeginDrag(IntPtr himlTrack, int hbmTrack, int xHotspot, int yHotspot )
		{
			return ImageList_BeginDrag(
				himlTrack,
				hbmTrack,
				xHotspot,
				yHotspot );
		}

		
		static public bool DragMove(int x, int y )
		{
			return ImageList_DragMove(
				x,
				y );
		}

		static public void EndDrag()
		{
			ImageList_EndDrag();
		}

		static public bool DragEnter(IntPtr hwndLock , int x , int y )
		{
			return ImageList_DragEnter(
				hwndLock,
				x,
				y );
		}

		static public bool DragLeave( IntPtr hwndLock )
		{
			return ImageList_DragLeave(
				hwndLock );
		}

		
		/// <summary>
		/// Hides or shows the drag image without locking the window, for example while that window
		/// repaints.
		/// </summary>
		static public bool DragShowNoLock( bool fShow )
		{
			return ImageList_DragShowNolock(
				fShow );
		}

		static public bool SetIconSize(   IntPtr himl , int cx , int cy )
		{
			return ImageList_SetIconSize(
				himl,
				cx,
				cy );
		}
		/// <summary>
		/// Runs once, before any member of the class is first used, so the common controls are
		/// initialised before any drag call.
		/// </summary>
		static ImageListInterop()
		{
			InitCommonControls();
		}
    }
}
