/*
 * Installs a message-filter hook on the calling thread that watches messages while a popup menu
 * opened from a toolbar-style main menu is tracking, so keys and the mouse can move to a
 * neighbouring toolbar button. ConnectTo stores the top menu handle and toolbar window, pins the
 * MsgHook delegate and installs it, and Dispose later unhooks it and releases the pin. MsgHook
 * reads each menu message, uses WM_MENUSELECT to track whether the selection is inside a submenu,
 * and on left/right keys or on hovering another enabled button it closes the menu and posts
 * TB_HOTITEMCHANGE to the toolbar. GetNextButtonLeft and GetNextButtonRight search around
 * activeCommand with wrap-around through FindSelectableButton, which reads buttons in the TBBUTTON
 * layout chosen by x86Process.
 */
using ObroVik.Projects.Common;
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ObroVik.IE
{
    internal class MainMenuMessageFilterHook : IDisposable
    {
        /// <summary>
        /// WH_MSGFILTER hooks only dialog, menu and scroll-bar message loops; with a thread id it
        /// sees just this thread's menus.
        /// </summary>
        private const int WH_MSGFILTER = -1;
        /// <summary>
        /// MsgHook acts only when nCode equals this value, meaning the message comes from a menu's
        /// modal loop.
        /// </summary>
        private const int MSGF_MENU = 2;
        private const int WM_KEYUP = 257;
        private const int WM_MENUSELECT = 287;
        private const int WM_LBUTTONUP = 514;
        private const int MF_HILITE = 128;
        private const int MF_POPUP = 16;
        private const int TB_GETBUTTON = 1047;
        private const int TB_BUTTONCOUNT = 1048;
        /// <summary>
        /// MM_DEMENUACTIVE is only ever received in MsgHook, and TB_HOTITEMCHANGE is only ever
        /// posted to the toolbar window.
        /// </summary>
        private const int MM_DEMENUACTIVE = 11817;
        private const int TB_HOTITEMCHANGE = 11818;

        private bool disposed;
        public bool connected;
        public nint hmenu = IntPtr.Zero;
        private nint currentMsgHook = IntPtr.Zero;
        private nint hwndMainMenu = IntPtr.Zero;
        /// <summary>
        /// Index of the toolbar button whose menu is open, set by the owner through ActiveCommand;
        /// the neighbour search and click handling start from it.
        /// </summary>
        private int activeCommand = -1;
        /// <summary>
        /// The (-1, -1) set by ConnectTo means no mouse move seen yet, so the first move only
        /// records the point and can never switch buttons.
        /// </summary>
        private POINT oldLocation = new POINT();
        public Win32.CallMsgFilter msgProc;
        /// <summary>
        /// Pins the delegate so the garbage collector cannot free it while native code still holds
        /// the hook procedure pointer.
        /// </summary>
        private GCHandle msgProcHandle;
        /// <summary>
        /// isSubMenu is true when the current selection is in, or opens, a submenu; firstStart is
        /// true between MM_DEMENUACTIVE and the next WM_MENUSELECT or WM_LBUTTONUP.
        /// </summary>
        private bool isSubMenu, firstStart;
        private Win32.Msg msgInfo;
        /// <summary>
        /// Set after a left or right key down is passed on inside a submenu; any WM_MENUSELECT seen
        /// before the key-up clears them, so only a key-up with no selection change in between
        /// moves to the neighbouring button.
        /// </summary>
        private bool checkSubMenuLeft, checkSubMenuRight;
        private bool hotTrackEnabled;
        private bool x64Support;
        /// <summary>
        /// Chooses between the TBBUTTON_x86 and TBBUTTON_x64 layouts whenever a button is read with
        /// TB_GETBUTTON.
        /// </summary>
        private bool x86Process = true;
        public MainMenuMessageFilterHook()
        {
            msgInfo = new Win32.Msg();
            msgInfo.pt = new POINT();
            // x86Process is passed by ref so the utility can set which button layout to use.
            x64Support = ObroVik.Projects.Common.Utilities.CheckSystemWow64Support(ref this.x86Process);
        }
        ~MainMenuMessageFilterHook()
        {
            // Dispose(false) does nothing, so the hook is removed only through an explicit
            // Dispose().
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Makes repeated Dispose calls harmless.
                if (!disposed)
                {
                    disposed = true;
                    Disconnect();
                }
            }
        }
        public int ActiveCommand { get => activeCommand; set => activeCommand = value; }
        public bool HotTrackEnabled
        {
            get => hotTrackEnabled;
            set => hotTrackEnabled = value;
        }
        public void ConnectTo(nint hmenu, nint hwndMainMenu)
        {
            // While a hook is installed this call is a no-op, so the stored menu and toolbar
            // handles are not replaced.
            if (this.currentMsgHook == IntPtr.Zero)
            {
                this.connected = true;
                this.hmenu = hmenu;
                this.hwndMainMenu = hwndMainMenu;
                this.oldLocation.x = -1;
                this.oldLocation.y = -1;
                this.msgProc = new Win32.CallMsgFilter(MsgHook);
                this.msgProcHandle = GCHandle.Alloc(this.msgProc);
                // The module handle is zero because the hook is scoped to this thread's id and its
                // procedure lives in this process.
                this.currentMsgHook = Win32.SetWindowsHookEx(WH_MSGFILTER, this.msgProc, IntPtr.Zero, Win32.GetCurrentThreadId());
            }
        }
        private void Disconnect()
        {
            // Unhooks before freeing the pin so native code never calls a delegate that might
            // already be collected.
            if (this.currentMsgHook != IntPtr.Zero)
            {
                Win32.UnhookWindowsHookEx(this.currentMsgHook);
                if (this.msgProcHandle.IsAllocated)
                    this.msgProcHandle.Free();
                this.currentMsgHook = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Scans from startIndex toward maxCount - 1 or toward 0 and returns the first button that
        /// is not a separator, is enabled and is not hidden, or -1 if none is found; the backward
        /// scan ignores maxCount. The two branches differ only in the struct layout TB_GETBUTTON
        /// fills.
        /// </summary>
        private int FindSelectableButton(int startIndex, int maxCount, bool forward)
        {
            if (this.x86Process)
            {
                Win32.TBBUTTON_x86 btn = new Win32.TBBUTTON_x86();
                if (forward)
                {
                    for (int i = startIndex; i < maxCount; i++)
                    {
                        Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)i, ref btn);
                        if ((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP && 
                            (btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED && 
                            (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN)
                            return i;
                    }
                }
                else
                {
                    for (int i = startIndex; i >= 0; i--)
                    {
                        Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)i, ref btn);
                        if ((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP && 
                            (btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED 
                            && (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN)
                            return i;
                    }
                }
            }
            else
            {
                Win32.TBBUTTON_x64 btn = new Win32.TBBUTTON_x64();
                if (forward)
                {
                    for (int i = startIndex; i < maxCount; i++)
                    {
                        Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)i, ref btn);
                        if ((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP 
                            && (btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED 
                            && (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN)
                            return i;
                    }
                }
                else
                {
                    for (int i = startIndex; i >= 0; i--)
                    {
                        Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)i, ref btn);
                        if ((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP 
                            && (btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED 
                            && (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN)
                            return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Example with 5 buttons and activeCommand 2: indexes 1 and 0 are tried, then the search
        /// wraps from 4 downward; if the wrap only finds 2 itself the result is -1. Callers use
        /// only the sign of the result.
        /// </summary>
        private int GetNextButtonLeft()
        {
            int result = -1;
            // The count includes separators and hidden buttons, which FindSelectableButton skips.
            int count = Win32.SendMessage(hwndMainMenu, TB_BUTTONCOUNT, (IntPtr)0, (IntPtr)0);
            if (activeCommand == 0)
            {
                // With one button there is nothing to move to, so the result stays -1.
                if (count > 1)
                {
                    int res = FindSelectableButton(count - 1, count, false);
                    if (res != activeCommand)
                        result = res;
                }
            }
            else
            {
                result = FindSelectableButton(activeCommand - 1, count, false);
                if (result == -1)
                {
                    int res = FindSelectableButton(count - 1, count, false);
                    if (res != activeCommand)
                        result = res;
                }
            }
            return result;
        }
        /// <summary>
        /// Mirror of GetNextButtonLeft: example with 4 buttons and activeCommand 3 searches 0 to 3,
        /// and if only 3 is selectable the result is -1 because it equals activeCommand.
        /// </summary>
        private int GetNextButtonRight()
        {
            int result = -1;
            int count = Win32.SendMessage(hwndMainMenu, TB_BUTTONCOUNT, (IntPtr)0, (IntPtr)0);
            if (activeCommand == count - 1)
            {
                if (count > 1)
                {
                    int res = FindSelectableButton(0, count, true);
                    if (res != activeCommand)
                        result = res;
                }
            }
            else
            {
                result = FindSelectableButton(activeCommand + 1, count, true);
                if (result == -1)
                {
                    int res = FindSelectableButton(0, count, true);
                    if (res != activeCommand)
                        result = res;
                }
            }
            return result;
        }
        /// <summary>
        /// Returning 1 marks a message as handled so the menu does not act on it; every other path
        /// hands it to CallNextHookEx. Negative codes must be passed on untouched.
        /// </summary>
        [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
        public nint MsgHook(int nCode, nint wParam, nint lParam)
        {
            if (nCode >= 0)
            {
                if (nCode == MSGF_MENU)
                {
                    Win32.Msg msg = new Win32.Msg();
                    msg.pt = new POINT();
                    // lParam points to the MSG being filtered; it is copied into msg before
                    // reading.
                    Marshal.PtrToStructure(lParam, msg);
                    if (msg.message == MM_DEMENUACTIVE)
                    {
                        this.firstStart = true;
                        // The same key down/up pair is posted again on the first WM_LBUTTONUP
                        // while firstStart is still set; the trigger message itself is swallowed.
                        Win32.PostMessage(this.hwndMainMenu, Win32.WM_KEYDOWN, (IntPtr)40, IntPtr.Zero);
                        Win32.PostMessage(this.hwndMainMenu, WM_KEYUP, (IntPtr)40, IntPtr.Zero);
                        return (IntPtr)1;
                    }
                    else if (msg.message == WM_MENUSELECT)
                    {
                        // Every selection change resets the submenu state and cancels any pending
                        // key-up check.
                        this.isSubMenu = false;
                        this.firstStart = false;
                        this.checkSubMenuLeft = false;
                        this.checkSubMenuRight = false;
                        // WM_MENUSELECT carries the handle of the menu holding the selected item
                        // in lParam; a handle other than the top menu means the selection is in a
                        // submenu.
                        if (this.hmenu != msg.lParam)
                        {
                            this.isSubMenu = true;
                        }
                        else if ((((int)((long)msg.wParam) >> 16 & MF_HILITE) == MF_HILITE &&
                                  ((int)((long)msg.wParam) >> 16 & MF_POPUP) == MF_POPUP))
                        {
                            this.isSubMenu = true;
                        }
                    }
                    else if (msg.message == WM_KEYUP)
                    {
                        // Left is checked first; both flags cannot be pending from the same key
                        // because each is set by its own key down.
                        if (this.checkSubMenuLeft)
                        {
                            int activeButton = GetNextButtonLeft();
                            if (activeButton >= 0)
                            {
                                this.hotTrackEnabled = true;
                                // WM_CANCELMODE closes the open menu; TB_HOTITEMCHANGE then
                                // carries the current activeCommand and the key, not the computed
                                // index, so the toolbar picks the target itself.
                                Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                Win32.PostMessage(hwndMainMenu, TB_HOTITEMCHANGE, (IntPtr)activeCommand, (IntPtr)Win32.VK_LEFT);
                                return (IntPtr)1;
                            }
                        }
                        else if (this.checkSubMenuRight)
                        {
                            int activeButton = GetNextButtonRight();
                            if (activeButton >= 0)
                            {
                                this.hotTrackEnabled = true;
                                Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                Win32.PostMessage(hwndMainMenu, TB_HOTITEMCHANGE, (IntPtr)activeCommand, (IntPtr)Win32.VK_RIGHT);
                                return (IntPtr)1;
                            }
                        }
                    }
                    else if (msg.message == Win32.WM_KEYDOWN)
                    {
                        // Outside a submenu the move happens at once; inside one the key goes to
                        // the menu first and the decision waits for the key-up.
                        if ((int)msg.wParam == Win32.VK_LEFT)
                        {
                            if (!this.isSubMenu)
                            {
                                int activeButton = GetNextButtonLeft();
                                if (activeButton >= 0)
                                {
                                    this.hotTrackEnabled = true;
                                    Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                    Win32.PostMessage(hwndMainMenu, TB_HOTITEMCHANGE, (IntPtr)activeCommand, (IntPtr)Win32.VK_LEFT);
                                    return (IntPtr)1;
                                }
                            }
                            else
                            {
                                // The next hook runs before the flag is set, so the menu can
                                // handle the key and, if its selection changes, a WM_MENUSELECT
                                // clears the flag before the key-up.
                                nint result = Win32.CallNextHookEx(this.currentMsgHook, nCode, wParam, lParam);
                                this.checkSubMenuLeft = true;
                                return result;
                            }
                        }
                        else if ((int)msg.wParam == Win32.VK_RIGHT)
                        {
                            if (!this.isSubMenu)
                            {
                                int activeButton = GetNextButtonRight();
                                if (activeButton >= 0)
                                {
                                    this.hotTrackEnabled = true;
                                    Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                    Win32.PostMessage(hwndMainMenu, TB_HOTITEMCHANGE, (IntPtr)activeCommand, (IntPtr)Win32.VK_RIGHT);
                                    return (IntPtr)1;
                                }
                            }
                            else
                            {
                                nint result = Win32.CallNextHookEx(this.currentMsgHook, nCode, wParam, lParam);
                                this.checkSubMenuRight = true;
                                return result;
                            }
                        }
                    }
                    else if (msg.message == WM_LBUTTONUP)
                    {
                        // Only the first button release after MM_DEMENUACTIVE reposts the key
                        // pair; firstStart is cleared so later releases do nothing.
                        if (this.firstStart)
                        {
                            this.firstStart = false;
                            Win32.PostMessage(this.hwndMainMenu, Win32.WM_KEYDOWN, (IntPtr)40, IntPtr.Zero);
                            Win32.PostMessage(this.hwndMainMenu, WM_KEYUP, (IntPtr)40, IntPtr.Zero);
                        }
                    }
                    else if (msg.message == Win32.WM_MOUSEMOVE || msg.message == Win32.WM_LBUTTONDOWN)
                    {
                        // Mouse moves and presses are hit-tested against the toolbar; a negative
                        // index means the pointer is not over a button and the message passes on.
                        POINT point = new POINT();
                        // lParam is split into its low and high words as signed screen coordinates,
                        // then converted to toolbar client coordinates for TB_HITTEST.
                        point.x = (short)((long)msg.lParam & 0xFFFF);
                        point.y = (short)((long)msg.lParam >> 16);
                        Win32.ScreenToClient(hwndMainMenu, ref point);
                        // TB_HITTEST returns the index of the button under the toolbar-client
                        // point.
                        int hitIndex = Win32.SendMessage(hwndMainMenu, Win32.TB_HITTEST, (IntPtr)0, ref point);
                        if (hitIndex >= 0)
                        {
                            if (msg.message == Win32.WM_MOUSEMOVE)
                            {
                                // Repeated moves at the same point are ignored, and the first move
                                // after ConnectTo only records the location.
                                if (this.oldLocation.x != point.x || this.oldLocation.y != point.y)
                                {
                                    if (this.oldLocation.x != -1 && this.oldLocation.y != -1)
                                    {
                                        if (this.activeCommand != hitIndex)
                                        {
                                            byte fsStyle = 0;
                                            byte fsState = 0;
                                            if (this.x86Process)
                                            {
                                                Win32.TBBUTTON_x86 btn = new Win32.TBBUTTON_x86();
                                                Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)hitIndex, ref btn);
                                                fsStyle = btn.fsStyle;
                                                fsState = btn.fsState;
                                            }
                                            else
                                            {
                                                Win32.TBBUTTON_x64 btn = new Win32.TBBUTTON_x64();
                                                Win32.SendMessage(hwndMainMenu, TB_GETBUTTON, (IntPtr)hitIndex, ref btn);
                                                fsStyle = btn.fsStyle;
                                                fsState = btn.fsState;
                                            }
                                            // Unlike FindSelectableButton, this check does not
                                            // test the hidden state.
                                            if ((fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP && (fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED)
                                            {
                                                this.hotTrackEnabled = true;
                                                Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                                // The mouse path posts the hit index with a zero
                                                // lParam, while the keyboard paths post
                                                // activeCommand with the direction key.
                                                Win32.PostMessage(hwndMainMenu, TB_HOTITEMCHANGE, (IntPtr)hitIndex, (IntPtr)0);
                                                return (IntPtr)1;
                                            }
                                        }
                                    }
                                }
                                // Reached only when the hover did not switch buttons, since a
                                // switch returns before this.
                                this.oldLocation = point;
                            }
                            else if (msg.message == Win32.WM_LBUTTONDOWN)
                            {
                                // A press on the button whose menu is already open closes the
                                // menu, and the press itself is swallowed.
                                if (this.activeCommand == hitIndex)
                                {
                                    Win32.PostMessage(hwndMainMenu, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                                    return (IntPtr)1;
                                }
                            }
                        }
                    }
                }
            }
            // All other messages and codes continue down the hook chain unchanged.
            return Win32.CallNextHookEx(this.currentMsgHook, nCode, wParam, lParam);
        }
    }
}
