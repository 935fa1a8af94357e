/*
 * Acts as an event hub between a hook provider and its subscribers. Each Do method raises the
 * matching event only when a handler is attached, and it passes its arguments through unchanged.
 * The wndproc and keyboard variants also return whether a handler marked the message as handled.
 * Through ref parameters, handlers can alter wParam, lParam and applyChanges for the caller. The
 * module object is stored at construction and only handed back through the Module property.
 */
using System;
using System.Security;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;

using HINSTANCE = System.IntPtr;
using HMODULE = System.IntPtr;
using HWND = System.IntPtr;
using WPARAM = System.IntPtr;
using LPARAM = System.IntPtr;
using HHOOK = System.IntPtr;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Reflection.Emit;
using System.Diagnostics.SymbolStore;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using IRunningObjectTable = System.Runtime.InteropServices.ComTypes.IRunningObjectTable;


namespace ObroVik.IE
{
    /// <summary>
    /// Events with the standard EventHandler signature get this instance as sender; the message,
    /// connect and readystate events receive raw values without a sender.
    /// </summary>
    internal class ADXIEHookProviderService : IHookProviderService
    {
        public event EventHandler Disconnect;

        public event EventHandler Initialize;

        public event ADXIEHookProviderMessage_EventHandler MouseActivate;

        public event EventHandler ThemeChanged;

        public event ADXIEHookProviderMessage_EventHandler ShowWindow;

        public event EventHandler DisconnectDocObjectView;

        public event ADXIEHookProviderConnect_EventHandler Connect;

        public event ADXIEHookProviderBrowserInProgress_EventHandler BrowserInProgress;


        public event ADXIEHookProviderWndProc_EventHandler ProcessIEServerWndProc;

        public event ADXIEHookProviderKeyboardProc_EventHandler ProcessIEKeyboardProc;



        internal ADXIEHookProviderService(object module)
        {
            // The module is kept as a plain object and is never inspected by this class.
            this.module = module;
        }

        public object Module
        {
            get
            {
                return this.module;
            }
        }

        public void DoDisconnect()
        {
            // With no subscribers the call is a no-op, so raising before anyone subscribes loses
            // the notification.
            if (this.Disconnect != null)
                this.Disconnect(this, EventArgs.Empty);
        }

        public void DoInitialize()
        {
            if (this.Initialize != null)
                this.Initialize(this, EventArgs.Empty);
        }

        public void DoMouseActivate(Win32.CWPSTRUCT cwpData)
        {
            // The CWPSTRUCT is unpacked into its message, window handle, wParam and lParam fields
            // for the handlers.
            if (this.MouseActivate != null)
                MouseActivate(cwpData.message, cwpData.hwnd, cwpData.wParam, cwpData.lParam);
        }

        public void DoThemeChanged()
        {
            if (this.ThemeChanged != null)
                this.ThemeChanged(this, EventArgs.Empty);
        }

        public void DoShowWindow(uint message, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            if (this.ShowWindow != null)
                this.ShowWindow(message, hwnd, wParam, lParam);
        }

        public void DoDisconnectDocObjectView()
        {
            if (this.DisconnectDocObjectView != null)
                this.DisconnectDocObjectView(this, EventArgs.Empty);
        }

        public void DoConnect(IntPtr hwndDocObjectView, bool shellDocWindowRecreation)
        {
            // The window handle and the recreation flag are forwarded as they are; this class does
            // not interpret them.
            if (this.Connect != null)
                this.Connect(hwndDocObjectView, shellDocWindowRecreation);
        }

        public void DoBrowserInProgress(tagREADYSTATE readyState)
        {
            if (this.BrowserInProgress != null)
                this.BrowserInProgress(readyState);
        }


        /// <summary>
        /// handled starts false and is set only by a handler through ref. wParam, lParam and
        /// applyChanges are passed by ref, so a handler's changes reach the caller; with no handler
        /// the result is false and the refs stay untouched.
        /// </summary>
        public Boolean DoIEServerWndProc(uint message, IntPtr hwnd, ref IntPtr wParam, ref IntPtr lParam, ref Boolean applyChanges)
        {

            Boolean handled = false;
            if (this.ProcessIEServerWndProc != null)
                this.ProcessIEServerWndProc(message, hwnd, ref wParam, ref lParam, ref applyChanges, ref handled);
            return handled;
        }

        /// <summary>
        /// Unlike the wndproc variant, the hook code and parameters are passed by value, so
        /// handlers can only report handled and cannot alter them.
        /// </summary>
        public Boolean DoIEKeyboardProc(int ncode, IntPtr wParam, IntPtr lParam)
        {

            Boolean handled = false;
            if (this.ProcessIEKeyboardProc != null)
                this.ProcessIEKeyboardProc(ncode, wParam, lParam, ref handled);
            return handled;
        }

        private object module;
    }


}
