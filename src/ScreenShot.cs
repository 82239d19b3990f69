/*
 * Copies a rectangle of the desktop into a new Bitmap through GDI, and returns null if the GDI
 * bitmap cannot be created.
 */
using System;
using System.Drawing;

namespace ElleLin.DotNetResizer {
    /// <summary>
    /// Captures regions of the screen in the Win32 environment using BitBlt.
    /// </summary>
    internal static class ScreenShot
    {
        /// <summary>
        /// Captures a region of the desktop into a bitmap.
        /// </summary>
        public static Bitmap Capture(
            int x,
            int y,
            int width, 
            int height)
        {            
            IntPtr hDesk = PlatformInvokeUSER32.GetDesktopWindow();

            IntPtr hSourceDC = PlatformInvokeUSER32.GetDC(hDesk);
            IntPtr hMemoryDC = PlatformInvokeGDI32.CreateCompatibleDC(hSourceDC);

            // The bitmap is compatible with the screen DC, not the memory DC, so it keeps the
            // screen's colour format.
            IntPtr hBitmap = PlatformInvokeGDI32.CreateCompatibleBitmap(hSourceDC, width, height);

            if (hBitmap == System.IntPtr.Zero)
            {
                PlatformInvokeGDI32.DeleteDC(hMemoryDC);
                PlatformInvokeUSER32.ReleaseDC(hDesk, hSourceDC);
                return null;
            }

            // The previously selected object is kept so it can be selected back later.
            IntPtr hLocalBitmap = PlatformInvokeGDI32.SelectObject(hMemoryDC, hBitmap);


            PlatformInvokeGDI32.BitBlt(hMemoryDC, 0, 0, width, height, hSourceDC, x, y,
                (int)CopyPixelOperation.SourceCopy);

            // The original object is restored so the bitmap is no longer selected into the DC when
            // the DC is deleted.
            PlatformInvokeGDI32.SelectObject(hMemoryDC, hLocalBitmap);

            PlatformInvokeGDI32.DeleteDC(hMemoryDC);
            PlatformInvokeUSER32.ReleaseDC(PlatformInvokeUSER32.GetDesktopWindow(), hSourceDC);

            // FromHbitmap builds a separate GDI+ bitmap, which is why the GDI handle can be
            // deleted right after.
            Bitmap rc = Image.FromHbitmap(hBitmap);
            
            PlatformInvokeGDI32.DeleteObject(hBitmap);
            System.GC.Collect();

            return rc;
        }
    }

}
