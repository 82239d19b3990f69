/*
 * Declares entry points into the Windows GDI library for copying pixels between device contexts. A
 * caller makes a memory context and a compatible bitmap, selects the bitmap into the context,
 * copies pixels in with BitBlt, then frees both.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleLin.DotNetResizer
{
	/// <summary>
	/// Memory device contexts from CreateCompatibleDC are freed with DeleteDC, bitmaps with
	/// DeleteObject.
	/// </summary>
	internal static class PlatformInvokeGDI32
	{
		public const string APIFILE = "gdi32.dll";
		
		[DllImport(APIFILE, EntryPoint="BitBlt")]
		public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		
		[DllImport(APIFILE, EntryPoint="CreateCompatibleBitmap")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);
		
		[DllImport(APIFILE, EntryPoint="CreateCompatibleDC")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		
		[DllImport(APIFILE, EntryPoint="DeleteDC")]
		public static extern bool DeleteDC(IntPtr hdc);
		
		[DllImport(APIFILE, EntryPoint="DeleteObject")]
		public static extern bool DeleteObject(IntPtr hObject);
		
		/// <summary>
		/// Returns the object that was selected before, which can be selected back in before the
		/// context is deleted.
		/// </summary>
		[DllImport(APIFILE, EntryPoint="SelectObject")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
	}
}
