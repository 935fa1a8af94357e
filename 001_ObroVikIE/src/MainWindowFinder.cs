using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// Finds the main window of a process: its first visible top-level window that has no owner.
	/// </summary>
	internal static class MainWindowFinder
	{
		public static IntPtr Find(int processId)
		{
			IntPtr found = IntPtr.Zero;
			Win32.EnumWindowsCallback callback = (hwnd, lParam) =>
			{
				int windowProcessId;
				Win32.GetWindowThreadProcessId(hwnd, out windowProcessId);
				if (windowProcessId == processId && Win32.IsWindowVisible(hwnd) != 0 && Win32.GetWindow(hwnd, Win32.GW_OWNER) == IntPtr.Zero)
				{
					found = hwnd;
					return false;
				}
				return true;
			};
			Win32.EnumWindows(callback, IntPtr.Zero);
			GC.KeepAlive(callback);
			return found;
		}
	}
}
