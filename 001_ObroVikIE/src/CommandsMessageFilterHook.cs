/*
 * Installs a message-filter hook on the calling thread so keyboard and mouse input inside a menu
 * opened from a toolbar window (hwndCommands) can move the user to a neighbouring toolbar button.
 * ConnectTo stores the top menu and toolbar handles and installs MsgHook; Dispose removes it. The
 * owner keeps ActiveCommand pointing at the button whose menu is open. MsgHook uses WM_MENUSELECT
 * to track whether the selection is in a submenu, and uses that to decide whether Left/Right and
 * pointer moves stay in the menu or switch buttons. It switches by posting WM_CANCELMODE and
 * message 11818 to the toolbar.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObroVik.IE
{
  internal class CommandsMessageFilterHook : IDisposable
  {
    private bool disposed;

    /// <summary>
    /// Handle of the top menu shown for the active button; each WM_MENUSELECT compares the menu it
    /// reports against it to tell the top menu from a submenu.
    /// </summary>
    public IntPtr hmenu = IntPtr.Zero;

    private IntPtr currentMsgHook = IntPtr.Zero;
    private IntPtr hwndCommands = IntPtr.Zero;

    public bool connected = false;
    public Win32.CallMsgFilter msgProc;
    private GCHandle msgProcHandle;

    /// <summary>
    /// True when the latest WM_MENUSELECT was in another menu than hmenu, or on a highlighted popup
    /// item of hmenu; Left and Right then go to the menu instead of switching buttons.
    /// </summary>
    private bool isSubMenu = false;
    /// <summary>
    /// Set when message 11817 starts keyboard tracking; cleared by the next WM_MENUSELECT or
    /// WM_LBUTTONUP.
    /// </summary>
    private bool firstStart = false;

    /// <summary>
    /// Index of the toolbar button whose menu is open, set by the owner; -1 until set. The
    /// navigation helpers move relative to it, and mouse handling compares hit-tested indexes with
    /// it.
    /// </summary>
    private int activeCommand = -1;

    /// <summary>
    /// Last client-space pointer position seen on a WM_MOUSEMOVE over a button. ConnectTo resets it
    /// to (-1, -1), so the first move after connecting only records the point.
    /// </summary>
    private POINT oldLocation = new POINT();
    private Win32.Msg msgInfo;

    /// <summary>
    /// Set after a Left or Right key-down inside a submenu has been passed on; the matching
    /// WM_KEYUP then switches buttons, unless a WM_MENUSELECT in between has cleared them.
    /// </summary>
    private bool checkSubMenuLeft = false;
    private bool checkSubMenuRight = false;
    /// <summary>
    /// Only ever set to true here, whenever the hook asks the toolbar to move to another button;
    /// the owner reads and resets it through HotTrackEnabled.
    /// </summary>
    private bool hotTrackEnabled = false;

    private ADXIEModule module;

    public CommandsMessageFilterHook(ADXIEModule module)
    {
      msgInfo = new Win32.Msg();
      msgInfo.pt = new POINT();
      this.module = module;
    }

    ~CommandsMessageFilterHook()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Unhooking happens only on an explicit Dispose; the finalizer passes false and so leaves the
    /// hook alone. The disposed flag makes repeated Dispose calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing && !disposed)
      {
        disposed = true;
        Disconnect();
      }
    }

    public int ActiveCommand
    {
      get { return activeCommand; }
      set { activeCommand = value; }
    }

    public bool HotTrackEnabled
    {
      get { return hotTrackEnabled; }
      set { hotTrackEnabled = value; }
    }

    /// <summary>
    /// Does nothing while a hook is installed. The hook is tied to the calling thread, so this must
    /// run on the thread that runs the menu loop.
    /// </summary>
    public void ConnectTo(IntPtr hmenu, IntPtr hwndCommands)
    {
      if (currentMsgHook == IntPtr.Zero)
      {
        connected = true;
        this.hmenu = hmenu;
        this.hwndCommands = hwndCommands;
        oldLocation.x = -1;
        oldLocation.y = -1;
        msgProc = MsgHook;
        // The GCHandle keeps the delegate from being garbage-collected while native code still
        // holds its callback pointer.
        msgProcHandle = GCHandle.Alloc(msgProc);
        currentMsgHook = Win32.SetWindowsHookEx(Win32.WH_MSGFILTER, msgProc,
          IntPtr.Zero, Win32.GetCurrentThreadId());
      }
    }

    private void Disconnect()
    {
      if (currentMsgHook != IntPtr.Zero)
      {
        Win32.UnhookWindowsHookEx(currentMsgHook);
        if (msgProcHandle.IsAllocated)
        {
          msgProcHandle.Free();
        }
        // Resetting the handle lets ConnectTo install a fresh hook later.
        currentMsgHook = IntPtr.Zero;
      }
    }

    /// <summary>
    /// Scans from startIndex toward maxCount - 1 when forward, or down to 0 otherwise. It returns
    /// the first index that is not a separator, is enabled and is not hidden, or -1 if none
    /// qualifies.
    /// </summary>
    private int FindSelectableButton(int startIndex, int maxCount, bool forward)
    {
      if (module.Is32BitsProcess)
      {
        // TBBUTTON has a different layout in 32- and 64-bit processes, so TB_GETBUTTON must get
        // the struct matching the process bitness, or the flags would be read at wrong offsets.
        Win32.TBBUTTON_x86 btn = new Win32.TBBUTTON_x86();
        if (forward)
        {

          for (int i = startIndex; i < maxCount; i++)
          {
            Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)i, ref btn);
            if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
              ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED) && (
              (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN))
            {
              return i;
            }
          }
        }
        else
        {
          for (int i = startIndex; i >= 0; i--)
          {
            Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)i, ref btn);
            if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
              ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED) && (
              (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN))
            {
              return i;
            }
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
            Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)i, ref btn);
            if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
              ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED) && (
              (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN))
            {
              return i;
            }
          }
        }
        else
        {
          for (int i = startIndex; i >= 0; i--)
          {
            Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)i, ref btn);
            if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
              ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED) && (
              (btn.fsState & Win32.TBSTATE_HIDDEN) != Win32.TBSTATE_HIDDEN))
            {
              return i;
            }
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// Returns the nearest selectable button left of activeCommand, wrapping to the right end, or
    /// -1. With 5 buttons and activeCommand 2, it tries 1 and 0, then 4 down to 0. If the wrapped
    /// search lands on activeCommand itself, no other button qualifies and -1 is returned.
    /// </summary>
    private int GetNextButtonLeft()
    {
      int currentIndex = -1;
      int num = Win32.SendMessage(hwndCommands, Win32.TB_BUTTONCOUNT, (IntPtr)0, (IntPtr)0);
      if (activeCommand == 0)
      {
        if (num > 1)
        {
          int index = FindSelectableButton(num - 1, num, false);
          if (index != activeCommand)
          {
            currentIndex = index;
          }
        }
      }
      else
      {
        currentIndex = FindSelectableButton(activeCommand - 1, num, false);
        if (currentIndex == -1)
        {
          int index = FindSelectableButton(num - 1, num, false);
          if (index != activeCommand)
          {
            currentIndex = index;
          }
        }
      }
      return currentIndex;
    }

    /// <summary>
    /// Mirror of GetNextButtonLeft. With 5 buttons and activeCommand 4 (the last), it searches 0 to
    /// 4 and returns -1 if only 4 qualifies. With activeCommand 1, it tries 2 to 4 first, then
    /// wraps to 0.
    /// </summary>
    private int GetNextButtonRight()
    {
      int currentIndex = -1;
      int num = Win32.SendMessage(hwndCommands, Win32.TB_BUTTONCOUNT, (IntPtr)0, (IntPtr)0);
      if (activeCommand == num - 1)
      {
        if (num > 1)
        {
          int index = FindSelectableButton(0, num, true);
          if (index != activeCommand)
          {
            currentIndex = index;
          }
        }
      }
      else
      {
        currentIndex = FindSelectableButton(activeCommand + 1, num, true);
        if (currentIndex == -1)
        {
          int index = FindSelectableButton(0, num, true);
          if (index != activeCommand)
          {
            currentIndex = index;
          }
        }
      }
      return currentIndex;
    }

    [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
    public IntPtr MsgHook(int nCode, IntPtr wParam, IntPtr lParam)
    {
      if (nCode < 0) // do not process message 
        return Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
      // Only messages from a menu's modal loop are handled; every other non-negative code falls
      // through to CallNextHookEx at the end.
      if (nCode == Win32.MSGF_MENU)
      {
        Win32.Msg msgInfo = new Win32.Msg();
        msgInfo.pt = new POINT();
        // lParam points to the MSG being filtered; it is copied into a local that shadows the
        // msgInfo field.
        msgInfo = (Win32.Msg)Marshal.PtrToStructure(lParam, msgInfo.GetType());
        // The 11817 message, marked START_KEYBOARD_TRACKING, is answered by posting a Down key
        // press and release to the toolbar. Returning 1 keeps the message from going further.
        if (msgInfo.message == 11817) //START_KEYBOARD_TRACKING
        {
          firstStart = true;

          Win32.PostMessage(hwndCommands, Win32.WM_KEYDOWN, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
          Win32.PostMessage(hwndCommands, Win32.WM_KEYUP, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
          return (IntPtr)1;
        }
        else if (msgInfo.message == Win32.WM_MENUSELECT)
        {
          // Each new menu selection clears the pending key-up checks, so only a key whose key-down
          // produced no new selection can switch buttons on its key-up.
          isSubMenu = false;
          firstStart = false;
          checkSubMenuLeft = false;
          checkSubMenuRight = false;
          // lParam carries the menu handle and the high word of wParam carries the item flags. For
          // example, a selection on hmenu whose flags contain both MF_POPUP and MF_HILITE counts
          // as a submenu.
          if (hmenu != msgInfo.lParam)
          {
            isSubMenu = true;
          }
          else
          {
            if ((((int)(long)msgInfo.wParam >> 16) & Win32.MF_POPUP) == Win32.MF_POPUP &&
              (((int)(long)msgInfo.wParam >> 16) & Win32.MF_HILITE) == Win32.MF_HILITE)
            {
              isSubMenu = true;
            }
          }
        }
        else if (msgInfo.message == Win32.WM_KEYUP)
        {
          if (checkSubMenuLeft)
          {
            // The index found only shows that a move is possible; the toolbar is told the current
            // activeCommand and the arrow key, and it picks the target.
            int index = GetNextButtonLeft();
            if (index >= 0)
            {
              hotTrackEnabled = true;
              // WM_CANCELMODE closes the open menu, then 11818, marked SELECT_NEXT_COMMAND,
              // carries the active index and direction. Both are posted, so they are handled after
              // this hook returns.
              Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
              Win32.PostMessage(hwndCommands, 11818, (IntPtr)activeCommand, (IntPtr)Win32.VK_LEFT); //SELECT_NEXT_COMMAND
              return (IntPtr)1;
            }
          }
          else if (checkSubMenuRight)
          {
            int index = GetNextButtonRight();
            if (index >= 0)
            {
              hotTrackEnabled = true;
              Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
              Win32.PostMessage(hwndCommands, 11818, (IntPtr)activeCommand, (IntPtr)Win32.VK_RIGHT);
              return (IntPtr)1;
            }
          }
        }
        else if (msgInfo.message == Win32.WM_KEYDOWN)
        {
          if ((int)(long)msgInfo.wParam == Win32.VK_LEFT)
          {
            // On the top menu, Left goes straight to the previous button. If none qualifies, the
            // key is passed on like any other message.
            if (!isSubMenu)
            {
              int index = GetNextButtonLeft();
              if (index >= 0)
              {
                hotTrackEnabled = true;
                Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                Win32.PostMessage(hwndCommands, 11818, (IntPtr)activeCommand, (IntPtr)Win32.VK_LEFT);
                return (IntPtr)1;
              }
            }
            else
            {
              // In a submenu the key goes to the menu first, and only then is the key-up check
              // armed.
              IntPtr result = Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
              checkSubMenuLeft = true;
              return result;
            }
          }
          else if ((int)(long)msgInfo.wParam == Win32.VK_RIGHT)
          {
            if (!isSubMenu)
            {
              int index = GetNextButtonRight();
              if (index >= 0)
              {
                hotTrackEnabled = true;
                Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                Win32.PostMessage(hwndCommands, 11818, (IntPtr)activeCommand, (IntPtr)Win32.VK_RIGHT);
                return (IntPtr)1;
              }
            }
            else
            {
              IntPtr result = Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
              checkSubMenuRight = true;
              return result;
            }
          }
        }
        else if (msgInfo.message == Win32.WM_LBUTTONUP)
        {
          // A button release right after keyboard tracking started posts one more Down press and
          // release, then clears the flag so this happens once.
          if (firstStart)
          {
            firstStart = false;

            Win32.PostMessage(hwndCommands, Win32.WM_KEYDOWN, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
            Win32.PostMessage(hwndCommands, Win32.WM_KEYUP, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
          }
        }
        else if (msgInfo.message == Win32.WM_MOUSEMOVE ||
          msgInfo.message == Win32.WM_LBUTTONDOWN)
        {
          POINT p = new POINT();
          // lParam is read as a screen point with x in the low 16 bits and y above them, each
          // signed, as a monitor left of or above the primary one gives negative coordinates. For
          // example, 0x00C80064 gives x 100, y 200.
          p.x = (short)((long)msgInfo.lParam & 0xFFFF);
          p.y = (short)((long)msgInfo.lParam >> 16);
          // The screen point must be in toolbar client coordinates for TB_HITTEST, which returns a
          // negative value when the point is not on a button.
          Win32.ScreenToClient(hwndCommands, ref p);
          int index = Win32.SendMessage(hwndCommands, Win32.TB_HITTEST, IntPtr.Zero, ref p);
          if (index >= 0)
          {
            if (msgInfo.message == Win32.WM_MOUSEMOVE)
            {
              // Nothing is done unless the pointer really moved and a previous position exists, so
              // a repeated move at the same point never switches buttons.
              if (oldLocation.x != p.x || oldLocation.y != p.y)
              {
                if (oldLocation.x != -1 && oldLocation.y != -1 && activeCommand != index)
                {
                  if (module.Is32BitsProcess)
                  {
                    Win32.TBBUTTON_x86 btn = new Win32.TBBUTTON_x86();
                    Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)index, ref btn);
                    // Unlike FindSelectableButton, this check does not look at the hidden state.
                    if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
                      ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED))
                    {
                      hotTrackEnabled = true;
                      Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                      // For the mouse, the hit button's own index is posted with a zero direction.
                      Win32.PostMessage(hwndCommands, 11818, (IntPtr)index, (IntPtr)0); //SELECT_NEXT_COMMAND
                      return (IntPtr)1;
                    }
                  }
                  else
                  {
                    Win32.TBBUTTON_x64 btn = new Win32.TBBUTTON_x64();
                    Win32.SendMessage(hwndCommands, Win32.TB_GETBUTTON, (IntPtr)index, ref btn);
                    if (((btn.fsStyle & Win32.TBSTYLE_SEP) != Win32.TBSTYLE_SEP) &&
                      ((btn.fsState & Win32.TBSTATE_ENABLED) == Win32.TBSTATE_ENABLED))
                    {
                      hotTrackEnabled = true;
                      Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                      Win32.PostMessage(hwndCommands, 11818, (IntPtr)index, (IntPtr)0); //SELECT_NEXT_COMMAND
                      return (IntPtr)1;
                    }
                  }
                }
              }
              // Reached only when no switch was posted, so a switch leaves the old position in
              // place.
              oldLocation = p;
            }
            else if (msgInfo.message == Win32.WM_LBUTTONDOWN)
            {
              // A click on the button whose menu is already open closes the menu, and returning 1
              // keeps the click from the toolbar.
              if (activeCommand == index)
              {
                Win32.PostMessage(hwndCommands, Win32.WM_CANCELMODE, (IntPtr)0, (IntPtr)0);
                return (IntPtr)1;
              }
            }
          }
        }
      }
      return Win32.CallNextHookEx(currentMsgHook, nCode, wParam, lParam);
    }
  }
}
