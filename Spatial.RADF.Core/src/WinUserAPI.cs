/*
 * Declares the Win32 RECT layout and user32's GetWindowRect, which fills a RECT with a window's
 * screen bounds.
 */
using System;
using System.Runtime.InteropServices;

namespace Spatial.RADF.Core
{
	public static class WinUserAPI
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
	}
}
