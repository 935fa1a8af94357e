/*
 * Installs a WH_MSGFILTER hook on the current thread so it can watch messages while a menu is
 * being tracked. It records in ActivatedItemId whether the item watched through ItemId in HMenu
 * was chosen, either with the Enter key or by releasing a mouse button over it. Callers set HMenu
 * and ItemId, call ConnectTo with the window handle, and then read ActivatedItemId. Dispose
 * removes the hook and frees the handle that keeps the callback delegate alive.
 */
using System;
using System.Security;
using System.Security.Permissions;

namespace ObroVik.IE
{
    #region CTXMessageFilterHook

    internal class CTXMessageFilterHook : IDisposable
    {
        /// <summary>
        /// Zero means no hook is installed, and both ConnectTo and Disconnect test for it.
        /// </summary>
        private IntPtr currentMsgHook = IntPtr.Zero;
        private bool disposed = false;
        public bool connected = false;
        public Win32.CallMsgFilter msgProc;
        /// <summary>
        /// This handle keeps the delegate reachable while native code holds its function pointer,
        /// and it is freed only in Disconnect.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle msgProcHandle;
        /// <summary>
        /// A value of -1 means no item is watched, so the hook never records an activation.
        /// </summary>
        private int itemId = -1;
        /// <summary>
        /// Zero means nothing was activated, and each key-down or handled button message resets it.
        /// </summary>
        private uint activatedItemId = 0;
        private IntPtr hmenu = IntPtr.Zero;
        private IntPtr hwnd = IntPtr.Zero;

        public CTXMessageFilterHook()
        {
        }

        /// <summary>
        /// The finalizer passes false, which skips Disconnect, so the hook is removed only through
        /// an explicit Dispose.
        /// </summary>
        ~CTXMessageFilterHook()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                disposed = true;
                Disconnect();
            }
        }

        #region Properties

        public int ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        public IntPtr HMenu
        {
            get { return hmenu; }
            set { hmenu = value; }
        }

        public uint ActivatedItemId
        {
            get { return activatedItemId; }
        }

        #endregion

        /// <summary>
        /// While a hook is installed, further calls are ignored and the first window handle is kept
        /// for MenuItemFromPoint.
        /// </summary>
        public void ConnectTo(IntPtr hwnd)
        {
            if (currentMsgHook == IntPtr.Zero)
            {
                this.hwnd = hwnd;
                connected = true;
                msgProc = new Win32.CallMsgFilter(this.MsgHook);
                msgProcHandle = System.Runtime.InteropServices.GCHandle.Alloc(msgProc);
                // With no module handle and the current thread id, the hook covers only this
                // thread.
                currentMsgHook = Win32.SetWindowsHookEx(Win32.WH_MSGFILTER, msgProc, IntPtr.Zero, Win32.GetCurrentThreadId());
            }
        }

        private void Disconnect()
        {
            if (currentMsgHook != IntPtr.Zero)
            {
                // Unhooking comes before freeing the handle, so native code no longer calls the
                // delegate once it can be collected.
                Win32.UnhookWindowsHookEx(currentMsgHook);
                if (msgProcHandle.IsAllocated)
                {
                    msgProcHandle.Free();
                }
                currentMsgHook = IntPtr.Zero;
            }
        }

        [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
        public IntPtr MsgHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes must go straight to the next hook without being processed.
            if (nCode < 0)
            {
                return Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
            }

            if (nCode == Win32.MSGF_MENU)
            {
                Win32.Msg msg = new Win32.Msg();
                msg.pt = new POINT();
                // Filling an existing object this way requires Msg to be a class.
                System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, msg);
                if (msg.message != 0x2C)
                {
                    if (msg.message == Win32.WM_KEYDOWN)
                    {
                        activatedItemId = 0;
                        // Enter counts only when the watched item is highlighted, meaning it is
                        // the current keyboard selection, and is not disabled.
                        if ((int)msg.wParam == Win32.VK_RETURN && itemId != -1)
                        {
                            Win32.MENUITEMINFO info = new Win32.MENUITEMINFO();
                            info.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
                            info.fMask = (uint)Win32.MIIM_STATE;
                            if (Win32.GetMenuItemInfo(hmenu, (uint)itemId, false, ref info))
                            {
                                // Both flags are tested bitwise, so a state with MFS_HILITE set
                                // and MFS_DISABLED clear passes, whatever other bits are set.
                                if ((info.fState & Win32.MFS_DISABLED) != Win32.MFS_DISABLED && (info.fState & Win32.MFS_HILITE) == Win32.MFS_HILITE)
                                {
                                    activatedItemId = (uint)itemId;
                                }
                            }
                        }
                    }
                    else if ((msg.message == Win32.WM_LBUTTONUP) || (msg.message == 0x205))
                    {
                        activatedItemId = 0;
                        if (itemId != -1)
                        {
                            // The low 16 bits of lParam hold x and the bits above hold y, each
                            // signed. For example, 0x00320014 gives x = 20 and y = 50.
                            int x = (short)(((long)msg.lParam) & 0xFFFF);
                            int y = (short)(((long)msg.lParam) >> 16);
                            POINT pt = new POINT();
                            pt.x = x;
                            pt.y = y;
                            // A result of -1 means no item lies under the point, and nothing is
                            // recorded.
                            int nPos = Win32.MenuItemFromPoint(hwnd, hmenu, pt);
                            if (nPos != -1)
                            {
                                // This local shadows the field, so the comparison below must use
                                // this.itemId.
                                uint itemId = Win32.GetMenuItemID(hmenu, nPos);
                                if ((int)itemId == this.itemId)
                                {
                                    Win32.MENUITEMINFO info = new Win32.MENUITEMINFO();
                                    info.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
                                    info.fMask = (uint)Win32.MIIM_STATE;
                                    if (Win32.GetMenuItemInfo(hmenu, itemId, false, ref info))
                                    {
                                        if ((info.fState & Win32.MFS_DISABLED) != Win32.MFS_DISABLED && (info.fState & Win32.MFS_HILITE) == Win32.MFS_HILITE)
                                        {
                                            activatedItemId = itemId;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every handled message also reaches this call, so the hook only observes messages and
            // never consumes them.
            return Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
        }
    }
    #endregion
}
