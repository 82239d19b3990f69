/*
 * Declares user32.dll functions for the desktop window, device contexts and system metrics.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleLin.DotNetResizer
{
	internal static class PlatformInvokeUSER32
	{
		public const string APIFILE = "user32.dll";
	
		/// <summary>
		/// GetSystemMetrics indexes for the primary screen's width and height in pixels.
		/// </summary>
		public const int SM_CXSCREEN = 0;
		public const int SM_CYSCREEN = 1;
		
		[DllImport(APIFILE, EntryPoint="GetDesktopWindow")]
		public static extern IntPtr GetDesktopWindow();
	
		[DllImport(APIFILE, EntryPoint="GetDC")]
		public static extern IntPtr GetDC(IntPtr hWnd);
	
		[DllImport(APIFILE, EntryPoint="GetSystemMetrics")]
		public static extern int GetSystemMetrics(int nIndex);

		[DllImport(APIFILE, EntryPoint="GetWindowDC")]
		public static extern IntPtr GetWindowDC(Int32 hWnd);
		
		/// <summary>
		/// Returns a DC obtained through GetDC or GetWindowDC for the same window.
		/// </summary>
		[DllImport(APIFILE, EntryPoint="ReleaseDC")]
		public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
	}
}
