/*
 * Stand-in for the parts of Windows' user32.dll and gdi32.dll that src/ScreenShot.cs calls, for
 * running under Mono on X11, where those libraries do not exist. Resizer.dll.config maps both
 * names to this library on every system but Windows. It copies real pixels from the X display
 * named by DISPLAY into a libgdiplus bitmap, which is what Mono's Image.FromHbitmap takes as an
 * HBITMAP.
 */
#include <stdlib.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef void GpBitmap;
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, GpBitmap **bitmap);
extern int GdipBitmapSetPixel(GpBitmap *bitmap, int x, int y, unsigned int argb);
extern int GdipDisposeImage(GpBitmap *image);

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

/* A screen context reads from a window of its display; a memory one holds a bitmap. */
typedef struct {
	Display *display;
	Window window;
	GpBitmap *bitmap;
} DC;

static int ignore_x_error(Display *display, XErrorEvent *error)
{
	return 0;
}

void *GetDesktopWindow(void)
{
	Display *display = XOpenDisplay(NULL);
	Window root;
	if (display == NULL)
		return NULL;
	root = DefaultRootWindow(display);
	XCloseDisplay(display);
	return (void *) root;
}

void *GetDC(void *window)
{
	DC *dc;
	Display *display = XOpenDisplay(NULL);
	if (display == NULL)
		return NULL;
	dc = calloc(1, sizeof(DC));
	dc->display = display;
	dc->window = window ? (Window) window : DefaultRootWindow(display);
	return dc;
}

int ReleaseDC(void *window, DC *dc)
{
	if (dc == NULL)
		return 0;
	XCloseDisplay(dc->display);
	free(dc);
	return 1;
}

DC *CreateCompatibleDC(DC *dc)
{
	return calloc(1, sizeof(DC));
}

int DeleteDC(DC *dc)
{
	free(dc);
	return dc != NULL;
}

GpBitmap *CreateCompatibleBitmap(DC *dc, int width, int height)
{
	GpBitmap *bitmap = NULL;
	if (width <= 0 || height <= 0 || GdipCreateBitmapFromScan0(width, height, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) != 0)
		return NULL;
	return bitmap;
}

GpBitmap *SelectObject(DC *dc, GpBitmap *bitmap)
{
	GpBitmap *before = dc->bitmap;
	dc->bitmap = bitmap;
	return before;
}

int DeleteObject(GpBitmap *bitmap)
{
	return bitmap != NULL && GdipDisposeImage(bitmap) == 0;
}

/* Scales a pixel's channel, found by its mask, to 0..255. */
static unsigned int channel(unsigned long pixel, unsigned long mask)
{
	unsigned long max = mask;
	if (mask == 0)
		return 0;
	while ((max & 1) == 0) {
		max >>= 1;
		pixel >>= 1;
	}
	return (unsigned int) ((pixel & max) * 255 / max);
}

/*
 * Only SRCCOPY from a screen context into a memory context is done. The part of the source region
 * outside the window is left as the bitmap had it.
 */
int BitBlt(DC *dest, int x_dest, int y_dest, int width, int height, DC *src, int x_src, int y_src, int rop)
{
	XWindowAttributes attributes;
	XImage *image = NULL;
	int (*handler)(Display *, XErrorEvent *);
	int left, top, right, bottom, x, y;
	unsigned long pixel;

	if (dest == NULL || dest->bitmap == NULL || src == NULL || src->display == NULL)
		return 0;
	/* An X error, such as a window that has gone, fails the copy instead of ending the process. */
	handler = XSetErrorHandler(ignore_x_error);
	if (!XGetWindowAttributes(src->display, src->window, &attributes)) {
		XSetErrorHandler(handler);
		return 0;
	}
	left = x_src < 0 ? 0 : x_src;
	top = y_src < 0 ? 0 : y_src;
	right = x_src + width > attributes.width ? attributes.width : x_src + width;
	bottom = y_src + height > attributes.height ? attributes.height : y_src + height;
	if (right > left && bottom > top)
		image = XGetImage(src->display, src->window, left, top, right - left, bottom - top, AllPlanes, ZPixmap);
	XSetErrorHandler(handler);
	if (image == NULL)
		return right <= left || bottom <= top;
	for (y = top; y < bottom; y++) {
		for (x = left; x < right; x++) {
			pixel = XGetPixel(image, x - left, y - top);
			GdipBitmapSetPixel(dest->bitmap, x_dest + x - x_src, y_dest + y - y_src, 0xFF000000u
				| channel(pixel, attributes.visual->red_mask) << 16
				| channel(pixel, attributes.visual->green_mask) << 8
				| channel(pixel, attributes.visual->blue_mask));
		}
	}
	XDestroyImage(image);
	return 1;
}
