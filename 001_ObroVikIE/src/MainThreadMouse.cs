/*
 * Installs a mouse hook on the thread that owns a given frame window and, while EnableTracking is
 * on, watches pointer moves onto the toolbar window hwndCommands. A move onto a button whose index
 * differs from ActiveCommand returns zero without calling the next hook; all other messages go
 * down the chain. ConnectToMouse installs the hook once, and Dispose removes it and frees the
 * pinned delegate.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.IE
{
  internal class MainThreadMouse : IDisposable
  {
    private bool disposed;

    public IntPtr hwndIEFrame = IntPtr.Zero;
    private IntPtr currentMouseHook = IntPtr.Zero;
    private IntPtr hwndCommands = IntPtr.Zero;

    public bool connected = false;
    public Win32.MouseHookProc mouseProc;
    private GCHandle mouseProcHandle;

    private int activeCommand = -1;

    private int mainThreadId;
    private bool enableTracking;

    public MainThreadMouse()
    {
    }

    ~MainThreadMouse()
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

    public bool EnableTracking
    {
      get { return enableTracking; }
      set { enableTracking = value; }
    }

    public int ActiveCommand
    {
      get { return activeCommand; }
      set { activeCommand = value; }
    }

    public void ConnectToMouse(IntPtr hwnd, IntPtr hwndCommands)
    {
      if (currentMouseHook == IntPtr.Zero)
      {
        connected = true;

        hwndIEFrame = hwnd;
        this.hwndCommands = hwndCommands;
        // The hook is bound to the frame window's thread rather than the caller's, so it sees that
        // thread's mouse messages.
        mainThreadId = Win32.GetWindowThreadProcessId(hwndIEFrame, IntPtr.Zero);
        mouseProc = MouseProc;
        // Pinned so the callback stays alive while installed.
        mouseProcHandle = GCHandle.Alloc(mouseProc);
        currentMouseHook = Win32.SetWindowsHookEx(Win32.WH_MOUSE, mouseProc, IntPtr.Zero, mainThreadId);
      }
    }

    private void Disconnect()
    {
      if (currentMouseHook != IntPtr.Zero)
      {
        Win32.UnhookWindowsHookEx(currentMouseHook);
        currentMouseHook = IntPtr.Zero;
      }

      // Freed even if no hook was installed; IsAllocated makes a second call do nothing.
      if (mouseProcHandle.IsAllocated)
      {
        mouseProcHandle.Free();
      }
    }

    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    public IntPtr MouseProc(int nCode, IntPtr wParam, IntPtr lParam)
    {
      if (nCode < 0) // do not process message 
        return Win32.CallNextHookEx(currentMouseHook, nCode, wParam, lParam);

      Win32.MOUSEHOOKSTRUCT mouseInfo = new Win32.MOUSEHOOKSTRUCT();
      // For this hook type wParam is the mouse message id and lParam points to a MOUSEHOOKSTRUCT.
      int iMsg = (int)wParam;
      switch (iMsg)
      {

        case Win32.WM_MOUSEMOVE:
          if (hwndCommands != IntPtr.Zero)
          {
            mouseInfo = (Win32.MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lParam, mouseInfo.GetType());
            // Only moves aimed at the toolbar window itself count; the screen point is converted
            // to client coordinates for TB_HITTEST.
            if (enableTracking && mouseInfo.hwnd == hwndCommands)
            {
              POINT p = mouseInfo.pt;
              Win32.ScreenToClient(hwndCommands, ref p);
              int index = Win32.SendMessage(hwndCommands, Win32.TB_HITTEST, IntPtr.Zero, ref p);
              if (index >= 0)
              {
                if (activeCommand != index)
                {
                  // Skipping CallNextHookEx keeps later hooks from seeing this move, while a zero
                  // return still lets the system deliver it to the window.
                  return IntPtr.Zero;
                }
              }
            }
          }
          break;
      }

      return Win32.CallNextHookEx(currentMouseHook, nCode, wParam, lParam);
    }
  }
}
