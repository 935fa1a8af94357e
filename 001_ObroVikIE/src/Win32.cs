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
		public const int WM_CANCELMODE = 0x1F;
		public const int WM_COMMAND = 0x111;
		public const int WM_DRAWITEM = 0x2B;
		public const int WM_INITMENU = 0x116;
		public const int WM_INITMENUPOPUP = 0x117;
		public const int WM_KEYDOWN = 0x100;
		public const int WM_KEYUP = 0x101;
		public const int WM_LBUTTONDOWN = 0x201;
		public const int WM_LBUTTONUP = 0x202;
		public const int WM_MEASUREITEM = 0x2C;
		public const int WM_MENUSELECT = 0x11F;
		public const int WM_NCDESTROY = 0x82;
		public const int WM_NOTIFY = 0x4E;
		public const int WM_PARENTNOTIFY = 0x210;
		public const int WM_UNINITMENUPOPUP = 0x125;
		public const int VK_RETURN = 0xD;
		public const int VK_LEFT = 0x25;
		public const int VK_RIGHT = 0x27;
		public const int VK_DOWN = 0x28;
		public const int MK_LBUTTON = 0x1;
		public const int MSGF_MENU = 0x2;
		public const int ODT_MENU = 0x1;
		public const int PM_REMOVE = 0x1;
		public const int GWL_WNDPROC = -4;
		public const int TBN_DROPDOWN = -710;
		public const int TBN_HOTITEMCHANGE = -713;
		public const int TBSTATE_ENABLED = 0x4;
		public const int TBSTATE_HIDDEN = 0x8;
		public const int TBSTYLE_SEP = 0x1;
		public const int BTNS_SEP = 0x1;
		public const int TBSTYLE_DROPDOWN = 0x8;
		public const int TBSTYLE_WHOLEDROPDOWN = 0x80;
		public const int TBIF_STYLE = 0x8;
		public const int TB_ISBUTTONCHECKED = WM_USER + 10;
		public const int TB_GETBUTTON = WM_USER + 23;
		public const int TB_BUTTONCOUNT = WM_USER + 24;
		public const int TB_COMMANDTOINDEX = WM_USER + 25;
		public const int TB_INSERTBUTTONW = WM_USER + 67;
		public const int BTNS_AUTOSIZE = 0x10;
		public const int BTNS_SHOWTEXT = 0x40;
		public const int BTNS_WHOLEDROPDOWN = 0x80;
		public const int TB_GETRECT = WM_USER + 51;
		public const int TB_GETBUTTONINFO = WM_USER + 63;
		public const int TB_GETHOTITEM = WM_USER + 71;
		public const int TB_SETHOTITEM = WM_USER + 72;
		public const uint MIIM_STATE = 0x1;
		public const uint MIIM_ID = 0x2;
		public const uint MIIM_TYPE = 0x10;
		public const uint MIIM_DATA = 0x20;
		public const uint MIIM_STRING = 0x40;
		public const uint MIIM_FTYPE = 0x100;
		public const uint MFT_STRING = 0x0;
		public const uint MFT_OWNERDRAW = 0x100;
		public const uint MFT_RADIOCHECK = 0x200;
		public const uint MFT_SEPARATOR = 0x800;
		public const uint MFS_ENABLED = 0x0;
		public const uint MFS_GRAYED = 0x3;
		public const uint MFS_DISABLED = 0x3;
		public const uint MFS_CHECKED = 0x8;
		public const uint MFS_HILITE = 0x80;
		public const uint MF_POPUP = 0x10;
		public const uint MF_HILITE = 0x80;
		public const uint MF_BYPOSITION = 0x400;
		public const uint TPM_VERTICAL = 0x40;
		public const uint TPM_NONOTIFY = 0x80;
		public const uint TPM_RETURNCMD = 0x100;
		public const uint MIIM_SUBMENU = 0x4;
		public const int TBSTATE_CHECKED = 0x1;
		public const int BTNS_BUTTON = 0x0;
		public const int BTNS_CHECK = 0x2;
		public const uint TPM_LEFTALIGN = 0x0;
		public const uint GW_OWNER = 4;
		#endregion

		#region Enums
		/// <summary>
		/// The window messages the framework sends or tests, as an enum.
		/// </summary>
		public enum WindowsMessages
		{
			WM_CLOSE = 0x0010,
			WM_COPYDATA = 0x004A,
			WM_KEYDOWN = 0x0100,
			WM_USER = 0x0400
		}

		public enum SPIActions : uint
		{
			SPI_GETNONCLIENTMETRICS = 0x29
		}

		public enum DFC_TYPE : uint
		{
			DFC_MENU = 2
		}

		public enum DFC_STATE : uint
		{
			DFCS_MENUCHECK = 0x1,
			DFCS_MENUBULLET = 0x2
		}

		public enum TernaryRasterOperations : uint
		{
			SRCCOPY = 0x00CC0020,
			SRCAND = 0x008800C6
		}

		public enum COLORS : uint
		{
			SCOLOR_COLOR_BLACK = 0x000000,
			SCOLOR_COLOR_WHITE = 0xFFFFFF
		}

		/// <summary>
		/// The window styles the popup-window search tests.
		/// </summary>
		public enum WS
		{
			WS_POPUP = unchecked((int)0x80000000)
		}

		/// <summary>
		/// The extended window styles the popup-window search tests.
		/// </summary>
		public enum WE
		{
			WE_TOPMOST = 0x8
		}
		#endregion

		#region Structures
		[StructLayout(LayoutKind.Sequential)]
		public class MEASUREITEMSTRUCT
		{
			public uint CtlType;
			public uint CtlID;
			public uint itemID;
			public uint itemWidth;
			public uint itemHeight;
			public IntPtr itemData;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class DRAWITEMSTRUCT
		{
			public uint CtlType;
			public uint CtlID;
			public uint itemID;
			public uint itemAction;
			public uint itemState;
			public IntPtr hwndItem;
			public IntPtr hDC;
			public RECT rcItem;
			public IntPtr itemData;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public uint cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// The data a module sends to another module's message window with WM_COPYDATA.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct REMOTEDATAREC
		{
			public ushort atom;
			public MESSAGEDATAREC data;
			public int flags;
		}

		/// <summary>
		/// The payload of a REMOTEDATAREC: room for an id of up to 4096 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MESSAGEDATAREC
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
			public byte[] data;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MARGINS
		{
			public int cxLeftWidth;
			public int cxRightWidth;
			public int cyTopHeight;
			public int cyBottomHeight;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MENUITEMINFO
		{
			public uint cbSize;
			public uint fMask;
			public uint fType;
			public uint fState;
			public uint wID;
			public IntPtr hSubMenu;
			public IntPtr hbmpChecked;
			public IntPtr hbmpUnchecked;
			public IntPtr dwItemData;
			public IntPtr dwTypeData;
			public uint cch;
			public IntPtr hbmpItem;
		}

		/// <summary>
		/// A class, not a struct: the hooks copy native messages into an instance with
		/// Marshal.PtrToStructure(ptr, msg).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class Msg
		{
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;
			public uint time;
			public POINT pt;
		}

		/// <summary>
		/// A class for the same reason as Msg.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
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
		public struct BITMAP
		{
			public int bmType;
			public int bmWidth;
			public int bmHeight;
			public int bmWidthBytes;
			public ushort bmPlanes;
			public ushort bmBitsPixel;
			public IntPtr bmBits;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct WINDOWINFO
		{
			public uint cbSize;
			public RECT rcWindow;
			public RECT rcClient;
			public uint dwStyle;
			public uint dwExStyle;
			public uint dwWindowStatus;
			public uint cxWindowBorders;
			public uint cyWindowBorders;
			public ushort atomWindowType;
			public ushort wCreatorVersion;
		}

		/// <summary>
		/// A toolbar button as a 32-bit process lays it out (two reserved bytes).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TBBUTTON_x86
		{
			public int iBitmap;
			public int idCommand;
			public byte fsState;
			public byte fsStyle;
			public byte bReserved0;
			public byte bReserved1;
			public IntPtr dwData;
			public IntPtr iString;
		}

		/// <summary>
		/// A toolbar button as a 64-bit process lays it out (six reserved bytes).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct TBBUTTON_x64
		{
			public int iBitmap;
			public int idCommand;
			public byte fsState;
			public byte fsStyle;
			public byte bReserved0;
			public byte bReserved1;
			public byte bReserved2;
			public byte bReserved3;
			public byte bReserved4;
			public byte bReserved5;
			public IntPtr dwData;
			public IntPtr iString;
		}

		/// <summary>
		/// TB_GETBUTTONINFO's in/out record (Unicode toolbar).
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct TBBUTTONINFO
		{
			public int cbSize;
			public int dwMask;
			public int idCommand;
			public int iImage;
			public byte fsState;
			public byte fsStyle;
			public short cx;
			public IntPtr lParam;
			public IntPtr pszText;
			public int cchText;
		}

		/// <summary>
		/// TBN_HOTITEMCHANGE's notification record (its NMHDR header laid out inline).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NMTBHOTITEM
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
			public int idOld;
			public int idNew;
			public uint dwFlags;
		}

		/// <summary>
		/// TBN_DROPDOWN's notification record in a 32-bit process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NMTOOLBAR_x86
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
			public int iItem;
			public TBBUTTON_x86 tbButton;
			public int cchText;
			public IntPtr pszText;
			public RECT rcButton;
		}

		/// <summary>
		/// TBN_DROPDOWN's notification record in a 64-bit process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NMTOOLBAR_x64
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
			public int iItem;
			public TBBUTTON_x64 tbButton;
			public int cchText;
			public IntPtr pszText;
			public RECT rcButton;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TPMPARAMS
		{
			public uint cbSize;
			public RECT rcExclude;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		/// <summary>
		/// The non-client metrics of Windows XP and 2003.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct NONCLIENTMETRICS_XP
		{
			public int cbSize;
			public int iBorderWidth;
			public int iScrollWidth;
			public int iScrollHeight;
			public int iCaptionWidth;
			public int iCaptionHeight;
			public LOGFONT lfCaptionFont;
			public int iSmCaptionWidth;
			public int iSmCaptionHeight;
			public LOGFONT lfSmCaptionFont;
			public int iMenuWidth;
			public int iMenuHeight;
			public LOGFONT lfMenuFont;
			public LOGFONT lfStatusFont;
			public LOGFONT lfMessageFont;
		}

		/// <summary>
		/// The non-client metrics from Vista on: the XP layout and iPaddedBorderWidth.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct NONCLIENTMETRICS_Vista
		{
			public int cbSize;
			public int iBorderWidth;
			public int iScrollWidth;
			public int iScrollHeight;
			public int iCaptionWidth;
			public int iCaptionHeight;
			public LOGFONT lfCaptionFont;
			public int iSmCaptionWidth;
			public int iSmCaptionHeight;
			public LOGFONT lfSmCaptionFont;
			public int iMenuWidth;
			public int iMenuHeight;
			public LOGFONT lfMenuFont;
			public LOGFONT lfStatusFont;
			public LOGFONT lfMessageFont;
			public int iPaddedBorderWidth;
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
		public delegate IntPtr CallWndHookProc(int nCode, IntPtr wParam, IntPtr lParam);
		public delegate IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam);
		public delegate IntPtr CallMsgFilter(int nCode, IntPtr wParam, IntPtr lParam);
		public delegate IntPtr WndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
		public delegate void SendAsyncProc(IntPtr hwnd, uint uMsg, IntPtr dwData, IntPtr lResult);
		public delegate bool EnumWindowsCallback(IntPtr hwnd, IntPtr lParam);
		public delegate bool EnumThreadWindowsCallback(IntPtr hwnd, IntPtr lParam);
		#endregion

		#region user32
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref POINT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref RECT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref RECT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TBBUTTON_x86 lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TBBUTTON_x64 lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TBBUTTONINFO lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref TBBUTTONINFO lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, long dwNewLong);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool GetMenuItemInfo(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool SetMenuItemInfo(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);

		[DllImport("user32.dll")]
		public static extern int MenuItemFromPoint(IntPtr hWnd, IntPtr hMenu, POINT ptScreen);

		[DllImport("user32.dll")]
		public static extern bool HiliteMenuItem(IntPtr hWnd, IntPtr hMenu, uint uItemHilite, uint uHilite);

		[DllImport("user32.dll")]
		public static extern int MapWindowPoints(IntPtr hWndFrom, IntPtr hWndTo, ref RECT lpPoints, int cPoints);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PeekMessage(IntPtr lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax, int wRemoveMsg);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern IntPtr GetParent(IntPtr hWnd);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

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

		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetWindowsHookEx(int idHook, CallWndHookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetWindowsHookEx(int idHook, KeyboardHookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetWindowsHookEx(int idHook, CallMsgFilter lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll")]
		public static extern bool UnhookWindowsHookEx(IntPtr hhk);

		[DllImport("user32.dll")]
		public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern short GetKeyState(int nVirtKey);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool SendMessageCallback(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, SendAsyncProc lpCallBack, uint dwData);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessageTimeout(IntPtr hWnd, int msg, int wParam, int lParam, int fuFlags, int uTimeout, out UIntPtr lpdwResult);

		[DllImport("user32.dll")]
		public static extern IntPtr GetFocus();

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[DllImport("user32.dll")]
		public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsCallback lpEnumFunc, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern bool EnumWindows(EnumWindowsCallback lpEnumFunc, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

		[DllImport("user32.dll")]
		public static extern bool EnumThreadWindows(uint dwThreadId, EnumThreadWindowsCallback lpfn, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern bool IsWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool GetWindowInfo(IntPtr hwnd, ref WINDOWINFO pwi);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll")]
		public static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

		[DllImport("user32.dll")]
		public static extern bool SetRect(ref RECT lprc, int xLeft, int yTop, int xRight, int yBottom);

		[DllImport("user32.dll")]
		public static extern bool OffsetRect(ref RECT lprc, int dx, int dy);

		[DllImport("user32.dll")]
		public static extern bool DrawFrameControl(IntPtr hdc, ref RECT lprc, uint uType, uint uState);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

		[DllImport("user32.dll")]
		public static extern IntPtr CreatePopupMenu();

		[DllImport("user32.dll")]
		public static extern bool DestroyMenu(IntPtr hMenu);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool InsertMenuItem(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);

		[DllImport("user32.dll")]
		public static extern bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);

		[DllImport("user32.dll")]
		public static extern IntPtr GetSubMenu(IntPtr hMenu, int nPos);

		[DllImport("user32.dll")]
		public static extern int GetMenuItemCount(IntPtr hMenu);

		[DllImport("user32.dll")]
		public static extern uint GetMenuItemID(IntPtr hMenu, int nPos);

		[DllImport("user32.dll")]
		public static extern int TrackPopupMenuEx(IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, IntPtr lptpm);

		[DllImport("user32.dll")]
		public static extern int TrackPopupMenuEx(IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, ref TPMPARAMS lptpm);

		/// <summary>
		/// The window class name of a window, or an empty string.
		/// </summary>
		public static string GetClassName(IntPtr hWnd)
		{
			StringBuilder name = new StringBuilder(256);
			GetClassName(hWnd, name, name.Capacity);
			return name.ToString();
		}

		/// <summary>
		/// The position of the item with the command id in the menu, or -1 when the menu has none.
		/// </summary>
		public static int GetMenuPosFromID(IntPtr hMenu, uint id)
		{
			int count = GetMenuItemCount(hMenu);
			for (int i = 0; i < count; i++)
			{
				if (GetMenuItemID(hMenu, i) == id)
					return i;
			}
			return -1;
		}
		#endregion

		#region gdi32
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateDC(string lpszDriver, IntPtr lpszDevice, IntPtr lpszOutput, IntPtr lpInitData);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int cx, int cy);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr ho);

		[DllImport("gdi32.dll")]
		public static extern int GetObject(IntPtr h, int c, ref BITMAP pv);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, uint rop);

		[DllImport("gdi32.dll")]
		public static extern int GetPixel(IntPtr hdc, int x, int y);

		[DllImport("gdi32.dll")]
		public static extern int SetPixel(IntPtr hdc, int x, int y, int color);

		[DllImport("gdi32.dll")]
		public static extern uint SetTextColor(IntPtr hdc, uint color);

		[DllImport("gdi32.dll")]
		public static extern uint SetBkColor(IntPtr hdc, uint color);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFontIndirect(IntPtr lplf);
		#endregion

		#region ole32, oleacc
		[DllImport("ole32.dll")]
		public static extern int GetRunningObjectTable(int reserved, out System.Runtime.InteropServices.ComTypes.IRunningObjectTable prot);

		[DllImport("ole32.dll")]
		public static extern int CreateBindCtx(int reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

		[DllImport("oleacc.dll", PreserveSig = false)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public static extern object ObjectFromLresult(UIntPtr lResult, [MarshalAs(UnmanagedType.LPStruct)] Guid refiid, IntPtr wParam);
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

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern int WaitForInputIdle(IntPtr hProcess, int dwMilliseconds);
		#endregion

		#region wininet
		[DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool InternetTimeFromSystemTime(ref SYSTEMTIME pst, int dwRFC, StringBuilder lpszTime, uint cbTime);

		[DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern bool InternetGetCookieEx(string lpszURL, string lpszCookieName, IntPtr lpszCookieData, ref uint lpdwSize, uint dwFlags, IntPtr lpReserved);

		[DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern uint InternetSetCookieEx(string lpszURL, string lpszCookieName, string lpszCookieData, uint dwFlags, IntPtr dwReserved);

		[StructLayout(LayoutKind.Sequential)]
		public struct SERVICE_STATUS_PROCESS
		{
			public uint dwServiceType;
			public uint dwCurrentState;
			public uint dwControlsAccepted;
			public uint dwWin32ExitCode;
			public uint dwServiceSpecificExitCode;
			public uint dwCheckPoint;
			public uint dwWaitHint;
			public uint dwProcessId;
			public uint dwServiceFlags;
		}

		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, uint dwDesiredAccess);

		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool ControlService(IntPtr hService, uint dwControl, ref SERVICE_STATUS_PROCESS lpServiceStatus);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool QueryServiceStatusEx(IntPtr hService, uint infoLevel, ref SERVICE_STATUS_PROCESS lpBuffer, uint cbBufSize, ref uint pcbBytesNeeded);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool DeleteService(IntPtr hService);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool CloseServiceHandle(IntPtr hSCObject);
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
