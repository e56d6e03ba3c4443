/*
 * Declares user32 and gdi32 calls for scroll bars, device contexts, bitmap copies and window
 * longs, with the enums and structs those calls take. The enums hold Win32 values under the names
 * given here: HeaderPanel the scroll bar selectors, ChildCollection the SCROLLINFO mask bits,
 * StateChangeArgs window message ids.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace App.Drawing
{
	public class NativeMethods
	{
		public enum HeaderPanel
		{
			SB_HORZ                = 0,
			SB_VERT                = 1,
			SB_CTL                 = 2,
			SB_BOTH                = 3
		}
		[DllImport("user32.dll")]
		public static extern bool GetScrollInfo(IntPtr hwnd, int nBar, ref ScrollInfo lpsi);

		[DllImport("user32.dll")]
		public static extern bool SetScrollInfo(IntPtr hwnd, int nBar, ref ScrollInfo lpsi,bool fRedraw);
		
		/// <summary>
		/// Follows the Win32 SCROLLINFO layout; Size must hold the struct's byte size and Mask
		/// picks which fields are read or filled.
		/// </summary>
		public struct ScrollInfo {
			public int Size; 
			public int Mask; 
			public int Min; 
			public int Max; 
			public int Page; 
			public int Position; 
			public int TrackPosition; 
		}
		public enum ChildCollection
		{
			SIF_RANGE           = 0x1,
			SIF_PAGE            = 0x2,
			SIF_POS             = 0x4,
			SIF_DISABLENOSCROLL = 0x8,
			SIF_TRACKPOS        = 0x10,
			/// <summary>
			/// SIF_ALL leaves out SIF_DISABLENOSCROLL, which has to be added on its own.
			/// </summary>
			SIF_ALL             = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS)
		}
		public enum StateChangeArgs
		{
			WM_SIZE = 0x0005,
			WM_KILLFOCUS = 0x08,
			WM_PAINT = 0x000F,
			WM_COMMAND = 0x0111,
			WM_VSCROLL = 0x0115,
			WM_HSCROLL = 0x0114,
			WM_SIZING = 0x0214,
			WM_KEYUP = 0x101,
			WM_MOUSEWHEEL = 0x020A

		}
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
		public static extern IntPtr GetDC(IntPtr hWnd);

		/// <summary>
		/// Each DC taken with GetDC is to be released with ReleaseDC on the same window.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true)]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);
		
		[DllImport("gdi32")]
		public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("User32.dll",CharSet=CharSet.Auto,EntryPoint="GetWindowLong")]
		private static extern int GetWindowLong32(IntPtr hWnd,int nIndex);
		[DllImport("User32.dll",CharSet=CharSet.Auto,EntryPoint="SetWindowLong")]
		private static extern int SetWindowLong32(IntPtr hWnd,int nIndex,int dwNewLong);
		public static long GetWindowLong(IntPtr hWnd,int nIndex)
		{
			return GetWindowLong32(hWnd,nIndex);
		}
		/// <summary>
		/// The value is cut to its low 32 bits before the call, and the 32-bit result is widened
		/// back to long.
		/// </summary>
		public static long SetWindowLong(IntPtr hWnd,int nIndex,long dwNewLong)
		{
			return SetWindowLong32(hWnd,nIndex,unchecked((int)dwNewLong));
		}

		public struct Rect 
		{
			public int Left; 
			public int Top; 
			public int Right; 
			public int Bottom; 
		}
	}
}
