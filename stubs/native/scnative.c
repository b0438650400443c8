/*
 * scnative.c - a stand-in for the Windows API calls (user32 and gdi32) that the library's
 * NativeMethods makes, for running under Mono on Linux. The library's dll.config maps
 * "user32" and "gdi32" to this library, and each call is answered from the X display.
 *
 * Mono binds a DllImport without CharSet by its exact name first (then with an "A" suffix),
 * so the functions below carry the plain Windows names. Linux has a single C calling
 * convention, so WINAPI (stdcall) needs no special treatment.
 *
 * Mono's WinForms (X11 driver) uses X window ids as control handles: Control.Handle is the
 * control's client window, a child of its "whole" window, which is a child of the parent
 * control's client window. Walking X parents therefore passes through every ancestor handle.
 */
#include <stdint.h>
#include <X11/Xlib.h>

typedef struct { int x; int y; } POINT;   /* the Win32 POINT, passed by value */

#define LOGPIXELSX 88
#define LOGPIXELSY 90

static Display *display;   /* our own connection, opened on first use */
static int display_tried;

static Display *get_display(void)
{
	if (!display_tried) {
		display_tried = 1;
		display = XOpenDisplay(NULL);
	}
	return display;
}

/* Ignores X errors (e.g. a window destroyed meanwhile); the failed call then gives 0. */
static int ignore_error(Display *d, XErrorEvent *e)
{
	(void)d; (void)e;
	return 0;
}

/* Dots per inch for a size in pixels and millimetres, rounded; 96 if the size is unknown. */
static int dpi(int pixels, int mm)
{
	return mm > 0 ? (int)(pixels * 25.4 / mm + 0.5) : 96;
}

/* gdi32: a "device context" here is just the display connection; 0 without a display. */
intptr_t CreateDC(const char *driver, const void *device, const void *output, const void *init)
{
	(void)driver; (void)device; (void)output; (void)init;
	return (intptr_t)get_display();
}

int GetDeviceCaps(intptr_t hdc, int index)
{
	Display *d = hdc ? get_display() : NULL;
	int s;

	if (!d)
		return 0;
	s = DefaultScreen(d);
	switch (index) {
	case LOGPIXELSX: return dpi(DisplayWidth(d, s), DisplayWidthMM(d, s));
	case LOGPIXELSY: return dpi(DisplayHeight(d, s), DisplayHeightMM(d, s));
	default: return 0;
	}
}

int DeleteDC(intptr_t hdc)
{
	return hdc != 0;   /* the connection stays open for later calls */
}

/* user32: the deepest mapped window at a screen point, descending from the root. */
intptr_t WindowFromPoint(POINT pt)
{
	Display *d = get_display();
	Window root, w, child;
	int x, y;
	int (*old)(Display *, XErrorEvent *);

	if (!d)
		return 0;
	root = w = DefaultRootWindow(d);
	old = XSetErrorHandler(ignore_error);
	while (XTranslateCoordinates(d, root, w, pt.x, pt.y, &x, &y, &child) && child != None)
		w = child;
	XSetErrorHandler(old);
	return (intptr_t)w;
}

/* The X parent of a window; the root (and anything above it) counts as no parent. */
intptr_t GetParent(intptr_t hwnd)
{
	Display *d = get_display();
	Window root = None, parent = None, *children = NULL;
	unsigned int n;
	int (*old)(Display *, XErrorEvent *);
	Status ok;

	if (!d || !hwnd)
		return 0;
	old = XSetErrorHandler(ignore_error);
	ok = XQueryTree(d, (Window)hwnd, &root, &parent, &children, &n);
	XSetErrorHandler(old);
	if (children)
		XFree(children);
	if (!ok || parent == root)
		return 0;
	return (intptr_t)parent;
}

/* Only WM_SETREDRAW is sent; X has nothing to switch, so it is ignored. */
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
	(void)hwnd; (void)msg; (void)wparam; (void)lparam;
	return 0;
}

/* Nothing to validate: X has no update region to clear. Reports success. */
int ValidateRect(intptr_t hwnd, const void *rect)
{
	(void)hwnd; (void)rect;
	return 1;
}
