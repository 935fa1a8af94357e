/*
 * Links one ADXIEModule with the sibling instances it finds in the COM Running Object Table and
 * subclasses the page's Internet Explorer_Server window. Initialize collects the siblings, picks
 * this module's list order, registers in both directions, and then creates a task pane object for
 * each configured item and hands it to the window object for its side. Connect locates the Shell
 * DocObject View under the tab window and the server window inside it, then swaps that window's
 * procedure for IEServerWndProc. Disconnect puts the saved procedure back. moduleList, keyed by
 * list order, holds this module and its siblings until UnregisterModule or Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Remoting;
using System.Security;

namespace ObroVik.IE
{
  internal class TaskPaneSubClass : IDisposable
  {
    private bool disposed;
    private bool connected;

    private IntPtr hwndDocView = IntPtr.Zero;
    private IntPtr hwndTabWindow = IntPtr.Zero;
    private IntPtr hwndIEServer = IntPtr.Zero;

    /// <summary>
    /// The delegate is kept in a field and pinned by the GCHandle below, so the garbage collector
    /// cannot reclaim it while native code still calls its function pointer.
    /// </summary>
    private Win32.WndProc newIEServerWndProc;
    /// <summary>
    /// Previous window procedure: IEServerWndProc chains every message to it, and Disconnect writes
    /// it back.
    /// </summary>
    private IntPtr oldIEServerWndProc = IntPtr.Zero;
    private GCHandle newIEServerWndProcHandle;

    private ADXIEModule module;
    private CTPWindowsLeft windowLeft;
    private CTPWindowsRight windowRight;
    private CTPWindowsTop windowTop;
    private CTPWindowsBottom windowBottom;

    /// <summary>
    /// Keyed by list order; the value is either this module or a sibling proxy that implements
    /// IRemoteModule.
    /// </summary>
    private SortedList moduleList;

    private int listOrder;

    public TaskPaneSubClass(ADXIEModule module)
    {
      this.module = module;

      this.moduleList = new SortedList();
    }

    ~TaskPaneSubClass()
    {
      this.Dispose(false);
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    void Dispose(bool disposing)
    {
      // The finalizer path passes false, so managed cleanup runs only from an explicit Dispose,
      // and only once.
      if (disposing && !this.disposed)
      {
        this.disposed = true;

        if (this.module != null)
        {
          if (this.windowLeft != null)
          {
            this.windowLeft.RemoveAllTaskPanes();
            this.windowLeft.Dispose();
          }
          if (this.windowRight != null)
          {
            this.windowRight.RemoveAllTaskPanes();
            this.windowRight.Dispose();
          }
          if (this.windowTop != null)
          {
            this.windowTop.RemoveAllTaskPanes();
            this.windowTop.Dispose();
          }
          if (this.windowBottom != null)
          {
            this.windowBottom.RemoveAllTaskPanes();
            this.windowBottom.Dispose();
          }

          ADXIETaskPaneItem taskPane;
          // Disposes each task pane object that implements IDisposable; items without an object
          // are skipped.
          for (int i = 0; i < this.module.TaskPanes.Count; i++)
          {
            taskPane = this.module.TaskPanes[i];
            if (taskPane.TaskPaneObj is IDisposable)
              (taskPane.TaskPaneObj as IDisposable).Dispose();
          }
        }

        if (this.moduleList != null)
          this.moduleList.Clear();
      }
    }

    public bool Connected
    {
      get { return this.connected; }
    }

    internal void Initialize()
    {
      if (this.module != null)
      {
        Type TPType;
        IRemoteModule ram;
        ADXIETaskPaneItem taskPane;

        // This module takes a key after the highest sibling order found, e.g. siblings 1 and 2 give listOrder 3.
        // SortedList indexer assignment overwrites an existing key instead of throwing.
        ArrayList aramList = this.CollectModules();
        this.listOrder = aramList.Count + 1;
        for (int i = 0; i < aramList.Count; i++)
        {
          if (aramList[i] is IRemoteModule && (aramList[i] as IRemoteModule).ListOrder >= this.listOrder)
            this.listOrder = (aramList[i] as IRemoteModule).ListOrder + 1;
        }
        this.moduleList[this.listOrder] = this.module;

        // Each sibling is recorded locally under its own order and told this module's order, so
        // both sides end up holding the same keys.
        for (int i = 0; i < aramList.Count; i++)
        {
          if (aramList[i] is IRemoteModule)
          {
            ram = aramList[i] as IRemoteModule;
            this.moduleList[ram.ListOrder] = ram;

            ram.RegisterModule(this.module, this.listOrder);
          }
        }

        this.windowLeft = new CTPWindowsLeft();
        this.windowRight = new CTPWindowsRight();
        this.windowTop = new CTPWindowsTop();
        this.windowBottom = new CTPWindowsBottom();
        for (int i = 0; i < this.module.TaskPanes.Count; i++)
        {
          taskPane = this.module.TaskPanes[i];
          if (!String.IsNullOrEmpty(taskPane.TaskPaneType))
          {
            // The name is resolved only within this class's assembly, and the false argument
            // returns null instead of throwing, so an unknown type name is skipped.
            TPType = this.GetType().Assembly.GetType(taskPane.TaskPaneType, false);
            if (TPType != null)
            {
              // The as cast yields null when the created type is not an ADXIETaskPane, so such
              // items get no object and are not placed.
              taskPane.SetTaskPaneObj(Activator.CreateInstance(TPType) as ADXIETaskPane);
              if (taskPane.TaskPaneObj != null)
              {
                // A layout outside the four sides leaves the object created but not added to any
                // window.
                switch (taskPane.Layout)
                {
                  case ADXIETaskPaneLayout.tplLeft:
                    this.windowLeft.AddTaskPane(taskPane.TaskPaneObj);
                    break;
                  case ADXIETaskPaneLayout.tplRight:
                    this.windowRight.AddTaskPane(taskPane.TaskPaneObj);
                    break;
                  case ADXIETaskPaneLayout.tplTop:
                    this.windowTop.AddTaskPane(taskPane.TaskPaneObj);
                    break;
                  case ADXIETaskPaneLayout.tplBottom:
                    this.windowBottom.AddTaskPane(taskPane.TaskPaneObj);
                    break;
                }
              }
            }
          }
        }
      }
    }

    internal void Connect()
    {
      if (this.module == null)
        return;

      try
      {
        IntPtr hwnd = IntPtr.Zero;
        // Returning false from the callback stops enumeration at the first match; hwnd stays zero
        // when no Shell DocObject View exists.
        Win32.EnumChildWindows(this.hwndTabWindow, (hWndEnum, param) =>
        {
          StringBuilder cname = new StringBuilder(256);
          Win32.GetClassName(hWndEnum, cname, cname.Capacity);
          if (Globals.CompareOBDELIXStrings(cname.ToString(), "Shell DocObject View"))
          {
            hwnd = hWndEnum;
            return false;
          } else
          {
            return true;
          }
        }, new IntPtr(0));
        // The window is rewired only when the doc view handle has changed; calling again on the
        // same view does nothing.
        if (hwnd != this.hwndDocView)
        {
          // Restores the previous server window's procedure before the handles are replaced.
          this.Disconnect();

          this.hwndDocView = hwnd;
          Win32.EnumChildWindows(this.hwndDocView, (hWndEnum, param) =>
          {
            StringBuilder cname = new StringBuilder(256);
            Win32.GetClassName(hWndEnum, cname, cname.Capacity);
            if (Globals.CompareOBDELIXStrings(cname.ToString(), "Internet Explorer_Server"))
            {
              this.hwndIEServer = hWndEnum;
              return false;
            }
            else
            {
              return true;
            }
          }, new IntPtr(0));

          this.newIEServerWndProc = new Win32.WndProc(this.IEServerWndProc);
          this.newIEServerWndProcHandle = GCHandle.Alloc(this.newIEServerWndProc);
          // 32-bit processes go through SetWindowLong with 32-bit pointers, while 64-bit processes
          // use SetWindowLongPtr so the full pointer width is kept.
          if (this.module.Is32BitsProcess)
          {
            this.oldIEServerWndProc = new IntPtr(Win32.SetWindowLong(this.hwndIEServer,
              Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(newIEServerWndProc).ToInt32()));
          }
          else
          {
            this.oldIEServerWndProc = (IntPtr)(Win32.SetWindowLongPtr(this.hwndIEServer,
              Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(newIEServerWndProc).ToInt64()));
          }
          // The call returns the procedure it replaced; zero means the swap failed, so connected
          // stays false and Refresh is not called.
          if (this.oldIEServerWndProc != IntPtr.Zero)
          {
            this.connected = true;
            this.Refresh();
          }
        }
      }
      catch(Exception e)
      {
        // Failures are passed to the module's DoError rather than thrown to the caller.
        this.module.DoError(this, e);
      }
    }

    internal void Disconnect()
    {
      if (this.connected)
      {
        // The flag is cleared first, so only the first of repeated calls restores the procedure.
        this.connected = false;
        if (this.hwndIEServer != IntPtr.Zero && this.oldIEServerWndProc != IntPtr.Zero)
        {
          if (this.module.Is32BitsProcess)
          {
            Win32.SetWindowLong(this.hwndIEServer, Win32.GWL_WNDPROC,
              this.oldIEServerWndProc.ToInt32());
          }
          else
          {
            Win32.SetWindowLongPtr(this.hwndIEServer, Win32.GWL_WNDPROC,
              this.oldIEServerWndProc.ToInt64());
          }
          if (this.newIEServerWndProcHandle.IsAllocated)
            this.newIEServerWndProcHandle.Free();
        }
      }
    }

    void Refresh()
    {
    }

    IntPtr IEServerWndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
    {
      // Forwards every message unchanged to the saved procedure.
      return Win32.CallWindowProc(oldIEServerWndProc, hwnd, (int)msg, wParam, lParam);
    }

    internal int ListOrder
    {
      get { return this.listOrder; }
    }

    internal void RegisterRemoteModule(object module, int index)
    {
      if (this.moduleList != null)
        this.moduleList[index] = module;
    }

    internal void UnregisterRemoteModule(int index)
    {
      if (this.moduleList != null)
        this.moduleList.Remove(index);
    }

    internal void UnregisterModule()
    {
      if (this.moduleList != null)
      {
        try
        {
          // Removes this module's own entry, then asks every remaining sibling to drop this order;
          // any exception is swallowed, which also stops the loop.
          this.moduleList.Remove(this.listOrder);
          for (int i = 0; i < this.moduleList.GetValueList().Count; i++)
            (this.moduleList.GetValueList()[i] as IRemoteModule).UnregisterModule(this.listOrder);
        }
        catch
        {
        }
      }
    }

    ArrayList CollectModules()
    {
      ArrayList aramList = new ArrayList();
      try
      {
        object @object;
        string monikerName;
        IBindCtx bindCtx = null;
        IEnumMoniker enumerator = null;

        IRunningObjectTable runningObjectTable = null;
        IMoniker[] monikers = new IMoniker[1];
        Win32.GetRunningObjectTable(0, out runningObjectTable);
        runningObjectTable.EnumRunning(out enumerator);
        enumerator.Reset();
        while (enumerator.Next(1, monikers, IntPtr.Zero) == HRESULT.S_OK)
        {
          // A fresh bind context is created for each moniker before its display name is read.
          Win32.CreateBindCtx(0, out bindCtx);
          monikers[0].GetDisplayName(bindCtx, null, out monikerName);
          if (monikerName.StartsWith("!ipc://", true, CultureInfo.InvariantCulture))
          {
            string[] mN = monikerName.Split('/');
            if (mN.Length == 7)
            {
              UInt32 procID = 0;
              IntPtr hWnd = IntPtr.Zero;
              IntPtr hWndApp = IntPtr.Zero;
              @object = null;
              // A field that fails to parse leaves its value at zero, which then matches only a
              // module whose value is also zero.
              try
              {
                procID = Convert.ToUInt32(mN[2]);
              }
              catch { }
              try
              {
                hWndApp = new IntPtr((long)Convert.ToUInt64(mN[3]));
              }
              catch { }
              try
              {
                hWnd = new IntPtr((long)Convert.ToUInt64(mN[4]));
              }
              catch { }

              // Only monikers whose process ID, application window and parent window all equal
              // this module's own are bound and returned.
              if (procID == this.module.ProcessID && hWndApp == this.module.MainWindowHandle && 
                hWnd == this.module.ParentHandle)
              {
                runningObjectTable.GetObject(monikers[0], out @object);
                if (@object != null)
                  aramList.Add(@object);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // An exception is reported through DoError, and the objects collected before it are still
        // returned.
        this.module.DoError(this, ex);
      }

      return aramList;
    }
  }
}
