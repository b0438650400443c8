using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace C1.Win.C1SplitContainer
{
	/// <summary>
	/// The Win32 POINT structure: a point in screen coordinates.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct NativePoint
	{
		/// <summary>
		/// The x-coordinate of the point.
		/// </summary>
		public int x;

		/// <summary>
		/// The y-coordinate of the point.
		/// </summary>
		public int y;

		/// <summary>
		/// Initializes a new <see cref="NativePoint"/> from a <see cref="Point"/>.
		/// </summary>
		public NativePoint(Point point)
		{
			x = point.X;
			y = point.Y;
		}
	}

	/// <summary>
	/// The Windows API functions of user32 and gdi32 that the library calls.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Creates a device context for a device, such as "DISPLAY" for the screen.
		/// </summary>
		[DllImport("gdi32")]
		internal static extern IntPtr CreateDC(string lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput, IntPtr lpInitData);

		/// <summary>
		/// Returns a capability of a device context, such as LOGPIXELSX (0x58) or LOGPIXELSY (0x5A).
		/// </summary>
		[DllImport("gdi32")]
		internal static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		/// <summary>
		/// Deletes a device context made by <see cref="CreateDC"/>.
		/// </summary>
		[DllImport("gdi32")]
		internal static extern bool DeleteDC(IntPtr hdc);

		/// <summary>
		/// Returns the window that contains a point given in screen coordinates.
		/// </summary>
		[DllImport("user32")]
		internal static extern IntPtr WindowFromPoint(NativePoint point);

		/// <summary>
		/// Returns the parent of a window, or zero if it has none.
		/// </summary>
		[DllImport("user32")]
		internal static extern IntPtr GetParent(IntPtr hWnd);

		/// <summary>
		/// Sends a message to a window and waits for it to be handled.
		/// </summary>
		[DllImport("user32")]
		internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Removes a rectangle, or the whole client area if <paramref name="lpRect"/> is zero,
		/// from the update region of a window.
		/// </summary>
		[DllImport("user32")]
		internal static extern bool ValidateRect(IntPtr hWnd, IntPtr lpRect);
	}
}
