using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObroVik.IE
{
	/// <summary>
	/// The Windows API declarations, structures and constants that the framework calls.
	/// </summary>
	public static class Win32
	{
		#region Constants
		public const int WM_USER = 0x0400;
		public const int WM_COPYDATA = 0x004A;
		public const int WM_MOUSEMOVE = 0x0200;
		public const int TB_HITTEST = WM_USER + 69;
		public const int WH_KEYBOARD = 2;
		public const int WH_CALLWNDPROC = 4;
		public const int WH_MOUSE = 7;
		public const int WH_MSGFILTER = -1;
		#endregion

		#region Enums
		/// <summary>
		/// The window messages the framework sends or tests, as an enum.
		/// </summary>
		public enum WindowsMessages
		{
			WM_NULL = 0x0000,
			WM_DESTROY = 0x0002,
			WM_SETFOCUS = 0x0007,
			WM_KILLFOCUS = 0x0008,
			WM_CLOSE = 0x0010,
			WM_SHOWWINDOW = 0x0018,
			WM_MOUSEACTIVATE = 0x0021,
			WM_COPYDATA = 0x004A,
			WM_NOTIFY = 0x004E,
			WM_KEYDOWN = 0x0100,
			WM_KEYUP = 0x0101,
			WM_COMMAND = 0x0111,
			WM_SYSCOMMAND = 0x0112,
			WM_INITMENU = 0x0116,
			WM_INITMENUPOPUP = 0x0117,
			WM_MENUSELECT = 0x011F,
			WM_UNINITMENUPOPUP = 0x0125,
			WM_MOUSEMOVE = 0x0200,
			WM_LBUTTONDOWN = 0x0201,
			WM_LBUTTONUP = 0x0202,
			WM_USER = 0x0400
		}
		#endregion

		#region Structures
		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// The data a module sends to another module's message window with WM_COPYDATA.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct REMOTEDATAREC
		{
			public int atom;
			public IntPtr data;
			public int flags;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct CWPSTRUCT
		{
			public IntPtr lParam;
			public IntPtr wParam;
			public uint message;
			public IntPtr hwnd;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MOUSEHOOKSTRUCT
		{
			public POINT pt;
			public IntPtr hwnd;
			public uint wHitTestCode;
			public IntPtr dwExtraInfo;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PROCESS_INFORMATION
		{
			public IntPtr hProcess;
			public IntPtr hThread;
			public int dwProcessId;
			public int dwThreadId;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEMTIME
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}
		#endregion

		#region Delegates
		public delegate IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam);
		public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);
		#endregion

		#region user32
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref POINT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern IntPtr GetParent(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32.dll")]
		public static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

		[DllImport("user32.dll")]
		public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

		[DllImport("user32.dll")]
		public static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowsHookEx(int idHook, MouseHookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll")]
		public static extern bool UnhookWindowsHookEx(IntPtr hhk);

		[DllImport("user32.dll")]
		public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
		#endregion

		#region kernel32
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool FreeLibrary(IntPtr hModule);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

		[DllImport("kernel32.dll")]
		public static extern int GetLastError();

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern int WaitForInputIdle(IntPtr hProcess, int dwMilliseconds);
		#endregion

		#region wininet
		[DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool InternetTimeFromSystemTime(ref SYSTEMTIME pst, int dwRFC, StringBuilder lpszTime, uint cbTime);
		#endregion
	}

	/// <summary>
	/// The COM result codes the framework returns and tests; constants, so that they serve as case labels.
	/// </summary>
	public static class HRESULT
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
		public const int E_NOINTERFACE = unchecked((int)0x80004002);
		public const int E_POINTER = unchecked((int)0x80004003);
		public const int E_ABORT = unchecked((int)0x80004004);
		public const int E_FAIL = unchecked((int)0x80004005);
		public const int E_PENDING = unchecked((int)0x8000000A);
		public const int INET_E_DEFAULT_ACTION = unchecked((int)0x800C0011);
	}

	/// <summary>
	/// The service and interface identifiers the module asks the browser for.
	/// </summary>
	public static class ExplorerGUIDs
	{
		public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
		public static readonly Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
		public static readonly Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E");
		public static readonly Guid IID_IShellBrowser = new Guid("000214E2-0000-0000-C000-000000000046");
		public static readonly Guid IID_IOleWindow = new Guid("00000114-0000-0000-C000-000000000046");
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int x;
		public int y;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		public int cX;
		public int cY;

		public static readonly SIZE Empty = new SIZE();
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_ATTRIBUTES
	{
		public int nLength;
		public IntPtr lpSecurityDescriptor;
		public int bInheritHandle;
	}
}
